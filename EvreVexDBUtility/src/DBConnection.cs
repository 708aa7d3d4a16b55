/*
 * Passes reads and writes of connection strings to Confing: one default string and one per numeric
 * data class. The Query helpers try the class string first and fall back to the default when it is
 * null or empty.
 */
namespace EvreVex.DBUtility
{
    /// <summary>
    /// 数据库连接字符串(保存在DataGetConfig.asbx的CnnStr及CnnStrN中)
    /// </summary>
    public static class DBConnection
    {
        /// <summary>
        /// 默认连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Asked of Confing on every access, but DbHelperOra and DbHelperSQL cache the
                // first non-empty value, so a later save does not reach them.
                return Confing.GetCnnStr();
            }
        }

        /// <summary>
        /// 取得指定数据分类的连接字符串
        /// </summary>
        /// <param name="dataClass">数据分类</param>
        public static string GetConnectionString(int dataClass)
        {
            return Confing.GetCnnStr(dataClass);
        }

        /// <summary>
        /// 保存默认连接字符串
        /// </summary>
        public static void SaveConnectionString(string connectionString)
        {
            Confing.SetCnnStr(connectionString);
        }

        /// <summary>
        /// 保存指定数据分类的连接字符串
        /// </summary>
        public static void SaveConnectionString(string connectionString, int dataClass)
        {
            Confing.SetCnnStr(connectionString, dataClass);
        }
    }
}
