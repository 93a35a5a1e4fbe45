using System;
using System.Collections.Generic;
using System.IO;

namespace SOLVETRA.FlowChart
{
    /// <summary>
    /// Contains a named script code which usually returns an exit value. This code is stored
    /// into the FlowChart file.
    /// </summary>
    public class ScriptBlock
    {
        # region Properties

        /// <summary>
        /// Gets or sets the name of the script code.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the description of code.
        /// </summary>
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Gets a collection of exits of the script code.
        /// </summary>
        public List<string> Exits
        {
            get
            {
                // Each match is the text between the word "return" and the next semicolon, so a return
                // with no value or one spanning a nested semicolon yields a partial or empty exit name.
                string[] returns = SOLVETRA.Text.RegularExpressions.MatchAll("\\breturn\\b(.*?);", code);
                List<string> result = new List<string>();
                for (int i = 0; i < returns.Length; ++i)
                    result.Add(returns[i].Trim().Replace("(", string.Empty).Replace(")", string.Empty).Replace("\"", string.Empty));
                return result;
            }
        }
        # endregion

        /// <summary>
        /// Creates a new instance of a flow chart script object.
        /// </summary>
        /// <param name="name">Name of the script.</param>
        /// <param name="description">Description of the script.</param>
        /// <param name="code">Code of the script.</param>
        public ScriptBlock(string name, string description, string code)
        {
            this.name = name;
            this.description = description;
            this.code = code;
        }

        /// <summary>
        /// Creates a new instance of script block object and sets the members of the class
        /// with the values of the given binary reader.
        /// </summary>
        /// <param name="reader">Binary reader to read the script block from.</param>
        public ScriptBlock(System.IO.BinaryReader reader)
        {
            // The three strings are read in the same order Serialize writes them: name,
            // description, code.
            try
            {
                // If the stream ends early, the fields read so far keep their values and the rest
                // stay null.
                name = reader.ReadString();
                description = reader.ReadString();
                code = reader.ReadString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Serializes a script block object by the given binary writer.
        /// </summary>
        /// <param name="writer">Binary writer to proceed the wirte operation.</param>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            // BinaryWriter.Write(string) writes a length prefix and then the text, which is the
            // form ReadString in the reader constructor expects.
            writer.Write(this.Name);
            writer.Write(this.Description);
            writer.Write(this.Code);
        }

        /// <summary>
        /// Gets the method representation of the script block as a string.
        /// </summary>
        /// <returns>The script block with the following layout of method definition:
        /// public string NameOfScriptBlock(FlowChartData data, string parameter, ChartDecision chartDecision, ICMNash nashDecision)
        /// {
        ///     CodeOfScriptBlock
        /// }</returns>
        public string GetMethod()
        {
            // The braces are passed as format arguments because a literal brace inside a format
            // string must otherwise be doubled.
            return string.Format("public string {0}(SOLVETRA.FlowChart.FlowChartData data, string parameter, Poker.ChartDecision chartDecision, Poker.ICMNash nashDecision)\r\n{2}\r\n\t{1}\r\n{3}", new object[] { name, code, "{", "}" });
        }

        /// <summary>
        /// Gets the script block as an string, in this case it's the name of the script block.
        /// </summary>
        /// <returns>The name of the script block.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
