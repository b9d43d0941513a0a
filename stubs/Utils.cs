// Stand-in for the ni engine library: strings, JSON, maths and small utilities (called members only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json.Nodes;

namespace ni.utils.str
{
	public class Str
	{
		private static readonly Dictionary<string, Str> ourPool = new Dictionary<string, Str>();
		public static readonly Str Empty = create("");
		public readonly string String;

		private Str(string value) { String = value; }

		public static Str create(string value)
		{
			if (value == null) return null;
			lock (ourPool)
			{
				if (!ourPool.TryGetValue(value, out Str str))
				{
					str = new Str(value);
					ourPool[value] = str;
				}
				return str;
			}
		}

		public static bool isNullOrEmpty(Str str) { return str == null || str.String.Length == 0; }
		public static bool operator ==(Str a, Str b) { return ReferenceEquals(a, b) || (a is object && b is object && a.String == b.String); }
		public static bool operator !=(Str a, Str b) { return !(a == b); }
		public override bool Equals(object o) { return o is Str s && s.String == String; }
		public override int GetHashCode() { return String.GetHashCode(); }
		public override string ToString() { return String; }
	}

	public static class StringUtils
	{
		public static string formatInt(int value) { return value.ToString(CultureInfo.InvariantCulture); }

		public static string millisecondsToMMSSTimeString(int milliseconds)
		{
			int seconds = Math.Max(0, milliseconds) / 1000;
			return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}
	}

	public static class StrExtensions
	{
		public static Str toStr(this string value) { return Str.create(value); }
	}
}

namespace ni.utils.json
{
	public class JSONNode
	{
		public readonly JsonNode myNode;
		public JSONNode(JsonNode node) { myNode = node; }

		public string Value
		{
			get
			{
				if (myNode == null) return null;
				if (myNode is JsonValue v && v.TryGetValue(out string s)) return s;
				return myNode.ToJsonString();
			}
		}
	}
}

namespace ni
{
	// Where the game's data lives: Resources/<path>.json beside the program.
	public static class ResourceFiles
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static string getPath(string path) { return Path.Combine(root, path + ".json"); }

		public static bool exists(string path) { return File.Exists(getPath(path)); }

		// the file's JSON, or null where there is no such file
		public static JsonNode tryRead(string path) { return exists(path) ? read(path) : null; }

		public static JsonNode read(string path)
		{
			return JsonNode.Parse(File.ReadAllText(getPath(path)), null, new System.Text.Json.JsonDocumentOptions { CommentHandling = System.Text.Json.JsonCommentHandling.Skip, AllowTrailingCommas = true });
		}
	}
}

namespace ni.serialization
{
	using ni.utils.json;
	using ni.utils.str;

	public class JsonSerializer
	{
		public readonly JsonObject myObject;

		public JsonSerializer() : this(new JsonObject()) { }
		public JsonSerializer(JsonObject jsonObject) { myObject = jsonObject ?? new JsonObject(); }

		public static JsonSerializer createFromTextFile(Str path, bool isResource)
		{
			return new JsonSerializer(ResourceFiles.read(path.String) as JsonObject);
		}

		public class Array
		{
			private readonly JsonArray myArray;
			public Array(JsonArray array) { myArray = array; }
			public int size() { return myArray.Count; }
			public JsonSerializer getItem(int i) { return new JsonSerializer(myArray[i] as JsonObject); }
		}

		public bool has(string key) { return myObject[key] != null; }
		public JSONNode getJSONNode(string key) { JsonNode node = myObject[key]; return node == null ? null : new JSONNode(node); }
		public string getString(string key, string def) { JSONNode node = getJSONNode(key); return node == null ? def : node.Value; }
		public Str getStr(string key) { return getStr(key, null); }
		public Str getStr(string key, Str def) { string value = getString(key, null); return value == null ? def : Str.create(value); }
		public bool getBool(string key, bool def) { string value = getString(key, null); return value == null ? def : bool.Parse(value); }
		public int getInt(string key, int def) { float value; return _getFloat(key, out value) ? (int)value : def; }
		public float getFloat(string key, float def) { float value; return _getFloat(key, out value) ? value : def; }

		public bool _getFloat(string key, out float value)
		{
			value = 0;
			string text = getString(key, null);
			return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		public Array getArray(string key) { return myObject[key] is JsonArray array ? new Array(array) : null; }
		public List<Str> getStrList(string key)
		{
			List<Str> list = new List<Str>();
			if (myObject[key] is JsonArray array) foreach (JsonNode n in array) list.Add(Str.create((string)n));
			return list;
		}

		public JsonSerializer getObject(string key) { return myObject[key] is JsonObject o ? new JsonSerializer(o) : null; }
		public void add(string key, string value) { myObject[key] = value; }
		public void add(string key, int value) { myObject[key] = value; }
		public IEnumerable<string> keys() { foreach (var pair in myObject) yield return pair.Key; }
	}
}

namespace ni.utils.math
{
	public static class TypeConvert
	{
		public static int asInt(object value) { return (int)asFloat(value); }

		public static float asFloat(object value)
		{
			if (value == null) return 0;
			if (value is string s) { float f; NIMathUtils.TryParse(s, out f); return f; }
			if (value is bool b) return b ? 1 : 0;
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
	}

	public static class NIMathUtils
	{
		private static readonly Random ourRandom = new Random();

		public static bool TryParse(string text, out int value)
		{
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return true;
			float f;
			bool ok = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
			value = (int)f;
			return ok;
		}

		public static bool TryParse(string text, out float value) { return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value); }
		public static int ParseToInt(string text) { int value; TryParse(text, out value); return value; }
		// a whole number from min to max, both included
		public static int randomNormal(int min, int max) { return ourRandom.Next(min, max + 1); }
		public static float rndFloat() { return (float)ourRandom.NextDouble(); }
	}
}

namespace ni.utils
{
	public static class Guard
	{
		public static void NullLocalVariable(object value, string name)
		{
			if (value == null) throw new NullReferenceException(name + " is null");
		}
	}

	public class Pair<A, B>
	{
		public A first;
		public B second;
		public Pair(A first, B second) { this.first = first; this.second = second; }
	}

}

namespace ni.game.logic
{
	public class CArray<T> : List<T>
	{
		public CArray() { }
		public CArray(int capacity) : base(capacity) { }
		public int size() { return Count; }
		public T at(int i) { return this[i]; }
		public void add(T item) { Add(item); }
	}
}

namespace C
{
	// The app config's dictionary: a(k) contains, a(k, v) sets, B(k) gets, b(k) removes.
	public class I<K, V>
	{
		private readonly Dictionary<K, V> myItems = new Dictionary<K, V>();
		public bool a(K key) { return myItems.ContainsKey(key); }
		public void a(K key, V value) { myItems[key] = value; }
		public V B(K key) { V value; myItems.TryGetValue(key, out value); return value; }
		public void b(K key) { myItems.Remove(key); }
	}
}
