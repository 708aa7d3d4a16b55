/*
 * Looks up single fields of a goods record by goods code in the INFO_GOODS_SETING cache that
 * InfoGoods.DownLoadInfoGoodsProc writes. Each call deserializes the cache again and filters it
 * with a DataView. A missing cache, a missing table or an unknown code yields 0 or an empty string
 * instead of an error.
 */
using System.Data;
using EvreVex.BaseVFL;
using System;

namespace EvreVex.GspAccess.Bill
{
	/// <summary>
	/// Summary description for InfoGoodsSeting.
	/// </summary>
    internal class InfoGoodsSeting
    {
        /// <summary>
        /// 根据商品编号取得商品信息_商品拆零率
        /// </summary>
        /// <param name="goodsCode">商品编号</param>
        /// <returns>商品拆零率</returns>
        public static int GetSplitValue(int goodsCode)
        {
            int val = 0;
            DataSet ds = DataSetSerialize.DeSerialize("INFO_GOODS_SETING");
            // A null result or a DataSet without the table falls through, and the method returns
            // the default 0.
            if (ds != null && DTProc.isDataSetExistTable(ds, "INFO_GOODS_SETING"))
            {
                // The code is placed in quotes in the filter expression. For example, goods code
                // 1024 gives GOODS_CODE='1024'.
                string _filter = "GOODS_CODE='" + goodsCode.ToString() + "'";
                DataView dv = new DataView(ds.Tables["INFO_GOODS_SETING"], _filter, "GOODS_CODE", DataViewRowState.CurrentRows);
                // If several rows match, the view is sorted by GOODS_CODE and the first row is
                // used.
                if (dv.Count > 0)
                {
                    // A DBNull value is returned as 0 rather than being passed to Convert.ToInt32.
                    val = (Convert.IsDBNull(dv[0]["Scale"])) ? 0 : Convert.ToInt32(dv[0]["Scale"]);
                }
            }

            return val;
        }

        /// <summary>
        /// 根据商品编号取得商品信息_商品名称
        /// </summary>
        /// <param name="goodsCode">商品编号</param>
        /// <returns>商品的名称</returns>
        public static string GetGoodsInfoName(int goodsCode)
        {
            string goodsInfoName = "";
            DataSet ds = DataSetSerialize.DeSerialize("INFO_GOODS_SETING");
            if (ds != null && DTProc.isDataSetExistTable(ds, "INFO_GOODS_SETING"))
            {
                string _filter = "GOODS_CODE='" + goodsCode.ToString() + "'";
                DataView dv = new DataView(ds.Tables["INFO_GOODS_SETING"], _filter, "GOODS_CODE", DataViewRowState.CurrentRows);
                if (dv.Count > 0)
                {
                    // A DBNull name is returned as an empty string, so callers cannot tell a null
                    // name from a code that is absent from the cache.
                    goodsInfoName = (Convert.IsDBNull(dv[0]["GOODS_NAME"])) ? "" : Convert.ToString(dv[0]["GOODS_NAME"]);
                }
            }

            return goodsInfoName;
        }
    }
}
