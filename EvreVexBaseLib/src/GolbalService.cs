/*
 * Holds values shared across the application: a token, two web service URLs, the logged-in user
 * info and an online flag whose changes are pushed to subscribers. Callers get the single instance
 * through GetGolbalService, which creates it on first use. Token, URLs and user info sit in static
 * fields, so every holder sees the same values, while the online flag and its handler list belong
 * to the instance.
 */
namespace EvreVex.BaseLib
{
    /// <summary>
    /// 全局服务
    /// </summary>
    public class GolbalService
    {
        private GolbalService() 
        { 
            
        }

        #region static

        /// <summary>
        /// 获得GolbalService实例
        /// </summary>
        /// <returns></returns>
        public static GolbalService GetGolbalService()
        {
            // The first call creates the instance and later calls return that same object.
            if (null == _instance)
                _instance = new GolbalService();
            return _instance;
        }

        private static GolbalService _instance = null;
        /// <summary>
        /// Token and both URLs start as empty strings, not null.
        /// </summary>
        private static string _Token = "";
        private static string _PublicURL = "";
        private static string _CheckURL = "";

        public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }

        public string PubWebServiceURL
        {
            get { return _PublicURL; }
            set { _PublicURL = value; }
        }

        public string UserCheckWebServiceURL
        {
            get { return _CheckURL; }
            set { _CheckURL = value; }
        }

        #endregion

        #region 通过事件，传递当前在线状态
        
        /// <summary>
        /// 在线状态变化事件委托
        /// </summary>
        /// <param name="onLineStatus">在线状态，true为在线，false为离线</param>
        public delegate void StatusChanged(bool onLineStatus);
        private StatusChanged onlineStatusChanged;
        private bool onlineStatus = false;

        /// <summary>
        /// 在线状态变化事件
        /// </summary>
        public event StatusChanged OnlineStatusChanged
        {
            add { onlineStatusChanged += value; }
            remove { onlineStatusChanged -= value; }
        }

        /// <summary>
        /// 当前在线状态属性
        /// </summary>
        public bool OnlineStatus
        {
            get { return onlineStatus; }
            set
            {
                // Every assignment raises the event, even if the value did not change, and
                // handlers run synchronously with the new value.
                onlineStatus = value;
                if (onlineStatusChanged != null)
                    onlineStatusChanged(onlineStatus);
            }

        }

        #endregion

        #region 当前登录用户信息

        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        private static LoginUserInfo _UserInfo;

        public LoginUserInfo UserInfo
        {
            get { return _UserInfo; }
            set { _UserInfo = value; }
        }
        #endregion

    }
}
