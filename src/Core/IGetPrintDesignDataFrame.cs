using System.Data;

namespace Torvoza.Core
{
    /// <summary>
    /// Implemented by outside modules in the DLLs of the Plugins folder: the sample data that the
    /// report designer shows for a template of a module, or null.
    /// </summary>
    public interface IGetPrintDesignDataFrame
    {
        DataSet GetPrintDesignDataFrame(string moduleID, string fileName);
    }
}
