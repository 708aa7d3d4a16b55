/*
 * Reads, saves, audits and syncs outbound sale and retail slips, passing filters and models to the
 * DepotOutDal, BusinGatheringDal and DepotStockDal layers and handing callers ADO.NET DataSets.
 * The query methods build a WHERE fragment, load header rows into Tables[0], load the matching
 * sale lines into Tables[1], and join them on ID with a DataRelation. Saving a retail slip stamps
 * a code on new rows, writes the headers, lines and payments through DepotOutUpdate, and then runs
 * Auditing, which checks stock, computes costs and deducts stock line by line. Slips stored with
 * TBSTATE 0 are read back by GetOffLineDepotOut, and SyncSignDepotOut later gives one its new code
 * and sets its TBSTATE to 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EvreVex.BaseVFL;
using EvreVex.DBUtility;
using EvreVex.GspAccess.Model;
using EvreVex.GspAccess.Dal;
using DepotOutDal = EvreVex.GspAccess.Dal.DepotOut;
using BusinGatheringDal = EvreVex.GspAccess.Dal.BusinGathering;
using DepotStockDal = EvreVex.GspAccess.Dal.DepotStock;


namespace EvreVex.GspAccess.Bill
{
    /// <summary>
    /// Holds no fields, so methods share no state. Every public method opens its own
    /// AceTransactionScop except DepotOutUpdate(string, DataSet, int), which gets its scope from
    /// the overload it calls.
    /// </summary>
    public class DepotOut
    {
        /// <summary>
        /// 用于报表查询销售信息
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="buyer">买方姓名</param>
        /// <param name="enum审核">审核状态（ 全部，已审核，未审核）</param>
        /// <param name="enum种类">单据种类（销售，零售， 零售+销售）</param>
        /// <param name="enum单据">单据类型（全部，进货，调剂）</param>
        /// <returns>数据集</returns>
        public static DataSet GetDepotOut(DateTime? startDate, DateTime? endDate, string buyer, int? GoodsCode, DepotOutDal.DepotOut审核标记 enum审核, DepotOutDal.DepotOut单据种类 enum种类, DepotOutDal.DepotOut单据类型 enum单据)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    string sqlStr = string.Empty;

                    // The class condition always comes first, so sqlStr is never empty after this
                    // step and each later IsNullOrEmpty check adds " AND ". For the 零售单据 value n
                    // the fragment reads "BILL_CLASS in(n,2)", so class 2 rows are included too.
                    // Any other value matches its own number alone.
                    if (enum种类 == DepotOutDal.DepotOut单据种类.零售单据)
                        sqlStr += " BILL_CLASS in(" + (int)enum种类 + ",2)";
                    else
                        sqlStr += " BILL_CLASS =" + (int)enum种类;

                    // Passing 全部 drops the bill type condition, so every type matches.
                    if (enum单据 != DepotOutDal.DepotOut单据类型.全部)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "BILL_TYPE =" + (int)enum单据;
                    }
                    if (enum审核 != DepotOutDal.DepotOut审核标记.全部)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "IS_CHECK =" + (int)enum审核;
                    }
                    // Both INPUT_DATE bounds are inclusive, and either one can be left open by
                    // passing null. Each date goes through AceHelper.FixSQL before it is appended.
                    if (startDate.HasValue)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "INPUT_DATE >= " + AceHelper.FixSQL(startDate.Value);
                    }
                    if (endDate.HasValue)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "INPUT_DATE <= " + AceHelper.FixSQL(endDate.Value);
                    }
                    // The buyer text is matched anywhere in BUYER_NAME, because it is wrapped in %
                    // on both sides.
                    if (!string.IsNullOrEmpty(buyer))
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "BUYER_NAME like '%" + AceHelper.FixSQLNo(buyer) + "%'";
                    }

                    // A null or non-positive GoodsCode adds no goods filter. Otherwise the
                    // correlated subquery keeps a header only when at least one of its sale lines
                    // points at a stock row with that goods code. The subquery names
                    // busin_depot_out directly, so the outer query has to read that table under
                    // that name.
                    if (GoodsCode != null && GoodsCode > 0)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";

                        sqlStr += " CILL_CODE IN  (SELECT cill_code FROM busin_depot_sale,busin_stock WHERE busin_depot_sale.stock_id = busin_stock.stock_id AND busin_stock.goods_code = " 
                            + GoodsCode + " AND busin_depot_out.cill_code = busin_depot_sale.cill_code AND busin_depot_out.corp_id = busin_depot_sale.corp_id )";
                    }

                    DataSet dataTableSet = DepotOutDal.GetDepotOutBySQL(sqlStr);

                    // Builds a quoted, comma-separated list of the header IDs and skips null IDs.
                    // For example, IDs a1 and b2 give "'a1','b2'", ready for an IN clause.
                    string strIds = "";
                    foreach (DataRow row in dataTableSet.Tables[0].Rows)
                    {
                        if (Convert.IsDBNull(row["ID"])) continue;
                        string val = row["ID"].ToString();
                        if (string.IsNullOrEmpty(strIds)) strIds = "'" + val + "'";
                        else strIds += ",'" + val + "'";
                    }

                    string strID = "";
                    // With no headers the line query gets "1=2". It returns no rows but still
                    // brings back the columns, so the relation below can bind to the ID column.
                    if (string.IsNullOrEmpty(strIds)) strID = "1=2";
                    else strID = "busin_depot_sale.ID IN (" + strIds + ")";

                    DataTable dtSale = DepotOutDal.GetDepotSaleBySQL(strID);
                    dataTableSet.Tables.Add(dtSale);

                    // The two new DataColumn objects are replaced at once by the real ID columns
                    // of the header table and the line table.
                    DataColumn parentColumn = new DataColumn();
                    DataColumn childColumn = new DataColumn();
                    parentColumn = dataTableSet.Tables[0].Columns["ID"];
                    childColumn = dataTableSet.Tables[1].Columns["ID"];

                    // With this constructor the relation also creates constraints. Header IDs must
                    // be unique, and every line ID must match a header ID, or Relations.Add
                    // throws. Callers can reach each header's lines through the name
                    // FK_OUT_GOODS_REF_ITEM.
                    DataRelation relation;
                    relation = new DataRelation("FK_OUT_GOODS_REF_ITEM", new DataColumn[] { parentColumn }, new DataColumn[] { childColumn });
                    dataTableSet.Relations.Add(relation);
                    trans.Complete();

                    return dataTableSet;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Works like GetDepotOut, except that it can also limit the review date (EXAM_DATE) as
        /// well as the input date. It returns the same header and line DataSet joined by
        /// FK_OUT_GOODS_REF_ITEM.
        /// </summary>
        public static DataSet GetDepotOut2(DateTime? startInDate, DateTime? endInDate,
            DateTime? startExamDate, DateTime? endExamDate, string buyer,
            int? GoodsCode, DepotOutDal.DepotOut审核标记 enum审核, DepotOutDal.DepotOut单据种类 enum种类, DepotOutDal.DepotOut单据类型 enum单据)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    string sqlStr = string.Empty;

                    if (enum种类 == DepotOutDal.DepotOut单据种类.零售单据)
                        sqlStr += " BILL_CLASS in(" + (int)enum种类 + ",2)";
                    else
                        sqlStr += " BILL_CLASS =" + (int)enum种类;

                    if (enum单据 != DepotOutDal.DepotOut单据类型.全部)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "BILL_TYPE =" + (int)enum单据;
                    }
                    if (enum审核 != DepotOutDal.DepotOut审核标记.全部)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "IS_CHECK =" + (int)enum审核;
                    }
                    if (startInDate.HasValue)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "INPUT_DATE >= " + AceHelper.FixSQL(startInDate.Value);
                    }
                    if (endInDate.HasValue)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "INPUT_DATE <= " + AceHelper.FixSQL(endInDate.Value);
                    }

                    // The EXAM_DATE bounds are inclusive, like the INPUT_DATE bounds above. A slip
                    // without a review date fails any EXAM_DATE comparison, so it drops out as
                    // soon as either bound is given.
                    if (startExamDate.HasValue)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "EXAM_DATE >= " + AceHelper.FixSQL(startExamDate.Value);
                    }
                    if (endExamDate.HasValue)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "EXAM_DATE <= " + AceHelper.FixSQL(endExamDate.Value);
                    }

                    if (!string.IsNullOrEmpty(buyer))
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";
                        sqlStr += "BUYER_NAME like '%" + AceHelper.FixSQLNo(buyer) + "%'";
                    }

                    // This is the same goods subquery as in GetDepotOut, and it needs
                    // busin_depot_out in the outer query.
                    if (GoodsCode != null && GoodsCode > 0)
                    {
                        if (!string.IsNullOrEmpty(sqlStr)) sqlStr += " AND ";

                        sqlStr += " CILL_CODE IN  (SELECT cill_code FROM busin_depot_sale,busin_stock WHERE busin_depot_sale.stock_id = busin_stock.stock_id AND busin_stock.goods_code = "
                            + GoodsCode + " AND busin_depot_out.cill_code = busin_depot_sale.cill_code AND busin_depot_out.corp_id = busin_depot_sale.corp_id )";
                    }

                    DataSet dataTableSet = DepotOutDal.GetDepotOutBySQL(sqlStr);

                    string strIds = "";
                    foreach (DataRow row in dataTableSet.Tables[0].Rows)
                    {
                        if (Convert.IsDBNull(row["ID"])) continue;
                        string val = row["ID"].ToString();
                        if (string.IsNullOrEmpty(strIds)) strIds = "'" + val + "'";
                        else strIds += ",'" + val + "'";
                    }

                    string strID = "";
                    if (string.IsNullOrEmpty(strIds)) strID = "1=2";
                    else strID = "busin_depot_sale.ID IN (" + strIds + ")";

                    DataTable dtSale = DepotOutDal.GetDepotSaleBySQL(strID);
                    dataTableSet.Tables.Add(dtSale);

                    DataColumn parentColumn = new DataColumn();
                    DataColumn childColumn = new DataColumn();
                    parentColumn = dataTableSet.Tables[0].Columns["ID"];
                    childColumn = dataTableSet.Tables[1].Columns["ID"];

                    DataRelation relation;
                    relation = new DataRelation("FK_OUT_GOODS_REF_ITEM", new DataColumn[] { parentColumn }, new DataColumn[] { childColumn });
                    dataTableSet.Relations.Add(relation);
                    trans.Complete();

                    return dataTableSet;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// 获取可退货单据
        /// </summary>
        /// <param name="benTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="enum审核">审核状态（ 全部，已审核，未审核）</param>
        /// <param name="enum种类">单据种类（销售，零售， 零售+销售）</param>
        /// <param name="enum单据">单据类型（全部，进货，调剂）</param>
        /// <param name="isBack">是否退货</param>
        /// <param name="cillCode">销售单码</param>
        /// <returns>数据集</returns>
        public static DataSet GetDepotOutAllowBack(DateTime? benTime, DateTime? endTime, string cillCode, DepotOutDal.DepotOut审核标记 enum审核, DepotOutDal.DepotOut单据种类 enum种类, DepotOutDal.DepotOut单据类型 enum单据, bool isBack)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    string sqlStr = "";

                    // Only 处方单据 and 零售单据 add a class condition; any other value leaves sqlStr
                    // empty. That is why the IS_CHECK condition checks whether it needs its own
                    // leading AND.
                    if (enum种类 == DepotOutDal.DepotOut单据种类.处方单据) sqlStr = " BILL_CLASS = " +(int) enum种类;
                    else if (enum种类 == DepotOutDal.DepotOut单据种类.零售单据)
                        sqlStr = " BILL_CLASS in(" + (int)enum种类 + ",2)";

                    // Unlike GetDepotOut, 全部 is not skipped here. The numbers of the review flag
                    // and the bill type are always compared, so both conditions are always
                    // present.
                    sqlStr += string.IsNullOrEmpty(sqlStr) ? " IS_CHECK = " + (int)enum审核 : " AND IS_CHECK = " + (int)enum审核;
                    sqlStr += " AND BILL_TYPE = " + (int)enum单据;

                    // Here both EXAM_DATE bounds are exclusive: a slip reviewed exactly at benTime
                    // or endTime is left out.
                    if (benTime != null) sqlStr += " AND EXAM_DATE > " + AceHelper.FixSQL(benTime.Value);
                    if (endTime != null) sqlStr += " AND EXAM_DATE < " + AceHelper.FixSQL(endTime.Value);
                    if (!string.IsNullOrEmpty(cillCode)) sqlStr += "  AND CILL_CODE = '" + AceHelper.FixSQLNo(cillCode) + "'";
                    // With isBack set, only slips whose BILL_ONCE is null are returned.
                    if (isBack) sqlStr += "  AND BILL_ONCE is null";

                    DataSet dataTableSet = DepotOutDal.GetDepotOutBySQL(sqlStr);

                    string strIds = "";
                    foreach (DataRow row in dataTableSet.Tables[0].Rows)
                    {
                        if (Convert.IsDBNull(row["ID"])) continue;
                        string val = row["ID"].ToString();
                        if (string.IsNullOrEmpty(strIds)) strIds = "'" + val + "'";
                        else strIds += ",'" + val + "'";
                    }

                    string strID = "";
                    // This is the same empty-result guard as above. Without any headers, "1=2"
                    // still brings back the line table's columns so the relation can be built.
                    if (string.IsNullOrEmpty(strIds)) strID = "1=2";
                    else strID = "BUSIN_DEPOT_SALE.ID IN (" + strIds + ")";

                    DataTable dtSale = DepotOutDal.GetDepotSaleBySQL(strID);
                    dataTableSet.Tables.Add(dtSale);

                    DataColumn parentColumn = new DataColumn();
                    DataColumn childColumn = new DataColumn();
                    parentColumn = dataTableSet.Tables[0].Columns["ID"];
                    childColumn = dataTableSet.Tables[1].Columns["ID"];

                    DataRelation relation;
                    relation = new DataRelation("FK_OUT_GOODS_REF_ITEM", new DataColumn[] { parentColumn }, new DataColumn[] { childColumn });
                    dataTableSet.Relations.Add(relation);
                    trans.Complete();

                    return dataTableSet;
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// 获取零售表信息(结构)用于新增台帐
        /// </summary>
        public static DataSet GetDepotRetail()
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop
                    (System.Transactions.TransactionScopeOption.Required))
                {
                    DataSet dataTableSet = new DataSet();
                    // The condition "1 = 2" is never true, so each of the three queries returns
                    // only its columns. The result is an empty header, line and payment structure
                    // that the caller fills in for a new retail slip.
                    string sqlstr = " 1 = 2 ";
                    dataTableSet = DepotOutDal.GetDepotOutBySQL(sqlstr);
                    DataTable dtSale = DepotOutDal.GetDepotSaleBySQL(sqlstr);
                    dataTableSet.Tables.Add(dtSale);
                    // The payment table is added as Tables[2], after the lines, so the positions
                    // match the order that DepotRetailSale looks for.
                    DataTable dtGathering = BusinGatheringDal.GetGatheringBySQL(sqlstr);
                    dataTableSet.Tables.Add(dtGathering);
                    DataColumn parentColumn = new DataColumn();
                    DataColumn childColumn = new DataColumn();
                    DataColumn childColumn2 = new DataColumn();
                    parentColumn = dataTableSet.Tables[0].Columns["ID"];
                    childColumn = dataTableSet.Tables[1].Columns["ID"];
                    childColumn2 = dataTableSet.Tables[2].Columns["ID"];

                    DataRelation relation;
                    relation = new DataRelation("FK_OUT_GOODS_REF_ITEM",
                        new DataColumn[] { parentColumn }, new DataColumn[] { childColumn });
                    dataTableSet.Relations.Add(relation);
                    // The same header ID column is the parent of both relations. Payment rows must
                    // therefore also carry an existing header ID, and callers reach them through
                    // FK_OUT_GOODS_REF_GATHER.
                    DataRelation relation2;
                    relation2 = new DataRelation("FK_OUT_GOODS_REF_GATHER",
                        new DataColumn[] { parentColumn }, new DataColumn[] { childColumn2 });
                    dataTableSet.Relations.Add(relation2);
                    trans.Complete();
                    return dataTableSet;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存零售单据
        /// </summary>
        public static string DepotRetailSale(DataSet ds, string leaguerCode, int UserId, string userName)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    string cillCode = "";
                    decimal saleAmount = new decimal(0);
                    decimal gathering = new decimal(0);
                    // The ID is read from the first header row before saving and is later handed
                    // to Auditing. A missing table or an empty header table throws here, and the
                    // catch below turns that into a plain Exception.
                    string ID = ds.Tables["BUSIN_DEPOT_OUT"].Rows[0]["ID"].ToString();

                    // A null TBSTATE counts as 0. The value is later stamped on every header row
                    // written by DepotOutUpdate.
                    int tbstate = 0;
                    if (!Convert.IsDBNull(ds.Tables["BUSIN_DEPOT_OUT"].Rows[0]["TBSTATE"])) tbstate = Convert.ToInt16(ds.Tables["BUSIN_DEPOT_OUT"].Rows[0]["TBSTATE"]);
                    // The checks run only when the first header row has BILL_TYPE 0 and BILL_CLASS
                    // 1. Other combinations are saved without checking tables or totals.
                    if (Convert.ToInt32(ds.Tables["BUSIN_DEPOT_OUT"].Rows[0]["BILL_TYPE"]) == 0
                        && Convert.ToInt32(ds.Tables["BUSIN_DEPOT_OUT"].Rows[0]["BILL_CLASS"]) == 1)
                    {
                        #region 检查

                        bool bDepotOut = false, bDepotSale = false, bGathering = false;
                        // Table names are compared in upper case. The loop only records which of
                        // the three tables are present.
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName.ToUpper() == "BUSIN_DEPOT_OUT") bDepotOut = true;
                            if (dt.TableName.ToUpper() == "BUSIN_DEPOT_SALE") bDepotSale = true;
                            if (dt.TableName.ToUpper() == "BUSIN_GATHERING") bGathering = true;
                        }
                        // The message lists every missing part, joined by "、". For example, when
                        // the lines and payments are both absent, value becomes "商品信息、支付信息".
                        string value = bDepotOut ? "" : "表单信息";
                        if (!bDepotSale) value += (value == "" ? "" : "、") + "商品信息";
                        if (!bGathering) value += (value == "" ? "" : "、") + "支付信息";
                        if (!string.IsNullOrEmpty(value)) throw new Exception("数据有误，没有" + value + "！");

                        // A null AMOUNT in any line or payment row makes Convert.ToDecimal throw,
                        // which aborts the save.
                        foreach (DataRow row in ds.Tables["BUSIN_DEPOT_SALE"].Rows)
                        {
                            saleAmount += Convert.ToDecimal(row["AMOUNT"]);
                        }
                        foreach (DataRow row in ds.Tables["BUSIN_GATHERING"].Rows)
                        {
                            gathering += Convert.ToDecimal(row["AMOUNT"]);
                        }

                        // The totals may differ by at most 0.001. A sale of 100.000 against
                        // payments of 99.999 passes, because the difference is exactly 0.001,
                        // while 99.990 fails.
                        if (Math.Abs(saleAmount - gathering) > (decimal)0.001) throw new Exception("单据支付的金额和发生额不符！请检查。");
                        #endregion
                    }
                    string billOnce = "";
                    #region 处理(OutTable)、Sale表相关单码
                    // New codes are only assigned when the header table comes first in the
                    // DataSet. Otherwise cillCode stays empty and no rows are relabelled.
                    if (ds.Tables[0].TableName == "BUSIN_DEPOT_OUT")
                    {
                        int intNew = 0;
                        foreach (DataRow drCurr in ds.Tables["BUSIN_DEPOT_OUT"].Rows)
                        {
                            // Only rows in the Added state get a fresh code. Rows that already
                            // exist keep the code they have.
                            if (drCurr.RowState == DataRowState.Added)
                            {
                                // The code is stamped to the millisecond, so two new slips saved
                                // in the same second get codes of their own.
                                cillCode = "(离线零)" + DateTime.Now.ToString("yyMMddHHmmssfff");
                                drCurr["CILL_CODE"] = cillCode;
                                billOnce = drCurr["BILL_ONCE"].ToString();
                                intNew++;
                            }
                            // INPUT_DATE is refreshed on every header row, whether it is new or
                            // existing.
                            drCurr["INPUT_DATE"] = DateTime.Now;
                        }
                        // This check runs after the loop, so when it throws, the DataSet rows have
                        // already been changed in memory and the scope is never completed.
                        if (intNew > 1) throw new Exception("系统无法同时处理两张新出库单据的保存操作！");
                    }

                    // Lines and payments are matched by their position in the DataSet: the lines
                    // must be at index 1, and the payments at index 2 with exactly three tables.
                    // Only their Added rows take the new code.
                    if (ds.Tables.Count > 1 && ds.Tables[1].TableName == "BUSIN_DEPOT_SALE")
                    {
                        if (!string.IsNullOrEmpty(cillCode))
                        {
                            foreach (DataRow drCurr in ds.Tables["BUSIN_DEPOT_SALE"].Rows)
                            {
                                if (drCurr.RowState == DataRowState.Added)
                                {
                                    drCurr["CILL_CODE"] = cillCode;
                                }
                            }
                        }
                    }
                    if (ds.Tables.Count == 3 && ds.Tables[2].TableName == "BUSIN_GATHERING")
                    {
                        if (!string.IsNullOrEmpty(cillCode))
                        {
                            foreach (DataRow drCurr in ds.Tables["BUSIN_GATHERING"].Rows)
                            {
                                if (drCurr.RowState == DataRowState.Added)
                                {
                                    // Payment rows hold the slip code in BILL_CODE rather than
                                    // CILL_CODE.
                                    drCurr["BILL_CODE"] = cillCode;
                                }
                            }
                        }
                    }
                    #endregion
                    // Headers, lines and payments are written before the audit, so Auditing reads
                    // the saved lines back from the store.
                    DepotOutUpdate(ds,tbstate);

                    // Every slip of type 0 is audited, whatever its class. Auditing joins this
                    // same scope, so a stock shortage undoes the whole save.
                    if (Convert.ToInt32(ds.Tables["BUSIN_DEPOT_OUT"].Rows[0]["BILL_TYPE"]) == 0)
                    {
                        Auditing(ID, UserId, userName);
                    }
                    trans.Complete();
                    // Returns the new code, or an empty string when no header row was in the Added
                    // state.
                    return cillCode;
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// Looks up the header ID by its code through the DAL and deletes by that ID. Both steps
        /// run in one scope.
        /// </summary>
        public static void DepotOutDelete(string cillCode)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    string depotId = DepotOutDal.GetDepotID(cillCode);
                    DepotOutDal.DeleteDepotOut(depotId);

                    trans.Complete();
                }
            }
            catch (Exception) { throw; }
        }


        /// <summary>
        /// Stamps the code on every header row and every line row, existing ones included, and then
        /// saves through the overload below. Payment rows are left as they are. Returns the code
        /// that was used.
        /// </summary>
        public static string DepotOutUpdate(string cillCode, DataSet dataDS, int tbstate)
        {
            string cill_code = cillCode;
            // Without a given code, an offline outbound code stamped to the millisecond is used.
            if (string.IsNullOrEmpty(cillCode)) cill_code = "(离线出)" + DateTime.Now.ToString("yyMMddHHmmssfff");

            #region
            // Each table is relabelled only if the DataSet holds it, as DTProc reports.
            if (DTProc.isDataSetExistTable(dataDS, "BUSIN_DEPOT_OUT"))
            {
                foreach (DataRow row in dataDS.Tables["BUSIN_DEPOT_OUT"].Rows)
                {
                    row["CILL_CODE"] = cill_code;
                }
            }
            if (DTProc.isDataSetExistTable(dataDS, "BUSIN_DEPOT_SALE"))
            {
                foreach (DataRow row in dataDS.Tables["BUSIN_DEPOT_SALE"].Rows)
                {
                    row["CILL_CODE"] = cill_code;
                }
            }
            #endregion
            DepotOutUpdate(dataDS, tbstate);
            return cill_code;
        }

        /// <summary>
        /// Writes each header row, together with its lines and payments, through
        /// DepotOutDal.UpdateDepotOut. All writes share one scope, so they are committed only after
        /// every row has been written.
        /// </summary>
        public static void DepotOutUpdate(DataSet dataDS, int tbstate)
        {
            using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
            {
                foreach (DataRow drCurr in dataDS.Tables["BUSIN_DEPOT_OUT"].Rows)
                {
                    BusinDepotOutInfo depotOutInf = DepotOutDal.PopumateFromDataRow(drCurr);

                    // When the header table has an ID column, its value replaces whatever
                    // PopumateFromDataRow set.
                    if (DTProc.isTableExistColumn(dataDS.Tables["BUSIN_DEPOT_OUT"], "ID"))
                        depotOutInf.ID = drCurr["ID"].ToString();
                    // Without an ID, the code is looked up through the DAL. If that also fails, a
                    // new GUID without dashes is used: 32 hex characters.
                    if (string.IsNullOrEmpty(depotOutInf.ID))
                    {
                        depotOutInf.ID = DepotOutDal.GetDepotID(depotOutInf.CillCode);
                        if (string.IsNullOrEmpty(depotOutInf.ID))
                            depotOutInf.ID = Guid.NewGuid().ToString().Replace("-", "");
                    }

                    // Every header gets the TBState passed in, whatever the row held.
                    depotOutInf.TBState = tbstate;
                    // Lines are selected by CILL_CODE unless the header table has an ID column, in
                    // which case the filter uses ID. In that case the line table needs an ID
                    // column too, or the DataView filter throws.
                    string strSql = "CILL_CODE='" + drCurr["CILL_CODE"].ToString() + "'";
                    if (DTProc.isTableExistColumn(dataDS.Tables["BUSIN_DEPOT_OUT"], "ID"))
                    {
                        strSql = "ID='" + drCurr["ID"].ToString() + "'";
                    }
                    // CurrentRows leaves out deleted rows, and the lines are ordered by ITEM_ID
                    // before being sent.
                    DataView dvGoods = new DataView(dataDS.Tables["BUSIN_DEPOT_SALE"], strSql, "ITEM_ID", DataViewRowState.CurrentRows);
                    List<BusinDepotSaleInfo> lstSaleItems = new List<BusinDepotSaleInfo>();
                    for (int i = 0; i < dvGoods.Count; i++)
                    {
                        BusinDepotSaleInfo saleInf = DepotOutDal.PopumateFromDataViewRow(dvGoods[i]);
                        // Each line takes the header's resolved ID, so lines follow a header whose
                        // ID was just looked up or generated.
                        saleInf.ID = depotOutInf.ID;
                        lstSaleItems.Add(saleInf);
                    }
                    depotOutInf.BusinDepotSaleInfo = lstSaleItems;

                    // Payments are optional. When the table exists, they are matched to the
                    // header's code through BILL_CODE, or through ID if the payment table has its
                    // own ID column.
                    if (DTProc.isDataSetExistTable(dataDS, "BUSIN_GATHERING"))
                    {
                        strSql = "BILL_CODE='" + drCurr["CILL_CODE"].ToString() + "'";
                        if (DTProc.isTableExistColumn(dataDS.Tables["BUSIN_GATHERING"], "ID"))
                        {
                            strSql = "ID='" + drCurr["ID"].ToString() + "'";
                        }
                        DataView dvPays = new DataView(dataDS.Tables["BUSIN_GATHERING"], strSql, "ITEM_ID", DataViewRowState.CurrentRows);
                        List<BusinGatheringInfo> lstGatheringItems = new List<BusinGatheringInfo>();
                        for (int i = 0; i < dvPays.Count; i++)
                        {
                            BusinGatheringInfo gatheringInf = DepotOutDal.PopumateGatheringFromDataViewRow(dvPays[i]);
                            gatheringInf.ID = depotOutInf.ID;
                            lstGatheringItems.Add(gatheringInf);
                        }
                        depotOutInf.BusinGatheringInfo = lstGatheringItems;
                    }

                    // Without a payment table, BusinGatheringInfo stays as PopumateFromDataRow
                    // left it.
                    DepotOutDal.UpdateDepotOut(depotOutInf);
                }

                trans.Complete();
            }
        }

        /// <summary>
        /// 处方单、零售单审核
        /// </summary>
        /// <param name="depotId">出库ID</param>
        /// <param name="userId">用户ID</param>
        /// <param name="userName">用户姓名</param>
        /// <returns>成功 ture，失败 false</returns>
        public static bool Auditing(string depotId, int userId, string userName)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {

                    // Auditing is refused for an unknown slip and for one whose IsCheck is already
                    // 1, so a slip is never deducted from stock twice.
                    BusinDepotOutInfo depotInf = DepotOutDal.GetModel(depotId);
                    if (null == depotInf) throw new Exception("不存在的出库单据！");
                    if (depotInf.IsCheck == 1) throw new Exception("单据已经审核，不需再次审核！");
                    string strBuyCode = depotInf.BuyerCode;

                    // A slip without any sale lines cannot be audited.
                    DataSet dsItem = DepotOutDal.GetDepotSale(depotId);
                    if (dsItem.Tables[0].Rows.Count == 0)
                        throw new Exception("单据商品明细没有记录，不能审核！");
                    foreach (DataRow drCurr in dsItem.Tables[0].Rows)
                    {
                        //getstockID
                        string strStockId = "";
                        // Stays 0 unless the line is sold in loose units and its goods have a
                        // nonzero pack size. That decides which stock check and which deduction
                        // path below apply.
                        int iSplitCount = 0;
                        if (!Convert.IsDBNull(drCurr["STOCK_ID"]))
                            strStockId = Convert.ToString(drCurr["STOCK_ID"]);
                        BusinStockInfo stkInf = DepotStockDal.GetStockInfo(strStockId);
                        #region 数量是否足够

                        // IS_SPLIT 1 marks a line sold in loose units. Any other value, and a loose
                        // line whose goods have no pack size, is checked as whole packs, the way it
                        // is deducted below.
                        if (Convert.ToInt32(drCurr["IS_SPLIT"]) == 1)
                            iSplitCount = InfoGoodsSeting.GetSplitValue(stkInf.GoodsCode);
                        if (iSplitCount != 0)
                        {
                            // The loose stock is counted as whole packs times pack size plus the
                            // loose units. For example, 2 packs of 10 plus 3 loose units make 23,
                            // so a quantity of 25 fails.
                            if ((stkInf.BullQty * iSplitCount + stkInf.SplitQty) < Convert.ToInt32(drCurr["QTY"]))
                                throw new Exception("药品[" + InfoGoodsSeting.GetGoodsInfoName(stkInf.GoodsCode) + "]库存数量不足!");
                        }
                        else
                        {
                            if (stkInf.BullQty < Convert.ToInt32(drCurr["QTY"]))
                                throw new Exception("药品[" + InfoGoodsSeting.GetGoodsInfoName(stkInf.GoodsCode) + "]库存数量不足!");
                        }
                        #endregion
                        decimal costAmount = new decimal(0), costPrice = new decimal(0);
                        //拆零 and 系数不为0
                        if (Convert.ToInt32(drCurr["IS_SPLIT"]) == 1 && iSplitCount != 0)
                        {
                            //零数不够
                            if (stkInf.SplitQty < Convert.ToInt32(drCurr["QTY"]))
                                SplitGoodsStock(stkInf, Convert.ToInt32(drCurr["QTY"]), iSplitCount);
                            // Opening packs stops when no packs remain, so the loose count is
                            // checked again before any deduction.
                            if (Convert.ToInt32(drCurr["QTY"]) > stkInf.SplitQty)
                                throw new Exception("药品[" + InfoGoodsSeting.GetGoodsInfoName(stkInf.GoodsCode) + "]库存数量不足!");

                            // The unit cost is the pack cost divided by the pack size, rounded to
                            // cents. For example, 12.50 / 10 gives 1.25, and 10.00 / 3 gives 3.33.
                            costPrice = Math.Round(stkInf.ConstPrice / iSplitCount, 2);
                            // Selling the last loose units with no packs left books the whole
                            // remaining Amount as cost, which clears rounding leftovers. For
                            // example, 3 units at 3.33 book 10.00 rather than 9.99.
                            if (stkInf.SplitQty == Convert.ToInt32(drCurr["QTY"]) && stkInf.BullQty == 0)
                            {
                                costAmount = stkInf.Amount;
                                stkInf.Amount = new decimal(0);
                                stkInf.SplitQty = 0;
                            }
                            else
                            {
                                // Otherwise the cost is the quantity times the rounded unit cost,
                                // rounded again. It is subtracted from the stock Amount.
                                costAmount = Math.Round((Convert.ToInt32(drCurr["QTY"])) * costPrice, 2);
                                stkInf.Amount -= costAmount;
                                stkInf.SplitQty = stkInf.SplitQty - Convert.ToInt32(drCurr["QTY"]);
                            }
                        }
                        else
                        {
                            //非拆零
                            costPrice = stkInf.ConstPrice;
                            // The whole-pack path follows the same rule. Taking every pack, with
                            // no loose units left, books the entire Amount and sets both the
                            // quantity and the Amount to 0.
                            if (stkInf.BullQty == Convert.ToInt32(drCurr["QTY"]) && stkInf.SplitQty == 0)
                            {
                                //等于库存修改为0
                                costAmount = stkInf.Amount;
                                stkInf.Amount = new decimal(0);
                                stkInf.BullQty = 0;
                            }
                            else
                            {
                                costAmount = Math.Round((costPrice) * Convert.ToInt32(drCurr["QTY"]), 2);
                                stkInf.Amount -= costAmount;
                                stkInf.BullQty = stkInf.BullQty - Convert.ToInt32(drCurr["QTY"]);
                            }
                        }
                        // The computed cost is written onto the line row, and the line rows are
                        // saved through AceHelper.UpdateDataSets.
                        drCurr["COST_PRICE"] = costPrice;
                        drCurr["COST_AMOUNT"] = costAmount;

                        // The lines and the stock row are written inside the loop. Each stock row
                        // is therefore saved before the next line calls GetStockInfo.
                        AceHelper.UpdateDataSets(dsItem);
                        DepotStockDal.Update(stkInf);
                    }

                    // The slip is flagged as 已审核单据 only after every line has been deducted. An
                    // affected count below 1 throws, which undoes the deductions.
                    int r = DepotOutDal.Auditing(depotId, userId, userName, DepotOutDal.DepotOut审核标记.已审核单据, 0);
                    if (r < 1)
                        throw new Exception("离线单据审核出错！");
                    trans.Complete();
                    return true;
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// Flags the slip as 已审核单据 without checking stock, computing costs or deducting anything.
        /// Returns whether at least one row was affected.
        /// </summary>
        public static bool AuditingSign(string depotId, int userId, string userName)
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    int r = DepotOutDal.Auditing(depotId, userId, userName, DepotOutDal.DepotOut审核标记.已审核单据, 0);
                    trans.Complete();
                    return r > 0;
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// 从整数中拆零
        /// </summary>
        /// <param name="stkInf"></param>
        /// <param name="splitQty"></param>
        /// <param name="scale"></param>
        private static void SplitGoodsStock(BusinStockInfo stkInf, int splitQty, int scale)
        {
            // Opens one pack per call and recurses while the loose units are still short and packs
            // remain. For example, with a pack size of 10, 3 packs and 3 loose units, a need of 25
            // goes to 2 and 13, then 1 and 23, then 0 and 33, and stops there.
            if (stkInf.SplitQty < splitQty)
            {
                stkInf.BullQty -= 1;
                stkInf.SplitQty = scale + stkInf.SplitQty;
            }
            // Recursion stops once the packs run out. Any remaining shortage is left for the
            // caller's check to raise.
            if (stkInf.SplitQty < splitQty && stkInf.BullQty > 0) SplitGoodsStock(stkInf, splitQty, scale);
        }

        /// <summary>
        /// 获取本地所有离线单据的id
        /// </summary>
        /// <returns></returns>
        public static DataSet GetOffLineDepotOut()
        {
            try
            {
                using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
                {
                    // Rows stored with TBSTATE 0 are the offline slips; SyncSignDepotOut sets the
                    // state to 1 once a slip is synced.
                    string sqlSTR = "TBSTATE = 0";
                    DataSet dataTableSet = DepotOutDal.GetDepotOutBySQL(sqlSTR);
                    string sqlId = "";
                    if (dataTableSet.Tables[0].Rows.Count > 0)
                    {
                        // The lines are selected through a subquery on the same TBSTATE condition
                        // rather than through a list of IDs. The IsNullOrEmpty test is always true
                        // here, because sqlSTR is fixed.
                        sqlId = "SELECT ID FROM BUSIN_DEPOT_OUT ";
                        if (!string.IsNullOrEmpty(sqlSTR)) sqlId += " WHERE " + sqlSTR;
                    }
                    string strID = "";
                    // With no offline headers, "1=2" still returns the line columns, so the
                    // relation can be built on an empty table.
                    if (string.IsNullOrEmpty(sqlId)) strID = "1=2";
                    else strID = "ID IN (" + sqlId + ")";

                    DataTable dtBuy = DepotOutDal.GetDepotSaleBySQL(strID);
                    dataTableSet.Tables.Add(dtBuy);

                    DataColumn parentColumn = new DataColumn();
                    DataColumn childColumn = new DataColumn();
                    parentColumn = dataTableSet.Tables[0].Columns["ID"];
                    childColumn = dataTableSet.Tables[1].Columns["ID"];

                    DataRelation relation;
                    relation = new DataRelation("FK_OUT_GOODS_REF_ITEM", new DataColumn[] { parentColumn }, new DataColumn[] { childColumn });
                    dataTableSet.Relations.Add(relation);
                    trans.Complete();

                    return dataTableSet;
                }
            }
            catch (Exception) { throw; }
            finally
            {
            }
        }

        /// <summary>
        /// Marks one header row as synced under a new code and moves its payments and lines to that
        /// code. It has no catch, so DAL errors reach the caller unchanged, and it returns true
        /// whenever it finishes.
        /// </summary>
        public static bool SyncSignDepotOut(DataRow mrow, string orgCillCode, string newCillCode)
        {
            using (AceTransactionScop trans = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
            {
                BusinDepotOutInfo depotOutInf = DepotOutDal.PopumateFromDataRow(mrow);
                depotOutInf.ID = mrow["ID"].ToString();
                if (orgCillCode != newCillCode)
                    depotOutInf.Remark = depotOutInf.Remark + " 离线单据[" + depotOutInf.CillCode + "]。";
                depotOutInf.CillCode = newCillCode;
                // Setting TBState to 1 removes the slip from the TBSTATE = 0 set that
                // GetOffLineDepotOut reads.
                depotOutInf.TBState = 1;

                // 修改收款
                if (depotOutInf.BillClass == 1)
                {
                    // Only class 1 slips have their payment rows moved to the new code. The sale
                    // lines are moved for every class.
                    BusinGatheringDal.Upgather(depotOutInf.ID, newCillCode);
                }
                // 修改商品
                DepotOutDal.Upsale(depotOutInf.ID, newCillCode);
                // The header is written with the new code and the new state in the same scope as
                // the line and payment updates.
                DepotOutDal.UpdataShort(depotOutInf);
                trans.Complete();
                return true;
            }
        }
    }
}
