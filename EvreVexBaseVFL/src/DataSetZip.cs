/*
 * Serializes a DataSet as XML with its inline schema and GZip-compresses it into a byte array for
 * DataSetUnZip to restore. A null DataSet gives null.
 */
using System.Data;
using System.IO;
using System.IO.Compression;
namespace EvreVex.BaseVFL
{
    /// <summary>
    /// 把结果集（含架构的 XML）压缩为字节数组，DataSetUnZip 还原
    /// </summary>
    public class DataSetZip
    {
        public static byte[] GetZipData(DataSet dataSet)
        {
            if (dataSet == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    dataSet.WriteXml(zip, XmlWriteMode.WriteSchema);
                }
                // ToArray runs only after the GZip stream is disposed, because disposing flushes
                // the last compressed block and trailer into ms; reading the buffer earlier would
                // give a truncated archive.
                return ms.ToArray();
            }
        }
    }
}
