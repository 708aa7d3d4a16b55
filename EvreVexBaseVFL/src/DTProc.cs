/*
 * Two helpers test by name, ignoring case through ToUpper, whether a DataTable has a given column
 * or a DataSet has a given table.
 */
using System;
using System.Data;
namespace EvreVex.BaseVFL
{
    public class DTProc
    {
        /// <summary>
        /// 判断数据表中是否存在指定的列
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="columnName"></param>
        public static bool isTableExistColumn(DataTable dataTable, string columnName)
        {
            bool isExist = false;
            foreach (DataColumn dc in dataTable.Columns)
            {
                // Both sides are upper-cased, so "goods_code" matches "GOODS_CODE". The loop stops
                // at the first match, and an empty collection gives false. A null name throws at
                // ToUpper once an item is compared.
                if (dc.ColumnName.ToUpper() == columnName.ToUpper())
                {
                    isExist = true;
                    break;
                }
            }
            return isExist;
        }

        /// <summary>
        /// 判断结果集中是否存在指定名称的表
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="tableName"></param>
        public static bool isDataSetExistTable(DataSet dataSet, string tableName)
        {
            bool isExist = false;
            foreach (DataTable dt in dataSet.Tables)
            {
                if (dt.TableName.ToUpper() == tableName.ToUpper())
                {

                    isExist = true;
                    break;
                }
            }
            return isExist;
        }

    }
}
