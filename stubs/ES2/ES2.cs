// Stand-in for Easy Save 2: one JSON file per path under Application.persistentDataPath, holding an object of tag -> value; "file?tag=name" names a tag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

public static class ES2
{
	// Public fields only; [NonSerialized] fields and engine objects are left at their defaults.
	internal static readonly JsonSerializerOptions json = new JsonSerializerOptions
	{
		IncludeFields = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { ti => {
			if (ti.Kind != JsonTypeInfoKind.Object) return;
			for (int i = ti.Properties.Count - 1; i >= 0; i--)
			{
				FieldInfo f = ti.Properties[i].AttributeProvider as FieldInfo;
				if (f == null || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) ti.Properties.RemoveAt(i);
			}
		} } }
	};

	internal static string PathOf(string path, out string tag)
	{
		int q = path.IndexOf("?tag=", StringComparison.Ordinal);
		tag = q < 0 ? null : path.Substring(q + 5);
		return Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
	}

	internal static JsonObject Read(string file)
	{
		return File.Exists(file) ? (JsonObject)JsonNode.Parse(File.ReadAllText(file)) : new JsonObject();
	}

	internal static void Write(string file, JsonObject tags)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// Tags are written as JSON text here, while Easy Save 2 writes its own binary format, so
		// files from one cannot be read by the other.
		File.WriteAllText(file, tags.ToJsonString());
	}

	// A missing tag throws, as the original does.
	internal static JsonNode Get(JsonObject tags, string tag)
	{
		// A path without "?tag=" also ends here and throws, and Save with such a path fails on the
		// null key; Easy Save 2 saves and loads one untagged value per file.
		if (tag == null || !tags.ContainsKey(tag)) throw new KeyNotFoundException("ES2: no tag " + tag);
		return tags[tag];
	}

	public static bool Exists(string path)
	{
		string tag, file = PathOf(path, out tag);
		return File.Exists(file) && (tag == null || Read(file).ContainsKey(tag));
	}

	public static void Delete(string path)
	{
		string tag, file = PathOf(path, out tag);
		if (tag == null) { File.Delete(file); return; }
		JsonObject tags = Read(file);
		if (tags.Remove(tag)) Write(file, tags);
	}

	public static string[] GetFiles(string path)
	{
		string dir = Path.Combine(Application.persistentDataPath, path);
		if (!Directory.Exists(dir)) return new string[0];
		string[] files = Directory.GetFiles(dir);
		for (int i = 0; i < files.Length; i++) files[i] = Path.GetFileName(files[i]);
		return files;
	}

	public static void Rename(string from, string to)
	{
		string tag;
		File.Move(PathOf(from, out tag), PathOf(to, out tag), true);
	}

	public static T Load<T>(string path)
	{
		string tag, file = PathOf(path, out tag);
		return Get(Read(file), tag).Deserialize<T>(json);
	}

	public static List<T> LoadList<T>(string path) { return Load<List<T>>(path); }

	public static void Save<T>(T value, string path)
	{
		string tag, file = PathOf(path, out tag);
		JsonObject tags = Read(file);
		tags[tag] = JsonSerializer.SerializeToNode(value, json);
		Write(file, tags);
	}

	public static void Save<T>(List<T> value, string path) { Save<List<T>>(value, path); }
}

public class ES2Writer : IDisposable
{
	string file;
	JsonObject buffer = new JsonObject();

	public static ES2Writer Create(string path)
	{
		string tag;
		return new ES2Writer { file = ES2.PathOf(path, out tag) };
	}

	public void Write<T>(T value, string tag) { buffer[tag] = JsonSerializer.SerializeToNode(value, ES2.json); }
	public void Write<T>(T[] value, string tag) { Write<T[]>(value, tag); }
	public void Write<T>(List<T> value, string tag) { Write<List<T>>(value, tag); }

	// Merges the buffered tags into the file's existing ones.
	public void Save()
	{
		JsonObject tags = ES2.Read(file);
		foreach (KeyValuePair<string, JsonNode> kv in buffer) tags[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
		ES2.Write(file, tags);
	}

	public void Dispose() { buffer.Clear(); }
}

public class ES2Reader : IDisposable
{
	JsonObject tags;

	public static ES2Reader Create(string path)
	{
		string tag;
		return new ES2Reader { tags = ES2.Read(ES2.PathOf(path, out tag)) };
	}

	public bool TagExists(string tag) { return tags.ContainsKey(tag); }
	public T Read<T>(string tag) { return ES2.Get(tags, tag).Deserialize<T>(ES2.json); }
	public T[] ReadArray<T>(string tag) { return Read<T[]>(tag); }
	public List<T> ReadList<T>(string tag) { return Read<List<T>>(tag); }
	public void Dispose() { tags = null; }
}
