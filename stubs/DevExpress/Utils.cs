// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.Utils and DevExpress.LookAndFeel, only the members this tree uses, over plain WinForms,
// and two pieces the other stand-in files share: OwnedCollection and BoundColumn.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>
    /// A list the designer fills; each item added is handed to the owner.
    /// </summary>
    public class OwnedCollection<T> : Collection<T>
    {
        private readonly Action<T> added;

        internal OwnedCollection(Action<T> added)
        {
            this.added = added;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added(item);
        }
    }

    /// <summary>
    /// A grid or tree list column showing the FieldName property of each record; it is visible
    /// while VisibleIndex is 0 or more.
    /// </summary>
    public class BoundColumn
    {
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; } = -1;

        public bool Visible
        {
            get { return VisibleIndex >= 0; }
            set
            {
                if (!value)
                    VisibleIndex = -1;
                else if (VisibleIndex < 0)
                    VisibleIndex = 0;
            }
        }
    }

    /// <summary>
    /// Text layout options of an appearance; a change is reported to the owning control.
    /// </summary>
    public class TextOptions
    {
        private HorzAlignment hAlignment = HorzAlignment.Default;
        internal event EventHandler Changed;

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set { hAlignment = value; if (Changed != null) Changed(this, EventArgs.Empty); }
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>
    /// Appearance settings of a control, applied straight to the control's own properties.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control owner;
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
        }

        public Color BackColor
        {
            get { return owner.BackColor; }
            set { owner.BackColor = value; options.UseBackColor = true; }
        }

        public Color ForeColor
        {
            get { return owner.ForeColor; }
            set { owner.ForeColor = value; options.UseForeColor = true; }
        }

        public Font Font
        {
            get { return owner.Font; }
            set { owner.Font = value; options.UseFont = true; }
        }

        public AppearanceOptions Options
        {
            get { return options; }
        }

        public TextOptions TextOptions
        {
            get { return textOptions; }
        }
    }

    /// <summary>
    /// One tooltip component shared by the controls that take a ToolTip text.
    /// </summary>
    internal static class ToolTipHelper
    {
        private static ToolTip toolTip;

        public static void Set(Control control, string text)
        {
            if (toolTip == null)
                toolTip = new ToolTip();
            toolTip.SetToolTip(control, text);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// The skin name is kept; plain WinForms draws its own look.
    /// </summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public DefaultLookAndFeel()
        {
        }

        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }
}
