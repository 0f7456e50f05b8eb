/*
 * Wraps Newtonsoft.Json conversion so that failures are logged through Print and become fallback
 * values instead of exceptions. Serializing yields an empty string on error, and deserializing
 * yields default(T) on blank input or error.
 */
using Newtonsoft.Json;
using System;

using static CS_CommonAPI.C_Log;

namespace CS_CommonAPI
{
	public static class EX_JSON
	{
		/// <summary>
		/// JSON 序列器
		/// </summary>
		/// <typeparam name="T">泛型</typeparam>
		/// <param name="t">序列器</param>
		/// <returns>JSON 序列筆</returns>
		public static string JSONSerializer<T>(T t)
		{
			try
			{
				// Output is compact, and members whose value is null are left out of it.
				return JsonConvert.SerializeObject(t, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
			}
			catch (Exception ex)
			{
				Print("JSON serializer [" + typeof(T).Name + "]: " + ex.Message);
			}

			return string.Empty;
		}

		/// <summary>
		/// JSON 反序列器
		/// </summary>
		/// <typeparam name="T">泛型</typeparam>
		/// <param name="JSONString">JSON 字串</param>
		/// <returns>JSON 反序列筆</returns>
		public static T JSONDeSerializer<T>(string JSONString)
		{
			if (!String.IsNullOrWhiteSpace(JSONString))
			{
				try
				{
					return JsonConvert.DeserializeObject<T>(JSONString);
				}
				catch (Exception ex)
				{
					Print("JSON deserializer: " + ex.Message);
					// The whole input is logged so the malformed text can be inspected.
					Print("  Error content [" + typeof(T).Name + "]: " + JSONString);
				}
			}

			return default;
		}
	}
}
