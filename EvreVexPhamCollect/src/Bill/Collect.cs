/*
 * Fetches drug and instrument sale, purchase ("stock") and inventory ("store") data through view
 * manager classes, and returns the result of passing each fetched DataSet to
 * DataSetHandler.getDataSetSavable. Every Get method also stores the fetched set and the row count
 * of its first table in instance state. There is one count and one set per category, shared by the
 * drug, sub-store and instrument overloads, so the most recent fetch in a category overwrites the
 * earlier one. Static helpers relabel and reorder DataGridView columns. The drug versions check
 * the DataTable for each expected column, place the present ones one after another, and throw one
 * exception that lists every missing required field. The instrument versions assign fixed
 * positions without any check. Pause processes pending window messages.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EvreVex.BaseVFL;
using EvreVex.PhamCollect.APP;

namespace EvreVex.PhamCollect.Bill
{
    /// <summary>
    /// 药品及器械的销售、进货、库存数据采集类。
    /// </summary>
    public class Collect
    {
        /// <summary>
        /// Each count holds the rows of Tables[0] from the most recent fetch that sets it. It is
        /// read back through the matching public property.
        /// </summary>
        private int _saleDataRow;
        /// <summary>
        /// Written by GetStockData, GetSubStockData and every GetInstrumentStockData overload, so
        /// it reports the count from whichever of these ran last, drug or instrument.
        /// </summary>
        private int _stockDataRow;
        /// <summary>
        /// Shared in the same way by every GetStoreData overload, GetSubStoreData and both
        /// GetInstrumentStoreData overloads, so any later fetch among them overwrites this count.
        /// </summary>
        private int _storeDataRow;
        /// <summary>
        /// These hold the DataSet exactly as the view manager returned it. The Get methods return
        /// the result of DataSetHandler.getDataSetSavable instead, so callers can reach both forms.
        /// </summary>
        private DataSet _saleDS;
        /// <summary>
        /// Every method that sets _stockDataRow sets this field in the same call. After a fetch
        /// that returns normally, the two therefore describe the same result.
        /// </summary>
        private DataSet _stockDS;
        /// <summary>
        /// Paired with _storeDataRow in the same way. If a fetch throws before its assignments run,
        /// both fields keep the values from the previous successful fetch.
        /// </summary>
        private DataSet _storeDS;
        
        /// <summary>
        /// 采集销售数据的记录总数
        /// </summary>
        public int SaleDataRow
        {
            // The setter is public and has no check. A caller can change the count without
            // fetching, and the count then no longer matches Tables[0] of SaleDS.
            set{ _saleDataRow=value;}
            get{return _saleDataRow;}
        }
        /// <summary>
        /// 采集进货数据的记录总数
        /// </summary>
        public int StockDataRow
        {
            // As with SaleDataRow, a value written here is not checked against StockDS.
            set{ _stockDataRow=value;}
            get{return _stockDataRow;}
        }
        /// <summary>
        /// 采集库存数据的记录数
        /// </summary>
        public int StoreDataRow
        {
            set{ _storeDataRow=value;}
            get{return _storeDataRow;}
        }
        /// <summary>
        /// 采集的销售数据集
        /// </summary>
        public DataSet SaleDS
        {
            // Replacing the set through this setter does not recompute SaleDataRow. Only the Get
            // methods write both values together.
            set{_saleDS=value;}
            get{return _saleDS;}
        }
        /// <summary>
        /// 采集的进货数据集
        /// </summary>
        public DataSet StockDS
        {
            set{_stockDS=value;}
            get{return _stockDS;}
        }
        /// <summary>
        /// 采集的库存数据集
        /// </summary>
        public DataSet StoreDS
        {
            set{_storeDS=value;}
            get{return _storeDS;}
        }
        /// <summary>
        /// 取用药品的销售数据
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="dataClass"></param>
        /// <returns></returns>
        public DataSet GetSaleData(string beginDate,string endDate,int dataClass)
        {
            // A new manager is created on every call and is not kept, so this class holds no
            // manager between fetches.
            SaleViewManager saleMgr=new SaleViewManager();

            // The fetched set must contain at least one table, or reading Tables[0] throws. An
            // empty result must still arrive as a table with zero rows.
            DataSet saleDS=saleMgr.GetListBySaleDate(beginDate,endDate,dataClass);
            // The count is read from the set the manager returned, before getDataSetSavable runs.
            // It reflects that raw result, not the set handed back to the caller.
            SaleDataRow=saleDS.Tables[0].Rows.Count;

            //处理销售数据结果
            SaleDS=saleDS;
            // The caller receives whatever getDataSetSavable returns for the fetched set, while
            // SaleDS still refers to the fetched set itself. Both come from this single fetch.
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        /// <summary>
        /// 取用药品的销售数据方法(接口专用)
        /// </summary>
        /// <param name="interSQL"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="dataClass"></param>
        /// <returns></returns>
        public DataSet GetSaleData(string interSQL,string beginDate,string endDate,int dataClass)
        {
            SaleViewManager saleMgr=new SaleViewManager();

            // The steps match the three-argument overload. The only difference is that interSQL is
            // passed to the manager ahead of the dates.
            DataSet saleDS=saleMgr.GetListBySaleDate(interSQL,beginDate,endDate,dataClass);
            SaleDataRow=saleDS.Tables[0].Rows.Count;

            //处理销售数据结果
            SaleDS=saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        /// <summary>
        /// 取得进货数据集
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="dataClass"></param>
        /// <returns></returns>
        public DataSet GetStockData(string beginDate,string endDate,int dataClass)
        {
            StockViewManager stockMgr=new StockViewManager();

            DataSet stockDS=stockMgr.GetListByStockDate(beginDate,endDate,dataClass);
            // If the manager returns null, this line throws NullReferenceException before either
            // assignment. StockDataRow and StockDS then keep the values of the previous fetch.
            StockDataRow=stockDS.Tables[0].Rows.Count;

            //处理进货数据结果
            StockDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// 取出进货数据集,接口方法
        /// </summary>
        /// <param name="interfaceSQL"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="dataClass"></param>
        /// <returns></returns>
        public DataSet GetStockData(string interfaceSQL,string beginDate,string endDate,int dataClass)
        {
            StockViewManager stockMgr=new StockViewManager();

            // interfaceSQL is passed through as it came in. This class does not read or change it,
            // so what it selects depends on the manager alone.
            DataSet stockDS=stockMgr.GetListByStockDate(interfaceSQL,beginDate,endDate,dataClass);
            StockDataRow=stockDS.Tables[0].Rows.Count;

            //处理进货数据结果
            StockDS=stockDS;
            return  DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// 采集库存数据方法
        /// </summary>
        /// <returns></returns>
        public DataSet GetStoreData()
        {
            StoreViewManager storeMgr=new StoreViewManager();
            // This overload passes no dates and no data class. The result is whatever the
            // manager's parameterless GetListByStore returns.
            DataSet storeDS=storeMgr.GetListByStore();
            StoreDataRow=storeDS.Tables[0].Rows.Count;

            StoreDS=storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// 采集库存数据（接口方法）
        /// </summary>
        /// <param name="interfaceSQL"></param>
        /// <returns></returns>
        public DataSet GetStoreData(string interfaceSQL)
        {
            StoreViewManager storeMgr=new StoreViewManager();
            // Only the interface SQL is forwarded here. The count and the stored set are then
            // handled exactly as in the parameterless overload.
            DataSet storeDS=storeMgr.GetListByStore(interfaceSQL);
            StoreDataRow=storeDS.Tables[0].Rows.Count;

            StoreDS=storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// 采集库存数据方法
        /// </summary>
        /// <param name="dataClass">数据分类</param>
        /// <returns></returns>
        public DataSet  GetStoreData(int dataClass)
        {
            StoreViewManager storeMgr=new StoreViewManager();
            // dataClass goes straight to the manager with no range check, so any int is forwarded,
            // including zero and negative values.
            DataSet storeDS=storeMgr.GetListByStore(dataClass);
            StoreDataRow=storeDS.Tables[0].Rows.Count;

            StoreDS=storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// 采集库存数据(接口专用)
        /// </summary>
        /// <param name="interfaceSQL">接口SQL语句</param>
        /// <param name="dataClass">统计分类</param>
        /// <returns></returns>
        public DataSet GetStoreData(string interfaceSQL,int dataClass)
        {
            StoreViewManager storeMgr=new StoreViewManager();
            // Combines the two previous overloads: interfaceSQL and dataClass are both forwarded,
            // in that order.
            DataSet storeDS=storeMgr.GetListByStore(interfaceSQL,dataClass);
            StoreDataRow=storeDS.Tables[0].Rows.Count;

            StoreDS=storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// 采集子公司的进货数据
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="dataClass">数据分类</param>
        /// <param name="subStore">子公司数据集</param>
        /// <returns></returns>
        public DataSet GetSubStockData(string beginDate,string endDate,int dataClass,string subStore)
        {
            StockViewManager stockMgr=new StockViewManager();
            // The argument order changes here. This method takes subStore last, but it passes
            // subStore to the manager ahead of dataClass. Keep that order if either signature
            // changes.
            DataSet stockDS=stockMgr.GetSubListByStockDate(beginDate,endDate,subStore,dataClass);
            StockDataRow=stockDS.Tables[0].Rows.Count;

            //处理进货数据结果
            StockDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// 采集子公司的销售数据
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="dataClass">数据分类</param>
        /// <param name="subStore">子公司数据集</param>
        /// <returns></returns>
        public DataSet GetSubSaleData(string beginDate,string endDate,int dataClass,string subStore)
        {
            SaleViewManager saleMgr=new SaleViewManager();
            // The set comes from the sale manager and updates SaleDataRow and SaleDS, so it
            // replaces whatever an earlier drug or instrument sale fetch left there.
            DataSet stockDS=saleMgr.GetSubListBySaleDate(beginDate,endDate,subStore,dataClass);
            SaleDataRow=stockDS.Tables[0].Rows.Count;

            //处理销售数据结果
            SaleDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// 采集子公司的库存数据
        /// </summary>
        /// <param name="dataClass">数据分类</param>
        /// <param name="subStore">子公司数据集</param>
        /// <returns></returns>
        public DataSet GetSubStoreData(int dataClass,string subStore)
        {
            StoreViewManager storeMgr=new StoreViewManager();
            // The inventory result for the given subStore updates StoreDataRow and StoreDS, the
            // same pair the ordinary store fetches use.
            DataSet stockDS=storeMgr.GetSubListByStore(subStore,dataClass);
            StoreDataRow=stockDS.Tables[0].Rows.Count;

            //处理库存数据结果
            StoreDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// Same flow as GetSaleData, but it uses InstrumentSaleViewManager and updates SaleDataRow
        /// and SaleDS.
        /// </summary>
        public DataSet GetInstrumentSaleData(string beginDate,string endDate,int dataClass)
        {
            InstrumentSaleViewManager saleMgr=new InstrumentSaleViewManager();

            // After this call SaleDS holds instrument sale rows. It is the same field that a drug
            // sale fetch uses, so code that reads SaleDS must know which fetch ran last.
            DataSet saleDS=saleMgr.GetListBySaleDate(beginDate,endDate,dataClass);
            SaleDataRow=saleDS.Tables[0].Rows.Count;

            //处理销售数据结果
            SaleDS=saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        /// <summary>
        /// Interface overload for instruments. Like the drug sale interface overload, it sets
        /// SaleDataRow.
        /// </summary>
        public DataSet GetInstrumentSaleData(string interfaceSQL,string beginDate,string endDate,int dataClass)
        {
            InstrumentSaleViewManager saleMgr=new InstrumentSaleViewManager();

            // Forwards interfaceSQL ahead of the dates, mirroring the drug sale interface
            // overload, and updates the same shared sale state.
            DataSet saleDS=saleMgr.GetListBySaleDate(interfaceSQL,beginDate,endDate,dataClass);
            SaleDataRow=saleDS.Tables[0].Rows.Count;

            //处理销售数据结果
            SaleDS=saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        /// <summary>
        /// Takes no dataClass. It sets StockDataRow and StockDS from Tables[0] of the fetched set.
        /// </summary>
        public DataSet GetInstrumentStockData(string interfaceSQL,string beginDate,string endDate)
        {
            InstrumentStockViewManager stockMgr=new InstrumentStockViewManager();

            // Only the SQL and the two dates reach the manager. This overload supplies no data
            // class argument.
            DataSet stockDS=stockMgr.GetListByStockDate(interfaceSQL,beginDate,endDate);
            StockDataRow=stockDS.Tables[0].Rows.Count;

            //处理进货数据结果
            StockDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// Instrument purchase fetch filtered by dataClass. Overload resolution separates it from
        /// the interface overload above by the third argument: a call with three strings binds
        /// there, and a call whose third argument is an int binds here.
        /// </summary>
        public DataSet GetInstrumentStockData(string beginDate,string endDate,int dataClass)
        {
            InstrumentStockViewManager stockMgr=new InstrumentStockViewManager();

            DataSet stockDS=stockMgr.GetListByStockDate(beginDate,endDate,dataClass);
            StockDataRow=stockDS.Tables[0].Rows.Count;

            //处理进货数据结果
            StockDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// Forwards interfaceSQL, the two dates and dataClass in that order, then sets the shared
        /// stock count and set like every other stock fetch.
        /// </summary>
        public DataSet GetInstrumentStockData(string interfaceSQL,string beginDate,string endDate,int dataClass)
        {
            InstrumentStockViewManager stockMgr=new InstrumentStockViewManager();

            DataSet stockDS=stockMgr.GetListByStockDate(interfaceSQL,beginDate,endDate,dataClass);
            StockDataRow=stockDS.Tables[0].Rows.Count;

            //处理进货数据结果
            StockDS=stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        /// <summary>
        /// Uses InstrumentStoreViewManager and updates StoreDataRow and StoreDS. Tables[0] must
        /// exist.
        /// </summary>
        public DataSet GetInstrumentStoreData(int dataClass)
        {
            InstrumentStoreViewManager storeMgr=new InstrumentStoreViewManager();
            DataSet storeDS=storeMgr.GetListByStore(dataClass);
            // The instrument count replaces any drug store count left in StoreDataRow.
            StoreDataRow=storeDS.Tables[0].Rows.Count;

            StoreDS=storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// Interface overload that also updates StoreDataRow, like the drug store interface
        /// overload.
        /// </summary>
        public DataSet GetInstrumentStoreData(string interfaceSQL,int dataClass)
        {
            InstrumentStoreViewManager storeMgr=new InstrumentStoreViewManager();
            DataSet storeDS=storeMgr.GetListByStore(interfaceSQL,dataClass);
            StoreDataRow=storeDS.Tables[0].Rows.Count;

            StoreDS=storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// 设置销售采集数据表头文本
        /// </summary>
        /// <param name="saleDT"></param>
        public static void SetSalesHeaderText(DataTable saleDT, DataGridView dgv)
        {

            // Only present columns advance this index. If SALE_NO is missing, PHAM_CODE takes
            // index 1 rather than 2.
            int headerIndex=0;  //显示列索引

            // Missing field labels are joined with "、". With SPEC and UNIT missing, this becomes
            // "药品规格[SPEC]、计量单位[UNIT]".
            string errString="";

            #region 设置datagridview列名
            //销售日期==>0
            if(DTProc.isTableExistColumn(saleDT,"SALE_DATE"))
            {
                // The presence check is made against saleDT, but the column is read from dgv. The
                // grid must therefore contain a column with the same name, because the grid's name
                // indexer yields null when it has none.
                dgv.Columns["SALE_DATE"].HeaderText="销售日期";
                // Setting DisplayIndex moves this column to that slot and shifts the others.
                // Assigning 0, 1, 2 and so on in turn leaves the present columns at the front, in
                // the order checked here, with any other grid columns after them.
                dgv.Columns["SALE_DATE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                // The first missing name is stored without a leading separator. Later names are
                // appended after "、".
                errString=errString==""?"销售日期[SALE_DATE]":errString+"、销售日期[SALE_DATE]";
            }

            //单据号==)1
            if(DTProc.isTableExistColumn(saleDT,"SALE_NO"))
            {
                dgv.Columns["SALE_NO"].HeaderText="销售单据号";
                dgv.Columns["SALE_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"销售单据号[SALE_NO]":errString+"、销售单据号[SALE_NO]";
            }

            //药品统一代码==>2
            if(DTProc.isTableExistColumn(saleDT,"PHAM_CODE"))
            {
                dgv.Columns["PHAM_CODE"].HeaderText="药品编码";
                dgv.Columns["PHAM_CODE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品编码[PHAM_CODE]":errString+"、药品编码[PHAM_CODE]";
            }

            //药品名称==>3
            if(DTProc.isTableExistColumn(saleDT,"PHAM_NAME"))
            {
                dgv.Columns["PHAM_NAME"].HeaderText="药品名称";
                dgv.Columns["PHAM_NAME"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品名称[PHAM_NAME]":errString+"、药品名称[PHAM_NAME]";
            }
            //批准文号
            if(DTProc.isTableExistColumn(saleDT,"PASS_NO"))
            {
                dgv.Columns["PASS_NO"].HeaderText="批准文号";
                dgv.Columns["PASS_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"批准文号[PASS_NO]":errString+"、批准文号[PASS_NO]";
            }
            //批号
            if(DTProc.isTableExistColumn(saleDT,"BATCH_NO"))
            {
                dgv.Columns["BATCH_NO"].HeaderText="批号";
                dgv.Columns["BATCH_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"批号[BATCH_NO]":errString+"、批号[BATCH_NO]";
            }

            //效期
            if(DTProc.isTableExistColumn(saleDT,"VALIDITY"))
            {
                // The label used in the error text is the short form "效期", which differs from the
                // header shown in the grid.
                dgv.Columns["VALIDITY"].HeaderText="有效期至";
                dgv.Columns["VALIDITY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"效期[VALIDITY]":errString+"、效期[VALIDITY]";
            }

            //生产厂商
            if(DTProc.isTableExistColumn(saleDT,"PRODUCER"))
            {
                dgv.Columns["PRODUCER"].HeaderText="生产厂";
                dgv.Columns["PRODUCER"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"生产厂[PRODUCER]":errString+"、生产厂[PRODUCER]";
            }

            //药品规格
            if(DTProc.isTableExistColumn(saleDT,"SPEC"))
            {
                dgv.Columns["SPEC"].HeaderText="药品规格";
                dgv.Columns["SPEC"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品规格[SPEC]":errString+"、药品规格[SPEC]";
            }

            //计数单位
            if(DTProc.isTableExistColumn(saleDT,"UNIT"))
            {
                dgv.Columns["UNIT"].HeaderText="计量单位";
                dgv.Columns["UNIT"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"计量单位[UNIT]":errString+"、计量单位[UNIT]";
            }

            //数量
            if(DTProc.isTableExistColumn(saleDT,"QTY"))
            {
                dgv.Columns["QTY"].HeaderText="销售数量";
                dgv.Columns["QTY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"销售数量[QTY]":errString+"、销售数量[QTY]";
            }

            //销售价
            if(DTProc.isTableExistColumn(saleDT,"SALE_PRICE"))
            {
                // SALE_PRICE is optional: it has no else branch and is never reported as missing.
                // When it is absent, headerIndex stays put, so PURCHASER_NAME takes its slot. With
                // every earlier column present, PURCHASER_NAME then gets index 11 instead of 12.
                dgv.Columns["SALE_PRICE"].HeaderText="销售价";
                dgv.Columns["SALE_PRICE"].DisplayIndex=headerIndex;
                headerIndex++;
            }

            //购货单位名称
            if(DTProc.isTableExistColumn(saleDT,"PURCHASER_NAME"))
            {
                // In the sales grid the purchaser name comes before the purchaser code. The stock
                // method below places the provider code first.
                dgv.Columns["PURCHASER_NAME"].HeaderText="购货单位";
                dgv.Columns["PURCHASER_NAME"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"购货单位[PURCHASER_NAME]":errString+"、购货单位[PURCHASER_NAME]";
            }

            //购货单位代码
            if(DTProc.isTableExistColumn(saleDT,"PURCHASER_CODE"))
            {
                dgv.Columns["PURCHASER_CODE"].HeaderText="购货单位代码";
                dgv.Columns["PURCHASER_CODE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"购货单位代码[PURCHASER_CODE]":errString+"、购货单位代码[PURCHASER_CODE]";
            }

            //剂型
            if(DTProc.isTableExistColumn(saleDT,"PROPERTY"))
            {
                dgv.Columns["PROPERTY"].HeaderText="剂型";
                dgv.Columns["PROPERTY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"剂型[PROPERTY]":errString+"、剂型[PROPERTY]";
            }

            //身份证号码
            if(DTProc.isTableExistColumn(saleDT,"ID_NUMBER"))
            {
                // ID_NUMBER is optional, and headerIndex is not advanced after it. The SUPERVISION
                // column below is therefore given the same display index value.
                dgv.Columns["ID_NUMBER"].HeaderText="身份证号";
                dgv.Columns["ID_NUMBER"].DisplayIndex=headerIndex;
            }

            //分类
            if(DTProc.isTableExistColumn(saleDT,"SUPERVISION"))
            {
                dgv.Columns["SUPERVISION"].HeaderText="分类";
                dgv.Columns["SUPERVISION"].DisplayIndex=headerIndex;
                // The column stays in the grid and keeps its display index, but it is not shown.
                // Its values remain in the bound table.
                dgv.Columns["SUPERVISION"].Visible=false;//隐藏该列
            }
            #endregion

            #region 错误信息处理
            // The throw comes after all present columns are labelled. The grid is therefore left
            // partly formatted when the exception escapes.
            if(errString!="")
            {
                // The message is the fixed prefix, a line break, the joined labels, "！", another
                // line break and the guidance text. With only QTY missing, the middle reads
                // "销售数量[QTY]！".
                throw new Exception("销售数据采集有误，以下数据没有采集\r\n"+
                    errString+"！\r\n请检查销售采集接口设置。");
            }
            #endregion

            #region 隐藏DataGridView的CORP_ID列和SUB_STORE
            // This step runs only when no required column is missing, because the exception above
            // skips it. CORP_ID and SUB_STORE are hidden only if the grid has them, and an absent
            // one is ignored.
            foreach(DataGridViewColumn dgvc in dgv.Columns)
            {
                // The comparison is an exact, case-sensitive string match on the column Name, so a
                // column named "corp_id" would stay visible.
                if(dgvc.Name=="CORP_ID")
                {
                    dgvc.Visible=false;
                }
                if(dgvc.Name=="SUB_STORE")
                {
                    dgvc.Visible=false;
                }
            }
            #endregion
        }
        /// <summary>
        /// 设置进销数据表的格式
        /// </summary>
        /// <param name="stockDt"></param>
        public static void SetStockHeaderText(DataTable stockDt, DataGridView dgv)
        {

            // Same scheme as the sales method: only present columns advance this index, and the
            // layout starts with PURCHASE_DATE at 0.
            int headerIndex=0;  //显示列索引

            string errString="";

            #region 设置datagridview列名
            //进货日期==>0
            if(DTProc.isTableExistColumn(stockDt,"PURCHASE_DATE"))
            {
                // As in the sales method, the grid must hold a column of this name whenever
                // stockDt does, or the lookup yields null.
                dgv.Columns["PURCHASE_DATE"].HeaderText="进货日期";
                dgv.Columns["PURCHASE_DATE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                // The label starts without a separator when it is the first missing field. Later
                // labels follow "、".
                errString=errString==""?"进货日期[PURCHASE_DATE]":errString+"、进货日期[PURCHASE_DATE]";
            }

            //进货单据号==)1
            if(DTProc.isTableExistColumn(stockDt,"BUY_NO"))
            {
                dgv.Columns["BUY_NO"].HeaderText="进货单据号";
                dgv.Columns["BUY_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"进货单据号[BUY_NO]":errString+"、进货单据号[BUY_NO]";
            }

            //药品统一代码==>2
            if(DTProc.isTableExistColumn(stockDt,"PHAM_CODE"))
            {
                dgv.Columns["PHAM_CODE"].HeaderText="药品编码";
                dgv.Columns["PHAM_CODE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品编码[PHAM_CODE]":errString+"、药品编码[PHAM_CODE]";
            }

            //药品名称==>3
            if(DTProc.isTableExistColumn(stockDt,"PHAM_NAME"))
            {
                dgv.Columns["PHAM_NAME"].HeaderText="药品名称";
                dgv.Columns["PHAM_NAME"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品名称[PHAM_NAME]":errString+"、药品名称[PHAM_NAME]";
            }
            //批准文号
            if(DTProc.isTableExistColumn(stockDt,"PASS_NO"))
            {
                dgv.Columns["PASS_NO"].HeaderText="批准文号";
                dgv.Columns["PASS_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"批准文号[PASS_NO]":errString+"、批准文号[PASS_NO]";
            }
            //批号
            if(DTProc.isTableExistColumn(stockDt,"BATCH_NO"))
            {
                dgv.Columns["BATCH_NO"].HeaderText="批号";
                dgv.Columns["BATCH_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"批号[BATCH_NO]":errString+"、批号[BATCH_NO]";
            }

            //效期
            if(DTProc.isTableExistColumn(stockDt,"VALIDITY"))
            {
                dgv.Columns["VALIDITY"].HeaderText="有效期至";
                dgv.Columns["VALIDITY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                // The error label here is "有效期", while the sales method reports the same field as
                // "效期".
                errString=errString==""?"有效期[VALIDITY]":errString+"、有效期[VALIDITY]";
            }

            //生产厂商
            if(DTProc.isTableExistColumn(stockDt,"PRODUCER"))
            {
                dgv.Columns["PRODUCER"].HeaderText="生产厂家";
                dgv.Columns["PRODUCER"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"生产厂[PRODUCER]":errString+"、生产厂[PRODUCER]";
            }

            //药品规格
            if(DTProc.isTableExistColumn(stockDt,"SPEC"))
            {
                dgv.Columns["SPEC"].HeaderText="药品规格";
                dgv.Columns["SPEC"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                // The reported label "规格" is shorter than the header "药品规格" set above.
                errString=errString==""?"规格[SPEC]":errString+"、规格[SPEC]";
            }

            //计数单位
            if(DTProc.isTableExistColumn(stockDt,"UNIT"))
            {
                dgv.Columns["UNIT"].HeaderText="计量单位";
                dgv.Columns["UNIT"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"计量单位[UNIT]":errString+"、计量单位[UNIT]";
            }

            //数量
            if(DTProc.isTableExistColumn(stockDt,"QTY"))
            {
                dgv.Columns["QTY"].HeaderText="进货数量";
                dgv.Columns["QTY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"进货数量[QTY]":errString+"、进货数量[QTY]";
            }

            //进货价
            if(DTProc.isTableExistColumn(stockDt,"PURCHASE_PRICE"))
            {
                // PURCHASE_PRICE is optional and is never added to errString. Without it, and with
                // all earlier columns present, PROVIDER_CODE gets index 11 instead of 12.
                dgv.Columns["PURCHASE_PRICE"].HeaderText="进货价";
                dgv.Columns["PURCHASE_PRICE"].DisplayIndex=headerIndex;
                headerIndex++;
            }

            //供货单位代码
            if(DTProc.isTableExistColumn(stockDt,"PROVIDER_CODE"))
            {
                // The provider code is placed before the provider name, the reverse of the
                // purchaser order in the sales grid.
                dgv.Columns["PROVIDER_CODE"].HeaderText="供货单位代码";
                dgv.Columns["PROVIDER_CODE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"供货单位代码[PROVIDER_CODE]":errString+"、供货单位代码[PROVIDER_CODE]";
            }

            //供货单位名称
            if(DTProc.isTableExistColumn(stockDt,"PROVIDER_NAME"))
            {
                dgv.Columns["PROVIDER_NAME"].HeaderText="供货单位";
                dgv.Columns["PROVIDER_NAME"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"供货单位名称[PROVIDER_NAME]":errString+"、供货单位名称[PROVIDER_NAME]";
            }

            //剂型
            if(DTProc.isTableExistColumn(stockDt,"PROPERTY"))
            {
                dgv.Columns["PROPERTY"].HeaderText="剂型";
                dgv.Columns["PROPERTY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"剂型[PROPERTY]":errString+"、剂型[PROPERTY]";
            }
            #endregion

            #region 错误信息处理
            // Raised after labelling, so the columns that were found keep their new headers and
            // positions.
            if(errString!="")
            {
                // Every missing required field appears in this single message, in the order
                // checked, joined by "、".
                throw new Exception("进货数据采集有误，以下数据没有采集\r\n"+
                    errString+"！\r\n请检查进货采集接口设置。");
            }
            #endregion

            #region 隐藏DataGridView的CORP_ID列
            // This step is reached only when every required column exists. Only CORP_ID is hidden
            // here, and SUB_STORE stays visible.
            foreach(DataGridViewColumn dgvc in dgv.Columns)
            {
                if(dgvc.Name=="CORP_ID")
                {
                    dgvc.Visible=false;
                }
            }
            #endregion
        }
        /// <summary>
        /// 设置库存数据表头文本格式
        /// </summary>
        /// <param name="storeDT"></param>
        public static void SetStoreHeaderText(DataTable storeDT, DataGridView dgv)
        {

            // The store layout has no date or document-number columns, so PHAM_CODE takes index 0
            // when present.
            int headerIndex=0;  //显示列索引

            string errString="";

            #region 设置datagridview列名
            //药品统一代码==>0
            if(DTProc.isTableExistColumn(storeDT,"PHAM_CODE"))
            {
                // This lookup needs the grid to have a PHAM_CODE column whenever storeDT does.
                dgv.Columns["PHAM_CODE"].HeaderText="药品编码";
                dgv.Columns["PHAM_CODE"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品编码[PHAM_CODE]":errString+"、药品编码[PHAM_CODE]";
            }

            //药品名称==>1
            if(DTProc.isTableExistColumn(storeDT,"PHAM_NAME"))
            {
                dgv.Columns["PHAM_NAME"].HeaderText="药品名称";
                dgv.Columns["PHAM_NAME"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品名称[PHAM_NAME]":errString+"、药品名称[PHAM_NAME]";
            }
            //批准文号
            if(DTProc.isTableExistColumn(storeDT,"PASS_NO"))
            {
                dgv.Columns["PASS_NO"].HeaderText="批准文号";
                dgv.Columns["PASS_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"批准文号[PASS_NO]":errString+"、批准文号[PASS_NO]";
            }

            //批号
            if(DTProc.isTableExistColumn(storeDT,"BATCH_NO"))
            {
                dgv.Columns["BATCH_NO"].HeaderText="批号";
                dgv.Columns["BATCH_NO"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"批号[BATCH_NO]":errString+"、批号[BATCH_NO]";
            }

            //效期
            if(DTProc.isTableExistColumn(storeDT,"VALIDITY"))
            {
                dgv.Columns["VALIDITY"].HeaderText="有效期至";
                dgv.Columns["VALIDITY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"有效期[VALIDITY]":errString+"、有效期[VALIDITY]";
            }

            //生产厂家
            if(DTProc.isTableExistColumn(storeDT,"PRODUCER"))
            {
                dgv.Columns["PRODUCER"].HeaderText="生产厂家";
                dgv.Columns["PRODUCER"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"生产厂家[PRODUCER]":errString+"、生产厂家[PRODUCER]";
            }

            //药品规格
            if(DTProc.isTableExistColumn(storeDT,"SPEC"))
            {
                dgv.Columns["SPEC"].HeaderText="药品规格";
                dgv.Columns["SPEC"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"药品规格[SPEC]":errString+"、药品规格[SPEC]";
            }

            //计数单位
            if(DTProc.isTableExistColumn(storeDT,"UNIT"))
            {
                dgv.Columns["UNIT"].HeaderText="计量单位";
                dgv.Columns["UNIT"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"计量单位[UNIT]":errString+"、计量单位[UNIT]";
            }

            //数量
            if(DTProc.isTableExistColumn(storeDT,"QTY"))
            {
                dgv.Columns["QTY"].HeaderText="库存数量";
                dgv.Columns["QTY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"库存数量[QTY]":errString+"、库存数量[QTY]";
            }

            //进货价
            if(DTProc.isTableExistColumn(storeDT,"PURCHASE_PRICE"))
            {
                // Both price columns are optional. If PURCHASE_PRICE and SALE_PRICE are both
                // absent and everything else is present, PROPERTY gets index 9 instead of 11.
                dgv.Columns["PURCHASE_PRICE"].HeaderText="进货价";
                dgv.Columns["PURCHASE_PRICE"].DisplayIndex=headerIndex;
                headerIndex++;
            }

            //销售价
            if(DTProc.isTableExistColumn(storeDT,"SALE_PRICE"))
            {
                // An absent SALE_PRICE is not reported either, so a store table without prices
                // still passes the check below.
                dgv.Columns["SALE_PRICE"].HeaderText="销售价";
                dgv.Columns["SALE_PRICE"].DisplayIndex=headerIndex;
                headerIndex++;
            }

            //药品剂型
            if(DTProc.isTableExistColumn(storeDT,"PROPERTY"))
            {
                dgv.Columns["PROPERTY"].HeaderText="剂型";
                dgv.Columns["PROPERTY"].DisplayIndex=headerIndex;
                headerIndex++;
            }
            else
            {
                errString=errString==""?"剂型[PROPERTY]":errString+"、剂型[PROPERTY]";
            }
            #endregion

            #region 错误信息处理
            // The exception is thrown only after every check has run, so its message names all
            // missing store fields at once.
            if(errString!="")
            {
                // Thrown after labelling, so the columns that were found keep their new headers
                // and positions even though the call fails.
                throw new Exception("库存数据采集有误，以下数据没有采集\r\n"+
                    errString+"！\r\n请检查库存采集接口设置。");
            }
            #endregion

            #region 隐藏DataGridView的CORP_ID列
            // Reached only when nothing is missing. Hides CORP_ID if the grid has it.
            foreach(DataGridViewColumn dgvc in dgv.Columns)
            {
                // SUB_STORE is not hidden here; only the sales method hides it.
                if(dgvc.Name=="CORP_ID")
                {
                    dgvc.Visible=false;
                }
            }
            #endregion
        }
        /// <summary>
        /// 设置器械进货表表头文本
        /// </summary>
        /// <param name="dgv">DataGridView对象</param>
        public static void SetInstrumentStockHeaderText(DataGridView dgv)
        {
            // No presence check is made on any column. Each name must exist in the grid; otherwise
            // the indexer yields null, the first missing column throws, and the columns set before
            // it keep their changes.
            dgv.Columns["PURCHASE_DATE"].HeaderText="进货日期";
            dgv.Columns["PURCHASE_DATE"].DisplayIndex=0;

            dgv.Columns["BUY_NO"].HeaderText="进货单据号";
            dgv.Columns["BUY_NO"].DisplayIndex=1;

            dgv.Columns["INSTRUMENT_CODE"].HeaderText="器械代码";
            dgv.Columns["INSTRUMENT_CODE"].DisplayIndex=2;

            dgv.Columns["INSTRUMENT_NAME"].HeaderText="器械名称";
            dgv.Columns["INSTRUMENT_NAME"].DisplayIndex=3;

            dgv.Columns["REGIST_NO"].HeaderText="注册证号";
            dgv.Columns["REGIST_NO"].DisplayIndex=4;

            dgv.Columns["BATCH_NO"].HeaderText="生产批号";
            dgv.Columns["BATCH_NO"].DisplayIndex=5;

            // DESTROY_NO has no counterpart in the drug layouts; it sits between the production
            // batch and the expiry date.
            dgv.Columns["DESTROY_NO"].HeaderText="灭菌批号";
            dgv.Columns["DESTROY_NO"].DisplayIndex=6;

            dgv.Columns["VALIDITY"].HeaderText="有效期至";
            dgv.Columns["VALIDITY"].DisplayIndex=7;

            dgv.Columns["PRODUCER"].HeaderText="生产厂家";
            dgv.Columns["PRODUCER"].DisplayIndex=8;

            dgv.Columns["SPEC"].HeaderText="器械规格";
            dgv.Columns["SPEC"].DisplayIndex=9;

            dgv.Columns["UNIT"].HeaderText="器械单位";
            dgv.Columns["UNIT"].DisplayIndex=10;

            // The positions are fixed literals from 0 to 13, so adding a column in the middle
            // means renumbering every later one.
            dgv.Columns["QTY"].HeaderText="进货数量";
            dgv.Columns["QTY"].DisplayIndex=11;

            dgv.Columns["PROVIDER_CODE"].HeaderText="供货单位代码";
            dgv.Columns["PROVIDER_CODE"].DisplayIndex=12;

            dgv.Columns["PROVIDER_NAME"].HeaderText="供货单位名称";
            // Unlike the drug methods, this method hides no CORP_ID column and builds no
            // missing-field message.
            dgv.Columns["PROVIDER_NAME"].DisplayIndex=13;
        }
        /// <summary>
        /// 设置器械销售表表头文本
        /// </summary>
        /// <param name="dgv">DataGridView对象</param>
        public static void SetInstrumentSalesHeaderText(DataGridView dgv)
        {
            // Same fixed-position scheme as the instrument stock method. A missing grid column
            // throws at its own lookup, after the earlier columns have already been changed.
            dgv.Columns["SALE_DATE"].HeaderText="销售日期";
            dgv.Columns["SALE_DATE"].DisplayIndex=0;

            dgv.Columns["SALE_NO"].HeaderText="销售单据号";
            dgv.Columns["SALE_NO"].DisplayIndex=1;

            dgv.Columns["INSTRUMENT_CODE"].HeaderText="器械代码";
            dgv.Columns["INSTRUMENT_CODE"].DisplayIndex=2;

            dgv.Columns["INSTRUMENT_NAME"].HeaderText="器械名称";
            dgv.Columns["INSTRUMENT_NAME"].DisplayIndex=3;

            dgv.Columns["REGIST_NO"].HeaderText="注册证号";
            dgv.Columns["REGIST_NO"].DisplayIndex=4;

            dgv.Columns["BATCH_NO"].HeaderText="生产批号";
            dgv.Columns["BATCH_NO"].DisplayIndex=5;

            dgv.Columns["DESTROY_NO"].HeaderText="灭菌批号";
            dgv.Columns["DESTROY_NO"].DisplayIndex=6;

            dgv.Columns["VALIDITY"].HeaderText="有效期至";
            dgv.Columns["VALIDITY"].DisplayIndex=7;

            dgv.Columns["PRODUCER"].HeaderText="生产厂家";
            dgv.Columns["PRODUCER"].DisplayIndex=8;

            dgv.Columns["SPEC"].HeaderText="器械规格";
            dgv.Columns["SPEC"].DisplayIndex=9;

            dgv.Columns["UNIT"].HeaderText="器械单位";
            dgv.Columns["UNIT"].DisplayIndex=10;

            // The header here is plain "数量", not the "销售数量" used for drug sales.
            dgv.Columns["QTY"].HeaderText="数量";
            dgv.Columns["QTY"].DisplayIndex=11;

            dgv.Columns["PURCHASER_CODE"].HeaderText="购货单位代码";
            dgv.Columns["PURCHASER_CODE"].DisplayIndex=12;

            dgv.Columns["PURCHASER_NAME"].HeaderText="购货单位名称";
            // PURCHASER_CODE is placed at 12 and PURCHASER_NAME at 13, the same code-then-name
            // order as the instrument stock providers.
            dgv.Columns["PURCHASER_NAME"].DisplayIndex=13;
        }
        /// <summary>
        /// 设置器械库存表表头文本
        /// </summary>
        /// <param name="dgv">DataGridView对象</param>
        public static void SetInstrumentStoreHeaderText(DataGridView dgv)
        {
            // The store layout starts with the instrument code at 0, with no date or document
            // number before it.
            dgv.Columns["INSTRUMENT_CODE"].HeaderText="器械代码";
            dgv.Columns["INSTRUMENT_CODE"].DisplayIndex=0;

            dgv.Columns["INSTRUMENT_NAME"].HeaderText="器械名称";
            dgv.Columns["INSTRUMENT_NAME"].DisplayIndex=1;

            dgv.Columns["REGIST_NO"].HeaderText="注册证号";
            dgv.Columns["REGIST_NO"].DisplayIndex=2;

            dgv.Columns["BATCH_NO"].HeaderText="生产批号";
            dgv.Columns["BATCH_NO"].DisplayIndex=3;

            dgv.Columns["DESTROY_NO"].HeaderText="灭菌批号";
            dgv.Columns["DESTROY_NO"].DisplayIndex=4;

            dgv.Columns["PRODUCER"].HeaderText="生产厂家";
            dgv.Columns["PRODUCER"].DisplayIndex=5;

            dgv.Columns["SPEC"].HeaderText="器械规格";
            dgv.Columns["SPEC"].DisplayIndex=6;

            dgv.Columns["UNIT"].HeaderText="器械单位";
            dgv.Columns["UNIT"].DisplayIndex=7;

            dgv.Columns["QTY"].HeaderText="数量";
            dgv.Columns["QTY"].DisplayIndex=8;

            // VALIDITY is placed last, at 9, whereas the instrument stock and sales layouts put it
            // at 7, right after DESTROY_NO.
            dgv.Columns["VALIDITY"].HeaderText="有效期至";
            dgv.Columns["VALIDITY"].DisplayIndex=9;
        }
        /// <summary>
        /// 程序待停顿方法
        /// </summary>
        public void Pause()
        {
            // Application.DoEvents processes the messages queued for the calling thread, so the
            // window can repaint and respond during long work. Event handlers, including ones that
            // call this object again, can run before this returns.
            Application.DoEvents();
        }
    }
}
