// Small working replacement of Easy Save 2: ES2.Save / Load / LoadList / Exists, ES2Writer, ES2Reader,
// ES2Type and ES2TypeManager, written from the scripts that call them (GameManager, ES2Init, ES2_Sprite).
// Every tag lives in one binary save file under Application.persistentDataPath ("save.es2"), read again on
// each call, so a restart (or a new persistentDataPath) reads what is on disk. Each value goes through
// ES2TypeManager.types (filled by the project's ES2Init) and its ES2Type's Write / Read.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2
{
	// File layout: int count, then per tag: string tag, int length, bytes.
	// A tag's bytes: byte kind (0 one value, 1 list), byte type key, then the data.
	const int Single = 0, ListKind = 1;

	// host-side: where the save file is.
	public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "save.es2"); } }

	public static void Save<T>(T value, string tag)
	{
		Store(tag, Single, typeof(T), w => w.Write<T>(value));
	}

	public static void Save<T>(List<T> value, string tag)
	{
		Store(tag, ListKind, typeof(T), w => w.Write<T>(value));
	}

	public static T Load<T>(string tag)
	{
		return Fetch(tag, Single, typeof(T), r => r.Read<T>());
	}

	public static List<T> LoadList<T>(string tag)
	{
		return Fetch(tag, ListKind, typeof(T), r => r.ReadList<T>());
	}

	public static bool Exists(string tag)
	{
		return ReadFile().ContainsKey(tag);
	}

	static void Store(string tag, int kind, Type type, Action<ES2Writer> write)
	{
		var es2Type = ES2TypeManager.GetES2Type(type);
		var stream = new MemoryStream();
		using (var writer = new ES2Writer(stream))
		{
			writer.writer.Write((byte)kind);
			writer.writer.Write(es2Type.key);
			write(writer);
		}
		var entries = ReadFile();
		entries[tag] = stream.ToArray();
		WriteFile(entries);
	}

	static T Fetch<T>(string tag, int kind, Type type, Func<ES2Reader, T> read)
	{
		byte[] data;
		if (!ReadFile().TryGetValue(tag, out data))
			throw new InvalidOperationException("Easy Save: no data saved under tag \"" + tag + "\" in " + FilePath);
		var es2Type = ES2TypeManager.GetES2Type(type);
		using (var reader = new ES2Reader(new MemoryStream(data)))
		{
			int storedKind = reader.reader.ReadByte();
			byte storedKey = reader.reader.ReadByte();
			if (storedKind != kind || storedKey != es2Type.key)
				throw new InvalidOperationException("Easy Save: tag \"" + tag + "\" holds another type than " + type.Name + (kind == Single ? "" : " collection"));
			return read(reader);
		}
	}

	static Dictionary<string, byte[]> ReadFile()
	{
		var entries = new Dictionary<string, byte[]>();
		string path = FilePath;
		if (!File.Exists(path)) return entries;
		using (var reader = new BinaryReader(File.OpenRead(path)))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string tag = reader.ReadString();
				int length = reader.ReadInt32();
				entries[tag] = reader.ReadBytes(length);
			}
		}
		return entries;
	}

	static void WriteFile(Dictionary<string, byte[]> entries)
	{
		string path = FilePath;
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		string temp = path + ".tmp";
		using (var writer = new BinaryWriter(File.Create(temp)))
		{
			writer.Write(entries.Count);
			foreach (var entry in entries)
			{
				writer.Write(entry.Key);
				writer.Write(entry.Value.Length);
				writer.Write(entry.Value);
			}
		}
		File.Move(temp, path, true);
	}
}

public static class ES2TypeManager
{
	public static Dictionary<Type, ES2Type> types;

	// Enums share the one entry under System.Enum, as ES2Init registers them.
	public static ES2Type GetES2Type(Type type)
	{
		if (types == null)
			throw new InvalidOperationException("Easy Save: the type table is empty; ES2Init.Init() has not run");
		ES2Type es2Type;
		if (types.TryGetValue(type.IsEnum ? typeof(Enum) : type, out es2Type)) return es2Type;
		throw new NotSupportedException("Easy Save: the type " + type.Name + " is not registered in ES2TypeManager.types");
	}
}

public abstract class ES2Type
{
	public Type type;
	public byte key;

	public ES2Type(Type type)
	{
		this.type = type;
	}

	public abstract void Write(object data, ES2Writer writer);
	public abstract object Read(ES2Reader reader);
}

public class ES2Writer : IDisposable
{
	public BinaryWriter writer;

	public ES2Writer(Stream stream)
	{
		writer = new BinaryWriter(stream);
	}

	// A reference (a texture, a mesh, a string) goes with a flag saying whether it is there; a destroyed
	// Unity Object counts as missing, as it compares equal to null.
	public void Write<T>(T data)
	{
		ES2Type es2Type = ES2TypeManager.GetES2Type(typeof(T));
		if (!typeof(T).IsValueType)
		{
			bool present = data != null && !(data is UnityEngine.Object && (data as UnityEngine.Object) == null);
			writer.Write(present);
			if (!present) return;
		}
		es2Type.Write(data, this);
	}

	// A list or array goes as its count (-1 for null), then each item through Write<T>.
	public void Write<T>(List<T> data)
	{
		writer.Write(data == null ? -1 : data.Count);
		if (data == null) return;
		foreach (T item in data) Write<T>(item);
	}

	public void Write<T>(T[] data)
	{
		writer.Write(data == null ? -1 : data.Length);
		if (data == null) return;
		foreach (T item in data) Write<T>(item);
	}

	public void Dispose()
	{
		writer.Flush();
	}
}

public class ES2Reader : IDisposable
{
	public BinaryReader reader;

	public ES2Reader(Stream stream)
	{
		reader = new BinaryReader(stream);
	}

	public T Read<T>()
	{
		ES2Type es2Type = ES2TypeManager.GetES2Type(typeof(T));
		if (!typeof(T).IsValueType && !reader.ReadBoolean()) return default(T);
		object value = es2Type.Read(this);
		if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), value);
		return (T)value;
	}

	public List<T> ReadList<T>()
	{
		int count = reader.ReadInt32();
		if (count < 0) return null;
		var list = new List<T>(count);
		for (int i = 0; i < count; i++) list.Add(Read<T>());
		return list;
	}

	public T[] ReadArray<T>()
	{
		int count = reader.ReadInt32();
		if (count < 0) return null;
		var array = new T[count];
		for (int i = 0; i < count; i++) array[i] = Read<T>();
		return array;
	}

	public void Dispose()
	{
		reader.Dispose();
	}
}
