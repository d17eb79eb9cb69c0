// Easy Save 2 stand-in: each file under Application.persistentDataPath holds tagged values, written through ES2Types.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2
{
    public static bool initialised;

    // File format: int count, then for each tag: string tag, int length, that many bytes.
    static string PathOf(string id, out string tag)
    {
        int q = id.IndexOf("?tag=", StringComparison.Ordinal);
        tag = q < 0 ? null : id.Substring(q + 5);
        return Path.Combine(Application.persistentDataPath, q < 0 ? id : id.Substring(0, q));
    }

    static Dictionary<string, byte[]> ReadFile(string path)
    {
        var tags = new Dictionary<string, byte[]>();
        if (!File.Exists(path)) return tags;
        using (var r = new BinaryReader(File.OpenRead(path)))
        {
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                string tag = r.ReadString();
                tags[tag] = r.ReadBytes(r.ReadInt32());
            }
        }
        return tags;
    }

    static void Put(string id, Action<ES2Writer> write)
    {
        string path = PathOf(id, out string tag);
        var tags = ReadFile(path);
        var ms = new MemoryStream();
        write(new ES2Writer(new BinaryWriter(ms)));
        tags[tag ?? ""] = ms.ToArray();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(tags.Count);
            foreach (var kv in tags)
            {
                w.Write(kv.Key);
                w.Write(kv.Value.Length);
                w.Write(kv.Value);
            }
        }
    }

    static ES2Reader Get(string id)
    {
        if (!ReadFile(PathOf(id, out string tag)).TryGetValue(tag ?? "", out byte[] data))
            throw new FileNotFoundException("ES2: nothing saved at '" + id + "'");
        return new ES2Reader(new BinaryReader(new MemoryStream(data)));
    }

    public static void Save<T>(T data, string id) { Put(id, w => w.Write<T>(data)); }
    public static void Save<T>(T[] data, string id) { Put(id, w => w.Write<T>(data)); }
    public static void Save<T>(List<T> data, string id) { Put(id, w => w.Write<T>(data)); }
    public static void Save<TKey, TValue>(Dictionary<TKey, TValue> data, string id) { Put(id, w => w.Write<TKey, TValue>(data)); }

    public static T Load<T>(string id) { return Get(id).Read<T>(); }
    public static T[] LoadArray<T>(string id) { return Get(id).ReadArray<T>(); }
    public static List<T> LoadList<T>(string id) { return Get(id).ReadList<T>(); }
    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string id) { return Get(id).ReadDictionary<TKey, TValue>(); }

    public static bool Exists(string id)
    {
        string path = PathOf(id, out string tag);
        return tag == null ? File.Exists(path) : ReadFile(path).ContainsKey(tag);
    }

    /// <summary>
    /// Any "?tag=" part of the name is dropped, so the whole file is deleted; Easy Save 2 deletes
    /// only the named tag and leaves the rest of the file.
    /// </summary>
    public static void Delete(string name)
    {
        string path = PathOf(name, out _);
        if (File.Exists(path)) File.Delete(path);
    }
}

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();

    public static ES2Type GetES2Type(Type t)
    {
        if (types != null && types.TryGetValue(t.IsEnum ? typeof(Enum) : t, out ES2Type es2Type)) return es2Type;
        throw new InvalidOperationException("ES2: no ES2Type registered for " + t.FullName + " (ES2Init.Init fills the table)");
    }
}

public class ES2Writer
{
    public BinaryWriter writer;

    public ES2Writer(BinaryWriter writer) { this.writer = writer; }

    public void Write<T>(T data) { ES2TypeManager.GetES2Type(typeof(T)).Write(data, this); }

    public void Write<T>(T[] data)
    {
        writer.Write(data == null ? 0 : data.Length);
        if (data != null) foreach (T item in data) Write<T>(item);
    }

    public void Write<T>(List<T> data)
    {
        writer.Write(data == null ? 0 : data.Count);
        if (data != null) foreach (T item in data) Write<T>(item);
    }

    public void Write<TKey, TValue>(Dictionary<TKey, TValue> data)
    {
        writer.Write(data == null ? 0 : data.Count);
        if (data == null) return;
        foreach (var kv in data)
        {
            Write<TKey>(kv.Key);
            Write<TValue>(kv.Value);
        }
    }
}

public class ES2Reader
{
    public BinaryReader reader;

    public ES2Reader(BinaryReader reader) { this.reader = reader; }

    public T Read<T>()
    {
        object value = ES2TypeManager.GetES2Type(typeof(T)).Read(this);
        return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)value;
    }

    public T[] ReadArray<T>()
    {
        var data = new T[reader.ReadInt32()];
        for (int i = 0; i < data.Length; i++) data[i] = Read<T>();
        return data;
    }

    public List<T> ReadList<T>() { return new List<T>(ReadArray<T>()); }

    public Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>()
    {
        var data = new Dictionary<TKey, TValue>();
        for (int n = reader.ReadInt32(); n > 0; n--)
        {
            TKey key = Read<TKey>();
            data[key] = Read<TValue>();
        }
        return data;
    }
}
