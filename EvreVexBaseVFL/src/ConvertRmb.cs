/*
 * Turns an amount into uppercase Chinese currency text. The yuan part is spelled digit by digit
 * with place units and section units, and a pending flag inserts one 零 for each run of inner
 * zeros. Then 角 and 分 are appended, and 整 closes any amount without 分. A leading 负 marks a
 * negative amount.
 */
using System;
namespace EvreVex.BaseVFL
{
    /// <summary>
    /// 金额转为人民币大写
    /// </summary>
    public class ConvertRmb
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] Units = { "", "拾", "佰", "仟" };
        private static readonly string[] SectionUnits = { "", "万", "亿", "万" };

        /// <summary>
        /// 如 "1005.30" 得 "壹仟零伍元叁角整"
        /// </summary>
        public static string ToChineseRMB(string value)
        {
            // Rounds to cents with half away from zero, so 2.345 becomes 2.35.
            decimal money = Math.Round(Convert.ToDecimal(value), 2, MidpointRounding.AwayFromZero);
            string sign = money < 0 ? "负" : "";
            money = Math.Abs(money);
            string yuan = decimal.Truncate(money).ToString();
            int cents = (int)((money - decimal.Truncate(money)) * 100);

            string result = "";
            bool zeroPending = false, sectionHasDigit = false;
            for (int i = 0; i < yuan.Length; i++)
            {
                int pos = yuan.Length - 1 - i;
                int digit = yuan[i] - '0';
                if (digit == 0)
                {
                    // Leading zeros set nothing because result is still empty; later zeros only
                    // record that a 零 may be needed.
                    zeroPending = result != "";
                }
                else
                {
                    if (zeroPending)
                        result += "零";
                    zeroPending = false;
                    sectionHasDigit = true;
                    result += Digits[digit] + Units[pos % 4];
                }
                // At each section end, 万 or 亿 is added only if that section had a nonzero digit:
                // 10001 gives 壹万零壹元整.
                if (pos % 4 == 0)
                {
                    if (sectionHasDigit)
                        result += SectionUnits[(pos / 4) % 4];
                    sectionHasDigit = false;
                }
            }
            if (result != "")
                result += "元";

            int jiao = cents / 10, fen = cents % 10;
            if (jiao > 0)
                result += Digits[jiao] + "角";
            if (fen > 0)
                result += (jiao == 0 && result != "" ? "零" : "") + Digits[fen] + "分";
            if (result == "")
                result = "零元";
            if (fen == 0)
                result += "整";
            return sign + result;
        }
    }
}
