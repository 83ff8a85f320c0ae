/*
 * Stand-in for MiniJSON, written from the game's callers. Deserialize hands the parsing to
 * System.Text.Json: objects become Dictionary<string, object>, arrays List<object>, integers long,
 * other numbers double; text that is not JSON gives null. Serialize writes dictionaries, lists,
 * strings, numbers, bools and null with System.Text.Json's writer, anything else as its text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (var document = JsonDocument.Parse(json))
					return Read(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (var p in e.EnumerateObject())
						dict[p.Name] = Read(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (var item in e.EnumerateArray())
						list.Add(Read(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(writer, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		/// <summary>
		/// A ulong above long.MaxValue makes Convert.ToInt64 throw an OverflowException in this
		/// stub, whereas MiniJSON writes such a number as it is.
		/// </summary>
		static void Write(Utf8JsonWriter w, object o)
		{
			if (o == null)
				w.WriteNullValue();
			else if (o is string || o is char || o is Enum)
				w.WriteStringValue(o.ToString());
			else if (o is bool)
				w.WriteBooleanValue((bool)o);
			else if (o is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)o)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (o is IEnumerable)
			{
				w.WriteStartArray();
				foreach (var item in (IEnumerable)o)
					Write(w, item);
				w.WriteEndArray();
			}
			else if (o is float)
				w.WriteNumberValue((float)o);
			else if (o is double)
				w.WriteNumberValue((double)o);
			else if (o is decimal)
				w.WriteNumberValue((decimal)o);
			else if (o.GetType().IsPrimitive)
				w.WriteNumberValue(Convert.ToInt64(o));
			else
				w.WriteStringValue(o.ToString());
		}
	}
}

public static class MiniJsonExtensions
{
	public static string dictionaryToJsonMiniJSON(this IDictionary obj)
	{
		return MiniJSON.Json.Serialize(obj);
	}

	public static List<object> listFromJsonMiniJSON(this string json)
	{
		return MiniJSON.Json.Deserialize(json) as List<object>;
	}
}
