/*
 * Holds one debug entry as an index, a parent index, a name and a value, with no checks between
 * them. ToString is the only logic.
 */
using System;
using System.Drawing.Design;
using SOLVETRA;

namespace SOLVETRA.FlowChart
{
	public class FlowChartDebug
	{
        # region Properties
        # region Index

        private int index;
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        # endregion
        # region Parent

        private int parent;
        public int Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        # endregion
        # region Name

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        # endregion
        # region Value

        private string value;
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        # endregion
        # endregion

        /// <summary>
        /// For name "x" and value "3" this gives "x -&gt; 3"; a null name or value prints as empty
        /// text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} -> {1}", name, value);
        }
	}
}
