using System;
using System.Diagnostics;
using System.IO;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// The test business database: an SQLite file holding the nine views the collection library
    /// reads, made from BusinessDb.sql (next to this assembly) by the sqlite3 command line.
    /// </summary>
    public static class BusinessDb
    {
        /// <summary>
        /// Writes the database at path, replacing any file there.
        /// </summary>
        public static void Write(string path)
        {
            File.Delete(path);
            string script = Path.Combine(Path.GetDirectoryName(typeof(BusinessDb).Assembly.Location), "BusinessDb.sql");
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "-bail \"" + path + "\" \".read '" + script + "'\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InvalidOperationException("sqlite3: " + error);
                }
            }
        }
    }
}
