using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SOLVETRA.FlowChart;

namespace SOLVETRA.Windows.Forms.Dialogs
{
	/// <summary>
	/// Shows the strategy tree as indented text, one logic block a line, and prints it.
	/// </summary>
	public class FlowChartPrintOutput : Form
	{
		private TextBox textBoxTree = new TextBox();
		private Button buttonPrint = new Button();
		private PrintDocument document = new PrintDocument();
		private List<string> lines = new List<string>();
		private int printedLines = 0;

		public FlowChartPrintOutput()
		{
			this.Text = "Strategie drucken";
			this.ClientSize = new Size(600, 500);
			textBoxTree.Multiline = true;
			textBoxTree.ReadOnly = true;
			textBoxTree.ScrollBars = ScrollBars.Both;
			textBoxTree.WordWrap = false;
			textBoxTree.Font = new Font(FontFamily.GenericMonospace, 9F);
			textBoxTree.Dock = DockStyle.Fill;
			buttonPrint.Text = "Drucken";
			buttonPrint.Dock = DockStyle.Bottom;
			buttonPrint.Click += delegate { Print(); };
			document.DocumentName = "Strategie";
			document.BeginPrint += delegate { printedLines = 0; };
			document.PrintPage += OnPrintPage;
			this.Controls.Add(textBoxTree);
			this.Controls.Add(buttonPrint);
		}

		/// <summary>
		/// Sets the logic blocks to show: each top-level block (Parent 0) with its children below
		/// it, indented by depth.
		/// </summary>
		public void SetLogicBlocks(List<LogicBlock> logicBlocks)
		{
			lines.Clear();
			AddLines(logicBlocks, 0, 0);
			textBoxTree.Lines = lines.ToArray();
		}

		private void AddLines(List<LogicBlock> logicBlocks, int parent, int depth)
		{
			foreach (LogicBlock block in logicBlocks)
			{
				if (block.Parent != parent) continue;
				string line = new string(' ', depth * 4) + block.BlockExit;
				if (!string.IsNullOrEmpty(block.JoinedBlock)) line += " -> " + block.JoinedBlock;
				if (!string.IsNullOrEmpty(block.Parameters)) line += " (" + block.Parameters + ")";
				lines.Add(line);
				AddLines(logicBlocks, block.Index, depth + 1);
			}
		}

		/// <summary>
		/// Asks for a printer and prints the lines.
		/// </summary>
		public void Print()
		{
			using (PrintDialog dialog = new PrintDialog())
			{
				dialog.Document = document;
				if (dialog.ShowDialog(this) != DialogResult.OK) return;
				// Without a status window, which Mono leaves open when printing fails.
				document.PrintController = new StandardPrintController();
				try { document.Print(); }
				catch (InvalidPrinterException ex) { MessageBox.Show(this.Text, ex.Message); }
			}
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			float y = e.MarginBounds.Top;
			float height = textBoxTree.Font.GetHeight(e.Graphics);
			while (printedLines < lines.Count && y + height <= e.MarginBounds.Bottom)
			{
				e.Graphics.DrawString(lines[printedLines++], textBoxTree.Font, Brushes.Black, e.MarginBounds.Left, y);
				y += height;
			}
			e.HasMorePages = printedLines < lines.Count;
		}
	}
}
