// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.Utils and DevExpress.LookAndFeel, only the members this tree uses, over plain WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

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
