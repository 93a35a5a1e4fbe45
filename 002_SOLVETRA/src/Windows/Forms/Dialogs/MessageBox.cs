using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	/// <summary>
	/// Message boxes with the title first.
	/// </summary>
	public static class MessageBox
	{
		/// <summary>
		/// The title comes first here, while WinForms' MessageBox.Show takes the text first and the
		/// caption second.
		/// </summary>
		public static DialogResult Show(string title, string text)
		{
			return System.Windows.Forms.MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowYesNo(string title, string text)
		{
			return System.Windows.Forms.MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult ShowYesNoCancel(string title, string text)
		{
			return System.Windows.Forms.MessageBox.Show(text, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}
	}
}
