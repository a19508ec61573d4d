using System;

namespace Torvoza.Core
{
    /// <summary>
    /// Converts cell values: null and DBNull give the type's empty value, as does text that is not
    /// of the type.
    /// </summary>
    public static class ConvertService
    {
        public static string ConvertToString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static int ConvertToInt(object value)
        {
            int result;
            int.TryParse(ConvertToString(value).Trim(), out result);
            return result;
        }

        public static Guid ConvertToGuid(object value)
        {
            Guid result;
            if (value is Guid)
                return (Guid)value;
            Guid.TryParse(ConvertToString(value), out result);
            return result;
        }

        public static bool ConvertToBool(object value)
        {
            string text = ConvertToString(value).Trim();
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
