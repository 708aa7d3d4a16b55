/*
 * Static wrappers that fetch corporation data from the CorpWS web service. Each call takes the
 * base URL and token from the shared GolbalService. It reuses the cached client from
 * ServiceHelper. Calls that return data unpack the byte array into a DataSet with
 * DataSetUnZip.GetDataSetFromBytes.
 */
using System.Data;

using EvreVex.BaseLib;
using EvreVex.BaseVFL;

namespace EvreVex.FdaDictLib
{
    public class CorpProc
    {
        /// <summary>
        /// Takes the same class, licence number and input-code filter as GetCorpPageData and
        /// returns the service's integer result unchanged.
        /// </summary>
        public static int GetCorpPageSum(int corpClass, string licNo, string inputCode)
        {
            GolbalService dGs = GolbalService.GetGolbalService();
            CorpWS.CorpWS corp = ServiceHelper.GetCorpService(dGs.PubWebServiceURL);
            return corp.GetCorpSumLine(dGs.Token, corpClass, licNo, inputCode);
        }

        /// <summary>
        /// pageNum and pageRow go to the service as given; this method does no range checking and
        /// returns whatever tables the service packed.
        /// </summary>
        public static DataSet GetCorpPageData(int pageNum, int pageRow, int corpClass, string licNo, string inputCode)
        {
            GolbalService dGs = GolbalService.GetGolbalService();
            CorpWS.CorpWS corp = ServiceHelper.GetCorpService(dGs.PubWebServiceURL);
            byte[] buff = corp.GetCorpPageData(dGs.Token, pageNum, pageRow, corpClass, licNo, inputCode);
            DataSet ds = DataSetUnZip.GetDataSetFromBytes(buff);
            return ds;
        }

        public static CorpInfo GetCorpInfo(int CorpId)
        {
            GolbalService gs = GolbalService.GetGolbalService();
            CorpWS.CorpWS corp = ServiceHelper.GetCorpService(gs.PubWebServiceURL);
            byte[] buff = corp.GetCorpInfo1(gs.Token, CorpId);
            DataSet ds = DataSetUnZip.GetDataSetFromBytes(buff);
            // Returns null when the DataSet has no tables or its first table has no rows; if
            // several rows come back, only the first becomes the CorpInfo.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return new CorpInfo(ds.Tables[0].Rows[0]);
            }
            return null;
        }
    }
}
