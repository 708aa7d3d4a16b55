/*
 * Reads an application name and a second value from the command line and has CheckUpdate work out
 * which files need downloading. If any do, it stops matching processes, runs the download dialog
 * and then stops processes named by "ObbeLio". For the "asbxfdaclient" application it also stops
 * the client before the download and restarts it afterwards. Any exception is shown in a message
 * box, and the application then exits.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace FdaUpdate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // With fewer than two arguments, Main quits without checking anything.
                if (args.Length < 2)
                {
                    return;
                }
                CheckUpdate cu = new CheckUpdate(args[0], args[1]);
                List<DownloadFileInfo> downloadList = cu.CheckFile();

                // A null or empty list means nothing is killed, downloaded or restarted.
                if (downloadList != null && downloadList.Count > 0)
                {
                    string sApp = args[0];
                    // The name is compared case-insensitively, so the client is stopped before its
                    // files are downloaded.
                    if (sApp.ToLower() == "asbxfdaclient")
                    {
                        KillProcess("VALLERELFdaClient");
                    }

                    StartDownload(downloadList);

                    if (sApp.ToLower() == "asbxfdaclient")
                    {
                        System.Windows.Forms.MessageBox.Show("药监综合客户端需要重新启动才能应用最新程序，\r\n请点击确定重新启动程序。", "自动更新", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // The restart happens only if the executable exists in the startup folder.
                        if (File.Exists(Application.StartupPath + @"\ASBXFdaClient.exe"))
                        {
                            Process.Start(Application.StartupPath + @"\ASBXFdaClient.exe");
                        }
                    }
                    KillProcess("ObbeLio");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            Application.Exit();
        }

        private static void KillProcess(string ProcFile)
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                try
                {
                    // The match is a case-insensitive substring test, so any process whose name
                    // contains ProcFile is killed.
                    if (process.ProcessName.ToLower().IndexOf(ProcFile.ToLower()) >= 0 || process.ProcessName.ToLower().IndexOf(ProcFile.ToLower() + ".exe") >= 0)
                    {
                        process.Kill();
                    }
                }
                catch (InvalidOperationException)
                {
                    // 进程在列出之后已经退出
                }
            }
        }

        static void StartDownload(List<DownloadFileInfo> downloadList)
        {
            DownForm dlg = new DownForm(downloadList);

            // Any result other than OK deletes each file's leftover ".tmp" copy. For example,
            // "bin\a.dll" becomes BaseDirectory\bin\a.dll.tmp.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                string fFullName;
                foreach (DownloadFileInfo di in downloadList)
                {
                    fFullName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, di.FileFullName);
                    if (File.Exists(fFullName + @".tmp"))
                    {
                        File.Delete(fFullName + @".tmp");
                    }
                }
            }
        }
    }
}
