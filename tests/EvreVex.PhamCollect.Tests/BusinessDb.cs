using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// The test business database: an SQLite file holding the nine views the collection library
    /// reads, made from BusinessDb.sql (next to this assembly) by the sqlite3 command line.
    /// </summary>
    public static class BusinessDb
    {
        /// <summary>
        /// The values of a column of the first table, sorted.
        /// </summary>
        public static string[] Column(DataSet ds, string name)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[name].ToString()).OrderBy(v => v).ToArray();
        }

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
