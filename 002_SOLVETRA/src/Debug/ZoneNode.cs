using System.Collections.Generic;
using System.Windows.Forms;

namespace SOLVETRA.Debug
{
	/// <summary>
	/// One section name in the merged zone hierarchy, with the sections called inside it.
	/// </summary>
	class ZoneNode
	{
		private string zoneName;
		private List<ZoneNode> zoneNodes = new List<ZoneNode>();

		public ZoneNode(string zoneName)
		{
			this.zoneName = zoneName;
		}

		public string ZoneName
		{
			get
			{
				return zoneName;
			}
		}

		public List<ZoneNode> ZoneNodes
		{
			get
			{
				return zoneNodes;
			}
		}

		/// <summary>
		/// Builds the tree node "name: total" with the nodes of its children. A name without a total
		/// (the times were cleared since) shows the name only.
		/// </summary>
		public TreeNode CreateNode(Dictionary<string, double> totals)
		{
			double total;
			TreeNode node = new TreeNode(totals.TryGetValue(zoneName, out total) ? zoneName + ": " + total.ToString("f5") : zoneName);
			foreach (ZoneNode zoneNode in zoneNodes)
			{
				node.Nodes.Add(zoneNode.CreateNode(totals));
			}
			return node;
		}
	}
}
