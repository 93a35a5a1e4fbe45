/*
 * A class name string paired with an integer index, both set in the constructor and changeable
 * through properties.
 */
using System;

namespace SOLVETRA.WindowEnumeration
{
	public class ClassParameters
	{
		private string className;
		private int index;

		public ClassParameters(string className, int index) {
			this.className = className;
			this.index = index;
		}

		public string ClassName {
			get { return this.className; }
			set { this.className = value; }
		}

		public int Index {
			get { return this.index; }
			set { this.index = value; }
		}
	}
}
