using System;
using System.Text.RegularExpressions;

namespace EvreVex.PhamCollect.App
{
    /// <summary>
    /// SQL中时间类型处理类
    /// </summary>
    class SQLDateProc
    {
        /// <summary>
        /// 根据实际需要处理SQL语句中日期类型(如，SQLServer)
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <returns>SQL语句</returns>
        public static string SqlProc(string interSql, string beginDate, string endDate)
        {
            // Each date is wrapped in quotes after escaping. For example, 2020-01-01 becomes
            // '2020-01-01' in place of @BEGIN_DATE.
            string strSql = interSql;
            beginDate = '\'' + Escape(beginDate) + '\'';
            endDate = '\'' + Escape(endDate) + '\'';
            strSql = strSql.Replace("@BEGIN_DATE", beginDate);
            strSql = strSql.Replace("@END_DATE", endDate);

            return strSql;
        }

        /// <summary>
        /// 根据实际需要处理SQL语句中日期类型(如，ORACLE)
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">终止日期</param>
        /// <returns>结果</returns>
        public static string OraProc(string interSql, string beginDate, string endDate)
        {
            // The placeholders match in any case; the rest of the SQL, literals included, is
            // kept as written.
            string strSql = interSql;
            string beginDateTemp = "TO_DATE('" + Escape(beginDate) + "','yyyy-mm-dd hh24:mi:ss')";
            string endDateTemp = "TO_DATE('" + Escape(endDate) + "','yyyy-mm-dd hh24:mi:ss')";
            strSql = Regex.Replace(strSql, "@BEGIN_DATE", m => beginDateTemp, RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, "@END_DATE", m => endDateTemp, RegexOptions.IgnoreCase);

            return strSql;
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value">字符串值</param>
        /// <returns>转义后的值</returns>
        public static string Escape(string value)
        {
            // Null passes through unchanged. Appending null to a StringBuilder or string adds
            // nothing, so the literal ends up as ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
