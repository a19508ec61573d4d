using System.Drawing;
using System.Resources;

namespace Torvoza.Eip.Properties
{
    /// <summary>
    /// The bitmaps of Resources.resx, read by name.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("Torvoza.Eip.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap moveup_16x16
        {
            get { return (Bitmap)resourceMan.GetObject("moveup_16x16"); }
        }

        internal static Bitmap movedown_16x16
        {
            get { return (Bitmap)resourceMan.GetObject("movedown_16x16"); }
        }
    }
}
