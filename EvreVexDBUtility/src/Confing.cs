/*
 * Stores a few string settings in an XML file named DataGetConfig.asbx beside the executing
 * assembly's module, with a static getter and setter for each setting. Every accessor takes the
 * same path. If the file is missing, CreatConfigFile writes a root Config element with four
 * default children. The file is then loaded, one child of Config is read or overwritten, and a
 * setter saves the whole document back. Nothing is cached, so each call re-reads the file.
 * Numbered overloads keep one CnnClass and CnnStr element per integer and create each one on its
 * first write.
 */
using System.Xml;
using System.IO;

namespace EvreVex.DBUtility
{
    /// <summary>
    /// Holds only static members, and all of them work on the same file built from filepath.
    /// </summary>
    public class Confing
    {
        /// <summary>
        /// Builds the default document in memory and saves it over any file already at the path, so
        /// callers run it only after File.Exists has returned false. It writes only CnnClass,
        /// CnnStr, PhamSqlStr and CorpSqlStr. DataGetUpLoad and the numbered elements are added
        /// later by their own setters. Failures reach the caller because the catch only rethrows,
        /// and true is the only value ever returned.
        /// </summary>
        private static bool CreatConfigFile()
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // A null resolver stops the document from fetching external DTDs or entities, and
                // every load in this class sets it the same way.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Config></Config>");
                XmlNode xe_i = xmldoc.CreateNode(XmlNodeType.Element, "CnnClass", "");
                // The connection class and string start empty, so GetCnnCla and GetCnnStr return
                // an empty string until a setter stores a value.
                xe_i.InnerText = "";
                XmlNode xe_j = xmldoc.CreateNode(XmlNodeType.Element, "CnnStr", "");
                xe_j.InnerText = "";
                XmlNode xe_k = xmldoc.CreateNode(XmlNodeType.Element, "PhamSqlStr", "");
                // The default query text lists column names, each followed by an inline comment,
                // and ends with FROM and a space, so the stored text stops before any table name.
                xe_k.InnerText = @"SELECT 
 ENP_CODE,    /*药品代码*/
  ENP_NAME,   /*药品名称*/ 
 ENP_SPEC,    /*规格    */
 ENP_PASS_NO, /*批准文号*/
 ENP_FACTORY, /*生产厂  */
 INPUT_CODE   /*输入码  */
 FROM ";
                XmlNode xe_h = xmldoc.CreateNode(XmlNodeType.Element, "CorpSqlStr", "");
                // Has the same shape as the PhamSqlStr default: a column list that ends at FROM
                // and a space.
                xe_h.InnerText = @"SELECT 
 ENP_CODE,    /*往来单位代码*/
 ENP_NAME,    /*往来单位名称*/
 ENP_PASS_NO, /*许可证号*/
 ENP_TYPE,    /*企业类型*/
 ADDRESS,     /*地址*/
 REGION,      /*地区编号(邮编)*/
 LINK_MAN,    /*联系人*/
 LINK_TEL,    /*联系电话*/
 INPUT_CODE   /*助记码*/
 FROM ";
                // Children are appended in this order, which is the order they take in the saved
                // file.
                XmlElement xeRoot = xmldoc.DocumentElement;
                xeRoot.AppendChild(xe_i);
                xeRoot.AppendChild(xe_j);
                xeRoot.AppendChild(xe_k);
                xeRoot.AppendChild(xe_h);
                // The file name is joined to filepath with a backslash, the Windows path
                // separator.
                xmldoc.Save(filepath + "\\DataGetConfig.asbx");
                return true;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Holds the directory of the first module of the executing assembly, set once when the
        /// class is first used; every file access in this class builds its path from it.
        /// </summary>
        static string filepath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        #region 界面连接字符串
        /// <summary>
        /// 设置界面连接类
        /// </summary>
        /// <param name="value"></param>
        public static void SetCnnCla(string value)
        {
            // Every accessor follows this create-if-missing then check-again pattern, so the first
            // call on a machine without the file writes the default document before it is read or
            // written.
            if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                CreatConfigFile();
            }
            if (File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                // The path is relative to the document node, so it matches only a CnnClass child
                // directly under the Config root. The assignment below needs that element to
                // exist, and CreatConfigFile ensures it does in a new file.
                XmlNode xe_i = xmldoc.SelectSingleNode("Config/CnnClass");
                xe_i.InnerText = value;
                // Saving rewrites the whole file, so every other setting is written back exactly
                // as it was loaded.
                xmldoc.Save(filepath + "\\DataGetConfig.asbx");
            }
        }
        /// <summary>
        /// 获取界面连接类字符串
        /// </summary>
        /// <returns></returns>
        public static string GetCnnCla()
        {
            // Stays an empty string when the file still does not exist after the create attempt.
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/CnnClass");
                    // A missing CnnClass element gives null here, while the numbered overload
                    // gives an empty string for a missing element.
                    if (xe_i != null)
                    {
                        value = xe_i.InnerText;
                    }
                    else
                    {
                        value = null;
                    }
                }
            }
            catch
            {                
                // The bare rethrow keeps the original exception and stack trace, so load errors
                // such as a malformed file reach the caller.
                throw;
            }
            return value;
        }
        /// <summary>
        /// 设置界面的连接字符串
        /// </summary>
        /// <param name="value"></param>
        public static void SetCnnStr(string value)
        {
            if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                CreatConfigFile();
            }
            if (File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                XmlNode xe_i = xmldoc.SelectSingleNode("Config/CnnStr");
                xe_i.InnerText = value;
                xmldoc.Save(filepath + "\\DataGetConfig.asbx");
            }
        }
        /// <summary>
        /// 获取界面的连接字符串
        /// </summary>
        /// <returns></returns>
        public static string GetCnnStr()
        {
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/CnnStr");
                    // There is no null check here, so the CnnStr element must be present, as it is
                    // in any file made by CreatConfigFile.
                    value = xe_i.InnerText;
                }
            }
            catch
            {                
                throw;
            }
            return value;
        }
        #endregion

        #region 药品查询SQL字符串
        /// <summary>
        /// 设置药品查询Sql字符串
        /// </summary>
        /// <param name="value"></param>
        public static void SetPhamStr(string value)
        {
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    // Replaces the whole PhamSqlStr text, including the default column list; the
                    // SQL is stored as given, with no validation.
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/PhamSqlStr");
                    xe_i.InnerText = value;
                    xmldoc.Save(filepath + "\\DataGetConfig.asbx");
                }
            }
            catch
            {               
                throw;
            }
        }
        /// <summary>
        /// 获取药品查询字符串
        /// </summary>
        /// <returns></returns>
        public static string GetPhamStr()
        {
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/PhamSqlStr");
                    // Returns the stored text exactly, including the inline comments and line
                    // breaks of the default query.
                    value = xe_i.InnerText;
                }
            }
            catch
            {               
                throw;
            }
            return value;
        }
        #endregion

        #region 往来单位查询字符串
        public static void SetCorpStr(string value)
        {
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    // Follows the same pattern as SetPhamStr, but for the CorpSqlStr element.
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/CorpSqlStr");
                    xe_i.InnerText = value;
                    xmldoc.Save(filepath + "\\DataGetConfig.asbx");
                }
            }
            catch
            {                
                throw;
            }
        }
        public static string GetCorpStr()
        {
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/CorpSqlStr");
                    value = xe_i.InnerText;
                }
            }
            catch
            {
                throw;
            }
            return value;
        }
        #endregion

        #region 上传转发系统
        /// <summary>
        /// Unlike the other unnumbered setters, this one creates DataGetUpLoad under the root on
        /// its first write, because CreatConfigFile never writes that element.
        /// </summary>
        public static void SetDataGetUpLoad(string value)
        {
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/DataGetUpLoad");
                    if (xe_i == null)
                    {
                        xe_i = xmldoc.CreateNode(XmlNodeType.Element, "DataGetUpLoad", "");
                        XmlElement xeRoot = xmldoc.DocumentElement;
                        xeRoot.AppendChild(xe_i);
                    }
                    xe_i.InnerText = value;
                    xmldoc.Save(filepath + "\\DataGetConfig.asbx");
                }
            }
            catch
            {                
                throw;
            }
        }

        public static string GetDataGetUpLoad()
        {
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    XmlNode xe_i = xmldoc.SelectSingleNode("Config/DataGetUpLoad");
                    if (xe_i != null)
                    {
                        value = xe_i.InnerText;
                    }
                    else
                    {
                        // "0" is the result for any file where SetDataGetUpLoad has not yet
                        // written the element, including a newly created one.
                        value = "0";
                    }
                }
            }
            catch
            {
            }
            // The empty catch above discards exceptions, so a failed create, load or parse returns
            // the initial empty string instead of throwing.
            return value;
        }
        #endregion       

        #region 新的注册文件
        /// <summary>
        /// 设置界面连接类
        /// </summary>
        /// <param name="value"></param>
        public static void SetCnnCla(string value, int DataClass)
        {
            if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                CreatConfigFile();
            }
            if (File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(filepath + "\\DataGetConfig.asbx");

                // DataClass 3 gives the path Config/CnnClass3. DataClass 0 gives CnnClass0, which
                // is separate from the plain CnnClass element used by the single-argument
                // overloads.
                string strCnn = "Config/CnnClass" + DataClass.ToString();
                XmlNode xe_i = xmldoc.SelectSingleNode(strCnn);
                // Numbered elements are not part of the default file, so the first write for each
                // DataClass creates its element under Config, and later writes overwrite its text.
                if (xe_i == null)
                {
                    XmlNode xeRoot = xmldoc.SelectSingleNode("Config");
                    XmlNode xe_temp = xmldoc.CreateNode(XmlNodeType.Element, "CnnClass" + DataClass.ToString(), "");
                    xe_temp.InnerText = value;
                    xeRoot.AppendChild(xe_temp);
                }
                else
                {
                    xe_i.InnerText = value;
                }

                xmldoc.Save(filepath + "\\DataGetConfig.asbx");
            }
        }
        /// <summary>
        /// 获取界面连接类字符串
        /// </summary>
        /// <returns></returns>
        public static string GetCnnCla(int DataClass)
        {
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    string strCnn = "Config/CnnClass" + DataClass.ToString();
                    XmlNode xe_i = xmldoc.SelectSingleNode(strCnn);
                    // An unset DataClass reads as an empty string, the same result as an element
                    // that exists but is empty.
                    if (xe_i == null)
                    {
                        value = "";
                    }
                    else
                    {
                        value = xe_i.InnerText;
                    }
                }
            }
            catch
            {
                throw;
            }
            return value;
        }

        /// <summary>
        /// 设置界面的连接字符串
        /// </summary>
        /// <param name="value"></param>
        public static void SetCnnStr(string value, int DataClass)
        {
            if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                CreatConfigFile();
            }
            if (File.Exists(filepath + "\\DataGetConfig.asbx"))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(filepath + "\\DataGetConfig.asbx");

                // Uses the same naming rule as SetCnnCla, so DataClass 2 targets Config/CnnStr2.
                string strCnn = "Config/CnnStr" + DataClass.ToString();
                XmlNode xe_i = xmldoc.SelectSingleNode(strCnn);

                if (xe_i == null)
                {
                    XmlNode xeRoot = xmldoc.SelectSingleNode("Config");
                    XmlNode xe_temp = xmldoc.CreateNode(XmlNodeType.Element, "CnnStr" + DataClass.ToString(), "");
                    xe_temp.InnerText = value;
                    xeRoot.AppendChild(xe_temp);
                }
                else
                {
                    xe_i.InnerText = value;
                }

                xmldoc.Save(filepath + "\\DataGetConfig.asbx");
            }
        }
        /// <summary>
        /// 获取界面的连接字符串
        /// </summary>
        /// <returns></returns>
        public static string GetCnnStr(int DataClass)
        {
            string value = "";
            try
            {
                if (!File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    CreatConfigFile();
                }
                if (File.Exists(filepath + "\\DataGetConfig.asbx"))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filepath + "\\DataGetConfig.asbx");
                    // A missing numbered element gives an empty string, the same as
                    // GetCnnCla(int).
                    string strCnn = "Config/CnnStr" + DataClass.ToString();
                    XmlNode xe_i = xmldoc.SelectSingleNode(strCnn);
                    if (xe_i == null)
                    {
                        value = "";
                    }
                    else
                    {
                        value = xe_i.InnerText;
                    }
                }
            }
            catch
            {
                throw;
            }
            return value;
        }
        #endregion
    }
}
