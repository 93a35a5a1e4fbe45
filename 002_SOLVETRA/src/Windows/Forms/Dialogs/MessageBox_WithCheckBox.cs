/*
 * Shows a DevExpress message dialog with an OK button and a check box, and resizes its height to
 * fit the message text. The constructor-plus-registry Show route skips the dialog when the value
 * read for a path and identifier equals "ok", and writes "ok" once the box is ticked. The ref bool
 * Show reports the box state back through its argument. The non-modal Show reports it to a
 * callback when the form closes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	public class MessageBox_WithCheckBox : XtraForm
	{
		private LabelControl labelSeparator;
		private CheckEdit checkBoxCheck;
		private SimpleButton buttonOK;
		private LabelControl textBoxText;

		public delegate void Closed(bool dontShowAgain);

		/// <summary>
		/// Set only by the non-modal Show. It stays null otherwise, so dialog_FormClosed calls
		/// nothing.
		/// </summary>
		private MessageBox_WithCheckBox.Closed closedDelegate = null;

		/// <summary>
		/// Static and shared by all instances; each non-modal Show overwrites it.
		/// </summary>
		private static Form parentForm = null;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// This and fieldIdentifier are set only by the two-argument constructor. ShowDialog
		/// consults the registry only when both are non-null.
		/// </summary>
		private string registryPath;
		private string fieldIdentifier;

		/// <summary>
		/// Default background for dialogs without a Parent. Changing it affects only dialogs whose
		/// SetBackColor runs afterwards.
		/// </summary>
		private static Color backColorToUse = SystemColors.Control;	

		/// <summary> 
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null )
				{
					components.Dispose();
				}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBox_WithCheckBox));
			this.checkBoxCheck = new DevExpress.XtraEditors.CheckEdit();
			this.labelSeparator = new DevExpress.XtraEditors.LabelControl();
			this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
			this.textBoxText = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxCheck.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxCheck
			// 
			this.checkBoxCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxCheck.Location = new System.Drawing.Point(8, 235);
			this.checkBoxCheck.Name = "checkBoxCheck";
			this.checkBoxCheck.Properties.Caption = "diesen Dialog nicht mehr anzeigen";
			this.checkBoxCheck.Size = new System.Drawing.Size(216, 19);
			this.checkBoxCheck.TabIndex = 0;
			// 
			// labelSeparator
			// 
			this.labelSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelSeparator.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.labelSeparator.Location = new System.Drawing.Point(0, 226);
			this.labelSeparator.Name = "labelSeparator";
			this.labelSeparator.Size = new System.Drawing.Size(311, 1);
			this.labelSeparator.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(226, 193);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// textBoxText
			// 
			this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Full;
			this.textBoxText.Location = new System.Drawing.Point(8, 9);
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.Size = new System.Drawing.Size(293, 0);
			this.textBoxText.TabIndex = 3;
			// 
			// MessageBox_WithCheckBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(306, 264);
			this.ControlBox = false;
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelSeparator);
			this.Controls.Add(this.checkBoxCheck);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MessageBox_WithCheckBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitteilung";
			((System.ComponentModel.ISupportInitialize)(this.checkBoxCheck.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		// ------------------- Eigenschaften -------------------
		public static Color BackColorToUse
		{
			set
			{
				backColorToUse = value;
			}
			get
			{
				return backColorToUse;
			}
		}

		// ------------------- Konstruktoren -------------------
		public MessageBox_WithCheckBox()
		{
			InitializeComponent();			
			SetBackColor();
		}

		public MessageBox_WithCheckBox(string registryPath, string identifier)
		{
			InitializeComponent();
			this.registryPath = registryPath;
			this.fieldIdentifier = identifier;
			SetBackColor();
		}

		public bool Checked
		{
			set
			{
				this.checkBoxCheck.Checked = value;
			}
			get
			{
				return this.checkBoxCheck.Checked;
			}
		}

		/// <summary>
		/// The constructors call this before any Parent is set, so there it takes BackColorToUse.
		/// </summary>
		public void SetBackColor()
		{
			if (this.Parent != null)
				this.BackColor = this.Parent.BackColor;
			else
				this.BackColor = MessageBox_WithCheckBox.BackColorToUse;
		}

		public void SetText(string text)
		{
			textBoxText.Text = text;
			AdjustDialogHeight();
		}

		public void SetTitle(string title)
		{
			this.Text = title;
		}

		public void SetCheckboxText(string checkboxText)
		{
			this.checkBoxCheck.Text = checkboxText;
		}

		/// <summary>
		/// Example: the OK button's Top is 193 and the text's Top is 9. Text measuring 60 high with
		/// one "\n" and font height 14 gives 74. Then diff = 193 - (74 + 9 + 45) = 65, so the form
		/// shrinks by 65. Taller text makes diff negative and the form grows.
		/// </summary>
		public void AdjustDialogHeight()
		{
			Graphics g = textBoxText.CreateGraphics();
			SizeF size = g.MeasureString(textBoxText.Text, textBoxText.Font, textBoxText.Width);
			g.Dispose();

			int nrOfLineBreaks = textBoxText.Text.Occurrences("\n");
			size.Height += nrOfLineBreaks * this.textBoxText.Font.Height;

			int diff = this.buttonOK.Top - ((int)size.Height + this.textBoxText.Top + 45);
			this.Height = this.Height - diff;			
		}

		public static void Show(string title, string text, string registryPath, string registryKey)
		{
			MessageBox_WithCheckBox msgBox = new MessageBox_WithCheckBox(registryPath, registryKey);
			msgBox.SetTitle(title);
			msgBox.SetText(text);
			msgBox.ShowDialog();
			msgBox.Dispose();
		}

		/// <summary>
		/// Returns at once if the flag is already true. Otherwise it writes the box state back into
		/// the flag.
		/// </summary>
		public static void Show(string title, string text, string checkboxText, ref bool dontShowAgain)
		{
			if (dontShowAgain)
				return;

			MessageBox_WithCheckBox msgBox = new MessageBox_WithCheckBox();
			msgBox.TopMost = true;
			msgBox.SetTitle(title);
			msgBox.SetText(text);
			msgBox.SetCheckboxText(checkboxText);
			msgBox.ShowDialog();

			dontShowAgain = msgBox.Checked;
			msgBox.Dispose();
		}

		///<summary>
		/// Shows a dialog NOT modal. When the user closes the dialog the ClosedDelegate closedDelegate will be called with the checkbox-state as parameter.
		/// This lets the caller react on the user's response.
		///</summary>
		public static void Show(string title, string text, string checkboxText, bool dontShowAgain, Form parentForm, Closed closedDelegate)
		{
			if (dontShowAgain)
				return;

			MessageBox_WithCheckBox msgBox = new MessageBox_WithCheckBox();
			msgBox.TopMost = true;
			msgBox.SetTitle(title);
			msgBox.SetText(text);
			msgBox.SetCheckboxText(checkboxText);

			msgBox.FormClosed += new FormClosedEventHandler(dialog_FormClosed);			
			// A button's DialogResult closes only a modal form, so OK closes this one itself.
			msgBox.buttonOK.Click += delegate { msgBox.Close(); };
			// Each dialog keeps its own callback, so a second one opened before the first closes
			// does not take over the first one's report.
			msgBox.closedDelegate = closedDelegate;
			MessageBox_WithCheckBox.parentForm = parentForm;
			msgBox.Show(parentForm);			
		}

		/// <summary>
		/// Passes the check box state to the closing dialog's own callback.
		/// </summary>
		private static void dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			MessageBox_WithCheckBox msgBox = (MessageBox_WithCheckBox)sender;
			if (msgBox.closedDelegate != null)
			{
				msgBox.closedDelegate(msgBox.Checked);
			}
		}

		/// <summary>
		/// Because it hides Form.ShowDialog with new, calls made through a Form reference skip the
		/// registry check.
		/// </summary>
		public new void ShowDialog()
		{
			if (registryPath != null && fieldIdentifier != null)
			{
				string storedValue = Registry.HKCUReadString(registryPath, fieldIdentifier);			
				// Only a stored value equal to "ok" skips the dialog.
				if (storedValue != null && storedValue != "" && storedValue != "unset" && storedValue == "ok")
					return;
				base.ShowDialog();
				if (registryPath != null && fieldIdentifier != null)
				{
					// An unticked box writes nothing, so any stored value stays as it was.
					if (checkBoxCheck.Checked)
					{
						Registry.HKCUWrite(registryPath, fieldIdentifier, "ok");
					}
				}
			}
			else
				base.ShowDialog();
		}
	}
}
