/*
 * Shows a piece of source code and its error text in a modal dialog with two non-wrapping memo
 * boxes. ShowErrorOutput creates the form, fills it through SetData and disposes it once the
 * dialog closes. SetData puts a line number in front of every source line and makes the line
 * breaks in the error text uniform.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SOLVETRA.CSharp
{
    public class ErrorOutput : DevExpress.XtraEditors.XtraForm
    {
        #region Destructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private MemoEdit memoEditSource;
        private MemoEdit memoEditErrors;

        #endregion

        #region Constructor

        public ErrorOutput()
        {
            InitializeComponent();
        }

        public static void ShowErrorOutput(string code, string errors)
        {
            ErrorOutput frmErrorOutput = new ErrorOutput();
            frmErrorOutput.SetData(code, errors);
            // ShowDialog blocks until the user closes the form. A form shown modally is not
            // disposed when it closes, so Dispose is called here.
            frmErrorOutput.ShowDialog();
            frmErrorOutput.Dispose();
        }

        #endregion

        /// <summary>
        /// Set the data.
        /// </summary>
        public void SetData(string code, string errors)
        {
            string[] lines = String.Split(code, "\r\n");

            // Add number to lines..
            for (int i = 0; i < lines.Length; i++)
            {
                // Numbering starts at 1, so the third line gets 3 at a fixed width of 4, followed
                // by ": ". Each line also gets its CRLF back, so the joined text ends with one.
                lines[i] = String.CreateFixedLengthNumber((ulong)(i + 1), 4) + ": " + lines[i] + "\r\n";
            }

            // fill the two strings in.
            code = string.Empty;
            for (int i = 0; i < lines.Length; i++)
            {
                code += lines[i];
            }

            // Turning CRLF into LF first and then every LF into CRLF makes mixed endings uniform:
            // "a\nb\r\nc" becomes "a\r\nb\r\nc". Replacing LF alone would turn an existing CRLF
            // into CR CR LF.
            this.memoEditErrors.Text    = errors.Replace("\r\n", "\n").Replace("\n", "\r\n");
            this.memoEditSource.Text    = code;
        }


        #region Component Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.memoEditSource = new DevExpress.XtraEditors.MemoEdit();
            this.memoEditErrors = new DevExpress.XtraEditors.MemoEdit();

            ((System.ComponentModel.ISupportInitialize)(this.memoEditSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditErrors.Properties)).BeginInit();
            this.SuspendLayout();

            // Source
            //
            this.memoEditSource.Anchor                  = ((AnchorStyles.Top | AnchorStyles.Left) 
                                                        | AnchorStyles.Right);
            this.memoEditSource.Location                = new System.Drawing.Point(13, 13);
            this.memoEditSource.Name                    = "memoEditSource";
            this.memoEditSource.Properties.WordWrap     = false;
            this.memoEditSource.Size                    = new System.Drawing.Size(654, 421);
            this.memoEditSource.TabIndex                = 0;

            // Errors
            //
            this.memoEditErrors.Anchor                  = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                                                        | AnchorStyles.Left) 
                                                        | AnchorStyles.Right;
            this.memoEditErrors.Location                = new System.Drawing.Point(12, 440);
            this.memoEditErrors.Name                    = "memoEditErrors";
            this.memoEditErrors.Properties.WordWrap     = false;
            this.memoEditErrors.Size                    = new System.Drawing.Size(654, 243);
            this.memoEditErrors.TabIndex                = 1;

            // ErrorOutput
            // 
            this.ClientSize                             = new System.Drawing.Size(679, 695);
            this.Controls.Add(this.memoEditErrors);
            this.Controls.Add(this.memoEditSource);
            this.Name                                   = "ErrorOutput";
            this.Text                                   = "ErrorOutput";

            ((System.ComponentModel.ISupportInitialize)(this.memoEditSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditErrors.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
