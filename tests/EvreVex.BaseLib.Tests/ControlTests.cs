/*
 * Drives the library's WinForms controls the way a user would and checks what they end up holding.
 * The controls covered are number and cash text boxes, number cells in a grid, a nullable date
 * picker, list and tree drop-downs, a grid that raises an event on Enter, a step wizard, a
 * progress form and a report viewer form. Each test first hosts its controls with Ui.Host, which
 * shows a form so that window handles exist. It then feeds in keys, clicks or window messages
 * through Ui helpers that call the controls' own protected handlers. CashTextBox's protected
 * OnPaint and OnValidating are reached by reflection through Paint and Validate, and LocalReport's
 * non-public fields are read the same way through Handed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using EvreVex.BaseLib;
using Microsoft.Reporting.WinForms;
using Xunit;

public class ControlTests
{
    [Fact]
    public void NumberTextBox_refuses_what_its_settings_refuse()
    {
        // The box is never cleared between the assertions below, and Ui.Type inserts at the caret.
        // So each check carries on from the text the previous one left: "10", then "10" again,
        // then "10.5".
        NumberTextBox box = new NumberTextBox { 允许浮点的精度 = 1, 数值上限 = 100, 数值下限 = 0 };
        using (Ui.Host(box))
        {
            // letters and '-' (positive only) refused; "105" is over the limit; one decimal only
            Assert.Equal("10", Ui.Type(box, "1a-0"));
            Assert.Equal("10", Ui.Type(box, "5"));
            Assert.Equal("10.5", Ui.Type(box, ".57"));
        }
    }

    [Fact]
    public void NumberTextBox_takes_values_over_its_lower_limit_and_partial_signed_input()
    {
        // With 数值下限 = 10, typing "15" passes through "1", which is below the lower limit. The test
        // expects that partial value to be let in rather than refused.
        NumberTextBox box = new NumberTextBox { 数值上限 = 100, 数值下限 = 10 };
        // 数据类型 = NumberTypes.全部 is what lets a sign in. "-.5" has a sign and no integer digits, an
        // incomplete number that must still be accepted while typing.
        NumberTextBox signed = new NumberTextBox { 允许浮点的精度 = 1, 数据类型 = NumberTypes.全部 };
        using (Ui.Host(box, signed))
        {
            Assert.Equal("15", Ui.Type(box, "15"));
            Assert.Equal("-.5", Ui.Type(signed, "-.5"));
            // neither a second '-' nor a digit goes in front of the leading '-'
            signed.Select(0, 0);
            Assert.Equal("-.5", Ui.Type(signed, "-3"));
        }
    }

    [Fact]
    public void Number_cell_in_a_grid_edits_with_the_column_range()
    {
        DataGridView grid = new DataGridView();
        // The column's MaxValue and MinValue are expected to govern every cell edited in that
        // column.
        grid.Columns.Add(new DataGridViewNumberColumn { MaxValue = 100, MinValue = 0 });
        grid.Rows.Add("5");
        using (Ui.Host(grid))
        {
            grid.CurrentCell = grid.Rows[0].Cells[0];
            // F2 through OnKeyDown starts editing the current cell. Until then, EditingControl is
            // null.
            Ui.KeyDown(grid, Keys.F2);
            // Assert.IsType both checks that the cell edits with DataGridViewNumberControl and
            // hands that control back typed, so it can be used as the TextBox that Ui.Type needs.
            TextBox editor = Assert.IsType<DataGridViewNumberControl>(grid.EditingControl);
            // Ui.Type writes through SelectedText, so the editor must have focus with its text
            // selected for the first key to replace the "5".
            Assert.True(editor.Focused);
            // F2 selects the text; letters refused, "500" is over the column's MaxValue
            Assert.Equal("50", Ui.Type(editor, "50x0"));
        }
    }

    [Fact]
    public void Number_cell_takes_values_over_its_minimum_and_partial_signed_input()
    {
        DataGridView grid = new DataGridView();
        grid.Columns.Add(new DataGridViewNumberColumn { MaxValue = 100, MinValue = 10 });
        grid.Columns.Add(new DataGridViewNumberColumn());
        // The first column limits values to 10 to 100, and the second is left at the column
        // defaults. The row starts with "50" and "7".
        grid.Rows.Add("50", "7");
        using (Ui.Host(grid))
        {
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Ui.KeyDown(grid, Keys.F2);
            // F2 selects the whole "50", so "15" replaces it. The "1" typed on the way is under
            // MinValue 10 and must still be accepted.
            Assert.Equal("15", Ui.Type((TextBox)grid.EditingControl, "15"));
            // Moving to the default column ends the first edit. That column is expected to take a
            // sign.
            grid.CurrentCell = grid.Rows[0].Cells[1];
            Ui.KeyDown(grid, Keys.F2);
            TextBox editor = (TextBox)grid.EditingControl;
            Assert.Equal("-.5", Ui.Type(editor, "-.5"));
            editor.Select(0, 0);
            // Select(0, 0) puts the caret before the existing sign, so a second '-' would land in
            // front of it and is refused.
            Assert.Equal("-.5", Ui.Type(editor, "-"));
        }
    }

    [Fact]
    public void CashTextBox_formats_the_amount_and_gives_it_in_capitals()
    {
        CashTextBox box = new CashTextBox();
        using (Ui.Host(box))
        {
            // Setting Text to an amount reformats it to two decimals: "1005.3" becomes "1005.30".
            box.Text = "1005.3";
            Assert.Equal("1005.30", box.Text);
            Assert.Equal("壹仟零伍元叁角整", box.ChinsesFinaceNumber());
            // Clearing 显示货币符号 must leave the capitals from ChinsesFinaceNumber unchanged.
            box.显示货币符号 = "";
            Assert.Equal("壹仟零伍元叁角整", box.ChinsesFinaceNumber());
        }
    }

    [Fact]
    public void CashTextBox_validation_keeps_an_amount_and_refuses_other_text()
    {
        CashTextBox box = new CashTextBox { 是否显示货币符号 = true, 数据类型 = NumberTypes.全部 };
        using (Ui.Host(box))
        {
            // Ui.Type is used only to set the text here; its return value is not checked.
            Ui.Type(box, "-12.5");
            CancelEventArgs ok = new CancelEventArgs();
            // Validate runs the protected OnValidating. A kept amount leaves Cancel false.
            Validate(box, ok);
            Assert.False(ok.Cancel);
            // After validation, the negative amount is shown with the currency symbol and two
            // decimals, and the box turns red.
            Assert.Equal("￥-12.50", box.Text);
            Assert.Equal(Color.Red, box.ForeColor);

            // typing over the shown amount strips the symbol first
            box.SelectAll();
            Assert.Equal("25", Ui.Type(box, "25"));

            box.Text = "12a";   // pasted
            CancelEventArgs bad = new CancelEventArgs();
            // ClosingDialogs closes each form whose type is nested in MessageBox while
            // OnValidating runs, and counts them. Text that is not an amount is expected to open
            // two such boxes and then set Cancel.
            int boxes = Ui.ClosingDialogs(f => f.GetType().DeclaringType == typeof(MessageBox), () => Validate(box, bad));
            Assert.True(bad.Cancel);
            Assert.Equal(2, boxes);

            // Full-width digits are not taken as an amount, so validation cancels. Here only
            // Cancel is checked, not the number of boxes.
            box.Text = "１２";   // pasted full-width digits
            CancelEventArgs wide = new CancelEventArgs();
            Ui.ClosingDialogs(f => f.GetType().DeclaringType == typeof(MessageBox), () => Validate(box, wide));
            Assert.True(wide.Cancel);
        }
    }

    [Fact]
    public void CashTextBox_paints_its_symbol_once_over_any_text()
    {
        CashTextBox box = new CashTextBox { 是否显示货币符号 = true };
        using (Ui.Host(box))
        {
            box.Text = "12";
            // Two paints in a row must still leave a single ￥ in front of "12.00". That would fail
            // if each paint added the symbol again.
            Paint(box);
            Paint(box);
            Assert.Equal("￥12.00", box.Text);
            box.Text = "12a";   // refused on leaving, stays in the box
            // Painting over text that is not an amount must not throw. The test has no assertion
            // beyond that.
            Paint(box);
        }
    }

    [Fact]
    public void Designer_keeps_the_symbol_shown_and_all_numbers_allowed()
    {
        CashTextBox box = new CashTextBox { 是否显示货币符号 = true, 数据类型 = NumberTypes.全部 };
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(box);
        // ShouldSerializeValue returning true means the designer writes these non-default settings
        // into generated code, so a form keeps them when it is reopened.
        Assert.True(properties["是否显示货币符号"].ShouldSerializeValue(box));
        Assert.True(properties["数据类型"].ShouldSerializeValue(box));
    }

    /// <summary>
    /// Calls the protected OnPaint by reflection with a Graphics over the whole client rectangle.
    /// The Graphics is disposed as soon as the call returns.
    /// </summary>
    static void Paint(CashTextBox box)
    {
        using (Graphics g = box.CreateGraphics())
            typeof(CashTextBox).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { new PaintEventArgs(g, box.ClientRectangle) });
    }

    /// <summary>
    /// Passes the caller's CancelEventArgs to the protected OnValidating so the test can read
    /// Cancel afterwards.
    /// </summary>
    static void Validate(CashTextBox box, CancelEventArgs e)
    {
        typeof(CashTextBox).GetMethod("OnValidating", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { e });
    }

    [Fact]
    public void DateTimePickerEX_clears_to_null_and_shows_a_date_picked_again()
    {
        // Built with an IContainer. The test below covers the parameterless constructor.
        DateTimePickerEX picker = new DateTimePickerEX(new Container());
        using (Ui.Host(picker))
        {
            picker.Value = new DateTime(2020, 5, 6);
            Assert.Equal(new DateTime(2020, 5, 6), picker.Value.Value.Date);
            // Value is nullable here, so setting null clears it, and the earlier .Value.Date reads
            // the date part of a set value.
            picker.Value = null;
            Assert.Null(picker.Value);
            picker.Value = new DateTime(2021, 1, 2);
            Assert.Equal(new DateTime(2021, 1, 2), picker.Value.Value.Date);
            // Delete, raised on key up, clears the picker the same way as setting null.
            Ui.KeyUp(picker, Keys.Delete);
            Assert.Null(picker.Value);
            picker.Value = new DateTime(2022, 3, 4);
            // After clearing, a newly set date must show again in Text, as a short date in the
            // current culture.
            Assert.Equal(new DateTime(2022, 3, 4).ToShortDateString(), picker.Text);
        }
    }

    [Fact]
    public void DateTimePickerEX_without_a_container_shows_a_date_picked_or_set_again_after_clearing()
    {
        DateTimePickerEX picker = new DateTimePickerEX();
        using (Ui.Host(picker))
        {
            picker.Value = new DateTime(2020, 5, 6);
            // Delete clears the picker, and then the cast reaches the base DateTimePicker.Value
            // rather than the nullable Value of DateTimePickerEX.
            Ui.KeyUp(picker, Keys.Delete);
            ((DateTimePicker)picker).Value = new DateTime(2021, 1, 2);   // picked from the calendar
            // The nullable Value must reflect a date set through the base property after a clear.
            Assert.Equal(new DateTime(2021, 1, 2), picker.Value);
            picker.Value = null;
            // Setting null and then the same date again must not be skipped just because the date
            // is unchanged.
            picker.Value = new DateTime(2021, 1, 2);
            Assert.Equal(new DateTime(2021, 1, 2), picker.Value);
        }
    }

    [Fact]
    public void ComboboxListView_picks_an_item()
    {
        // ShowTextIndex and ValueIndex choose which sub-item of a row becomes Text and which
        // becomes SelectedListValue. Here that is column 1 (the name) and column 0 (the code).
        ComboboxListView combo = new ComboboxListView { ShowTextIndex = 1, ValueIndex = 0 };
        combo.ListView.Columns.Add("编码");
        combo.ListView.Columns.Add("名称");
        combo.ListView.Items.Add(new ListViewItem(new[] { "01", "阿莫西林胶囊" }));
        combo.ListView.Items.Add(new ListViewItem(new[] { "02", "复方甘草片" }));
        ListView.SelectedListViewItemCollection picked = null;
        combo.ListViewItemSelected += items => picked = items;
        using (Ui.Host(combo))
        {
            // Setting SelectedListValue finds the row whose column 0 is "02" and shows its column
            // 1.
            combo.SelectedListValue = "02";
            Assert.Equal("复方甘草片", combo.Text);

            // A left-button press sent through WndProc is expected to drop the list down.
            Ui.MouseDown(combo);
            Assert.True(combo.ListView.Visible);
            combo.ListView.Items[0].Selected = true;
            // Double-clicking with row 0 selected picks it, updates Text and SelectedListValue,
            // and raises ListViewItemSelected with the selection.
            Ui.DoubleClick(combo.ListView);
            Assert.Equal("阿莫西林胶囊", combo.Text);
            Assert.Equal("01", combo.SelectedListValue);
            Assert.Equal("01", picked[0].Text);
        }
    }

    /// <summary>
    /// Builds one table of regions linked by UPPER_CODE. The top row's parent is DBNull, and each
    /// child code extends its parent's code: 32, 3201, 320102.
    /// </summary>
    static DataSet Regions()
    {
        DataTable t = new DataTable("REGION_DICT");
        t.Columns.Add("REGION_CODE");
        t.Columns.Add("REGION_NAME");
        t.Columns.Add("UPPER_CODE");
        t.Rows.Add("32", "江苏省", DBNull.Value);
        t.Rows.Add("3201", "南京市", "32");
        t.Rows.Add("320102", "玄武区", "3201");
        t.Rows.Add("3202", "无锡市", "32");
        DataSet ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    [Fact]
    public void Region_tree_combo_builds_its_tree_and_selects_by_code()
    {
        regionComboxTreeView combo = new regionComboxTreeView { regionDS = Regions() };
        using (Ui.Host(combo))
        {
            // GenTreeView builds the tree from regionDS and is called after regionDS is assigned.
            combo.GenTreeView();
            TreeNode root = combo.TreeView.Nodes[0];
            Assert.Equal("江苏省", root.Text);
            Assert.Equal(new[] { "南京市", "无锡市" }, new[] { root.Nodes[0].Text, root.Nodes[1].Text });
            // Setting a third-level code finds that node below its city and shows its name.
            combo.RegionCode = "320102";
            Assert.Equal("玄武区", combo.Text);
            Assert.Equal("320102", combo.RegionCode);
        }
    }

    [Fact]
    public void Dept_tree_combo_builds_from_dept_65_and_selects_by_id()
    {
        DataTable t = new DataTable("DEPT_ORGAN");
        t.Columns.Add("DEPT_ID", typeof(int));
        t.Columns.Add("DEPT_NAME");
        t.Columns.Add("UPPER_ID", typeof(int));
        // Both 65 and 70 have upper id 0.
        t.Rows.Add(65, "市药监局", 0);
        t.Rows.Add(6501, "稽查科", 65);
        t.Rows.Add(650101, "稽查一组", 6501);
        t.Rows.Add(70, "其它单位", 0);
        DataSet ds = new DataSet();
        ds.Tables.Add(t);
        deptComboBoxTreeView combo = new deptComboBoxTreeView();
        using (Ui.Host(combo))
        {
            // Assigning deptDS builds the tree by itself, with no GenTreeView call.
            combo.deptDS = ds;
            // Only the branch of dept 65 is built; 70, also at upper id 0, is left out.
            Assert.Single(combo.TreeView.Nodes);
            Assert.Equal("稽查一组", combo.TreeView.Nodes[0].Nodes[0].Nodes[0].Text);
            combo.SelectedDeptId = 650101;
            Assert.Equal("稽查一组", combo.Text);
            Assert.Equal(650101, combo.SelectedDeptId);
        }
    }

    [Fact]
    public void Tree_combo_click_on_a_node_picks_it()
    {
        regionComboxTreeView combo = new regionComboxTreeView { regionDS = Regions() };
        using (Ui.Host(combo))
        {
            combo.GenTreeView();
            Ui.MouseDown(combo);
            Assert.True(combo.TreeView.Visible);
            TreeNode node = combo.TreeView.Nodes[0].Nodes[1];
            // A node click through OnNodeMouseClick picks the node and hides the drop-down tree.
            Ui.NodeClick(combo.TreeView, node);
            Assert.Equal("无锡市", combo.Text);
            Assert.Equal("3202", combo.RegionCode);
            Assert.False(combo.TreeView.Visible);
        }
    }

    [Fact]
    public void DataGridViewValidate_raises_ProcessCmdEnter_on_plain_Enter_only()
    {
        DataGridViewValidate grid = new DataGridViewValidate();
        int raised = 0;
        grid.ProcessCmdEnter += (s, e) => raised++;
        using (Ui.Host(grid))
        {
            Ui.KeyDown(grid, Keys.Return);
            // Enter with Shift held must not raise ProcessCmdEnter, so the count stays at 1.
            Ui.KeyDown(grid, Keys.Return | Keys.Shift);
            Assert.Equal(1, raised);
        }
    }

    /// <summary>
    /// Builds a wizard of two plain steps followed by a FinishStep, filling a shown form. The form
    /// is handed back through out so tests can check DialogResult, visibility and disposal.
    /// </summary>
    static WizardControl Wizard(out Form form)
    {
        WizardControl wizard = new WizardControl { Dock = DockStyle.Fill };
        wizard.WizardSteps.Add(new WizardStep());
        wizard.WizardSteps.Add(new WizardStep());
        wizard.WizardSteps.Add(new FinishStep());
        form = Ui.Host(wizard);
        return wizard;
    }

    [Fact]
    public void Wizard_walks_its_steps_and_finishes()
    {
        Form form;
        WizardControl wizard = Wizard(out form);
        bool finished = false;
        wizard.FinishButtonClick += (w, e) => finished = true;
        Assert.Equal(0, wizard.CurrentStepIndex);
        // Buttons are found by their exact caption, so these strings must match the wizard's
        // button text.
        Ui.Click(wizard, "下一步 >");
        Ui.Click(wizard, "下一步 >");
        Assert.Equal(2, wizard.CurrentStepIndex);
        Assert.True(wizard.WizardSteps[2].Visible);
        Assert.False(wizard.WizardSteps[1].Visible);
        Ui.Click(wizard, "< 上一步");
        Assert.Equal(1, wizard.CurrentStepIndex);
        Ui.Click(wizard, "下一步 >");
        // Finish is clicked on the last step, after moving back to index 1 and forward to index 2
        // again.
        Ui.Click(wizard, "完成");
        Assert.True(finished);
        Assert.Equal(DialogResult.OK, form.DialogResult);
        // Finishing may either dispose the form or only hide it; the test accepts both.
        Assert.True(form.IsDisposed || !form.Visible);
    }

    [Fact]
    public void Wizard_handler_Cancel_stops_the_step_change()
    {
        Form form;
        WizardControl wizard = Wizard(out form);
        using (form)
        {
            // The handler cancels only the move to index 2. The first click therefore reaches step
            // 1, and the second leaves the wizard there.
            wizard.NextButtonClick += (w, e) => e.Cancel = e.NextStepIndex == 2;
            Ui.Click(wizard, "下一步 >");
            Ui.Click(wizard, "下一步 >");
            Assert.Equal(1, wizard.CurrentStepIndex);
            wizard.CancelButtonClick += (w, e) => e.Cancel = true;
            // A CancelButtonClick handler that sets Cancel keeps the form open.
            Ui.Click(wizard, "取消");
            Assert.True(form.Visible);
        }
    }

    [Fact]
    public void frmProgress_shows_its_position()
    {
        using (frmProgress form = new frmProgress())
        {
            form.Show();
            form.PositionMax = 120;
            form.Position = 37;
            // 121 is above PositionMax 120 and is expected to be ignored, leaving 37.
            form.Position = 121;
            ProgressBarEx bar = Ui.Find<ProgressBarEx>(form);
            Assert.Equal(37, bar.Position);
            // 37 / 120 is 30.8%, shown as "30%", so the percentage is truncated rather than
            // rounded.
            Assert.Equal("30%", bar.Text);
        }
    }

    [Fact]
    public void frmReportPrint_hands_the_report_its_definition_parameters_and_data()
    {
        DataTable rows = new DataTable();
        ReportParameter title = new ReportParameter("Title", "清单");
        using (frmReportPrint form = new frmReportPrint())
        {
            // The report is set before Show, using the name of an embedded rdlc resource, one
            // parameter and an empty table.
            form.SetReport("EvreVex.BaseLib.Reports.Blank.rdlc", new[] { title }, rows);
            form.Show();
            LocalReport report = Ui.Find<ReportViewer>(form).LocalReport;
            // Reads the same resource again through RdlcReader.GetRptStream and compares its text
            // with the definition that LocalReport received.
            using (StreamReader rdlc = new StreamReader(RdlcReader.GetRptStream("EvreVex.BaseLib.Reports.Blank.rdlc")))
                Assert.Equal(rdlc.ReadToEnd(), Handed(report, "definition"));
            Assert.Same(title, ((Dictionary<string, ReportParameter>)Handed(report, "parameters"))["Title"]);
            // Exactly one data source is expected, named "DataSource" and holding the very
            // DataTable passed in.
            ReportDataSource data = Assert.Single(report.DataSources);
            Assert.Equal("DataSource", data.Name);
            Assert.Same(rows, data.Value);
        }
    }

    // What the report stand-in keeps of what it is handed.
    static object Handed(LocalReport report, string field)
    {
        // GetField returns null for an unknown name, so a renamed field fails here with a
        // NullReferenceException.
        return typeof(LocalReport).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(report);
    }
}
