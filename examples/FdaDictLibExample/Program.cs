// 示例：字典库（EvreVex.FdaDictLib）接上药监局服务（或 stubs/FdaServices 替身），加载字典，
// 显示各下拉/选择控件，并打开药品目录窗口（查询、翻页、导入）。
// 用法：FdaDictLibExample.exe [服务地址，默认 http://127.0.0.1:8090]
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EvreVex.BaseLib;
using EvreVex.FdaDictLib;
using EvreVex.FdaDictLib.Ctl;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // The shared service settings are set before LocalDict.NewDictDownLoad, and every
        // dictionary control is created only after the download. The address comes from the first
        // argument and otherwise falls back to the local default.
        GolbalService gs = GolbalService.GetGolbalService();
        gs.PubWebServiceURL = args.Length > 0 ? args[0] : "http://127.0.0.1:8090";
        gs.Token = "example";
        gs.OnlineStatus = true;
        LocalDict.NewDictDownLoad();

        Form form = new Form();
        form.Text = "字典库示例";
        form.ClientSize = new Size(640, 420);
        TableLayoutPanel grid = new TableLayoutPanel();
        grid.Dock = DockStyle.Top;
        grid.AutoSize = true;
        grid.ColumnCount = 2;
        form.Controls.Add(grid);

        Add(grid, "机构", new DeptComboxTreeView());
        Add(grid, "行政区划", new RegionComboxTreeView());
        Add(grid, "职能分类", new FunClassComboxTreeView());
        Add(grid, "企业类型", new CorpClassComboBox());
        Add(grid, "剂型", new ShapeNameComboBox());
        Add(grid, "厂商", new CorporationSelectTextBoxUC());
        Add(grid, "通用名", new PhamDirSelectTextBoxUC());

        TextBox imported = new TextBox();
        imported.ReadOnly = true;
        imported.Width = 420;
        Button open = new Button();
        open.Text = "药品目录…";
        open.AutoSize = true;
        // Each click opens a new catalog form. Its selection handler copies only some of the
        // chosen specification's fields into the read-only box.
        open.Click += delegate
        {
            phamInfoForm pham = new phamInfoForm();
            pham.SelectPhamSpecInfo += delegate (int specId, string phamName, string phamCode, string tradeName,
                string tradeCode, string spec, string units, string barCode, string passNo, string shapeName,
                int factoryId, string factoryName, DataTable funcTable)
            {
                imported.Text = specId + " " + phamName + " " + tradeName + " " + spec + " " + units + " " + shapeName + " " + factoryName;
            };
            pham.ShowDialog(form);
        };
        Add(grid, "", open);
        Add(grid, "导入的规格", imported);

        Application.Run(form);
    }

    /// <summary>
    /// Each call adds a label and then its control, so with two columns every pair fills one row,
    /// with the label on the left. An empty label keeps the button in the control column.
    /// </summary>
    static void Add(TableLayoutPanel grid, string label, Control control)
    {
        Label l = new Label();
        l.Text = label;
        l.AutoSize = true;
        l.Anchor = AnchorStyles.Left;
        // Narrow controls are widened: one 120 wide becomes 260, while the 420-wide text box stays
        // 420.
        if (control.Width < 260) control.Width = 260;
        // Tree drop-downs also get a larger list area, 320 by 220, whatever their own width.
        if (control is ComboBoxTreeView)
        {
            ((ComboBox)control).DropDownWidth = 320;
            ((ComboBox)control).DropDownHeight = 220;
        }
        grid.Controls.Add(l);
        grid.Controls.Add(control);
    }
}
