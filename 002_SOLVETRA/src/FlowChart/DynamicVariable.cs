namespace SOLVETRA.FlowChart
{
    /// <summary>
    /// A named value of a strategy that the scripts read with GetVariable.
    /// </summary>
    public class DynamicVariable
    {
        # region Properties

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the value of the variable.
        /// </summary>
        private string value;
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        # endregion

        /// <summary>
        /// Creates a new variable.
        /// </summary>
        public DynamicVariable(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Gets the variable as an XML element of the strategy file.
        /// </summary>
        public string ToXML()
        {
            return string.Format("<variable name=\"{0}\" value=\"{1}\"/>\r\n",
                System.Security.SecurityElement.Escape(name), System.Security.SecurityElement.Escape(value));
        }
    }
}
