namespace SOLVETRA.Debug
{
	/// <summary>
	/// One collected log line with its level (lower is more important).
	/// </summary>
	public class DebugLine
	{
		private string line;
		private int level;

		public DebugLine(string line, int level)
		{
			this.line = line;
			this.level = level;
		}

		public string Line
		{
			get { return line; }
		}

		public int Level
		{
			get { return level; }
		}
	}

	/// <summary>
	/// Named log levels; lower is more important (errors 9, the default 10).
	/// </summary>
	public enum LogLevel
	{
		Warn = 9
	}
}
