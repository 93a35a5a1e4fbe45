/*
 * Provides a WinForms control that builds a decision tree of logic blocks, binds blocks to named
 * C# script blocks kept as .blk files in the scripts folder beside the application, and evaluates
 * the tree. Logic blocks sit in one flat list linked by Index and Parent, where Parent 0 marks a
 * start node, and the tree list shows them through those two fields. Compiling puts every script
 * block's method, plus forwarders to the static helpers, into one generated class, so running
 * scripts call back into static state shared by all instances: variables, action blocks, path
 * values and debug output. An evaluation starts at the block with Index 1, calls its script
 * method, follows the child whose exit equals the returned string, and records each script call
 * and reference jump in the static output list. Strategies are saved as XML and loaded from XML or
 * from a binary layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

using SOLVETRA.CSharp;

using SOLVETRA.Debug;
using SOLVETRA.Windows.Forms.Dialogs;

namespace SOLVETRA.FlowChart
{
    /// <summary>
    /// The control to edit flow charts in general.
    /// </summary>
    public class FlowChartEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Signature of the callback run after SaveStrategy or LoadStrategyFromXML succeeds,
        /// receiving the path of the file used.
        /// </summary>
        public delegate void OpenedFileChangedDelegate(string filename);

        /// <summary>
        /// Static, so every editor instance and the compiled strategy code share one list; each
        /// instance's grid binds to this same list, and LoadStrategyFromXML clears it for all of
        /// them.
        /// </summary>
        private static List<DynamicVariable> variables = new List<DynamicVariable>();
        /// <summary>
        /// Expiry times keyed first by key, then by action name; BlockAction adds or resets entries
        /// and ActionIsAllowed prunes expired ones lazily while it checks.
        /// </summary>
        private static Dictionary<string, Dictionary<string, System.DateTime>> blockedActions = new Dictionary<string, Dictionary<string, System.DateTime>>();
        /// <summary>
        /// Filled through AddDebug from script code, keeping the first value stored per key; the
        /// per-run reset in GetDecision does not clear it.
        /// </summary>
        private static Dictionary<string, string> additionalDebugValues = new Dictionary<string, string>();
        private static Dictionary<string, string> lastAdditionalDebugValues = new Dictionary<string, string>();
        /// <summary>
        /// Scratch values that scripts share within one run through SetPathValue and GetPathValue;
        /// the public GetDecision clears it before each run.
        /// </summary>
        private static Dictionary<string, object> pathValues = new Dictionary<string, object>();
        /// <summary>
        /// Flat record of the last run, each entry with Parent 0 and Index numbered 1, 2, 3 in
        /// visiting order; cleared before each run and searched by WasInBlock.
        /// </summary>
        private static List<FlowChartDebug> flowChartOutput = new List<FlowChartDebug>();

        /// <summary>
        /// The variables used in this flow chart logic.
        /// </summary>
        public static List<DynamicVariable> Variables
        {
            // Returns the field itself, so changes made through it show in the variables grid
            // after a refresh.
            get { return variables; }
        }

        /// <summary>
        /// Additional debug values that can be read from the logic.
        /// </summary>
        public static Dictionary<string, string> AdditionalDebugValues
        {
            get { return additionalDebugValues; }
            set { additionalDebugValues = value; }
        }

        /// <summary>
        /// The debug values of the last strategy run.
        /// </summary>
        public static Dictionary<string, string> LastAdditionalDebugValues
        {
            get { return lastAdditionalDebugValues; }
            set { lastAdditionalDebugValues = value; }
        }

        /// <summary>
        /// The path values.
        /// </summary>
        public static Dictionary<string, object> PathValues
        {
            get { return pathValues; }
            // Replacing the dictionary changes what the next run clears and what compiled scripts
            // read and write.
            set { pathValues = value; }
        }

        /// <summary>
        /// The last output of the flow chart.
        /// </summary>
        public static List<FlowChartDebug> FlowChartOutput
        {
            get { return flowChartOutput; }
            set { flowChartOutput = value; }
        }

        /// <summary>
        /// The required assemblies for compiling the strategy source code.
        /// </summary>
        public string[] RequiredAssemblies
        {
            get { return requiredAssemblies; }
            // Read by the parameterless CompileStrategy and by the lazy compile in the public
            // GetDecision.
            set { requiredAssemblies = value; }
        }

        /// <summary>
        /// The delegate that is called when a new file was opened.
        /// </summary>
        public OpenedFileChangedDelegate OpenedFileChanged
        {
            get { return openedFileChanged; }
            set { openedFileChanged = value; }
        }

        /// <summary>
        /// While null, saving or loading notifies no one.
        /// </summary>
        OpenedFileChangedDelegate openedFileChanged = null;

        /// <summary>
        /// The filename of the last opened or saved file.
        /// </summary>
        public string LastFilename
        {
            get { return lastFilename; }
            // Set by SaveStrategy and LoadStrategyFromXML to the path actually written or read.
            set { lastFilename = value; }
        }

        /// <summary>
        /// Passed to the start-node selection dialog in JoinStart.
        /// </summary>
        Icon icon = null;

        /// <summary>
        /// The icon to be used in dlg windows.
        /// </summary>
        public Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// Supplied from outside; the public GetDecision refreshes it after each run when it is set
        /// and ignores it when null.
        /// </summary>
        DevExpress.XtraTreeList.TreeList treeListFlowChartDebug = null;

        /// <summary>
        /// The tree list control that shows the current flow in the logic.
        /// </summary>
        public DevExpress.XtraTreeList.TreeList TreeListFlowChartDebug
        {
            get { return treeListFlowChartDebug; }
            set { treeListFlowChartDebug = value; }
        }

        #region Static members

        /// <summary>
        /// Sets a path value.
        /// </summary>
        /// <param name="name">The name of the value.</param>
        /// <param name="value">The value.</param>
        public static void SetPathValue(string name, object value)
        {
            // Inserts or overwrites, so the last value set for a name wins, e.g. SetPathValue("x",
            // 1) then SetPathValue("x", 2) makes GetPathValue("x") return 2.
            if (!pathValues.ContainsKey(name)) pathValues.Add(name, value);
            else pathValues[name] = value;
        }

        /// <summary>
        /// Gets a path value.
        /// </summary>
        /// <param name="name">The name of the value.</param>
        /// <returns>The value.</returns>
        public static object GetPathValue(string name)
        {
            // A missing name gives null, the same as a stored null, so script code cannot tell the
            // two apart.
            if (pathValues.ContainsKey(name)) return pathValues[name];
            return null;
        }

        /// <summary>
        /// Adds debug information.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void AddDebug(string key, string value)
        {
            // The first value for a key wins: AddDebug("k", "a") then AddDebug("k", "b") leaves
            // "a", and the second call is ignored without an error.
            if (additionalDebugValues.ContainsKey(key)) return;

            additionalDebugValues.Add(key, value);
        }

        /// <summary>
        /// Gets a variable.
        /// </summary>
        /// <param name="variable">The name of the variable.</param>
        /// <returns>The value of the variable.</returns>
        public static string GetVariable(string variable)
        {
            // Linear scan comparing names through ToLower, so the match ignores case; with
            // duplicates the first in list order wins, e.g. variables "Risk" = 1 and "risk" = 2
            // make GetVariable("RISK") return "1".
            for (int c = 0; c < variables.Count; c++)
            {
                if (variables[c].Name.ToLower() == variable.ToLower())
                {
                    return variables[c].Value;
                }
            }

            // An unknown name yields an empty string, not null, so scripts can compare the result
            // without a null check.
            return string.Empty;
        }

        /// <summary>
        /// Checks if an action is blocked.
        /// </summary>
        /// <param name="key">The key for the action.</param>
        /// <param name="action">The action for that the block is to be checked.</param>
        /// <returns>True, if the blocking expired, otherwise false.</returns>
        public static bool ActionIsAllowed(string key, string action)
        {
            // Each call also purges expired blocks for every key, not just the one asked about. A
            // pass removes at most one expired entry and then abandons both loops, because a
            // Dictionary must not change while a foreach enumerates it; the do-while then starts a
            // fresh pass. A live entry matching key and action returns false at once, possibly
            // before all expired entries are gone. Example: BlockAction("k", "buy", 10) at time T
            // gives false at T+5; at T+11 the entry is removed, the empty inner dictionary
            // dropped, and true returned.
            bool removed = true;

            do
            {
                removed = false;

                foreach (KeyValuePair<string, Dictionary<string, System.DateTime>> pair in blockedActions)
                {
                    foreach (KeyValuePair<string, System.DateTime> actionPair in pair.Value)
                    {
                        // Expiry is tested before the key match, so an expired block for the
                        // requested action counts as lifted and is removed rather than reported.
                        if (actionPair.Value < System.DateTime.Now)
                        {
                            pair.Value.Remove(actionPair.Key);

                            removed = true;

                            // Leaving the inner loop right after Remove keeps its enumerator from
                            // being used on a changed dictionary.
                            break;
                        }
                        else if (pair.Key == key)
                        {
                            if (actionPair.Key == action)
                            {
                                return false;
                            }
                        }
                    }

                    if (removed)
                    {
                        if (pair.Value.Count == 0)
                        {
                            // Keeps blockedActions free of keys without any blocks; BlockAction
                            // creates a new inner dictionary when the key is used again.
                            blockedActions.Remove(pair.Key);
                        }

                        // Needed as well for the outer loop, whose dictionary may just have lost a
                        // key.
                        break;
                    }
                }
            } while (removed);

            // Reached only after a full pass removed nothing and found no live match.
            return true;
        }

        /// <summary>
        /// Blocks an action for a given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="action">The action.</param>
        /// <param name="seconds">The duration of the blocking in seconds.</param>
        public static void BlockAction(string key, string action, int seconds)
        {
            // Expiry is now plus the given seconds; blocking an action that is already blocked
            // restarts its timer instead of extending it, e.g. 10 s at T and then 3 s at T+5 makes
            // it expire at T+8. Zero or negative seconds give an expiry at or before the call
            // time.
            if (!blockedActions.ContainsKey(key))
            {
                Dictionary<string, System.DateTime> dict = new Dictionary<string, System.DateTime>();
                dict.Add(action, System.DateTime.Now.AddSeconds(seconds));
                blockedActions.Add(key, dict);
            }
            else
            {
                if (!blockedActions[key].ContainsKey(action))
                {
                    blockedActions[key].Add(action, System.DateTime.Now.AddSeconds(seconds));
                }
                else
                {
                    blockedActions[key][action] = System.DateTime.Now.AddSeconds(seconds);
                }
            }
        }

        /// <summary>
        /// Checks whether this action was in a block.
        /// </summary>
        /// <param name="variable">The name of the view variable.</param>
        /// <returns>True, if the action was used, otherwise false.</returns>
        public static bool WasInBlock(string variable)
        {
            // Compares, case-sensitively, against the Name of every entry recorded so far in the
            // current or last run, which holds joined script names, reference targets and exits of
            // unresolved references alike.
            for (int c = 0; c < flowChartOutput.Count; c++)
            {
                if (flowChartOutput[c].Name == variable) return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Stays empty until a strategy is saved or loaded from XML.
        /// </summary>
        string lastFilename = string.Empty;
        /// <summary>
        /// Empty by default; CompileStrategy hands it to Compiler.BuildAssembly unless a caller
        /// passes other assemblies.
        /// </summary>
        string[] requiredAssemblies = new string[] { };
        /// <summary>
        /// The script blocks currently read from the scripts folder; ReloadScriptBlocks rebuilds it
        /// and CompileStrategy turns each entry into one method of the generated class.
        /// </summary>
        List<ScriptBlock> scriptBlocks = new List<ScriptBlock>();
        /// <summary>
        /// The flowchart as a flat list: Index should be unique and at least 1, and Parent is the
        /// Index of the parent block or 0 for a start node. The tree list renders straight from
        /// this list, so every change must be followed by RefreshDataSource.
        /// </summary>
        List<LogicBlock> logicBlocks = new List<LogicBlock>();
        /// <summary>
        /// Copy buffer filled by CopyBlocks with its own numbering, root being 1; PasteBlocks only
        /// reads it, so one copy can be pasted any number of times.
        /// </summary>
        List<LogicBlock> blockToBeCopied = new List<LogicBlock>();

        /// <summary>
        /// Initializes the strategy editor.
        /// </summary>
        public FlowChartEditor()
        {
            InitializeComponent();

            // The tree list nests each block under the block whose Index equals its Parent,
            // turning the flat list into a tree.
            treeListStrategy.KeyFieldName = "Index";
            treeListStrategy.ParentFieldName = "Parent";
            treeListStrategy.DataSource = logicBlocks;

            // The static list is bound here, so all editor instances show and edit the same
            // variables.
            gridControlVariables.DataSource = variables;

            // Fills scriptBlocks and the combo box before any selection is made.
            ReloadScriptBlocks();

            // Choosing the first entry raises SelectedIndexChanged, which copies that block into
            // the name, description and code editors.
            if (comboBoxEditScriptBlocks.Properties.Items.Count > 0) comboBoxEditScriptBlocks.SelectedIndex = 0;
        }

        /// <summary>
        /// Compiles the current strategy in the editor.
        /// </summary>
        public void CompileStrategy()
        {
            // Uses the assemblies configured through RequiredAssemblies.
            CompileStrategy(requiredAssemblies);
        }

        /// <summary>
        /// Compiles the current strategy in the editor.
        /// </summary>
        /// <param name="requiredAssemblies">The required assemblies for compiling.</param>
        public void CompileStrategy(string[] requiredAssemblies)
        {
            // Writes the block being edited to disk first, so the build uses what is in the
            // editors; this also reloads scriptBlocks and needs a selected script block.
            OnSimpleButtonScriptBlockSave_Click(null, null);

            // Cleared before the build, so a failed build leaves no assembly from an earlier
            // compile in place.
            strategyAssembly = null;

            string info = string.Empty;

            // Template of the generated class; its single asterisk marks where all methods go.
            string source = "namespace Strategy {public class Strategy{*}}";

            string methods = string.Empty;
            // These forwarders let script code call the static helpers by short names, e.g.
            // Debug(key, value) inside a script ends in AddDebug, and BlockAction's duration is in
            // seconds.
            methods += "public void Debug(string key, string value)\r\n" +
                       "{\r\n" +
                       "SOLVETRA.FlowChart.FlowChartEditor.AddDebug(key, value);" +
                       "}\r\n";
            methods += "public string GetVariable(string variable)\r\n" +
                       "{\r\n" +
                       "return SOLVETRA.FlowChart.FlowChartEditor.GetVariable(variable);" +
                       "}\r\n";
            methods += "public bool WasInBlock(string variable)\r\n" +
                       "{\r\n" +
                       "return SOLVETRA.FlowChart.FlowChartEditor.WasInBlock(variable);" +
                       "}\r\n";
            methods += "public bool ActionIsAllowed(string key, string action)\r\n" +
                       "{\r\n" +
                       "return SOLVETRA.FlowChart.FlowChartEditor.ActionIsAllowed(key, action);" +
                       "}\r\n";
            methods += "public void BlockAction(string key, string action, int duration)\r\n" +
                       "{\r\n" +
                       "SOLVETRA.FlowChart.FlowChartEditor.BlockAction(key, action, duration);" +
                       "}\r\n";
            methods += "public void SetPathValue(string name, object value)\r\n" +
                       "{\r\n" +
                       "SOLVETRA.FlowChart.FlowChartEditor.SetPathValue(name, value);" +
                       "}\r\n";
            methods += "public object GetPathValue(string name)\r\n" +
                       "{\r\n" +
                       "return SOLVETRA.FlowChart.FlowChartEditor.GetPathValue(name);" +
                       "}\r\n";

            // Script methods are appended in list order, which is the order ReloadScriptBlocks
            // read the files in.
            for (int c = 0; c < scriptBlocks.Count; c++)
            {
                methods += scriptBlocks[c].GetMethod() + "\r\n\r\n";
            }

            // Replace works on the template, not on its result, so asterisks inside the inserted
            // method text are not replaced again.
            source = source.Replace("*", methods);
            // Compiler messages come back through info, which stays empty when there is nothing to
            // report.
            strategyAssembly = Compiler.BuildAssembly(source, requiredAssemblies, ref info, null);

            // GetDecision calls the script methods through this wrapper, by name, on the type
            // Strategy.Strategy from the template.
            strategyAssemblyAccess = new CompiledAssemblyAccess(strategyAssembly, "Strategy.Strategy");

            // Any message text opens the error window together with the full generated source, so
            // messages can be matched to the code that produced them.
            if (!string.IsNullOrEmpty(info))
            {
                ErrorOutput.ShowErrorOutput(source, info);
            }
        }

        /// <summary>
        /// Set by CompileStrategy; the public GetDecision compiles on demand while this or
        /// strategyAssembly is null.
        /// </summary>
        CompiledAssemblyAccess strategyAssemblyAccess = null;

        // Assembly that contains the custom strategy.
        System.Reflection.Assembly strategyAssembly = null;

        /// <summary>
        /// Saves the currently selected script block.
        /// </summary>
        public void SaveCurrentScriptBlock()
        {
            // Finds the block behind the combo selection; a changed text in the name box acts as a
            // rename, deleting the file of the old name before the block is written under the new
            // one.
            for (int c = 0; c < scriptBlocks.Count; c++)
            {
                if (scriptBlocks[c].Name == comboBoxEditScriptBlocks.SelectedItem.ToString())
                {
                    //check if we need to delete the old file
                    if (textEditScriptBlockName.Text != scriptBlocks[c].Name)
                    {
                        DeleteScriptBlock(scriptBlocks[c].Name);
                    }

                    // The saved block is built only from the three editor fields.
                    ScriptBlock block = new ScriptBlock(textEditScriptBlockName.Text,
                                    memoEditScriptBlockDescription.Text,
                                    memoEditScriptBlockCode.Text);

                    SaveScriptBlock(block);

                    // Reloading replaces scriptBlocks and the combo items; reselecting by name
                    // keeps the saved block in the editors.
                    ReloadScriptBlocks();

                    SelectScriptBlock(block.Name);
                }
            }
        }

        /// <summary>
        /// Joins another block with the selected logic block in strategy editor.
        /// </summary>
        /// <param name="joinBlock">The block to join.</param>
        /// <param name="parameters">The parameters for the block.</param>
        public void JoinBlock(ScriptBlock joinBlock, string parameters)
        {
            // Works on the focused tree node; when no record comes back, nothing is changed.
            LogicBlock block = (LogicBlock)treeListStrategy.GetDataRecordByNode(treeListStrategy.FocusedNode);
            if (block != null)
            {
                // The same Parameters string is later passed to the script method as its second
                // argument on every run.
                block.JoinedBlock = joinBlock.Name;
                block.Parameters = parameters;

                List<string> exits = null;
                // With no parameters the exits come from the script block itself; otherwise the
                // '|'-separated parameters are the exits, e.g. "up|down|up" yields up, down, up
                // before duplicates are dropped.
                if (string.IsNullOrEmpty(parameters))
                {
                    exits = joinBlock.Exits;
                }
                else
                {
                    // now split parameters between the
                    // | signs. they buildd the exits
                    // of the joint block
                    string[] split = parameters.Split('|');
                    exits = new List<string>(split);
                }

                // here we create a list where the exits
                // that already exists are added, so that
                // we won't have double exits
                List<string> addedExits = new List<string>();
                // Adds one child per distinct exit, each with an empty joined block and the next
                // free index; children already under the block are kept, and DeleteJoins is what
                // removes them.
                for (int c = 0; c < exits.Count; c++)
                {
                    if (!addedExits.Contains(exits[c]))
                    {
                        // Refresh is off here; the single refresh after the loop covers all added
                        // children.
                        AddBlock(null, exits[c], string.Empty, GetFreeLogicBlockIndex(), block.Index, false);
                        addedExits.Add(exits[c]);
                    }
                }

                treeListStrategy.RefreshDataSource();
            }
        }

        /// <summary>
        /// Gets the next free index for a logic block
        /// based on the indices of the other logic blocks.
        /// </summary>
        /// <returns>The index.</returns>
        public int GetFreeLogicBlockIndex()
        {
            // Returns the smallest positive integer that no block uses, e.g. indices 1, 2, 4 give
            // 3 and an empty chart gives 1, the node evaluation starts from. Zero is never
            // returned, which keeps it free to mean no parent and no successor.
            List<int> indices = new List<int>();

            for (int c = 0; c < logicBlocks.Count; c++)
            {
                indices.Add(logicBlocks[c].Index);
            }

            int index = 1;
            while (true)
            {
                if (!indices.Contains(index)) return index;
                else index++;
            }
        }

        /// <summary>
        /// Adds a new logic block to the strategy.
        /// </summary>
        /// <param name="block">The script block that contains the code for this logic block.</param>
        /// <param name="exit">The exit that this logic block provides.</param>
        /// <param name="parameters">The parameters that this logic block provides.</param>
        /// <param name="index">The index of the logic block.</param>
        /// <param name="parent">The parent of this logic block.</param>
        /// <param name="refresh">If an auto refresh for the tree view control should be done.</param>
        public void AddBlock(ScriptBlock block, string exit, string parameters, int index, int parent, bool refresh)
        {
            // A null script block gives a plain exit node with an empty JoinedBlock; the caller
            // must pass an index not yet in use, since lookups by Index take the first match.
            LogicBlock logicBlock = new LogicBlock(block == null ? string.Empty :
                                                    block.Name, exit, parameters, index, parent);

            logicBlocks.Add(logicBlock);

            // Only one level of children is made, as the recursive call passes null; unlike
            // JoinBlock, a repeated exit in block.Exits gives a child each time, and every child
            // carries the parent's parameters.
            if (block != null)
            {
                for (int c = 0; c < block.Exits.Count; c++)
                {
                    // GetFreeLogicBlockIndex runs after the parent was added, so a child never
                    // takes the parent's index.
                    AddBlock(null, block.Exits[c], parameters, GetFreeLogicBlockIndex(), index, false);
                }
            }

            if (refresh)
            {
                // Errors from the control during refresh are swallowed; the block stays in the
                // list either way.
                try
                {
                    treeListStrategy.RefreshDataSource();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Deletes all sub blocks to a starting node.
        /// </summary>
        /// <param name="index">The start index that refers to the parent property of a logic block.</param>
        public void DeleteSubBlocks(int index)
        {
            // Works depth-first: each child's own subtree goes before the child itself, and the
            // block whose Index equals the argument is not removed.
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].Parent == index)
                {
                    DeleteSubBlocks(logicBlocks[c].Index);
                    logicBlocks.RemoveAt(c);
                    // Stepping back makes the loop look at the element that RemoveAt moved into
                    // slot c.
                    c--;
                }
            }
        }

        /// <summary>
        /// Saves a script block to the /scripts/ folder in the applications folder.
        /// </summary>
        /// <param name="block">The block to save.</param>
        public void SaveScriptBlock(ScriptBlock block)
        {
            // block file name
            string blockFilename = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("scripts", block.Name + ".blk");

            // create the file for saving
            FileStream file = File.Create(blockFilename);

            // create the writer
            BinaryWriter writer = new BinaryWriter(file);

            // serialize the script block
            block.Serialize(writer);

            // close the writer
            writer.Close();

            // close file stream
            file.Close();
        }

        /// <summary>
        /// Reloads all script blocks from the /scripts/ folder in the applications folder.
        /// </summary>
        public void ReloadScriptBlocks()
        {
            // clear old blocks
            scriptBlocks.Clear();

            // the script block directory
            string blockDirectory = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("scripts");

            // Only files ending in .blk directly in the scripts folder are read, in the order
            // Directory.GetFiles returns them.
            if (Directory.Exists(blockDirectory))
            {
                // get all files from the directory
                string[] files = Directory.GetFiles(
                                    SOLVETRA.IO.Path.CombineWithApplicationStartupPath("scripts"),
                                    "*.blk");

                // load each file
                foreach (string file in files)
                {
                    // Each file is opened on its own and closed again once its block has been
                    // read.
                    FileStream stream = File.OpenRead(file);
                    BinaryReader reader = new BinaryReader(stream);

                    // create a script block from the written data
                    // this constructor deserializes the script block
                    ScriptBlock block = new ScriptBlock(reader);

                    // a file that ends early leaves the code unread; such a block is left out
                    if (block.Code != null) scriptBlocks.Add(block);

                    reader.Close();
                    stream.Close();
                }

                // now refill the combo box of the control
                comboBoxEditScriptBlocks.Properties.Items.Clear();
                for (int c = 0; c < scriptBlocks.Count; c++)
                {
                    // The combo holds names only; other methods map them back through
                    // GetScriptBlock, where the first block with a given name wins.
                    comboBoxEditScriptBlocks.Properties.Items.Add(scriptBlocks[c].Name);
                }
            }
        }

        /// <summary>
        /// Selects a script block in the list.
        /// </summary>
        /// <param name="name">The name of the block to select.</param>
        public void SelectScriptBlock(string name)
        {
            // When this changes the selection, SelectedIndexChanged loads the block into the
            // editors.
            comboBoxEditScriptBlocks.SelectedItem = name;
        }

        /// <summary>
        /// Gets the node of an exit.
        /// </summary>
        /// <param name="node">The node to search the exit in excluding the node itself.</param>
        /// <param name="exit">The exit to search for.</param>
        /// <returns>The node with the exit.</returns>
        public int GetExitNode(int node, string exit)
        {
            // Searches only direct children of node; the first child in list order with an equal
            // BlockExit wins, and 0 means no successor, e.g. node 2 with children 5 "yes" and 6
            // "no" gives 6 for "no" and 0 for "maybe".
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].Parent == node && logicBlocks[c].BlockExit == exit)
                {
                    return logicBlocks[c].Index;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets a logic block with a given exit.
        /// </summary>
        /// <param name="name">The name of the exit.</param>
        /// <returns>The logic block, or null.</returns>
        public LogicBlock GetLogicBlock(string name)
        {
            // Only start nodes (Parent 0) match, so references name a start node by its exit text;
            // the first match in list order wins.
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].BlockExit == name && logicBlocks[c].Parent == 0)
                {
                    return logicBlocks[c];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a logic block with a given index.
        /// </summary>
        /// <param name="node">The index of the logic block.</param>
        /// <returns>The logic block, or null.</returns>
        public LogicBlock GetLogicBlock(int node)
        {
            // Linear search; 0 or an index no block has gives null.
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].Index == node)
                {
                    return logicBlocks[c];
                }
            }

            return null;
        }
        
        /// <summary>
        /// Gets the final decision in the strategy by jumping
        /// from a certain node to the exits recursively.
        /// </summary>
        /// <param name="node">The node where to start this search.</param>
        /// <returns>The decision.</returns>
        public string GetDecision(int node, params object[] args)
        {
            // get the source logic block for this node
            LogicBlock logicBlock = GetLogicBlock(node);
            // An unknown node gives null, which the caller's empty check turns into a fall-back to
            // its own exit.
            if (logicBlock == null)
            {
                return null;
            }

            // first check, if this is a reference node
            if (logicBlock.Parameters == "REFERENCE")
            {
                // get the reference block
                LogicBlock logicBlockReference = GetLogicBlock(logicBlock.JoinedBlock);
                // A reference whose start node no longer exists records a "?" entry under this
                // block's exit and ends this branch with "?".
                if (logicBlockReference == null)
                {
                    // add this node to flow chart list
                    FlowChartDebug nodeDebug = new FlowChartDebug();
                    nodeDebug.Index = flowChartOutput.Count + 1;
                    nodeDebug.Parent = 0;
                    nodeDebug.Name = logicBlock.BlockExit;
                    nodeDebug.Value = "?";
                    flowChartOutput.Add(nodeDebug);

                    return "?";
                }

                // add the reference to flow chart list
                FlowChartDebug nodeDebugReference = new FlowChartDebug();
                // Recorded before descending, so the output lists the jump ahead of the referenced
                // chart's own steps.
                nodeDebugReference.Index = flowChartOutput.Count + 1;
                nodeDebugReference.Parent = 0;
                nodeDebugReference.Name = logicBlock.JoinedBlock;
                nodeDebugReference.Value = "REFERENCE";
                flowChartOutput.Add(nodeDebugReference);
                
                // now start at the reference logic block
                string decisionReference = GetDecision(logicBlockReference.Index, args);
                // exitNodeFound is set when any leaf is reached in this run and stays set, so this
                // closing entry, named after the referenced start node's JoinedBlock, is written
                // only while no leaf has been reached anywhere in the run so far.
                if (!exitNodeFound)
                {
                    // add this node to flow chart list
                    nodeDebugReference = new FlowChartDebug();
                    nodeDebugReference.Index = flowChartOutput.Count + 1;
                    nodeDebugReference.Parent = 0;
                    nodeDebugReference.Name = logicBlockReference.JoinedBlock;
                    nodeDebugReference.Value = decisionReference;
                    flowChartOutput.Add(nodeDebugReference);
                }

                // A null result from the referenced chart leaves here as an empty string.
                if (string.IsNullOrEmpty(decisionReference))
                {
                    return string.Empty;
                }
                else
                {
                    return decisionReference;
                }
            }
            else
            {
                // A block with no joined script keeps this empty exit, so it can continue only
                // through a child whose BlockExit is empty.
                string exit = string.Empty;

                // is a block defined at this logic block
                if (!string.IsNullOrEmpty(logicBlock.JoinedBlock))
                {
                    // Script methods receive (data, this block's Parameters, args[1], args[2]); the
                    // public overload fills missing extra arguments with null.
                    object[] defaultParameters = new object[] {
                        args[0], logicBlock.Parameters, args[1], args[2]
                    };

                    // call its method
                    exit = strategyAssemblyAccess.GetString(
                                    logicBlock.JoinedBlock, defaultParameters);

                    // add this node to flow chart list
                    FlowChartDebug nodeDebug = new FlowChartDebug();
                    // Recorded after the call, carrying the exit string the script method
                    // returned.
                    nodeDebug.Index = flowChartOutput.Count + 1;
                    nodeDebug.Parent = 0;
                    nodeDebug.Name = logicBlock.JoinedBlock;
                    nodeDebug.Value = exit;
                    flowChartOutput.Add(nodeDebug);
                }

                // get the successor node depending on the exit
                // here we ignore for now that the same exit might
                // appear more than once as child of a logic block
                int nextNode = GetExitNode(node, exit);
                // Example: start node 1 joined to Check returns "yes"; child 2 with exit "yes" is
                // joined to Buy, which returns "ok"; no child of 2 has exit "ok", so "ok" travels
                // back up as the decision. Had child 2 no joined script, its exit would stay
                // empty, no successor would be found, and node 1 would return "yes".
                if (nextNode != 0)
                {
                    // continue strategy with the next node
                    string decision = GetDecision(nextNode, args);

                    // only return what the later block returned
                    // if no decision will be returned, we return
                    // what the earlier block has to say
                    if (string.IsNullOrEmpty(decision))
                    {
                        // An empty answer from the later block means the earlier block's exit is
                        // kept as the decision.
                        return exit;
                    }
                    else
                    {
                        return decision;
                    }
                }
                else
                {
                    // Marks that the walk reached a leaf; the reference branch reads this flag.
                    exitNodeFound = true;
                }

                return exit;
            }
        }

        /// <summary>
        /// Per instance, reset only by the public GetDecision at the start of each run.
        /// </summary>
        bool exitNodeFound = false;

        /// <summary>
        /// Gets the decision of the strategy.
        /// </summary>
        /// <param name="gameData">The game data the strategy should operate on.</param>
        /// <param name="args">More arguments.</param>
        /// <returns>The decision of the strategy, or null if no strategy does exist.</returns>
        public string GetDecision(FlowChartData gameData, params object[] args)
        {
            // Without any script blocks nothing is compiled and null is returned, even when the
            // chart holds plain exit nodes.
            if (scriptBlocks == null || scriptBlocks.Count == 0)
            {
                return null;
            }
            if (strategyAssembly == null || strategyAssemblyAccess == null)
            {
                // Compiles on first use or after an earlier failed build, so a failing build opens
                // the error window each time a decision is asked for.
                CompileStrategy(requiredAssemblies);

                if (strategyAssembly == null || strategyAssemblyAccess == null)
                {
                    return null;
                }
            }

            // Clears per-run output and path values; additional debug values and variables carry
            // over from run to run.
            flowChartOutput.Clear();
            pathValues.Clear();

            exitNodeFound = false;

            // create default parameters
            // this default parameters always grow
            // with time
            object[] defaultParameters = new object[System.Math.Max(args.Length + 1, 3)];
            // Scripts receive args[0] to args[2], so the array is at least three long: no extra
            // arguments give {gameData, null, null}, two give {gameData, a, b}, and with three the
            // fourth slot is filled but never handed to a script.
            defaultParameters[0] = gameData;
            for (int c = 1; c <= args.Length; c++)
            {
                defaultParameters[c] = args[c - 1];
            }

            // start strategy from top
            string decision = GetDecision(1, defaultParameters);

            // refresh control to show what the decision is based on
            try
            {
                // Refresh errors are swallowed so a display problem does not lose the decision.
                if (TreeListFlowChartDebug != null)
                {
                    TreeListFlowChartDebug.RefreshDataSource();
                }
            }
            catch (Exception)
            { }

            // Null as well when no block has Index 1, since the walk starts there.
            return decision;
        }

        /// <summary>
        /// Gets a script block with a specific name.
        /// </summary>
        /// <param name="name">The name of the script block to get.</param>
        /// <returns>The script block.</returns>
        public ScriptBlock GetScriptBlock(string name)
        {
            // Exact, case-sensitive name match; null when nothing matches, which Join and
            // SetStartNode treat as doing nothing.
            for (int c = 0; c < scriptBlocks.Count; c++)
            {
                if (scriptBlocks[c].Name == name)
                {
                    return scriptBlocks[c];
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a new script block and saves it.
        /// </summary>
        public void CreateNewScriptBlock()
        {
            // The default name is fixed, so a second call before renaming writes the same file
            // again; the code text is only a starting point for the script.
            ScriptBlock block = new ScriptBlock("Neuer Block", "Beschreibung",
                "Saladin.GameData gameData = (Saladin.GameData)data;\r\n\r\n");

            SaveScriptBlock(block);
            ReloadScriptBlocks();

            SelectScriptBlock(block.Name);
        }

        /// <summary>
        /// Saves the current strategy to a file.
        /// </summary>
        public void SaveStrategy()
        {
            // get the filename via a dialog
            string filename = OpenSaveFileDialog.GetFilename(false,
                "Bitte Dateinamen auswählen", "xml", null);

            // A cancelled dialog returns null and leaves file, name and listeners untouched.
            if (filename == null) return;

            // make sure we're having the right extenstion
            string xmlFilename = Path.ChangeExtension(filename, ".xml");

            // The document is built by plain string concatenation; this method adds no escaping of
            // its own.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
            xml += "<strategy>\r\n";
            
            // Logic blocks come first, then variables; LoadStrategyFromXML dispatches on element
            // names, so the order does not matter there.
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                xml += logicBlocks[c].ToXML();
            }

            for (int c = 0; c < variables.Count; c++)
            {
                xml += variables[c].ToXML();
            }

            xml += "</strategy>\r\n";

            // The forced .xml name is the one written, stored and reported.
            SOLVETRA.IO.File.Write(xmlFilename, xml);

            LastFilename = xmlFilename;
            if (openedFileChanged != null)
            {
                openedFileChanged(xmlFilename);
            }
        }

        /// <summary>
        /// Loads a strategy from a file.
        /// </summary>
        /// <param name="filename">The file name.</param>
        public void LoadStrategy(string filename)
        {
            FileStream file = null;
            try
            {
                // Only logic blocks are cleared; variables stay, and this loader neither updates
                // LastFilename nor notifies listeners.
                logicBlocks.Clear();

                file = File.OpenRead(filename);
                BinaryReader reader = new BinaryReader(file);
                // Layout: an Int32 count followed by that many serialized blocks, which the
                // LogicBlock constructor reads one after another.
                int blockCount = reader.ReadInt32();
                for (int c = 0; c < blockCount; c++)
                {
                    logicBlocks.Add(new LogicBlock(ref reader));
                }
                reader.Close();
                file.Close();

                treeListStrategy.RefreshDataSource();
            }
            catch (Exception ex)
            {
                // A file that ends early is closed here, as the reads above skip the Close.
                if (file != null) file.Close();
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Loads a strategy from a file.
        /// </summary>
        public void LoadStrategy()
        {
            // The dialog opens in the application folder; a cancel gives null and nothing is
            // loaded.
            string filename = SOLVETRA.Windows.Forms.Dialogs.OpenSaveFileDialog.GetFilename(
                true, "Bitte Dateinamen auswählen", "xml", System.Windows.Forms.Application.StartupPath);

            if (filename != null)
            {
                // The extension check ignores case; any other extension is read with the binary
                // loader.
                if (Path.GetExtension(filename).ToLower() == ".xml")
                {
                    LoadStrategyFromXML(filename);
                }
                else
                {
                    LoadStrategy(filename);
                }
            }
        }

        /// <summary>
        /// Loads a strategy from an xml file.
        /// </summary>
        /// <param name="filename">The file name.</param>
        public void LoadStrategyFromXML(string filename)
        {
            try
            {
                // Both lists are cleared before parsing, so a failure part-way leaves a partly
                // loaded chart. The exception is logged.
                logicBlocks.Clear();
                variables.Clear();

                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                // With no resolver, DTDs or external entities named in the file are not fetched.
                xml.XmlResolver = null;
                xml.Load(filename);

                // Expects the XML declaration at ChildNodes[0] and the root element at
                // ChildNodes[1], as SaveStrategy writes them.
                System.Xml.XmlNode docNode = xml.ChildNodes[1];
                
                for (int c = 0; c < docNode.ChildNodes.Count; c++)
                {
                    System.Xml.XmlNode node = docNode.ChildNodes[c];
                    // Elements other than logicblock and variable are skipped; a missing attribute
                    // makes Attributes return null, and the resulting exception is caught and
                    // logged below.
                    if (node.Name == "logicblock")
                    {
                        // Indices are taken from the file as they stand, so the file must keep
                        // them unique and at least 1.
                        LogicBlock logicBlock = new LogicBlock(
                            node.Attributes["joinedBlock"].Value,
                            node.Attributes["blockexit"].Value,
                            node.Attributes["parameters"].Value,
                            String.ToInt32(node.Attributes["index"].Value),
                            String.ToInt32(node.Attributes["parent"].Value));

                        logicBlocks.Add(logicBlock);
                    }
                    else if (node.Name == "variable")
                    {
                        DynamicVariable variable = new DynamicVariable(
                            node.Attributes["name"].Value,
                            node.Attributes["value"].Value);

                        variables.Add(variable);
                    }
                }

                // Both bound controls are refreshed because both underlying lists were replaced.
                treeListStrategy.RefreshDataSource();

                gridControlVariables.RefreshDataSource();

                LastFilename = filename;
                if (openedFileChanged != null)
                {
                    openedFileChanged(filename);
                }
            }
            catch (Exception ex)
            { Log.Write(ex); }
        }
        
        /// <summary>
        /// Handles the join.
        /// </summary>
        public void Join()
        {
            // Needs a selected script block; the parameters typed in decide the exits, as
            // JoinBlock describes.
            ScriptBlock block = GetScriptBlock(comboBoxEditScriptBlocks.SelectedItem.ToString());
            if (block != null)
            {
                // get parameters
                string parameters = QueryForm_SingleTextField.GetString("Parameters", "Bitte Parameter eintragen");

                // join this block
                JoinBlock(block, parameters);
            }
        }


        /// <summary>
        /// Handles the join start.
        /// </summary>
        public void JoinStart()
        {
            // Turns the focused block into a reference: Parameters gets the marker "REFERENCE" and
            // JoinedBlock the chosen start node's exit, the marker GetDecision, CheckConsistency
            // and the double-click handler test for. Its existing children stay in the list, but
            // evaluation does not follow them.
            LogicBlock block = (LogicBlock)treeListStrategy.GetDataRecordByNode(treeListStrategy.FocusedNode);
            if (block != null)
            {
                List<string> exits = new List<string>();

                // Candidates are the exits of all start nodes, duplicates included.
                for (int c = 0; c < logicBlocks.Count; c++)
                {
                    if (logicBlocks[c].Parent == 0)
                    {
                        exits.Add(logicBlocks[c].BlockExit);
                    }
                }

                string value =
                    ListBox_SelectOne.Show("Startknoten wählen",
                    "Bitte den Startknoten wählen:", exits, Icon);

                // A cancelled or unknown choice finds no start node and leaves the block
                // unchanged.
                LogicBlock reference = GetLogicBlock(value);

                if (reference != null)
                {
                    block.JoinedBlock = value;
                    block.Parameters = "REFERENCE";

                    treeListStrategy.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// Creates a new strategy.
        /// </summary>
        public void CreateNewStrategy()
        {
            // Only logic blocks are cleared; variables, LastFilename and the copy buffer remain.
            logicBlocks.Clear();
            treeListStrategy.RefreshDataSource();
        }

        /// <summary>
        /// Sets the start node to the strategy editor.
        /// </summary>
        public void SetStartNode()
        {
            // The selected script block only has to exist; the new start node is a plain top-level
            // exit with the typed name and parameters, and in an empty chart it gets index 1,
            // where evaluation starts.
            ScriptBlock block = GetScriptBlock(comboBoxEditScriptBlocks.SelectedItem.ToString());

            if (block != null)
            {
                // get the name of the start node
                string name = QueryForm_SingleTextField.GetString("Name", "Bitte Namen eintragen");

                // get the parameters for it
                string parameters = QueryForm_SingleTextField.GetString("Parameters", "Bitte Parameter eintragen");

                // join this block to the start of the tree
                AddBlock(null, name, parameters, GetFreeLogicBlockIndex(), 0, true);
            }
        }

        /// <summary>
        /// Deletes the blocks and the corresponding nodes that are joined by the selected logic block.
        /// </summary>
        public void DeleteJoins()
        {
            // Parameters are left as they are, so a reference keeps its marker while its target
            // becomes empty.
            LogicBlock block = (LogicBlock)treeListStrategy.GetDataRecordByNode(treeListStrategy.FocusedNode);

            if (block != null)
            {
                // remove the references
                block.JoinedBlock = string.Empty;

                // delete the exits
                DeleteSubBlocks(block.Index);

                // refresh logic tree
                treeListStrategy.RefreshDataSource();
            }
        }

        /// <summary>
        /// Deletes the selected top level node.
        /// </summary>
        public void DeleteTopLevelBlock()
        {
            // Removes the focused block at whatever level it sits, then every block below it.
            LogicBlock block = (LogicBlock)treeListStrategy.GetDataRecordByNode(treeListStrategy.FocusedNode);

            if (block == null) return;

            int index = block.Index;

            logicBlocks.Remove(block);

            DeleteSubBlocks(index);

            treeListStrategy.RefreshDataSource();
        }

        /// <summary>
        /// Copies the selected blocks and all subblocks.
        /// </summary>
        public void CopyBlocks()
        {
            // The copy uses its own numbering: the root becomes 1 with an empty exit, since
            // pasting keeps the target's exit, and descendants are numbered depth-first. Example:
            // children A (with child A1) and B give A = 2 under 1, A1 = 3 under 2, B = 4 under 1.
            LogicBlock block = (LogicBlock)treeListStrategy.GetDataRecordByNode(treeListStrategy.FocusedNode);

            if (block == null) return;

            int index = 1;
            LogicBlock copyBlock = new LogicBlock(
                block.JoinedBlock,
                string.Empty,
                block.Parameters,
                index++, 0);

            // A new list per copy, so the previous buffer is dropped.
            blockToBeCopied = new List<LogicBlock>();
            blockToBeCopied.Add(copyBlock);

            CopyBlocks(block.Index, copyBlock, ref index);
        }

        /// <summary>
        /// Copies the child blocks and stores them into the blockToBeCopied list.
        /// </summary>
        /// <param name="parent">The parent to be searched.</param>
        /// <param name="parentBlock">The logic block that is the parent block.</param>
        /// <param name="index">The start index.</param>
        public void CopyBlocks(int parent, LogicBlock parentBlock, ref int index)
        {
            // index is passed by reference so numbering runs on across siblings and recursion;
            // each copy's Parent points at a copy index, not at the original block.
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].Parent == parent)
                {
                    LogicBlock logicBlock = new LogicBlock(
                        logicBlocks[c].JoinedBlock,
                        logicBlocks[c].BlockExit,
                        logicBlocks[c].Parameters,
                        index++, parentBlock.Index);

                    blockToBeCopied.Add(logicBlock);

                    CopyBlocks(logicBlocks[c].Index, logicBlock, ref index);
                }
            }
        }

        /// <summary>
        /// Pastes blocks that were copied.
        /// </summary>
        public void PasteBlocks(int parentIndex, LogicBlock copyBlock)
        {
            // An exception ends the paste quietly, keeping the blocks added before it.
            try
            {
                // Each pasted block gets a fresh free chart index, and its children are those
                // copies whose Parent equals copyBlock.Index, so the copied shape is rebuilt under
                // new indices.
                LogicBlock newBlock = new LogicBlock(copyBlock.JoinedBlock,
                    copyBlock.BlockExit, copyBlock.Parameters,
                    GetFreeLogicBlockIndex(), parentIndex);

                logicBlocks.Add(newBlock);

                for (int d = 0; d < blockToBeCopied.Count; d++)
                {
                    if (blockToBeCopied[d].Parent == copyBlock.Index)
                    {
                        PasteBlocks(newBlock.Index, blockToBeCopied[d]);
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Pastes the blocks that have been copied before.
        /// </summary>
        public void PasteBlocks()
        {
            try
            {
                if (blockToBeCopied == null) return;
                if (blockToBeCopied.Count == 0) return;

                // The root copy itself is not added; its script and parameters are written onto
                // the focused block, and the copies under the root (Parent 1) are pasted beneath
                // it, beside any children it already has.
                LogicBlock block = (LogicBlock)treeListStrategy.GetDataRecordByNode(treeListStrategy.FocusedNode);
                block.JoinedBlock = blockToBeCopied[0].JoinedBlock;
                block.Parameters = blockToBeCopied[0].Parameters;

                for (int c = 0; c < blockToBeCopied.Count; c++)
                {
                    if (blockToBeCopied[c].Parent == 1)
                    {
                        PasteBlocks(block.Index, blockToBeCopied[c]);
                    }
                }

                treeListStrategy.RefreshDataSource();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Checks the consistency of the current strategy.
        /// </summary>
        public void CheckConsistency()
        {
            // Only reference blocks are checked, against the exits of start nodes; the first
            // missing target is reported and the check stops, and nothing is shown when all
            // targets exist.
            List<string> exits = new List<string>();
            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].Parent == 0)
                {
                    exits.Add(logicBlocks[c].BlockExit);
                }
            }

            for (int c = 0; c < logicBlocks.Count; c++)
            {
                if (logicBlocks[c].Parameters == "REFERENCE")
                {
                    if (!exits.Contains(logicBlocks[c].JoinedBlock))
                    {
                        SOLVETRA.Windows.Forms.Dialogs.MessageBox.Show("Fehler", "Referenz " + logicBlocks[c].JoinedBlock + " nicht gefunden.");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new dynamic variable.
        /// </summary>
        private void AddNewDynamicVariable()
        {
            // Every new variable is named "new", so until it is renamed GetVariable("new") returns
            // the first such entry.
            variables.Add(new DynamicVariable("new", "new"));

            gridControlVariables.RefreshDataSource();
        }

        /// <summary>
        /// Deletes the selected script block in the list.
        /// </summary>
        private void DeleteCurrentScriptBlock()
        {
            try
            {
                // Deletes the file of the selected name; logic blocks that still join this name
                // are left as they are.
                DeleteScriptBlock(comboBoxEditScriptBlocks.SelectedItem.ToString());

                ReloadScriptBlocks();

                // Choosing the first remaining entry refreshes the editors; with no entries left,
                // the editors keep their previous text.
                if (comboBoxEditScriptBlocks.Properties.Items.Count > 0) comboBoxEditScriptBlocks.SelectedIndex = 0;
            }
            catch (Exception ex)
            { Log.Write(ex); }
        }

        /// <summary>
        /// Deletes a file with the given name.
        /// </summary>
        /// <param name="name">The name of the script block.</param>
        private void DeleteScriptBlock(string name)
        {
            // get the file name
            string blockFilename = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("scripts", name + ".blk");

            // and remove this file
            try
            { File.Delete(blockFilename); }
            catch (Exception ex)
            { Log.Write(ex); }
        }

        /// <summary>
        /// Updates the UI that is currently selected.
        /// </summary>
        private void UpdateSelectedScriptData()
        {
            // Copies the selected block into the editors, the same three fields
            // SaveCurrentScriptBlock later writes back.
            ScriptBlock block = GetScriptBlock(comboBoxEditScriptBlocks.SelectedItem.ToString());
            if (block != null)
            {
                textEditScriptBlockName.Text = block.Name;
                memoEditScriptBlockDescription.Text = block.Description;
                memoEditScriptBlockCode.Text = block.Code;
            }
        }



        // this region implements all event handlers
        #region Event Handlers

        private void OnComboBoxEditScriptBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelectedScriptData();
        }

        /// <summary>
        /// Button handlers only forward to public methods, so each action can also be started from
        /// code.
        /// </summary>
        private void OnSimpleButtonNewStrategy_Click(object sender, EventArgs e)
        {
            CreateNewStrategy();
        }

        private void OnSimpleButtonSetStartNode_Click(object sender, EventArgs e)
        {
            SetStartNode();
        }

        private void OnSimpleButtonDeleteJoins_Click(object sender, EventArgs e)
        {
            DeleteJoins();
        }

        private void OnSimpleButtonLoadStrategy_Click(object sender, EventArgs e)
        {
            LoadStrategy();
        }

        private void OnSimpleButtonSaveStrategy_Click(object sender, EventArgs e)
        {
            SaveStrategy();
        }

        private void OnSimpleButtonScriptBlockNew_Click(object sender, EventArgs e)
        {
            CreateNewScriptBlock();
        }

        private void OnSimpleButtonScriptBlockSave_Click(object sender, EventArgs e)
        {
            SaveCurrentScriptBlock();
        }

        private void OnSimpleButtonScriptBlockDelete_Click(object sender, EventArgs e)
        {
            DeleteCurrentScriptBlock();
        }

        /// <summary>
        /// Compiles with the configured assemblies, the same as the parameterless CompileStrategy.
        /// </summary>
        private void OnSimpleButtonCompile_Click(object sender, EventArgs e)
        {
            CompileStrategy(requiredAssemblies);
        }

        private void OnSimpleButtonJoin_Click(object sender, EventArgs e)
        {
            Join();
        }

        private void OnSimpleButtonJoinStart_Click(object sender, EventArgs e)
        {
            JoinStart();
        }

        private void OnSimpleButtonNewVariable_Click(object sender, EventArgs e)
        {
            AddNewDynamicVariable();
        }

        /// <summary>
        /// The print dialog receives the live block list, not a snapshot.
        /// </summary>
        private void OnSimpleButtonPrint_Click(object sender, System.EventArgs e)
        {
            FlowChartPrintOutput print = new FlowChartPrintOutput();
            print.SetLogicBlocks(logicBlocks);
            print.ShowDialog();
        }

        private void OnSimpleButtonDelete_Click(object sender, System.EventArgs e)
        {
            DeleteTopLevelBlock();
        }

        private void OnSimpleButtonCopy_Click(object sender, System.EventArgs e)
        {
            CopyBlocks();
        }

        private void OnSimpleButtonPaste_Click(object sender, System.EventArgs e)
        {
            PasteBlocks();
        }

        private void OnSimpleButtonCheckConsistency_Click(object sender, System.EventArgs e)
        {
            CheckConsistency();
        }

        /// <summary>
        /// Called when the user double clicks in the strategy tree list. Shows the script block.
        /// </summary>
        private void OnTreeListStrategy_DoubleClick(object sender, EventArgs e)
        {
            // The hit test at the mouse position makes a double click on empty space do nothing.
            TreeListHitInfo info = treeListStrategy.CalcHitInfo(
                treeListStrategy.PointToClient(Control.MousePosition));

            if (info.Node != null)
            {
                LogicBlock logicBlock = (LogicBlock)info.Node.TreeList.
                    GetDataRecordByNode(info.Node);

                // References point to start nodes, not to scripts, so they have no script block to
                // select.
                if (logicBlock.Parameters != "REFERENCE")
                {
                    for (int c = 0; c < comboBoxEditScriptBlocks.Properties.Items.Count; c++)
                    {
                        string name = (string)comboBoxEditScriptBlocks.Properties.Items[c];

                        if (name == logicBlock.JoinedBlock)
                        {
                            // Setting the index raises SelectedIndexChanged, which loads the
                            // joined script into the editors.
                            comboBoxEditScriptBlocks.SelectedIndex = c;

                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer container released by Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNewVariable;
        /// <summary>
        /// Grid bound to the static variables list, showing the Name and Value of each entry.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlVariables;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colName2;
        private DevExpress.XtraGrid.Columns.GridColumn colValue2;
        /// <summary>
        /// Tree list whose columns show BlockExit, JoinedBlock and Parameters of each LogicBlock.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeListStrategy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBlockExit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colJoinedBlock;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colParameters;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNewStrategy;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSetStartNode;
        private DevExpress.XtraEditors.SimpleButton simpleButtonJoin;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveStrategy;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLoadStrategy;
        private DevExpress.XtraEditors.SimpleButton simpleButtonJoinStart;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDeleteJoins;
        private DevExpress.XtraEditors.MemoEdit memoEditScriptBlockCode;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditScriptBlocks;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCompile;
        private DevExpress.XtraEditors.MemoEdit memoEditScriptBlockDescription;
        private DevExpress.XtraEditors.SimpleButton simpleButtonScriptBlockDelete;
        private DevExpress.XtraEditors.TextEdit textEditScriptBlockName;
        private DevExpress.XtraEditors.SimpleButton simpleButtonScriptBlockSave;
        private DevExpress.XtraEditors.SimpleButton simpleButtonScriptBlockNew;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPrint;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCopy;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPaste;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDelete;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCheckConsistency;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed, otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; the base control is
            // always disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; each button's Click, the combo box's SelectedIndexChanged and the
        /// tree's DoubleClick are wired here. The tree is read-only and does not expand on double
        /// click, so a double click only selects the joined script.
        /// </summary>
        private void InitializeComponent()
        {
            this.simpleButtonNewVariable = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlVariables = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.treeListStrategy = new DevExpress.XtraTreeList.TreeList();
            this.colBlockExit = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colJoinedBlock = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colParameters = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.simpleButtonNewStrategy = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSetStartNode = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonJoin = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSaveStrategy = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLoadStrategy = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonJoinStart = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDeleteJoins = new DevExpress.XtraEditors.SimpleButton();
            this.memoEditScriptBlockCode = new DevExpress.XtraEditors.MemoEdit();
            this.comboBoxEditScriptBlocks = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonCompile = new DevExpress.XtraEditors.SimpleButton();
            this.memoEditScriptBlockDescription = new DevExpress.XtraEditors.MemoEdit();
            this.simpleButtonScriptBlockDelete = new DevExpress.XtraEditors.SimpleButton();
            this.textEditScriptBlockName = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonScriptBlockSave = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonScriptBlockNew = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonPrint = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCopy = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonPaste = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCheckConsistency = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListStrategy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditScriptBlockCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditScriptBlocks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditScriptBlockDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditScriptBlockName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonNewVariable
            // 
            this.simpleButtonNewVariable.Location = new System.Drawing.Point(1029, 4);
            this.simpleButtonNewVariable.Name = "simpleButtonNewVariable";
            this.simpleButtonNewVariable.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonNewVariable.TabIndex = 85;
            this.simpleButtonNewVariable.Text = "+";
            this.simpleButtonNewVariable.Click += new System.EventHandler(this.OnSimpleButtonNewVariable_Click);
            // 
            // gridControlVariables
            // 
            this.gridControlVariables.EmbeddedNavigator.Name = "";
            this.gridControlVariables.FormsUseDefaultLookAndFeel = false;
            this.gridControlVariables.Location = new System.Drawing.Point(623, 4);
            this.gridControlVariables.MainView = this.gridView1;
            this.gridControlVariables.Name = "gridControlVariables";
            this.gridControlVariables.Size = new System.Drawing.Size(400, 200);
            this.gridControlVariables.TabIndex = 84;
            this.gridControlVariables.UseEmbeddedNavigator = true;
            this.gridControlVariables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName2,
            this.colValue2});
            this.gridView1.GridControl = this.gridControlVariables;
            this.gridView1.Name = "gridView1";
            // 
            // colName2
            // 
            this.colName2.Caption = "Name";
            this.colName2.FieldName = "Name";
            this.colName2.Name = "colName2";
            this.colName2.Visible = true;
            this.colName2.VisibleIndex = 0;
            // 
            // colValue2
            // 
            this.colValue2.Caption = "Value";
            this.colValue2.FieldName = "Value";
            this.colValue2.Name = "colValue2";
            this.colValue2.Visible = true;
            this.colValue2.VisibleIndex = 1;
            // 
            // treeListStrategy
            // 
            this.treeListStrategy.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colBlockExit,
            this.colJoinedBlock,
            this.colParameters});
            this.treeListStrategy.Location = new System.Drawing.Point(3, 3);
            this.treeListStrategy.Name = "treeListStrategy";
            this.treeListStrategy.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeListStrategy.OptionsBehavior.Editable = false;
            this.treeListStrategy.Size = new System.Drawing.Size(613, 597);
            this.treeListStrategy.TabIndex = 68;
            this.treeListStrategy.DoubleClick += new System.EventHandler(this.OnTreeListStrategy_DoubleClick);
            // 
            // colBlockExit
            // 
            this.colBlockExit.Caption = "BlockExit";
            this.colBlockExit.FieldName = "BlockExit";
            this.colBlockExit.Name = "colBlockExit";
            this.colBlockExit.Visible = true;
            this.colBlockExit.VisibleIndex = 0;
            this.colBlockExit.Width = 48;
            // 
            // colJoinedBlock
            // 
            this.colJoinedBlock.Caption = "JoinedBlock";
            this.colJoinedBlock.FieldName = "JoinedBlock";
            this.colJoinedBlock.Name = "colJoinedBlock";
            this.colJoinedBlock.Visible = true;
            this.colJoinedBlock.VisibleIndex = 1;
            this.colJoinedBlock.Width = 49;
            // 
            // colParameters
            // 
            this.colParameters.Caption = "Parameters";
            this.colParameters.FieldName = "Parameters";
            this.colParameters.Name = "colParameters";
            this.colParameters.Visible = true;
            this.colParameters.VisibleIndex = 2;
            this.colParameters.Width = 49;
            // 
            // simpleButtonNewStrategy
            // 
            this.simpleButtonNewStrategy.Location = new System.Drawing.Point(3, 606);
            this.simpleButtonNewStrategy.Name = "simpleButtonNewStrategy";
            this.simpleButtonNewStrategy.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonNewStrategy.TabIndex = 77;
            this.simpleButtonNewStrategy.Text = "Neu";
            this.simpleButtonNewStrategy.Click += new System.EventHandler(this.OnSimpleButtonNewStrategy_Click);
            // 
            // simpleButtonSetStartNode
            // 
            this.simpleButtonSetStartNode.Location = new System.Drawing.Point(48, 606);
            this.simpleButtonSetStartNode.Name = "simpleButtonSetStartNode";
            this.simpleButtonSetStartNode.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonSetStartNode.TabIndex = 78;
            this.simpleButtonSetStartNode.Text = "Start";
            this.simpleButtonSetStartNode.Click += new System.EventHandler(this.OnSimpleButtonSetStartNode_Click);
            // 
            // simpleButtonJoin
            // 
            this.simpleButtonJoin.Location = new System.Drawing.Point(1108, 238);
            this.simpleButtonJoin.Name = "simpleButtonJoin";
            this.simpleButtonJoin.Size = new System.Drawing.Size(42, 23);
            this.simpleButtonJoin.TabIndex = 79;
            this.simpleButtonJoin.Text = "Join";
            this.simpleButtonJoin.Click += new System.EventHandler(this.OnSimpleButtonJoin_Click);
            // 
            // simpleButtonSaveStrategy
            // 
            this.simpleButtonSaveStrategy.Location = new System.Drawing.Point(546, 606);
            this.simpleButtonSaveStrategy.Name = "simpleButtonSaveStrategy";
            this.simpleButtonSaveStrategy.Size = new System.Drawing.Size(70, 23);
            this.simpleButtonSaveStrategy.TabIndex = 80;
            this.simpleButtonSaveStrategy.Text = "Speichern";
            this.simpleButtonSaveStrategy.Click += new System.EventHandler(this.OnSimpleButtonSaveStrategy_Click);
            // 
            // simpleButtonLoadStrategy
            // 
            this.simpleButtonLoadStrategy.Location = new System.Drawing.Point(466, 606);
            this.simpleButtonLoadStrategy.Name = "simpleButtonLoadStrategy";
            this.simpleButtonLoadStrategy.Size = new System.Drawing.Size(74, 23);
            this.simpleButtonLoadStrategy.TabIndex = 81;
            this.simpleButtonLoadStrategy.Text = "Laden";
            this.simpleButtonLoadStrategy.Click += new System.EventHandler(this.OnSimpleButtonLoadStrategy_Click);
            // 
            // simpleButtonJoinStart
            // 
            this.simpleButtonJoinStart.Location = new System.Drawing.Point(1156, 238);
            this.simpleButtonJoinStart.Name = "simpleButtonJoinStart";
            this.simpleButtonJoinStart.Size = new System.Drawing.Size(42, 23);
            this.simpleButtonJoinStart.TabIndex = 82;
            this.simpleButtonJoinStart.Text = "JoinS";
            this.simpleButtonJoinStart.Click += new System.EventHandler(this.OnSimpleButtonJoinStart_Click);
            // 
            // simpleButtonDeleteJoins
            // 
            this.simpleButtonDeleteJoins.Appearance.Font = new System.Drawing.Font("Tahoma", 7F);
            this.simpleButtonDeleteJoins.Appearance.Options.UseFont = true;
            this.simpleButtonDeleteJoins.Location = new System.Drawing.Point(93, 606);
            this.simpleButtonDeleteJoins.Name = "simpleButtonDeleteJoins";
            this.simpleButtonDeleteJoins.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonDeleteJoins.TabIndex = 83;
            this.simpleButtonDeleteJoins.Text = "Leeren";
            this.simpleButtonDeleteJoins.Click += new System.EventHandler(this.OnSimpleButtonDeleteJoins_Click);
            // 
            // memoEditScriptBlockCode
            // 
            this.memoEditScriptBlockCode.Location = new System.Drawing.Point(622, 356);
            this.memoEditScriptBlockCode.Name = "memoEditScriptBlockCode";
            this.memoEditScriptBlockCode.Properties.WordWrap = false;
            this.memoEditScriptBlockCode.Size = new System.Drawing.Size(865, 273);
            this.memoEditScriptBlockCode.TabIndex = 71;
            // 
            // comboBoxEditScriptBlocks
            // 
            this.comboBoxEditScriptBlocks.Location = new System.Drawing.Point(623, 239);
            this.comboBoxEditScriptBlocks.Name = "comboBoxEditScriptBlocks";
            this.comboBoxEditScriptBlocks.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditScriptBlocks.Size = new System.Drawing.Size(479, 20);
            this.comboBoxEditScriptBlocks.TabIndex = 69;
            this.comboBoxEditScriptBlocks.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxEditScriptBlocks_SelectedIndexChanged);
            // 
            // simpleButtonCompile
            // 
            this.simpleButtonCompile.Location = new System.Drawing.Point(838, 210);
            this.simpleButtonCompile.Name = "simpleButtonCompile";
            this.simpleButtonCompile.Size = new System.Drawing.Size(71, 23);
            this.simpleButtonCompile.TabIndex = 76;
            this.simpleButtonCompile.Text = "Kompilieren";
            this.simpleButtonCompile.Click += new System.EventHandler(this.OnSimpleButtonCompile_Click);
            // 
            // memoEditScriptBlockDescription
            // 
            this.memoEditScriptBlockDescription.Location = new System.Drawing.Point(623, 291);
            this.memoEditScriptBlockDescription.Name = "memoEditScriptBlockDescription";
            this.memoEditScriptBlockDescription.Size = new System.Drawing.Size(479, 55);
            this.memoEditScriptBlockDescription.TabIndex = 70;
            // 
            // simpleButtonScriptBlockDelete
            // 
            this.simpleButtonScriptBlockDelete.Location = new System.Drawing.Point(768, 210);
            this.simpleButtonScriptBlockDelete.Name = "simpleButtonScriptBlockDelete";
            this.simpleButtonScriptBlockDelete.Size = new System.Drawing.Size(64, 23);
            this.simpleButtonScriptBlockDelete.TabIndex = 75;
            this.simpleButtonScriptBlockDelete.Text = "Löschen";
            this.simpleButtonScriptBlockDelete.Click += new System.EventHandler(this.OnSimpleButtonScriptBlockDelete_Click);
            // 
            // textEditScriptBlockName
            // 
            this.textEditScriptBlockName.Location = new System.Drawing.Point(623, 265);
            this.textEditScriptBlockName.Name = "textEditScriptBlockName";
            this.textEditScriptBlockName.Size = new System.Drawing.Size(479, 20);
            this.textEditScriptBlockName.TabIndex = 72;
            // 
            // simpleButtonScriptBlockSave
            // 
            this.simpleButtonScriptBlockSave.Location = new System.Drawing.Point(668, 210);
            this.simpleButtonScriptBlockSave.Name = "simpleButtonScriptBlockSave";
            this.simpleButtonScriptBlockSave.Size = new System.Drawing.Size(94, 23);
            this.simpleButtonScriptBlockSave.TabIndex = 74;
            this.simpleButtonScriptBlockSave.Text = "Speichern";
            this.simpleButtonScriptBlockSave.Click += new System.EventHandler(this.OnSimpleButtonScriptBlockSave_Click);
            // 
            // simpleButtonScriptBlockNew
            // 
            this.simpleButtonScriptBlockNew.Location = new System.Drawing.Point(623, 210);
            this.simpleButtonScriptBlockNew.Name = "simpleButtonScriptBlockNew";
            this.simpleButtonScriptBlockNew.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonScriptBlockNew.TabIndex = 73;
            this.simpleButtonScriptBlockNew.Text = "Neu";
            this.simpleButtonScriptBlockNew.Click += new System.EventHandler(this.OnSimpleButtonScriptBlockNew_Click);
            // 
            // simpleButtonPrint
            // 
            this.simpleButtonPrint.Location = new System.Drawing.Point(386, 606);
            this.simpleButtonPrint.Name = "simpleButtonPrint";
            this.simpleButtonPrint.Size = new System.Drawing.Size(74, 23);
            this.simpleButtonPrint.TabIndex = 86;
            this.simpleButtonPrint.Text = "Drucken";
            this.simpleButtonPrint.Click += new System.EventHandler(this.OnSimpleButtonPrint_Click);
            // 
            // simpleButtonCopy
            // 
            this.simpleButtonCopy.Appearance.Font = new System.Drawing.Font("Tahoma", 6F);
            this.simpleButtonCopy.Appearance.Options.UseFont = true;
            this.simpleButtonCopy.Location = new System.Drawing.Point(262, 607);
            this.simpleButtonCopy.Name = "simpleButtonCopy";
            this.simpleButtonCopy.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonCopy.TabIndex = 87;
            this.simpleButtonCopy.Text = "Kopieren";
            this.simpleButtonCopy.Click += new System.EventHandler(this.OnSimpleButtonCopy_Click);
            // 
            // simpleButtonPaste
            // 
            this.simpleButtonPaste.Location = new System.Drawing.Point(307, 606);
            this.simpleButtonPaste.Name = "simpleButtonPaste";
            this.simpleButtonPaste.Size = new System.Drawing.Size(73, 23);
            this.simpleButtonPaste.TabIndex = 88;
            this.simpleButtonPaste.Text = "Einfügen";
            this.simpleButtonPaste.Click += new System.EventHandler(this.OnSimpleButtonPaste_Click);
            // 
            // simpleButtonDelete
            // 
            this.simpleButtonDelete.Appearance.Font = new System.Drawing.Font("Tahoma", 6F);
            this.simpleButtonDelete.Appearance.Options.UseFont = true;
            this.simpleButtonDelete.Location = new System.Drawing.Point(138, 607);
            this.simpleButtonDelete.Name = "simpleButtonDelete";
            this.simpleButtonDelete.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonDelete.TabIndex = 89;
            this.simpleButtonDelete.Text = "Löschen";
            this.simpleButtonDelete.Click += new System.EventHandler(this.OnSimpleButtonDelete_Click);
            // 
            // simpleButtonCheckConsistency
            // 
            this.simpleButtonCheckConsistency.Appearance.Font = new System.Drawing.Font("Tahoma", 6F);
            this.simpleButtonCheckConsistency.Appearance.Options.UseFont = true;
            this.simpleButtonCheckConsistency.Location = new System.Drawing.Point(198, 606);
            this.simpleButtonCheckConsistency.Name = "simpleButtonCheckConsistency";
            this.simpleButtonCheckConsistency.Size = new System.Drawing.Size(39, 23);
            this.simpleButtonCheckConsistency.TabIndex = 90;
            this.simpleButtonCheckConsistency.Text = "Konsistenz";
            this.simpleButtonCheckConsistency.Click += new System.EventHandler(this.OnSimpleButtonCheckConsistency_Click);
            // 
            // FlowChartEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleButtonCheckConsistency);
            this.Controls.Add(this.simpleButtonDelete);
            this.Controls.Add(this.simpleButtonPaste);
            this.Controls.Add(this.simpleButtonCopy);
            this.Controls.Add(this.simpleButtonPrint);
            this.Controls.Add(this.simpleButtonNewVariable);
            this.Controls.Add(this.gridControlVariables);
            this.Controls.Add(this.treeListStrategy);
            this.Controls.Add(this.simpleButtonNewStrategy);
            this.Controls.Add(this.simpleButtonSetStartNode);
            this.Controls.Add(this.simpleButtonJoin);
            this.Controls.Add(this.simpleButtonSaveStrategy);
            this.Controls.Add(this.simpleButtonLoadStrategy);
            this.Controls.Add(this.simpleButtonJoinStart);
            this.Controls.Add(this.simpleButtonDeleteJoins);
            this.Controls.Add(this.memoEditScriptBlockCode);
            this.Controls.Add(this.comboBoxEditScriptBlocks);
            this.Controls.Add(this.simpleButtonCompile);
            this.Controls.Add(this.memoEditScriptBlockDescription);
            this.Controls.Add(this.simpleButtonScriptBlockDelete);
            this.Controls.Add(this.textEditScriptBlockName);
            this.Controls.Add(this.simpleButtonScriptBlockSave);
            this.Controls.Add(this.simpleButtonScriptBlockNew);
            this.Name = "FlowChartEditor";
            this.Size = new System.Drawing.Size(1491, 633);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListStrategy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditScriptBlockCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditScriptBlocks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditScriptBlockDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditScriptBlockName.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
