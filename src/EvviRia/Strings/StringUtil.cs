/*
 * Tests whether a whole string matches a wildcard pattern, where * matches any run of characters
 * and ? matches exactly one; matching is case-insensitive by default.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class StringUtil {

	public static bool WildcardMatch(string s, string wildcard, bool case_sensitive = false) {
		// Escaping first makes every character literal, then the escaped * and ? become regex
		// wildcards. The anchors force a whole-string match, so "a*c" matches "abc" but not
		// "abcd".
		string pattern = "^" + Regex.Escape(wildcard).Replace("\\*", ".*").Replace("\\?", ".") + "$";
		Regex regex;
		if (case_sensitive) {
			regex = new Regex(pattern);
		}
		else {
			regex = new Regex(pattern, RegexOptions.IgnoreCase);
		}
		return regex.IsMatch(s);
	}
}
