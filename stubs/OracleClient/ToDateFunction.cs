// Stand-in for Oracle's TO_DATE(text, mask) on the SQLite side: the mask's YYYY, MM, DD, HH24
// (HH/HH12), MI and SS read the text's numbers in turn, any punctuation matching any punctuation,
// and elements the text stops short of are 0 (midnight). The date comes back as
// "yyyy-MM-dd HH:mm:ss", the form dates are stored in, so it compares with stored dates. Text the
// mask does not fit gives NULL, which matches nothing.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs.OracleClient
{
    [SqliteFunction(Name = "TO_DATE", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class ToDateFunction : SqliteFunction
    {
        private static readonly Regex Element = new Regex("YYYY|HH24|HH12|HH|MM|DD|MI|SS|.", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public override object Invoke(object[] args)
        {
            // Oracle takes the empty string for NULL.
            if (args[0] is DBNull || args[1] is DBNull || Convert.ToString(args[0]) == "") return DBNull.Value;
            string text = Convert.ToString(args[0], CultureInfo.InvariantCulture).Trim();
            int[] parts = { 1, 1, 1, 0, 0, 0 }; // year, month, day, hour, minute, second
            int pos = 0;
            foreach (Match m in Element.Matches(Convert.ToString(args[1])))
            {
                if (pos >= text.Length) break;
                string e = m.Value.ToUpperInvariant();
                int slot = e == "YYYY" ? 0 : e == "MM" ? 1 : e == "DD" ? 2 : e.StartsWith("HH") ? 3 : e == "MI" ? 4 : e == "SS" ? 5 : -1;
                if (slot < 0)
                {
                    if (!char.IsLetterOrDigit(text[pos])) pos++;
                    continue;
                }
                int start = pos, max = slot == 0 ? 4 : 2;
                while (pos < text.Length && pos - start < max && char.IsDigit(text[pos])) pos++;
                if (pos == start) return DBNull.Value;
                parts[slot] = int.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
            }
            if (pos < text.Length) return DBNull.Value;
            try
            {
                return new DateTime(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DBNull.Value;
            }
        }
    }
}
