// Working replacement for the ES2 save library, written for this project: Save, Load, Exists and Delete on
// "file?tag=name" paths (a path without "?tag=" is the whole file). Each ES2 file is one text file under
// Application.persistentDataPath, one "tag=value" line per tag, both escaped, values as invariant-culture text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2 {

	public static void Save<T>(T data, string path){
		string file, tag;
		split(path, out file, out tag);
		Dictionary<string, string> values = tag == null ? new Dictionary<string, string>() : read(file);
		values[tag ?? string.Empty] = Convert.ToString(data, CultureInfo.InvariantCulture);
		write(file, values);
	}

	public static T Load<T>(string path){
		string file, tag, text;
		split(path, out file, out tag);
		if (!read(file).TryGetValue(tag ?? string.Empty, out text)) {
			throw new KeyNotFoundException("ES2: nothing saved at " + path);
		}
		return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
	}

	public static bool Exists(string path){
		string file, tag;
		split(path, out file, out tag);
		return tag == null ? File.Exists(file) : read(file).ContainsKey(tag);
	}

	public static void Delete(string path){
		string file, tag;
		split(path, out file, out tag);
		if (tag == null) {
			File.Delete(file);
		} else {
			Dictionary<string, string> values = read(file);
			values.Remove(tag);
			write(file, values);
		}
	}

	// file: full path on disk; tag: null for a whole-file path.
	static void split(string path, out string file, out string tag){
		int i = path.IndexOf("?tag=", StringComparison.Ordinal);
		file = Path.GetFullPath(Path.Combine(Application.persistentDataPath, i < 0 ? path : path.Substring(0, i)));
		tag = i < 0 ? null : path.Substring(i + 5);
	}

	static Dictionary<string, string> read(string file){
		Dictionary<string, string> values = new Dictionary<string, string>();
		if (File.Exists(file)) {
			foreach (string line in File.ReadAllLines(file)) {
				int i = line.IndexOf('=');
				values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
			}
		}
		return values;
	}

	static void write(string file, Dictionary<string, string> values){
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> v in values) {
			lines.Add(Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value));
		}
		File.WriteAllLines(file, lines);
	}
}
