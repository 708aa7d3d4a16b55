/*
 * Restores a DataSet from the GZip-compressed XML, inline schema included, that DataSetZip writes.
 * A null array gives null rather than an empty DataSet.
 */
using System.Data;
using System.IO;
using System.IO.Compression;
namespace EvreVex.BaseVFL
{
    /// <summary>
    /// 由 DataSetZip 压缩的字节数组还原结果集
    /// </summary>
    public class DataSetUnZip
    {
        public static DataSet GetDataSetFromBytes(byte[] zipData)
        {
            if (zipData == null)
                return null;
            DataSet dataSet = new DataSet();
            using (GZipStream zip = new GZipStream(new MemoryStream(zipData), CompressionMode.Decompress))
            {
                dataSet.ReadXml(zip, XmlReadMode.ReadSchema);
            }
            return dataSet;
        }
    }
}
