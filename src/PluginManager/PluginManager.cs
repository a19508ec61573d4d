using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PluginManager
{
    /// <summary>
    /// Finds the functions that outside modules bring in the DLLs of the folder Plugins under the
    /// program's folder.
    /// </summary>
    public class PluginManager
    {
        /// <summary>
        /// A new instance of the first public class that implements the interface of that name;
        /// null when there is no such folder, DLL or class.
        /// </summary>
        public object GetPluginFunction(string interfaceName)
        {
            string folder = Path.Combine(Application.StartupPath, "Plugins");
            if (!Directory.Exists(folder))
                return null;
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                    if (type.IsClass && !type.IsAbstract && type.GetInterface(interfaceName) != null)
                        return Activator.CreateInstance(type);
            return null;
        }
    }
}
