/*
 * Reads and writes the BUSIN_STOCK stock table through AceHelper. The two searches join
 * info_goods_seting on goods_code to add prices, units and codes, and they build their SQL by
 * concatenating text. Insert, Update, DeleteStock and both GetStockInfo overloads pass
 * OleDbParameter values instead. GetStockInfo maps the first matching row through
 * PopumateFromReader, which skips NULL columns. Update turns a 0001-01-01 date back into NULL, so
 * a date left unset survives a read-modify-update round trip as NULL. No method here opens a
 * transaction of its own.
 */
using System;
using System.Data;
using System.Data.OleDb;
using EvreVex.GspAccess.Model;
using EvreVex.DBUtility;

namespace EvreVex.GspAccess.Dal
{
    /// <summary>
    /// 库存信息表数据层
    /// </summary>
    public class DepotStock
    {
        /// <summary>
        /// 依据条件搜索库存信息，是营业界面的查询库存
        /// </summary>
        /// <param name="_inputCode">关键字/拼音助记符/商品编号/商品通用名</param>
        public static DataSet GetBusinStock(string _inputCode)
        {
            // Only lots with some whole or split quantity above zero are listed. The input is
            // tried as an exact batch number and as an exact TIAOMA, and as a substring of the
            // goods name, the pham name, input_code and PHAM_INPUT. For the last two, both the
            // upper-cased and the as-typed text are tried, e.g. "abc" tests '%ABC%' and '%abc%'.
            // FixSQL is used where the SQL text adds no quotes, and FixSQLNo inside quotes the
            // text writes itself. A null input fails while the string is built, at the latest at
            // ToUpper.
            string sqlcmd = "Select busin_stock.*,info_goods_seting.retail_price,info_goods_seting.DELIVER_PRICE,info_goods_seting.split_price,info_goods_seting.full_unit,info_goods_seting.split_unit,info_goods_seting.scale,info_goods_seting.min_price,info_goods_seting.Pass_no,info_goods_seting.TiaoMa,input_code,info_goods_seting.pham_name,info_goods_seting.pham_input From busin_stock,info_goods_seting Where busin_stock.goods_code = info_goods_seting.goods_code and (Bull_qty > 0 OR SPLIT_QTY > 0) and ( busin_stock.batch_no =" + AceHelper.FixSQL(_inputCode) +
                                " OR info_goods_seting.GOODS_NAME like '%" + AceHelper.FixSQLNo(_inputCode) + "%' OR (input_code like '%" + AceHelper.FixSQLNo(_inputCode.ToUpper()) + "%' OR input_code like '%" + AceHelper.FixSQLNo(_inputCode) + "%') OR  TIAOMA ='" + AceHelper.FixSQLNo(_inputCode) + "' OR info_goods_seting.PHAM_NAME like '%" + AceHelper.FixSQLNo(_inputCode) + "%' OR (PHAM_INPUT like '%" + AceHelper.FixSQLNo(_inputCode.ToUpper()) + "%' OR PHAM_INPUT like '%" + AceHelper.FixSQLNo(_inputCode) + "%'))";
            return AceHelper.GetDataSet(sqlcmd, "BUSIN_STOCK");
        }

        /// <summary>
        /// 依据条件搜索库存信息，是库存查询界面的查询库存
        /// </summary>
        public static DataSet GetStockQuery(string str)
        {
            // Unlike the sales search, this lists rows whose whole quantity or amount is non-zero,
            // negatives included, with no condition on the split quantity.
            string sqlcmd = "SELECT busin_stock.*,info_goods_seting.retail_price,info_goods_seting.deliver_price,info_goods_seting.split_price,info_goods_seting.full_unit,info_goods_seting.split_unit,info_goods_seting.scale,info_goods_seting.min_price,info_goods_seting.pass_no,info_goods_seting.TiaoMa,input_code   FROM  busin_stock , info_goods_seting WHERE busin_stock.goods_code = info_goods_seting.goods_code AND (busin_stock.bull_qty <> 0 OR busin_stock.amount <> 0)";
            // str is appended as raw SQL after AND, so it must be a valid Jet condition. Because
            // AND binds tighter than OR, a condition like "a OR b" needs parentheses, or b alone
            // would select rows outside the fixed filter. A null or empty str returns every row
            // that passes the fixed filter.
            if (!string.IsNullOrEmpty(str))
            {
                sqlcmd += " AND " + str;
            }
            return AceHelper.GetDataSet(sqlcmd, "BUSIN_STOCK");
        }

        /// <summary>
        /// 增加一条库存数据 Insert to DepotStock
        /// 返回新建的库存记录编号
        /// </summary>
        /// <param name="_BusinStock"></param>
        public static string Insert(BusinStockInfo _BusinStock)
        {
            string sqlcmd = @"Insert into BUSIN_STOCK(STOCK_ID,BULL_QTY,SPLIT_QTY,LAST_PRICE,CONST_PRICE,AMOUNT,FACTORY_ID,FACTORY_NAME,OUT_DATE,GOODS_CODE,GOODS_NAME,SPEC_NAME,UNITS,BATCH_NO,IN_DATE,MAKE_DATE,VALIDITY_DATE,TBSTATE";
            sqlcmd += ") Values(";
            sqlcmd += "@STOCK_ID,@BULL_QTY,@SPLIT_QTY,@LAST_PRICE,@CONST_PRICE,@AMOUNT,@FACTORY_ID,@FACTORY_NAME,@OUT_DATE,@GOODS_CODE,@GOODS_NAME,@SPEC_NAME,@UNITS,@BATCH_NO,@IN_DATE,@MAKE_DATE,@VALIDITY_DATE,@TBSTATE";
            sqlcmd += ")";

            // An empty StockId is replaced by a fresh GUID written as 32 hex digits without
            // hyphens. It is stored on the passed object too, so the caller's object holds the
            // same id that is returned.
            if (string.IsNullOrEmpty(_BusinStock.StockId))
                _BusinStock.StockId = Guid.NewGuid().ToString().Replace("-", "");
            // OleDb binds parameters by position, not by name, so the arguments passed to
            // ExecuteNonQuery must follow the column order of the VALUES list.
            OleDbParameter _STOCK_ID = new OleDbParameter("@STOCK_ID", _BusinStock.StockId);
            OleDbParameter _BULL_QTY = new OleDbParameter("@BULL_QTY", _BusinStock.BullQty);
            OleDbParameter _SPLIT_QTY = new OleDbParameter("@SPLIT_QTY", _BusinStock.SplitQty);
            OleDbParameter _LAST_PRICE = new OleDbParameter("@LAST_PRICE", _BusinStock.LastPrice);
            OleDbParameter _CONST_PRICE = new OleDbParameter("@CONST_PRICE", _BusinStock.ConstPrice);
            OleDbParameter _AMOUNT = new OleDbParameter("@AMOUNT", _BusinStock.Amount);
            OleDbParameter _FACTORY_ID = new OleDbParameter("@FACTORY_ID", _BusinStock.FactId);
            OleDbParameter _FACTORY_NAME = new OleDbParameter("@FACTORY_NAME", _BusinStock.FactName);
            OleDbParameter _OUT_DATE;
            // When AceHelper.IsNull reports a date as empty, DBNull is sent so the column is
            // written as NULL. The same is done for MAKE_DATE and VALIDITY_DATE, while IN_DATE is
            // always sent as given.
            if (AceHelper.IsNull(_BusinStock.OutDate))
            {
                _OUT_DATE = new OleDbParameter("@OUT_DATE", DBNull.Value);
            }
            else
            {
                _OUT_DATE = new OleDbParameter("@OUT_DATE", _BusinStock.OutDate);
            }
            OleDbParameter _GOODS_CODE = new OleDbParameter("@GOODS_CODE", _BusinStock.GoodsCode);
            OleDbParameter _GOODS_NAME = new OleDbParameter("@GOODS_NAME", _BusinStock.GoodsName);
            OleDbParameter _SPEC_NAME = new OleDbParameter("@SPEC_NAME", _BusinStock.SpecName);
            OleDbParameter _UNITS = new OleDbParameter("@UNITS", _BusinStock.Units);
            OleDbParameter _BATCH_NO = new OleDbParameter("@BATCH_NO", _BusinStock.BatchNo);
            OleDbParameter _IN_DATE = new OleDbParameter("@IN_DATE", _BusinStock.InDate);
            OleDbParameter _MAKE_DATE;
            if (AceHelper.IsNull(_BusinStock.MakeDate))
            {
                _MAKE_DATE = new OleDbParameter("@MAKE_DATE", DBNull.Value);
            }
            else
            {
                _MAKE_DATE = new OleDbParameter("@MAKE_DATE", _BusinStock.MakeDate);
            }
            OleDbParameter _VALIDITY_DATE;
            if (AceHelper.IsNull(_BusinStock.ValidityDate))
            {
                _VALIDITY_DATE = new OleDbParameter("@VALIDITY_DATE", DBNull.Value);
            }
            else
            {
                _VALIDITY_DATE = new OleDbParameter("@VALIDITY_DATE", _BusinStock.ValidityDate);
            }
            OleDbParameter _TBSTATE = new OleDbParameter("@TBSTATE", _BusinStock.TBState);

            AceHelper.ExecuteNonQuery(sqlcmd, _STOCK_ID, _BULL_QTY, _SPLIT_QTY, _LAST_PRICE, _CONST_PRICE, _AMOUNT, _FACTORY_ID,
                _FACTORY_NAME, _OUT_DATE, _GOODS_CODE, _GOODS_NAME, _SPEC_NAME, _UNITS, _BATCH_NO, _IN_DATE, _MAKE_DATE, _VALIDITY_DATE, _TBSTATE);
            // The id is returned without checking the count that ExecuteNonQuery gives back.
            return _BusinStock.StockId;
        }

        /// <summary>
        /// 依据 StockID 更新一条库存数据
        /// </summary>
        /// <param name="_BusinStock"></param>
        public static int Update(BusinStockInfo _BusinStock)
        {

            // Only dates, quantities, prices and amount are changed; goods, batch, factory, unit
            // and state columns keep their stored values. The returned count comes straight from
            // AceHelper.ExecuteNonQuery.
            string sqlcmd = "UPDATE BUSIN_STOCK SET IN_DATE = @IN_DATE,MAKE_DATE = @MAKE_DATE,VALIDITY_DATE = @VALIDITY_DATE "
                            + " ,BULL_QTY = @BULL_QTY,SPLIT_QTY=@SPLIT_QTY,LAST_PRICE=@LAST_PRICE,CONST_PRICE=@CONST_PRICE "
                            + " ,AMOUNT=@AMOUNT WHERE STOCK_ID = @STOCK_ID";
            OleDbParameter _IN_DATE;
            // A date on 0001-01-01, the DateTime default that PopumateFromReader leaves when the
            // column was NULL, is written as NULL. The time of day is not checked.
            if (_BusinStock.InDate.Year == 1 && _BusinStock.InDate.Month == 1 && _BusinStock.InDate.Day == 1)
            {
                _IN_DATE = new OleDbParameter("@IN_DATE", DBNull.Value);
            }
            else
            {
                _IN_DATE = new OleDbParameter("@IN_DATE", _BusinStock.InDate);
            }

            OleDbParameter _MAKE_DATE;
            if (_BusinStock.MakeDate.Year == 1 && _BusinStock.MakeDate.Month == 1 && _BusinStock.MakeDate.Day == 1)
            {
                _MAKE_DATE = new OleDbParameter("@MAKE_DATE", DBNull.Value);
            }
            else
            {
                _MAKE_DATE = new OleDbParameter("@MAKE_DATE", _BusinStock.MakeDate);
            }

            OleDbParameter _VALIDITY_DATE;
            if (_BusinStock.ValidityDate.Year == 1 && _BusinStock.ValidityDate.Month == 1 && _BusinStock.ValidityDate.Day == 1)
            {
                _VALIDITY_DATE = new OleDbParameter("@VALIDITY_DATE", DBNull.Value);
            }
            else
            {
                _VALIDITY_DATE = new OleDbParameter("@VALIDITY_DATE", _BusinStock.ValidityDate);
            }

            OleDbParameter _BULL_QTY = new OleDbParameter("@BULL_QTY", _BusinStock.BullQty);
            OleDbParameter _SPLIT_QTY = new OleDbParameter("@SPLIT_QTY", _BusinStock.SplitQty);
            OleDbParameter _LAST_PRICE = new OleDbParameter("@LAST_PRICE", _BusinStock.LastPrice);
            OleDbParameter _CONST_PRICE = new OleDbParameter("@CONST_PRICE", _BusinStock.ConstPrice);
            OleDbParameter _AMOUNT = new OleDbParameter("@AMOUNT", _BusinStock.Amount);
            // STOCK_ID comes last because its WHERE placeholder follows the SET list and OleDb
            // binds by position.
            OleDbParameter _STOCK_ID = new OleDbParameter("@STOCK_ID", _BusinStock.StockId);



            return AceHelper.ExecuteNonQuery(sqlcmd, _IN_DATE, _MAKE_DATE, _VALIDITY_DATE, _BULL_QTY, _SPLIT_QTY, _LAST_PRICE,
                _CONST_PRICE, _AMOUNT, _STOCK_ID);
        }

        /// <summary>
        /// 删除一条库存，一般是在库存数量为零时
        /// </summary>
        public static int DeleteStock(string stockID)
        {
            // With a null or empty stockID no WHERE clause is added, and the statement deletes
            // every row of BUSIN_STOCK. Otherwise only rows with that id are targeted.
            string sqlcmd = "DELETE FROM BUSIN_STOCK ";
            OleDbParameter[] parameters = new OleDbParameter[0];
            if (!string.IsNullOrEmpty(stockID))
            {
                sqlcmd += " WHERE STOCK_ID = @STOCK_ID";
                parameters = new OleDbParameter[] { new OleDbParameter("@STOCK_ID", stockID) };
            }

            return AceHelper.ExecuteNonQuery(sqlcmd, parameters);
        }

        /// <summary>
        /// 按照编号和批号提取一条库存资料
        /// </summary>
        /// <param name="_GoodsCode"></param>
        /// <param name="_BatchNo"></param>
        public static BusinStockInfo GetStockInfo(int _GoodsCode, string _BatchNo)
        {
            // If several rows share the goods code and batch number, only the first one the reader
            // returns is mapped; no ORDER BY fixes which one that is.
            string sqlcmd = "SELECT * FROM BUSIN_STOCK  WHERE GOODS_CODE =@GOODS_CODE AND BATCH_NO =@BATCH_NO";
            OleDbParameter[] parameters = { new OleDbParameter("@GOODS_CODE", _GoodsCode), new OleDbParameter("@BATCH_NO", _BatchNo) };

            using (OleDbDataReader rd = AceHelper.ExecuteReader(sqlcmd, parameters))
            {
                // The using block disposes the reader also on the early return, and no matching
                // row gives null.
                if (rd.Read())
                {
                    return PopumateFromReader(rd);
                }
            }
            return null;
        }


        /// <summary>
        /// 按照库存编号提取一条库存资料
        /// </summary>
        /// <param name="_StockID"></param>
        public static BusinStockInfo GetStockInfo(string _StockID)
        {
            string sqlcmd = "SELECT * FROM BUSIN_STOCK  WHERE STOCK_ID =@STOCK_ID ";
            OleDbParameter _ID = new OleDbParameter("@STOCK_ID", _StockID);
            // As in the other overload, the reader is closed by the using block even on the early
            // return, and null means no row has this id.
            using (OleDbDataReader rd = AceHelper.ExecuteReader(sqlcmd, _ID))
            {
                if (rd.Read())
                {
                    return PopumateFromReader(rd);
                }
            }
            return null;
        }

        /// <summary>
        /// 提取数据库中的数据到 BusinStockInfo 的实例
        /// </summary>
        /// <param name="rd"></param>
        private static BusinStockInfo PopumateFromReader(OleDbDataReader rd)
        {
            BusinStockInfo _BusinStock = new BusinStockInfo();
            // Every column is checked for DBNull before conversion, so a NULL leaves the
            // BusinStockInfo default in place, e.g. 0001-01-01 for dates.
            if (!Convert.IsDBNull(rd["STOCK_ID"]))
                _BusinStock.StockId = Convert.ToString(rd["STOCK_ID"]);
            if (!Convert.IsDBNull(rd["GOODS_CODE"]))
                _BusinStock.GoodsCode = Convert.ToInt32(rd["GOODS_CODE"]);
            if (!Convert.IsDBNull(rd["GOODS_NAME"]))
                _BusinStock.GoodsName = rd["GOODS_NAME"].ToString();          
            if (!Convert.IsDBNull(rd["BATCH_NO"]))
                _BusinStock.BatchNo = rd["BATCH_NO"].ToString();
            if (!Convert.IsDBNull(rd["IN_DATE"]))
                _BusinStock.InDate = Convert.ToDateTime(rd["IN_DATE"]);
            if (!Convert.IsDBNull(rd["MAKE_DATE"]))
                _BusinStock.MakeDate = Convert.ToDateTime(rd["MAKE_DATE"]);
            if (!Convert.IsDBNull(rd["VALIDITY_DATE"]))
                _BusinStock.ValidityDate = Convert.ToDateTime(rd["VALIDITY_DATE"]);
            if (!Convert.IsDBNull(rd["BULL_QTY"]))
                _BusinStock.BullQty = Convert.ToInt32(rd["BULL_QTY"]);
            if (!Convert.IsDBNull(rd["SPLIT_QTY"]))
                _BusinStock.SplitQty = Convert.ToInt32(rd["SPLIT_QTY"]);
            if (!Convert.IsDBNull(rd["LAST_PRICE"]))
                _BusinStock.LastPrice = Convert.ToDecimal(rd["LAST_PRICE"]);
            if (!Convert.IsDBNull(rd["CONST_PRICE"]))
                _BusinStock.ConstPrice = Convert.ToDecimal(rd["CONST_PRICE"]);
            if (!Convert.IsDBNull(rd["AMOUNT"]))
                _BusinStock.Amount = Convert.ToDecimal(rd["AMOUNT"]);
            // FACTORY_ID, FACTORY_NAME, OUT_DATE, SPEC_NAME, UNITS and TBSTATE are written by
            // Insert but not copied here. They keep whatever a new BusinStockInfo holds.
            return _BusinStock;
        }
    }
}
