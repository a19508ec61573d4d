using System;
using System.Data;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// 单据打印模版: the rows of PrintTemplate of each module, numbered by OrderIndex.
    /// </summary>
    public static class BillPrintManage
    {
        public static DataTable SelectByModuleID(string moduleID)
        {
            return Generic.Fill("SELECT ID AS \"ID\", ModuleID AS \"ModuleID\", TemplateName AS \"TemplateName\", FileName AS \"FileName\", OrderIndex AS \"OrderIndex\", IsDefault AS \"IsDefault\" FROM PrintTemplate WHERE ModuleID = @p0 ORDER BY OrderIndex", moduleID).Tables[0];
        }

        public static void AddTemplate(DataTable dtTemplate)
        {
            foreach (DataRow row in dtTemplate.Rows)
                Generic.Execute("INSERT INTO PrintTemplate (ID, ModuleID, TemplateName, FileName, OrderIndex) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    row["ID"], row["ModuleID"], row["TemplateName"], row["FileName"], row["OrderIndex"]);
        }

        public static void Rename(string moduleID, Guid id, string templateName)
        {
            Generic.Execute("UPDATE PrintTemplate SET TemplateName = @p2 WHERE ModuleID = @p0 AND ID = @p1", moduleID, id, templateName);
        }

        /// <summary>
        /// Deletes the template and moves each of the module's templates behind it one place up,
        /// so that the numbers stay without a gap.
        /// </summary>
        public static void DeleteByModuleID(string moduleID, Guid id, int orderIndex)
        {
            Generic.Execute("DELETE FROM PrintTemplate WHERE ModuleID = @p0 AND ID = @p1;" +
                "UPDATE PrintTemplate SET OrderIndex = OrderIndex - 1 WHERE ModuleID = @p0 AND OrderIndex > @p2", moduleID, id, orderIndex);
        }

        /// <summary>
        /// Swaps the places of two templates: id gets otherOrderIndex and otherId gets orderIndex.
        /// </summary>
        public static void MoveOrderIndex(int orderIndex, Guid id, int otherOrderIndex, Guid otherId, string moduleID)
        {
            Generic.Execute("UPDATE PrintTemplate SET OrderIndex = @p2 WHERE ModuleID = @p4 AND ID = @p1;" +
                "UPDATE PrintTemplate SET OrderIndex = @p0 WHERE ModuleID = @p4 AND ID = @p3", orderIndex, id, otherOrderIndex, otherId, moduleID);
        }
    }
}
