/*
 * Fetches pharmacy sales, purchase (stock) and inventory (store) data, for drugs and for medical
 * instruments, and prepares it to be saved, compressed or shown in a grid. Each fetch method
 * creates a view manager and gets a DataSet from it. It records the row count of the first table
 * and the raw set in this instance's properties, then returns the set after passing it through
 * DataSetHandler.getDataSetSavable. The Ziped methods chain such a fetch with
 * DataSetZip.GetZipData. The static header methods label and order DataGridView columns, and the
 * label methods for drug data throw when required columns are absent.
 */
using System;
using System.Data;
using EvreVex.BaseVFL;
using EvreVex.PhamCollect.APP;
using System.Windows.Forms;

namespace EvreVex.PhamCollect.Bill
{
    public class Collector
    {
        /// <summary>
        /// Row count of the first table from the most recent sales fetch. Drug, sub-store and
        /// instrument sales fetches all overwrite this one field, so it reflects only the last
        /// call.
        /// </summary>
        private int _saleDataRow;
        /// <summary>
        /// Row count from the last purchase fetch. GetStockData, GetSubStockData and
        /// GetInstrumentStockData all write it, so the last call wins.
        /// </summary>
        private int _stockDataRow;
        /// <summary>
        /// Row count from the last inventory fetch. GetStoreData, GetSubStoreData and
        /// GetInstrumentStoreData all write it.
        /// </summary>
        private int _storeDataRow;
        /// <summary>
        /// Raw sales set exactly as the view manager returned it, before getDataSetSavable. Callers
        /// reading SaleDS get this set, not the one the fetch method returned.
        /// </summary>
        private DataSet _saleDS;
        /// <summary>
        /// Raw purchase set from the last stock fetch, kept alongside the processed set that the
        /// fetch returns.
        /// </summary>
        private DataSet _stockDS;
        /// <summary>
        /// Raw inventory set from the last store fetch. It is kept unprocessed, like the sales and
        /// purchase sets.
        /// </summary>
        private DataSet _storeDS;

        #region 属性行数
        /// <summary>
        /// 获得本次采集的销售数据
        /// </summary>
        public int SaleDataRow
        {
            get { return _saleDataRow; }
            set { _saleDataRow = value; }
        }
        /// <summary>
        /// 获得本次采集的进货数据
        /// </summary>
        public int StockDataRow
        {
            get { return _stockDataRow; }
            set { _stockDataRow = value; }
        }
        /// <summary>
        /// 获得本次采集的库存数据
        /// </summary>
        public int StoreDataRow
        {
            get { return _storeDataRow; }
            set { _storeDataRow = value; }
        }
        /// <summary>
        /// Public setter, so a caller can replace the stored raw set. The next sales fetch
        /// overwrites it again.
        /// </summary>
        public DataSet SaleDS
        {
            get { return _saleDS; }
            set { _saleDS = value; }
        }
        public DataSet StockDS
        {
            get { return _stockDS; }
            set { _stockDS = value; }
        }
        public DataSet StoreDS
        {
            get { return _storeDS; }
            set { _storeDS = value; }
        }
        #endregion

        #region 采集器功能
        //获取采集的销售数据
        public DataSet GetSaleData(string beginDate, string endDate)
        {
            // Date-only overload. The view manager gets just the two date strings, in whatever
            // format it expects, and builds its own query.
            SaleViewManager saleVM = new SaleViewManager();
            DataSet saleDS = saleVM.GetListBySaleDate(beginDate, endDate);
            // Tables[0] is read without a check. A null result throws NullReferenceException, and
            // a set with no tables throws IndexOutOfRangeException, so the counter and SaleDS keep
            // their old values in either case.
            SaleDataRow = saleDS.Tables[0].Rows.Count;
            SaleDS = saleDS;
            // The caller gets the getDataSetSavable result, while SaleDS holds the unprocessed
            // set. Code that needs the exact returned rows should use the return value.
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        public DataSet GetSaleData(string interSQL, string beginDate, string endDate)
        {
            // Same steps as the date-only overload, except that interSQL is handed to the view
            // manager along with the dates.
            SaleViewManager saleVM = new SaleViewManager();
            DataSet saleDS = saleVM.GetListBySaleDate(interSQL, beginDate, endDate);
            // This overload runs the caller's interface SQL and stores the raw set in SaleDS.
            SaleDataRow = saleDS.Tables[0].Rows.Count;
            SaleDS = saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        /// <summary>
        /// Compresses a set the caller already holds. A null set gives null, and no fetch runs, so
        /// the counters and stored sets are untouched.
        /// </summary>
        public byte[] GetSaleDataZiped(DataSet DS)
        {
            if (DS != null)
            {
                return DataSetZip.GetZipData(DS);
            }
            return null;
        }
        /// <summary>
        /// 获取采集的进货数据
        /// </summary>
        /// <param name="beginDate">采集的起始日期</param>
        /// <param name="endDate">采集的结束日期</param>
        /// <returns>返回采集的进货数据</returns>
        public DataSet GetStockData(string beginDate, string endDate)
        {
            // Purchase counterpart of GetSaleData. It fetches by date range, records the count and
            // raw set in the Stock properties, and returns the processed set.
            StockViewManager stockVM = new StockViewManager();
            DataSet stockDS = stockVM.GetListByStockDate(beginDate, endDate);
            // As in the sales fetch, a null or table-less result throws here, before StockDS is
            // replaced.
            StockDataRow = stockDS.Tables[0].Rows.Count;
            StockDS = stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        public DataSet GetStockData(string interfaceSQL, string beginDate, string endDate)
        {
            // Overload in which the caller supplies the collection SQL. The view manager runs it
            // with the two date strings.
            StockViewManager stockVM = new StockViewManager();
            DataSet stockDS = stockVM.GetListByStockDate(interfaceSQL, beginDate, endDate);
            StockDataRow = stockDS.Tables[0].Rows.Count;
            StockDS = stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }

        /// <summary>
        /// Converts both DateTime values to strings with CurrencyMethod.ConvertString, then reuses
        /// the string fetch. Calling it therefore also updates StockDataRow and StockDS as a side
        /// effect.
        /// </summary>
        public byte[] GetStockDataZiped(DateTime beginDate, DateTime endDate)
        {
            DataSet stockDS = GetStockData(CurrencyMethod.ConvertString(beginDate), CurrencyMethod.ConvertString(endDate));
            // This null check applies to the getDataSetSavable result. A null from the view
            // manager would already have thrown at Rows.Count inside GetStockData.
            if (stockDS != null)
            {
                return DataSetZip.GetZipData(stockDS);
            }
            return null;
        }

        /// <summary>
        /// 获得压缩后的进货数据
        /// </summary>
        /// <param name="interfaceSQL">采集数据的SQL语句</param>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns></returns>
        public byte[] GetStockDataZiped(string interfaceSQL, DateTime beginDate, DateTime endDate)
        {
            // Same chain as the date-only zip, but with caller SQL. The fetch runs first, then the
            // compression, and the result is null when the processed set is null.
            DataSet stockDS = GetStockData(interfaceSQL, CurrencyMethod.ConvertString(beginDate), CurrencyMethod.ConvertString(endDate));
            if (stockDS != null)
            {
                return DataSetZip.GetZipData(stockDS);
            }
            return null;
        }
        /// <summary>
        /// Compresses a caller-supplied purchase set with no fetch and no change to the counters.
        /// Its body matches GetSaleDataZiped(DataSet).
        /// </summary>
        public byte[] GetStockDataZiped(DataSet DS)
        {
            if (DS != null)
            {
                return DataSetZip.GetZipData(DS);
            }
            return null;
        }

        /// <summary>
        /// 获得采集的库存数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetStoreData()
        {
            // Inventory takes no date range: the whole current store view is fetched.
            StoreViewManager storeVM = new StoreViewManager();
            DataSet storeDS = storeVM.GetListByStore();   //从视图中获取库存数据
            // Same unchecked Tables[0] read as the other fetches; StoreDS is only replaced once
            // the count succeeds.
            StoreDataRow = storeDS.Tables[0].Rows.Count;
            StoreDS = storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        public DataSet GetStoreData(string interfaceSQL)
        {
            // Overload that passes the caller's interface SQL to the view manager in place of its
            // own query.
            StoreViewManager storeVM = new StoreViewManager();
            DataSet storeDS = storeVM.GetListByStore(interfaceSQL);   //从视图中获取库存数据
            StoreDataRow = storeDS.Tables[0].Rows.Count;
            StoreDS = storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        public byte[] GetStoreDataZiped()
        {
            // Fetches the full inventory, which also updates StoreDataRow and StoreDS, and
            // compresses the processed set. It returns null only when that set is null.
            DataSet storeDS = GetStoreData();
            if (storeDS != null)
            {
                return DataSetZip.GetZipData(storeDS);
            }
            return null;
        }
        public byte[] GetStoreDataZiped(string interfaceSQL)
        {
            // SQL-driven variant of the inventory zip. It fetches with interfaceSQL and then
            // compresses.
            DataSet storeDS = GetStoreData(interfaceSQL);
            if (storeDS != null)
            {
                return DataSetZip.GetZipData(storeDS);
            }
            return null;
        }
        /// <summary>
        /// Compresses an already-held inventory set. Null in gives null out, with no fetch.
        /// </summary>
        public byte[] GetStoreDataZiped(DataSet DS)
        {
            if (DS != null)
            {
                return DataSetZip.GetZipData(DS);
            }
            return null;
        }

        public DataSet GetSubStockData(string beginDate, string endDate, string subStore)
        {
            // Purchase fetch narrowed by subStore as well as the dates. It writes the same
            // StockDataRow and StockDS as the full fetch, so a later full fetch replaces its
            // figures.
            StockViewManager stockVM = new StockViewManager();
            DataSet stockDS = stockVM.GetSubListByStockDate(beginDate, endDate, subStore);
            StockDataRow = stockDS.Tables[0].Rows.Count;
            StockDS = stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }
        public DataSet GetSubSaleData(string beginDate, string endDate, string subStore)
        {
            // Sales fetch for one sub-store. The count and raw set go to the shared sales
            // properties, not to separate sub-store fields.
            SaleViewManager saleVM = new SaleViewManager();
            DataSet saleDS = saleVM.GetSubListBySaleDate(beginDate, endDate, subStore);
            SaleDataRow = saleDS.Tables[0].Rows.Count;
            SaleDS = saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }
        public DataSet GetSubStoreData( string subStore)
        {
            // Inventory fetch for one sub-store, with no date range, matching GetStoreData. It
            // overwrites StoreDataRow and StoreDS.
            StoreViewManager storeVM = new StoreViewManager();
            DataSet storeDS = storeVM.GetSubListByStore(subStore);
            StoreDataRow = storeDS.Tables[0].Rows.Count;
            StoreDS = storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        #endregion

        #region 医疗器械

        /// <summary>
        /// 采集器械销售数据并压缩
        /// </summary>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>压缩后的字节数组</returns>
        public byte[] GetInstrumentSaleDataZiped(DateTime beginDate, DateTime endDate)
        {
            // Instrument sales zip. It converts the dates, runs GetInstrumentSaleData (which
            // updates SaleDataRow and SaleDS, the same fields drug sales use) and compresses the
            // result.
            DataSet saleDS = GetInstrumentSaleData(CurrencyMethod.ConvertString(beginDate), CurrencyMethod.ConvertString(endDate));
            if (saleDS != null)
            {
                return DataSetZip.GetZipData(saleDS);
            }
            return null;
        }

        /// <summary>
        /// 获得器械销售压缩数据
        /// </summary>
        /// <param name="interfaceSQL">采集数据的SQL语句</param>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>压缩后的字节数组</returns>
        public byte[] GetInstrumentSaleDataZiped(string interfaceSQL, DateTime beginDate, DateTime endDate)
        {
            // Caller SQL plus converted dates go through GetInstrumentSaleData, and a non-null
            // processed set is compressed.
            DataSet saleDS = GetInstrumentSaleData(interfaceSQL, CurrencyMethod.ConvertString(beginDate), CurrencyMethod.ConvertString(endDate));
            if (saleDS != null)
            {
                return DataSetZip.GetZipData(saleDS);
            }
            return null;
        }

        //获取采集的销售数据
        public DataSet GetInstrumentSaleData(string beginDate, string endDate)
        {
            // Same pattern as GetSaleData but with the instrument sales view manager. Its row
            // count lands in SaleDataRow, so instrument and drug counts cannot both be held at
            // once.
            InstrumentSaleViewManager saleVM = new InstrumentSaleViewManager();
            DataSet saleDS = saleVM.GetListBySaleDate(beginDate, endDate);
            SaleDataRow = saleDS.Tables[0].Rows.Count;
            SaleDS = saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }

        /// <summary>
        /// 获得采集器械的销售数据
        /// </summary>
        /// <param name="interfaceSQL">采集数据的SQL语句</param>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>采集器械的销售数据</returns>
        public DataSet GetInstrumentSaleData(string interfaceSQL, string beginDate, string endDate)
        {
            // Instrument sales fetch driven by caller SQL. The count and raw set replace whatever
            // a previous drug or instrument sales fetch stored.
            InstrumentSaleViewManager saleVM = new InstrumentSaleViewManager();
            DataSet saleDS = saleVM.GetListBySaleDate(interfaceSQL, beginDate, endDate);
            SaleDataRow = saleDS.Tables[0].Rows.Count;
            SaleDS = saleDS;
            return DataSetHandler.getDataSetSavable(saleDS);
        }

        /// <summary>
        /// 采集器械进货数据
        /// </summary>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>采集的数据</returns>
        public DataSet GetInstrumentStockData(string beginDate, string endDate)
        {
            // Instrument purchase fetch by date range. It shares StockDataRow and StockDS with
            // drug purchase fetches.
            InstrumentStockViewManager stockVM = new InstrumentStockViewManager();
            DataSet stockDS = stockVM.GetListByStockDate(beginDate, endDate);
            StockDataRow = stockDS.Tables[0].Rows.Count;
            StockDS = stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }

        /// <summary>
        /// 采集器械进货数据
        /// </summary>
        /// <param name="interfaceSQL">采集数据的SQL语句</param>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>采集的数据</returns>
        public DataSet GetInstrumentStockData(string interfaceSQL, string beginDate, string endDate)
        {
            // Instrument purchase fetch with caller SQL; the recorded count is
            // Tables[0].Rows.Count of the raw result.
            InstrumentStockViewManager stockVM = new InstrumentStockViewManager();
            DataSet stockDS = stockVM.GetListByStockDate(interfaceSQL, beginDate, endDate);
            StockDataRow = stockDS.Tables[0].Rows.Count;
            StockDS = stockDS;
            return DataSetHandler.getDataSetSavable(stockDS);
        }

        /// <summary>
        /// 采集器械压缩的进货数据
        /// </summary>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>压缩后的字节数组</returns>
        public byte[] GetInstrumentStockDataZiped(DateTime beginDate, DateTime endDate)
        {
            // Date-range instrument purchase zip: ConvertString on both dates, then fetch, then
            // compress the processed set.
            DataSet stockDS = GetInstrumentStockData(CurrencyMethod.ConvertString(beginDate), CurrencyMethod.ConvertString(endDate));
            if (stockDS != null)
            {
                return DataSetZip.GetZipData(stockDS);
            }
            return null;
        }

        /// <summary>
        /// 采集器械的进货数据压缩
        /// </summary>
        /// <param name="interfaceSQL">采集数据的SQL语句</param>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>压缩后的字节数组</returns>
        public byte[] GetInstrumentStockDataZiped(string interfaceSQL, DateTime beginDate, DateTime endDate)
        {
            // SQL-driven instrument purchase zip. Null is returned only when the processed set is
            // null.
            DataSet stockDS = GetInstrumentStockData(interfaceSQL, CurrencyMethod.ConvertString(beginDate), CurrencyMethod.ConvertString(endDate));
            if (stockDS != null)
            {
                return DataSetZip.GetZipData(stockDS);
            }
            return null;
        }

        /// <summary>
        /// 获得采集的器械库存数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetInstrumentStoreData()
        {
            // Instrument inventory fetch over the whole view, with no date range. It writes the
            // shared Store properties.
            InstrumentStoreViewManager storeVM = new InstrumentStoreViewManager();
            DataSet storeDS = storeVM.GetListByStore();   //从视图中获取库存数据
            StoreDataRow = storeDS.Tables[0].Rows.Count;
            StoreDS = storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// Instrument inventory fetch using the caller's SQL.
        /// </summary>
        public DataSet GetInstrumentStoreData(string interfaceSQL)
        {
            InstrumentStoreViewManager storeVM = new InstrumentStoreViewManager();
            DataSet storeDS = storeVM.GetListByStore(interfaceSQL);   //从视图中获取库存数据
            StoreDataRow = storeDS.Tables[0].Rows.Count;
            StoreDS = storeDS;
            return DataSetHandler.getDataSetSavable(storeDS);
        }
        /// <summary>
        /// Fetches instrument inventory and compresses it. As with the other zips, the fetch
        /// updates the Store properties first.
        /// </summary>
        public byte[] GetInstrumentStoreDataZiped()
        {
            // GetInstrumentStoreData must run before compression, because the zipped bytes come
            // from its processed set.
            DataSet storeDS = GetInstrumentStoreData();
            if (storeDS != null)
            {
                return DataSetZip.GetZipData(storeDS);
            }
            return null;
        }
        /// <summary>
        /// SQL-driven instrument inventory zip.
        /// </summary>
        public byte[] GetInstrumentStoreDataZiped(string interfaceSQL)
        {
            DataSet storeDS = GetInstrumentStoreData(interfaceSQL);
            if (storeDS != null)
            {
                return DataSetZip.GetZipData(storeDS);
            }
            return null;
        }

        #endregion

        #region 对采集的列名称进行显示
        /// <summary>
        /// Labels a drug sales grid. Each expected column is checked in saleDT; if present, its
        /// grid column gets a Chinese header and the next DisplayIndex from col. If absent, a label
        /// is appended to inexistColumn, joined with "、". The grid must already contain a column
        /// for every name found in saleDT, because dgv.Columns[name] gives null for an unknown
        /// name, and setting HeaderText on it throws.
        /// </summary>
        public static void SetSalesHeaderText(DataTable saleDT, DataGridView dgv)
        {
            // col counts only the columns that were found, so a missing column shifts later ones
            // left. If SALE_DATE is absent, SALE_NO gets index 0 instead of 1.
            int col = 0;
            // Accumulates the labels of missing required columns. For example, if SALE_NO and
            // PASS_NO are missing it ends as "销售单据号[SALE_NO]、批准文号[PASS_NO]".
            string inexistColumn = "";
            if (DTProc.isTableExistColumn(saleDT, "SALE_DATE"))
            {
                dgv.Columns["SALE_DATE"].HeaderText = "销售日期";
                dgv.Columns["SALE_DATE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "销售日期[SALE_DATE]" : inexistColumn + "、销售日期[SALE_DATE]";
            if (DTProc.isTableExistColumn(saleDT, "SALE_NO"))
            {
                dgv.Columns["SALE_NO"].HeaderText = "销售单据号";
                dgv.Columns["SALE_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "销售单据号[SALE_NO]" : inexistColumn + "、销售单据号[SALE_NO]";
            if (DTProc.isTableExistColumn(saleDT, "PHAM_CODE"))
            {
                dgv.Columns["PHAM_CODE"].HeaderText = "药品编码";
                dgv.Columns["PHAM_CODE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品编码[PHAM_CODE]" : inexistColumn + "、药品编码[PHAM_CODE]";
            if (DTProc.isTableExistColumn(saleDT, "PHAM_NAME"))
            {
                dgv.Columns["PHAM_NAME"].HeaderText = "药品名称";
                dgv.Columns["PHAM_NAME"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品名称[PHAM_NAME]" : inexistColumn + "、药品名称[PHAM_NAME]";
            if (DTProc.isTableExistColumn(saleDT, "PASS_NO"))
            {
                dgv.Columns["PASS_NO"].HeaderText = "批准文号";
                dgv.Columns["PASS_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "批准文号[PASS_NO]" : inexistColumn + "、批准文号[PASS_NO]";
            if (DTProc.isTableExistColumn(saleDT, "BATCH_NO"))
            {
                dgv.Columns["BATCH_NO"].HeaderText = "批号";
                dgv.Columns["BATCH_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "批号[BATCH_NO]" : inexistColumn + "、批号[BATCH_NO]";
            if (DTProc.isTableExistColumn(saleDT, "VALIDITY"))
            {
                dgv.Columns["VALIDITY"].HeaderText = "有效期至";
                dgv.Columns["VALIDITY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "效期[VALIDITY]" : inexistColumn + "、效期[VALIDITY]";
            if (DTProc.isTableExistColumn(saleDT, "PRODUCER"))
            {
                dgv.Columns["PRODUCER"].HeaderText = "生产厂";
                dgv.Columns["PRODUCER"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "生产厂[PRODUCER]" : inexistColumn + "、生产厂[PRODUCER]";
            if (DTProc.isTableExistColumn(saleDT, "SPEC"))
            {
                dgv.Columns["SPEC"].HeaderText = "药品规格";
                dgv.Columns["SPEC"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品规格[SPEC]" : inexistColumn + "、药品规格[SPEC]";
            if (DTProc.isTableExistColumn(saleDT, "UNIT"))
            {
                dgv.Columns["UNIT"].HeaderText = "计量单位";
                dgv.Columns["UNIT"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "计量单位[UNIT]" : inexistColumn + "、计量单位[UNIT]";
            if (DTProc.isTableExistColumn(saleDT, "QTY"))
            {
                dgv.Columns["QTY"].HeaderText = "销售数量";
                dgv.Columns["QTY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "销售数量[QTY]" : inexistColumn + "、销售数量[QTY]";
            // SALE_PRICE is optional: there is no else branch, so its absence is not reported, and
            // later columns just take one lower index.
            if (DTProc.isTableExistColumn(saleDT, "SALE_PRICE"))
            {
                dgv.Columns["SALE_PRICE"].HeaderText = "销售价";
                dgv.Columns["SALE_PRICE"].DisplayIndex = col++;
            }
            // With all columns present, PURCHASER_NAME gets index 12 and PROPERTY 14. Without
            // SALE_PRICE they get 11 and 13.
            if (DTProc.isTableExistColumn(saleDT, "PURCHASER_NAME"))
            {
                dgv.Columns["PURCHASER_NAME"].HeaderText = "购货单位";
                dgv.Columns["PURCHASER_NAME"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "购货单位[PURCHASER_NAME]" : inexistColumn + "、购货单位[PURCHASER_NAME]";
            if (DTProc.isTableExistColumn(saleDT, "PURCHASER_CODE"))
            {
                dgv.Columns["PURCHASER_CODE"].HeaderText = "购货单位代码";
                dgv.Columns["PURCHASER_CODE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "购货单位代码[PURCHASER_CODE]" : inexistColumn + "、购货单位代码[PURCHASER_CODE]";
            if (DTProc.isTableExistColumn(saleDT, "PROPERTY"))
            {
                dgv.Columns["PROPERTY"].HeaderText = "剂型";
                dgv.Columns["PROPERTY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "剂型[PROPERTY]" : inexistColumn + "、剂型[PROPERTY]";
            // ID_NUMBER and SUPERVISION are optional, and both use col without incrementing it.
            // They are given the same index, which is the next free one (15 when everything above
            // is present).
            if (DTProc.isTableExistColumn(saleDT, "ID_NUMBER"))
            {
                dgv.Columns["ID_NUMBER"].HeaderText = "身份证号";
                dgv.Columns["ID_NUMBER"].DisplayIndex = col;
            }
            if (DTProc.isTableExistColumn(saleDT, "SUPERVISION"))
            {
                dgv.Columns["SUPERVISION"].HeaderText = "分类";
                dgv.Columns["SUPERVISION"].DisplayIndex = col;
                // SUPERVISION is labeled and positioned but then hidden, so it stays in the data
                // without showing in the grid.
                dgv.Columns["SUPERVISION"].Visible = false;
            }

            // The throw comes after all headers are set. The grid is left relabeled, but the
            // CORP_ID and SUB_STORE hiding below is skipped when required columns are missing.
            if (!string.IsNullOrEmpty(inexistColumn))
            {
                throw new Exception("销售数据采集有误，以下数据没有采集\r\n" + inexistColumn + "！\r\n请检查销售采集接口设置。");
            }
            // Hides CORP_ID and SUB_STORE by grid column name, whether or not saleDT has them. A
            // grid without either column is unaffected.
            foreach (DataGridViewColumn col1 in dgv.Columns)
            {
                if (col1.Name == "CORP_ID")
                {
                    col1.Visible = false;
                }
                if (col1.Name == "SUB_STORE")
                {
                    col1.Visible = false;
                }
            }
        }

        /// <summary>
        /// Purchase-grid counterpart of SetSalesHeaderText, with the same present-or-report logic,
        /// "、" joining and sequential col numbering. The grid must hold a column for each name in
        /// stockDt.
        /// </summary>
        public static void SetStockHeaderText(DataTable stockDt, DataGridView dgv)
        {
            int col = 0;
            string inexistColumn = "";
            if (DTProc.isTableExistColumn(stockDt, "PURCHASE_DATE"))
            {
                dgv.Columns["PURCHASE_DATE"].HeaderText = "进货日期";
                dgv.Columns["PURCHASE_DATE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "进货日期[PURCHASE_DATE]" : inexistColumn + "、进货日期[PURCHASE_DATE]";
            if (DTProc.isTableExistColumn(stockDt, "BUY_NO"))
            {
                dgv.Columns["BUY_NO"].HeaderText = "进货单据号";
                dgv.Columns["BUY_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "进货单据号[BUY_NO]" : inexistColumn + "、进货单据号[BUY_NO]";
            if (DTProc.isTableExistColumn(stockDt, "PHAM_CODE"))
            {
                dgv.Columns["PHAM_CODE"].HeaderText = "药品编码";
                dgv.Columns["PHAM_CODE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品编码[PHAM_CODE]" : inexistColumn + "、药品编码[PHAM_CODE]";
            if (DTProc.isTableExistColumn(stockDt, "PHAM_NAME"))
            {
                dgv.Columns["PHAM_NAME"].HeaderText = "药品名称";
                dgv.Columns["PHAM_NAME"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品名称[PHAM_NAME]" : inexistColumn + "、药品名称[PHAM_NAME]";
            if (DTProc.isTableExistColumn(stockDt, "PASS_NO"))
            {
                dgv.Columns["PASS_NO"].HeaderText = "批准文号";
                dgv.Columns["PASS_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "批准文号[PASS_NO]" : inexistColumn + "、批准文号[PASS_NO]";
            if (DTProc.isTableExistColumn(stockDt, "BATCH_NO"))
            {
                dgv.Columns["BATCH_NO"].HeaderText = "批号";
                dgv.Columns["BATCH_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "批号[BATCH_NO]" : inexistColumn + "、批号[BATCH_NO]";
            if (DTProc.isTableExistColumn(stockDt, "VALIDITY"))
            {
                dgv.Columns["VALIDITY"].HeaderText = "有效期至";
                dgv.Columns["VALIDITY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "有效期[VALIDITY]" : inexistColumn + "、有效期[VALIDITY]";
            if (DTProc.isTableExistColumn(stockDt, "PRODUCER"))
            {
                dgv.Columns["PRODUCER"].HeaderText = "生产厂家";
                dgv.Columns["PRODUCER"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "生产厂[PRODUCER]" : inexistColumn + "、生产厂[PRODUCER]";
            if (DTProc.isTableExistColumn(stockDt, "SPEC"))
            {
                dgv.Columns["SPEC"].HeaderText = "药品规格";
                dgv.Columns["SPEC"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "规格[SPEC]" : inexistColumn + "、规格[SPEC]";
            if (DTProc.isTableExistColumn(stockDt, "UNIT"))
            {
                dgv.Columns["UNIT"].HeaderText = "计量单位";
                dgv.Columns["UNIT"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "计量单位[UNIT]" : inexistColumn + "、计量单位[UNIT]";
            if (DTProc.isTableExistColumn(stockDt, "QTY"))
            {
                dgv.Columns["QTY"].HeaderText = "进货数量";
                dgv.Columns["QTY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "进货数量[QTY]" : inexistColumn + "、进货数量[QTY]";
            // PURCHASE_PRICE is the only optional purchase column. When absent, PROVIDER_CODE
            // takes index 11 instead of 12.
            if (DTProc.isTableExistColumn(stockDt, "PURCHASE_PRICE"))
            {
                dgv.Columns["PURCHASE_PRICE"].HeaderText = "进货价";
                dgv.Columns["PURCHASE_PRICE"].DisplayIndex = col++;
            }
            if (DTProc.isTableExistColumn(stockDt, "PROVIDER_CODE"))
            {
                dgv.Columns["PROVIDER_CODE"].HeaderText = "供货单位代码";
                dgv.Columns["PROVIDER_CODE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "供货单位代码[PROVIDER_CODE]" : inexistColumn + "、供货单位代码[PROVIDER_CODE]";
            if (DTProc.isTableExistColumn(stockDt, "PROVIDER_NAME"))
            {
                dgv.Columns["PROVIDER_NAME"].HeaderText = "供货单位";
                dgv.Columns["PROVIDER_NAME"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "供货单位名称[PROVIDER_NAME]" : inexistColumn + "、供货单位名称[PROVIDER_NAME]";
            if (DTProc.isTableExistColumn(stockDt, "PROPERTY"))
            {
                dgv.Columns["PROPERTY"].HeaderText = "剂型";
                dgv.Columns["PROPERTY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "剂型[PROPERTY]" : inexistColumn + "、剂型[PROPERTY]";

            // Throws listing every missing required purchase column, after the headers of the
            // present ones have already been applied.
            if (!string.IsNullOrEmpty(inexistColumn))
            {
                throw new Exception("进货数据采集有误，以下数据没有采集\r\n" + inexistColumn + "！\r\n请检查进货采集接口设置。");
            }
            // Only CORP_ID is hidden here; unlike the sales grid, no SUB_STORE column is hidden.
            foreach (DataGridViewColumn col1 in dgv.Columns)
            {
                if (col1.Name == "CORP_ID")
                {
                    col1.Visible = false;
                }
            }
        }

        /// <summary>
        /// Inventory-grid labeling with the same check-label-or-report pattern. There is no date or
        /// document-number column, so PHAM_CODE starts at index 0.
        /// </summary>
        public static void SetStoreHeaderText(DataTable storeDT, DataGridView dgv)
        {
            int col = 0;
            string inexistColumn = "";
            if (DTProc.isTableExistColumn(storeDT, "PHAM_CODE"))
            {
                dgv.Columns["PHAM_CODE"].HeaderText = "药品编码";
                dgv.Columns["PHAM_CODE"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品编码[PHAM_CODE]" : inexistColumn + "、药品编码[PHAM_CODE]";
            if (DTProc.isTableExistColumn(storeDT, "PHAM_NAME"))
            {
                dgv.Columns["PHAM_NAME"].HeaderText = "药品名称";
                dgv.Columns["PHAM_NAME"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品名称[PHAM_NAME]" : inexistColumn + "、药品名称[PHAM_NAME]";
            if (DTProc.isTableExistColumn(storeDT, "PASS_NO"))
            {
                dgv.Columns["PASS_NO"].HeaderText = "批准文号";
                dgv.Columns["PASS_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "批准文号[PASS_NO]" : inexistColumn + "、批准文号[PASS_NO]";
            if (DTProc.isTableExistColumn(storeDT, "BATCH_NO"))
            {
                dgv.Columns["BATCH_NO"].HeaderText = "批号";
                dgv.Columns["BATCH_NO"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "批号[BATCH_NO]" : inexistColumn + "、批号[BATCH_NO]";
            if (DTProc.isTableExistColumn(storeDT, "VALIDITY"))
            {
                dgv.Columns["VALIDITY"].HeaderText = "有效期至";
                dgv.Columns["VALIDITY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "有效期[VALIDITY]" : inexistColumn + "、有效期[VALIDITY]";
            if (DTProc.isTableExistColumn(storeDT, "PRODUCER"))
            {
                dgv.Columns["PRODUCER"].HeaderText = "生产厂家";
                dgv.Columns["PRODUCER"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "生产厂家[PRODUCER]" : inexistColumn + "、生产厂家[PRODUCER]";
            if (DTProc.isTableExistColumn(storeDT, "SPEC"))
            {
                dgv.Columns["SPEC"].HeaderText = "药品规格";
                dgv.Columns["SPEC"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "药品规格[SPEC]" : inexistColumn + "、药品规格[SPEC]";
            if (DTProc.isTableExistColumn(storeDT, "UNIT"))
            {
                dgv.Columns["UNIT"].HeaderText = "计量单位";
                dgv.Columns["UNIT"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "计量单位[UNIT]" : inexistColumn + "、计量单位[UNIT]" ;
            if (DTProc.isTableExistColumn(storeDT, "QTY"))
            {
                dgv.Columns["QTY"].HeaderText = "库存数量";
                dgv.Columns["QTY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "库存数量[QTY]" : inexistColumn + "、库存数量[QTY]";
            // PURCHASE_PRICE and SALE_PRICE are both optional. With all columns present PROPERTY
            // gets index 11; with neither price it gets 9.
            if (DTProc.isTableExistColumn(storeDT, "PURCHASE_PRICE"))
            {
                dgv.Columns["PURCHASE_PRICE"].HeaderText = "进货价";
                dgv.Columns["PURCHASE_PRICE"].DisplayIndex = col++;
            }
            if (DTProc.isTableExistColumn(storeDT, "SALE_PRICE"))
            {
                dgv.Columns["SALE_PRICE"].HeaderText = "销售价";
                dgv.Columns["SALE_PRICE"].DisplayIndex = col++;
            }
            if (DTProc.isTableExistColumn(storeDT, "PROPERTY"))
            {
                dgv.Columns["PROPERTY"].HeaderText = "剂型";
                dgv.Columns["PROPERTY"].DisplayIndex = col++;
            }
            else inexistColumn = inexistColumn == "" ? "剂型[PROPERTY]" : inexistColumn + "、剂型[PROPERTY]" ;

            // Any missing required inventory column aborts with the joined list, before CORP_ID is
            // hidden.
            if (!string.IsNullOrEmpty(inexistColumn))
            {
                throw new Exception("库存数据采集有误，以下数据没有采集\r\n" + inexistColumn + "！\r\n请检查库存采集接口设置。");
            }
            // Hides CORP_ID if the grid has it; grids without it are left as they are.
            foreach (DataGridViewColumn col1 in dgv.Columns)
            {
                if (col1.Name == "CORP_ID")
                {
                    col1.Visible = false;
                }
            }
        }

        #region 医疗器械
        /// <summary>
        /// 采集医疗器械进货数据
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        public static void SetInstrumentStockHeaderText(DataGridView dgv)
        {
            // Instrument purchase labels use fixed indices 0 to 13 with no existence check and no
            // missing-column report. Every named column must exist in the grid, or the indexer
            // yields null and the assignment throws. CORP_ID is not hidden here.
            dgv.Columns["PURCHASE_DATE"].HeaderText = "进货日期";
            dgv.Columns["PURCHASE_DATE"].DisplayIndex = 0;
            dgv.Columns["BUY_NO"].HeaderText = "进货单据号";
            dgv.Columns["BUY_NO"].DisplayIndex = 1;
            dgv.Columns["INSTRUMENT_CODE"].HeaderText = "器械代码";
            dgv.Columns["INSTRUMENT_CODE"].DisplayIndex = 2;
            dgv.Columns["INSTRUMENT_NAME"].HeaderText = "器械名称";
            dgv.Columns["INSTRUMENT_NAME"].DisplayIndex = 3;
            dgv.Columns["REGIST_NO"].HeaderText = "注册证号";
            dgv.Columns["REGIST_NO"].DisplayIndex = 4;
            dgv.Columns["BATCH_NO"].HeaderText = "生产批号";
            dgv.Columns["BATCH_NO"].DisplayIndex = 5;
            dgv.Columns["DESTROY_NO"].HeaderText = "灭菌批号";
            dgv.Columns["DESTROY_NO"].DisplayIndex = 6;
            dgv.Columns["VALIDITY"].HeaderText = "有效期至";
            dgv.Columns["VALIDITY"].DisplayIndex = 7;
            dgv.Columns["PRODUCER"].HeaderText = "生产厂家";
            dgv.Columns["PRODUCER"].DisplayIndex = 8;
            dgv.Columns["SPEC"].HeaderText = "器械规格";
            dgv.Columns["SPEC"].DisplayIndex = 9;
            dgv.Columns["UNIT"].HeaderText = "器械单位";
            dgv.Columns["UNIT"].DisplayIndex = 10;
            dgv.Columns["QTY"].HeaderText = "进货数量";
            dgv.Columns["QTY"].DisplayIndex = 11;
            dgv.Columns["PROVIDER_CODE"].HeaderText = "供货单位代码";
            dgv.Columns["PROVIDER_CODE"].DisplayIndex = 12;
            dgv.Columns["PROVIDER_NAME"].HeaderText = "供货单位名称";
            dgv.Columns["PROVIDER_NAME"].DisplayIndex = 13;
        }

        /// <summary>
        /// 采集医疗器械销售数据
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        public static void SetInstrumentSalesHeaderText(DataGridView dgv)
        {
            // Fixed layout for instrument sales, indices 0 to 13, with no checks. Any absent
            // column makes this method throw partway through, leaving earlier columns already
            // relabeled.
            dgv.Columns["SALE_DATE"].HeaderText = "销售日期";
            dgv.Columns["SALE_DATE"].DisplayIndex = 0;
            dgv.Columns["SALE_NO"].HeaderText = "销售单据号";
            dgv.Columns["SALE_NO"].DisplayIndex = 1;
            dgv.Columns["INSTRUMENT_CODE"].HeaderText = "器械代码";
            dgv.Columns["INSTRUMENT_CODE"].DisplayIndex = 2;
            dgv.Columns["INSTRUMENT_NAME"].HeaderText = "器械名称";
            dgv.Columns["INSTRUMENT_NAME"].DisplayIndex = 3;
            dgv.Columns["REGIST_NO"].HeaderText = "注册证号";
            dgv.Columns["REGIST_NO"].DisplayIndex = 4;
            dgv.Columns["BATCH_NO"].HeaderText = "生产批号";
            dgv.Columns["BATCH_NO"].DisplayIndex = 5;
            dgv.Columns["DESTROY_NO"].HeaderText = "灭菌批号";
            dgv.Columns["DESTROY_NO"].DisplayIndex = 6;
            dgv.Columns["VALIDITY"].HeaderText = "有效期至";
            dgv.Columns["VALIDITY"].DisplayIndex = 7;
            dgv.Columns["PRODUCER"].HeaderText = "生产厂家";
            dgv.Columns["PRODUCER"].DisplayIndex = 8;
            dgv.Columns["SPEC"].HeaderText = "器械规格";
            dgv.Columns["SPEC"].DisplayIndex = 9;
            dgv.Columns["UNIT"].HeaderText = "器械单位";
            dgv.Columns["UNIT"].DisplayIndex = 10;
            dgv.Columns["QTY"].HeaderText = "数量";
            dgv.Columns["QTY"].DisplayIndex = 11;
            dgv.Columns["PURCHASER_CODE"].HeaderText = "购货单位代码";
            dgv.Columns["PURCHASER_CODE"].DisplayIndex = 12;
            dgv.Columns["PURCHASER_NAME"].HeaderText = "购货单位名称";
            dgv.Columns["PURCHASER_NAME"].DisplayIndex = 13;
        }

        /// <summary>
        /// 采集医疗器械库存数据
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        public static void SetInstrumentStoreHeaderText(DataGridView dgv)
        {
            // Instrument inventory layout with fixed indices 0 to 9. VALIDITY is placed last here,
            // unlike the purchase and sales layouts, where it sits at 7.
            dgv.Columns["INSTRUMENT_CODE"].HeaderText = "器械代码";
            dgv.Columns["INSTRUMENT_CODE"].DisplayIndex = 0;
            dgv.Columns["INSTRUMENT_NAME"].HeaderText = "器械名称";
            dgv.Columns["INSTRUMENT_NAME"].DisplayIndex = 1;
            dgv.Columns["REGIST_NO"].HeaderText = "注册证号";
            dgv.Columns["REGIST_NO"].DisplayIndex = 2;
            dgv.Columns["BATCH_NO"].HeaderText = "生产批号";
            dgv.Columns["BATCH_NO"].DisplayIndex = 3;
            dgv.Columns["DESTROY_NO"].HeaderText = "灭菌批号";
            dgv.Columns["DESTROY_NO"].DisplayIndex = 4;
            dgv.Columns["PRODUCER"].HeaderText = "生产厂家";
            dgv.Columns["PRODUCER"].DisplayIndex = 5;
            dgv.Columns["SPEC"].HeaderText = "器械规格";
            dgv.Columns["SPEC"].DisplayIndex = 6;
            dgv.Columns["UNIT"].HeaderText = "器械单位";
            dgv.Columns["UNIT"].DisplayIndex = 7;
            dgv.Columns["QTY"].HeaderText = "数量";
            dgv.Columns["QTY"].DisplayIndex = 8;
            dgv.Columns["VALIDITY"].HeaderText = "有效期至";
            dgv.Columns["VALIDITY"].DisplayIndex = 9;
        }
        #endregion
        #endregion

        #region 辅助功能
        /// <summary>
        /// 暂时交出系统句柄
        /// </summary>
        public void Pause()
        {
            // Processes pending window messages so the form can repaint and respond between long
            // collection steps. Event handlers may run during this call and may re-enter this
            // object.
            Application.DoEvents();
        }
        #endregion
    }
}
