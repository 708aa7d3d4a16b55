/*
 * Saves DataSets as XML files with their schema in a Data folder under the executing assembly's
 * folder, and reads them back. Serialize and DeSerialize build the same path from a base name, so
 * a file written by one is found by the other. DeSerialize returns null for a missing file or one
 * that fails to parse as XML, rather than throwing.
 */
using System.Data;
using System.IO;
using System.Xml;
using System.Reflection;
namespace EvreVex.FdaDictLib
{
    public class DataSetSerialize
    {
        private static string CurrentDir
        {
            get
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                return dir;
            }
        }
        /// <summary>
        /// 将DataSet序列化
        /// </summary>
        public static void Serialize(DataSet appSet,string FileName)
        {
            // Example: FileName "UNIT_DICT" gives <assembly folder>\Data\UNIT_DICT.data. The Data
            // folder must already exist, or the FileStream constructor throws.
            string fullName = CurrentDir + "\\Data\\" + FileName + ".data";
            using (FileStream fs = new FileStream(fullName, FileMode.Create))
            {
                // FileMode.Create has already truncated the file, so a null set leaves a
                // zero-length file in place of any earlier cache.
                if (appSet != null)
                {
                    appSet.WriteXml(fs, XmlWriteMode.WriteSchema);
                }
            }
        }
        /// <summary>
        /// 将DataSet反序列化
        /// </summary>
        public static DataSet DeSerialize(string FileName)
        {
            DataSet ds = null;
            string fullName = CurrentDir + "\\Data\\" + FileName + ".data";
            if (File.Exists(fullName))
            {
                using (FileStream fs = new FileStream(fullName, FileMode.Open, FileAccess.Read))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // A DTD in the file makes the reader throw XmlException, and the catch below
                    // turns that into a null result. Other I/O errors still propagate.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    try
                    {
                        using (XmlReader reader = XmlReader.Create(fs, settings))
                        {
                            ds = new DataSet();
                            // ReadSchema restores the column types that Serialize stored with
                            // WriteSchema.
                            ds.ReadXml(reader, XmlReadMode.ReadSchema);
                        }
                    }
                    catch (XmlException)
                    {
                        ds = null;
                    }
                }
            }
            return ds;
        }
    }
}
