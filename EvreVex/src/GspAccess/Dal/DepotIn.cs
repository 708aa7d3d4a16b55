/*
 * Reads and writes goods-receipt bills and their red-reversal counterparts in an OLE DB database.
 * One BUSIN_DEPOT_IN header row owns any number of BUSIN_DEPOT_GOODS detail rows that carry the
 * same ID. Every statement goes through the static AceHelper, so the class keeps no state of its
 * own and each method issues one or two independent commands. Saving runs through UpdateDeptIn,
 * which checks for the header with CalcDeptoIn, updates or inserts it, then deletes and re-inserts
 * all of its detail rows. Reads return raw DataSets or tables, or go through the Popumate methods,
 * which copy a reader row, data row or row view into the model classes and skip NULL columns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using EvreVex.DBUtility;
using EvreVex.GspAccess.Model;

namespace EvreVex.GspAccess.Dal
{
    /// <summary>
    /// 入库单 数据访问层
    /// </summary>
    public class DepotIn
    {
        #region 定义 单据类型 枚举    
        /// <summary>
        /// 单据类型 
        /// </summary>
        public enum DepotIn单据类型
        { 
            /// <summary>
            /// Members take the implicit values 0, 1 and 2 in declaration order. Any integer stored
            /// for them depends on that order, so inserting or reordering a member shifts the
            /// numbers of the members after it.
            /// </summary>
            入库单据,
            冲红单据 ,
            全部
        }
        #endregion
        #region 定义 审核标记 枚举

        /// <summary>
        /// 审核标记
        /// </summary>
        public enum DepotIn审核标记
        {   
            /// <summary>
            /// Auditing writes this enum to IS_CHECK as its integer value: 新单据 gives 0, 已审核单据 gives
            /// 1 and 全部 gives 2. Reordering the members changes the numbers written to the
            /// database.
            /// </summary>
            新单据,
            已审核单据,
            全部
        }
        #endregion

        #region 取得 入库单/冲红单  列表
        /// <summary>
        /// 取得 入库单/冲红单  列表
        /// </summary>
        /// <param name="strQuery">查询条件（默认为空）</param>
        /// <returns>入库单 DataSet</returns>
        public static DataSet GetDepotInBySQL(string strQuery)
        {
            // The caller passes only the condition text, without the WHERE keyword, and it is
            // appended verbatim. For example, "IS_CHECK = 1" selects every header column,
            // restricted to rows whose IS_CHECK is 1. A null or empty condition returns every
            // header row.
            string strSql = "Select * From BUSIN_DEPOT_IN ";
            if (!string.IsNullOrEmpty(strQuery))
            {
                strSql += " WHERE " + strQuery;
            }   
            return AceHelper.GetDataSet(strSql, "BUSIN_DEPOT_IN");
        }

        /// <summary>
        /// 取得 入库单/冲红单  列表(子项)
        /// </summary>
        /// <param name="strQuery">查询条件（默认为空）</param>
        /// <returns>入库单 DataSet</returns>
        public static DataTable GetDepotInGoodsBySQL(string strQuery)
        {
            // Each detail row gains retail_price from info_goods_seting, matched on goods_code.
            // The left join keeps detail rows that have no matching setting and leaves their
            // retail_price NULL. A goods code with several setting rows repeats the detail row
            // once per match.
            string strSql = "Select  busin_depot_goods.*,info_goods_seting.retail_price From busin_depot_goods" +
                            "   left join info_goods_seting on busin_depot_goods.goods_code = " +
                            "info_goods_seting.goods_code ";
            // Uses the same convention as GetDepotInBySQL. Because both joined tables have a
            // goods_code column, a condition on it must be qualified with the table name.
            if (!string.IsNullOrEmpty(strQuery)) strSql += " WHERE " + strQuery;
            // No parameters are passed because any filter is already literal text inside the
            // statement.
            return AceHelper.GetTable(strSql, "BUSIN_DEPOT_GOODS",null);
        }
        #endregion

        #region DeleteDepotIn  删除入库单
        /// <summary>
        /// 删除入库单
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static int DeleteDepotIn(string ID)
        {
            // Both deletes reuse this one parameter array, so the detail rows and the header are
            // matched by the same ID value.
            OleDbParameter[] commandParameters = { new OleDbParameter("@ID", ID) };
            // Detail rows are removed before their header, so the lines go first and the bill row
            // after them.
            AceHelper.ExecuteNonQuery("DELETE FROM BUSIN_DEPOT_GOODS WHERE ID=@ID", commandParameters);
            // The returned count covers only the header delete: normally 1, or 0 when no bill had
            // this ID. The number of detail rows removed is discarded.
            return AceHelper.ExecuteNonQuery("DELETE FROM BUSIN_DEPOT_IN WHERE ID=@ID", commandParameters);
        }
        #endregion

        #region 根据单据编号查询其ID
        /// <summary>
        /// 根据单据编号查询其ID
        /// </summary>
        /// <param name="billCode">单据编号</param>
        /// <returns>单据ID ,如果单据编号不存在返回 空</returns>
        public static string GetDepotID(string billCode)
        {
            // The lookup is by bill code rather than by the primary key.
            OleDbParameter[] commandParameters = { new OleDbParameter("@BILL_CODE", billCode) };
            DataTable returnTable = AceHelper.GetTable("SELECT ID FROM BUSIN_DEPOT_IN WHERE BILL_CODE=@BILL_CODE",
                                                       "BUSIN_DEPOT_IN", commandParameters);
            // When several headers share a bill code, the ID of the first row returned is used.
            // When none match, the empty string signals absence rather than null.
            if (returnTable.Rows.Count > 0)
                return returnTable.Rows[0]["ID"].ToString();
            return "";
        }
        #endregion

        #region 审核 取消审核

        /// <summary>
        /// 审核  取消审核
        /// </summary>
        /// <param name="depotID"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="isCheck"></param>
        /// <param name="tbstate"></param>
        /// <returns></returns>
        public static int Auditing(string depotID, int userId, string userName, 
            DepotIn审核标记 isCheck, int tbstate)
        {
            // Sets the reviewer fields, review date, check flag and TBSTATE in one statement. The
            // same method serves both review and un-review; the caller decides which through
            // isCheck and tbstate.
            String strsql = "UPDATE BUSIN_DEPOT_IN SET ASSESSOR = @ASSESSOR,ASSESSOR_NAME = @ASSESSOR_NAME" +
                            " ,EXAM_DATE = @EXAM_DATE,IS_CHECK = @IS_CHECK,TBSTATE = @TBSTATE" +
                            " WHERE ID = @ID";


            // OLE DB binds command parameters by position, not by name. These six must therefore
            // be passed in the same order as their placeholders in the statement, with @ID last
            // for the WHERE clause.
            OleDbParameter param1 = new OleDbParameter("@ASSESSOR", userId);
            OleDbParameter param2 = new OleDbParameter("@ASSESSOR_NAME", userName);
            // DateTime.Now.Date truncates the time to midnight, so EXAM_DATE records only the day
            // of review with a zero time part.
            OleDbParameter param3 = new OleDbParameter("@EXAM_DATE", DateTime.Now.Date);
            // The enum is cast to its underlying integer; for example, 已审核单据 is stored as 1 and
            // 新单据 as 0.
            OleDbParameter param4 = new OleDbParameter("@IS_CHECK", (int)isCheck);
            OleDbParameter param5 = new OleDbParameter("@TBSTATE", tbstate);

            OleDbParameter param6 = new OleDbParameter("@ID", depotID);
            int rowCount = AceHelper.ExecuteNonQuery(strsql,
                                    new OleDbParameter[] { param1, param2, param3, param4, param5, param6 });
            // The count is 1 when the header exists and 0 when depotID matches no bill, so a zero
            // tells the caller nothing was reviewed.
            return rowCount;
        }

        /// <summary>
        /// Assigns a stock identifier to one detail line, found by the header ID together with
        /// ITEM_ID, because ID alone matches every line of the bill. Returns the number of rows
        /// changed, which is 0 when no such line exists.
        /// </summary>
        public static int UpdateGoodsStockID(string StockId, string whereId, int whereItemId)
        {
            const string strsql = "Update BUSIN_DEPOT_GOODS Set STOCK_ID = @STOCK_ID WHERE ID=@ID" +
                                  " and ITEM_ID = @ITEM_ID";

            try
            {
                // The parameter order is STOCK_ID for the SET clause, then ID and ITEM_ID for the
                // WHERE clause, matching the placeholders as positional OLE DB binding requires.
                OleDbParameter[] commandParameters = 
            { 
                new OleDbParameter("@STOCK_ID", StockId), 
                new OleDbParameter("@ID", whereId), 
                new OleDbParameter("@ITEM_ID", whereItemId)
            };

                return AceHelper.ExecuteNonQuery(strsql, commandParameters);
            }
            catch
            {
                throw;
            }
        }
        #endregion


        #region 保存 入库单/冲红单

        /// <summary>
        /// 保存 入库单/冲红单
        /// </summary>
        /// <param name="DepotIn"></param>
        public static void UpdateDeptIn(BusinDepotInInfo DepotIn)
        {
            // CalcDeptoIn counts headers with this ID. Any count above zero takes the UPDATE path
            // and zero takes the INSERT path, so the same call both creates a new bill and saves
            // an edited one.
            if (CalcDeptoIn(DepotIn.ID) > 0)
                Update(DepotIn);
            else
                Add(DepotIn);

            // Detail rows are replaced wholesale rather than compared. Every existing line of the
            // bill is deleted, then each item in BusinDepotGoodsInfos is inserted in collection
            // order. An empty collection leaves the bill with no lines. A null collection makes
            // the foreach throw after the header has been written and the old lines deleted.
            DeleteGoods(DepotIn.ID);
            foreach (BusinDepotGoodsInfo detail in DepotIn.BusinDepotGoodsInfos)
            {
                // Each detail is inserted with the ID value already set on the item; nothing here
                // copies the header ID onto it. Items must carry the header's ID for DeleteGoods
                // and GetDepotGoods to find them again.
                AddGoods(detail);
            }

        }
        #endregion

        #region 根据单据编号判断 是否存在 单据

        /// <summary>
        /// 根据单据编号判断 是否存在 单据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private static int CalcDeptoIn(string ID)
        {
            // COUNT(*) yields a single row. The count is 0 for a new bill, and above 0 when the ID
            // is already present.
            String sql = "SELECT COUNT(*) FROM BUSIN_DEPOT_IN WHERE ID = @ID";
            OleDbParameter[] commandParameters = { new OleDbParameter("@ID", ID) };
            DataTable ret = AceHelper.GetTable(sql, "BUSIN_DEPOT_IN", commandParameters);
            int rn = 0;
            if (ret.Rows.Count > 0)
                rn = Convert.ToInt32(ret.Rows[0][0]);
            return rn;
        }
        #endregion

        #region Add 添加入库单

        /// <summary>
        ///  添加入库单
        /// </summary>
        /// <param name="DepotIn"></param>
        /// <returns></returns>
        private static int Add(BusinDepotInInfo DepotIn)
        {
            // The values list follows the column list one for one, and the parameters below are
            // built and passed in that same order, which positional OLE DB binding relies on.
            // Adding a column means adding it at the same position in all three places.
            String sql = "Insert into BUSIN_DEPOT_IN(ID,MAKE_OUT,MAKE_NAME,ASSESSOR,ASSESSOR_NAME,EXAM_DATE,DEAL_WITH,SORT_MAN,DELIVERY_MAN,DIRECTOR,IS_CHECK,BILL_CODE,PAID_UP,UNPAID,PAY_DATE,FINANCE,BILL_TYPE,BILL_ONCE,CYCLE_MONTH,BILL_DATE,STOCK_DATE,TBSTATE,INVOICE_CODE,INPUT_DATE,PROVIDER,PROVIDER_NAME,AMOUNT,REMARK,FIX_CODE) values (@ID,@MAKE_OUT,@MAKE_NAME,@ASSESSOR,@ASSESSOR_NAME,@EXAM_DATE,@DEAL_WITH,@SORT_MAN,@DELIVERY_MAN,@DIRECTOR,@IS_CHECK,@BILL_CODE,@PAID_UP,@UNPAID,@PAY_DATE,@FINANCE,@BILL_TYPE,@BILL_ONCE,@CYCLE_MONTH,@BILL_DATE,@STOCK_DATE,@TBSTATE,@INVOICE_CODE,@INPUT_DATE,@PROVIDER,@PROVIDER_NAME,@AMOUNT,@REMARK,@FIX_CODE)";

            OleDbParameter param1 = new OleDbParameter("@ID", DepotIn.ID);
            OleDbParameter param2 = new OleDbParameter("@MAKE_OUT", DepotIn.MakeOut);
            OleDbParameter param3 = new OleDbParameter("@MAKE_NAME", DepotIn.MakeName);
            OleDbParameter param4 = new OleDbParameter("@ASSESSOR", DepotIn.Assessor);
            OleDbParameter param5 = new OleDbParameter("@ASSESSOR_NAME", DepotIn.AssessorName);
            OleDbParameter param6;
            // The optional dates EXAM_DATE, PAY_DATE and BILL_DATE are sent as DBNull when
            // AceHelper.IsNull reports them empty, so the column stores NULL instead of the
            // model's value.
            if (AceHelper.IsNull(DepotIn.ExamDate))
                param6 = new OleDbParameter("@EXAM_DATE", DBNull.Value);
            else
                param6 = new OleDbParameter("@EXAM_DATE", DepotIn.ExamDate);
            OleDbParameter param7 = new OleDbParameter("@DEAL_WITH", DepotIn.DealWith);
            OleDbParameter param8 = new OleDbParameter("@SORT_MAN", DepotIn.SortMan);
            OleDbParameter param9 = new OleDbParameter("@DELIVERY_MAN", DepotIn.DeliveryMan);
            OleDbParameter param10 = new OleDbParameter("@DIRECTOR", DepotIn.Director);
            OleDbParameter param11 = new OleDbParameter("@IS_CHECK", DepotIn.IsCheck);
            OleDbParameter param12 = new OleDbParameter("@BILL_CODE", DepotIn.BillCode);
            OleDbParameter param13 = new OleDbParameter("@PAID_UP", DepotIn.PaidUp);
            OleDbParameter param14 = new OleDbParameter("@UNPAID", DepotIn.Unpaid);
            OleDbParameter param15;
            if (AceHelper.IsNull(DepotIn.PayDate))
                param15 = new OleDbParameter("@PAY_DATE", DBNull.Value);
            else
                param15 = new OleDbParameter("@PAY_DATE", DepotIn.PayDate);
            OleDbParameter param16 = new OleDbParameter("@FINANCE", DepotIn.Finance);
            OleDbParameter param17 = new OleDbParameter("@BILL_TYPE", DepotIn.BillType);
            OleDbParameter param18 = new OleDbParameter("@BILL_ONCE", DepotIn.BillOnce);
            OleDbParameter param19 = new OleDbParameter("@CYCLE_MONTH", DepotIn.CycleMonth);
            OleDbParameter param20;
            if (AceHelper.IsNull(DepotIn.BillDate))
                param20 = new OleDbParameter("@BILL_DATE", DBNull.Value);
            else
                param20 = new OleDbParameter("@BILL_DATE", DepotIn.BillDate);
            // STOCK_DATE and INPUT_DATE are bound without the IsNull check on insert, so their
            // model values are written as they are.
            OleDbParameter param21 = new OleDbParameter("@STOCK_DATE", DepotIn.StockDate);
            OleDbParameter param22 = new OleDbParameter("@TBSTATE", DepotIn.TBState);
            OleDbParameter param23 = new OleDbParameter("@INVOICE_CODE", DepotIn.InvoiceCode);
            OleDbParameter param24 = new OleDbParameter("@INPUT_DATE", DepotIn.InputDate);
            OleDbParameter param25 = new OleDbParameter("@PROVIDER", DepotIn.Provider);
            OleDbParameter param26 = new OleDbParameter("@PROVIDER_NAME", DepotIn.ProviderName);
            OleDbParameter param27 = new OleDbParameter("@AMOUNT", DepotIn.Amount);
            OleDbParameter param28 = new OleDbParameter("@REMARK", DepotIn.Remark);
            OleDbParameter param29 = new OleDbParameter("@FIX_CODE", DepotIn.FixCode);

            return AceHelper.ExecuteNonQuery(sql,
                                    new OleDbParameter[]
            {
                param1, param2, param3, param4, param5, param6, param7, param8, param9, param10, param11, param12, param13, param14,
                param15, param16, param17, param18, param19, param20, param21, param22, param23, param24, param25,param26,param27,param28,param29
            }
                                    );
        }

        #endregion

        #region Update 更新 入库单/冲红单

        /// <summary>
        /// 更新 入库单/冲红单
        /// </summary>
        /// <param name="_BusinDepotIn"></param>
        /// <returns></returns>
        public static int Update(BusinDepotInInfo _BusinDepotIn)
        {
            // Every header column except ID is overwritten from the model. Any field left at its
            // default in the model is written as that default.
            string sql =
                "UPDATE BUSIN_DEPOT_IN SET BILL_CODE = @BILL_CODE,INVOICE_CODE = @INVOICE_CODE" +
                " ,INPUT_DATE = @INPUT_DATE,PROVIDER = @PROVIDER,PROVIDER_NAME = @PROVIDER_NAME,AMOUNT = @AMOUNT" +
                ",REMARK = @REMARK,FIX_CODE = @FIX_CODE,MAKE_OUT = @MAKE_OUT,MAKE_NAME = @MAKE_NAME,ASSESSOR = @ASSESSOR" +
                ",ASSESSOR_NAME = @ASSESSOR_NAME ,EXAM_DATE = @EXAM_DATE,DEAL_WITH = @DEAL_WITH" +
                ",SORT_MAN = @SORT_MAN,DELIVERY_MAN = @DELIVERY_MAN,DIRECTOR = @DIRECTOR,IS_CHECK = @IS_CHECK" +
                " ,PAID_UP = @PAID_UP,UNPAID = @UNPAID,PAY_DATE = @PAY_DATE,FINANCE = @FINANCE,BILL_TYPE = @BILL_TYPE" +
                " ,BILL_ONCE = @BILL_ONCE,CYCLE_MONTH = @CYCLE_MONTH" +
                " ,BILL_DATE = @BILL_DATE,STOCK_DATE = @STOCK_DATE,TBSTATE = @TBSTATE " +
                " WHERE ID = @ID";
            // Parameters follow the SET list order, with @ID appended last for the WHERE clause.
            // OLE DB matches them by position, so the array order must track the statement text
            // exactly.
            OleDbParameter param1 = new OleDbParameter("@BILL_CODE", _BusinDepotIn.BillCode);
            OleDbParameter param2 = new OleDbParameter("@INVOICE_CODE", _BusinDepotIn.InvoiceCode);
            OleDbParameter param3 = new OleDbParameter("@INPUT_DATE", _BusinDepotIn.InputDate);
            OleDbParameter param4;

            // A Provider of 0 is treated as no provider and stored as NULL; any other value is
            // written as given.
            if (_BusinDepotIn.Provider == 0)
                param4 = new OleDbParameter("@PROVIDER", DBNull.Value);
            else
                param4 = new OleDbParameter("@PROVIDER", _BusinDepotIn.Provider);
            OleDbParameter param5 = new OleDbParameter("@PROVIDER_NAME", _BusinDepotIn.ProviderName);
            OleDbParameter param6 = new OleDbParameter("@AMOUNT", _BusinDepotIn.Amount);
            OleDbParameter param7 = new OleDbParameter("@REMARK", _BusinDepotIn.Remark);
            OleDbParameter param8 = new OleDbParameter("@FIX_CODE", _BusinDepotIn.FixCode);
            OleDbParameter param9 = new OleDbParameter("@MAKE_OUT", _BusinDepotIn.MakeOut);
            OleDbParameter param10 = new OleDbParameter("@MAKE_NAME", _BusinDepotIn.MakeName);
            OleDbParameter param11 = new OleDbParameter("@ASSESSOR", _BusinDepotIn.Assessor);
            OleDbParameter param12 = new OleDbParameter("@ASSESSOR_NAME", _BusinDepotIn.AssessorName);
            OleDbParameter param13;
            if (AceHelper.IsNull(_BusinDepotIn.ExamDate))
                param13 = new OleDbParameter("@EXAM_DATE", DBNull.Value);
            else
                param13 = new OleDbParameter("@EXAM_DATE", _BusinDepotIn.ExamDate);
            OleDbParameter param14 = new OleDbParameter("@DEAL_WITH", _BusinDepotIn.DealWith);
            OleDbParameter param15 = new OleDbParameter("@SORT_MAN", _BusinDepotIn.SortMan);
            OleDbParameter param16 = new OleDbParameter("@DELIVERY_MAN", _BusinDepotIn.DeliveryMan);
            OleDbParameter param17 = new OleDbParameter("@DIRECTOR", _BusinDepotIn.Director);
            OleDbParameter param18 = new OleDbParameter("@IS_CHECK", _BusinDepotIn.IsCheck);
            OleDbParameter param19 = new OleDbParameter("@PAID_UP", _BusinDepotIn.PaidUp);
            OleDbParameter param20 = new OleDbParameter("@UNPAID", _BusinDepotIn.Unpaid);
            OleDbParameter param21;
            if (AceHelper.IsNull(_BusinDepotIn.PayDate))
                param21 = new OleDbParameter("@PAY_DATE", DBNull.Value);
            else
                param21 = new OleDbParameter("@PAY_DATE", _BusinDepotIn.PayDate);
            OleDbParameter param22 = new OleDbParameter("@FINANCE", _BusinDepotIn.Finance);
            OleDbParameter param23 = new OleDbParameter("@BILL_TYPE", _BusinDepotIn.BillType);
            OleDbParameter param24 = new OleDbParameter("@BILL_ONCE", _BusinDepotIn.BillOnce);
            OleDbParameter param25 = new OleDbParameter("@CYCLE_MONTH", _BusinDepotIn.CycleMonth);
            OleDbParameter param26;
            if (AceHelper.IsNull(_BusinDepotIn.BillDate))
                param26 = new OleDbParameter("@BILL_DATE", DBNull.Value);
            else
                param26 = new OleDbParameter("@BILL_DATE", _BusinDepotIn.BillDate);
            OleDbParameter param27;
            // STOCK_DATE also gets the IsNull-to-DBNull treatment here, alongside EXAM_DATE,
            // PAY_DATE and BILL_DATE.
            if (AceHelper.IsNull(_BusinDepotIn.StockDate))
                param27 = new OleDbParameter("@STOCK_DATE", DBNull.Value);
            else
                param27 = new OleDbParameter("@STOCK_DATE", _BusinDepotIn.StockDate);
            OleDbParameter param28 = new OleDbParameter("@TBSTATE", _BusinDepotIn.TBState);
            OleDbParameter param29 = new OleDbParameter("@ID", _BusinDepotIn.ID);

            int ret =
                AceHelper.ExecuteNonQuery(sql,
                                    new OleDbParameter[]
                    {
                        param1, param2, param3, param4, param5, param6, param7, param8, param9, param10, param11, param12, param13, param14,
                        param15, param16, param17, param18, param19, param20, param21, param22, param23, param24, param25, param26, param27,
                        param28, param29
                    });
            // Returns 1 when the header was found and 0 when no row has this ID. UpdateDeptIn
            // ignores this count because CalcDeptoIn has already found the row.
            return ret;
        }
        #endregion

        #region Updategoods 更新 入库单/冲红单子项

        /// <summary>
        /// 更新子项目
        /// </summary>
        /// <param name="id"></param>
        /// <param name="newbillcode"></param>
        /// <returns></returns>
        public static int Upgoods(string id,string newbillcode)
        {
            // Rewrites BILL_CODE on every detail row with this header ID in one statement. Returns
            // how many lines changed, which is 0 for a bill with no lines.
            string sql = " UPDATE BUSIN_DEPOT_GOODS SET BILL_CODE = @BILL_CODE WHERE ID = @ID ";
            OleDbParameter param1 = new OleDbParameter("@CILL_CODE", newbillcode);
            OleDbParameter param2 = new OleDbParameter("@ID", id);

            // The array order, bill code first and then ID, is what OLE DB uses to bind them to
            // the two placeholders in the statement.
            OleDbParameter[] parameters = { param1, param2};
            int ret =
                AceHelper.ExecuteNonQuery(sql, parameters);
            return ret;

        }
        #endregion

        #region DeleteGoods 删除子项目
        /// <summary>
        /// 删除子项目
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private static int DeleteGoods(string ID)
        {

            // Removes every line of the bill in one statement and returns the count. A count of 0
            // means the bill had no lines and is not treated as an error. UpdateDeptIn calls this
            // just before re-inserting the lines.
            string strsql = "delete from BUSIN_DEPOT_GOODS WHERE ID=@ID";
            OleDbParameter[] commandParameters = { new OleDbParameter("@ID", ID) };
            int rowCount = AceHelper.ExecuteNonQuery(strsql, commandParameters);
            return rowCount;
        }
        #endregion

        #region AddGoods 添加子项目
        /// <summary>
        /// 添加子项目
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        private static int AddGoods(BusinDepotGoodsInfo Model)
        {
            // The statement lists 23 columns and 23 placeholders. The 23 parameters below are
            // passed in that same order, because binding is positional.
            string sql = "Insert into BUSIN_DEPOT_GOODS(ID,VALIDITY_DATE,PRICE,QTY,AMOUNT,STOCK_ID,FACTORY_ID,FACTORY_NAME,BUYER_NAME,ACCEPT_NAME,QUALITY,BILL_CODE,ACCEPT_VERDICT,EXAM_NAME,ITEM_ID,GOODS_CODE,GOODS_NAME,SPEC_NAME,UNITS,BATCH_NO,MAKE_DATE,DZJGM,ACCEPT_ID) values (@ID,@VALIDITY_DATE,@PRICE,@QTY,@AMOUNT,@STOCK_ID,@FACTORY_ID,@FACTORY_NAME,@BUYER_NAME,@ACCEPT_NAME,@QUALITY,@BILL_CODE,@ACCEPT_VERDICT,@EXAM_NAME,@ITEM_ID,@GOODS_CODE,@GOODS_NAME,@SPEC_NAME,@UNITS,@BATCH_NO,@MAKE_DATE,@DZJGM,@ACCEPT_ID) ";

            // Model.ID is the header's ID and is shared by all lines of the bill.
            // UpdateGoodsStockID uses ITEM_ID together with it to reach a single line.
            OleDbParameter param1 = new OleDbParameter("@ID", Model.ID);
            OleDbParameter param2;
            // VALIDITY_DATE and MAKE_DATE become NULL when AceHelper.IsNull reports them empty;
            // the other fields are written as they are.
            if (AceHelper.IsNull(Model.ValidityDate))
                param2 = new OleDbParameter("@VALIDITY_DATE", DBNull.Value);
            else
                param2 = new OleDbParameter("@VALIDITY_DATE", Model.ValidityDate);
            OleDbParameter param3 = new OleDbParameter("@PRICE", Model.Price);
            OleDbParameter param4 = new OleDbParameter("@QTY", Model.Qty);
            OleDbParameter param5 = new OleDbParameter("@AMOUNT", Model.Amount);
            OleDbParameter param6 = new OleDbParameter("@STOCK_ID", Model.StockId);
            OleDbParameter param7 = new OleDbParameter("@FACTORY_ID", Model.FactoryId);

            OleDbParameter param8 = new OleDbParameter("@FACTORY_NAME", Model.FactoryName);
            OleDbParameter param9 = new OleDbParameter("@BUYER_NAME", Model.BuyerName);
            OleDbParameter param10 = new OleDbParameter("@ACCEPT_NAME", Model.AcceptName);
            OleDbParameter param11 = new OleDbParameter("@QUALITY", Model.Quality);
            OleDbParameter param12 = new OleDbParameter("@BILL_CODE", Model.BillCode);
            OleDbParameter param13 = new OleDbParameter("@ACCEPT_VERDICT", Model.AcceptVerdict);
            OleDbParameter param14 = new OleDbParameter("@EXAM_NAME", Model.ExamName);
            OleDbParameter param15 = new OleDbParameter("@ITEM_ID", Model.ItemId);
            OleDbParameter param16 = new OleDbParameter("@GOODS_CODE", Model.GoodsCode);
            OleDbParameter param17 = new OleDbParameter("@GOODS_NAME", Model.GoodsName);
            OleDbParameter param18 = new OleDbParameter("@SPEC_NAME", Model.SpecName);
            OleDbParameter param19 = new OleDbParameter("@UNITS", Model.Units);
            OleDbParameter param20 = new OleDbParameter("@BATCH_NO", Model.BatchNo);
            OleDbParameter param21;
            if (AceHelper.IsNull(Model.MakeDate))
                param21 = new OleDbParameter("@MAKE_DATE", DBNull.Value);
            else
                param21 = new OleDbParameter("@MAKE_DATE", Model.MakeDate);
            OleDbParameter param22 = new OleDbParameter("@DZJGM", Model.Dzjgm);
            OleDbParameter param23 = new OleDbParameter("@ACCEPT_ID", Model.AcceptId);

            return
                AceHelper.ExecuteNonQuery(sql,
                                    new OleDbParameter[]
                    {
                        param1, param2, param3, param4, param5, param6, param7, param8, param9, param10, param11, param12,
                        param13, param14, param15, param16, param17, param18, param19, param20, param21, param22, param23
                    });
        }
        #endregion


        #region GetModel 返回 入库主单属性

        /// <summary>
        /// 返回 入库主单属性
        /// </summary>
        /// <param name="_depotId"></param>
        /// <returns></returns>
        public static BusinDepotInInfo GetModel(string _depotId)
        {
            string sql =
                "SELECT * FROM BUSIN_DEPOT_IN  WHERE ID =@ID ";
            OleDbParameter[] commandParameters = { new OleDbParameter("@ID", _depotId) };
            using (OleDbDataReader rd = AceHelper.ExecuteReader(sql, commandParameters))
            {
                // Only the first row is read. The result is null when no header has this ID, so
                // callers must check it before use. The using block disposes the reader on both
                // paths.
                if (rd.Read()) return PopumateFromReader(rd);
                return null;
            }
        }
        #endregion

        #region GetDepotGoods 返回 入库商品信息

        /// <summary>
        /// 返回 入库商品信息
        /// </summary>
        /// <param name="_Id"></param>
        /// <returns>  </returns>
        public static DataSet GetDepotGoods(string _Id)
        {
            string sql =
                "SELECT * FROM BUSIN_DEPOT_GOODS  WHERE ID =@ID ";
            // Returns all detail lines of one bill as a DataSet, without the retail_price column
            // that GetDepotInGoodsBySQL adds.
            OleDbParameter[] commandParameters = { new OleDbParameter("@ID", _Id) };
            return AceHelper.GetDataSet(sql, "BUSIN_DEPOT_GOODS", commandParameters);
        }
        #endregion

        /// <summary>
        /// 对象换行
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public static BusinDepotInInfo PopumateFromReader(OleDbDataReader rd)
        {
            // Copies header columns by name into a new model. A NULL column is skipped, so that
            // property keeps the model's default. The ID and TBSTATE columns are not copied.
            // Reading a column the query did not return throws, so the reader needs every column
            // named here, as the SELECT * in GetModel supplies.
            BusinDepotInInfo info = new BusinDepotInInfo();
            if (!Convert.IsDBNull(rd["BILL_CODE"])) info.BillCode = rd["BILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["INVOICE_CODE"])) info.InvoiceCode = rd["INVOICE_CODE"].ToString();
            // Non-NULL values must be convertible: Convert.ToDateTime, ToInt32 and ToDecimal throw
            // on incompatible contents rather than skipping the field.
            if (!Convert.IsDBNull(rd["INPUT_DATE"])) info.InputDate = Convert.ToDateTime(rd["INPUT_DATE"]);
            if (!Convert.IsDBNull(rd["PROVIDER"])) info.Provider = Convert.ToInt32(rd["PROVIDER"]);
            if (!Convert.IsDBNull(rd["PROVIDER_NAME"])) info.ProviderName = rd["PROVIDER_NAME"].ToString();
            if (!Convert.IsDBNull(rd["AMOUNT"])) info.Amount = Convert.ToDecimal(rd["AMOUNT"]);
            if (!Convert.IsDBNull(rd["REMARK"])) info.Remark = rd["REMARK"].ToString();
            if (!Convert.IsDBNull(rd["FIX_CODE"])) info.FixCode = rd["FIX_CODE"].ToString();
            if (!Convert.IsDBNull(rd["MAKE_OUT"])) info.MakeOut = Convert.ToInt32(rd["MAKE_OUT"]);
            if (!Convert.IsDBNull(rd["MAKE_NAME"])) info.MakeName = rd["MAKE_NAME"].ToString();
            if (!Convert.IsDBNull(rd["ASSESSOR"])) info.Assessor = Convert.ToInt32(rd["ASSESSOR"]);
            if (!Convert.IsDBNull(rd["ASSESSOR_NAME"])) info.AssessorName = rd["ASSESSOR_NAME"].ToString();
            if (!Convert.IsDBNull(rd["EXAM_DATE"])) info.ExamDate = Convert.ToDateTime(rd["EXAM_DATE"]);
            if (!Convert.IsDBNull(rd["DEAL_WITH"])) info.DealWith = rd["DEAL_WITH"].ToString();
            if (!Convert.IsDBNull(rd["SORT_MAN"])) info.SortMan = rd["SORT_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DELIVERY_MAN"])) info.DeliveryMan = rd["DELIVERY_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DIRECTOR"])) info.Director = rd["DIRECTOR"].ToString();
            if (!Convert.IsDBNull(rd["IS_CHECK"])) info.IsCheck = Convert.ToInt32(rd["IS_CHECK"]);
            // Convert.ToInt32 rounds a fractional value to the nearest integer, with halves going
            // to the even neighbour. For example, 12.5 becomes 12 and 13.5 becomes 14.
            if (!Convert.IsDBNull(rd["PAID_UP"])) info.PaidUp = Convert.ToInt32(rd["PAID_UP"]);
            if (!Convert.IsDBNull(rd["UNPAID"])) info.Unpaid = Convert.ToInt32(rd["UNPAID"]);
            if (!Convert.IsDBNull(rd["PAY_DATE"])) info.PayDate = Convert.ToDateTime(rd["PAY_DATE"]);
            if (!Convert.IsDBNull(rd["FINANCE"])) info.Finance = rd["FINANCE"].ToString();
            if (!Convert.IsDBNull(rd["BILL_TYPE"])) info.BillType = Convert.ToInt32(rd["BILL_TYPE"]);
            if (!Convert.IsDBNull(rd["BILL_ONCE"])) info.BillOnce = rd["BILL_ONCE"].ToString();
            if (!Convert.IsDBNull(rd["CYCLE_MONTH"])) info.CycleMonth = rd["CYCLE_MONTH"].ToString();
            if (!Convert.IsDBNull(rd["BILL_DATE"])) info.BillDate = Convert.ToDateTime(rd["BILL_DATE"]);
            if (!Convert.IsDBNull(rd["STOCK_DATE"])) info.StockDate = Convert.ToDateTime(rd["STOCK_DATE"]);
            return info;
        }

        /// <summary>
        /// Same mapping as PopumateFromReader, but taken from a DataRow such as a row of the table
        /// from GetDepotInBySQL. The two lists must change together when header columns change. A
        /// column missing from the row's table makes the indexer throw.
        /// </summary>
        public static BusinDepotInInfo PopumateFromDataRow(DataRow rd)
        {
            BusinDepotInInfo info = new BusinDepotInInfo();
            if (!Convert.IsDBNull(rd["BILL_CODE"])) info.BillCode = rd["BILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["INVOICE_CODE"])) info.InvoiceCode = rd["INVOICE_CODE"].ToString();
            if (!Convert.IsDBNull(rd["INPUT_DATE"])) info.InputDate = Convert.ToDateTime(rd["INPUT_DATE"]);
            if (!Convert.IsDBNull(rd["PROVIDER"])) info.Provider = Convert.ToInt32(rd["PROVIDER"]);
            if (!Convert.IsDBNull(rd["PROVIDER_NAME"])) info.ProviderName = rd["PROVIDER_NAME"].ToString();
            if (!Convert.IsDBNull(rd["AMOUNT"])) info.Amount = Convert.ToDecimal(rd["AMOUNT"]);
            if (!Convert.IsDBNull(rd["REMARK"])) info.Remark = rd["REMARK"].ToString();
            if (!Convert.IsDBNull(rd["FIX_CODE"])) info.FixCode = rd["FIX_CODE"].ToString();
            if (!Convert.IsDBNull(rd["MAKE_OUT"])) info.MakeOut = Convert.ToInt32(rd["MAKE_OUT"]);
            if (!Convert.IsDBNull(rd["MAKE_NAME"])) info.MakeName = rd["MAKE_NAME"].ToString();
            if (!Convert.IsDBNull(rd["ASSESSOR"])) info.Assessor = Convert.ToInt32(rd["ASSESSOR"]);
            if (!Convert.IsDBNull(rd["ASSESSOR_NAME"])) info.AssessorName = rd["ASSESSOR_NAME"].ToString();
            if (!Convert.IsDBNull(rd["EXAM_DATE"])) info.ExamDate = Convert.ToDateTime(rd["EXAM_DATE"]);
            if (!Convert.IsDBNull(rd["DEAL_WITH"])) info.DealWith = rd["DEAL_WITH"].ToString();
            if (!Convert.IsDBNull(rd["SORT_MAN"])) info.SortMan = rd["SORT_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DELIVERY_MAN"])) info.DeliveryMan = rd["DELIVERY_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DIRECTOR"])) info.Director = rd["DIRECTOR"].ToString();
            if (!Convert.IsDBNull(rd["IS_CHECK"])) info.IsCheck = Convert.ToInt32(rd["IS_CHECK"]);
            if (!Convert.IsDBNull(rd["PAID_UP"])) info.PaidUp = Convert.ToInt32(rd["PAID_UP"]);
            if (!Convert.IsDBNull(rd["UNPAID"])) info.Unpaid = Convert.ToInt32(rd["UNPAID"]);
            if (!Convert.IsDBNull(rd["PAY_DATE"])) info.PayDate = Convert.ToDateTime(rd["PAY_DATE"]);
            if (!Convert.IsDBNull(rd["FINANCE"])) info.Finance = rd["FINANCE"].ToString();
            if (!Convert.IsDBNull(rd["BILL_TYPE"])) info.BillType = Convert.ToInt32(rd["BILL_TYPE"]);
            if (!Convert.IsDBNull(rd["BILL_ONCE"])) info.BillOnce = rd["BILL_ONCE"].ToString();
            if (!Convert.IsDBNull(rd["CYCLE_MONTH"])) info.CycleMonth = rd["CYCLE_MONTH"].ToString();
            if (!Convert.IsDBNull(rd["BILL_DATE"])) info.BillDate = Convert.ToDateTime(rd["BILL_DATE"]);
            if (!Convert.IsDBNull(rd["STOCK_DATE"])) info.StockDate = Convert.ToDateTime(rd["STOCK_DATE"]);
            return info;
        }

        /// <summary>
        /// Maps one detail line from a DataRowView, for example a row of a view over the table from
        /// GetDepotInGoodsBySQL or GetDepotGoods. NULL columns leave the model defaults. The ID and
        /// the joined retail_price are not copied.
        /// </summary>
        public static BusinDepotGoodsInfo PopumateFromDataViewRow(DataRowView rd)
        {
            BusinDepotGoodsInfo goodsInfo = new BusinDepotGoodsInfo();
            if (!Convert.IsDBNull(rd["ACCEPT_VERDICT"])) goodsInfo.AcceptVerdict = rd["ACCEPT_VERDICT"].ToString();
            if (!Convert.IsDBNull(rd["EXAM_NAME"])) goodsInfo.ExamName = rd["EXAM_NAME"].ToString();
            if (!Convert.IsDBNull(rd["ACCEPT_ID"])) goodsInfo.AcceptId = rd["ACCEPT_ID"].ToString();
            if (!Convert.IsDBNull(rd["BILL_CODE"])) goodsInfo.BillCode = rd["BILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["ITEM_ID"])) goodsInfo.ItemId = Convert.ToInt32(rd["ITEM_ID"]);
            // GOODS_CODE is converted to an integer, as are ITEM_ID, QTY and FACTORY_ID, so these
            // columns must hold numeric content.
            if (!Convert.IsDBNull(rd["GOODS_CODE"])) goodsInfo.GoodsCode = Convert.ToInt32(rd["GOODS_CODE"]);
            if (!Convert.IsDBNull(rd["GOODS_NAME"])) goodsInfo.GoodsName = rd["GOODS_NAME"].ToString();
            if (!Convert.IsDBNull(rd["SPEC_NAME"])) goodsInfo.SpecName = rd["SPEC_NAME"].ToString();
            if (!Convert.IsDBNull(rd["UNITS"])) goodsInfo.Units = rd["UNITS"].ToString();
            if (!Convert.IsDBNull(rd["BATCH_NO"])) goodsInfo.BatchNo = rd["BATCH_NO"].ToString();
            if (!Convert.IsDBNull(rd["MAKE_DATE"])) goodsInfo.MakeDate = Convert.ToDateTime(rd["MAKE_DATE"]);
            if (!Convert.IsDBNull(rd["VALIDITY_DATE"])) goodsInfo.ValidityDate = Convert.ToDateTime(rd["VALIDITY_DATE"]);
            if (!Convert.IsDBNull(rd["PRICE"])) goodsInfo.Price = Convert.ToDecimal(rd["PRICE"]);
            if (!Convert.IsDBNull(rd["QTY"])) goodsInfo.Qty = Convert.ToInt32(rd["QTY"]);
            if (!Convert.IsDBNull(rd["AMOUNT"])) goodsInfo.Amount = Convert.ToDecimal(rd["AMOUNT"]);
            // STOCK_ID stays text, the same type of value UpdateGoodsStockID writes to that
            // column.
            if (!Convert.IsDBNull(rd["STOCK_ID"])) goodsInfo.StockId = rd["STOCK_ID"].ToString();
            if (!Convert.IsDBNull(rd["FACTORY_ID"])) goodsInfo.FactoryId = Convert.ToInt32(rd["FACTORY_ID"]);
            if (!Convert.IsDBNull(rd["FACTORY_NAME"])) goodsInfo.FactoryName = rd["FACTORY_NAME"].ToString();
            if (!Convert.IsDBNull(rd["BUYER_NAME"])) goodsInfo.BuyerName = rd["BUYER_NAME"].ToString();
            if (!Convert.IsDBNull(rd["ACCEPT_NAME"])) goodsInfo.AcceptName = rd["ACCEPT_NAME"].ToString();
            if (!Convert.IsDBNull(rd["QUALITY"])) goodsInfo.Quality = rd["QUALITY"].ToString();
            if (!Convert.IsDBNull(rd["DZJGM"])) goodsInfo.Dzjgm = rd["DZJGM"].ToString();
            return goodsInfo;
        }
    }
}
