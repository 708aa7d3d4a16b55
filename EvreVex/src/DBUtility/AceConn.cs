/*
 * Holds one lazily created OleDb connection to the xsxx.mdb file in the gsp subfolder of the
 * executing assembly's folder. It also has a settable transaction slot, which AceTransactionScop
 * fills when it begins a transaction.
 */
using System.Data.SqlClient;
using System.Data.OleDb;

using EvreVex.DBUtility;

namespace EvreVex.DBUtility
{
    internal class AceConn
    {        
        private AceConn() { }

        private static OleDbConnection Cn = null;
        
        private static string CurrentDir 
        {
            get 
            {
                return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            }
        }

        public static OleDbConnection AceConnection
        {
            get 
            {
                // The connection is built on first use and then shared by every caller. It is not
                // opened here, so callers must open it themselves.
                if (null == Cn)
                    Cn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CurrentDir+"\\gsp\\xsxx.mdb");
                return Cn;
            }
        }

        private static OleDbTransaction tx;

        public static OleDbTransaction AceTransaction
        {
            get { return tx; }
            set { tx = value; }
        }

    }
}
