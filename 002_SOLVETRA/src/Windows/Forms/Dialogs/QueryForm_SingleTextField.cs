using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	/// <summary>
	/// Asks the user for one line of text.
	/// </summary>
	public class QueryForm_SingleTextField : Form
	{
		private Label labelPrompt = new Label();
		private TextBox textBoxValue = new TextBox();
		private Button buttonOk = new Button();
		private Button buttonCancel = new Button();

		public QueryForm_SingleTextField(string caption, string prompt)
		{
			this.Text = caption;
			this.ClientSize = new System.Drawing.Size(300, 90);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			labelPrompt.Text = prompt;
			labelPrompt.SetBounds(10, 10, 280, 20);
			textBoxValue.SetBounds(10, 32, 280, 20);
			buttonOk.Text = "OK";
			// A button with a DialogResult closes the modal form with that result; AcceptButton
			// and CancelButton also map Enter and Esc to these buttons.
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.SetBounds(134, 60, 75, 23);
			buttonCancel.Text = "Abbrechen";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(215, 60, 75, 23);
			this.AcceptButton = buttonOk;
			this.CancelButton = buttonCancel;
			this.Controls.AddRange(new Control[] { labelPrompt, textBoxValue, buttonOk, buttonCancel });
		}

		/// <summary>
		/// Shows the dialog modally.
		/// </summary>
		/// <returns>The text entered, or null if the user cancelled.</returns>
		public static string GetString(string caption, string prompt)
		{
			using (QueryForm_SingleTextField form = new QueryForm_SingleTextField(caption, prompt))
			{
				// Closing through the window's close box also gives Cancel and so null; OK with an
				// empty box gives an empty string.
				return form.ShowDialog() == DialogResult.OK ? form.textBoxValue.Text : null;
			}
		}
	}
}
