/*
 * Declares a class that has only an empty parameterless constructor and no fields or other
 * members.
 */
namespace SOLVETRA.FlowChart
{
	public class FlowChartData
	{
		public FlowChartData()
		{
		}
	}
}
