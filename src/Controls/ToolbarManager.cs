using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Torvoza.Controls
{
    /// <summary>
    /// 工具栏管理: creates the bar items of a bill window and links them into its bars.
    /// </summary>
    public class ToolbarManager
    {
        /// <summary>Default captions, in the order of ToolbarItems.</summary>
        private static readonly string[] Captions = { "新建", "复制", "修改", "删除", "上移", "下移", "设计", "退出" };
        private readonly Dictionary<ToolbarItems, BarItem> _Items = new Dictionary<ToolbarItems, BarItem>();
        private readonly Bar _Navigation;
        private readonly ImageList _Images;
        private readonly Bar _Status;

        public ToolbarManager(Bar navigation, ImageList images, Bar status)
        {
            _Navigation = navigation;
            _Images = images;
            _Status = status;
        }

        /// <summary>
        /// Links the items of the first array into the tool bar and those of the second into the
        /// status bar, in that order. An item named in both arrays is one item with two links.
        /// </summary>
        public void InitToolbar(ToolbarItems[] navigationItems, ToolbarItems[] statusItems)
        {
            foreach (ToolbarItems item in navigationItems)
                _Navigation.AddItem(CreateBarItem(item));
            foreach (ToolbarItems item in statusItems)
                _Status.AddItem(CreateBarItem(item));
        }

        public BarItem GetBarItem(ToolbarItems item)
        {
            return _Items[item];
        }

        private BarItem CreateBarItem(ToolbarItems item)
        {
            BarItem barItem;
            if (_Items.TryGetValue(item, out barItem))
                return barItem;
            barItem = new BarButtonItem { Caption = Captions[(int)item], Glyph = _Images.Images[item.ToString()] };
            if (item == ToolbarItems.Exit)
                barItem.ItemClick += delegate { _Navigation.FindForm().Close(); };
            _Items.Add(item, barItem);
            return barItem;
        }
    }
}
