using System;
namespace EvreVex.BaseVFL
{
    /// <summary>
    /// 数值、日期的常用转换
    /// </summary>
    public class CurrencyMethod
    {
        /// <summary>
        /// 判断文本是否为数字
        /// </summary>
        public static bool IsNumber(string value)
        {
            decimal number;
            return decimal.TryParse(value, out number);
        }

        /// <summary>
        /// 去掉末尾的指定字符，如 ("6500",'0') 得 "65"
        /// </summary>
        public static string TrimEndZero(string value, char trimChar)
        {
            return value.TrimEnd(trimChar);
        }

        /// <summary>
        /// 日期转为 yyyy-MM-dd HH:mm:ss 格式的文本
        /// </summary>
        public static string ConvertString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Excel 日期序列号（自 1900-01-00 起的天数）转为日期
        /// </summary>
        public static DateTime GetDateTimeFromExcelValue(int excelValue)
        {
            return DateTime.FromOADate(excelValue);
        }
    }
}
