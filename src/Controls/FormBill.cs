using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Torvoza.Controls
{
    /// <summary>
    /// 单据窗体基类: the tool bar at the top, the status bar at the bottom, the image list and the
    /// context menu of a bill window, created before the derived form's InitializeComponent runs.
    /// </summary>
    public class FormBill : Form
    {
        protected BarManager barManager;
        protected Bar barNavigation;
        protected Bar barStatus;
        protected ImageList imageList1;
        protected PopupMenu popupMenuContext;

        public FormBill()
        {
            barManager = new BarManager(this);
            barNavigation = barManager.AddBar("barNavigation", DockStyle.Top);
            barStatus = barManager.AddBar("barStatus", DockStyle.Bottom);
            imageList1 = new ImageList();
            popupMenuContext = new PopupMenu();
        }
    }
}
