using System.IO;

namespace SOLVETRA.FlowChart
{
    /// <summary>
    /// One node of the strategy tree: the exit of its parent that leads to it and the script
    /// block (or, with the parameters "REFERENCE", the top-level node) joined to it.
    /// </summary>
    public class LogicBlock
    {
        # region Properties

        /// <summary>
        /// Gets or sets the name of the joined script block or referenced top-level node.
        /// </summary>
        private string joinedBlock;
        public string JoinedBlock
        {
            get { return joinedBlock; }
            set { joinedBlock = value; }
        }

        /// <summary>
        /// Gets or sets the exit of the parent block that leads to this block.
        /// </summary>
        private string blockExit;
        public string BlockExit
        {
            get { return blockExit; }
            set { blockExit = value; }
        }

        /// <summary>
        /// Gets or sets the parameters handed to the joined script block.
        /// </summary>
        private string parameters;
        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// Gets or sets the index of the block, 1 or more.
        /// </summary>
        private int index;
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Gets or sets the index of the parent block, 0 for a top-level block.
        /// </summary>
        private int parent;
        public int Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        # endregion

        /// <summary>
        /// Creates a new logic block.
        /// </summary>
        public LogicBlock(string joinedBlock, string blockExit, string parameters, int index, int parent)
        {
            this.joinedBlock = joinedBlock;
            this.blockExit = blockExit;
            this.parameters = parameters;
            this.index = index;
            this.parent = parent;
        }

        /// <summary>
        /// Creates a logic block from the older binary strategy form: joined block, exit and
        /// parameters as strings, then index and parent as Int32.
        /// </summary>
        /// <param name="reader">Binary reader to read the logic block from.</param>
        public LogicBlock(ref BinaryReader reader)
        {
            joinedBlock = reader.ReadString();
            blockExit = reader.ReadString();
            parameters = reader.ReadString();
            index = reader.ReadInt32();
            parent = reader.ReadInt32();
        }

        /// <summary>
        /// Gets the logic block as an XML element of the strategy file.
        /// </summary>
        public string ToXML()
        {
            return string.Format("<logicblock joinedBlock=\"{0}\" blockexit=\"{1}\" parameters=\"{2}\" index=\"{3}\" parent=\"{4}\"/>\r\n",
                System.Security.SecurityElement.Escape(joinedBlock), System.Security.SecurityElement.Escape(blockExit),
                System.Security.SecurityElement.Escape(parameters), index, parent);
        }
    }
}
