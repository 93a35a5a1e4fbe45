using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SOLVETRA.CSharp;
using SOLVETRA.FlowChart;
using Xunit;

namespace Poker
{
    // The types the generated script methods name; a host hands its own.
    public class ChartDecision { }
    public class ICMNash { }
}

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so Dispose removes
    /// each test's scripts.
    /// </summary>
    public class FlowChartTests : IDisposable
    {
        // The editor keeps its blocks in <StartupPath>/scripts, read at each use: the ICM tests move the start path.
        private static string Scripts { get { return SOLVETRA.IO.Path.CombineWithApplicationStartupPath("scripts"); } }

        public void Dispose()
        {
            if (Directory.Exists(Scripts)) Directory.Delete(Scripts, true);
        }

        /// <summary>An editor over a fresh scripts folder holding the given blocks, the first selected.</summary>
        private static FlowChartEditor NewEditor(params ScriptBlock[] blocks)
        {
            // Cleared first so blocks left by another test are not loaded.
            if (Directory.Exists(Scripts)) Directory.Delete(Scripts, true);
            Directory.CreateDirectory(Scripts);
            // Variables is static and would carry over from another test.
            FlowChartEditor.Variables.Clear();
            FlowChartEditor editor = new FlowChartEditor();
            foreach (ScriptBlock block in blocks) editor.SaveScriptBlock(block);
            // The editor lists blocks from the files, so it reloads after saving.
            editor.ReloadScriptBlocks();
            if (blocks.Length > 0) editor.SelectScriptBlock(blocks[0].Name);
            return editor;
        }

        /// <summary>Runs show, which opens a modal file dialog, and answers it with the file name.</summary>
        private static void AnswerFileDialog(string filename, Action show)
        {
            // The modal dialog runs its own message loop, which raises Idle; the handler waits
            // until the top form has an AcceptButton.
            EventHandler idle = delegate
            {
                FormCollection forms = System.Windows.Forms.Application.OpenForms;
                if (forms.Count == 0 || forms[forms.Count - 1].AcceptButton == null) return;
                Form dialog = forms[forms.Count - 1];
                foreach (Control control in dialog.Controls)
                {
                    ComboBox box = control as ComboBox;
                    // Only editable boxes take the typed name; a DropDownList box cannot hold free
                    // text.
                    if (box != null && box.DropDownStyle != ComboBoxStyle.DropDownList) box.Text = filename;
                }
                dialog.AcceptButton.PerformClick();
            };
            System.Windows.Forms.Application.Idle += idle;
            // Removed in finally so later idle events click nothing.
            try { show(); }
            finally { System.Windows.Forms.Application.Idle -= idle; }
        }

        private static void Focus(FlowChartEditor editor, int index)
        {
            TreeList tree = (TreeList)editor.Controls["treeListStrategy"];
            tree.FocusedNode = FindNode(tree, tree.Nodes, index);
        }

        /// <summary>
        /// Depth-first over all levels; null when no block has the index.
        /// </summary>
        private static TreeListNode FindNode(TreeList tree, TreeNodeCollection nodes, int index)
        {
            foreach (TreeListNode node in nodes)
            {
                if (((LogicBlock)tree.GetDataRecordByNode(node)).Index == index) return node;
                TreeListNode found = FindNode(tree, node.Nodes, index);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void ScriptBlockIsSavedListedAndRenamed()
        {
            FlowChartEditor editor = NewEditor(new ScriptBlock("Check", "a check",
                "int returnValue = 1;\r\nif (returnValue > 0) return \"yes\";\r\nreturn(\"no\");"));
            // Exits are the returned string literals in order, return("no") included.
            Assert.Equal(new[] { "yes", "no" }, editor.GetScriptBlock("Check").Exits);

            editor.Controls["textEditScriptBlockName"].Text = "Renamed";
            editor.SaveCurrentScriptBlock();
            // A rename removes the old block file, not just the list entry.
            Assert.False(File.Exists(Path.Combine(Scripts, "Check.blk")));
            Assert.Null(editor.GetScriptBlock("Check"));
            Assert.Equal("a check", editor.GetScriptBlock("Renamed").Description);
            Assert.Equal("Renamed", ((ComboBox)editor.Controls["comboBoxEditScriptBlocks"]).SelectedItem);

            // A block file that ends after the name is left out.
            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(Scripts, "Broken.blk")))) writer.Write("Broken");
            editor.ReloadScriptBlocks();
            Assert.Null(editor.GetScriptBlock("Broken"));
            Assert.NotNull(editor.GetScriptBlock("Renamed"));
        }

        [Fact]
        public void StrategySavedToXmlLoadsBackAndRuns()
        {
            // The value holds characters that need escaping in C# and in XML, so it checks the
            // round trip through the XML file.
            FlowChartEditor editor = NewEditor(
                new ScriptBlock("First", "", "if (GetVariable(\"limit\") == \"a&\\\"b<\") return \"high\";\r\nreturn \"low\";"),
                new ScriptBlock("Second", "", "Debug(\"parameter\", parameter);\r\nreturn \"push\";"));
            // The generated code names types from this test assembly, so it must be referenced.
            editor.RequiredAssemblies = new string[] { "System.dll", "System.Windows.Forms.dll",
                typeof(DevExpress.XtraEditors.XtraUserControl).Assembly.Location,
                typeof(FlowChartEditor).Assembly.Location, typeof(Poker.ChartDecision).Assembly.Location };

            // 1 Start -> First with the exits 2 high and 3 low; 4 Other -> Second with 5 push, 6 fold.
            editor.AddBlock(editor.GetScriptBlock("First"), "Start", "", editor.GetFreeLogicBlockIndex(), 0, true);
            editor.AddBlock(null, "Other", "", editor.GetFreeLogicBlockIndex(), 0, true);
            Focus(editor, 4);
            // push appears twice but gets one node, so only 5 and 6 exist and 7 does not.
            editor.JoinBlock(editor.GetScriptBlock("Second"), "push|fold|push");
            Assert.Equal(5, editor.GetExitNode(4, "push"));
            Assert.Equal(6, editor.GetExitNode(4, "fold"));
            Assert.Null(editor.GetLogicBlock(7));
            // high refers to the top-level node Other.
            editor.GetLogicBlock(2).JoinedBlock = "Other";
            editor.GetLogicBlock(2).Parameters = "REFERENCE";
            FlowChartEditor.Variables.Add(new DynamicVariable("limit", "a&\"b<"));

            string saved = null;
            editor.OpenedFileChanged = delegate(string filename) { saved = filename; };
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A .txt name is saved as .xml.
            AnswerFileDialog(file + ".txt", editor.SaveStrategy);
            Assert.Equal(file + ".xml", saved);

            editor.CreateNewStrategy();
            FlowChartEditor.Variables.Clear();
            // The extension is matched without regard to case.
            File.Move(file + ".xml", file + ".XML");
            AnswerFileDialog(file + ".XML", editor.LoadStrategy);
            Assert.Equal("Other", editor.GetLogicBlock(2).JoinedBlock);
            // Variable names are also matched without regard to case.
            Assert.Equal("a&\"b<", FlowChartEditor.GetVariable("LIMIT"));

            // First gives high, high refers to Other, Other runs Second, which gives push: three
            // steps.
            Assert.Equal("push", editor.GetDecision(new FlowChartData(), new Poker.ChartDecision(), new Poker.ICMNash()));
            Assert.Equal(new[] { "First -> high", "Other -> REFERENCE", "Second -> push" },
                FlowChartEditor.FlowChartOutput.ConvertAll(delegate(FlowChartDebug step) { return step.ToString(); }));
            // Second receives the exit list passed to JoinBlock as its parameter.
            Assert.Equal("push|fold|push", FlowChartEditor.AdditionalDebugValues["parameter"]);
            Assert.True(FlowChartEditor.WasInBlock("Second"));

            // The host may hand no extra arguments; without the variable the walk ends at low.
            FlowChartEditor.Variables.Clear();
            // low has no joined block, so the walk stops after one step.
            Assert.Equal("low", editor.GetDecision(new FlowChartData()));
            Assert.Single(FlowChartEditor.FlowChartOutput);
        }

        [Fact]
        public void StrategyLoadsFromTheBinaryForm()
        {
            FlowChartEditor editor = NewEditor();
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                // A count, then per block: joined script block, name, a string, its index and the
                // index of the block it sits under, 0 for the top level.
                writer.Write(2);
                writer.Write("First"); writer.Write("Start"); writer.Write(""); writer.Write(1); writer.Write(0);
                writer.Write(""); writer.Write("high"); writer.Write(""); writer.Write(2); writer.Write(1);
            }
            editor.LoadStrategy(file);
            Assert.Equal("First", editor.GetLogicBlock("Start").JoinedBlock);
            Assert.Equal(2, editor.GetExitNode(1, "high"));

            // A file that ends early is not left open: writing it again succeeds.
            File.WriteAllBytes(file, new byte[] { 2, 0, 0, 0 });
            editor.LoadStrategy(file);
            // This would throw if the loader had kept the file open.
            File.WriteAllBytes(file, new byte[0]);
        }

        [Fact]
        public void CompilerReportsErrorsWithTheirLine()
        {
            string errors = string.Empty;
            string code = "public class A\r\n{\r\n    int x = ;\r\n}";
            // A failed build gives null, and the errors name the source line.
            Assert.Null(Compiler.BuildAssembly(code, null, ref errors));
            Assert.Contains("Line 3,", errors);

            ErrorOutput output = new ErrorOutput();
            output.SetData(code, errors);
            // The source is listed with four-digit line numbers, matching the lines the errors
            // name.
            Assert.StartsWith("0001: public class A\r\n0002: {\r\n0003:     int x = ;", output.Controls["memoEditSource"].Text);
            Assert.Contains("Line 3,", output.Controls["memoEditErrors"].Text);
        }

        [Fact]
        public void CompiledAssemblyAccessCallsMethodsByName()
        {
            string errors = string.Empty;
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dll");
            Assembly assembly = Compiler.BuildAssembly("namespace N { public class C {" +
                "public string Twice(string s) { return s + s; }" +
                "public int Count(int a) { return a + 1; } public int Count(int a, int b) { return a + b; }" +
                "public float Half(int a) { return a / 2f; } public string Number() { return \"7\"; } } }",
                null, ref errors, file);
            Assert.True(File.Exists(file));

            CompiledAssemblyAccess access = new CompiledAssemblyAccess(assembly, "N.C");
            Assert.Equal("abab", access.GetString("Twice", "ab"));
            // The returned string "7" is parsed to 7.
            Assert.Equal(7, access.GetInt("Number"));
            Assert.Equal(1.5f, access.GetFloat("Half", 3));
            // A missing method gives the empty string; a method taking other argument types gives
            // 0.
            Assert.Equal(string.Empty, access.GetString("Missing"));
            Assert.Equal(0, access.GetInt("Twice", 1));
        }
    }
}
