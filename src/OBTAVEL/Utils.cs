using System;
using System.Collections;
using System.Collections.Generic;

namespace OBTAVEL
{
	public static class Utils
	{
		/// <summary> The enum member of that name, or defaultValue when there is none. </summary>
		public static T ToEnum<T>(this string value, T defaultValue = default(T)) where T : struct
		{
			T result;
			return Enum.TryParse(value, out result) ? result : defaultValue;
		}

		/// <summary> A dictionary as "{key: value, ...}", an array or list as "[a, b, ...]", anything else by ToString. </summary>
		public static string ConvertToString(object obj)
		{
			if (obj == null)
				return "null";
			var parts = new List<string>();
			if (obj is IDictionary dictionary)
			{
				foreach (DictionaryEntry entry in dictionary)
					parts.Add(ConvertToString(entry.Key) + ": " + ConvertToString(entry.Value));
				return "{" + string.Join(", ", parts) + "}";
			}
			if (obj is IEnumerable list && !(obj is string))
			{
				foreach (object item in list)
					parts.Add(ConvertToString(item));
				return "[" + string.Join(", ", parts) + "]";
			}
			return obj.ToString();
		}
	}
}
