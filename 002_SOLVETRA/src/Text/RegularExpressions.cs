/*
 * Runs a pattern over text and returns the matches in different shapes: group collections, string
 * arrays, the groups of the first match, or group 1 of each match. All but Matches compile with
 * Singleline and IgnoreCase, so "." crosses newlines and letters match either case. Each call
 * builds a new Regex.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace SOLVETRA.Text
{
	/// <summary>
	/// The RegularExpressions class is primarily meant for testing/initial debugging. It allows you
	/// to quickly test your regular expressions by directly passing the expression and the text.
	/// </summary>
	public class RegularExpressions
	{
		#region Constructors

		/// <summary>
		/// private constructor - no instances are allowed.
		/// </summary>
		private RegularExpressions()
		{
		}

		#endregion Constructors

		/// <summary>
		/// Returns null rather than an empty list when nothing matches.
		/// </summary>
		public static System.Collections.Generic.List<GroupCollection> Match(string expression, string text)
		{
			RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
			Regex regex = new Regex(expression, options);
			MatchCollection matches = regex.Matches(text);
			
			if (matches.Count == 0)
				return null;

			List<GroupCollection> ret = new System.Collections.Generic.List<System.Text.RegularExpressions.GroupCollection>();

			foreach (Match match in matches)
				ret.Add(match.Groups);

			return ret;
		}

		/// <summary>
		/// Never returns null; no match gives an empty list, and in each array index 0 is the whole
		/// match, e.g. "(a)(b)" on "ab" gives {"ab","a","b"}.
		/// </summary>
		public static System.Collections.Generic.List<string[]> MatchArray(string expression, string text)
		{
			System.Collections.Generic.List<GroupCollection> groups = Match(expression, text);
			List<string[]> ret = new List<string[]>();

			if (groups == null || groups.Count == 0)
				return ret;

			for (int i = 0; i < groups.Count; ++i)
			{
				string[] stringGroups = new string[groups[i].Count];
				for (int j = 0; j < groups[i].Count; ++j)
					stringGroups[j] = groups[i][j].Value;
				ret.Add(stringGroups);
			}

			return ret;
		}

		/// <summary>
		/// Returns the groups of the first match only, with index 0 being the whole match, and null
		/// when nothing matches.
		/// </summary>
		public static string[] MatchSingleHit(string expression, string text)
		{
			RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
			Regex regex = new Regex(expression, options);
			MatchCollection matches = regex.Matches(text);

			if (matches.Count == 0)
				return null;

			Match match = matches[0];
			string[] ret = new string[match.Groups.Count];

			for (int i = 0; i < match.Groups.Count; ++i)
				ret[i] = match.Groups[i].ToString();

			return ret;
		}

		/// <summary>
		/// Returns group 1 of the first match, so the pattern needs a capture group.
		/// </summary>
		public static string MatchSingleString(string expression, string text)
		{
			RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
			Regex regex = new Regex(expression, options);
			MatchCollection matches = regex.Matches(text);

			if (matches.Count == 0)
				return null;

			foreach (Match match in matches)
			{
				return match.Groups[1].ToString();
			}

			return null;
		}

		/// <summary>
		/// Example: "id=(\d+)" on "id=4 id=5" gives {"4","5"}; no match gives an empty array, not
		/// null.
		/// </summary>
		public static string[] MatchAll(string expression, string text)
		{
			RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
			Regex regex = new Regex(expression, options);
			MatchCollection matches = regex.Matches(text);

			if (matches.Count == 0)
				return new string[0];

			string[] ret = new string[matches.Count];

			int pos = 0;
			foreach (Match match in matches)
			{
				ret[pos] = match.Groups[1].ToString();
				++pos;
			}

			return ret;
		}

		/// <summary>
		/// Case-sensitive and without Singleline, and returns null unless there is exactly one
		/// match, so the same "id=(\d+)" on "id=4 id=5" yields null.
		/// </summary>
		public static string Matches(string expression, string text)
		{
			RegexOptions options = RegexOptions.None;
			Regex regex = new Regex(expression, options);
			MatchCollection matches = regex.Matches(text);

			if (matches.Count != 1)
				return null;

			Match match = matches[0];

			return match.Groups[1].ToString();
		}
	}
}
