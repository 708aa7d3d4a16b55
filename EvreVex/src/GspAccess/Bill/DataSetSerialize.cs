/*
 * Saves a DataSet as XML with its inline schema to a .data file in a Data folder beside the
 * executing assembly, and reads such a file back into a new DataSet. Both methods build the same
 * path from the given name. A missing file gives null rather than an exception.
 */
using System.Data;
using System.IO;
using System.Reflection;
using System.Xml;
namespace EvreVex.GspAccess.Bill
{
    public class DataSetSerialize
    {
        /// <summary>
        /// 返回当前应用程序绝对路径
        /// </summary>
        private static string CurrentDir
        {
            get
            {
                // Uses the directory of the assembly's first module file, so the path does not
                // depend on the process working directory.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="appSet">数据源</param>
        /// <param name="FileName">将要保存的数据源名称</param>
        public static void Serialize(DataSet appSet, string FileName)
        {
            string temppath =CurrentDir+"\\Data\\" + FileName + ".data";
            // FileMode.Create truncates any existing file of that name. The Data folder must
            // already exist, or the FileStream constructor throws.
            using (FileStream fs = new FileStream(temppath, FileMode.Create))
            {
                appSet.WriteXml(fs, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="FileName">将要反序列化的数据源名</param>
        public static DataSet DeSerialize(string FileName)
        {
            DataSet dsReturn = null;
            string temppath = CurrentDir + "\\Data\\" + FileName + ".data"; 
            if (File.Exists(temppath))
            {
                using (FileStream fs = new FileStream(temppath, FileMode.Open))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(fs, settings))
                    {
                        dsReturn = new DataSet();
                        // ReadSchema rebuilds tables and column types from the schema that
                        // WriteSchema stored, so values come back typed rather than as plain
                        // strings.
                        dsReturn.ReadXml(reader, XmlReadMode.ReadSchema);
                    }
                }
            }

            return dsReturn;
        }

    }
}
