using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Common
{
    public static class LanguageManager
    {
        /// <summary>
        /// Gives each column named in captions its caption. With hideOthers, every other column is
        /// hidden.
        /// </summary>
        public static void GridViewSetCaption(GridView view, string languageKey, Dictionary<string, string> captions, bool hideOthers)
        {
            foreach (GridColumn column in view.Columns)
            {
                string caption;
                if (captions.TryGetValue(column.FieldName, out caption))
                    column.Caption = caption;
                else if (hideOthers)
                    column.Visible = false;
            }
        }
    }
}
