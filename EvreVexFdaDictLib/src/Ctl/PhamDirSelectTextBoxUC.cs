/*
 * Lets the user pick a drug common name by typing a name or input code, or by pressing the find
 * button. Both paths resolve the text through PhamDirProc.GetPhamDirProcByInput against the
 * common-name table from LocalDict, which is cached in _dtPhamDir on first use. The returned id is
 * kept as PhamId and the box text is replaced by the matched string. Validation lets an empty box
 * pass only when 内容允许空值 is true. An optional status-bar label shows a hint while the box has
 * focus.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EvreVex.BaseLib;
using System.ComponentModel;

namespace EvreVex.FdaDictLib.Ctl
{
    /// <summary>
    /// 快速通用名选择工具
    /// </summary>
    public partial class PhamDirSelectTextBoxUC : UserControl
    {
        private const string AttriDesc = "通用名属性设置";

        /*    内部变量    */
        private int _PhamId;
        private ToolStripStatusLabel sbarLab;
        private DataTable _dtPhamDir;

        /// <summary>
        /// Defaults to true, so an empty box passes validation unless the property is turned off.
        /// </summary>
        private bool _AllowNull = true;

        //提供的公有方法
        public PhamDirSelectTextBoxUC()
        {
            InitializeComponent();
        }

        [DescriptionAttribute("内容允许空值")]
        [CategoryAttribute(AttriDesc)]
        public bool 内容允许空值
        {
            get { return _AllowNull; }
            set { _AllowNull = value; }
        }


        [DescriptionAttribute("通用名代码(ID)")]
        [CategoryAttribute(AttriDesc)]
        public int PhamId
        {
            get { return _PhamId; }
            set { _PhamId = value; }
        }

        [DescriptionAttribute("通用名名称")]
        [CategoryAttribute(AttriDesc)]
        public string PhamName
        {
            get { return TextBox1.Text; }
            set { TextBox1.Text = value; }
        }


        /// <summary>
        /// Optional; when null, the enter and leave handlers write no hint.
        /// </summary>
        [DescriptionAttribute("设置用于显示项目的(状态栏标签控件)")]
        [CategoryAttribute(AttriDesc)]
        public ToolStripStatusLabel 标签控件ToolStripStatusLabel
        {
            get { return sbarLab; }
            set
            {
                sbarLab = value;
            }
        }


        private DataTable GetPhamDirDataTable()
        {
            // Returns the first table of the shared set, or null while that set is not loaded.
            if (LocalDict.PhamDirDataSet != null)
            {
                return LocalDict.PhamDirDataSet.Tables[0];
            }
            else
            {
                return null;
            }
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
                sbarLab.Text = "请输入商品通用名或输入码.";
            }
        }

        private void CorporationUC_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //验证输入的数据
            if ((_AllowNull) && (TextBox1.Text == ""))
            {
                // Clearing the box also clears the selection, so PhamId reads 0 afterwards.
                _PhamId = 0;
                e.Cancel = false;
                return; //直接结束本操作
            }
            if (TextBox1.Text == "")
            {
                // With empty values disallowed, an empty box keeps focus until something is
                // entered.
                e.Cancel = true;
                return;
            }

            // The typed text is looked up on leaving the box; a mismatch does not cancel.
            e.Cancel = GetPhamDirInfo(TextBox1.Text) && e.Cancel;
        }


        /// <summary>
        ///  根据输入的内容得到通用名信息
        /// </summary>
        private bool GetPhamDirInfo(string InputCode)
        {
            bool isSucceed = false;
            try
            {
                // The table is fetched once and reused; while LocalDict has no set it stays null
                // and is asked for again on the next call.
                if (_dtPhamDir == null)
                {
                    _dtPhamDir = this.GetPhamDirDataTable();
                }

                string retStr = "";
                if (_dtPhamDir == null)
                {
                    // No table means no lookup: PhamId and the box text stay as they were.
                    return false;
                }

                _PhamId = PhamDirProc.GetPhamDirProcByInput(_dtPhamDir, InputCode, ref retStr);
                // Only a positive id counts as a match; PhamId still takes whatever value the
                // lookup returned, such as 0.
                isSucceed = _PhamId > 0;

                // The box shows the string the lookup handed back, replacing what was typed.
                TextBox1.Text = retStr;
            }
            catch
            {
                throw;
            }

            // True when the lookup found a drug name.
            return isSucceed;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The button runs the same lookup with the current text, or an empty string when the
            // box is empty.
            string InputStr = "";
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                InputStr = TextBox1.Text;
            }
            if (_dtPhamDir == null)
            {
                _dtPhamDir = this.GetPhamDirDataTable();
            }

            string retStr = "";

            // Sets PhamId and the box text from the result, exactly as validation does.
            _PhamId = PhamDirProc.GetPhamDirProcByInput(_dtPhamDir, InputStr, ref retStr);

            TextBox1.Text = retStr; ;
        }
    }
}
