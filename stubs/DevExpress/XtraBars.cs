// Stand-in for DevExpress's bars (DevExpress is served by no registry here): each Bar is a ToolStrip
// on the form, and each link of a bar item is a button on one bar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Holds only the item; DevExpress's ItemClickEventArgs also gives the link that was clicked.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class BarManager : Component
    {
        private readonly Form form;
        public BarManager(Form form) { this.form = form; }

        /// <summary>Puts a new bar on the form, docked at the given side.</summary>
        public Bar AddBar(string name, DockStyle dock)
        {
            Bar bar = new Bar { Name = name, Dock = dock };
            form.Controls.Add(bar);
            return bar;
        }
    }

    public class Bar : ToolStrip
    {
        public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();

        public BarItemLink AddItem(BarItem item)
        {
            BarItemLink link = new BarItemLink(this, item);
            ItemLinks.Add(link);
            item.Links.Add(link);
            return link;
        }
    }

    public class BarItemLink
    {
        private readonly Bar bar;
        private readonly ToolStripButton button;
        private ToolStripSeparator separator;

        internal BarItemLink(Bar bar, BarItem item)
        {
            this.bar = bar;
            Item = item;
            button = new ToolStripButton(item.Caption, item.Glyph, delegate { item.PerformClick(); });
            bar.Items.Add(button);
        }

        public BarItem Item { get; private set; }

        /// <summary>True draws a separator before the link's button.</summary>
        public bool BeginGroup
        {
            get { return separator != null; }
            set
            {
                if (value == BeginGroup)
                    return;
                if (value)
                {
                    separator = new ToolStripSeparator();
                    bar.Items.Insert(bar.Items.IndexOf(button), separator);
                }
                else
                {
                    bar.Items.Remove(separator);
                    separator = null;
                }
            }
        }

        internal void Update()
        {
            button.Text = Item.Caption;
            button.Image = Item.Glyph;
        }
    }

    public class BarItem : Component
    {
        private string caption;
        private Image glyph;

        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return caption; }
            set { caption = value; Links.ForEach(link => link.Update()); }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; Links.ForEach(link => link.Update()); }
        }

        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem { }

    public class PopupMenu : ContextMenuStrip, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
