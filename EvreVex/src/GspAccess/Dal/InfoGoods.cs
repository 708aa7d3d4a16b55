/*
 * Data access for the INFO_GOODS_SETING table through static AceHelper calls with OLE DB
 * parameters. It can clear every row, read the whole table into a DataSet, or insert one row from
 * an InfoGoodsSetingInfo. No method holds state, so the calls can come in any order. Insert writes
 * the PHAM_INPUT column, which DDLTable.AlterVer0 adds, so on an older database UpdateDB must run
 * before any insert.
 */
using System.Data;
using System.Data.SqlClient;
using EvreVex.DBUtility;
using System.Data.OleDb;

namespace EvreVex.GspAccess.Dal
{
    public class InfoGoods
    {
        public static int DeleteInfoGoodsSeting()
        {
            // There is no WHERE clause, so every row in the table is removed; the helper's return
            // value is passed back unchanged.
            string sql = "DELETE FROM INFO_GOODS_SETING ";

            int ret = AceHelper.ExecuteNonQuery(sql);

            return ret;
        }

        public static DataSet GetDataSet()
        {
            // Reads all columns of all rows, so callers get whatever columns the current schema
            // has, including PHAM_INPUT after the upgrade.
            string sql = "SELECT * FROM INFO_GOODS_SETING";

            return AceHelper.GetDataSet(sql, "INFO_GOODS_SETING");
        }

        /// <summary>
        /// Inserts one row built from every property of the model; nothing here checks for an
        /// existing row with the same GOODS_CODE, so any duplicate check rests with the database.
        /// </summary>
        public static int Insert(Model.InfoGoodsSetingInfo _InfoGoodsSeting)
        {
            // The statement lists 31 columns and 31 placeholders in the same order; a new column
            // has to go into both lists and get a matching parameter at the same position.
            string sql = "INSERT INTO INFO_GOODS_SETING(" +
            "FACT_AREA,GOODS_CODE ,SPEC,FULL_UNIT ,SPLIT_UNIT ,SCALE,"+
            "RETAIL_PRICE,MIN_PRICE, SPLIT_PRICE,COST_PRICE,LAST_PRICE,DELIVER_PRICE,"+
            "MIN_STORE,PACK_NUMBER,MAX_STOCK,MIN_STOCK,MAX_STORE,PACK_UNIT,DEPOT_CODE,"+
            "IS_MSG,GOODS_NAME,PHAM_NAME,INPUT_CODE ,MAST_CLASS,FUNC_CLASS,FACT_ID,"+
            "FACT_NAME,PASS_NO,TIAOMA,SHAPE_ID, PHAM_INPUT"+
            ") VALUES("+
            "@FACT_AREA,@GOODS_CODE,@SPEC,@FULL_UNIT,@SPLIT_UNIT,@SCALE,"+
            "@RETAIL_PRICE,@MIN_PRICE, @SPLIT_PRICE,@COST_PRICE,@LAST_PRICE,@DELIVER_PRICE,"+
            "@MIN_STORE,@PACK_NUMBER,@MAX_STOCK,@MIN_STOCK,@MAX_STORE,@PACK_UNIT,@DEPOT_CODE,"+
            "@IS_MSG,@GOODS_NAME,@PHAM_NAME ,@INPUT_CODE ,@MAST_CLASS,@FUNC_CLASS,@FACT_ID,"+
            "@FACT_NAME,@PASS_NO,@TIAOMA,@SHAPE_ID,@PHAM_INPUT "+
            ")";
            // OLE DB binds parameters by position, not by name, so p1 to p31 must follow the
            // placeholder order of the VALUES list; the names only help reading.
            OleDbParameter p1 = new OleDbParameter("@FACT_AREA", _InfoGoodsSeting.FactArea);
            OleDbParameter p2 = new OleDbParameter("@GOODS_CODE", _InfoGoodsSeting.GoodsCode);
            OleDbParameter p3 = new OleDbParameter("@SPEC", _InfoGoodsSeting.Spec);
            OleDbParameter p4 = new OleDbParameter("@FULL_UNIT", _InfoGoodsSeting.FullUnit);
            OleDbParameter p5 = new OleDbParameter("@SPLIT_UNIT", _InfoGoodsSeting.SplitUnit);
            OleDbParameter p6 = new OleDbParameter("@SCALE",_InfoGoodsSeting.Scale);
            OleDbParameter p7 = new OleDbParameter("@RETAIL_PRICE", _InfoGoodsSeting.RetailPrice);
            OleDbParameter p8 = new OleDbParameter("@MIN_PRICE", _InfoGoodsSeting.MinPrice);
            OleDbParameter p9 = new OleDbParameter("@SPLIT_PRICE", _InfoGoodsSeting.SplitPrice);
            OleDbParameter p10 = new OleDbParameter("@COST_PRICE", _InfoGoodsSeting.CostPrice);
            OleDbParameter p11 = new OleDbParameter("@LAST_PRICE", _InfoGoodsSeting.LastPrice);
            OleDbParameter p12 = new OleDbParameter("@DELIVER_PRICE", _InfoGoodsSeting.DeliverPrice);
            OleDbParameter p13 = new OleDbParameter("@MIN_STORE", _InfoGoodsSeting.MinStore);
            OleDbParameter p14 = new OleDbParameter("@PACK_NUMBER", _InfoGoodsSeting.PackNumber);
            OleDbParameter p15 = new OleDbParameter("@MAX_STOCK", _InfoGoodsSeting.MaxStock);
            OleDbParameter p16 = new OleDbParameter("@MIN_STOCK", _InfoGoodsSeting.MinStock);
            OleDbParameter p17 = new OleDbParameter("@MAX_STORE", _InfoGoodsSeting.MaxStore);
            OleDbParameter p18 = new OleDbParameter("@PACK_UNIT", _InfoGoodsSeting.PackUnit);
            OleDbParameter p19 = new OleDbParameter("@DEPOT_CODE", _InfoGoodsSeting.DepotCode);
            OleDbParameter p20 = new OleDbParameter("@IS_MSG", _InfoGoodsSeting.IsMsg);
            OleDbParameter p21 = new OleDbParameter("@GOODS_NAME", _InfoGoodsSeting.GoodsName);
            OleDbParameter p22 = new OleDbParameter("@PHAM_NAME", _InfoGoodsSeting.PhamName);
            OleDbParameter p23 = new OleDbParameter("@INPUT_CODE", _InfoGoodsSeting.InputCode);
            OleDbParameter p24 = new OleDbParameter("@MAST_CLASS", _InfoGoodsSeting.MastClass);
            OleDbParameter p25 = new OleDbParameter("@FUNC_CLASS", _InfoGoodsSeting.FuncClass);
            OleDbParameter p26 = new OleDbParameter("@FACT_ID", _InfoGoodsSeting.FactId);
            OleDbParameter p27 = new OleDbParameter("@FACT_NAME", _InfoGoodsSeting.FactName);
            OleDbParameter p28 = new OleDbParameter("@PASS_NO", _InfoGoodsSeting.PassNo);
            OleDbParameter p29 = new OleDbParameter("@TIAOMA", _InfoGoodsSeting.Tiaoma);
            OleDbParameter p30 = new OleDbParameter("@SHAPE_ID", _InfoGoodsSeting.ShapeId);
            // PHAM_INPUT is the column added by the version 0 upgrade step; on a database without
            // it the whole insert fails.
            OleDbParameter p31 = new OleDbParameter("@PHAM_INPUT", _InfoGoodsSeting.PhamInput);                   

            // The order of the array, not the numbers in the variable names, decides binding: p1
            // goes to @FACT_AREA and p31 to @PHAM_INPUT.
            int ret = AceHelper.ExecuteNonQuery(sql, new OleDbParameter[] {p1,p2,p3,p4,p5,p6,p7,
                p8,p9,p10,p11,p12,p13,p14,p15,p16,p17,p18,p19,p20,p21,p22,p23,p24,
                p25,p26,p27,p28,p29,p30,p31});

            return ret;
        }
    }
}
