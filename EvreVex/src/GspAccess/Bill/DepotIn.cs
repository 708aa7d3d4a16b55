/*
 * Reads, saves, deletes, audits and syncs stock-in bills, each made of a BUSIN_DEPOT_IN master row
 * and BUSIN_DEPOT_GOODS detail rows. The read methods build a SQL condition from their arguments,
 * load matching masters through Dal.DepotIn, then load the detail rows for those masters and link
 * both tables with a DataRelation on ID. The save path stamps one bill code on every row, groups
 * detail rows under each master, and hands each master with its children to the data layer.
 * Auditing merges each detail row into stock by goods code and batch, writes the stock ID back to
 * the detail row, and then flags the bill as audited. Most methods open an AceTransactionScop
 * built with TransactionScopeOption.Required and call Complete only after every step has
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using EvreVex.DBUtility;
using EvreVex.BaseVFL;
using EvreVex.GspAccess.Model;
using EvreVex.GspAccess.Dal;
using DepotIn单据类型 = EvreVex.GspAccess.Dal.DepotIn.DepotIn单据类型;
using DepotIn审核标记 = EvreVex.GspAccess.Dal.DepotIn.DepotIn审核标记;

namespace EvreVex.GspAccess.Bill
{
    /// <summary>
    /// Holds only static methods and keeps no fields, so calls share nothing but the database and
    /// whatever transaction scope they open.
    /// </summary>
    public class DepotIn
    {
        /// <summary>
        /// 获取指定单据类型和状态的单据和明细记录集
        /// </summary>
        /// <param name="isCheck">审核标记</param>
        /// <param name="inType">单据类型</param>
        /// <returns>数据记录集</returns>
        public static DataSet GetDepotIn(int isCheck,int inType)
        {
            // The scope is created outside the try so that the finally block can dispose it on
            // every path, including when a query throws.
            AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required);
            try
            {
                // For example, isCheck 1 and inType 2 give "IS_CHECK =1 AND BILL_TYPE = 2", and
                // this same text is reused below in the detail subquery.
                string sqlCondition ="IS_CHECK =" + isCheck + " AND BILL_TYPE = " + inType;
                DataSet ds = Dal.DepotIn.GetDepotInBySQL(sqlCondition);
                string relatedSql = "";
                // Detail rows are selected by a subquery that repeats the master condition, not by
                // a list of IDs, and the subquery is built only when at least one master matched.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    relatedSql = "SELECT ID FROM BUSIN_DEPOT_IN ";
                    if (!string.IsNullOrEmpty(sqlCondition))
                        relatedSql += " WHERE " + sqlCondition;
                }

                string goodsSql = "";
                // "1=2" matches no row, so with no masters the detail query still returns a table
                // with its columns, and the relation below can be built on Tables[1].
                if (!string.IsNullOrEmpty(relatedSql))
                    goodsSql = "ID IN (" + relatedSql + ")";
                else
                    goodsSql = "1=2";

                DataTable goodsDT = Dal.DepotIn.GetDepotInGoodsBySQL(goodsSql);
                // The detail table must land at index 1, because the relation code reads the
                // master table as Tables[0] and the detail table as Tables[1].
                ds.Tables.Add(goodsDT);
                DataColumn masterCol = new DataColumn();
                DataColumn detailsCol = new DataColumn();
                // The placeholder columns created just above are replaced here; the relation uses
                // the existing ID column of each table, since detail rows carry their master's ID.
                masterCol = ds.Tables[0].Columns["ID"];
                detailsCol = ds.Tables[1].Columns["ID"];
                // With the default constructor, adding this relation also adds a unique constraint
                // on master ID and a foreign key on detail ID. Relations.Add therefore throws if
                // master IDs repeat or if a detail ID has no master.
                DataRelation relation = new DataRelation("FK_IN_GOODS_REF_IN", new DataColumn[] { masterCol }
                    , new DataColumn[] { detailsCol });
                ds.Relations.Add(relation);
                // Complete is reached only after both queries and the relation have succeeded, so
                // any earlier exception leaves the scope uncompleted when it is disposed.
                tran.Complete();
                return ds;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the exception unchanged with its original stack, and the
                // finally block still runs.
                throw;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// 获取入库记录集
        /// </summary>
        /// <param name="startDate">起始日期（可以为空）</param>
        /// <param name="endDate">终止日期（可以为空）</param>
        /// <param name="GoodsCode">药品编码（可以为空）</param>
        /// <param name="provider">供应商编码（可以为空）</param>
        /// <param name="enum单据"></param>
        /// <param name="enum审核"></param>
        /// <returns>数据记录集</returns>
        public static DataSet GetDepotIn(DateTime? startDate, DateTime? endDate
            , int GoodsCode, int provider,DepotIn单据类型 enum单据,DepotIn审核标记 enum审核)
        {
            // Works like the first overload, but every filter is optional, and detail rows are
            // fetched by an explicit ID list instead of a subquery.
            AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required);
            try
            {
                // Each filter prefixes " AND " only when text is already present. For example,
                // bill type 1 and provider 5 alone give "BILL_TYPE =1 AND  BUSIN_DEPOT_IN.PROVIDER
                // = 5".
                string sqlCondition = string.Empty;
                // The value 全部 of either enum means no filter on that column; any other value is
                // cast to its int and compared.
                if(enum单据 != DepotIn单据类型.全部)
                    sqlCondition += "BILL_TYPE =" + (int)enum单据;
                if (enum审核 != DepotIn审核标记.全部)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += "IS_CHECK =" + (int)enum审核;
                }
                if (startDate != null)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    // Both date bounds are inclusive and work independently, so a null start date
                    // leaves only the end bound, and the reverse.
                    sqlCondition += "INPUT_DATE >= " + AceHelper.FixSQL((DateTime)startDate);
                }
                if (endDate != null)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += "INPUT_DATE <= " + AceHelper.FixSQL((DateTime)endDate);
                }
                // A goods code of zero or less adds no filter. A positive code keeps only bills
                // whose BILL_CODE has a BUSIN_DEPOT_GOODS row with that code.
                if (GoodsCode > 0)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition = sqlCondition + " BILL_CODE IN " +
                                    " (Select BILL_CODE from BUSIN_DEPOT_GOODS WHERE GOODS_CODE = " + GoodsCode +
                                    " AND BUSIN_DEPOT_GOODS.BILL_CODE = BUSIN_DEPOT_IN.Bill_CODE)";
                }
                // A provider of zero or less adds no filter; the column is qualified with the
                // table name because the goods subquery can appear in the same condition.
                if (provider > 0)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += " BUSIN_DEPOT_IN.PROVIDER = " + provider;
                }

                DataSet masterDS = Dal.DepotIn.GetDepotInBySQL(sqlCondition);
                string relatedSql = "";
                //条件符合后，则取出单据商品明细
                foreach (DataRow row in masterDS.Tables[0].Rows)
                {
                    // Master rows with a null ID are skipped. The others are quoted and joined, so
                    // IDs A1 and B2 build "'A1','B2'".
                    if (!Convert.IsDBNull(row["ID"]))
                    {
                        string masterID = row["ID"].ToString();
                        if (string.IsNullOrEmpty(relatedSql))
                            relatedSql = "'" + masterID + "'";
                        else
                            relatedSql += ",'" + masterID + "'";
                    }
                }

                string goodsSql = "";
                if (!string.IsNullOrEmpty(relatedSql))
                    goodsSql = "busin_depot_goods.ID IN (" + relatedSql + ")";
                else
                    goodsSql = "1=2";

                DataTable goodsDT = Dal.DepotIn.GetDepotInGoodsBySQL(goodsSql);
                // The detail table is added as Tables[1] so that the relation below can pair it
                // with the master table at index 0.
                masterDS.Tables.Add(goodsDT);
                DataColumn masterCol = new DataColumn();
                DataColumn detailsCol = new DataColumn();
                masterCol = masterDS.Tables[0].Columns["ID"];
                detailsCol = masterDS.Tables[1].Columns["ID"];
                DataRelation relation = new DataRelation("FK_IN_GOODS_REF_IN", new DataColumn[] { masterCol }
                    , new DataColumn[] { detailsCol });
                masterDS.Relations.Add(relation);
                // Completing the scope before returning marks the reads as successful.
                tran.Complete();
                return masterDS;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// 获取入库记录集
        /// </summary>
        /// <param name="startDate">起始日期（可以为空）</param>
        /// <param name="endDate">终止日期（可以为空）</param>
        /// <param name="startExamDate">验收的起始日期（可以为空）</param>
        /// <param name="endExamDate">验收的终止日期（可以为空）</param>
        /// <param name="GoodsCode">药品编码（可以为空）</param>
        /// <param name="provider">供应商编码（可以为空）</param>
        /// <param name="enum单据"></param>
        /// <param name="enum审核"></param>
        /// <returns>数据记录集</returns>
        public static DataSet GetDepotIn2(DateTime? startDate, DateTime? endDate
            , DateTime? startExamDate, DateTime? endExamDate
            , int GoodsCode, int provider, DepotIn单据类型 enum单据, DepotIn审核标记 enum审核)
        {
            // Same steps as the overload above, with an extra pair of optional bounds on Exam_DATE
            // appended after the INPUT_DATE bounds.
            AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required);
            try
            {
                string sqlCondition = string.Empty;
                if (enum单据 != DepotIn单据类型.全部)
                    sqlCondition += "BILL_TYPE =" + (int)enum单据;
                if (enum审核 != DepotIn审核标记.全部)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += "IS_CHECK =" + (int)enum审核;
                }
                if (startDate != null)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += "INPUT_DATE >= " + AceHelper.FixSQL((DateTime)startDate);
                }
                if (endDate != null)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += "INPUT_DATE <= " + AceHelper.FixSQL((DateTime)endDate);
                }
                if (startExamDate != null)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    // The Exam_DATE bounds are inclusive like the input-date bounds, and either
                    // one can be given without the other.
                    sqlCondition += "Exam_DATE >= " + AceHelper.FixSQL((DateTime)startExamDate);
                }
                if (endExamDate != null)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += "Exam_DATE <= " + AceHelper.FixSQL((DateTime)endExamDate);
                }
                if (GoodsCode > 0)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    // The goods filter is the same correlated subquery as in GetDepotIn, tying
                    // detail rows to their master by BILL_CODE.
                    sqlCondition = sqlCondition + " BILL_CODE IN " +
                                    " (Select BILL_CODE from BUSIN_DEPOT_GOODS WHERE GOODS_CODE = " + GoodsCode +
                                    " AND BUSIN_DEPOT_GOODS.BILL_CODE = BUSIN_DEPOT_IN.Bill_CODE)";
                }
                if (provider > 0)
                {
                    if (!string.IsNullOrEmpty(sqlCondition))
                        sqlCondition += " AND ";
                    sqlCondition += " BUSIN_DEPOT_IN.PROVIDER = " + provider;
                }

                DataSet masterDS = Dal.DepotIn.GetDepotInBySQL(sqlCondition);
                string relatedSql = "";
                //条件符合后，则取出单据商品明细
                foreach (DataRow row in masterDS.Tables[0].Rows)
                {
                    // Null IDs are left out of the list. If no ID remains, goodsSql becomes "1=2"
                    // and the detail table comes back empty but still has its columns.
                    if (!Convert.IsDBNull(row["ID"]))
                    {
                        string masterID = row["ID"].ToString();
                        if (string.IsNullOrEmpty(relatedSql))
                            relatedSql = "'" + masterID + "'";
                        else
                            relatedSql += ",'" + masterID + "'";
                    }
                }

                string goodsSql = "";
                if (!string.IsNullOrEmpty(relatedSql))
                    goodsSql = "busin_depot_goods.ID IN (" + relatedSql + ")";
                else
                    goodsSql = "1=2";

                DataTable goodsDT = Dal.DepotIn.GetDepotInGoodsBySQL(goodsSql);
                // The relation added below uses the same name as in the other read methods, so
                // callers can navigate between master and detail rows the same way.
                masterDS.Tables.Add(goodsDT);
                DataColumn masterCol = new DataColumn();
                DataColumn detailsCol = new DataColumn();
                masterCol = masterDS.Tables[0].Columns["ID"];
                detailsCol = masterDS.Tables[1].Columns["ID"];
                DataRelation relation = new DataRelation("FK_IN_GOODS_REF_IN", new DataColumn[] { masterCol }
                    , new DataColumn[] { detailsCol });
                masterDS.Relations.Add(relation);
                tran.Complete();
                return masterDS;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }        

        /// <summary>
        /// 获取可退货入库单
        /// </summary>
        /// <param name="billCode">入库单号</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="provider">供应商</param>
        /// <param name="_billType">单据类型</param>
        /// <param name="_IsCheck">单据状态</param>
        /// <returns>单据记录集</returns>
        public static DataSet GetDepotInAllowBack(string billCode, DateTime startDate, DateTime endDate, int provider, DepotIn单据类型 _billType, DepotIn审核标记 _IsCheck)
        {
            // Unlike the other read methods, this one opens no transaction scope, so its two
            // queries run under whatever transaction the caller has.
            try
            {
                string sql = "";
                // A bill code on its own selects the bill, and provider and dates are then
                // ignored. Quotes are doubled, so R'1 becomes 'R''1'.
                if (!string.IsNullOrEmpty(billCode))
                    sql += " AND BILL_CODE = '" + billCode.Replace("'", "''") + "'";
                else
                {
                    // Without a bill code, provider and both dates are always applied. BETWEEN
                    // includes both ends, so startDate and endDate rows both match.
                    sql = sql + " AND PROVIDER = " + provider.ToString();
                    sql = sql + " AND INPUT_DATE BETWEEN " + AceHelper.FixSQL(startDate);
                    sql = sql + " AND " + AceHelper.FixSQL(endDate);
                }
                // Every fragment above begins with " AND ", so putting the status and type first
                // makes a valid condition, e.g. "IS_CHECK = 1 AND BILL_TYPE = 2 AND BILL_CODE =
                // 'X'".
                sql = "IS_CHECK = " + (int)_IsCheck + " AND BILL_TYPE = " + (int)_billType + sql;

                DataSet masterDS = Dal.DepotIn.GetDepotInBySQL(sql);
                string relatedSql = "";
                //条件符合后，则取出单据商品明细
                foreach (DataRow row in masterDS.Tables[0].Rows)
                {
                    if (!Convert.IsDBNull(row["ID"]))
                    {
                        string masterID = row["ID"].ToString();
                        if (string.IsNullOrEmpty(relatedSql))
                            relatedSql = "'" + masterID + "'";
                        else
                            relatedSql += ",'" + masterID + "'";
                    }
                }

                string goodsSql = "";
                if (!string.IsNullOrEmpty(relatedSql))
                    goodsSql = "busin_depot_goods.ID IN (" + relatedSql + ")";
                else
                    goodsSql = "1=2";

                DataTable goodsDT = Dal.DepotIn.GetDepotInGoodsBySQL(goodsSql);
                masterDS.Tables.Add(goodsDT);
                DataColumn masterCol = new DataColumn();
                DataColumn detailsCol = new DataColumn();
                masterCol = masterDS.Tables[0].Columns["ID"];
                detailsCol = masterDS.Tables[1].Columns["ID"];
                // The relation here is named FK_GOODS_REF_BACK, so callers of this method must use
                // that name rather than FK_IN_GOODS_REF_IN.
                DataRelation relation = new DataRelation("FK_GOODS_REF_BACK", new DataColumn[] { masterCol }
                    , new DataColumn[] { detailsCol });
                masterDS.Relations.Add(relation);

                return masterDS;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 删除入库数据
        /// </summary>
        /// <param name="billCode">单据号</param>
        public static void DepotInDelete(string billCode)
        {
            try
            {
                // The ID lookup and the delete share one scope, so the delete counts only when
                // both steps finish and Complete is called.
                using (AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required))
                {
                    // The bill is found by its code and then deleted by its internal ID.
                    string id = Dal.DepotIn.GetDepotID(billCode);
                    Dal.DepotIn.DeleteDepotIn(id);
                    tran.Complete();                   
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        
        /// <summary>
        /// 更新入库源数据（主表、子表）
        /// </summary>
        /// <param name="billCode"></param>
        /// <param name="dataDS"></param>
        /// <param name="tbstate">新的同步状态</param>
        /// <returns>返回保存的单据编码，如果传入的BillCode为空，则会自动填入</returns>
        public static string DepotInUpdate(string billCode, DataSet dataDS,int tbstate)
        {
            string realBillCode = billCode;
            // An empty bill code becomes the offline prefix plus a 15-digit timestamp running from
            // two-digit year to milliseconds, so two saves within the same second get codes of their
            // own.
            if (string.IsNullOrEmpty(billCode))
                realBillCode = "(离线入)" + DateTime.Now.ToString("yyMMddHHmmssfff");

            // Either table may be missing from the DataSet and is then skipped here. The overload
            // called below, however, reads both tables by name.
            if (DTProc.isDataSetExistTable(dataDS, "BUSIN_DEPOT_IN"))
            {
                //将新单据编码应用到主表的每条记录
                foreach (DataRow mrow in dataDS.Tables["BUSIN_DEPOT_IN"].Rows)
                {
                    // Every master row gets the same code, whether it came from the caller or was
                    // generated above.
                    mrow["BILL_CODE"] = realBillCode;
                }
            }
            if (DTProc.isDataSetExistTable(dataDS, "BUSIN_DEPOT_GOODS"))
            {
                //将新单据编码应用到明细表的每条记录
                foreach (DataRow mrow in dataDS.Tables["BUSIN_DEPOT_GOODS"].Rows)
                {
                    // Detail rows get the same code so that the BILL_CODE filter in the overload
                    // below still matches them to their master.
                    mrow["BILL_CODE"] = realBillCode;
                }
            }
            // Returns the code actually written, so a caller that passed an empty code learns the
            // generated one.
            DepotInUpdate(dataDS,tbstate);

            return realBillCode;
        }

        /// <summary>
        /// 更新入库源数据（主表、子表）
        /// </summary>
        /// <param name="dataDS"></param>
        public static void DepotInUpdate(DataSet dataDS,int tbstate)
        {
            // All master rows and their details are saved inside one scope, completed only after
            // the last master has been written.
            using (AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required))
            {
                // dataDS must contain both BUSIN_DEPOT_IN and BUSIN_DEPOT_GOODS, because both are
                // read by name without a presence check.
                foreach (DataRow mrow in dataDS.Tables["BUSIN_DEPOT_IN"].Rows)
                {
                    //取出主表实体
                    BusinDepotInInfo master = Dal.DepotIn.PopumateFromDataRow(mrow);
                    //由于原始主表并无此列，需赋值（注：以下为防止UPDATE中先主表后子表可能出现的异常，新加）
                    if (DTProc.isTableExistColumn(dataDS.Tables["BUSIN_DEPOT_IN"], "ID"))
                        master.ID = mrow["ID"].ToString();
                    // Without an ID, the existing ID is looked up by bill code. If none exists, a
                    // new GUID is used with hyphens removed, giving 32 hex characters.
                    if (string.IsNullOrEmpty(master.ID))
                    {
                        master.ID = Dal.DepotIn.GetDepotID(master.BillCode);
                        if (string.IsNullOrEmpty(master.ID))
                            master.ID = System.Guid.NewGuid().ToString().Replace("-", "");
                    }

                    // Every saved master gets the sync state given by the caller;
                    // GetOffLineDepotIn later reads back the rows whose state is 0.
                    master.TBState = tbstate;

                    // Detail rows are matched to their master by bill code by default, or by the
                    // row's ID value when the master table has an ID column.
                    string existExp = "BILL_CODE='" + mrow["BILL_CODE"].ToString() + "'";
                    if (DTProc.isTableExistColumn(dataDS.Tables["BUSIN_DEPOT_IN"], "ID"))
                    {
                        existExp = "ID='" + mrow["ID"].ToString() + "'";
                    }

                    // The view sorts detail rows by ITEM_ID and shows only current rows, so rows
                    // marked deleted in the DataSet are not passed on.
                    DataView childDV = new DataView(dataDS.Tables["BUSIN_DEPOT_GOODS"], existExp,
                            "ITEM_ID", DataViewRowState.CurrentRows);
                    List<BusinDepotGoodsInfo> info = new List<BusinDepotGoodsInfo>();
                    for (int rn = 0; rn < childDV.Count; rn++)
                    {
                        BusinDepotGoodsInfo temp = Dal.DepotIn.PopumateFromDataViewRow(childDV[rn]);
                        // Each detail's ID is set to the master ID resolved above, so children
                        // follow their master even when that ID was just looked up or generated.
                        temp.ID = master.ID;
                        info.Add(temp);
                    }
                    master.BusinDepotGoodsInfos = info;
                    // The master is saved together with its full list of children, one call per
                    // master row.
                    Dal.DepotIn.UpdateDeptIn(master);                 
                }
                tran.Complete();
            }
        }

        /// <summary>
        /// 审核入库单，并将明细记入库存
        /// </summary>
        /// <param name="depotId">离线入库ID</param>
        /// <param name="userId">用户代码</param>
        /// <param name="userName">用户名</param>
        /// <returns>true：审核成功</returns>
        public static bool Auditing(string depotId, int userId, string userName)
        {            
            try
            {
                // The model read, every stock change, each detail update and the final audit flag
                // share one scope; a throw at any step prevents Complete.
                using (AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required))
                {
                    BusinDepotInInfo depotInfo = Dal.DepotIn.GetModel(depotId);
                    // The checks run in order: a missing bill, an already audited bill (IsCheck
                    // 1), and then a bill with no detail rows all throw before stock is touched.
                    if (null == depotInfo)
                        throw new Exception("不存在的入库单据！");
                    if (depotInfo.IsCheck == 1)
                        throw new Exception("单据已经审核，不需再次审核！");

                    //循环药品明细，更新或新增库存记录
                    DataSet ds = Dal.DepotIn.GetDepotGoods(depotId);
                    if (ds.Tables[0].Rows.Count == 0)
                        throw new Exception("单据商品明细没有记录，不能审核！");
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string batchNo = "";
                        // A null batch is treated as an empty string, so detail rows without a
                        // batch match stock by goods code with an empty batch.
                        if (!Convert.IsDBNull(row["BATCH_NO"])) batchNo = row["BATCH_NO"].ToString();
                        BusinStockInfo stockInfo = DepotStock.GetStockInfo(Convert.ToInt32(row["GOODS_CODE"]),
                          batchNo);
                        if (null != stockInfo)
                        {
                            // For an existing stock record, the entry date becomes the bill's
                            // input date, and the make and validity dates are replaced only when
                            // the detail row has them.
                            stockInfo.InDate = depotInfo.InputDate;
                            if (!Convert.IsDBNull(row["MAKE_DATE"]))
                                stockInfo.MakeDate = Convert.ToDateTime(row["MAKE_DATE"]);
                            if (!Convert.IsDBNull(row["VALIDITY_DATE"]))
                                stockInfo.ValidityDate = Convert.ToDateTime(row["VALIDITY_DATE"]);
                            // Quantity and amount are added to the stock totals, while the last
                            // price is replaced by this row's price.
                            stockInfo.BullQty += Convert.ToInt32(row["QTY"]);
                            stockInfo.LastPrice = Convert.ToDecimal(row["PRICE"]);
                            stockInfo.Amount += Convert.ToDecimal(row["AMOUNT"]);
                            //计算成本单价
                            if (Convert.IsDBNull(stockInfo.SplitQty) || stockInfo.SplitQty == 0)
                            {
                                stockInfo.ConstPrice = stockInfo.Amount / stockInfo.BullQty;
                            }
                            else
                            {
                                // With a nonzero split value, for example amount 120, BullQty 10,
                                // SplitQty 5 and split value 10, the cost price is 120 / (10 +
                                // 5/10) = 120 / 10.5, about 11.43.
                                int splitValue = InfoGoodsSeting.GetSplitValue(Convert.ToInt32(row["GOODS_CODE"]));
                                if (splitValue != 0)
                                    stockInfo.ConstPrice = stockInfo.Amount / (stockInfo.BullQty + Convert.ToDecimal(stockInfo.SplitQty) / splitValue);
                                else
                                    stockInfo.ConstPrice = stockInfo.Amount / stockInfo.BullQty;
                            }
                            // The updated record keeps its existing StockId, which is written back
                            // to the detail row after this branch.
                            DepotStock.Update(stockInfo);//更新库存数据
                        }
                        else
                        {
                            // With no stock for this goods code and batch, a new record starts
                            // with the row's quantity and amount, no split quantity, and the row
                            // price as its cost price.
                            stockInfo = new BusinStockInfo();
                            stockInfo.GoodsCode = Convert.ToInt32(row["GOODS_CODE"]);
                            stockInfo.GoodsName = row["GOODS_NAME"].ToString();
                            stockInfo.SpecName = row["SPEC_NAME"].ToString();
                            stockInfo.Units = row["UNITS"].ToString();
                            stockInfo.BatchNo = Convert.ToString(row["BATCH_NO"]);
                            stockInfo.InDate = depotInfo.InputDate;
                            if (!Convert.IsDBNull(row["MAKE_DATE"]))
                                stockInfo.MakeDate = Convert.ToDateTime(row["MAKE_DATE"]);
                            if (!Convert.IsDBNull(row["VALIDITY_DATE"]))
                                stockInfo.ValidityDate = Convert.ToDateTime(row["VALIDITY_DATE"]);
                            stockInfo.BullQty = Convert.ToInt32(row["QTY"]);
                            stockInfo.SplitQty = 0;
                            stockInfo.LastPrice = Convert.ToDecimal(row["PRICE"]);
                            stockInfo.Amount = Convert.ToDecimal(row["AMOUNT"]);
                            stockInfo.ConstPrice = Convert.ToDecimal(row["PRICE"]);
                            stockInfo.FactId = Convert.ToInt32(row["FACTORY_ID"]);
                            stockInfo.FactName = row["FACTORY_NAME"].ToString();
                            // Insert returns the new record's ID, which the next step needs in
                            // order to link the detail row to its stock.
                            stockInfo.StockId = DepotStock.Insert(stockInfo);
                        }
                        // The stock ID is written to the detail row identified by its ID and
                        // ITEM_ID, in both branches.
                        Dal.DepotIn.UpdateGoodsStockID(stockInfo.StockId, row["ID"].ToString(), Convert.ToInt32(row["ITEM_ID"]));
                    }
                    //审核操作
                    int result = Dal.DepotIn.Auditing(depotId, userId, userName, DepotIn审核标记.已审核单据, 0);
                    if (result < 1) throw new Exception("离线单据审核出错！");
                    tran.Complete();

                    return true;//依据调用者需要，再执行刻签

                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 刻签
        /// </summary>
        /// <param name="depotId">离线入库ID</param>
        /// <param name="userId">用户代码</param>
        /// <param name="userName">用户名</param>
        /// <returns>false：审核失败；true：审核成功</returns>
        public static bool AuditingSign(string depotId, int userId, string userName)
        {
            try
            {
                // Sets the same audit flag as Auditing, through the same data call, but changes no
                // stock and checks neither the bill's state nor its details.
                using (AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required))
                {
                    //依据调用者需要，再执行审校
                    int result = Dal.DepotIn.Auditing(depotId, userId, userName, DepotIn审核标记.已审核单据, 0);

                    // Complete is called even when no row was affected; the caller learns of that
                    // only from the false return value.
                    tran.Complete();
                    return result > 0;

                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 获取离线状态的单据数据集
        /// </summary>
        /// <returns></returns>
        public static DataSet GetOffLineDepotIn()
        {
            // Same steps as the first GetDepotIn, with the condition fixed to TBSTATE = 0, the
            // state that rows keep until a save or SyncSignDepotIn gives them another.
            AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required);
            try
            {
                // This condition text is reused inside the detail subquery, so masters and details
                // are chosen by the same rule.
                string sqlCondition = "TBSTATE = 0";
                DataSet ds = Dal.DepotIn.GetDepotInBySQL(sqlCondition);
                string relatedSql = "";
                if (ds.Tables[0].Rows.Count > 0)
                {
                    relatedSql = "SELECT ID FROM BUSIN_DEPOT_IN ";
                    if (!string.IsNullOrEmpty(sqlCondition))
                        relatedSql += " WHERE " + sqlCondition;
                }

                string goodsSql = "";
                if (!string.IsNullOrEmpty(relatedSql))
                    goodsSql = "ID IN (" + relatedSql + ")";
                else
                    goodsSql = "1=2";

                DataTable goodsDT = Dal.DepotIn.GetDepotInGoodsBySQL(goodsSql);
                ds.Tables.Add(goodsDT);
                DataColumn masterCol = new DataColumn();
                DataColumn detailsCol = new DataColumn();
                masterCol = ds.Tables[0].Columns["ID"];
                detailsCol = ds.Tables[1].Columns["ID"];
                DataRelation relation = new DataRelation("FK_IN_GOODS_REF_IN", new DataColumn[] { masterCol }
                    , new DataColumn[] { detailsCol });
                // The relation name matches the one used by the other read methods of this kind,
                // so the result can be handled the same way.
                ds.Relations.Add(relation);
                tran.Complete();
                return ds;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// 同步预签发单据
        /// </summary>
        /// <param name="mrow"></param>
        /// <param name="orgBillCode">历史流水单据号</param>
        /// <param name="newbillCode">正式流水单据号</param>
        /// <returns></returns>
        public static bool SyncSignDepotIn(DataRow mrow,string orgBillCode,string newbillCode)
        {
            // The detail rename and the master update run in one scope, so the bill code changes
            // on both sides together or not at all.
            using (AceTransactionScop tran = new AceTransactionScop(TransactionScopeOption.Required))
            {
                //取出主表实体
                BusinDepotInInfo master = Dal.DepotIn.PopumateFromDataRow(mrow);
                //由于原始主表并无此列，需赋值（注：以下为防止UPDATE中先主表后子表可能出现的异常，新加）
                master.ID = mrow["ID"].ToString();
             
                // The remark must be written before the next line replaces BillCode, because it
                // records the old code, e.g. "离线单据[old]。" appended to the existing remark.
                if (orgBillCode != newbillCode)//应用到主表的记录
                    master.Remark = master.Remark + "离线单据[" + master.BillCode + "]。";
                master.BillCode = newbillCode;
                // The sync state becomes 1, so the bill no longer matches the TBSTATE = 0
                // condition in GetOffLineDepotIn.
                master.TBState = 1;//一经签发，即视为完成同步（此单据为离线单据时，必然同步工）
                // Detail rows are given the new code by master ID before the master itself is
                // updated.
                Dal.DepotIn.Upgoods(master.ID, newbillCode);
                Dal.DepotIn.Update(master);   
                             
                tran.Complete();

                // Returns true whenever no exception is thrown; failures reach the caller only as
                // exceptions.
                return true;

            }
        }

    }
}
