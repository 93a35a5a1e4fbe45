using System.Diagnostics;

namespace SOLVETRA.Timer
{
	/// <summary>
	/// Measures the time from Start to Stop with a Stopwatch; Duration can be read while running.
	/// </summary>
	public class HighPerformanceTimer
	{
		private Stopwatch stopwatch = new Stopwatch();

		/// <summary>
		/// Starts a new measurement from zero.
		/// </summary>
		public void Start()
		{
			stopwatch.Restart();
		}

		public void Stop()
		{
			stopwatch.Stop();
		}

		/// <summary>
		/// Seconds measured so far.
		/// </summary>
		public double Duration
		{
			get
			{
				return stopwatch.Elapsed.TotalSeconds;
			}
		}
	}
}
