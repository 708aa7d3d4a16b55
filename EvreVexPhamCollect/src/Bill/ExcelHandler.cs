/*
 * Loads sales, purchase (stock) and inventory (store) records from three worksheets of an Excel
 * workbook and reshapes each into a DataSet with a fixed, named column layout. Each public Read
 * method first sets ExcelConnString, then fetches the three sheets through ExcelToDSBySheet, then
 * hands each raw sheet to its matching parser. ReadExcel, ReadMAExcel and ReadHExcel differ in
 * column layout and in how strictly they treat blank and malformed cells. The parsers skip the
 * first sheet row as a header and drop rows whose first cell is blank. They convert dates either
 * directly or from an integer through CurrencyMethod.GetDateTimeFromExcelValue, and on most bad
 * cells they set ReadFailHint with a row number before rethrowing. Results and first-row dates are
 * stored in instance properties that persist across calls, so callers read SaleDataSet,
 * StockDataSet, StoreDataSet, SaleDate, StockDate and ReadFailHint after a Read call returns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using EvreVex.BaseVFL;
using EvreVex.PhamCollect.OleDbDAL;

namespace EvreVex.PhamCollect.Bill
{
    /// <summary>
    /// 从Excel文件中获取数据到数据库的操作类。
    /// </summary>
    public class ExcelHandler
    {
        #region 私有变量
        private bool _isNull;
        /// <summary>
        /// Holds the message for the last failed step. ReadExcel clears it before parsing;
        /// ReadMAExcel and ReadHExcel never clear it, so there it can still hold text from an
        /// earlier call.
        /// </summary>
        private string _readFailHint;
        /// <summary>
        /// Each of the three result sets is replaced by its parser during a Read call and is null
        /// when its sheet is absent or, for some parsers, holds no data rows. A Read that fails
        /// partway can leave some of them holding the previous call's result.
        /// </summary>
        private DataSet _saleDataSet;
        private DataSet _stockDataSet;
        private DataSet _storeDataSet;
        /// <summary>
        /// Built by each Read method before any sheet is fetched and read by ExcelToDSBySheet, so
        /// the helper always uses the string set by the most recent Read call.
        /// </summary>
        private string _excelConnString;
        /// <summary>
        /// Set from the first kept data row of the sales sheet, with the time cut off. When that
        /// sheet is absent or has no kept rows, the value from an earlier call, or the default,
        /// remains.
        /// </summary>
        private DateTime _saleDate;
        /// <summary>
        /// Set from the first kept data row of the purchase sheet, with the same rules as the sale
        /// date.
        /// </summary>
        private DateTime _stockDate;
        #endregion

        #region 公用属性
        /// <summary>
        /// 销售数据的日期。
        /// </summary>
        public DateTime SaleDate
        {
            set { _saleDate = value; }
            get { return _saleDate; }
        }

        /// <summary>
        /// 进货数据的日期。
        /// </summary>
        public DateTime StockDate
        {
            set { _stockDate = value; }
            get { return _stockDate; }
        }

        /// <summary>
        /// 操作Excel文件的连接串。
        /// </summary>
        public string ExcelConnString
        {
            set { _excelConnString = value; }
            get { return _excelConnString; }
        }

        /// <summary>
        /// 销售数据集。
        /// </summary>
        public DataSet SaleDataSet
        {
            set { _saleDataSet = value; }
            get { return _saleDataSet; }
        }

        /// <summary>
        /// 进货数据集。
        /// </summary>
        public DataSet StockDataSet
        {
            set { _stockDataSet = value; }
            get { return _stockDataSet; }
        }

        /// <summary>
        /// 库存数据集。
        /// </summary>
        public DataSet StoreDataSet
        {
            set { _storeDataSet = value; }
            get { return _storeDataSet; }
        }

        /// <summary>
        /// 用于指示从Excel文件中获取的数据是否全部为空。
        /// </summary>
        public bool IsNull
        {
            set { _isNull = value; }
            get { return _isNull; }
        }

        /// <summary>
        /// 读取Excel文件失败时的提示。
        /// </summary>
        public string ReadFailHint
        {
            set { _readFailHint = value; }
            get { return _readFailHint; }
        }
        #endregion

        #region 公用方法
        /// <summary>
        /// 读取Excel中的数据。
        /// </summary>
        /// <param name="excelFileName">Excel文件名。</param>
        /// <param name="saleSheetName">销售表名。</param>
        /// <param name="stockSheetName">进货表名。</param>
        /// <param name="storeSheetName">库存表名。</param>
        public bool ReadExcel(string excelFileName, string saleSheetName, string stockSheetName, string storeSheetName)
        {
            // HDR=No makes the driver return the header line as an ordinary first row, which is
            // why every parser skips row one. IMEX=1 has the Jet driver read mixed-type columns as
            // text. The Jet 4.0 provider with Excel 8.0 reads the older binary workbook format.
            this.ExcelConnString = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + excelFileName + ";Extended Properties=\"Excel 8.0; HDR=No; IMEX=1;\"";
            DataSet saleDS, stockDS, storeDS;
            try
            {
                // The fetches run in order, and an exception in any of them skips the rest. A
                // sheet that does not exist comes back as null and is not treated as an error
                // here.
                saleDS = ExcelToDSBySheet(saleSheetName);
                stockDS = ExcelToDSBySheet(stockSheetName);
                storeDS = ExcelToDSBySheet(storeSheetName);
            }
            catch(Exception exc)
            {
                // The underlying message is appended after a line break, so the caller sees the
                // driver's reason alongside the fixed text.
                ReadFailHint = "从Excel文件中获取数据时发生错误！\r\n" + exc.Message;
                return false;
            }

            // Cleared so that the parser catch below can tell whether a parser recorded its own
            // row-specific hint during this call.
            ReadFailHint = null;
            try
            {
                // Each property is assigned as soon as its parser returns, in sale, stock, store
                // order. If the stock parser throws, SaleDataSet already holds the new result
                // while StockDataSet and StoreDataSet keep their earlier values.
                this.SaleDataSet = this.ParseSaleDataSet(saleDS);
                this.StockDataSet = this.ParseStockDataSet(stockDS);
                this.StoreDataSet = this.ParseStoreDataSet(storeDS);
            }
            catch(Exception e)
            {
                // The parsers set a row-specific ReadFailHint before they rethrow; the exception
                // text is used only when none was set.
                if (string.IsNullOrEmpty(ReadFailHint))
                {
                    ReadFailHint = e.Message;
                }
                return false;
            }
            
            // A file whose three sheets are all missing or hold only a header returns false with
            // the hint set, as ReadMAExcel and ReadHExcel do.
            if(SaleDataSet == null && StockDataSet == null && StoreDataSet == null)
            {
                ReadFailHint = "选定的Excel文件中无内容.";
                return false;
            }
            
            // True only means at least one of the three properties is non-null. Any of the others
            // may still be null, so callers check each one before use.
            return true;
        }

        /// <summary>
        /// 将从Excel文件中读取的销售数据集转化为表结构和数据库中相同的销售数据集。
        /// </summary>
        /// <param name="saleDS">从Excel文件中读取的销售数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet ParseSaleDataSet(DataSet saleDS)
        {
            DataSet newSaleDS=new DataSet();
            // A null input means ExcelToDSBySheet found no such sheet, so the sales result is null
            // rather than an empty set.
            if (saleDS == null)
            {
                return null;
            }
            // One row or none is at most the header line, so such a sheet also yields null. A
            // sheet with a header and only blank rows passes this check and returns a DataSet
            // holding an empty table instead.
            if (saleDS.Tables[0].Rows.Count <= 1)
            {
                return null;
            }
            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // Columns are filled by position, so rowSave[k] takes sheet column k for every k from
            // 0 to 13. Adding or reordering a column means shifting every index below.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("SALE_NO",typeof(string)),
                new DataColumn("SALE_DATE",typeof(DateTime)),
                new DataColumn("PHAM_CODE",typeof(string)),
                new DataColumn("PHAM_NAME",typeof(string)),
                new DataColumn("PASS_NO",typeof(string)),
                new DataColumn("BATCH_NO",typeof(string)),
                new DataColumn("VALIDITY",typeof(string)),
                new DataColumn("PRODUCER",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("PURCHASER_NAME",typeof(string)),
                new DataColumn("PURCHASER_CODE",typeof(string)),
                new DataColumn("PROPERTY",typeof(string))
            });
            // i counts the header plus each row added to the table, and it is the row number put
            // into error hints. Rows skipped for a blank first cell do not advance it. For a sheet
            // of header, good row, blank row, bad row, the hint names row 3 although the bad row
            // is the sheet's fourth.
            int i = 1;
            foreach (DataRow row in saleDS.Tables[0].Rows)
            {
                // The header arrives as data because of HDR=No and is passed over without any
                // checks.
                if (i == 1)
                {
                    i++;
                    continue;
                }
                
                // A blank receipt number marks an empty row, which is dropped without looking at
                // its other cells.
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                // This is a direct cast: a receipt number that the driver returns as a number
                // throws InvalidCastException. That exception is not caught here and reaches
                // ReadExcel with no row hint.
                rowSave[0] = (string)row[0];//销售小票号
                
                try
                {
                    // Convert.ToDateTime accepts a DateTime cell or text that parses in the
                    // current culture. Anything else falls through to the integer route below.
                    rowSave[1] = Convert.ToDateTime(row[1]);//销售日期
                }
                catch
                {
                    try
                    {
                        // Second attempt: the cell is taken as an integer and turned into a date
                        // by CurrencyMethod.GetDateTimeFromExcelValue. Convert.ToInt32 rounds a
                        // fractional number, so 100.75 becomes 101, and it throws on text that is
                        // not a number.
                        rowSave[1] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[1]));
                    }
                    catch
                    {
                        // The hint is set only when both conversions fail. The bare throw passes
                        // the inner conversion exception on to ReadExcel.
                        ReadFailHint = "销售数据中的“销售日期”列的第" + i + "行有误！";
                        throw;
                    }
                }
                // i equals 2 only while the first kept data row is processed. So SaleDate takes
                // that row's date, and later rows with other dates do not change it.
                if (i == 2)
                {
                    this.SaleDate = Convert.ToDateTime(rowSave[1]).Date;
                }

                if (!Convert.IsDBNull(row[2]))//药品编码
                {
                    rowSave[2] = (string)row[2];
                }
                if (!Convert.IsDBNull(row[3]))//药品零售企业系统品名
                {
                    rowSave[3] = (string)row[3];
                }
                if (!Convert.IsDBNull(row[4]))//批准文号
                {
                    rowSave[4] = (string)row[4];
                }
                if (!Convert.IsDBNull(row[5]))//批号
                {
                    rowSave[5] = (string)row[5];
                }
                if (!Convert.IsDBNull(row[6]))//有效期至
                {
                    try
                    {
                        // VALIDITY is a string column, so this DateTime is stored as text in the
                        // column's own conversion format. The fallback below stores an explicit
                        // yyyy-MM-dd string, so one sheet can produce both text formats.
                        rowSave[6] = Convert.ToDateTime(row[6]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[6] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[6])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // Reached only for a non-blank expiry cell; a blank one simply leaves
                            // VALIDITY null.
                            ReadFailHint = "销售数据中的“有效期至”列的第" + i + "行有误！";
                            throw;
                        }
                    }
                }
                if (!Convert.IsDBNull(row[7]))//生产厂家
                {
                    rowSave[7] = (string)row[7];
                }
                if (!Convert.IsDBNull(row[8]))//规格
                {
                    rowSave[8] = (string)row[8];
                }
                if (!Convert.IsDBNull(row[9]))//单位
                {
                    rowSave[9] = (string)row[9];
                }
                try
                {
                    rowSave[10] = Convert.ToDouble(row[10]);//销售数量
                }
                catch(Exception exc)
                {
                    ReadFailHint = "销售数据中的“销售数量”列的第" + i + "行有误！";
                    throw exc;
                }
                if (!Convert.IsDBNull(row[11]))//供应商名称
                {
                    rowSave[11] = (string)row[11];
                }
                if (!Convert.IsDBNull(row[12]))//供方经营企业许可证章编码
                {
                    rowSave[12] = (string)row[12];
                }
                if (!Convert.IsDBNull(row[13]))// 药品性质
                {
                    rowSave[13] = (string)row[13];
                }
                // A row is added only after all of its conversions succeeded, so a row that throws
                // never reaches the table. i then advances, ready for the next row's hint.
                table.Rows.Add(rowSave);
                i++;
            }
            newSaleDS.Tables.Add(table); 
            return newSaleDS;
        }

        /// <summary>
        /// 将从Excel文件中读取的进货数据集转化为表结构和数据库中相同的进货数据集。
        /// </summary>
        /// <param name="stockDS">从Excel文件中读取的进货数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet ParseStockDataSet(DataSet stockDS)
        {
            DataSet newStockDS = new DataSet();
            if (stockDS == null)
            {
                return null;
            }
            // Same header-only rule as the sales parser: one row or none gives null.
            if (stockDS.Tables[0].Rows.Count <= 1)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // Same positional mapping as the sales layout, except that the purchase date is column
            // 0 and the inbound document number is column 1.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("PURCHASE_DATE",typeof(DateTime)),
                new DataColumn("BUY_NO",typeof(string)),
                new DataColumn("PHAM_CODE",typeof(string)),
                new DataColumn("PHAM_NAME",typeof(string)),
                new DataColumn("PASS_NO",typeof(string)),
                new DataColumn("BATCH_NO",typeof(string)),
                new DataColumn("VALIDITY",typeof(string)),
                new DataColumn("PRODUCER",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("PROVIDER_NAME",typeof(string)),
                new DataColumn("PROVIDER_CODE",typeof(string)),
                new DataColumn("PROPERTY",typeof(string))
            });
            int i = 1;
            foreach (DataRow row in stockDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                // The blank-row test here uses the purchase date. A row with a date but nothing
                // else is kept and then fails on its empty quantity.
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                try
                {
                    // Same two-step conversion as the sales date: direct conversion first, then
                    // the integer route, with the hint set only if both fail.
                    rowSave[0] = Convert.ToDateTime(row[0]);//进货日期
                }
                catch
                {
                    try
                    {
                        rowSave[0] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[0]));
                    }
                    catch
                    {
                        ReadFailHint = "进货数据中的“进货日期”列的第" + i + "行有误！";
                        throw;
                    }
                }
                if (i == 2)
                {
                    // StockDate is taken only from the first kept row's purchase date, with the
                    // time removed.
                    this.StockDate = Convert.ToDateTime(rowSave[0]).Date;
                }
                if (!Convert.IsDBNull(row[1]))//入库单号
                {
                    // Text fields in this parser use direct casts, so a cell the driver returns as
                    // a number throws InvalidCastException, which is not caught here.
                    rowSave[1] = (string)row[1];
                }
                if (!Convert.IsDBNull(row[2]))//药品编码
                {
                    rowSave[2] = (string)row[2];
                }
                if (!Convert.IsDBNull(row[3]))//药品零售企业系统品名
                {
                    rowSave[3] = (string)row[3];
                }
                if (!Convert.IsDBNull(row[4]))//批准文号
                {
                    rowSave[4] = (string)row[4];
                }
                if (!Convert.IsDBNull(row[5]))//批号
                {
                    rowSave[5] = (string)row[5];
                }
                if (!Convert.IsDBNull(row[6]))//保质期至
                {
                    try
                    {
                        // As in the sales parser, the direct branch stores a DateTime as text in
                        // the string column, while the fallback stores yyyy-MM-dd.
                        rowSave[6] = Convert.ToDateTime(row[6]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[6] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[6])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            ReadFailHint = "进货数据中的“有效期至”列的第" + i + "行有误！";
                            throw;
                        }
                    }
                }
                if (!Convert.IsDBNull(row[7]))//生产厂家
                {
                    rowSave[7] = (string)row[7];
                }
                if (!Convert.IsDBNull(row[8]))//规格
                {
                    rowSave[8] = (string)row[8];
                }
                if (!Convert.IsDBNull(row[9]))//单位
                {
                    rowSave[9] = (string)row[9];
                }
                try
                {
                    // A blank or non-numeric quantity fails the row, and with it the whole
                    // ReadExcel call.
                    rowSave[10] = Convert.ToDouble(row[10]);//进货数量
                }
                catch(Exception exc)
                {
                    ReadFailHint = "进货数据中的“进货数量”列的第" + i + "行有误！";
                    throw exc;
                }
                if (!Convert.IsDBNull(row[11]))//供应商名称
                {
                    rowSave[11] = (string)row[11];
                }
                if (!Convert.IsDBNull(row[12]))//供方经营企业许可证章编号
                {
                    rowSave[12] = (string)row[12];
                }
                if (!Convert.IsDBNull(row[13]))// 药品性质
                {
                    rowSave[13] = (string)row[13];
                }

                table.Rows.Add(rowSave);
                i++;
            }
            newStockDS.Tables.Add(table); 
            return newStockDS;
        }

        /// <summary>
        /// 将从Excel文件中读取的库存数据集转化为表结构和数据库中相同的库存数据集。
        /// </summary>
        /// <param name="storeDS">从Excel文件中读取的库存数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet ParseStoreDataSet(DataSet storeDS)
        {
            DataSet newStoreDS = new DataSet();
            if (storeDS == null)
            {
                return null;
            }
            // As in the other two ReadExcel parsers, a sheet with at most one row gives null.
            if (storeDS.Tables[0].Rows.Count <= 1)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // This layout has ten columns and no date or document number. VALIDITY sits at index 4
            // and QTY at 8, matching sheet columns 4 and 8.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("PHAM_CODE",typeof(string)),
                new DataColumn("PHAM_NAME",typeof(string)),
                new DataColumn("PASS_NO",typeof(string)),
                new DataColumn("BATCH_NO",typeof(string)),
                new DataColumn("VALIDITY",typeof(string)),
                new DataColumn("PRODUCER",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("PROPERTY",typeof(string))
            });
            int i = 1;
            foreach (DataRow row in storeDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                // A blank product code marks an empty row.
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                // Direct cast; a product code returned as a number throws InvalidCastException
                // uncaught.
                rowSave[0] = (string)row[0];
                if (!Convert.IsDBNull(row[1]))
                {
                    rowSave[1] = (string)row[1];
                }
                if (!Convert.IsDBNull(row[2]))
                {
                    rowSave[2] = (string)row[2];
                }
                if (!Convert.IsDBNull(row[3]))
                {
                    rowSave[3] = (string)row[3];
                }
                if (!Convert.IsDBNull(row[4]))
                {
                    try
                    {
                        // The same direct-then-integer conversion as the other expiry columns,
                        // stored as text.
                        rowSave[4] = Convert.ToDateTime(row[4]);
                    }
                    catch
                    {
                        try
                        {
                            rowSave[4] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[4])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            ReadFailHint = "库存数据中的“有效期至”列的第" + i + "行有误！";
                            throw;
                        }
                    }
                }
                if (!Convert.IsDBNull(row[5]))
                {
                    rowSave[5] = (string)row[5];
                }
                if (!Convert.IsDBNull(row[6]))
                {
                    rowSave[6] = (string)row[6];
                }
                if (!Convert.IsDBNull(row[7]))
                {
                    rowSave[7] = (string)row[7];
                }
                try
                {
                    rowSave[8] = Convert.ToDouble(row[8]);
                }
                catch(Exception exc)
                {
                    ReadFailHint = "库存数据中的“库存数量”列的第" + i + "行有误！";
                    throw exc;
                }
                if (!Convert.IsDBNull(row[9]))
                {
                    rowSave[9] = (string)row[9];
                }
                table.Rows.Add(rowSave);
                i++;
            }
            newStoreDS.Tables.Add(table); 
            return newStoreDS;
        }

        /// <summary>
        /// 打开一个Excel文件，返回指定工作表的所有内容。
        /// </summary>
        /// <param name="sheetName">取数据的工作表名。</param>
        /// <returns>指定工作表的所有内容。</returns>
        private DataSet ExcelToDSBySheet(string sheetName)
        {
            DataSet ds=null;
            try
            {
                // The lower layer in OleDbDAL opens the workbook with ExcelConnString. This
                // wrapper only decides which of its failures count as an absent sheet.
                ds = OleDbDAL.ExcelHandler.ExcelToDSBySheet(ExcelConnString, sheetName);
            }
            catch (Exception exc)
            {
                // A message containing 有效名称 past its first character makes the sheet count as
                // absent (null) rather than as an error, so a workbook may omit any of the three
                // sheets.
                if (exc.Message.IndexOf("有效名称") > 0)
                {
                    return null;
                }
                else
                {
                    // Any other failure is rethrown as a plain Exception carrying only the
                    // original message, which is what ReadExcel appends to its hint.
                    throw new Exception(exc.Message);
                }
            }
            return ds;
        }
        #endregion
        #region 医用
        /// <summary>
        /// 读取Excel中的数据。
        /// </summary>
        /// <param name="excelFileName">Excel文件名。</param>
        /// <param name="saleSheetName">销售表名。</param>
        /// <param name="stockSheetName">进货表名。</param>
        /// <param name="storeSheetName">库存表名。</param>
        public bool ReadMAExcel(string excelFileName, string stockSheetName, string saleSheetName, string storeSheetName)
        {
            // Same connection settings as ReadExcel, so the header row arrives as data and mixed
            // columns arrive as text.
            this.ExcelConnString = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + excelFileName + ";Extended Properties=\"Excel 8.0; HDR=No; IMEX=1;\"";
            DataSet saleDS, stockDS, storeDS;
            try
            {
                // The parameters and fetches run stock, sale, store, which differs from
                // ReadExcel's sale, stock, store. Callers must pass the sheet names in this order.
                stockDS = ExcelToDSBySheet(stockSheetName);
                saleDS = ExcelToDSBySheet(saleSheetName);
                storeDS = ExcelToDSBySheet(storeSheetName);
            }
            catch 
            {
                // The exception itself is discarded, and the hint is a fixed message.
                ReadFailHint = "从Excel文件中获取数据时发生错误，请检查文件！";
                return false;
            }

            try
            {
                // ReadFailHint is not cleared first. A parser failure that sets no hint, such as
                // an InvalidCastException from a direct cast, leaves whatever hint was there
                // before this call. A failure also leaves the later properties with their previous
                // values.
                this.StockDataSet = MAParseStockDataSet(stockDS);
                this.SaleDataSet = MAParseSaleDataSet(saleDS);
                this.StoreDataSet = MAParseStoreDataSet(storeDS);
            }
            catch
            {
                return false;
            }
            // An empty table still counts as content here. MAParseSaleDataSet and
            // MAParseStoreDataSet return a DataSet even when no row was kept, so only the stock
            // sheet can turn an all-blank sheet into null.
            if (SaleDataSet == null && StockDataSet == null && StoreDataSet == null)
            {
                ReadFailHint = "选定的Excel文件中无内容";
                return false;
            }
            return true;
        }
        /// <summary>
        /// 将从Excel文件中读取的进货数据集转化为表结构和数据库中相同的进货数据集。
        /// </summary>
        /// <param name="stockDS">从Excel文件中读取的进货数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet MAParseStockDataSet(DataSet stockDS)
        {
            DataSet newStockDS = new DataSet();
            // There is no header-only check here. A sheet of one row loops once over the header,
            // ends with an empty table, and is handled after the loop.
            if (stockDS == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // DESTROY_NO is added at index 6, which pushes VALIDITY to 7 and QTY to 11.
            // PROVIDER_CODE precedes PROVIDER_NAME, the reverse of ParseStockDataSet.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("PURCHASE_DATE",typeof(DateTime)),
                new DataColumn("BUY_NO",typeof(string)),
                new DataColumn("INSTRUMENT_CODE",typeof(string)),
                new DataColumn("INSTRUMENT_NAME",typeof(string)),
                new DataColumn("REGIST_NO",typeof(string)),
                new DataColumn("BATCH_NO",typeof(string)),
                new DataColumn("DESTROY_NO",typeof(string)),
                new DataColumn("VALIDITY",typeof(string)),
                new DataColumn("PRODUCER",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("PROVIDER_CODE",typeof(string)),
                new DataColumn("PROVIDER_NAME",typeof(string))
            });
            int i = 1;
            string date;
            foreach (DataRow row in stockDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                try
                {
                    // The cell is turned into text before parsing, so a DateTime cell round-trips
                    // through the current culture's format. A numeric cell gives digits that do
                    // not parse as a date, so it falls to the integer route, which converts the
                    // original cell value.
                    date = Convert.ToString(row[0]);
                    rowSave[0] = Convert.ToDateTime(date);//进货日期
                }
                catch
                {
                    try
                    {
                        rowSave[0] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[0]));
                    }
                    catch
                    {
                        ReadFailHint = "进货数据中的“进货日期”列的第" + i + "行有误！";
                        throw;
                    }
                }
                if (i == 2)
                {
                    this.StockDate = Convert.ToDateTime(rowSave[0]).Date;
                }
                if (!Convert.IsDBNull(row[1]))//入库单号
                {
                    // Text fields go through ToString().Trim(), so numeric cells are accepted and
                    // surrounding spaces are removed. This differs from the direct casts in the
                    // ReadExcel parsers.
                    rowSave[1] = row[1].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[2]))//产品编码
                {
                    rowSave[2] = row[2].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[3]))//产品名称
                {
                    rowSave[3] = row[3].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[4]))//登记号
                {
                    rowSave[4] = row[4].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[5]))//批号
                {
                    rowSave[5] = row[5].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[6]))// 灭菌批号
                {
                    rowSave[6] = row[6].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[7]))//保质期至
                {
                    try
                    {
                        // The direct branch stores a DateTime as text in the string VALIDITY
                        // column; the fallback stores yyyy-MM-dd.
                        rowSave[7] = Convert.ToDateTime(row[7]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[7] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[7])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            ReadFailHint = "进货数据中的“有效期至”列的第" + i + "行有误！";
                            throw;
                        }
                    }
                }
                if (!Convert.IsDBNull(row[8]))//生产厂家
                {
                    rowSave[8] = row[8].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[9]))//规格
                {
                    rowSave[9] = row[9].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[10]))//单位
                {
                    rowSave[10] = row[10].ToString().Trim();
                }
                try
                {
                    rowSave[11] = Convert.ToDouble(row[11]);//进货数量
                }
                catch
                {
                    ReadFailHint = "进货数据中的“进货数量”列的第" + i + "行有误！";
                    throw;
                }
                if (!Convert.IsDBNull(row[12]))//供应商编号
                {
                    // The supplier code and name still use direct casts, so a cell returned as a
                    // number throws InvalidCastException without setting a hint.
                    rowSave[12] = (string)row[12];
                }
                if (!Convert.IsDBNull(row[13]))//供应商名称
                {
                    rowSave[13] = (string)row[13];
                }
                table.Rows.Add(rowSave);
                i++;
            }
            // A sheet whose rows were all header or blank yields null, so ReadMAExcel's all-null
            // check can treat it as having no content.
            if (table.Rows.Count >= 1)
            {
                newStockDS.Tables.Add(table); 
            }
            else
                return null;
            return newStockDS;
        }

        /// <summary>
        /// 将从Excel文件中读取的销售数据集转化为表结构和数据库中相同的销售数据集。
        /// </summary>
        /// <param name="saleDS">从Excel文件中读取的销售数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet MAParseSaleDataSet(DataSet saleDS)
        {
            DataSet newSaleDS = new DataSet();
            // A null input means the sheet was absent. An empty or header-only sheet is not caught
            // here and yields an empty table.
            if (saleDS == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // DESTROY_NO is added at index 6 and PURCHASER_CODE now precedes PURCHASER_NAME, so
            // every index from 7 on is one higher than in ParseSaleDataSet.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("SALE_NO",typeof(string)),
                new DataColumn("SALE_DATE",typeof(DateTime)),
                new DataColumn("INSTRUMENT_CODE",typeof(string)),
                new DataColumn("INSTRUMENT_NAME",typeof(string)),
                new DataColumn("REGIST_NO",typeof(string)),
                new DataColumn("BATCH_NO",typeof(string)),
                new DataColumn("DESTROY_NO",typeof(string)),
                new DataColumn("VALIDITY",typeof(string)),
                new DataColumn("PRODUCER",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("PURCHASER_CODE",typeof(string)),
                new DataColumn("PURCHASER_NAME",typeof(string))
            });
            int i = 1;
            foreach (DataRow row in saleDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                // Direct cast; only the remaining text fields below use ToString().Trim().
                rowSave[0] = (string)row[0];//销售小票号
                try
                {
                    rowSave[1] = Convert.ToDateTime(row[1]);//销售日期
                }
                catch
                {
                    try
                    {
                        rowSave[1] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[1]));
                    }
                    catch
                    {
                        ReadFailHint = "销售数据中的“销售日期”列的第" + i + "行有误！";
                        throw;
                    }
                }
                if (i == 2)
                {
                    // SaleDate comes from the first kept row, taken from column 1 as in
                    // ParseSaleDataSet.
                    this.SaleDate = Convert.ToDateTime(rowSave[1]).Date;
                }

                if (!Convert.IsDBNull(row[2]))//产品编码
                {
                    rowSave[2] = row[2].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[3]))//产品名称
                {
                    rowSave[3] = row[3].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[4]))//登记号
                {
                    rowSave[4] = row[4].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[5]))//批号
                {
                    rowSave[5] = row[5].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[6]))// 灭菌批号
                {
                    rowSave[6] = row[6].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[7]))//有效期至
                {
                    try
                    {
                        rowSave[7] = Convert.ToDateTime(row[7]);
                    }
                    catch
                    {
                        try
                        {
                            rowSave[7] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[7])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            ReadFailHint = "销售数据中的“有效期至”列的第" + i + "行有误！";
                            throw;
                        }
                    }
                }
                if (!Convert.IsDBNull(row[8]))//生产厂家
                {
                    rowSave[8] = row[8].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[9]))//规格
                {
                    rowSave[9] = row[9].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[10]))//单位
                {
                    rowSave[10] = row[10].ToString().Trim();
                }
                try
                {
                    // A blank or non-numeric quantity throws, and the hint names the row.
                    rowSave[11] = Convert.ToDouble(row[11]);//销售数量
                }
                catch
                {
                    ReadFailHint = "销售数据中的“销售数量”列的第" + i + "行有误！";
                    throw;
                }
                if (!Convert.IsDBNull(row[12]))//客户编号
                {
                    rowSave[12] = row[12].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[13]))//客户名称
                {
                    rowSave[13] = row[13].ToString().Trim();
                }
                table.Rows.Add(rowSave);
                i++;
            }
            // The DataSet is returned even when its table has no rows, unlike MAParseStockDataSet.
            newSaleDS.Tables.Add(table); 
            return newSaleDS;
        }

        /// <summary>
        /// 将从Excel文件中读取的库存数据集转化为表结构和数据库中相同的库存数据集。
        /// </summary>
        /// <param name="storeDS">从Excel文件中读取的库存数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet MAParseStoreDataSet(DataSet storeDS)
        {
            DataSet newStoreDS = new DataSet();
            if (storeDS == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // VALIDITY is last here (index 9), after QTY at 8, which differs from the other store
            // layouts.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("INSTRUMENT_CODE",typeof(string)),
                new DataColumn("INSTRUMENT_NAME",typeof(string)),
                new DataColumn("REGIST_NO",typeof(string)),
                new DataColumn("BATCH_NO",typeof(string)),
                new DataColumn("DESTROY_NO",typeof(string)),
                new DataColumn("PRODUCER",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("VALIDITY",typeof(string))
            });
            int i = 1;
            foreach (DataRow row in storeDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                // Direct cast; a product code returned as a number throws InvalidCastException
                // uncaught.
                rowSave[0] = (string)row[0];//产品编号
                if (!Convert.IsDBNull(row[1]))//产品名称
                {
                    rowSave[1] = row[1].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[2]))// 登记号
                {
                    rowSave[2] = row[2].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[3]))// 批号
                {
                    rowSave[3] = row[3].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[4]))// 灭菌批号
                {
                    rowSave[4] = row[4].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[5]))//生产厂家
                {
                    rowSave[5] = row[5].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[6]))//规格
                {
                    rowSave[6] = row[6].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[7]))//单位
                {
                    rowSave[7] = row[7].ToString().Trim();
                }
                try
                {
                    // A blank quantity is allowed and leaves QTY null. Only a non-blank value that
                    // is not a number fails the row.
                    if (!Convert.IsDBNull(row[8]))
                    {
                        rowSave[8] = Convert.ToDouble(row[8]);//库存数量
                    }
                }
                catch (Exception exc)
                {
                    ReadFailHint = "库存数据中的“库存数量”列的第" + i + "行有误！";
                    throw exc;
                }
                if (!Convert.IsDBNull(row[9]))//有效期
                {
                    try
                    {
                        // The direct branch stores a DateTime as text in the string column; the
                        // fallback stores yyyy-MM-dd.
                        rowSave[9] = Convert.ToDateTime(row[9]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[9] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[9])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            ReadFailHint = "库存数据中的“有效期至”列的第" + i + "行有误！";
                            throw;
                        }
                    }
                }
                table.Rows.Add(rowSave);
                i++;
            }
            // The DataSet is returned even with an empty table.
            newStoreDS.Tables.Add(table); 
            return newStoreDS;
        }
        #endregion
        #region 医用新增
        /// <summary>
        /// 读取医用Excel中的数据。
        /// </summary>
        /// <param name="excelFileName">Excel文件名。</param>
        /// <param name="saleSheetName">销售表名。</param>
        /// <param name="stockSheetName">进货表名。</param>
        /// <param name="storeSheetName">库存表名。</param>
        public bool ReadHExcel(string excelFileName, string stockSheetName, string saleSheetName, string storeSheetName)
        {
            // Same connection settings as the other two Read methods.
            this.ExcelConnString = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + excelFileName + ";Extended Properties=\"Excel 8.0; HDR=No; IMEX=1;\"";
            DataSet saleDS, stockDS, storeDS;
            try
            {
                // Same stock, sale, store parameter and fetch order as ReadMAExcel.
                stockDS = ExcelToDSBySheet(stockSheetName);
                saleDS = ExcelToDSBySheet(saleSheetName);
                storeDS = ExcelToDSBySheet(storeSheetName);
            }
            catch 
            {
                ReadFailHint = "从Excel文件中获取数据时发生错误，请检查文件！";
                return false;
            }

            try
            {
                // On a failure this returns false with whatever ReadFailHint the parser left, or
                // with an older value. ReadFailHint can also be non-null after a true result,
                // because the H parsers record date problems without throwing.
                this.StockDataSet = HParseStockDataSet(stockDS);
                this.SaleDataSet = HParseSaleDataSet(saleDS);
                this.StoreDataSet = HParseStoreDataSet(storeDS);
            }
            catch
            {
                return false;
            }
            if (SaleDataSet == null && StockDataSet == null && StoreDataSet == null)
            {
                ReadFailHint = "选定的Excel文件中无内容";
                return false;
            }
            return true;
        }
        /// <summary>
        /// 将从Excel文件中读取的进货数据集转化为表结构和数据库中相同的进货数据集。
        /// </summary>
        /// <param name="stockDS">从Excel文件中读取的进货数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet HParseStockDataSet(DataSet stockDS)
        {
            DataSet newStockDS = new DataSet();
            if (stockDS == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // There are fifteen columns. MAKE_DATE and VALIDITY_DATE are DateTime columns here,
            // not the string VALIDITY column of the other layouts.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("BILL_DATE",typeof(DateTime)),
                new DataColumn("BILL_CODE",typeof(string)),
                new DataColumn("GOODS_CODE",typeof(string)),
                new DataColumn("GOODS_NAME",typeof(string)),
                new DataColumn("INPUT_CODE",typeof(string)),
                new DataColumn("FUNCTION",typeof(string)),
                new DataColumn("PASS_NO",typeof(string)),
                new DataColumn("MAKE_DATE",typeof(DateTime)),
                new DataColumn("VALIDITY_DATE",typeof(DateTime)),
                new DataColumn("PACK_FACT_NAME",typeof(string)),
                new DataColumn("FACT_NAME",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double)),
                new DataColumn("PROVIDER_NAME",typeof(string))
            });
            int i = 1;
            string date;
            foreach (DataRow row in stockDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                try
                {
                    // Same text-then-parse approach as MAParseStockDataSet: the integer route
                    // converts the original cell value when the text does not parse.
                    date = Convert.ToString(row[0]);
                    rowSave[0] = Convert.ToDateTime(date);//进货日期
                }
                catch
                {
                    try
                    {
                        rowSave[0] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[0]));
                    }
                    catch
                    {
                        ReadFailHint = "进货数据中的“进货日期”列的第" + i + "行有误！";
                        throw;
                    }
                }
                if (i == 2)
                {
                    // StockDate comes from the first kept row's bill date.
                    this.StockDate = Convert.ToDateTime(rowSave[0]).Date;
                }
                if (!Convert.IsDBNull(row[1]))//单据编码
                {
                    rowSave[1] = row[1].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[2]))//物料编码
                {
                    rowSave[2] = row[2].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[3]))//物料名称
                {
                    rowSave[3] = row[3].ToString().Trim();
                }
                
                if (!Convert.IsDBNull(row[4]))//输入码
                {
                    rowSave[4] = row[4].ToString().Trim();
                }
                
                if (!Convert.IsDBNull(row[5]))//功能
                {
                    rowSave[5] = row[5].ToString().Trim();
                }
                if(!Convert.IsDBNull(row[6]))//批号
                {
                    rowSave[6] = row[6].ToString().Trim();
                }
                // The production date is optional and lenient. If both conversions fail, the hint
                // is recorded but nothing is thrown, so the row is still added with MAKE_DATE
                // empty and parsing continues.
                if (!Convert.IsDBNull(row[7]))//生产日期
                {
                    try
                    {
                        rowSave[7] = Convert.ToDateTime(row[7]);
                    }
                    catch
                    {
                        try
                        {
                            // The yyyy-MM-dd string goes into a DateTime column, which converts
                            // the text back into a DateTime value.
                            rowSave[7] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[7])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // A later row that parses cleanly does not clear this hint, so after
                            // the loop it names the last row that failed here.
                            ReadFailHint = "进货数据中的“生产日期”列的第" + i + "行有误！";
                        }
                    }
                }
                if (!Convert.IsDBNull(row[8]))//保质期至
                {
                    try
                    {
                        rowSave[8] = Convert.ToDateTime(row[8]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[8] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[8])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // Same lenient handling as the production date: the hint is recorded
                            // and VALIDITY_DATE is left empty, but the row is kept.
                            ReadFailHint = "进货数据中的“保质期至”列的第" + i + "行有误！";
                        }
                    }
                }
                if (!Convert.IsDBNull(row[9]))//生产厂家
                {
                    rowSave[9] = row[9].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[10]))//出厂
                {
                    rowSave[10] = row[10].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[11]))//规格
                {
                    rowSave[11] = row[11].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[12]))//单位
                {
                    rowSave[12] = row[12].ToString().Trim();
                }
                try
                {
                    // Quantity stays strict: a blank or non-numeric cell throws, and ReadHExcel
                    // returns false.
                    rowSave[13] = Convert.ToDouble(row[13]);//进货数量
                }
                catch
                {
                    ReadFailHint = "进货数据中的“进货数量”列的第" + i + "行有误！";
                    throw;
                }
                if (!Convert.IsDBNull(row[14]))//供应商名称
                {
                    rowSave[14] = row[14].ToString().Trim();
                }
                
                table.Rows.Add(rowSave);
                i++;
            }
            // An all-blank sheet yields null, like MAParseStockDataSet.
            if (table.Rows.Count >= 1)
            {
                newStockDS.Tables.Add(table); 
            }
            else
                return null;
            return newStockDS;
        }

        /// <summary>
        /// 将从Excel文件中读取的销售数据集转化为表结构和数据库中相同的销售数据集。
        /// </summary>
        /// <param name="saleDS">从Excel文件中读取的销售数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet HParseSaleDataSet(DataSet saleDS)
        {
            DataSet newSaleDS = new DataSet();
            // A null input means the sheet was absent. A header-only sheet yields an empty table.
            if (saleDS == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // This is the HParseStockDataSet layout without PROVIDER_NAME, so it has fourteen
            // columns and QTY is last.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("BILL_DATE",typeof(DateTime)),
                new DataColumn("BILL_CODE",typeof(string)),
                new DataColumn("GOODS_CODE",typeof(string)),
                new DataColumn("GOODS_NAME",typeof(string)),
                new DataColumn("INPUT_CODE",typeof(string)),
                new DataColumn("FUNCTION",typeof(string)),
                new DataColumn("PASS_NO",typeof(string)),
                new DataColumn("MAKE_DATE",typeof(DateTime)),
                new DataColumn("VALIDITY_DATE",typeof(DateTime)),
                new DataColumn("PACK_FACT_NAME",typeof(string)),
                new DataColumn("FACT_NAME",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double))
            });
            int i = 1;
            string date;
            foreach (DataRow row in saleDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                // The blank-row test uses the bill date in column 0.
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                try
                {
                    date = Convert.ToString(row[0]);
                    rowSave[0] = Convert.ToDateTime(date);//销售日期
                }
                catch
                {
                    try
                    {
                        rowSave[0] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[0]));
                    }
                    catch
                    {
                        ReadFailHint = "销售数据中的“销售日期”列的第" + i + "行有误！";
                        throw;
                    }
                }
                if (i == 2)
                {
                    // SaleDate is taken from column 0 here, not from column 1 as in the other two
                    // sale parsers.
                    this.SaleDate = Convert.ToDateTime(rowSave[0]).Date;
                }

                if (!Convert.IsDBNull(row[1]))//单据编码
                {
                    rowSave[1] = row[1].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[2]))//物料编码
                {
                    rowSave[2] = row[2].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[3]))//物料名称
                {
                    rowSave[3] = row[3].ToString().Trim();
                }
                
                if (!Convert.IsDBNull(row[4]))//输入码
                {
                    rowSave[4] = row[4].ToString().Trim();
                }
                
                if (!Convert.IsDBNull(row[5]))//功能
                {
                    rowSave[5] = row[5].ToString().Trim();
                }
                if(!Convert.IsDBNull(row[6]))//批号
                {
                    rowSave[6] = row[6].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[7]))//生产日期
                {
                    try
                    {
                        rowSave[7] = Convert.ToDateTime(row[7]);
                    }
                    catch
                    {
                        try
                        {
                            rowSave[7] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[7])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // Lenient like the stock parser: the hint is recorded, MAKE_DATE stays
                            // empty, and the row is kept.
                            ReadFailHint = "销售数据中的“生产日期”列的第" + i + "行有误！";
                        }
                    }
                }
                if (!Convert.IsDBNull(row[8]))//保质期至
                {
                    try
                    {
                        rowSave[8] = Convert.ToDateTime(row[8]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[8] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[8])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // Same lenient handling for VALIDITY_DATE.
                            ReadFailHint = "销售数据中的“保质期至”列的第" + i + "行有误！";
                        }
                    }
                }
                if (!Convert.IsDBNull(row[9]))//生产厂家
                {
                    rowSave[9] = row[9].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[10]))//出厂
                {
                    rowSave[10] = row[10].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[11]))//规格
                {
                    rowSave[11] = row[11].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[12]))//单位
                {
                    rowSave[12] = row[12].ToString().Trim();
                }
                try
                {
                    // A blank or non-numeric quantity throws, and the hint names the row.
                    rowSave[13] = Convert.ToDouble(row[13]);//销售数量
                }
                catch
                {
                    ReadFailHint = "销售数据中的“销售数量”列的第" + i + "行有误！";
                    throw;
                }
                table.Rows.Add(rowSave);
                i++;
            }
            // The DataSet is returned even when no row was kept.
            newSaleDS.Tables.Add(table); 
            return newSaleDS;
        }

        /// <summary>
        /// 将从Excel文件中读取的库存数据集转化为表结构和数据库中相同的库存数据集。
        /// </summary>
        /// <param name="storeDS">从Excel文件中读取的库存数据集。</param>
        /// <returns>转换后的数据集。</returns>
        private DataSet HParseStoreDataSet(DataSet storeDS)
        {
            DataSet newStoreDS = new DataSet();
            if (storeDS == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            DataColumnCollection tableColl = table.Columns;
            // There are twelve columns; both dates are DateTime columns and QTY is last.
            tableColl.AddRange(new DataColumn[]{
                new DataColumn("GOODS_CODE",typeof(string)),
                new DataColumn("GOODS_NAME",typeof(string)),
                new DataColumn("INPUT_CODE",typeof(string)),
                new DataColumn("FUNCTION",typeof(string)),
                new DataColumn("PASS_NO",typeof(string)),
                new DataColumn("MAKE_DATE",typeof(DateTime)),
                new DataColumn("VALIDITY_DATE",typeof(DateTime)),
                new DataColumn("PACK_FACT_NAME",typeof(string)),
                new DataColumn("FACT_NAME",typeof(string)),
                new DataColumn("SPEC",typeof(string)),
                new DataColumn("UNIT",typeof(string)),
                new DataColumn("QTY",typeof(double))
            });
            int i = 1;
            foreach (DataRow row in storeDS.Tables[0].Rows)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                if (Convert.IsDBNull(row[0]))
                {
                    continue;
                }
                DataRow rowSave = table.NewRow();
                // Direct cast; an item code returned as a number throws InvalidCastException
                // uncaught.
                rowSave[0] = (string)row[0];//物料编码
                if (!Convert.IsDBNull(row[1]))//物料名称
                {
                    rowSave[1] = row[1].ToString().Trim();
                }

                if (!Convert.IsDBNull(row[2]))//输入码
                {
                    rowSave[2] = row[2].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[3]))//功能
                {
                    rowSave[3] = row[3].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[4]))//批号
                {
                    rowSave[4] = row[4].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[5]))//生产日期
                {
                    try
                    {
                        rowSave[5] = Convert.ToDateTime(row[5]);
                    }
                    catch
                    {
                        try
                        {
                            rowSave[5] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[5])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // Lenient: the hint is recorded, the row is kept, and MAKE_DATE stays
                            // empty.
                            ReadFailHint = "库存数据中的“生产日期”列的第" + i + "行有误！";
                        }
                    }
                }
                if (!Convert.IsDBNull(row[6]))// 保质期至
                {
                    try
                    {
                        rowSave[6] = Convert.ToDateTime(row[6]);//保质期至
                    }
                    catch
                    {
                        try
                        {
                            rowSave[6] = CurrencyMethod.GetDateTimeFromExcelValue(Convert.ToInt32(row[6])).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            // Same lenient handling for VALIDITY_DATE.
                            ReadFailHint = "库存数据中的“保质期至”列的第" + i + "行有误！";
                        }
                    }
                }
                if (!Convert.IsDBNull(row[7]))//生产厂家
                {
                    rowSave[7] = row[7].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[8]))//出厂
                {
                    rowSave[8] = row[8].ToString().Trim();
                }

                if (!Convert.IsDBNull(row[9]))//规格
                {
                    rowSave[9] = row[9].ToString().Trim();
                }
                if (!Convert.IsDBNull(row[10]))//单位
                {
                    rowSave[10] = row[10].ToString().Trim();
                }
                try
                {
                    // A blank quantity is allowed and leaves QTY null. A non-numeric value throws,
                    // and the hint names the row.
                    if (!Convert.IsDBNull(row[11]))
                    {
                        rowSave[11] = Convert.ToDouble(row[11]);//库存数量
                    }
                }
                catch (Exception exc)
                {
                    ReadFailHint = "库存数据中的“库存数量”列的第" + i + "行有误！";
                    throw exc;
                }
                table.Rows.Add(rowSave);
                i++;
            }
            // The DataSet is returned even with an empty table.
            newStoreDS.Tables.Add(table); 
            return newStoreDS;
        }
        #endregion
    }
}
