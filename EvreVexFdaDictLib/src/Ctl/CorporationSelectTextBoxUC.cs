/*
 * A user control that pairs a text box with a button for choosing a supplier company. It keeps the
 * chosen id in _CorpId and shows the name in the text box. The button click and the text box
 * validation both load the company table into _dtCorp on first use. Both then pass it to
 * CorporationProc.GetCorporationByInput, which returns an id and fills the name through a ref
 * argument. Entering and leaving the text box set and clear an optional status-bar label.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using EvreVex.BaseLib;

namespace EvreVex.FdaDictLib.Ctl
{
    ///功能:供应公司选择控件

    public partial class CorporationSelectTextBoxUC : System.Windows.Forms.UserControl
    {
        #region 自定义属性信息区域

        //attributes
        bool _AllowNull = true;

        /// <summary>
        /// Category under which the designer groups every property below.
        /// </summary>
        const string AttriDesc = "厂商属性设置";

        [Category(AttriDesc), Description("控件内容只读")]
        public bool ReadOnly
        {
            get
            {
                // Read back from the button alone, so setting TextReadOnly or ButtonEnabled
                // separately can leave this out of step with the text box.
                return !this.button1.Enabled;
            }
            set
            {
                // Switches both parts together: read-only text with a disabled button, or editable
                // text with an enabled button.
                this.TextBox1.ReadOnly = value;
                this.button1.Enabled = !value;
            }
        }

        [Category(AttriDesc), Description("控件输入框只读")]
        public bool TextReadOnly
        {
            get
            {
                return this.TextBox1.ReadOnly;
            }
            set
            {
                this.TextBox1.ReadOnly = value;
            }
        }

        [Category(AttriDesc), Description("按钮可用")]
        public bool ButtonEnabled
        {
            get
            {
                return this.button1.Enabled;
            }
            set
            {
                this.button1.Enabled = value;
            }
        }

        [Category(AttriDesc), Description("内容允许空值")]
        public bool 内容允许空值
        {
            get
            {
                return this._AllowNull;
            }
            set
            {
                this._AllowNull = value;
            }
        }

        /// <summary>
        /// When true, a lookup that brings back no name keeps the typed text instead of replacing
        /// it.
        /// </summary>
        bool _AllowFactName = false;
        [Category(AttriDesc), Description("允许只输入厂家名称")]
        public bool AllowInputFactName
        {
            get
            {
                return _AllowFactName;
            }
            set
            {
                this._AllowFactName = value;
            }
        }
        /// <summary>
        /// Selected company id. Validation stores 0 when empty text is accepted, and only ids above
        /// 0 count as a found company.
        /// </summary>
        int _CorpId = 0;

        //公司ID
        [Category(AttriDesc), Description("厂商代码(ID)")]
        public int CorpId
        {
            get
            {
                return _CorpId;
            }
            set
            {
                this._CorpId = value;
            }
        }

        //公司名称
        [Category(AttriDesc), Description("厂商名称")]
        public string CorpName
        {
            get
            {
                // Read straight from the text box, so it is whatever text is shown, looked up or
                // not.
                return this.TextBox1.Text;
            }
            set
            {
                this.TextBox1.Text = value;
            }
        }

        /// <summary>
        /// Optional status-bar label; while null, the enter and leave hints are skipped.
        /// </summary>
        ToolStripStatusLabel sbarLab=null;

        [Category(AttriDesc), Description("设置用于显示项目的(状态栏标签控件)")]
        public ToolStripStatusLabel 标签控件ToolStripStatusLabel
        {
            get
            {
                return sbarLab;
            }
            set
            {
                sbarLab = value;
            }
        }

        #endregion
        /// <summary>
        /// Company table cached on first lookup and reused by validation and by the button.
        /// </summary>
        DataTable _dtCorp = null;
        #region 内部函数区
        /// <summary>
        /// 获得厂商数据表
        /// </summary>
        /// <returns></returns>
        DataTable GetSuppyDataTable()
        {
            // Uses the first table of the shared company data set.
            return LocalDict.CorpDataSet.Tables[0];
        }

        #endregion

        #region Action events
        public CorporationSelectTextBoxUC()
        {
            InitializeComponent();
        }

        private void CorporationUC_Leave(object sender, EventArgs e)
        {
            if (sbarLab != null)
            {
                sbarLab.Text = "";
            }
        }

        private void CorporationUC_Enter(object sender, EventArgs e)
        {

            if (sbarLab != null)
            {
                sbarLab.Text = "请输入厂商名称输入码.";
            }

        }

        private void CorporationUC_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //如果允许空值
            if (_AllowNull && TextBox1.Text == "")
            {
                // Empty text with nulls allowed clears the id and passes validation without a
                // lookup.
                this._CorpId = 0;
                e.Cancel = false;
                return;
            }

            // Empty text with nulls not allowed cancels validation, so focus stays in the box.
            if (TextBox1.Text == "")
            {
                e.Cancel = true;
                return;
            }

            // Validation never fails on a lookup mismatch: the typed text is looked up, and an
            // unknown code gives id 0.
            e.Cancel = GetCorpInfo(this.TextBox1.Text) && e.Cancel;
        }
  
        //根据输入查询供应公司
        private bool GetCorpInfo(string InputCode)
        {
            bool isSucceed = false;
            try
            {
                if (_dtCorp == null)
                {
                    _dtCorp = GetSuppyDataTable();
                }

                string corpName = "";
                // If no table could be obtained, the method reports failure and leaves both the id
                // and the text as they were.
                if (_dtCorp == null) return false;

                // The id is stored even when the lookup finds no match, and the matched name comes
                // back through corpName.
                _CorpId = CorporationProc.GetCorporationByInput(_dtCorp, InputCode, ref corpName);
                isSucceed = _CorpId > 0;

             
                // The shown name is replaced by whatever came back, even an empty one, unless
                // AllowInputFactName is on and the name is empty.
                if (!this._AllowFactName || !String.IsNullOrEmpty(corpName))
                    this.TextBox1.Text = corpName;
            }
            catch
            {
                // Any lookup error is passed on unchanged to the caller.
                throw;
            }
            // True when the lookup found a company.
            return isSucceed;
        }

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            if (_dtCorp == null)
            {
                _dtCorp = GetSuppyDataTable();
            }

            string corpName="";

            // Looks up with "%" as the input. A result of 0 or less leaves the current id and name
            // untouched.
            int id = CorporationProc.GetCorporationByInput(_dtCorp, "%",ref corpName);

            if (id > 0)
            {
                this._CorpId = id;

                this.TextBox1.Text = corpName;
            }
        }
    }
}
