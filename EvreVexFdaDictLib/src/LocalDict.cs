/*
 * Keeps the shared dictionary DataSets in static fields and fills them from web services or from
 * local cache files. NewDictDownLoad chooses the path from the global online flag. Online, it
 * unpacks a downloaded package into four tables, writes each to a cache file, and then reads the
 * lazy properties so that the region, shape, unit and company-class dictionaries are fetched too.
 * Offline, it reads nine cache files through DataSetSerialize. The lazy properties download only
 * when online and their field is null; otherwise they reread the cache file. GetShapeName reads
 * the shape field directly and depends on one of those paths having filled it.
 */
using System;
using EvreVex.FdaDictLib.DictDownWS;
using EvreVex.BaseLib;
using System.IO;
using System.Reflection;
using EvreVex.BaseVFL;
using System.Xml;
using System.Windows.Forms;
using System.Data;

namespace EvreVex.FdaDictLib
{
    public class LocalDict
    {
        #region 数据项
        private static string CurrentDir
        {
            get
            {
                // This is the folder of this assembly's module, not the working directory. The
                // cache files and DictConfig.vallerel live under it.
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                return dir;
            }
        }
        /// <summary>
        /// The flag is read from the global service on every access, so a status change between
        /// calls switches the branch that the lazy properties take.
        /// </summary>
        private static bool IsOnlineStatus
        {
            get
            {
                GolbalService gs=GolbalService.GetGolbalService();
                return gs.OnlineStatus;
            }
        }

        #region 公共数据项
        /// <summary>
        /// 科室列表
        /// </summary>
        private static DataSet _DeptDs;
        /// <summary>
        /// 医疗机构信息
        /// </summary>
        private static DataSet _CorpDs;
        /// <summary>
        /// 职能分类列表
        /// </summary>
        private static DataSet _FuncClassDs;

        #endregion

        #region 企业类型
        private static DataSet _CorpClassDS;
        private static DataSet _CorpClassDicDS;
        #endregion

        #region 药品数据项
        /// <summary>
        /// 药品类别
        /// </summary>
        private static DataSet _PhamDirDs;
        /// <summary>
        /// 药品分类
        /// </summary>
        private static DataSet _PhamSpecDs;
        /// <summary>
        /// 剂型
        /// </summary>
        private static DataSet _ShapeDictDs;
        /// <summary>
        /// 药品计量单位
        /// </summary>
        private static DataSet _UnitDictDs;
        #endregion

        #region 存储字典
        //区划字典
        private static DataSet _RegionDictDs;

        #endregion
        #endregion

        #region 公共方法
        #region 字典下载

        /// <summary>
        /// 加载字典：联机时从服务端下载，脱机时读取本地数据
        /// </summary>
        public static void NewDictDownLoad()
        {
            // Returns nothing. Results land in the static fields and are read back through the
            // properties below.
            if (IsOnlineStatus)
            {
                OnlineDownLoad();
            }
            else {
                OffLineLoad();
            }
        }
        /// <summary>
        /// 下载字典包，返回二进制数据
        /// </summary>
        public static byte[] DictDownLoad()
        {
            // Returns the raw package bytes only. No field or cache file changes, and service
            // exceptions reach the caller instead of a message box.
            GolbalService gs = GolbalService.GetGolbalService();
            DictDownWS.DictDownWS ws = ServiceHelper.GetDictDownService(gs.PubWebServiceURL);
            return ws.DownLoadPub(gs.Token);
        }
        /// <summary>
        /// （脱机状态时）加载本地数据
        /// </summary>
        private static void OffLineLoad()
        {
            // A missing or malformed file leaves its field null. Any other exception stops the
            // sequence, so fields after the failing read keep their previous values, and the error
            // is shown rather than thrown.
            try
            {
                _FuncClassDs = DataSetSerialize.DeSerialize("FUNC_CLASS");
                _DeptDs = DataSetSerialize.DeSerialize("DEPT_ORGAN");
                _CorpDs = DataSetSerialize.DeSerialize("CORPORATION");
                _CorpClassDS = DataSetSerialize.DeSerialize("CORP_CLASS");
                _RegionDictDs = DataSetSerialize.DeSerialize("REGION_DICT");
                _ShapeDictDs = DataSetSerialize.DeSerialize("SHAPE_DICT");
                _UnitDictDs = DataSetSerialize.DeSerialize("UNIT_DICT");
                _CorpClassDicDS = DataSetSerialize.DeSerialize("CORP_CLASS_DIC");
                _PhamDirDs = DataSetSerialize.DeSerialize("PHAM_DIR");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// （联机状态时）下载整个字典包
        /// </summary>
        private static void OnlineDownLoad()
        {
            try
            {
                // This must run before any Serialize call, because writing a cache file fails when
                // the Data folder is missing.
                if (!Directory.Exists(CurrentDir + "\\Data\\"))
                {
                    Directory.CreateDirectory(CurrentDir + "\\Data\\");
                }
                GolbalService gs = GolbalService.GetGolbalService();
                DictDownWS.DictDownWS ws = ServiceHelper.GetDictDownService(gs.PubWebServiceURL);
                byte[] outstream = ws.DownLoadPub(gs.Token);
                DataSet dsAll = DataSetUnZip.GetDataSetFromBytes(outstream);
                // Only CORPORATION, DEPT_ORGAN, FUNC_CLASS and PHAM_DIR are taken from this package. A table
                // absent from it leaves the previous field and cache file unchanged.
                ProcessDataSetByte(dsAll);
                #region 编辑器关联字典预加载
                // These property reads are there only to trigger each lazy load, which downloads
                // or reads the cache file. The region, shape, unit and company-class dictionaries
                // download only when online and their field is null.
                DataSet rDict = RegionDictDataSet;
                DataSet flDict = FuncClassDataSet;
                DataSet shDict = ShapeDictDs;
                DataSet phDict = PhamUnitDataSet;
                DataSet cocl = CorpClassDS;
                DataSet coclic = CorpClassDicDS;
                #endregion
            }
            catch (Exception ex)
            {
                // Network, unpacking and file errors are all shown as a warning and swallowed, so
                // the caller cannot tell that loading failed. Fields assigned before the failure
                // keep their new values.
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 处理从服务端返回的数据
        /// </summary>
        private static void ProcessDataSetByte(DataSet ds)
        {
            //医疗机构
            if (DTProc.isDataSetExistTable(ds, "CORPORATION"))
            {
                // The table is copied because a DataTable can belong to only one DataSet, so
                // adding the one still held by ds would throw.
                DataTable dtable = ds.Tables["CORPORATION"].Copy();
                // This replaces the reference rather than modifying the old set, so code that kept
                // the previous DataSet still sees the old rows.
                _CorpDs = new DataSet();
                _CorpDs.Tables.Add(dtable);
                // The cache file holds just this one table with its schema, which is the shape
                // OffLineLoad reads back.
                DataSetSerialize.Serialize(_CorpDs, "CORPORATION");
            }
            //科室
            if (DTProc.isDataSetExistTable(ds, "DEPT_ORGAN"))
            {
                DataTable dtable = ds.Tables["DEPT_ORGAN"].Copy();
                _DeptDs = new DataSet();
                _DeptDs.Tables.Add(dtable);
                DataSetSerialize.Serialize(_DeptDs, "DEPT_ORGAN");
            }
            //职能
            if (DTProc.isDataSetExistTable(ds, "FUNC_CLASS"))
            {
                DataTable dtable = ds.Tables["FUNC_CLASS"].Copy();
                _FuncClassDs = new DataSet();
                _FuncClassDs.Tables.Add(dtable);
                DataSetSerialize.Serialize(_FuncClassDs, "FUNC_CLASS");
            }
            //药品通用名
            if (DTProc.isDataSetExistTable(ds, "PHAM_DIR"))
            {
                DataTable dtable = ds.Tables["PHAM_DIR"].Copy();
                _PhamDirDs = new DataSet();
                _PhamDirDs.Tables.Add(dtable);
                DataSetSerialize.Serialize(_PhamDirDs, "PHAM_DIR");
            }
        }
        /// <summary>
        /// Returns "2000-01-01" when the config file is absent and the Parm1 text when it is
        /// present. It returns an empty string on any failure, such as malformed XML or a missing
        /// Config/Parm1 node, where node is null and the InnerText read throws.
        /// </summary>
        private static string LastDate
        {
            get
            {
                try
                {
                    string lastDate = "2000-01-01";
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, loading does not fetch external resources that the file
                    // refers to.
                    xmlDoc.XmlResolver = null;
                    if (File.Exists(CurrentDir + "\\DictConfig.vallerel"))
                    {
                        xmlDoc.Load(CurrentDir + "\\DictConfig.vallerel");
                        XmlNode node = xmlDoc.SelectSingleNode("Config/Parm1");
                        lastDate = node.InnerText;
                    }
                    return lastDate;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Updates Parm1 in place when the config file exists, and otherwise creates a Config root
        /// holding one Parm1. It returns true on success; the catch rethrows, so every failure
        /// reaches the caller, including an existing file without Parm1.
        /// </summary>
        private static bool WriteLastDate(DateTime lastDate)
        {
            try
            {
                string currentDir = LocalDict.CurrentDir;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                if (File.Exists(CurrentDir + "\\DictConfig.vallerel"))
                {
                    xmlDoc.Load(currentDir + "\\DictConfig.vallerel");
                    XmlNode node = xmlDoc.SelectSingleNode("Config/Parm1");
                    // DateTime.ToString uses the current culture, so the text that LastDate later
                    // returns depends on the machine's settings, not on the yyyy-MM-dd form of its
                    // default.
                    node.InnerText = lastDate.ToString();
                    xmlDoc.Save(currentDir + "\\DictConfig.vallerel");
                }
                else
                {
                    xmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Config></Config>");
                    XmlNode newElem = xmlDoc.CreateNode(XmlNodeType.Element, "Parm1", "");
                    newElem.InnerText = lastDate.ToString();
                    XmlElement root = xmlDoc.DocumentElement;
                    root.AppendChild(newElem);
                    xmlDoc.Save(CurrentDir + "\\DictConfig.vallerel");
                }
                return true;
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region 属性
        /// <summary>
        /// 科室列表
        /// </summary>
        public static DataSet DeptDataSet
        {
            // This returns the field as it is, with no lazy load. It stays null until
            // NewDictDownLoad fills it, and the same holds for the corporation, drug-directory and
            // function-class properties.
            get
            {
                return _DeptDs;
            }
        }
        /// <summary>
        /// 医疗机构信息
        /// </summary>
        public static DataSet CorpDataSet
        {
            get
            {
                return _CorpDs;
            }
        }

        /// <summary>
        /// 药品类别
        /// </summary>
        public static DataSet PhamDirDataSet
        {
            get { return _PhamDirDs; }
        }
        /// <summary>
        /// 药品分类
        /// </summary>
        public static DataSet PhamSpecDataSet
        {
            get { return _PhamSpecDs; }
        }
        
        /// <summary>
        /// 区划字典
        /// </summary>
        public static DataSet RegionDictDataSet
        {
            get
            {
                // Online with a null field and an empty service URL, neither branch runs, so the
                // property returns null without reading the cache file.
                if (_RegionDictDs == null && IsOnlineStatus)
                {
                    GolbalService gs = GolbalService.GetGolbalService();
                    if (!String.IsNullOrEmpty(gs.PubWebServiceURL))
                    {
                        DictDownWS.DictDownWS ws = ServiceHelper.GetDictDownService(gs.PubWebServiceURL);
                        _RegionDictDs = DataSetUnZip.GetDataSetFromBytes(ws.GetRegionDict(gs.Token));
                        // Writing the file straight away lets offline runs, and later accesses
                        // through the else branch, read the same data.
                        DataSetSerialize.Serialize(_RegionDictDs, "REGION_DICT");
                    }
                }
                else
                {
                    // The else branch runs when offline or when the field is already set, so every
                    // access after the download rereads REGION_DICT from disk.
                    _RegionDictDs = DataSetSerialize.DeSerialize("REGION_DICT");
                }
                return _RegionDictDs;
            }
        }

        /// <summary>
        /// 职能分类列表
        /// </summary>
        public static DataSet FuncClassDataSet
        {
            get
            {
                return _FuncClassDs;
            }
        }

        /// <summary>
        /// 药品剂型
        /// </summary>
        public static DataSet ShapeDictDs
        {
            get
            {
                if (_ShapeDictDs == null && IsOnlineStatus)
                {
                    GolbalService gs = GolbalService.GetGolbalService();
                    DrugWS.DrugWS ws = ServiceHelper.GetDrugService(gs.PubWebServiceURL);
                    // The drug service returns compressed bytes, which DataSetUnZip turns back
                    // into a DataSet before caching.
                    _ShapeDictDs = DataSetUnZip.GetDataSetFromBytes(ws.GetPhamShapeDataSet(gs.Token));
                    DataSetSerialize.Serialize(_ShapeDictDs, "SHAPE_DICT");
                }
                else
                {
                    // Each access while the field is set, or while offline, reloads it from the
                    // cache file. If that file is missing or malformed, this returns null and the
                    // next access online downloads again.
                    _ShapeDictDs = DataSetSerialize.DeSerialize("SHAPE_DICT");
                }
                return _ShapeDictDs;
            }
        }
         
        /// <summary>
        /// 药品计量单位
        /// </summary>
        public static DataSet PhamUnitDataSet
        {
            get
            {
                if (_UnitDictDs == null && IsOnlineStatus)
                {
                    GolbalService gs = GolbalService.GetGolbalService();
                    DrugWS.DrugWS ws = ServiceHelper.GetDrugService(gs.PubWebServiceURL);
                    // Same pattern as ShapeDictDs: download once while the field is null, then
                    // reread UNIT_DICT from disk on each later access.
                    _UnitDictDs = DataSetUnZip.GetDataSetFromBytes(ws.GetPhamUnitDataSet(gs.Token));
                    DataSetSerialize.Serialize(_UnitDictDs, "UNIT_DICT");
                }
                else
                {
                    _UnitDictDs = DataSetSerialize.DeSerialize("UNIT_DICT");
                }
                return _UnitDictDs;
            }
        }
        /// <summary>
        /// 企业类型
        /// </summary>
        public static DataSet CorpClassDS
        {
            get
            {
                if (_CorpClassDS == null && IsOnlineStatus)
                {
                    GolbalService gs = GolbalService.GetGolbalService();
                    CorpWS.CorpWS ws = ServiceHelper.GetCorpService(gs.PubWebServiceURL);
                    // The company service returns a DataSet directly, so no unzip step is needed,
                    // unlike the region, shape and unit dictionaries.
                    _CorpClassDS = ws.GetCorpClass(gs.Token);
                    DataSetSerialize.Serialize(_CorpClassDS, "CORP_CLASS");
                }
                else {
                    _CorpClassDS = DataSetSerialize.DeSerialize("CORP_CLASS");
                }
                return _CorpClassDS;
            }
        }
        /// <summary>
        /// 经营范围
        /// </summary>
        public static DataSet CorpClassDicDS
        {
            get
            {
                if (_CorpClassDicDS == null && IsOnlineStatus)
                {
                    GolbalService gs = GolbalService.GetGolbalService();
                    CorpWS.CorpWS ws = ServiceHelper.GetCorpService(gs.PubWebServiceURL);
                    // Same flow as CorpClassDS, writing to the separate CORP_CLASS_DIC cache file.
                    _CorpClassDicDS = ws.GetCorpClassDic(gs.Token);
                    DataSetSerialize.Serialize(_CorpClassDicDS, "CORP_CLASS_DIC");
                }
                else
                {
                    _CorpClassDicDS = DataSetSerialize.DeSerialize("CORP_CLASS_DIC");
                }
                return _CorpClassDicDS;
            }
        }
        #endregion

        #region 其他转换方法

        /// <summary>
        /// 转换剂型代码到名称
        /// </summary>
        /// <param name="shapeId">剂型代码</param>
        /// <returns>剂型名称</returns>
        public static string GetShapeName(string shapeId)
        {
            string shapeName = "";
            // This reads the field, not the ShapeDictDs property, so it triggers no download or
            // file read. It returns "" until OffLineLoad or an access to ShapeDictDs has filled
            // the field.
            if (_ShapeDictDs == null || _ShapeDictDs.Tables.Count == 0 || _ShapeDictDs.Tables[0].Rows.Count == 0) return "";
            string tmpValue = "";
            // Only the first table is scanned, in row order, and the first matching row wins.
            foreach (DataRow dr in _ShapeDictDs.Tables[0].Rows)
            {
                // A DBNull SHAPE_ID becomes "", so shapeId "" matches such a row, while a null
                // shapeId never matches and yields "". Example: with rows whose SHAPE_ID is "01"
                // and "02", shapeId "02" returns the second row's SHAPE_NAME.
                tmpValue = dr["SHAPE_ID"] == DBNull.Value ? "" : dr["SHAPE_ID"].ToString();
                if (tmpValue == shapeId)
                {
                    shapeName = dr["SHAPE_NAME"] == DBNull.Value ? "" : dr["SHAPE_NAME"].ToString();
                    break;
                }
            }
            return shapeName;
        }
        #endregion

        #endregion
    }
}
