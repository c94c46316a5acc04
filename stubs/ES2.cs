// Replacement for Easy Save 2 (ES2), a Unity store plug-in that is not served: a working one, kept on disk.
// A path is "file?tag=name": the file keeps each tag's value apart, as JSON; a path without a tag is one value.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES2
{
	public static void Save<T>(T data, string path)
	{
		string file, tag;
		Dictionary<string, string> values = Read(path, out file, out tag);
		values[tag] = JsonSerializer.Serialize(data);
		File.WriteAllText(file, JsonSerializer.Serialize(values));
	}

	public static T Load<T>(string path)
	{
		string file, tag, json;
		return Read(path, out file, out tag).TryGetValue(tag, out json) ? JsonSerializer.Deserialize<T>(json) : default(T);
	}

	public static bool Exists(string path)
	{
		string file, tag;
		return Read(path, out file, out tag).ContainsKey(tag);
	}

	public static void Delete(string path)
	{
		string file, tag;
		Dictionary<string, string> values = Read(path, out file, out tag);
		values.Remove(tag);
		File.WriteAllText(file, JsonSerializer.Serialize(values));
	}

	static Dictionary<string, string> Read(string path, out string file, out string tag)
	{
		int q = path.IndexOf("?tag=");
		file = q < 0 ? path : path.Substring(0, q);
		tag = q < 0 ? "" : path.Substring(q + "?tag=".Length);
		if (!File.Exists(file))
		{
			return new Dictionary<string, string>();
		}

		return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
	}
}
