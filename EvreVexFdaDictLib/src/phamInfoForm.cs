/*
 * Searches a paged list of drug specifications by generic name, input codes, trade name, approval
 * number, function class and manufacturer, and can hand the chosen row back to a caller. The query
 * button copies the filter controls into the q fields, asks PhamProc for the page count and page
 * 1, and starts the pager. Later pages come through the pager's EventPage, which reuses those
 * stored filters. The grid columns are built in the Load handler, so the column fields stay null
 * until the form has loaded. The import button reads the current row's cells by those columns'
 * indexes, fetches the spec's function table, raises SelectPhamSpecInfo and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EvreVex.BaseLib;

namespace EvreVex.FdaDictLib
{
    /// <summary>
    /// Acts as a picker when a handler is attached to SelectPhamSpecInfo before the form loads.
    /// Otherwise it is a browse-only list with no import button.
    /// </summary>
    public class phamInfoForm : Form
    {
        /// <summary>
        /// These column fields are created in phamInfoForm_Load, not InitializeComponent. Each
        /// Index comes from the AddRange order there, not from this declaration order, and
        /// impButton_Click uses those indexes to find cells.
        /// </summary>
        private DataGridViewTextBoxColumn specIdColumn;
        private DataGridViewTextBoxColumn contextColumn;
        private DataGridViewLinkColumn contextLinkColumn;
        private DataGridViewLinkColumn priceColumn;
        private DataGridViewTextBoxColumn phamNameColumn;
        private DataGridViewTextBoxColumn phamCodeColumn;
        private DataGridViewTextBoxColumn tradeNameColumn;
        private DataGridViewTextBoxColumn tradeCodeColumn;
        private DataGridViewTextBoxColumn specColumn;
        private DataGridViewTextBoxColumn unitsColumn;
        private DataGridViewTextBoxColumn passNoColumn;
        private DataGridViewTextBoxColumn barCodeColumn;
        private DataGridViewCheckBoxColumn basePhamColumn;
        private DataGridViewTextBoxColumn otcColumn;
        private DataGridViewTextBoxColumn insureColumn;
        private DataGridViewComboBoxColumn shapeColumn;

        private DataGridViewTextBoxColumn factIdColumn;
        private DataGridViewTextBoxColumn factNameColumn;

        /// <summary>
        /// Disposed in Dispose; funClassCombox is constructed with this container.
        /// </summary>
        private IContainer components;
        private PageDataView pageDataView1;
        private GroupBox groupBox1;
        private Label label4;
        private TextBox passNoTextBox;
        private TextBox tradeCodeTextBox;
        private TextBox phamCodeTextBox;
        private TextBox tradeNameTextBox;
        private TextBox phamNameTextBox;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label3;
        private Label label2;
        private Label label1;
        private FunClassComboxTreeView funClassCombox;
        private Button qryButton;
        private EvreVex.FdaDictLib.Ctl.CorporationSelectTextBoxUC corpComboBox;
        private Button button1;
        private Button impButton;
        // The filters of the last query, which the page fetches reuse.
        private string qPhamName, qPhamCode, qTradeName, qTradeCode, qPassNo;
        private int qFunClassId, qCorpId;


        /// <summary>
        /// The pager handler can only be attached after InitializeComponent, because pageDataView1
        /// is null until then.
        /// </summary>
        public phamInfoForm()
        {
            InitializeComponent();
            this.pageDataView1.EventPage += new delegateQueryPage(pageDataView1_EventPage);
        }


        /// <summary>
        /// Write-only; it replaces the import button caption that InitializeComponent sets.
        /// </summary>
        public string 导入按钮文字
        {
            set { this.impButton.Text = value; }
        }

        /// <summary>
        /// The import button's visibility is decided once here. A handler attached to
        /// SelectPhamSpecInfo after the form has loaded leaves the button hidden.
        /// </summary>
        private void phamInfoForm_Load(object sender, EventArgs e)
        {
            if (null == this.SelectPhamSpecInfo)
            {
                this.impButton.Visible = false;
            }
            else
            {
                this.impButton.Visible = true;
            }
            // With auto-generation off, only the columns added below appear, each bound to its
            // source field through DataPropertyName.
            this.pageDataView1.dataGridView1.AutoGenerateColumns = false;
            this.funClassCombox.GenTreeView();
            this.pageDataView1.dataGridView1.AllowUserToAddRows = false;
            this.pageDataView1.dataGridView1.AllowUserToDeleteRows = false;
            // Read-only, single, full-row selection makes CurrentRow name exactly one record for
            // impButton_Click.
            this.pageDataView1.dataGridView1.ReadOnly = true;
            this.pageDataView1.dataGridView1.MultiSelect = false;
            this.pageDataView1.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;



            this.pageDataView1.dataGridView1.AutoGenerateColumns = false;
            this.pageDataView1.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.pageDataView1.dataGridView1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            // Hidden columns still carry their bound values. SPEC_ID and FACTORY_ID are read from
            // them on import.
            this.specIdColumn = new DataGridViewTextBoxColumn();
            this.specIdColumn.HeaderText = "代码";
            this.specIdColumn.DataPropertyName = "SPEC_ID";
            this.specIdColumn.Width = 40;
            this.specIdColumn.Visible = false;

            this.contextColumn = new DataGridViewTextBoxColumn();
            this.contextColumn.HeaderText = "说明书";
            this.contextColumn.DataPropertyName = "CONTEXT_ID";
            this.contextColumn.Width = 62;
            this.contextColumn.Visible = false;

            this.contextLinkColumn = new DataGridViewLinkColumn();
            this.contextLinkColumn.HeaderText = "说明书";
            this.contextLinkColumn.DataPropertyName = "";
            this.contextLinkColumn.Width = 62;
            this.contextLinkColumn.Visible = false;

            this.priceColumn = new DataGridViewLinkColumn();
            this.priceColumn.HeaderText = "定价";
            this.priceColumn.DataPropertyName = "POLICE_PRICE_NUM";
            this.priceColumn.Width = 62;
            this.priceColumn.Visible = false;

            this.phamNameColumn = new DataGridViewTextBoxColumn();
            this.phamNameColumn.HeaderText = "通用名称";
            this.phamNameColumn.DataPropertyName = "PHAM_NAME";
            this.phamNameColumn.Width = 160;

            this.phamCodeColumn = new DataGridViewTextBoxColumn();
            this.phamCodeColumn.HeaderText = "输入码";
            this.phamCodeColumn.DataPropertyName = "PHAM_CODE";
            this.phamCodeColumn.Width = 55;

            this.tradeNameColumn = new DataGridViewTextBoxColumn();
            this.tradeNameColumn.HeaderText = "商品名称";
            this.tradeNameColumn.DataPropertyName = "TRADE_NAME";
            this.tradeNameColumn.Width = 130;

            this.tradeCodeColumn = new DataGridViewTextBoxColumn();
            this.tradeCodeColumn.HeaderText = "输入码";
            this.tradeCodeColumn.DataPropertyName = "TRADE_CODE";
            this.tradeCodeColumn.Width = 55;

            this.specColumn = new DataGridViewTextBoxColumn();
            this.specColumn.HeaderText = "规格";
            this.specColumn.DataPropertyName = "SPEC";
            this.specColumn.Width = 60;

            this.unitsColumn = new DataGridViewTextBoxColumn();
            this.unitsColumn.HeaderText = "单位";
            this.unitsColumn.DataPropertyName = "UNITS";
            this.unitsColumn.Width = 40;

     

            this.passNoColumn = new DataGridViewTextBoxColumn();
            this.passNoColumn.HeaderText = "批准文号";
            this.passNoColumn.DataPropertyName = "PASS_NO";
            this.passNoColumn.Width = 80;

            this.barCodeColumn = new DataGridViewTextBoxColumn();
            this.barCodeColumn.HeaderText = "条码";
            this.barCodeColumn.DataPropertyName = "TIAOMA";
            this.barCodeColumn.Width = 40;

            this.basePhamColumn = new DataGridViewCheckBoxColumn();
            this.basePhamColumn.HeaderText = "基本用药";
            this.basePhamColumn.DataPropertyName = "BASE_DRUG";
            // Maps the BASE_DRUG string "1" to checked and "0" to unchecked.
            this.basePhamColumn.TrueValue = "1";
            this.basePhamColumn.FalseValue = "0";
            this.basePhamColumn.Width = 62;

            this.otcColumn = new DataGridViewTextBoxColumn();
            this.otcColumn.HeaderText = "OTC";
            this.otcColumn.DataPropertyName = "OTC_TYPE";
            this.otcColumn.Width = 42;

            this.insureColumn = new DataGridViewTextBoxColumn();
            this.insureColumn.HeaderText = "医保分类";
            this.insureColumn.DataPropertyName = "INSURE_TYPE";
            this.insureColumn.Width = 62;

            // Stores SHAPE_ID and shows the matching SHAPE_NAME from the first table of
            // LocalDict.ShapeDictDs. When that dataset is null, no DataSource is set.
            this.shapeColumn = new DataGridViewComboBoxColumn();
            this.shapeColumn.HeaderText = "剂型";
            this.shapeColumn.DataPropertyName = "SHAPE_ID";
            this.shapeColumn.DisplayMember = "SHAPE_NAME";
            this.shapeColumn.ValueMember = "SHAPE_ID";
            if(null!= LocalDict.ShapeDictDs)
            {
                this.shapeColumn.DataSource = LocalDict.ShapeDictDs.Tables[0];
            }
           
            // Nothing hides the drop-down button, so the read-only cell shows only the looked-up
            // name.
            this.shapeColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.shapeColumn.Width = 42;


            this.factNameColumn = new DataGridViewTextBoxColumn();
            this.factNameColumn.HeaderText = "生产厂";
            this.factNameColumn.DataPropertyName = "FACT_NAME";
            this.factNameColumn.Width = 120;

            this.factIdColumn = new DataGridViewTextBoxColumn();
            this.factIdColumn.HeaderText = "生产厂ID";
            this.factIdColumn.DataPropertyName = "FACTORY_ID";
            this.factIdColumn.Width = 80;
            this.factIdColumn.Visible = false;



            // The order here fixes each column's Index, so priceColumn comes before
            // contextLinkColumn in the grid.
            this.pageDataView1.dataGridView1.Columns.AddRange(new DataGridViewColumn[]{
            this.specIdColumn,
            this.contextColumn,
            this.priceColumn,
            this.contextLinkColumn,
            this.phamNameColumn,
            this.phamCodeColumn,
            this.tradeNameColumn,
            this.tradeCodeColumn,
            this.specColumn,
            this.unitsColumn,
            this.passNoColumn,
            this.barCodeColumn,
            this.basePhamColumn,
            this.otcColumn,
            this.insureColumn,
            this.shapeColumn,
            this.factNameColumn,
            this.factIdColumn});
        }


        /// <summary>
        /// Runs a new search and shows its first page.
        /// </summary>
        private void qryButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.UseWaitCursor = true;
                // The filters are copied into fields before any fetch, so later page requests keep
                // these values even if the user edits the boxes afterwards.
                qPhamName = phamNameTextBox.Text; qPhamCode = phamCodeTextBox.Text; qTradeName = tradeNameTextBox.Text; qTradeCode = tradeCodeTextBox.Text;
                qPassNo = passNoTextBox.Text; qFunClassId = funClassCombox.FunClassId; qCorpId = corpComboBox.CorpId;
                // The page count and page 1 are fetched with the same filters. The page size 15
                // passed here and to BegQuery also appears in pageDataView1_EventPage, and all
                // three must match for pages to line up.
                int iPageCount = PhamProc.GetPhamSpecPageSum(qPhamName, qPhamCode, qTradeName, qTradeCode, qPassNo, qFunClassId, qCorpId);
                DataTable dt = PhamProc.GetPhamSpecPageData(1, 15, qPhamName, qPhamCode, qTradeName, qTradeCode, qPassNo, qFunClassId, qCorpId);
                // The first page is bound through a BindingSource handed to the pager. Later pages
                // replace the grid's DataSource with the DataTable directly.
                BindingSource bs = new BindingSource();
                bs.DataSource = dt;
                this.pageDataView1.BegQuery(15, iPageCount, bs);   
                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
            }
            catch (Exception exp)
            {
                // On any exception the cursor is reset and the message shown. If the failure came
                // after the filters were copied, the q fields already hold the new filters while
                // the grid may still show the old results.
                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
                MessageBox.Show(exp.Message);
            }

           

        }

        /// <summary>
        /// PageNum is the page the pager asks for. The filters are those kept from the query, not
        /// the input boxes as they are now.
        /// </summary>
        private void pageDataView1_EventPage(int PageNum)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.UseWaitCursor = true;
                // Swaps the whole grid source for the requested page. The current row therefore
                // moves into the new page.
                this.pageDataView1.dataGridView1.DataSource =
                    PhamProc.GetPhamSpecPageData(PageNum, 15, qPhamName, qPhamCode, qTradeName, qTradeCode, qPassNo, qFunClassId, qCorpId);
                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
            }
            catch (Exception exp)
            {
                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
                MessageBox.Show(exp.Message);
            }

            
        }

        private void SetLinkText()
        {
       

        }


        #region 加载事件

        /// <summary>
        /// 加载事件
        /// </summary>
        public event SelectPhamSpecInfo SelectPhamSpecInfo;

        #endregion


        #region 关闭窗口

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// Does nothing without a subscriber or a current row. The form stays open in that case.
        /// </summary>
        private void impButton_Click(object sender, EventArgs e)
        {
            if (this.SelectPhamSpecInfo != null && this.pageDataView1.dataGridView1.CurrentRow != null)
            {
                // Cells are read by the Index of each column field. A DBNull text cell gives an
                // empty string through ToString. A DBNull in SPEC_ID or FACTORY_ID makes
                // Convert.ToInt32 throw, and nothing in this method catches that.
                int iSpecId = Convert.ToInt32(this.pageDataView1.dataGridView1.CurrentRow.Cells[specIdColumn.Index].Value);
                string sPhamName = this.pageDataView1.dataGridView1.CurrentRow.Cells[phamNameColumn.Index].Value.ToString();
                string sPhamCode = this.pageDataView1.dataGridView1.CurrentRow.Cells[phamCodeColumn.Index].Value.ToString();
                string sTradeName = this.pageDataView1.dataGridView1.CurrentRow.Cells[tradeNameColumn.Index].Value.ToString();
                string sTradeCode = this.pageDataView1.dataGridView1.CurrentRow.Cells[tradeCodeColumn.Index].Value.ToString();
                string sSpec = this.pageDataView1.dataGridView1.CurrentRow.Cells[specColumn.Index].Value.ToString();
                string sUnits = this.pageDataView1.dataGridView1.CurrentRow.Cells[unitsColumn.Index].Value.ToString();
                string sBarCode = this.pageDataView1.dataGridView1.CurrentRow.Cells[barCodeColumn.Index].Value.ToString();
                string sPassNo = this.pageDataView1.dataGridView1.CurrentRow.Cells[passNoColumn.Index].Value.ToString();
                // The shape is passed back as its name from the shape dictionary, not as SHAPE_ID
                // (Mono's combo cell formats the raw id, so FormattedValue is not used).
                string sShape = LocalDict.GetShapeName(this.pageDataView1.dataGridView1.CurrentRow.Cells[shapeColumn.Index].Value.ToString());
                int iFactId = Convert.ToInt32(this.pageDataView1.dataGridView1.CurrentRow.Cells[factIdColumn.Index].Value);
                string sFactName = this.pageDataView1.dataGridView1.CurrentRow.Cells[factNameColumn.Index].Value.ToString();
                // The function table for the spec id is fetched first and passed as the last event
                // argument.
                DataTable dt = PhamProc.GetPhamSpecFuncTable(iSpecId);
                this.SelectPhamSpecInfo(iSpecId, sPhamName, sPhamCode, sTradeName, sTradeCode, sSpec, sUnits, sBarCode, sPassNo, sShape,iFactId,sFactName, dt);
                // Close runs only after the subscriber's handler returns, so the handler still
                // sees the open form and its grid.
                this.Close();
            }
            
        }

        /// <summary>
        /// Disposes the designer container, which holds funClassCombox, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a filter group box above the pager grid. AcceptButton makes Enter
        /// trigger import, and the Load handler that builds the grid columns is wired up at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox1 = new GroupBox();
            this.impButton = new Button();
            this.button1 = new Button();
            this.qryButton = new Button();
            this.label4 = new Label();
            this.passNoTextBox = new TextBox();
            this.tradeCodeTextBox = new TextBox();
            this.phamCodeTextBox = new TextBox();
            this.tradeNameTextBox = new TextBox();
            this.phamNameTextBox = new TextBox();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.corpComboBox = new EvreVex.FdaDictLib.Ctl.CorporationSelectTextBoxUC();
            this.funClassCombox = new FunClassComboxTreeView(this.components);
            this.pageDataView1 = new PageDataView();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.impButton);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.corpComboBox);
            this.groupBox1.Controls.Add(this.qryButton);
            this.groupBox1.Controls.Add(this.funClassCombox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.passNoTextBox);
            this.groupBox1.Controls.Add(this.tradeCodeTextBox);
            this.groupBox1.Controls.Add(this.phamCodeTextBox);
            this.groupBox1.Controls.Add(this.tradeNameTextBox);
            this.groupBox1.Controls.Add(this.phamNameTextBox);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(3, -4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(779, 95);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // impButton
            // 
            this.impButton.Location = new Point(320, 67);
            this.impButton.Name = "impButton";
            this.impButton.Size = new Size(75, 23);
            this.impButton.TabIndex = 16;
            this.impButton.Text = "导入(&I)";
            this.impButton.UseVisualStyleBackColor = true;
            this.impButton.Click += new EventHandler(this.impButton_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(502, 67);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "关闭(&X)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // qryButton
            // 
            this.qryButton.Location = new Point(136, 67);
            this.qryButton.Name = "qryButton";
            this.qryButton.Size = new Size(75, 23);
            this.qryButton.TabIndex = 7;
            this.qryButton.Text = "查询(&Q)";
            this.qryButton.UseVisualStyleBackColor = true;
            this.qryButton.Click += new EventHandler(this.qryButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(545, 45);
            this.label4.Name = "label4";
            this.label4.Size = new Size(59, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "所属分类:";
            // 
            // passNoTextBox
            // 
            this.passNoTextBox.Location = new Point(454, 41);
            this.passNoTextBox.Name = "passNoTextBox";
            this.passNoTextBox.Size = new Size(85, 21);
            this.passNoTextBox.TabIndex = 5;
            // 
            // tradeCodeTextBox
            // 
            this.tradeCodeTextBox.Location = new Point(300, 41);
            this.tradeCodeTextBox.Name = "tradeCodeTextBox";
            this.tradeCodeTextBox.Size = new Size(85, 21);
            this.tradeCodeTextBox.TabIndex = 4;
            // 
            // phamCodeTextBox
            // 
            this.phamCodeTextBox.Location = new Point(300, 17);
            this.phamCodeTextBox.Name = "phamCodeTextBox";
            this.phamCodeTextBox.Size = new Size(85, 21);
            this.phamCodeTextBox.TabIndex = 1;
            // 
            // tradeNameTextBox
            // 
            this.tradeNameTextBox.Location = new Point(56, 41);
            this.tradeNameTextBox.Name = "tradeNameTextBox";
            this.tradeNameTextBox.Size = new Size(183, 21);
            this.tradeNameTextBox.TabIndex = 3;
            // 
            // phamNameTextBox
            // 
            this.phamNameTextBox.Location = new Point(56, 17);
            this.phamNameTextBox.Name = "phamNameTextBox";
            this.phamNameTextBox.Size = new Size(183, 21);
            this.phamNameTextBox.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(10, 45);
            this.label8.Name = "label8";
            this.label8.Size = new Size(47, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "商品名:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(247, 21);
            this.label7.Name = "label7";
            this.label7.Size = new Size(47, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "输入码:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(247, 45);
            this.label6.Name = "label6";
            this.label6.Size = new Size(47, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "输入码:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(406, 21);
            this.label3.Name = "label3";
            this.label3.Size = new Size(47, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "生产厂:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(394, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "批准文号:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(47, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "通用名:";
            // 
            // corpComboBox
            // 
            this.corpComboBox.ButtonEnabled = true;
            this.corpComboBox.CorpId = 0;
            this.corpComboBox.CorpName = "";
            this.corpComboBox.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.corpComboBox.Location = new Point(454, 14);
            this.corpComboBox.Name = "corpComboBox";
            this.corpComboBox.ReadOnly = false;
            this.corpComboBox.Size = new Size(268, 22);
            this.corpComboBox.TabIndex = 2;
            this.corpComboBox.TextReadOnly = false;
            this.corpComboBox.内容允许空值 = true;
            this.corpComboBox.标签控件ToolStripStatusLabel = null;
            // 
            // funClassCombox
            // 
            this.funClassCombox.DropDownHeight = 280;
            this.funClassCombox.DropDownWidth = 260;
            this.funClassCombox.FormattingEnabled = true;
            this.funClassCombox.FunClassId = 0;
            this.funClassCombox.IntegralHeight = false;
            this.funClassCombox.Location = new Point(601, 41);
            this.funClassCombox.Name = "funClassCombox";
            this.funClassCombox.Size = new Size(121, 20);
            this.funClassCombox.TabIndex = 6;
            // 
            // pageDataView1
            // 
            this.pageDataView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageDataView1.Location = new Point(0, 95);
            this.pageDataView1.Name = "pageDataView1";
            this.pageDataView1.Size = new Size(784, 431);
            this.pageDataView1.TabIndex = 0;
            // 
            // phamInfoForm
            // 
            this.AcceptButton = this.impButton;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(785, 525);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pageDataView1);
            this.MinimizeBox = false;
            this.Name = "phamInfoForm";
            this.Text = "药监局商品目录";
            this.Load += new EventHandler(this.phamInfoForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
