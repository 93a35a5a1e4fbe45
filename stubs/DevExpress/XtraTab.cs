// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.XtraTab, only the members this tree uses: pages hosted in a plain control, one
// shown at a time, under a header strip of page buttons that ShowTabHeader can hide.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// A page; its Text is the caption of its header button.
    /// </summary>
    public class XtraTabPage : Panel
    {
    }

    public class XtraTabPageCollection : OwnedCollection<XtraTabPage>
    {
        internal XtraTabPageCollection(XtraTabControl owner)
            : base(owner.AddPage)
        {
        }
    }

    /// <summary>
    /// Shows the selected page filling the control. A page selected before it is added (as the
    /// designer does) is shown once it is added; otherwise the first page added is selected.
    /// </summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly XtraTabPageCollection tabPages;
        private readonly ToolStrip header = new ToolStrip();
        private XtraTabPage selectedTabPage;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            tabPages = new XtraTabPageCollection(this);
            header.Dock = DockStyle.Top;
            header.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(header);
        }

        public XtraTabPageCollection TabPages
        {
            get { return tabPages; }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return selectedTabPage; }
            set { selectedTabPage = value; ShowSelectedPage(); }
        }

        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set { showTabHeader = value; header.Visible = value != DefaultBoolean.False; }
        }

        public DefaultBoolean ShowHeaderFocus { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public BorderStyles BorderStylePage { get; set; }

        internal void AddPage(XtraTabPage page)
        {
            page.Dock = DockStyle.Fill;
            Controls.Add(page);
            // The header stays last in the collection, so it is docked first and the page fills
            // the rest.
            Controls.SetChildIndex(page, 0);

            ToolStripButton button = new ToolStripButton(page.Text);
            button.Click += delegate { SelectedTabPage = page; };
            page.TextChanged += delegate { button.Text = page.Text; };
            button.Tag = page;
            header.Items.Add(button);

            if (selectedTabPage == null)
                selectedTabPage = page;
            ShowSelectedPage();
        }

        private void ShowSelectedPage()
        {
            foreach (XtraTabPage page in tabPages)
                page.Visible = page == selectedTabPage;
            foreach (ToolStripItem button in header.Items)
                ((ToolStripButton)button).Checked = button.Tag == selectedTabPage;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowSelectedPage();
        }
    }
}
