using System.Collections.Generic;

namespace SOLVETRA
{
	/// <summary>
	/// Array and list helpers.
	/// </summary>
	public static class Array
	{
		/// <summary>
		/// Shuffles the list in place (Fisher-Yates) and returns it.
		/// </summary>
		public static List<int> Shuffle(List<int> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = RandomGenerator.Next(i + 1);
				int tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
			return list;
		}

		/// <summary>
		/// Index of the text in the array, or -1.
		/// </summary>
		public static int IsInStringArray(string[] array, string text)
		{
			return System.Array.IndexOf(array, text);
		}
	}
}
