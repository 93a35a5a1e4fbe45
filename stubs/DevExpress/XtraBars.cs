// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.XtraBars, XtraBars.Docking and XtraBars.Ribbon, only the members this tree uses.
// BarManager turns its main menu bar into a plain WinForms MenuStrip.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top }

    public enum BarStaticItemSize { None, Spring }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    /// <summary>
    /// One appearance of an item in a bar or sub menu; BeginGroup puts a separator before it.
    /// </summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; private set; }
    }

    /// <summary>
    /// The links of a bar or sub menu; every change rebuilds the menus that show them.
    /// </summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        internal event EventHandler Changed;

        public BarItemLink Add(BarItem item)
        {
            BarItemLink link = new BarItemLink(item, false);
            Add(link);
            return link;
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, BarItemLink item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, BarItemLink item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; private set; }
    }

    /// <summary>
    /// The designer's list of links; each one added becomes a link of the owner.
    /// </summary>
    public class LinksInfo : OwnedCollection<LinkPersistInfo>
    {
        internal LinksInfo(BarItemLinkCollection links)
            : base(info => links.Add(new BarItemLink(info.Item, info.BeginGroup)))
        {
        }
    }

    /// <summary>
    /// A command. Each link of it in a built menu is a ToolStripItem that follows its Caption,
    /// Hint and image and raises ItemClick when clicked.
    /// </summary>
    public class BarItem
    {
        private string caption;
        private string hint;
        private int imageIndex = -1;
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();

        public event ItemClickEventHandler ItemClick;

        public BarManager Manager { get; internal set; }

        public string Name { get; set; }

        public int Id { get; set; }

        public object Tag { get; set; }

        public string Description { get; set; }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                foreach (ToolStripItem view in views)
                    view.Text = value;
            }
        }

        public string Hint
        {
            get { return hint; }
            set
            {
                hint = value;
                foreach (ToolStripItem view in views)
                    view.ToolTipText = value;
            }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                foreach (ToolStripItem view in views)
                    view.Image = GetImage();
            }
        }

        internal Image GetImage()
        {
            // Only an ImageList yields images in this stub; DevExpress also accepts its own image
            // collection here.
            ImageList images = Manager == null ? null : Manager.Images as ImageList;
            if (images == null || imageIndex < 0 || imageIndex >= images.Images.Count)
                return null;
            return images.Images[imageIndex];
        }

        internal virtual ToolStripMenuItem CreateView()
        {
            ToolStripMenuItem view = new ToolStripMenuItem(caption, GetImage());
            view.ToolTipText = hint;
            view.Click += delegate { OnClick(); };
            return view;
        }

        internal virtual void OnClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>
    /// AutoSize, TextAlignment and Width are only stored, and the item shows as a plain menu entry;
    /// DevExpress sizes and aligns a static item by them.
    /// </summary>
    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }

        public StringAlignment TextAlignment { get; set; }

        public int Width { get; set; }
    }

    /// <summary>
    /// A menu item with a check mark that a click toggles before ItemClick is raised.
    /// </summary>
    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public BarCheckItem()
        {
        }

        public BarCheckItem(BarManager manager, bool check)
        {
            isChecked = check;
            manager.Items.Add(this);
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                foreach (ToolStripItem view in views)
                    ((ToolStripMenuItem)view).Checked = value;
            }
        }

        internal override ToolStripMenuItem CreateView()
        {
            ToolStripMenuItem view = base.CreateView();
            view.Checked = isChecked;
            return view;
        }

        internal override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }
    }

    /// <summary>
    /// A sub menu. Popup is raised as it opens; its submenus are rebuilt whenever ItemLinks
    /// change, also from a Popup handler.
    /// </summary>
    public class BarSubItem : BarItem
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        private readonly LinksInfo linksPersistInfo;

        public event EventHandler Popup;

        public BarSubItem()
        {
            linksPersistInfo = new LinksInfo(itemLinks);
            itemLinks.Changed += delegate
            {
                foreach (ToolStripItem view in views)
                    BarManager.FillItems(((ToolStripMenuItem)view).DropDownItems, itemLinks);
            };
        }

        public BarItemLinkCollection ItemLinks
        {
            get { return itemLinks; }
        }

        public LinksInfo LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        internal override ToolStripMenuItem CreateView()
        {
            ToolStripMenuItem view = new ToolStripMenuItem(Caption, GetImage());
            view.ToolTipText = Hint;
            BarManager.FillItems(view.DropDownItems, itemLinks);
            bool popupRaised = false;
            view.DropDownOpening += delegate
            {
                if (!popupRaised)
                    OnPopup();
            };
            // An empty sub menu does not open by itself: its Popup handler may fill it.
            view.Click += delegate
            {
                if (view.HasDropDownItems)
                    return;
                OnPopup();
                popupRaised = true;
                if (view.HasDropDownItems)
                    view.ShowDropDown();
                popupRaised = false;
            };
            return view;
        }

        private void OnPopup()
        {
            if (Popup != null)
                Popup(this, EventArgs.Empty);
        }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        private readonly LinksInfo linksPersistInfo;
        private readonly OptionsBar optionsBar = new OptionsBar();
        internal MenuStrip menuStrip;

        public Bar()
        {
            linksPersistInfo = new LinksInfo(itemLinks);
            itemLinks.Changed += delegate
            {
                if (menuStrip != null)
                    BarManager.FillItems(menuStrip.Items, itemLinks);
            };
        }

        public BarItemLinkCollection ItemLinks
        {
            get { return itemLinks; }
        }

        public LinksInfo LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        public OptionsBar OptionsBar
        {
            get { return optionsBar; }
        }

        public string BarName { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public string Text { get; set; }
    }

    public class Bars : List<Bar>
    {
    }

    public class BarDockControl : Control
    {
    }

    public class BarDockControls : List<BarDockControl>
    {
    }

    public class BarManagerItems : OwnedCollection<BarItem>
    {
        internal BarManagerItems(BarManager owner)
            : base(item => item.Manager = owner)
        {
        }
    }

    /// <summary>
    /// Owns the items; on EndInit builds a MenuStrip from MainMenu's links and puts it in the
    /// top dock control (or on the form when there is none).
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly Bars bars = new Bars();
        private readonly BarDockControls dockControls = new BarDockControls();
        private readonly BarManagerItems items;

        public BarManager()
        {
            items = new BarManagerItems(this);
        }

        public BarManager(IContainer container)
            : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// These switches are only stored and change nothing here; in DevExpress they enable
        /// customization of the bars.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }

        public Bars Bars
        {
            get { return bars; }
        }

        public BarDockControls DockControls
        {
            get { return dockControls; }
        }

        public BarManagerItems Items
        {
            get { return items; }
        }

        public Control Form { get; set; }

        public object Images { get; set; }

        public object LargeImages { get; set; }

        public Bar MainMenu { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Only MainMenu is built; the other bars in Bars are never shown, whereas DevExpress
            // docks each bar as a toolbar.
            if (MainMenu == null || Form == null || MainMenu.menuStrip != null)
                return;

            MenuStrip strip = new MenuStrip();
            MainMenu.menuStrip = strip;
            FillItems(strip.Items, MainMenu.ItemLinks);

            BarDockControl top = dockControls.Find(delegate(BarDockControl dock) { return dock.Dock == DockStyle.Top; });
            strip.Dock = top != null ? DockStyle.Fill : DockStyle.Top;
            (top != null ? top : Form).Controls.Add(strip);
            Form form = Form as Form;
            if (form != null)
                form.MainMenuStrip = strip;
        }

        /// <summary>
        /// Replaces the menu items with one per link, detaching the old ones from their items.
        /// </summary>
        internal static void FillItems(ToolStripItemCollection target, BarItemLinkCollection links)
        {
            Detach(target);
            target.Clear();
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                ToolStripItem view = link.Item.CreateView();
                view.Tag = link.Item;
                link.Item.views.Add(view);
                target.Add(view);
            }
        }

        private static void Detach(ToolStripItemCollection target)
        {
            foreach (ToolStripItem view in target)
            {
                BarItem item = view.Tag as BarItem;
                if (item != null)
                    item.views.Remove(view);
                ToolStripMenuItem menuItem = view as ToolStripMenuItem;
                if (menuItem != null)
                    Detach(menuItem.DropDownItems);
            }
        }
    }
}

namespace DevExpress.XtraBars.Docking
{
    /// <summary>
    /// A plain panel here, without the caption, docking and auto-hide of the DevExpress DockPanel.
    /// </summary>
    public class DockPanel : Panel
    {
    }

    public class AutoHideContainer : Panel
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class RibbonPage
    {
        private readonly List<RibbonPageGroup> groups = new List<RibbonPageGroup>();

        public string Name { get; set; }
        public string Text { get; set; }

        public List<RibbonPageGroup> Groups
        {
            get { return groups; }
        }
    }

    /// <summary>
    /// Draws nothing and ignores Pages and Items, unlike the DevExpress ribbon, which shows them as
    /// tabs and groups.
    /// </summary>
    public class RibbonControl : Control
    {
        private readonly List<RibbonPage> pages = new List<RibbonPage>();
        private readonly List<BarItem> items = new List<BarItem>();

        public List<RibbonPage> Pages
        {
            get { return pages; }
        }

        public List<BarItem> Items
        {
            get { return items; }
        }
    }
}
