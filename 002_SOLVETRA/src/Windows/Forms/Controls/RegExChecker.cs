/*
 * Tests a regular expression against a block of text. The user enters text and a pattern, may tick
 * single-line and ignore-case, and presses the button to list the matches. Each match is shown as
 * its numbered groups followed by a separator line. SetText, GetText and GetSelectedText let the
 * host fill and read the text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace SOLVETRA.Windows.Forms.Controls
{
    public class RegExChecker : UserControl
    {
        private TextBox textBoxText;
        private TextBox textBoxRegularExpression;
        private ListBox listBoxResults;
        private Button buttonDoRegularExpression;
        private CheckBox checkBoxSingleLine;
        private CheckBox checkBoxIgnoreCase;

		private Container components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.textBoxRegularExpression = new System.Windows.Forms.TextBox();
			this.listBoxResults = new System.Windows.Forms.ListBox();
			this.buttonDoRegularExpression = new System.Windows.Forms.Button();
			this.checkBoxSingleLine = new System.Windows.Forms.CheckBox();
			this.checkBoxIgnoreCase = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// textBoxText
			// 
			this.textBoxText.Location = new System.Drawing.Point(8, 8);
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "labelText";
			this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxText.Size = new System.Drawing.Size(584, 168);
			this.textBoxText.TabIndex = 0;
			this.textBoxText.Text = "";
			// 
			// textBoxRegularExpression
			// 
			this.textBoxRegularExpression.Location = new System.Drawing.Point(8, 184);
			this.textBoxRegularExpression.Name = "textBoxRegularExpression";
			this.textBoxRegularExpression.Size = new System.Drawing.Size(584, 20);
			this.textBoxRegularExpression.TabIndex = 1;
			this.textBoxRegularExpression.Text = "";
			// 
			// listBoxResults
			// 
			this.listBoxResults.Location = new System.Drawing.Point(8, 232);
			this.listBoxResults.Name = "listBoxResults";
			this.listBoxResults.Size = new System.Drawing.Size(584, 173);
			this.listBoxResults.TabIndex = 2;
			// 
			// buttonDoRegularExpression
			// 
			this.buttonDoRegularExpression.Location = new System.Drawing.Point(312, 208);
			this.buttonDoRegularExpression.Name = "buttonDoRegularExpression";
			this.buttonDoRegularExpression.TabIndex = 3;
			this.buttonDoRegularExpression.Text = ApplicationObject.GetLocale("SOLVETRA.ini", "00000205", "Ausführen");
			this.buttonDoRegularExpression.Click += new System.EventHandler(this.buttonRegEx_Click);
			// 
			// checkBoxSingleLine
			// 
			this.checkBoxSingleLine.Location = new System.Drawing.Point(8, 208);
			this.checkBoxSingleLine.Name = "checkBoxSingleLine";
			this.checkBoxSingleLine.TabIndex = 4;
			this.checkBoxSingleLine.Text = ApplicationObject.GetLocale("SOLVETRA.ini", "00000206", "Single Line");
			// 
			// checkBoxIgnoreCase
			// 
			this.checkBoxIgnoreCase.Location = new System.Drawing.Point(104, 208);
			this.checkBoxIgnoreCase.Name = "checkBoxIgnoreCase";
			this.checkBoxIgnoreCase.Size = new System.Drawing.Size(200, 24);
			this.checkBoxIgnoreCase.TabIndex = 5;
			this.checkBoxIgnoreCase.Text = ApplicationObject.GetLocale("SOLVETRA.ini", "00000207", "Groß-/Kleinschreibung ignorieren");
			// 
			// RegExChecker
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.checkBoxIgnoreCase,
																		   this.checkBoxSingleLine,
																		   this.buttonDoRegularExpression,
																		   this.listBoxResults,
																		   this.textBoxRegularExpression,
																		   this.textBoxText});
			this.Name = "RegExChecker";
			this.Size = new System.Drawing.Size(600, 416);
			this.ResumeLayout(false);

		}
        #endregion

		public RegExChecker()
		{
			InitializeComponent();
		}

		public void SetText(string text)
		{
			// MaxLength only grows here, so it is never lowered when shorter text arrives.
			if (textBoxText.MaxLength < text.Length)
			{
				textBoxText.MaxLength = text.Length;
			}
			textBoxText.Text = text;
		}

		public string GetText()
		{
			return textBoxText.Text;
		}

		public string GetSelectedText()
		{
			return textBoxText.SelectedText;
		}

		private void buttonRegEx_Click(object sender, System.EventArgs e)
		{
			// Clearing first means each run shows only its own output, whether matches or an error
			// message.
			listBoxResults.Items.Clear();
			try
			{
				RegexOptions options = RegexOptions.None;

				if (checkBoxSingleLine.Checked)
				{
					options |= RegexOptions.Singleline;
				}
				if (checkBoxIgnoreCase.Checked)
				{
					options |= RegexOptions.IgnoreCase;
				}

				// An invalid pattern throws here, and the catch lists the exception message
				// instead of matches.
				Regex r = new Regex(textBoxRegularExpression.Text,options); 
				MatchCollection m = r.Matches(textBoxText.Text);

				if (m.Count == 0)
				{
					this.listBoxResults.Items.Add(ApplicationObject.GetLocale("SOLVETRA.ini", "00000208", "No Matches"));
				}
				else
				{
					foreach (Match ms in m)
					{
						// Groups.Count includes group 0, the whole match; pattern (a)(b) on "ab"
						// lists 0 : ab, 1 : a, 2 : b.
						for (int i = 0 ; i < ms.Groups.Count ; i++)
						{
							this.listBoxResults.Items.Add(i.ToString() + " : " + ms.Groups[i].ToString());
						}
						this.listBoxResults.Items.Add("-------------------------------------------------------");
					}
				}
			}
			catch (Exception exp)
			{
				this.listBoxResults.Items.Add(exp.Message);
			}
		}
	}
}
