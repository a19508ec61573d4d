/*
 * Tells whether a data table exists and holds at least one row.
 */
using System.Data;

namespace Torvoza.Common
{
    public static class GenericCommon
    {
        public static bool IsHasRow(DataTable table)
        {
            return table != null && table.Rows.Count > 0;
        }
    }
}
