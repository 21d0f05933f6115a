// Stand-in for the JSONObject and MiniJSON (ANMiniJSON.Json) parsers: parsing with System.Text.Json.
using System.Collections.Generic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

// An object has keys and list (values) in the same order; an array has list; leaves keep their JSON
// text (strings keep their quotes). Text that is not JSON gives an empty null value.
public class JSONObject {
	static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public List<string> keys = new List<string> ();
	public List<JSONObject> list = new List<JSONObject> ();
	JsonValueKind kind = JsonValueKind.Null;
	string leaf = "null";

	public JSONObject (string json) {
		try {
			using (JsonDocument doc = JsonDocument.Parse (json ?? ""))
				Load (doc.RootElement);
		} catch (JsonException) { }
	}

	JSONObject (JsonElement e) => Load (e);

	void Load (JsonElement e) {
		kind = e.ValueKind;
		if (kind == JsonValueKind.Object) {
			foreach (JsonProperty p in e.EnumerateObject ()) {
				keys.Add (p.Name);
				list.Add (new JSONObject (p.Value));
			}
		} else if (kind == JsonValueKind.Array) {
			foreach (JsonElement item in e.EnumerateArray ())
				list.Add (new JSONObject (item));
		} else
			leaf = e.GetRawText ();
	}

	public void Clear () {
		keys.Clear ();
		list.Clear ();
	}

	public string Print (bool pretty) {
		var sb = new StringBuilder ();
		Write (sb, pretty, 0);
		return sb.ToString ();
	}

	void Write (StringBuilder sb, bool pretty, int depth) {
		bool isObject = kind == JsonValueKind.Object;
		if (!isObject && kind != JsonValueKind.Array) {
			sb.Append (leaf);
			return;
		}
		sb.Append (isObject ? '{' : '[');
		for (int i = 0; i < list.Count; i++) {
			if (i > 0)
				sb.Append (',');
			if (pretty)
				sb.Append ('\n').Append ('\t', depth + 1);
			if (isObject)
				sb.Append (JsonSerializer.Serialize (keys [i], relaxed)).Append (pretty ? ": " : ":");
			list [i].Write (sb, pretty, depth + 1);
		}
		if (pretty && list.Count > 0)
			sb.Append ('\n').Append ('\t', depth);
		sb.Append (isObject ? '}' : ']');
	}
}

namespace ANMiniJSON {
	public static class Json {
		// Dictionary<string, object>, List<object>, string, long or double, bool or null; null when invalid.
		public static object Deserialize (string json) {
			if (json == null)
				return null;
			try {
				using (JsonDocument doc = JsonDocument.Parse (json))
					return Convert (doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Convert (JsonElement e) {
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ())
					dict [p.Name] = Convert (p.Value);
				return dict;
			case JsonValueKind.Array:
				var items = new List<object> ();
				foreach (JsonElement item in e.EnumerateArray ())
					items.Add (Convert (item));
				return items;
			case JsonValueKind.String: return e.GetString ();
			case JsonValueKind.Number: return e.TryGetInt64 (out long l) ? l : (object)e.GetDouble ();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
