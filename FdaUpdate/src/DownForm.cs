/*
 * Downloads the queued files one after another, each into <name>.tmp, and starts the next download
 * from the completion event of the previous one. Only after every file has arrived are the .tmp
 * files moved over the originals and the dialog ended with OK. A cancelled or failed download ends
 * it with Cancel and replaces nothing. The shared index current drives both this chain and the
 * progress bar, which spans 100 units per file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FdaUpdate
{
    /// <summary>
    /// 逐个下载文件为 &lt;文件名&gt;.tmp，全部完成后替换原文件并返回 OK；取消或下载失败返回 Cancel
    /// </summary>
    public class DownForm : Form
    {
        private readonly List<DownloadFileInfo> downloadList;
        private readonly WebClient webClient = new WebClient();
        /// <summary>
        /// Index of the file now downloading. It equals downloadList.Count once all files are done.
        /// </summary>
        private int current;
        private Label lblFile;
        private ProgressBar progressBar;
        private Button btnCancel;

        public DownForm(List<DownloadFileInfo> downloadList)
        {
            this.downloadList = downloadList;
            InitializeComponent();
            // WebClient raises these events through the UI thread's context when the download is
            // started from it, so the handlers can update controls directly.
            webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
            webClient.DownloadFileCompleted += webClient_DownloadFileCompleted;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Uses downloadList.Count for the progress bar's maximum, so the constructor must assign
        /// the list before calling this.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            this.lblFile.SetBounds(12, 12, 360, 20);
            this.progressBar.SetBounds(12, 40, 360, 23);
            this.progressBar.Maximum = downloadList.Count * 100;
            this.btnCancel.SetBounds(297, 75, 75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new System.Drawing.Size(384, 112);
            this.Controls.AddRange(new Control[] { this.lblFile, this.progressBar, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自动更新";
        }
        #endregion

        /// <summary>
        /// Starting here means the dialog is already visible before the first download. An empty
        /// list ends the dialog with OK at once.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            DownloadNext();
        }

        private string LocalFile(DownloadFileInfo file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.FileFullName);
        }

        private void DownloadNext()
        {
            if (current == downloadList.Count)
            {
                // 全部下载完成后才替换原文件
                foreach (DownloadFileInfo file in downloadList)
                {
                    string localFile = LocalFile(file);
                    Directory.CreateDirectory(Path.GetDirectoryName(localFile));
                    // File.Move throws when the target exists, hence the delete first.
                    if (File.Exists(localFile))
                        File.Delete(localFile);
                    File.Move(localFile + ".tmp", localFile);
                }
                this.DialogResult = DialogResult.OK;
                return;
            }
            DownloadFileInfo next = downloadList[current];
            lblFile.Text = "正在下载 " + next.FileFullName;
            Directory.CreateDirectory(Path.GetDirectoryName(LocalFile(next)));
            // Returns at once; webClient_DownloadFileCompleted continues the chain when this file
            // finishes.
            webClient.DownloadFileAsync(new Uri(next.FileUrl), LocalFile(next) + ".tmp");
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Example: with three files, the second file (current 1) at 40% puts the bar at 140 of
            // 300.
            progressBar.Value = current * 100 + e.ProgressPercentage;
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A click on Cancel arrives here as Cancelled. Setting DialogResult ends the modal
            // dialog, and .tmp files already downloaded stay on disk.
            if (e.Cancelled || e.Error != null)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            current++;
            progressBar.Value = current * 100;
            DownloadNext();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This only requests cancellation; the form ends when the completion event reports
            // Cancelled. With no download running, the call does nothing.
            webClient.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                webClient.Dispose();
            base.Dispose(disposing);
        }
    }
}
