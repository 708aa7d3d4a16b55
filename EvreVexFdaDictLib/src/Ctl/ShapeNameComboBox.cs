using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvreVex.FdaDictLib.Ctl
{
    /// <summary>
    /// Combo box of dosage forms bound to the cached shape dictionary; the list is filled when the
    /// control is constructed, not when it is shown.
    /// </summary>
    public class ShapeNameComboBox : ComboBox
    {
        // 必需的设计器变量。
        private System.ComponentModel.IContainer components;

        /// <summary>清理所有正在使用的资源。
        /// 
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShapeNameComboBox()
        {
            InitializeComponent();//创建构件

            LoadData();
        }

        /// <summary>
        /// 构造函数,自动集成到窗体内
        /// </summary>
        /// <param name="container"></param>
        public ShapeNameComboBox(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows.Forms 类撰写设计器支持所必需的
            ///
            container.Add(this);
            InitializeComponent();//创建构件

            LoadData();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadData()
        {
            try
            {
                // DesignMode is still false inside a constructor, so the designer is also told by
                // the usage mode.
                if (!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
                {
                    //清空菜单栏上的数据
                    DataSource = null;
                    Items.Clear();
                    //循环便利数据库中的 剂型
                    DataSet ShapeNameDs = LocalDict.ShapeDictDs;
                    // Binding through DataSource replaces any items; only the first table of the
                    // cached set is shown.
                    DataSource = ShapeNameDs.Tables[0];
                    this.DisplayMember = "SHAPE_NAME";
                    this.ValueMember = "SHAPE_ID";
                }

            }
            catch (Exception ex)
            {
                // Any load failure is reported in a dialog and leaves the box empty instead of
                // failing the form.
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
