using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	/// <summary>
	/// Lets the user choose one item of a list.
	/// </summary>
	public class ListBox_SelectOne : Form
	{
		private Label labelPrompt = new Label();
		private ListBox listBoxItems = new ListBox();
		private Button buttonOk = new Button();
		private Button buttonCancel = new Button();

		public ListBox_SelectOne(string title, string prompt, List<string> items)
		{
			this.Text = title;
			this.ClientSize = new Size(300, 260);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			labelPrompt.Text = prompt;
			labelPrompt.SetBounds(10, 10, 280, 20);
			listBoxItems.SetBounds(10, 32, 280, 190);
			listBoxItems.Items.AddRange(items.ToArray());
			listBoxItems.DoubleClick += delegate { if (listBoxItems.SelectedItem != null) this.DialogResult = DialogResult.OK; };
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.SetBounds(134, 230, 75, 23);
			buttonCancel.Text = "Abbrechen";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(215, 230, 75, 23);
			this.AcceptButton = buttonOk;
			this.CancelButton = buttonCancel;
			this.Controls.AddRange(new Control[] { labelPrompt, listBoxItems, buttonOk, buttonCancel });
		}

		/// <summary>
		/// Shows the list modally.
		/// </summary>
		/// <param name="icon">The window icon, or null.</param>
		/// <returns>The chosen item, or null if none was chosen or the user cancelled.</returns>
		public static string Show(string title, string prompt, List<string> items, Icon icon)
		{
			using (ListBox_SelectOne form = new ListBox_SelectOne(title, prompt, items))
			{
				if (icon != null) form.Icon = icon;
				else form.ShowIcon = false;
				if (form.ShowDialog() != DialogResult.OK) return null;
				return (string)form.listBoxItems.SelectedItem;
			}
		}
	}
}
