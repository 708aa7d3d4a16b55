/*
 * Reads and writes outbound sales documents through AceHelper: header rows live in
 * BUSIN_DEPOT_OUT, line items in BUSIN_DEPOT_SALE (joined to BUSIN_STOCK for goods details), and
 * payment rows in BUSIN_GATHERING. UpdateDepotOut is the save path. It counts rows to choose
 * between Update and Add for the header, then deletes and re-inserts the line items and payment
 * rows. The Popumate methods map readers, rows and row views back into the model classes, skipping
 * DBNull columns. All SQL uses OleDbParameter objects, which the OLE DB provider binds by position
 * rather than by name, so every parameter list must follow the order of the placeholders in its
 * SQL text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using EvreVex.DBUtility;
using EvreVex.GspAccess.Dal;
using System.Data.SqlClient;
using EvreVex.GspAccess.Model;


namespace EvreVex.GspAccess.Dal
{
    /// <summary>
    /// 销售出库管理
    /// </summary>
    public class DepotOut
    {
        /// <summary>
        /// 单据种类
        /// </summary>
        public enum DepotOut单据种类
        {
            /// <summary>
            ///批发单据 
            /// </summary>
            批发单据,
            /// <summary>
            /// 零售单据
            /// </summary>
            零售单据,
            /// <summary>
            /// 处方单据
            /// </summary>
            处方单据
        };

        /// <summary>
        /// 单据类型
        /// </summary>
        public enum DepotOut单据类型
        {
            /// <summary>
            ///出库单据 
            /// </summary>
            出库单据,
            /// <summary>
            /// 冲红单据
            /// </summary>
            冲红单据,
            /// <summary>
            /// 全部
            /// </summary>
            全部
        }

        /// <summary>
        /// 审核标记
        /// </summary>
        public enum DepotOut审核标记
        {
            /// <summary>
            /// Members take the default values 0, 1 and 2 in declaration order. Auditing writes
            /// (int)isCheck straight into IS_CHECK, so reordering or inserting members changes the
            /// numbers stored in existing rows.
            /// </summary>
            新单据,
            已审核单据,
            全部
        }


        /// <summary>
        /// 通过字符串查找出库单据表信息
        /// </summary>
        /// <returns></returns>
        public static DataSet GetDepotOutBySQL(string strQuery)
        {
            // strQuery is appended verbatim as the WHERE clause, so the caller writes raw SQL with
            // column names from BUSIN_DEPOT_OUT. Null or empty returns every row; for example
            // "IS_CHECK = 1" yields "SELECT * FROM BUSIN_DEPOT_OUT  WHERE IS_CHECK = 1".
            string strCom = "SELECT * FROM BUSIN_DEPOT_OUT ";
            if (!string.IsNullOrEmpty(strQuery))
            {
                strCom = strCom + " WHERE " + strQuery;
            }
            return AceHelper.GetDataSet(strCom, "BUSIN_DEPOT_OUT");
        }

        /// <summary>
        /// 出库销售单据明细
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDepotSaleBySQL(string strQuery)
        {
            // The join is written as a comma join with the key equality already in WHERE, which is
            // why an extra filter is appended with AND rather than WHERE. Sale rows whose STOCK_ID
            // has no BUSIN_STOCK row are not returned. Filters on shared column names need a table
            // prefix, e.g. "BUSIN_DEPOT_SALE.ID = 'x'".
            string strCom = @"SELECT BUSIN_DEPOT_SALE.* ,BUSIN_STOCK.GOODS_NAME,BUSIN_STOCK.SPEC_NAME,BUSIN_STOCK.FACTORY_NAME,BUSIN_STOCK.BATCH_NO,
                            BUSIN_STOCK.MAKE_DATE,BUSIN_STOCK.VALIDITY_DATE,BUSIN_STOCK.BULL_QTY 
                            FROM BUSIN_DEPOT_SALE,BUSIN_STOCK WHERE BUSIN_DEPOT_SALE.STOCK_ID = BUSIN_STOCK.STOCK_ID ";
            if (!string.IsNullOrEmpty(strQuery)) strCom += " AND " + strQuery;

            // No parameters are passed, so any values must already be embedded in the filter text.
            return AceHelper.GetTable(strCom, "BUSIN_DEPOT_SALE", null);
        }

        /// <summary>
        /// Matches on the ID column of BUSIN_DEPOT_SALE, which UpdateDepotOut also uses to delete a
        /// document's line items by the header ID. The result is therefore every line item stored
        /// under that ID, not a single row.
        /// </summary>
        public static DataSet GetDepotSale(string _depotId)
        {
            string strCom = "SELECT * FROM BUSIN_DEPOT_SALE  WHERE ID =@ID ";
            OleDbParameter[] parameters = {
                new OleDbParameter("@ID", _depotId)                                     
                };
            return AceHelper.GetDataSet(strCom, "BUSIN_DEPOT_SALE", parameters);
        }


        public static int DeleteDepotGather(string ID)
        {
            string t_Sql = @"DELETE FROM BUSIN_GATHERING 
                             WHERE  ID = @Id ";
            // The parameter is created with an explicit VarChar type and size 36, and its value is
            // assigned afterwards.
            OleDbParameter[] p_param = 
                { 
                     new OleDbParameter("@ID", OleDbType.VarChar, 36)                    
                };
            p_param[0].Value = ID;
            return AceHelper.ExecuteNonQuery(t_Sql, p_param);
        }

        /// <summary>
        /// Same shape as DeleteDepotGather but against the line-item table; it removes all items
        /// stored under the given ID.
        /// </summary>
        public static int DeleteDepotSale(string ID)
        {
            string t_Sql = @"DELETE FROM BUSIN_DEPOT_SALE
                             WHERE  ID = @Id ";
            OleDbParameter[] p_param = 
                { 
                     new OleDbParameter("@ID", OleDbType.VarChar, 36)                    
                };
            p_param[0].Value = ID;
            return AceHelper.ExecuteNonQuery(t_Sql, p_param);
        }

        /// <summary>
        /// Line items are deleted before the header, and the same parameter array is handed to both
        /// statements. The returned count comes only from the header delete, so 1 means the header
        /// existed, whatever number of items went with it.
        /// </summary>
        public static int DeleteDepotOut(string ID)
        {
            OleDbParameter[] param = { new OleDbParameter("@ID", ID) };
            AceHelper.ExecuteNonQuery("DELETE FROM BUSIN_DEPOT_SALE WHERE ID=@ID", param);
            return AceHelper.ExecuteNonQuery("DELETE FROM BUSIN_DEPOT_OUT WHERE ID=@ID", param);
        }


        /// <summary>
        /// 通过处方号查找出库单据ID
        /// </summary>
        /// <param name="cillCode"></param>
        /// <returns></returns>
        public static string GetDepotID(string cillCode)
        {
            // Looks up a header by CILL_CODE and returns its ID as a string, or an empty string
            // when nothing matches. If several headers share the code, the first row returned
            // wins, and without ORDER BY that row is not fixed.
            OleDbParameter[] param = { new OleDbParameter("@CILL_CODE", cillCode) };
            DataTable dt = AceHelper.GetTable("SELECT ID FROM BUSIN_DEPOT_OUT WHERE CILL_CODE=@CILL_CODE", "BUSIN_DEPOT_OUT", param);
            if (dt.Rows.Count > 0) return dt.Rows[0]["ID"].ToString(); else return "";
        }

        /// <summary>
        /// 读取数据到实体模型
        /// </summary>
        /// <param name="_depotId"></param>
        public static BusinDepotOutInfo GetModel(string _depotId)
        {
            // Returns null when no header has this ID. The using block disposes the reader on both
            // the return-model and return-null paths.
            string strCom = "SELECT * FROM BUSIN_DEPOT_OUT  WHERE ID =@ID ";
            OleDbParameter[] parameters = {
                new OleDbParameter("@ID", _depotId)                                     
                };
            using (OleDbDataReader reader = AceHelper.ExecuteReader(strCom, parameters))
            {
                // Only the first row is mapped. ID is the selection key, so at most one row is
                // expected.
                if (reader.Read())
                    return PopumateFromReader(reader);
                else
                    return null;
            }
        }


        /// <summary>
        /// 修改出库信息
        /// </summary>
        /// <param name="DepotOut"></param>
        public static void UpdateDepotOut(BusinDepotOutInfo DepotOut)
        {
            // CalcDepotOut decides between an UPDATE of the existing header and an INSERT of a new
            // one, so the same call serves both new and edited documents.
            if (CalcDepotOut(DepotOut.ID) > 0)
            { Update(DepotOut); }
            else
            { Add(DepotOut); }

            //销售明细
            DeleteDepotSale(DepotOut.ID);
            // BusinDepotSaleInfo is iterated without a null check, unlike the payment list below,
            // so callers must supply a collection, possibly empty.
            foreach (BusinDepotSaleInfo depotSale in DepotOut.BusinDepotSaleInfo)
            {
                AddSale(depotSale);
            }

            //收款明细
            DeleteDepotGather(DepotOut.ID);
            if (DepotOut.BusinGatheringInfo != null && DepotOut.BusinGatheringInfo.Count > 0)
            {
                foreach (BusinGatheringInfo depotGather in DepotOut.BusinGatheringInfo)
                {
                    AddGather(depotGather);
                }
            }
        }
        /// <summary>
        /// Counts headers with the given ID through GetTable and reads the single scalar cell. It
        /// returns 0 if the table comes back with no rows, which UpdateDepotOut treats as "insert".
        /// </summary>
        private static int CalcDepotOut(string ID)
        {
            string strCom = @"SELECT COUNT(*) FROM BUSIN_DEPOT_OUT WHERE ID = @ID";
            OleDbParameter[] param = { new OleDbParameter("@ID", ID) };
            DataTable t_Table = AceHelper.GetTable(strCom, "BUSIN_DEPOT_OUT", param);
            int count = 0;
            if (t_Table.Rows.Count > 0)
                count = Convert.ToInt32(t_Table.Rows[0][0]);

            return count;
        }
        /// <summary>
        /// Inserts one payment row and returns the affected count. The six parameters are passed in
        /// the same order as the VALUES list, which positional binding requires.
        /// </summary>
        public static int AddGather(BusinGatheringInfo DepotGather)
        {
            string strCom = @"INSERT INTO BUSIN_GATHERING(ID,BILL_CODE,ITEM_ID,DEFRAY_CODE,AMOUNT,NOTES)
                            VALUES(@ID,@BILL_CODE,@ITEM_ID,@DEFRAY_CODE,@AMOUNT,@NOTES)"
            ;

            OleDbParameter ID = new OleDbParameter("@ID", DepotGather.ID);
            OleDbParameter BILL_CODE = new OleDbParameter("@BILL_CODE", DepotGather.BillCode);
            OleDbParameter ITEM_ID = new OleDbParameter("@ITEM_ID", DepotGather.ItemId);
            OleDbParameter DEFRAY_CODE = new OleDbParameter("@DEFRAY_CODE", DepotGather.DefrayCode);
            OleDbParameter AMOUNT = new OleDbParameter("@AMOUNT", DepotGather.Amount);
            OleDbParameter NOTES = new OleDbParameter("@NOTES", DepotGather.Notes);

            return AceHelper.ExecuteNonQuery(strCom, ID, BILL_CODE, ITEM_ID, DEFRAY_CODE, AMOUNT, NOTES);
        }

        /// <summary>
        /// 审核单据
        /// </summary>
        /// <param name="depotID"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="isCheck"></param>
        /// <param name="tbstate"></param>
        /// <returns></returns>
        public static int Auditing(string depotID, int userId, string userName, DepotOut审核标记 isCheck, int tbstate)
        {
            // Marks a header as reviewed or un-reviewed in one statement. It sets reviewer id and
            // name, review date, the IS_CHECK flag and TBSTATE, and returns the number of rows
            // updated, 0 for an unknown ID.
            string strCom = "UPDATE BUSIN_DEPOT_OUT SET ASSESSOR = @ASSESSOR,ASSESSOR_NAME = @ASSESSOR_NAME ,EXAM_DATE = @EXAM_DATE,IS_CHECK = @IS_CHECK,TBSTATE = @TBSTATE WHERE ID = @ID";

            OleDbParameter ASSESSOR = new OleDbParameter("@ASSESSOR", userId);

            // A null name is replaced by an empty string so the parameter always carries a string
            // value rather than a null reference.
            if (string.IsNullOrEmpty(userName)) userName = "";
            OleDbParameter ASSESSOR_NAME = new OleDbParameter("@ASSESSOR_NAME", userName);
            // The review date is today's local date with the time cut to midnight, e.g. a call at
            // 15:42 stores 00:00 of the same day.
            OleDbParameter EXAM_DATE = new OleDbParameter("@EXAM_DATE", DateTime.Now.Date);
            // The enum is cast to its integer value, e.g. 已审核单据 becomes 1. PopumateFromReader
            // later reads IS_CHECK back with Convert.ToInt32.
            OleDbParameter IS_CHECK = new OleDbParameter("@IS_CHECK", (int)isCheck);
            OleDbParameter TBSTATE = new OleDbParameter("@TBSTATE", tbstate);
            // ID is created last because its placeholder sits in the WHERE clause after all the
            // SET placeholders.
            OleDbParameter ID = new OleDbParameter("@ID", depotID);

            int result = AceHelper.ExecuteNonQuery(strCom, ASSESSOR, ASSESSOR_NAME, EXAM_DATE, IS_CHECK, TBSTATE, ID);
            return result;
        }

        /// <summary>
        /// Inserts a full header row with 36 columns and returns the affected count. The parameter
        /// objects are passed to ExecuteNonQuery in exactly the column order of the INSERT.
        /// </summary>
        public static int Add(BusinDepotOutInfo DepotOut)
        {
            string strCom = @"INSERT INTO BUSIN_DEPOT_OUT
           (ID,CILL_CODE,PRESC_DEPT,PRESC_NO,PRESC_DOCTOR
           ,INVOICE_CODE,INPUT_DATE,BUYER_CODE,BUYER_NAME,MAKE_OUT,MAKE_NAME 
           ,ASSESSOR,ASSESSOR_NAME,IS_CHECK,EXAM_DATE
           ,DEAL_WITH,SORT_MAN,DELIVERY_MAN,DIRECTOR,IS_RETUNE
           ,SUM_MONEY,GET_MONEY,NO_MONEY,GET_DATE,FINANCE,REMARK
           ,BILL_TYPE,BILL_CLASS,BILL_ONCE,RECEIVER,RECEIVER_NAME
           ,CYCLE_MONTH,CONTEXT,PRESC_INFO,DISCOUNT,TBSTATE)
            VALUES
           (@ID,@CILL_CODE,@PRESC_DEPT,@PRESC_NO,@PRESC_DOCTOR 
           ,@INVOICE_CODE,@INPUT_DATE,@BUYER_CODE,@BUYER_NAME,@MAKE_OUT,@MAKE_NAME
           ,@ASSESSOR,@ASSESSOR_NAME,@IS_CHECK,@EXAM_DATE
           ,@DEAL_WITH,@SORT_MAN,@DELIVERY_MAN,@DIRECTOR,@IS_RETUNE
           ,@SUM_MONEY,@GET_MONEY,@NO_MONEY,@GET_DATE,@FINANCE,@REMARK
           ,@BILL_TYPE,@BILL_CLASS,@BILL_ONCE,@RECEIVER,@RECEIVER_NAME
           ,@CYCLE_MONTH,@CONTEXT,@PRESC_INFO,@DISCOUNT,@TBSTATE)";

            OleDbParameter ID = new OleDbParameter("@ID", DepotOut.ID);
            OleDbParameter CILL_CODE = new OleDbParameter("@CILL_CODE", DepotOut.CillCode);

            OleDbParameter PRESC_DEPT = new OleDbParameter("@PRESC_DEPT", DepotOut.PrescDept);
            OleDbParameter PRESC_NO = new OleDbParameter("@PRESC_NO", DepotOut.PrescNo);
            OleDbParameter PRESC_DOCTOR = new OleDbParameter("@PRESC_DOCTOR", DepotOut.PrescDoctor);

            OleDbParameter INVOICE_CODE = new OleDbParameter("@INVOICE_CODE", DepotOut.InvoiceCode);

            OleDbParameter INPUT_DATE;
            // AceHelper.IsNull decides whether the date is stored as DBNull. Otherwise only the
            // date part is kept, so 2:30 PM on some day is written as midnight of that day.
            // EXAM_DATE and GET_DATE below follow the same rule.
            if (AceHelper.IsNull(DepotOut.InputDate))
                INPUT_DATE = new OleDbParameter("@INPUT_DATE", System.DBNull.Value);
            else
                INPUT_DATE = new OleDbParameter("@INPUT_DATE", DepotOut.InputDate.Date);

            OleDbParameter BUYER_CODE = new OleDbParameter("@BUYER_CODE", DepotOut.BuyerCode);
            OleDbParameter BUYER_NAME = new OleDbParameter("@BUYER_NAME", DepotOut.BuyerName);
            OleDbParameter MAKE_OUT = new OleDbParameter("@MAKE_OUT", DepotOut.MakeOut);
            OleDbParameter MAKE_NAME = new OleDbParameter("@MAKE_NAME", DepotOut.MakeName);
            OleDbParameter ASSESSOR = new OleDbParameter("@ASSESSOR", DepotOut.Assessor);
            OleDbParameter ASSESSOR_NAME = new OleDbParameter("@ASSESSOR_NAME", DepotOut.AssessorName);
            // IsCheck is passed as the model's integer, so its values should match those of
            // DepotOut审核标记 that Auditing writes.
            OleDbParameter IS_CHECK = new OleDbParameter("@IS_CHECK", DepotOut.IsCheck);

            OleDbParameter EXAM_DATE;
            if (AceHelper.IsNull(DepotOut.ExamDate))
                EXAM_DATE = new OleDbParameter("@EXAM_DATE", System.DBNull.Value);
            else
                EXAM_DATE = new OleDbParameter("@EXAM_DATE", DepotOut.ExamDate.Date);

            OleDbParameter DEAL_WITH = new OleDbParameter("@DEAL_WITH", DepotOut.DealWith);
            OleDbParameter SORT_MAN = new OleDbParameter("@SORT_MAN", DepotOut.SortMan);
            OleDbParameter DELIVERY_MAN = new OleDbParameter("@DELIVERY_MAN", DepotOut.DeliveryMan);

            OleDbParameter DIRECTOR = new OleDbParameter("@DIRECTOR", DepotOut.Director);
            OleDbParameter IS_RETUNE = new OleDbParameter("@IS_RETUNE", DepotOut.IsRetune);

            OleDbParameter SUM_MONEY = new OleDbParameter("@SUM_MONEY", DepotOut.SumMoney);
            OleDbParameter GET_MONEY = new OleDbParameter("@GET_MONEY", DepotOut.GetMoney);
            OleDbParameter NO_MONEY = new OleDbParameter("@NO_MONEY", DepotOut.NoMoney);

            OleDbParameter GET_DATE;
            if (AceHelper.IsNull(DepotOut.GetDate))
                GET_DATE = new OleDbParameter("@GET_DATE", System.DBNull.Value);
            else
                GET_DATE = new OleDbParameter("@GET_DATE", DepotOut.GetDate.Date);

            OleDbParameter FINANCE = new OleDbParameter("@FINANCE", DepotOut.Finance);
            OleDbParameter REMARK = new OleDbParameter("@REMARK", DepotOut.Remark);

            OleDbParameter BILL_TYPE = new OleDbParameter("@BILL_TYPE", DepotOut.BillType);

            OleDbParameter BILL_CLASS = new OleDbParameter("@BILL_CLASS", DepotOut.BillClass);
            OleDbParameter BILL_ONCE = new OleDbParameter("@BILL_ONCE", DepotOut.BillOnce);
            OleDbParameter RECEIVER = new OleDbParameter("@RECEIVER", DepotOut.Receiver);
            OleDbParameter RECEIVER_NAME = new OleDbParameter("@RECEIVER_NAME", DepotOut.ReceiverName);
            OleDbParameter CYCLE_MONTH = new OleDbParameter("@CYCLE_MONTH", DepotOut.CycleMonth);
            OleDbParameter CONTEXT = new OleDbParameter("@CONTEXT", DepotOut.Context);
            OleDbParameter PRESC_INFO = new OleDbParameter("@PRESC_INFO", DepotOut.PrescInfo);
            OleDbParameter DISCOUNT = new OleDbParameter("@DISCOUNT", DepotOut.Discount);
            OleDbParameter TBSTATE = new OleDbParameter("@TBSTATE", DepotOut.TBState);


            // This argument list must stay aligned one-to-one with the column list in strCom.
            // Swapping two entries of compatible type would silently store values in the wrong
            // columns.
            return AceHelper.ExecuteNonQuery(strCom, ID, CILL_CODE, PRESC_DEPT, PRESC_NO, PRESC_DOCTOR
                                                , INVOICE_CODE, INPUT_DATE, BUYER_CODE, BUYER_NAME, MAKE_OUT, MAKE_NAME
                                                , ASSESSOR, ASSESSOR_NAME, IS_CHECK, EXAM_DATE
                                                , DEAL_WITH, SORT_MAN, DELIVERY_MAN, DIRECTOR, IS_RETUNE
                                                , SUM_MONEY, GET_MONEY, NO_MONEY, GET_DATE, FINANCE, REMARK
                                                , BILL_TYPE, BILL_CLASS, BILL_ONCE, RECEIVER, RECEIVER_NAME
                                                , CYCLE_MONTH, CONTEXT, PRESC_INFO, DISCOUNT, TBSTATE);
        }

        /// <summary>
        /// 修改主表短信息
        /// </summary>
        /// <param name="DepotOut"></param>
        /// <returns></returns>
        public static int UpdataShort(BusinDepotOutInfo DepotOut)
        {
            // Updates only CILL_CODE, REMARK and TBSTATE of one header, leaving every other column
            // and the line items untouched. It returns the number of rows changed.
            string strCom = " UPDATE BUSIN_DEPOT_OUT SET CILL_CODE = @CILL_CODE,REMARK = @REMARK, TBSTATE = @TBSTATE WHERE ID = @ID ";

            OleDbParameter CILL_CODE = new OleDbParameter("@CILL_CODE", DepotOut.CillCode);
            OleDbParameter REMARK = new OleDbParameter("@REMARK", DepotOut.Remark);
            OleDbParameter TBSTATE = new OleDbParameter("@TBSTATE", DepotOut.TBState);
            OleDbParameter ID = new OleDbParameter("@ID", DepotOut.ID);

            int result = AceHelper.ExecuteNonQuery(strCom, CILL_CODE, REMARK, TBSTATE, ID);
            return result;
        }

        /// <summary>
        /// 修改销售单据明细中处方号
        /// </summary>
        /// <param name="id"></param>
        /// <param name="newcillcode"></param>
        /// <returns></returns>
        public static int Upsale(string id, string newcillcode)
        {
            // Rewrites CILL_CODE on every line item stored under the given ID, which keeps items
            // in step after the header's code is changed with UpdataShort.
            string strCom = " UPDATE BUSIN_DEPOT_SALE SET CILL_CODE = @CILL_CODE WHERE ID = @ID ";
            OleDbParameter CILL_CODE = new OleDbParameter("@CILL_CODE", newcillcode);
            OleDbParameter ID = new OleDbParameter("@ID", id);
            int result = AceHelper.ExecuteNonQuery(strCom, CILL_CODE, ID);
            return result;
        }

        /// <summary>
        /// 更新主表信息
        /// </summary>
        /// <param name="DepotOut"></param>
        /// <returns></returns>
        public static int Update(BusinDepotOutInfo DepotOut)
        {
            // Overwrites every editable header column by ID. The SET list puts CILL_CODE after
            // PRESC_DOCTOR, a different order from Add, so the parameter array below is built in
            // this statement's own order.
            string strCom = @" UPDATE BUSIN_DEPOT_OUT SET PRESC_DEPT =@PRESC_DEPT,PRESC_NO =@PRESC_NO 
                  ,PRESC_DOCTOR =@PRESC_DOCTOR ,CILL_CODE =@CILL_CODE,INVOICE_CODE =@INVOICE_CODE 
                  ,INPUT_DATE =@INPUT_DATE, BUYER_CODE =@BUYER_CODE,BUYER_NAME =@BUYER_NAME
                  ,MAKE_OUT =@MAKE_OUT,MAKE_NAME =@MAKE_NAME,ASSESSOR =@ASSESSOR,ASSESSOR_NAME =@ASSESSOR_NAME 
                  ,IS_CHECK =@IS_CHECK,EXAM_DATE =@EXAM_DATE,DEAL_WITH =@DEAL_WITH,SORT_MAN =@SORT_MAN
                  ,DELIVERY_MAN =@DELIVERY_MAN,DIRECTOR =@DIRECTOR ,IS_RETUNE =@IS_RETUNE,SUM_MONEY =@SUM_MONEY
                  ,GET_MONEY =@GET_MONEY,NO_MONEY =@NO_MONEY,GET_DATE =@GET_DATE,FINANCE =@FINANCE
                  ,REMARK =@REMARK,BILL_TYPE =@BILL_TYPE,BILL_CLASS =@BILL_CLASS,BILL_ONCE =@BILL_ONCE
                  ,RECEIVER =@RECEIVER,RECEIVER_NAME =@RECEIVER_NAME,CYCLE_MONTH =@CYCLE_MONTH,CONTEXT =@CONTEXT 
                  ,PRESC_INFO =@PRESC_INFO,DISCOUNT=@DISCOUNT,TBSTATE =@TBSTATE WHERE ID =@ID";

            OleDbParameter PRESC_DEPT = new OleDbParameter("@PRESC_DEPT", DepotOut.PrescDept);
            OleDbParameter PRESC_NO = new OleDbParameter("@PRESC_NO", DepotOut.PrescNo);
            OleDbParameter PRESC_DOCTOR = new OleDbParameter("@PRESC_DOCTOR", DepotOut.PrescDoctor);

            OleDbParameter CILL_CODE = new OleDbParameter("@CILL_CODE", DepotOut.CillCode);
            OleDbParameter INVOICE_CODE = new OleDbParameter("@INVOICE_CODE", DepotOut.InvoiceCode);
            OleDbParameter INPUT_DATE;
            // Same null-date rule as Add: DBNull when AceHelper.IsNull reports the date as empty,
            // otherwise the date with its time removed.
            if (AceHelper.IsNull(DepotOut.InputDate))
                INPUT_DATE = new OleDbParameter("@INPUT_DATE", System.DBNull.Value);
            else
                INPUT_DATE = new OleDbParameter("@INPUT_DATE", DepotOut.InputDate.Date);

            OleDbParameter BUYER_CODE = new OleDbParameter("@BUYER_CODE", DepotOut.BuyerCode);
            OleDbParameter BUYER_NAME = new OleDbParameter("@BUYER_NAME", DepotOut.BuyerName);
            OleDbParameter MAKE_OUT = new OleDbParameter("@MAKE_OUT", DepotOut.MakeOut);
            OleDbParameter MAKE_NAME = new OleDbParameter("@MAKE_NAME", DepotOut.MakeName);
            OleDbParameter ASSESSOR = new OleDbParameter("@ASSESSOR", DepotOut.Assessor);
            OleDbParameter ASSESSOR_NAME = new OleDbParameter("@ASSESSOR_NAME", DepotOut.AssessorName);

            OleDbParameter IS_CHECK = new OleDbParameter("@IS_CHECK", DepotOut.IsCheck);
            OleDbParameter EXAM_DATE;
            if (AceHelper.IsNull(DepotOut.ExamDate))
                EXAM_DATE = new OleDbParameter("@EXAM_DATE", System.DBNull.Value);
            else
                EXAM_DATE = new OleDbParameter("@EXAM_DATE", DepotOut.ExamDate.Date);

            OleDbParameter DEAL_WITH = new OleDbParameter("@DEAL_WITH", DepotOut.DealWith);
            OleDbParameter SORT_MAN = new OleDbParameter("@SORT_MAN", DepotOut.SortMan);

            OleDbParameter DELIVERY_MAN = new OleDbParameter("@DELIVERY_MAN", DepotOut.DeliveryMan);
            OleDbParameter DIRECTOR = new OleDbParameter("@DIRECTOR", DepotOut.Director);
            OleDbParameter IS_RETUNE = new OleDbParameter("@IS_RETUNE", DepotOut.IsRetune);
            OleDbParameter SUM_MONEY = new OleDbParameter("@SUM_MONEY", DepotOut.SumMoney);
            OleDbParameter GET_MONEY = new OleDbParameter("@GET_MONEY", DepotOut.GetMoney);
            OleDbParameter NO_MONEY = new OleDbParameter("@NO_MONEY", DepotOut.NoMoney);

            OleDbParameter GET_DATE;
            if (AceHelper.IsNull(DepotOut.GetDate))
                GET_DATE = new OleDbParameter("@GET_DATE", System.DBNull.Value);
            else
                GET_DATE = new OleDbParameter("@GET_DATE", DepotOut.GetDate.Date);

            OleDbParameter FINANCE = new OleDbParameter("@FINANCE", DepotOut.Finance);
            OleDbParameter REMARK = new OleDbParameter("@REMARK", DepotOut.Remark);
            OleDbParameter BILL_TYPE = new OleDbParameter("@BILL_TYPE", DepotOut.BillType);
            OleDbParameter BILL_CLASS = new OleDbParameter("@BILL_CLASS", DepotOut.BillClass);
            OleDbParameter BILL_ONCE = new OleDbParameter("@BILL_ONCE", DepotOut.BillOnce);
            OleDbParameter RECEIVER = new OleDbParameter("@RECEIVER", DepotOut.Receiver);
            OleDbParameter RECEIVER_NAME = new OleDbParameter("@RECEIVER_NAME", DepotOut.ReceiverName);
            OleDbParameter CYCLE_MONTH = new OleDbParameter("@CYCLE_MONTH", DepotOut.CycleMonth);
            OleDbParameter CONTEXT = new OleDbParameter("@CONTEXT", DepotOut.Context);
            OleDbParameter PRESC_INFO = new OleDbParameter("@PRESC_INFO", DepotOut.PrescInfo);
            OleDbParameter DISCOUNT = new OleDbParameter("@DISCOUNT", DepotOut.Discount);
            OleDbParameter TBSTATE = new OleDbParameter("@TBSTATE", DepotOut.TBState);

            // ID is built separately and placed last in the array because its placeholder is the
            // final one, in the WHERE clause.
            OleDbParameter ID = new OleDbParameter("@ID", DepotOut.ID);

            // Array order mirrors the SET clause followed by WHERE ID. Adding a column means
            // inserting its parameter at the matching position here, not just appending it.
            OleDbParameter[] p_param = {
                                           PRESC_DEPT, PRESC_NO, PRESC_DOCTOR, CILL_CODE, INVOICE_CODE, INPUT_DATE, BUYER_CODE, BUYER_NAME
                                           , MAKE_OUT, MAKE_NAME, ASSESSOR, ASSESSOR_NAME, IS_CHECK, EXAM_DATE, DEAL_WITH, SORT_MAN, DELIVERY_MAN
                                           , DIRECTOR, IS_RETUNE, SUM_MONEY, GET_MONEY, NO_MONEY, GET_DATE, FINANCE, REMARK, BILL_TYPE, BILL_CLASS
                                           , BILL_ONCE, RECEIVER, RECEIVER_NAME, CYCLE_MONTH, CONTEXT, PRESC_INFO, DISCOUNT,TBSTATE
                                           , ID 
                                       };
            // Returns the number of rows updated; 0 means no header had this ID. UpdateDepotOut
            // avoids that case by checking existence first.
            int result = AceHelper.ExecuteNonQuery(strCom, p_param);
            return result;
        }

        /// <summary>
        /// 增加销售明细
        /// </summary>
        /// <param name="DepotSale"></param>
        /// <returns></returns>
        public static int AddSale(BusinDepotSaleInfo DepotSale)
        {
            // Inserts one line item with 13 columns and returns the affected count. The item's ID
            // is stored as given, and the delete and GetDepotSale methods select items by that
            // value.
            string strCom = @"INSERT INTO BUSIN_DEPOT_SALE
           (ID
           ,CILL_CODE,ITEM_ID,STOCK_ID,QTY,UNITS,COST_PRICE,COST_AMOUNT,SALE_PRICE
           ,AMOUNT,IS_SPLIT,REMARK ,DZJGM)
            VALUES
           (@ID
           ,@CILL_CODE,@ITEM_ID,@STOCK_ID,@QTY,@UNITS,@COST_PRICE,@COST_AMOUNT,@SALE_PRICE
           ,@AMOUNT,@IS_SPLIT,@REMARK,@DZJGM)";

            OleDbParameter ID = new OleDbParameter("@ID", DepotSale.ID);
            OleDbParameter CILL_CODE = new OleDbParameter("@CILL_CODE", DepotSale.CillCode);
            OleDbParameter ITEM_ID = new OleDbParameter("@ITEM_ID", DepotSale.ItemId);
            OleDbParameter STOCK_ID = new OleDbParameter("@STOCK_ID", DepotSale.StockId);
            OleDbParameter QTY = new OleDbParameter("@QTY", DepotSale.Qty);
            OleDbParameter UNITS = new OleDbParameter("@UNITS", DepotSale.Units);
            OleDbParameter COST_PRICE = new OleDbParameter("@COST_PRICE", DepotSale.CostPrice);
            OleDbParameter COST_AMOUNT = new OleDbParameter("@COST_AMOUNT", DepotSale.CostAmount);
            OleDbParameter SALE_PRICE = new OleDbParameter("@SALE_PRICE", DepotSale.SalePrice);

            OleDbParameter AMOUNT = new OleDbParameter("@AMOUNT", DepotSale.Amount);
            OleDbParameter IS_SPLIT = new OleDbParameter("@IS_SPLIT", DepotSale.IsSplit);
            OleDbParameter REMARK = new OleDbParameter("@REMARK", DepotSale.Remark);
            OleDbParameter DZJGM = new OleDbParameter("@DZJGM", DepotSale.Dzjgm);

            // Arguments follow the INSERT column order exactly, as positional binding requires.
            return AceHelper.ExecuteNonQuery(strCom, ID, CILL_CODE, ITEM_ID, STOCK_ID, QTY, UNITS, COST_PRICE, COST_AMOUNT, SALE_PRICE
                                                , AMOUNT, IS_SPLIT, REMARK, DZJGM);
        }

        /// <summary>
        /// 返回实体--主表
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public static BusinDepotOutInfo PopumateFromReader(OleDbDataReader rd)
        {
            // Builds a header model from the reader's current row. Each column is copied only when
            // it is not DBNull, so null columns keep the model's default values. The reader's name
            // indexer throws if a listed column is absent, so the query must return all of them,
            // as SELECT * does.
            BusinDepotOutInfo DepotInfo = new BusinDepotOutInfo();
            if (!Convert.IsDBNull(rd["PRESC_DEPT"])) DepotInfo.PrescDept = rd["PRESC_DEPT"].ToString();
            if (!Convert.IsDBNull(rd["PRESC_NO"])) DepotInfo.PrescNo = rd["PRESC_NO"].ToString();
            if (!Convert.IsDBNull(rd["PRESC_DOCTOR"])) DepotInfo.PrescDoctor = rd["PRESC_DOCTOR"].ToString();
            if (!Convert.IsDBNull(rd["CILL_CODE"])) DepotInfo.CillCode = rd["CILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["INVOICE_CODE"])) DepotInfo.InvoiceCode = rd["INVOICE_CODE"].ToString();
            // Date columns go through Convert.ToDateTime, and the value keeps any time part stored
            // in the database.
            if (!Convert.IsDBNull(rd["INPUT_DATE"])) DepotInfo.InputDate = Convert.ToDateTime(rd["INPUT_DATE"]);
            if (!Convert.IsDBNull(rd["BUYER_CODE"])) DepotInfo.BuyerCode = rd["BUYER_CODE"].ToString();
            if (!Convert.IsDBNull(rd["BUYER_NAME"])) DepotInfo.BuyerName = rd["BUYER_NAME"].ToString();
            // Numeric id and flag columns are converted with Convert.ToInt32, and money columns
            // with Convert.ToDecimal.
            if (!Convert.IsDBNull(rd["MAKE_OUT"])) DepotInfo.MakeOut = Convert.ToInt32(rd["MAKE_OUT"]);
            if (!Convert.IsDBNull(rd["MAKE_NAME"])) DepotInfo.MakeName = rd["MAKE_NAME"].ToString();
            if (!Convert.IsDBNull(rd["ASSESSOR"])) DepotInfo.Assessor = Convert.ToInt32(rd["ASSESSOR"]);
            if (!Convert.IsDBNull(rd["ASSESSOR_NAME"])) DepotInfo.AssessorName = rd["ASSESSOR_NAME"].ToString();
            if (!Convert.IsDBNull(rd["IS_CHECK"])) DepotInfo.IsCheck = Convert.ToInt32(rd["IS_CHECK"]);
            if (!Convert.IsDBNull(rd["EXAM_DATE"])) DepotInfo.ExamDate = Convert.ToDateTime(rd["EXAM_DATE"]);
            if (!Convert.IsDBNull(rd["DEAL_WITH"])) DepotInfo.DealWith = rd["DEAL_WITH"].ToString();
            if (!Convert.IsDBNull(rd["SORT_MAN"])) DepotInfo.SortMan = rd["SORT_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DELIVERY_MAN"])) DepotInfo.DeliveryMan = rd["DELIVERY_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DIRECTOR"])) DepotInfo.Director = rd["DIRECTOR"].ToString();
            if (!Convert.IsDBNull(rd["IS_RETUNE"])) DepotInfo.IsRetune = Convert.ToInt32(rd["IS_RETUNE"]);
            if (!Convert.IsDBNull(rd["SUM_MONEY"])) DepotInfo.SumMoney = Convert.ToDecimal(rd["SUM_MONEY"]);
            if (!Convert.IsDBNull(rd["GET_MONEY"])) DepotInfo.GetMoney = Convert.ToDecimal(rd["GET_MONEY"]);
            if (!Convert.IsDBNull(rd["NO_MONEY"])) DepotInfo.NoMoney = Convert.ToDecimal(rd["NO_MONEY"]);
            if (!Convert.IsDBNull(rd["GET_DATE"])) DepotInfo.GetDate = Convert.ToDateTime(rd["GET_DATE"]);
            if (!Convert.IsDBNull(rd["FINANCE"])) DepotInfo.Finance = rd["FINANCE"].ToString();
            if (!Convert.IsDBNull(rd["REMARK"])) DepotInfo.Remark = rd["REMARK"].ToString();
            if (!Convert.IsDBNull(rd["BILL_TYPE"])) DepotInfo.BillType = Convert.ToInt32(rd["BILL_TYPE"]);
            if (!Convert.IsDBNull(rd["BILL_CLASS"])) DepotInfo.BillClass = Convert.ToInt32(rd["BILL_CLASS"]);
            if (!Convert.IsDBNull(rd["BILL_ONCE"])) DepotInfo.BillOnce = rd["BILL_ONCE"].ToString();
            if (!Convert.IsDBNull(rd["RECEIVER"])) DepotInfo.Receiver = Convert.ToInt32(rd["RECEIVER"]);
            if (!Convert.IsDBNull(rd["RECEIVER_NAME"])) DepotInfo.ReceiverName = rd["RECEIVER_NAME"].ToString();
            if (!Convert.IsDBNull(rd["CYCLE_MONTH"])) DepotInfo.CycleMonth = rd["CYCLE_MONTH"].ToString();
            if (!Convert.IsDBNull(rd["CONTEXT"])) DepotInfo.Context = rd["CONTEXT"].ToString();
            if (!Convert.IsDBNull(rd["PRESC_INFO"])) DepotInfo.PrescInfo = rd["PRESC_INFO"].ToString();
            if (!Convert.IsDBNull(rd["DISCOUNT"])) DepotInfo.Discount = Convert.ToDecimal(rd["DISCOUNT"]);

            return DepotInfo;
        }


        /// <summary>
        /// 返回实体--主表
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public static BusinDepotOutInfo
            PopumateFromDataRow(DataRow rd)
        {
            // Performs the same column-by-column mapping as PopumateFromReader but from a DataRow,
            // for results already loaded with GetDataSet or GetTable. A DataRow throws when
            // indexed by a column name its table lacks.
            BusinDepotOutInfo DepotInfo = new BusinDepotOutInfo();
            if (!Convert.IsDBNull(rd["PRESC_DEPT"])) DepotInfo.PrescDept = rd["PRESC_DEPT"].ToString();
            if (!Convert.IsDBNull(rd["PRESC_NO"])) DepotInfo.PrescNo = rd["PRESC_NO"].ToString();
            if (!Convert.IsDBNull(rd["PRESC_DOCTOR"])) DepotInfo.PrescDoctor = rd["PRESC_DOCTOR"].ToString();
            if (!Convert.IsDBNull(rd["CILL_CODE"])) DepotInfo.CillCode = rd["CILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["INVOICE_CODE"])) DepotInfo.InvoiceCode = rd["INVOICE_CODE"].ToString();
            if (!Convert.IsDBNull(rd["INPUT_DATE"])) DepotInfo.InputDate = Convert.ToDateTime(rd["INPUT_DATE"]);
            if (!Convert.IsDBNull(rd["BUYER_CODE"])) DepotInfo.BuyerCode = rd["BUYER_CODE"].ToString();
            if (!Convert.IsDBNull(rd["BUYER_NAME"])) DepotInfo.BuyerName = rd["BUYER_NAME"].ToString();
            if (!Convert.IsDBNull(rd["MAKE_OUT"])) DepotInfo.MakeOut = Convert.ToInt32(rd["MAKE_OUT"]);
            if (!Convert.IsDBNull(rd["MAKE_NAME"])) DepotInfo.MakeName = rd["MAKE_NAME"].ToString();
            if (!Convert.IsDBNull(rd["ASSESSOR"])) DepotInfo.Assessor = Convert.ToInt32(rd["ASSESSOR"]);
            if (!Convert.IsDBNull(rd["ASSESSOR_NAME"])) DepotInfo.AssessorName = rd["ASSESSOR_NAME"].ToString();
            if (!Convert.IsDBNull(rd["IS_CHECK"])) DepotInfo.IsCheck = Convert.ToInt32(rd["IS_CHECK"]);
            if (!Convert.IsDBNull(rd["EXAM_DATE"])) DepotInfo.ExamDate = Convert.ToDateTime(rd["EXAM_DATE"]);
            if (!Convert.IsDBNull(rd["DEAL_WITH"])) DepotInfo.DealWith = rd["DEAL_WITH"].ToString();
            if (!Convert.IsDBNull(rd["SORT_MAN"])) DepotInfo.SortMan = rd["SORT_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DELIVERY_MAN"])) DepotInfo.DeliveryMan = rd["DELIVERY_MAN"].ToString();
            if (!Convert.IsDBNull(rd["DIRECTOR"])) DepotInfo.Director = rd["DIRECTOR"].ToString();
            if (!Convert.IsDBNull(rd["IS_RETUNE"])) DepotInfo.IsRetune = Convert.ToInt32(rd["IS_RETUNE"]);
            if (!Convert.IsDBNull(rd["SUM_MONEY"])) DepotInfo.SumMoney = Convert.ToDecimal(rd["SUM_MONEY"]);
            if (!Convert.IsDBNull(rd["GET_MONEY"])) DepotInfo.GetMoney = Convert.ToDecimal(rd["GET_MONEY"]);
            if (!Convert.IsDBNull(rd["NO_MONEY"])) DepotInfo.NoMoney = Convert.ToDecimal(rd["NO_MONEY"]);
            if (!Convert.IsDBNull(rd["GET_DATE"])) DepotInfo.GetDate = Convert.ToDateTime(rd["GET_DATE"]);
            if (!Convert.IsDBNull(rd["FINANCE"])) DepotInfo.Finance = rd["FINANCE"].ToString();
            if (!Convert.IsDBNull(rd["REMARK"])) DepotInfo.Remark = rd["REMARK"].ToString();
            if (!Convert.IsDBNull(rd["BILL_TYPE"])) DepotInfo.BillType = Convert.ToInt32(rd["BILL_TYPE"]);
            if (!Convert.IsDBNull(rd["BILL_CLASS"])) DepotInfo.BillClass = Convert.ToInt32(rd["BILL_CLASS"]);
            if (!Convert.IsDBNull(rd["BILL_ONCE"])) DepotInfo.BillOnce = rd["BILL_ONCE"].ToString();
            if (!Convert.IsDBNull(rd["RECEIVER"])) DepotInfo.Receiver = Convert.ToInt32(rd["RECEIVER"]);
            if (!Convert.IsDBNull(rd["RECEIVER_NAME"])) DepotInfo.ReceiverName = rd["RECEIVER_NAME"].ToString();
            if (!Convert.IsDBNull(rd["CYCLE_MONTH"])) DepotInfo.CycleMonth = rd["CYCLE_MONTH"].ToString();
            if (!Convert.IsDBNull(rd["CONTEXT"])) DepotInfo.Context = rd["CONTEXT"].ToString();
            if (!Convert.IsDBNull(rd["PRESC_INFO"])) DepotInfo.PrescInfo = rd["PRESC_INFO"].ToString();
            if (!Convert.IsDBNull(rd["DISCOUNT"])) DepotInfo.Discount = Convert.ToDecimal(rd["DISCOUNT"]);
            return DepotInfo;
        }

        /// <summary>
        /// Builds a line-item model from a DataRowView, such as a grid row bound to the result of
        /// GetDepotSaleBySQL. Columns that are DBNull leave the model's defaults.
        /// </summary>
        public static BusinDepotSaleInfo PopumateFromDataViewRow(DataRowView rd)
        {
            BusinDepotSaleInfo DepotInfo = new BusinDepotSaleInfo();
            if (!Convert.IsDBNull(rd["CILL_CODE"])) DepotInfo.CillCode = rd["CILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["ITEM_ID"])) DepotInfo.ItemId = Convert.ToInt32(rd["ITEM_ID"]);
            if (!Convert.IsDBNull(rd["STOCK_ID"])) DepotInfo.StockId = rd["STOCK_ID"].ToString();
            // Quantity is converted to an integer. A fractional stored value is rounded to the
            // nearest whole number, with halves going to the even neighbour, e.g. 2.5 becomes 2
            // and 3.5 becomes 4.
            if (!Convert.IsDBNull(rd["QTY"])) DepotInfo.Qty = Convert.ToInt32(rd["QTY"]);
            if (!Convert.IsDBNull(rd["UNITS"])) DepotInfo.Units = rd["UNITS"].ToString();
            if (!Convert.IsDBNull(rd["COST_PRICE"])) DepotInfo.CostPrice = Convert.ToDecimal(rd["COST_PRICE"]);
            if (!Convert.IsDBNull(rd["COST_AMOUNT"])) DepotInfo.CostAmount = Convert.ToDecimal(rd["COST_AMOUNT"]);
            if (!Convert.IsDBNull(rd["SALE_PRICE"])) DepotInfo.SalePrice = Convert.ToDecimal(rd["SALE_PRICE"]);
            if (!Convert.IsDBNull(rd["AMOUNT"])) DepotInfo.Amount = Convert.ToDecimal(rd["AMOUNT"]);
            if (!Convert.IsDBNull(rd["IS_SPLIT"])) DepotInfo.IsSplit = Convert.ToInt32(rd["IS_SPLIT"]);
            if (!Convert.IsDBNull(rd["REMARK"])) DepotInfo.Remark = rd["REMARK"].ToString();
            if (!Convert.IsDBNull(rd["DZJGM"])) DepotInfo.Dzjgm = rd["DZJGM"].ToString();
            return DepotInfo;
        }

        /// <summary>
        /// Builds a payment model from a DataRowView, copying only non-null BILL_CODE, ITEM_ID,
        /// DEFRAY_CODE, AMOUNT and NOTES. The result is ready for AddGather once its ID is set.
        /// </summary>
        public static BusinGatheringInfo PopumateGatheringFromDataViewRow(DataRowView rd)
        {
            BusinGatheringInfo DepotInfo = new BusinGatheringInfo();
            if (!Convert.IsDBNull(rd["BILL_CODE"])) DepotInfo.BillCode = rd["BILL_CODE"].ToString();
            if (!Convert.IsDBNull(rd["ITEM_ID"])) DepotInfo.ItemId = Convert.ToInt32(rd["ITEM_ID"]);
            if (!Convert.IsDBNull(rd["DEFRAY_CODE"])) DepotInfo.DefrayCode = rd["DEFRAY_CODE"].ToString();
            if (!Convert.IsDBNull(rd["AMOUNT"])) DepotInfo.Amount = Convert.ToDecimal(rd["AMOUNT"]);
            if (!Convert.IsDBNull(rd["NOTES"])) DepotInfo.Notes = rd["NOTES"].ToString();
            return DepotInfo;
        }

    }
}
