// Stands in for MiniJSON (Json.Deserialize / Json.Serialize); the parsing is handed to
// System.Text.Json. Objects come back as Dictionary<string, object>, arrays as List<object>,
// numbers as long (integers) or double.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Null for null or malformed input, as MiniJSON does.
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return ToObject(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					dict[p.Name] = ToObject(p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				if (e.TryGetInt64(out l))
				{
					return l;
				}
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			}
			return null;
		}

		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			WriteValue(sb, obj);
			return sb.ToString();
		}

		static void WriteValue(StringBuilder sb, object value)
		{
			if (value == null)
			{
				sb.Append("null");
			}
			else if (value is string)
			{
				WriteString(sb, (string)value);
			}
			else if (value is bool)
			{
				sb.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				bool first = true;
				sb.Append('{');
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					if (!first)
					{
						sb.Append(',');
					}
					first = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					WriteValue(sb, entry.Value);
				}
				sb.Append('}');
			}
			else if (value is IEnumerable)
			{
				bool first = true;
				sb.Append('[');
				foreach (object item in (IEnumerable)value)
				{
					if (!first)
					{
						sb.Append(',');
					}
					first = false;
					WriteValue(sb, item);
				}
				sb.Append(']');
			}
			else if (value is float || value is double)
			{
				double d = Convert.ToDouble(value);
				string s = value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
				if (double.IsFinite(d))
				{
					sb.Append(s);
				}
				else
				{
					// Non-finite values come out as quoted strings such as "NaN"; MiniJSON appends
					// them bare, with no check for finiteness.
					WriteString(sb, s);
				}
			}
			else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is decimal)
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else
			{
				WriteString(sb, value.ToString());
			}
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ')
					{
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						sb.Append(c);
					}
					break;
				}
			}
			sb.Append('"');
		}
	}
}
