namespace SOLVETRA.Windows.Forms.Dialogs {
	
	using SOLVETRA.Debug;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Message box with custom buttons whose chosen value can be stored under HKCU so later calls
    /// skip the dialog.
    /// </summary>
    public class MessageBox_WithCheckBoxAndCustomButtons : XtraForm {
        /// <summary>
        /// Bestimmt den Pfad in der Registry.
        /// </summary>
        private string registryPath;
        /// <summary>
        /// Bestimmt den zu unterdrückenden Registry-Eintrag.
        /// </summary>
        private string fieldIdentifier;
        /// <summary>
        /// Bestimmt den Trennbalken.
        /// </summary>
        private Label labelSeparator;
        /// <summary>
        /// Bestimmt die Checkbox für das Aktivieren / Deaktivieren der Anzeige dieses Dialoges bei der nächsten Systemstart.
        /// </summary>
        private CheckBox checkBoxCheck;
        /// <summary>
        /// Bestimmt das Label für den Text der Mitteilungsbox.
        /// </summary>
        private Label labelText;
        /// <summary>
        /// Bestimmt den Rückgabewert dieses Dialoges.
        /// </summary>
        private int returnValue = -1;

        #region --- Eigenschaften ---

        private static Color backColorToUse = System.Drawing.SystemColors.Control;
        /// <summary>
        /// Bestimmt die Hintergrundfarbe, die zu verwenden ist, wenn nich anders definiert.
        /// </summary>
        public static Color BackColorToUse {
            get { return MessageBox_WithCheckBoxAndCustomButtons.backColorToUse; }
            set { MessageBox_WithCheckBoxAndCustomButtons.backColorToUse = value; }
        }

        /// <summary>
        /// Bestimmt die Eigenschaft Checked der Checkbox.
        /// </summary>
        public bool Checked {
            get {
				return checkBoxCheck.Checked;
            }
            set {
                checkBoxCheck.Checked = value;
            }
        }

        /// <summary>
        /// Bestimmt den Rückgabewert des Dialoges.
        /// </summary>
        public int ReturnValue {
            get {
                return returnValue;
            }
            set {
                returnValue = value;
            }
        }

        #endregion

        /// <summary>
        /// Bestimmt die Buttons der Messagebox.
        /// </summary>
        private List<Button> buttons = new List<Button>();

        #region --- Wichtige Konstruktoren und Überschreibungen ---

        /// <summary>
        /// Parameterloser Konstruktor der Klasse.
        /// </summary>
        public MessageBox_WithCheckBoxAndCustomButtons() {
            InitializeComponent();
            SetBackColor();
        }

        /// <summary>
        /// Konstruktor der Klasse.
        /// </summary>
        /// <param name="registryPath">Pfad in der Registry.</param>
        /// <param name="identifier">Abzufragender Identifier.</param>
        public MessageBox_WithCheckBoxAndCustomButtons(string registryPath, string identifier) {
            InitializeComponent();
            this.registryPath = registryPath;
            this.fieldIdentifier = identifier;
            SetBackColor();
        }


        /// <summary>
        /// Setzt die Hintergrundfarbe der Dialogbox.
        /// </summary>
        public void SetBackColor() {
            // In a new form Parent is normally null, so the static BackColorToUse usually applies.
            if (this.Parent != null) {
                this.BackColor = this.Parent.BackColor;
                return;
            }
            this.BackColor = MessageBox_WithCheckBoxAndCustomButtons.BackColorToUse;
        }
        #endregion

        #region --- Methoden ---

        #region --- Eigenschaften Setzen ---
        /// <summary>
        /// Setzt den Text der Mitteilungsbox.
        /// </summary>
        /// <param name="text">Zu setzender Text.</param>
        public void SetText(string text) {
            this.labelText.Text = text;
            // Has no effect until a button exists; call AddButton before or after SetText, the
            // height then follows.
            AdjustDialogHeight();
        }

        /// <summary>
        /// Setzt den Titel des Dialoges.
        /// </summary>
        /// <param name="title">Titel.</param>
        public void SetTitle(string title) {
            this.Text = title;
        }

        /// <summary>
        /// Passt die Höhe des Dialoges an, wenn der Text eine bestimmte Länge aufweist.
        /// </summary>
        private void AdjustDialogHeight() {
            if (buttons.Count == 0) {
                return;
            }
            // The height is computed from the last button, which sits at the same Top as all
            // others.
            Button button = buttons[buttons.Count - 1];

            Graphics graph = this.labelText.CreateGraphics();
            SizeF textSize = graph.MeasureString(labelText.Text, this.labelText.Font, this.labelText.Width);
            graph.Dispose();

            // Adds one font height per newline on top of the measured height for extra room.
            int occurrences = String.Occurrences(this.labelText.Text, "\n");
            textSize.Height = textSize.Height + (occurrences * this.labelText.Font.Height);

            // Keeps a 15-pixel gap below the text; a negative value makes the dialog taller.
            int heightReduction = button.Top - ((int)textSize.Height + this.labelText.Top + 15);

            this.Height -= heightReduction;
        }

        /// <summary>
        /// Fügt einen Button hinzu.
        /// </summary>
        /// <param name="value">Wert (wird zurückgegeben).</param>
        /// <param name="text">Text des Buttons.</param>
        public void AddButton(int value, string text) {
            AddButton(value, text, 75);
        }

        /// <summary>
        /// Fügt einen Button hinzu.
        /// </summary>
        /// <param name="value">Wert (wird zurückgegeben).</param>
        /// <param name="text">Text des Buttons.</param>
        /// <param name="buttonWidth">Breite des Buttons.</param>
        public void AddButton(int value, string text, int buttonWidth) {
            Button button = new Button();
            button.FlatStyle = FlatStyle.System;
            button.Text = text;
            button.Tag = value;
            button.Width = buttonWidth;
            // All buttons sit 6 pixels above the separator line.
            button.Top = this.labelSeparator.Top - button.Height - 6;

            if (buttons.Count == 0) {
                // Buttons are placed right to left from x=301, each 5 pixels left of the previous
                // one, in the order added.
                button.Left = 301 - button.Width;
            } else {
                Button lastButton = buttons[(buttons.Count - 1)];
                button.Left = lastButton.Left - button.Width - 5;
            }

            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button.Click += new System.EventHandler(oButton_Click);
            buttons.Add(button);
            this.Controls.Add(button);

            // When a button would start left of x=5, the form widens; its right anchor moves the
            // buttons right with it.
            if (button.Left < 5) {
                int buttonAreaOverflow = 5 - button.Left;
                this.Width += buttonAreaOverflow;
            }
            AdjustDialogHeight();
        }

        #endregion

        /// <summary>
        /// Zeigt den Dialog an. Wenn eine Eigenschaft der Checkbox gesetzt ist, wird überprüft, ob
        /// der Dialog nochmals angezeigt werden muss (Werte anschauen über Properties ReturnValue / Checked).
        /// </summary>
        public void ShowDialog() {
            // Only with both path and identifier set is a remembered answer read, and written back
            // when the box is ticked.
            if (registryPath != null && fieldIdentifier != null) {
                string storedValue = Registry.HKCUReadString(registryPath, fieldIdentifier);
                // A stored value other than empty or "-1" is returned at once without showing the
                // dialog.
                if (storedValue != null && storedValue.Length > 0 && storedValue != "-1") {
                    returnValue = String.ToInt32(storedValue);
                    return;
                }
                base.ShowDialog();
                if (checkBoxCheck.Checked) {
                    // The value is stored even if the dialog was closed without a button, so -1 is
                    // written and read back as "not remembered".
                    Registry.HKCUWrite(registryPath, fieldIdentifier, returnValue.ToString());
                }
            } else {
                // Without a registry key there is nowhere to store the choice, so the checkbox is
                // hidden.
                this.checkBoxCheck.Visible = false;
                base.ShowDialog();
            }
        }

        /// <summary>
        /// Behandelt den Button-Click-event.
        /// </summary>
        /// <param name="sender">Objekt, das die Methode aufruft.</param>
        /// <param name="e">Eventargumente.</param>
        private void oButton_Click(object sender, System.EventArgs e) {
            Button button = (Button)sender;
            // Tag holds the int given to AddButton.
            returnValue = ((int)button.Tag);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #endregion

        #region --- Windows Form-Designer generierter Code ---
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region --- Vom Windows Form-Designer generierter Code ---
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBox_WithCheckBoxAndCustomButtons));
            this.checkBoxCheck = new System.Windows.Forms.CheckBox();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxCheck
            // 
            this.checkBoxCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxCheck.Location = new System.Drawing.Point(8, 232);
            this.checkBoxCheck.Name = "checkBoxCheck";
            this.checkBoxCheck.Size = new System.Drawing.Size(216, 26);
            this.checkBoxCheck.TabIndex = 0;
            this.checkBoxCheck.Text = "diesen Dialog nicht mehr anzeigen";
            // 
            // labelSeparator
            // 
            this.labelSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSeparator.Location = new System.Drawing.Point(0, 223);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(306, 3);
            this.labelSeparator.TabIndex = 1;
            // 
            // labelText
            // 
            this.labelText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelText.Location = new System.Drawing.Point(8, 9);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(290, 171);
            this.labelText.TabIndex = 3;
            // 
            // MessageBox_WithCheckBoxAndCustomButtons
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(306, 264);
            this.ControlBox = false;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.checkBoxCheck);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MessageBox_WithCheckBoxAndCustomButtons";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mitteilung";
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
