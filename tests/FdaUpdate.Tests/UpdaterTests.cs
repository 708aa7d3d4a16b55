/*
 * Tests FdaUpdate.exe end to end and its CheckUpdate class directly. MakeSource builds an update
 * source folder holding a <client>.xml manifest of file names with MD5 hashes, plus the listed
 * files. RunUpdater copies the exe into a fresh folder, runs it under mono with the client name
 * and the source folder, and waits up to 60 s. The tests then inspect that folder: a nested file
 * is downloaded without a leftover .tmp, an update finishes while other processes start and exit,
 * and a missing source file leaves nothing behind. CheckFile is tested against files beside the
 * test assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using FdaUpdate;
using Xunit;

public class UpdaterTests
{
    private static string Md5(byte[] data)
    {
        // Uppercase hex with the dashes removed; the bytes 1, 2, 3 give a 32-character string.
        using (MD5 md5 = MD5.Create())
            return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "");
    }

    // 更新源：一个目录，含 <client>.xml 清单和清单里的文件
    private static string MakeSource(string client, params (string name, byte[] data, bool present)[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "src" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string list = "<Files>";
        foreach (var f in files)
        {
            // Every file goes into the manifest, but only files marked present are written. A file
            // marked absent therefore makes a listed file missing from the source.
            list += $"<File Name=\"{f.name}\" Md5=\"{Md5(f.data)}\" />";
            if (f.present)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f.name)));
                File.WriteAllBytes(Path.Combine(dir, f.name), f.data);
            }
        }
        File.WriteAllText(Path.Combine(dir, client + ".xml"), list + "</Files>");
        return dir;
    }

    private static string RunUpdater(string client, string source)
    {
        string dir = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The exe runs from its own copy in a fresh folder, so its downloads land there and the
        // folder holds nothing else to begin with.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FdaUpdate.exe"), Path.Combine(dir, "FdaUpdate.exe"));
        using (Process p = Process.Start(new ProcessStartInfo("mono", "FdaUpdate.exe " + client + " " + source) { WorkingDirectory = dir, UseShellExecute = false }))
        {
            // If the updater does not exit within 60 s, the test fails instead of hanging.
            Assert.True(p.WaitForExit(60000));
        }
        return dir;
    }

    [Fact]
    public void Updater_downloads_missing_files_into_its_folder()
    {
        byte[] data = { 1, 2, 3 };
        string source = MakeSource("demo", ("Data/sub/a.bin", data, true));
        string dir = RunUpdater("demo", source);
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "Data/sub/a.bin")));
        Assert.False(File.Exists(Path.Combine(dir, "Data/sub/a.bin.tmp")));
    }

    [Fact]
    public void Updater_finishes_while_other_processes_come_and_go()
    {
        string source = MakeSource("demo", ("a.bin", new byte[] { 4 }, true));
        // 更新之后扫描进程列表；其间退出的进程不能让更新停在消息框上
        Process churn = Process.Start(new ProcessStartInfo("bash", "-c \"while :; do sleep 0.3 & /bin/true; done\"") { UseShellExecute = false });
        try
        {
            Assert.True(File.Exists(Path.Combine(RunUpdater("demo", source), "a.bin")));
        }
        finally
        {
            churn.Kill();
        }
    }

    [Fact]
    public void Failed_download_leaves_no_file_and_no_tmp()
    {
        string source = MakeSource("demo", ("gone.bin", new byte[] { 9 }, false));
        string dir = RunUpdater("demo", source);
        // The updater folder must hold only the exe: no partial file and no .tmp from the failed
        // download.
        Assert.Equal(new[] { "FdaUpdate.exe" }, Directory.GetFiles(dir).Select(Path.GetFileName).ToArray());
    }

    [Fact]
    public void CheckFile_lists_missing_and_changed_files_only()
    {
        // CheckFile compares against files in the test's base directory, so the local copies are
        // written there and deleted in finally.
        string same = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "same.bin");
        string changed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "changed.bin");
        File.WriteAllBytes(same, new byte[] { 5 });
        File.WriteAllBytes(changed, new byte[] { 6 });
        try
        {
            string source = MakeSource("client", ("same.bin", new byte[] { 5 }, true), ("changed.bin", new byte[] { 7 }, true), ("new/x.bin", new byte[] { 8 }, true));

            var list = new CheckUpdate("client", source).CheckFile();

            // same.bin matches its hash and is left out; changed.bin differs and new/x.bin is
            // absent. The result keeps manifest order.
            Assert.Equal(new[] { "changed.bin", "new/x.bin" }, list.Select(f => f.FileFullName).ToArray());
        }
        finally
        {
            File.Delete(same);
            File.Delete(changed);
        }
    }
}
