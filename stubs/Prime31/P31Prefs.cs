// Stand-in for Prime31's P31Prefs: a key-value store kept in a file (one key=typed value a line), written on each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Prime31
{
	public static class P31Prefs
	{
		static string filePath = "p31prefs.prefs";
		static Dictionary<string, object> values;

		// The file the store lives in; setting it makes the next call load that file.
		public static string path { get { return filePath; } set { filePath = value; values = null; } }

		static Dictionary<string, object> store
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(filePath)) return values;
				foreach (string line in File.ReadAllLines(filePath))
				{
					int eq = line.IndexOf('='), colon = line.IndexOf(':', eq + 1);
					if (eq < 0 || colon < 0) continue;
					string v = Uri.UnescapeDataString(line.Substring(colon + 1));
					string type = line.Substring(eq + 1, colon - eq - 1);
					values[Uri.UnescapeDataString(line.Substring(0, eq))] = type == "i" ? int.Parse(v) : type == "b" ? bool.Parse(v) : (object)v;
				}
				return values;
			}
		}

		static void set(string key, object value)
		{
			store[key] = value;
			write();
		}

		static void write()
		{
			File.WriteAllLines(filePath, store.Select(p => Uri.EscapeDataString(p.Key) + "=" +
				(p.Value is int ? "i" : p.Value is bool ? "b" : "s") + ":" + Uri.EscapeDataString(p.Value.ToString())));
		}

		public static bool hasKey(string key) { return store.ContainsKey(key); }

		public static int getInt(string key) { return store.TryGetValue(key, out object v) && v is int i ? i : 0; }

		public static bool getBool(string key) { return store.TryGetValue(key, out object v) && v is bool b && b; }

		public static string getString(string key) { return store.TryGetValue(key, out object v) && v is string s ? s : ""; }

		public static void setInt(string key, int value) { set(key, value); }

		public static void setBool(string key, bool value) { set(key, value); }

		public static void setString(string key, string value) { set(key, value ?? ""); }

		public static void removeObjectForKey(string key)
		{
			if (store.Remove(key)) write();
		}

		public static void removeAll()
		{
			store.Clear();
			write();
		}
	}
}
