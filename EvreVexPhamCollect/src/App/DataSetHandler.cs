/*
 * Static helpers that rebuild a DataSet's first table, either as a fresh row-by-row copy or as a
 * sorted copy.
 */
using System.Data.OracleClient;
using System.Data;

namespace EvreVex.PhamCollect.APP
{
    public class DataSetHandler
    {
        public static DataSet getDataSetSavable(DataSet ds)
        {
            if (ds != null)
            {
                // Clone copies only the schema, so re-adding each ItemArray gives new rows in the
                // Added state while any other tables stay empty.
                DataSet ds1 = ds.Clone();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    ds1.Tables[0].Rows.Add(row.ItemArray);
                }
                return ds1;
            }
            else
                return null;
        }

        public static DataSet GetDataSetSorted(DataSet ds, string sortColumnName, string sortType)
        {
            if (ds == null)
                return null;
            else
            {
                DataView dv = ds.Tables[0].DefaultView;
                // This also changes the sort of the source table's DefaultView, e.g. "QTY DESC".
                dv.Sort = sortColumnName + " " + sortType;
                DataSet ds2 = new DataSet();
                ds2.Tables.Add(dv.ToTable());
                return ds2;
            }
        }
    }
}
