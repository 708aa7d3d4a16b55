/*
 * Reads one worksheet of an Excel workbook into a DataSet through OLE DB, using a connection
 * string the caller supplies.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace EvreVex.PhamCollect.OleDbDAL
{
    /// <summary>
    /// EXCEL处理类
    /// </summary>
    public class ExcelHandler
    {
        /// <summary>
        /// Excel转换数据集
        /// </summary>
        /// <param name="strConn"></param>
        /// <returns></returns>
        public static DataSet ExcelToDSBySheet(string strConn, string sheetName)
        {
            DataSet ds = null;
            using (OleDbConnection conn = new OleDbConnection(strConn))
            {
                try
                {
                    conn.Open();
                    OleDbDataAdapter myCommand = null;
                    // Worksheets are addressed as [name$], so sheet "Sheet1" is read with select *
                    // from [Sheet1$].
                    string strExcel = "select * from [" + sheetName + "$]";

                    // The adapter is given strConn, not conn, so Fill opens its own connection.
                    myCommand = new OleDbDataAdapter(strExcel, strConn);
                    ds = new DataSet();
                    myCommand.Fill(ds);
                }
                catch (Exception ex)
                {
                    conn.Close();
                    throw ex;
                }
                finally
                {
                    conn.Close();
                }
            }
            return ds;
        }

    }
}
