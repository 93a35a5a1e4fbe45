// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.XtraEditors and its Controls and Repository namespaces, only the members this tree
// uses, as thin classes over plain WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Vertical, Full }

    /// <summary>
    /// A form with a look-and-feel setting.
    /// </summary>
    public class XtraForm : Form
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    /// <summary>
    /// A user control whose appearance may set a transparent back colour.
    /// </summary>
    public class XtraUserControl : UserControl
    {
        private readonly AppearanceObject appearance;

        public XtraUserControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }
    }

    /// <summary>
    /// A transparent label that draws its own text. Default mode sizes it to the text, Vertical
    /// and Full wrap the text at the current width and fit the height, None keeps the size.
    /// </summary>
    public class LabelControl : Control
    {
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private readonly AppearanceObject appearance;
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles borderStyle = BorderStyles.Default;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.Transparent;
            TabStop = false;
            appearance = new AppearanceObject(this);
            appearance.TextOptions.Changed += delegate { Invalidate(); };
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AdjustSize(); }
        }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        private bool Wraps
        {
            get { return autoSizeMode == LabelAutoSizeMode.Vertical || autoSizeMode == LabelAutoSizeMode.Full; }
        }

        private StringFormat CreateFormat()
        {
            StringFormat format = new StringFormat(StringFormat.GenericDefault);
            if (!Wraps)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            HorzAlignment alignment = appearance == null ? HorzAlignment.Default : appearance.TextOptions.HAlignment;
            format.Alignment = alignment == HorzAlignment.Far ? StringAlignment.Far :
                alignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            return format;
        }

        private void AdjustSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.None || string.IsNullOrEmpty(Text))
                return;

            SizeF size;
            using (StringFormat format = CreateFormat())
            {
                lock (measureGraphics)
                {
                    size = Wraps ? measureGraphics.MeasureString(Text, Font, Math.Max(1, Width - Padding.Horizontal), format)
                        : measureGraphics.MeasureString(Text, Font, PointF.Empty, format);
                }
            }
            int height = (int)Math.Ceiling(size.Height) + Padding.Vertical;
            if (Wraps)
                Height = height;
            else
                Size = new Size((int)Math.Ceiling(size.Width) + Padding.Horizontal, height);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            AdjustSize();
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustSize();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Wraps)
                AdjustSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RectangleF bounds = new RectangleF(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            using (StringFormat format = CreateFormat())
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                e.Graphics.DrawString(Text, Font, brush, bounds, format);
            }
            if (borderStyle == BorderStyles.Simple)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// A button that shows ImageList[ImageIndex] left of its text.
    /// </summary>
    public class SimpleButton : Button
    {
        private readonly AppearanceObject appearance;
        private string toolTip;

        public SimpleButton()
        {
            appearance = new AppearanceObject(this);
            // Its own opaque colour: under Mono a button that takes Transparent from its panel
            // paints as a blank box.
            BackColor = SystemColors.Control;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipHelper.Set(this, value); }
        }
    }

    /// <summary>
    /// A panel that paints its ContentImage, unscaled, at ContentImageAlignment.
    /// </summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private readonly AppearanceObject appearance;
        private BorderStyles borderStyle = BorderStyles.Default;
        private Image contentImage;
        private ContentAlignment contentImageAlignment = ContentAlignment.MiddleCenter;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            appearance = new AppearanceObject(this);
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public Image ContentImage
        {
            get { return contentImage; }
            set { contentImage = value; Invalidate(); }
        }

        public ContentAlignment ContentImageAlignment
        {
            get { return contentImageAlignment; }
            set { contentImageAlignment = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (contentImage == null)
                return;

            Rectangle client = ClientRectangle;
            Size size = contentImage.Size;
            int align = (int)contentImageAlignment;
            int x = client.Left, y = client.Top;
            if ((align & 0x222) != 0) x += (client.Width - size.Width) / 2;
            if ((align & 0x444) != 0) x += client.Width - size.Width;
            if ((align & 0x070) != 0) y += (client.Height - size.Height) / 2;
            if ((align & 0x700) != 0) y += client.Height - size.Height;
            e.Graphics.DrawImage(contentImage, new Rectangle(x, y, size.Width, size.Height));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class GroupControl : GroupBox
    {
    }

    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit properties;
        private string toolTip;

        public CheckEdit()
        {
            properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties
        {
            get { return properties; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipHelper.Set(this, value); }
        }
    }

    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit properties = new RepositoryItemTextEdit();
        private string toolTip;

        public RepositoryItemTextEdit Properties
        {
            get { return properties; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipHelper.Set(this, value); }
        }
    }

    /// <summary>
    /// A multi-line text box with scroll bars that takes Return and Tab.
    /// </summary>
    public class MemoEdit : TextEdit
    {
        private readonly RepositoryItemMemoEdit properties;

        public MemoEdit()
        {
            properties = new RepositoryItemMemoEdit(this);
            Multiline = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            ScrollBars = System.Windows.Forms.ScrollBars.Both;
        }

        public new RepositoryItemMemoEdit Properties
        {
            get { return properties; }
        }
    }

    /// <summary>
    /// A plain one-line text box here; DevExpress's MemoExEdit opens a multi-line editor in a
    /// drop-down.
    /// </summary>
    public class MemoExEdit : TextEdit
    {
    }

    /// <summary>
    /// A combo box whose Properties.Items are the combo box's own items.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox properties;
        private string toolTip;

        public ComboBoxEdit()
        {
            properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties
        {
            get { return properties; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTipHelper.Set(this, value); }
        }
    }

    public class PictureEdit : PictureBox
    {
        private readonly RepositoryItemPictureEdit properties = new RepositoryItemPictureEdit();

        public RepositoryItemPictureEdit Properties
        {
            get { return properties; }
        }
    }

    /// <summary>
    /// A progress bar that runs as a marquee; EditValue is its title text.
    /// </summary>
    public class MarqueeProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemMarqueeProgressBar properties = new RepositoryItemMarqueeProgressBar();
        private object editValue;

        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
        }

        public RepositoryItemMarqueeProgressBar Properties
        {
            get { return properties; }
        }

        public object EditValue
        {
            get { return editValue; }
            set { editValue = value; Text = value == null ? string.Empty : value.ToString(); }
        }
    }

    /// <summary>
    /// No radio buttons appear for Properties.Items in this stub; DevExpress's RadioGroup shows one
    /// per item.
    /// </summary>
    public class RadioGroup : Panel
    {
        private readonly RepositoryItemRadioGroup properties = new RepositoryItemRadioGroup();

        public RepositoryItemRadioGroup Properties
        {
            get { return properties; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }

    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public class RadioGroupItem
    {
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Editor settings; the designer brackets them with BeginInit/EndInit.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private readonly TextBox owner;

        public RepositoryItemMemoEdit(TextBox owner)
        {
            this.owner = owner;
        }

        public bool WordWrap
        {
            get { return owner.WordWrap; }
            set { owner.WordWrap = value; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox owner;

        public RepositoryItemCheckEdit(CheckBox owner)
        {
            this.owner = owner;
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBox owner;
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public RepositoryItemComboBox(ComboBox owner)
        {
            this.owner = owner;
        }

        public ComboBox.ObjectCollection Items
        {
            get { return owner.Items; }
        }

        /// <summary>
        /// Buttons are only stored; the WinForms combo box keeps its own arrow, while DevExpress
        /// draws the listed buttons.
        /// </summary>
        public EditorButtonCollection Buttons
        {
            get { return buttons; }
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public bool ReadOnly { get; set; }
        /// <summary>
        /// ReadOnly and ShowMenu are only stored and no context menu appears, unlike DevExpress's
        /// PictureEdit, which offers cut, copy and paste.
        /// </summary>
        public bool ShowMenu { get; set; }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        /// <summary>
        /// Only stored here, so no title is shown; in DevExpress ShowTitle makes the bar display
        /// its EditValue.
        /// </summary>
        public bool ShowTitle { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly RadioGroupItemCollection items = new RadioGroupItemCollection();

        public RadioGroupItemCollection Items
        {
            get { return items; }
        }
    }
}
