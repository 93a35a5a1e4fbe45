using System;
using System.Collections.Generic;
using System.Globalization;

namespace SOLVETRA
{
	/// <summary>
	/// String helpers: splitting on whole separators, joining, tolerant number parsing and
	/// formatting.
	/// </summary>
	public static class String
	{
		/// <summary>
		/// Smallest unit a time string shows.
		/// </summary>
		public enum TimeUnit
		{
			AtLeastMinutes
		}

		/// <summary>
		/// How the unit is named behind a time string.
		/// </summary>
		public enum TimeUnitDisplay
		{
			AbbreviatedNames
		}

		/// <summary>
		/// Splits text on the whole separator string; null text gives no parts.
		/// </summary>
		public static string[] Split(string text, string separator)
		{
			if (text == null)
			{
				return new string[0];
			}
			return text.Split(new string[] { separator }, StringSplitOptions.None);
		}

		/// <summary>
		/// Splits text on the whole separator string into a list.
		/// </summary>
		public static List<string> SplitToList(string text, string separator)
		{
			return new List<string>(Split(text, separator));
		}

		/// <summary>
		/// Joins the parts with the separator between them.
		/// </summary>
		public static string Concatenate(string separator, List<string> parts)
		{
			return string.Join(separator, parts.ToArray());
		}

		/// <summary>
		/// Appends the second array to the first; the first may be null.
		/// </summary>
		public static string[] Join(string[] first, string[] second)
		{
			if (first == null)
			{
				return second;
			}
			string[] joined = new string[first.Length + second.Length];
			first.CopyTo(joined, 0);
			second.CopyTo(joined, first.Length);
			return joined;
		}

		/// <summary>
		/// Counts the non-overlapping occurrences of sub in text.
		/// </summary>
		public static int Occurrences(this string text, string sub)
		{
			int count = 0;
			for (int i = text.IndexOf(sub, StringComparison.Ordinal); i >= 0; i = text.IndexOf(sub, i + sub.Length, StringComparison.Ordinal))
			{
				count++;
			}
			return count;
		}

		/// <summary>
		/// Parses an integer; 0 when the text is no number.
		/// </summary>
		public static int ToInt32(string s)
		{
			return ToInt32(s, 0);
		}

		/// <summary>
		/// Parses an integer; defaultValue when the text is no number.
		/// </summary>
		public static int ToInt32(string s, int defaultValue)
		{
			int value;
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Parses a long; 0 when the text is no number.
		/// </summary>
		public static long ToLong(string s)
		{
			long value;
			return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		/// <summary>
		/// Parses a decimal in the current culture; 0 when the text is no number.
		/// </summary>
		public static decimal ToDecimal(string s)
		{
			return ToDecimal(s, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Parses a decimal in the given format; 0 when the text is no number.
		/// </summary>
		public static decimal ToDecimal(string s, IFormatProvider provider)
		{
			decimal value;
			return decimal.TryParse(s, NumberStyles.Number, provider, out value) ? value : 0;
		}

		/// <summary>
		/// Parses a float with '.' as decimal point; 0 when the text is no number.
		/// </summary>
		public static float ToSingle(string s)
		{
			float value;
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		/// <summary>
		/// The number with leading zeros to the given count of digits: (7, 3) gives "007".
		/// </summary>
		public static string CreateFixedLengthNumber(ulong number, int digits)
		{
			return number.ToString(CultureInfo.InvariantCulture).PadLeft(digits, '0');
		}

		/// <summary>
		/// Seconds as "mm:ss Min", or "h:mm:ss Std" from an hour on.
		/// </summary>
		public static string CreateTimeStringFromSeconds(int seconds, TimeUnit unit, TimeUnitDisplay display)
		{
			TimeSpan span = TimeSpan.FromSeconds(seconds);
			if (span.TotalHours >= 1)
			{
				return string.Format("{0}:{1:00}:{2:00} Std", (int)span.TotalHours, span.Minutes, span.Seconds);
			}
			return string.Format("{0:00}:{1:00} Min", span.Minutes, span.Seconds);
		}

		/// <summary>
		/// Encrypted lines are not supported in this build.
		/// </summary>
		public static string Decrypt(this string text)
		{
			throw new NotSupportedException("Encrypted text is not supported.");
		}
	}
}
