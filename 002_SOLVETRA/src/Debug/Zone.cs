/*
 * Measures one named zone. The constructor starts a HighPerformanceTimer and Stop ends it; the
 * timer's Duration then feeds GetDuration, both Print forms and the TreeNode from CreateNode.
 * DepthLevel indents the Print(int) text, and Node holds a ZoneNode built from the name that
 * callers may replace.
 */
using SOLVETRA.Timer;
using System.Windows.Forms;

namespace SOLVETRA.Debug
{
	class Zone
	{
		#region Class: Zone

	
		
			private HighPerformanceTimer	highPerformanceTimer;

			private string					zoneName;
			private int						zoneIdentifier;
			
			private ZoneNode				node;
			
			private int						depthLevel;

			public Zone (string zoneName, int depth, int identifier) 
			{
				this.zoneName = zoneName;

				//Start the stop watch
				highPerformanceTimer = new HighPerformanceTimer();
				highPerformanceTimer.Start();

				depthLevel = depth;

				zoneIdentifier = identifier;

				//Create the node for this zone
				node = new ZoneNode(zoneName);
			}
		
			public string ZoneName
			{
				get
				{
					return zoneName;
				}
			}

			public ZoneNode Node
			{
				get
				{
					return node;
				}

				set
				{
					node = value;
				}
			}

			public int DepthLevel
			{
				get
				{
					return depthLevel;
				}

				set
				{
					depthLevel = value;
				}
			}

			public double GetDuration()
			{
				if (highPerformanceTimer != null) return highPerformanceTimer.Duration; 
				return 0;
			}

			public void Stop()
			{
				highPerformanceTimer.Stop();
			}

			public TreeNode CreateNode()
			{
				return new TreeNode(Print());
			}

			public string Print()
			{
				// Formats the duration with five decimals, giving text such as "Load: 0.01234".
				return zoneName + ": " + highPerformanceTimer.Duration.ToString("f5");
			}

			public string Print(int in_nDepth)
			{
				string printString = string.Empty;

				// Indentation comes from the depthLevel field at three spaces per level, so depth
				// 2 puts six spaces before the name.
				for (int ii = 0; ii < depthLevel; ii++)
				{
						printString += "   ";
				}

				printString += zoneName + ": " + highPerformanceTimer.Duration.ToString("f5");

				return printString;
			}
		#endregion // Class: Zone
	}
}
