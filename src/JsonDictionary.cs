/*
 * Wraps one decoded JSON object and reads typed values from it by key, falling back to the
 * caller's default instead of failing for a missing or mismatched value. getInt, getDecimal and
 * getBool share TryGetNumber, and getJsonDictionary wraps nested objects so reads can chain
 * through them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace pririto.storage
{
	/// <summary>
	/// Typed reads from a decoded JSON object (MiniJSON gives long/double/string/bool/Dictionary);
	/// a missing key or a value of the wrong kind gives the default.
	/// </summary>
	public class JsonDictionary
	{
		private Dictionary<string, object> data;

		public JsonDictionary(Dictionary<string, object> data)
		{
			// A null object becomes empty, so every getter then returns its default.
			this.data = data ?? new Dictionary<string, object>();
		}

		public bool Contains(string key)
		{
			return data.ContainsKey(key);
		}

		public string getString(string key, string defaultValue)
		{
			object value;
			if (!data.TryGetValue(key, out value) || value == null)
			{
				return defaultValue;
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public int getInt(string key, int defaultValue)
		{
			decimal value;
			// The decimal is cut toward zero, so 2.7 gives 2 and -2.7 gives -2.
			return TryGetNumber(key, out value) ? (int)value : defaultValue;
		}

		public decimal getDecimal(string key, decimal defaultValue)
		{
			decimal value;
			return TryGetNumber(key, out value) ? value : defaultValue;
		}

		public bool getBool(string key)
		{
			object value;
			if (!data.TryGetValue(key, out value) || value == null)
			{
				return false;
			}
			if (value is bool)
			{
				return (bool)value;
			}
			// Numbers count as true when non-zero, so 1 or the string "0.5" give true; a string
			// such as "yes" fails the parse and reaches the text test, which gives false.
			decimal number;
			if (TryGetNumber(key, out number))
			{
				return number != 0;
			}
			return string.Equals(value.ToString(), "true", StringComparison.OrdinalIgnoreCase);
		}

		public JsonDictionary getJsonDictionary(string key)
		{
			object value;
			data.TryGetValue(key, out value);
			Dictionary<string, object> dict = value as Dictionary<string, object>;
			return dict == null ? null : new JsonDictionary(dict);
		}

		private bool TryGetNumber(string key, out decimal number)
		{
			number = 0;
			object value;
			// Bools are refused so getInt and getDecimal give the default for true or false rather
			// than 1 or 0.
			if (!data.TryGetValue(key, out value) || value == null || value is bool)
			{
				return false;
			}
			if (value is string)
			{
				// Strings follow invariant float rules, so "1.5e3" gives 1500.
				return decimal.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
			}
			try
			{
				number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
