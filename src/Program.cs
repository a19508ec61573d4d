using System;
using System.Windows.Forms;

namespace Torvoza.Eip
{
    static class Program
    {
        /// <summary>
        /// Opens the print template manager for the module named by the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new ModuleBillPrintManageForm { ModuleID = args[0] });
        }
    }
}
