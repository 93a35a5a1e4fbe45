using System.Globalization;

namespace SOLVETRA
{
	/// <summary>
	/// Cultures for reading and writing numbers the same way on every machine.
	/// </summary>
	public static class Globalization
	{
		/// <summary>
		/// English culture: '.' separates the decimals.
		/// </summary>
		public static readonly CultureInfo CultureInfoEnglish = CultureInfo.GetCultureInfo("en-US");
	}
}
