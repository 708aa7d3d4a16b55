/*
 * A grid with a pager bar that tracks only the current page number and the page count; it never
 * fetches data itself. BegQuery resets to page 1 with the supplied rows. Each pager button goes
 * through GoPage, which raises EventPage so the handler can load that page into dataGridView1.
 * ShowPage then refreshes the label and enables or disables the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 分页数据表格：上方是表格，下方是翻页栏。BegQuery给出每页行数、总行数和第一页数据；
    /// 翻到第N页时触发EventPage(N)，由调用方取出该页数据放入dataGridView1。
    /// </summary>
    public class PageDataView : UserControl
    {
        public DataGridView dataGridView1;
        private Button btnFirst;
        private Button btnPrev;
        private Button btnNext;
        private Button btnLast;
        private Label lblPage;
        private Panel pnlPager;

        private int _pageNum = 1;
        private int _pageCount = 1;

        /// <summary>
        /// 翻页事件，参数为要显示的页号（从1开始）
        /// </summary>
        public event delegateQueryPage EventPage;

        public PageDataView()
        {
            InitializeComponent();
            // Shows page 1 of 1 with all four buttons disabled until BegQuery is called.
            ShowPage();
        }

        /// <summary>
        /// 开始一次分页查询
        /// </summary>
        /// <param name="pageRows">每页行数</param>
        /// <param name="total">总行数</param>
        /// <param name="firstPage">第一页数据</param>
        public void BegQuery(int pageRows, int total, BindingSource firstPage)
        {
            // This is ceiling division: 45 rows at 20 per page gives (45+19)/20 = 3 pages. Zero
            // rows, or a page size of zero or less, end up as one page.
            _pageCount = pageRows > 0 ? (total + pageRows - 1) / pageRows : 1;
            if (_pageCount < 1) _pageCount = 1;
            _pageNum = 1;
            dataGridView1.DataSource = firstPage;
            ShowPage();
        }

        private void GoPage(int pageNum)
        {
            // Out-of-range pages and the page already shown are ignored, so no EventPage is raised
            // for them.
            if (pageNum < 1 || pageNum > _pageCount || pageNum == _pageNum) return;
            _pageNum = pageNum;
            if (EventPage != null)
                EventPage(_pageNum);
            ShowPage();
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            GoPage(1);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            GoPage(_pageNum - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            GoPage(_pageNum + 1);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            GoPage(_pageCount);
        }

        private void ShowPage()
        {
            lblPage.Text = "第" + _pageNum + "页/共" + _pageCount + "页";
            btnFirst.Enabled = btnPrev.Enabled = _pageNum > 1;
            btnNext.Enabled = btnLast.Enabled = _pageNum < _pageCount;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.pnlPager = new Panel();
            this.btnFirst = new Button();
            this.btnPrev = new Button();
            this.btnNext = new Button();
            this.btnLast = new Button();
            this.lblPage = new Label();
            this.SuspendLayout();

            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;

            this.btnFirst.Text = "首页";
            this.btnFirst.Location = new Point(4, 3);
            this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
            this.btnPrev.Text = "上一页";
            this.btnPrev.Location = new Point(84, 3);
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            this.btnNext.Text = "下一页";
            this.btnNext.Location = new Point(164, 3);
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnLast.Text = "末页";
            this.btnLast.Location = new Point(244, 3);
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new Point(330, 8);

            this.pnlPager.Dock = DockStyle.Bottom;
            this.pnlPager.Height = 30;
            this.pnlPager.Controls.AddRange(new Control[] { btnFirst, btnPrev, btnNext, btnLast, lblPage });

            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.pnlPager);
            this.Name = "PageDataView";
            this.Size = new Size(600, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
