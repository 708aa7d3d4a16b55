/*
 * Lazily creates and caches one web-service client per type for DrugWS, UpconfigWS, CorpWS and
 * DictDownWS. Each client's Url is the base URL joined with its .asmx name. Only the first call's
 * svrUrl is used: later calls return the cached client whatever URL they pass. The static fields
 * are checked and set without locking.
 */
namespace EvreVex.FdaDictLib
{
    internal class ServiceHelper
    {
        private static DrugWS.DrugWS m_DrugService = null;
        private static UpconfigWS.UpconfigWS m_UpdataWSService = null;
        private static CorpWS.CorpWS m_CorpService = null;
        private static DictDownWS.DictDownWS m_DictDownService = null;

        /// <summary>
        /// A base of "base" with name CorpWS.asmx gives "base/CorpWS.asmx". A null or empty base
        /// gives string.Empty, which is still stored as the cached client's Url.
        /// </summary>
        private static string GetServiceUrl(string svrUrl, string svrName)
        {
            if (!string.IsNullOrEmpty(svrUrl))
            {
                return svrUrl + "/" + svrName;
            }
            return string.Empty;
        }

        public static DrugWS.DrugWS GetDrugService(string svrUrl)
        {
            if (m_DrugService == null)
            {
                m_DrugService = new EvreVex.FdaDictLib.DrugWS.DrugWS();
                m_DrugService.Url = GetServiceUrl(svrUrl, "DrugWS.asmx");
            }
            return m_DrugService;
        }

        public static UpconfigWS.UpconfigWS GetUpconfigWS(string svrUrl)
        {
            if (m_UpdataWSService == null)
            {
                m_UpdataWSService = new EvreVex.FdaDictLib.UpconfigWS.UpconfigWS();
                m_UpdataWSService.Url = GetServiceUrl(svrUrl, "UpconfigWS.asmx");
            }
            return m_UpdataWSService;
        }

        /// <summary>
        /// This is the client used by CorpProc and CorpClassComboBoxOld, so all of them share one
        /// instance and its Url.
        /// </summary>
        public static CorpWS.CorpWS GetCorpService(string svrUrl)
        {
            if (m_CorpService == null)
            {
                m_CorpService = new EvreVex.FdaDictLib.CorpWS.CorpWS();
                m_CorpService.Url = GetServiceUrl(svrUrl, "CorpWS.asmx");
            }
            return m_CorpService;
        }

        public static DictDownWS.DictDownWS GetDictDownService(string svrUrl)
        {
            if (m_DictDownService == null)
            {
                m_DictDownService = new EvreVex.FdaDictLib.DictDownWS.DictDownWS();
                m_DictDownService.Url = GetServiceUrl(svrUrl, "DictDownWS.asmx");
            }
            return m_DictDownService;
        }
    }
}
