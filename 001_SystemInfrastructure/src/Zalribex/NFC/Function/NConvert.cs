using System;

namespace Zalribex.NFC.Function
{
    /// <summary>
    /// Converts database values and entity fields; a null, DBNull or unreadable value gives the
    /// type's default instead of an exception.
    /// </summary>
    public class NConvert
    {
        public static DateTime ToDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            DateTime result;
            return DateTime.TryParse(Convert.ToString(value), out result) ? result : DateTime.MinValue;
        }

        public static int ToInt32(object value)
        {
            if (value is bool) return (bool)value ? 1 : 0;
            int result;
            return int.TryParse(Convert.ToString(value), out result) ? result : 0;
        }

        /// <summary>
        /// "1" (any number but 0) or "true" give true.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            if (value is bool) return (bool)value;
            string text = Convert.ToString(value).Trim();
            decimal number;
            if (decimal.TryParse(text, out number)) return number != 0;
            bool result;
            return bool.TryParse(text, out result) && result;
        }
    }
}
