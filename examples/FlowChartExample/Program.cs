using System;
using System.IO;
using System.Windows.Forms;
using SOLVETRA.FlowChart;

namespace Poker
{
    /// <summary>
    /// What a host hands the scripts as the chart decision; the example has no charts.
    /// </summary>
    public class ChartDecision
    {
    }

    /// <summary>
    /// What a host hands the scripts as the Nash decision; the example computes none.
    /// </summary>
    public class ICMNash
    {
    }
}

namespace Saladin
{
    /// <summary>
    /// The game data the script template casts its data to.
    /// </summary>
    public class GameData : FlowChartData
    {
    }
}

namespace FlowChartExample
{
    /// <summary>
    /// A form with a FlowChartEditor and a button that runs the strategy.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // The editor keeps its script blocks in <StartupPath>/scripts.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "scripts"));

            FlowChartEditor editor = new FlowChartEditor();
            editor.RequiredAssemblies = new string[] { "System.dll", "System.Windows.Forms.dll",
                typeof(DevExpress.XtraEditors.XtraUserControl).Assembly.Location,
                typeof(FlowChartEditor).Assembly.Location, typeof(Program).Assembly.Location };
            editor.Dock = DockStyle.Fill;

            Button run = new Button();
            run.Text = "Run";
            run.Dock = DockStyle.Bottom;
            run.Click += delegate
            {
                string decision = editor.GetDecision(new Saladin.GameData(), new Poker.ChartDecision(), new Poker.ICMNash());
                string trace = string.Empty;
                foreach (FlowChartDebug step in FlowChartEditor.FlowChartOutput) trace += step + "\r\n";
                MessageBox.Show(trace + "\r\nDecision: " + decision, "Run");
            };

            Form form = new Form();
            form.Text = "FlowChartEditor example";
            form.ClientSize = new System.Drawing.Size(editor.Width, editor.Height + run.Height);
            form.Controls.Add(editor);
            form.Controls.Add(run);
            Application.Run(form);
        }
    }
}
