using System;

namespace SOLVETRA
{
	/// <summary>
	/// One shared random source for the library.
	/// </summary>
	public static class RandomGenerator
	{
		private static readonly Random random = new Random();

		/// <summary>
		/// A number from min up to, not including, max.
		/// </summary>
		public static int Next(int min, int max)
		{
			lock (random)
			{
				return random.Next(min, max);
			}
		}

		/// <summary>
		/// A number from 0 up to, not including, max.
		/// </summary>
		public static int Next(int max)
		{
			return Next(0, max);
		}

		/// <summary>
		/// count normally distributed values (Box-Muller).
		/// </summary>
		public static double[] NextNormal(double mean, double deviation, int count)
		{
			double[] values = new double[count];
			lock (random)
			{
				for (int i = 0; i < count; i++)
				{
					double u1 = 1.0 - random.NextDouble();
					double u2 = random.NextDouble();
					values[i] = mean + deviation * System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * System.Math.Cos(2.0 * System.Math.PI * u2);
				}
			}
			return values;
		}
	}
}
