// Easy Save 2 stand-in: the ES2Type base and the entries ES2Init registers.
using System;
using System.IO;

public class ES2Type
{
    public Type type;

    public ES2Type(Type type) { this.type = type; }

    public virtual void Write(object data, ES2Writer writer) { throw NoFormat(); }
    public virtual object Read(ES2Reader reader) { throw NoFormat(); }
    public virtual void Read(ES2Reader reader, object c) { throw NoFormat(); }

    Exception NoFormat() { return new NotSupportedException("ES2 stand-in: " + GetType().Name + " has no save format"); }
}

// A value written and read straight through BinaryWriter/BinaryReader.
public class ES2Value<T> : ES2Type
{
    readonly Action<BinaryWriter, T> write;
    readonly Func<BinaryReader, T> read;

    public ES2Value(Action<BinaryWriter, T> write, Func<BinaryReader, T> read) : base(typeof(T))
    {
        this.write = write;
        this.read = read;
    }

    public override void Write(object data, ES2Writer writer) { write(writer.writer, (T)data); }
    public override object Read(ES2Reader reader) { return read(reader.reader); }
}

public class ES2_bool : ES2Value<bool> { public ES2_bool() : base((w, v) => w.Write(v), r => r.ReadBoolean()) {} }
public class ES2_byte : ES2Value<byte> { public ES2_byte() : base((w, v) => w.Write(v), r => r.ReadByte()) {} }
public class ES2_sbyte : ES2Value<sbyte> { public ES2_sbyte() : base((w, v) => w.Write(v), r => r.ReadSByte()) {} }
public class ES2_char : ES2Value<char> { public ES2_char() : base((w, v) => w.Write(v), r => r.ReadChar()) {} }
public class ES2_short : ES2Value<short> { public ES2_short() : base((w, v) => w.Write(v), r => r.ReadInt16()) {} }
public class ES2_ushort : ES2Value<ushort> { public ES2_ushort() : base((w, v) => w.Write(v), r => r.ReadUInt16()) {} }
public class ES2_int : ES2Value<int> { public ES2_int() : base((w, v) => w.Write(v), r => r.ReadInt32()) {} }
public class ES2_uint : ES2Value<uint> { public ES2_uint() : base((w, v) => w.Write(v), r => r.ReadUInt32()) {} }
public class ES2_long : ES2Value<long> { public ES2_long() : base((w, v) => w.Write(v), r => r.ReadInt64()) {} }
public class ES2_ulong : ES2Value<ulong> { public ES2_ulong() : base((w, v) => w.Write(v), r => r.ReadUInt64()) {} }
public class ES2_float : ES2Value<float> { public ES2_float() : base((w, v) => w.Write(v), r => r.ReadSingle()) {} }
public class ES2_double : ES2Value<double> { public ES2_double() : base((w, v) => w.Write(v), r => r.ReadDouble()) {} }
public class ES2_decimal : ES2Value<decimal> { public ES2_decimal() : base((w, v) => w.Write(v), r => r.ReadDecimal()) {} }
public class ES2_string : ES2Value<string> { public ES2_string() : base((w, v) => w.Write(v ?? ""), r => r.ReadString()) {} }
public class ES2_DateTime : ES2Value<DateTime> { public ES2_DateTime() : base((w, v) => w.Write(v.ToBinary()), r => DateTime.FromBinary(r.ReadInt64())) {} }

// Every enum, stored as a long; ES2Reader.Read<T> turns it back into T.
public class ES2_Enum : ES2Type
{
    public ES2_Enum() : base(typeof(Enum)) {}

    public override void Write(object data, ES2Writer writer) { writer.writer.Write(Convert.ToInt64(data)); }
    public override object Read(ES2Reader reader) { return reader.reader.ReadInt64(); }
}

// Registered by ES2Init, never saved by the game: no format.
public class ES2NoFormat : ES2Type { public ES2NoFormat() : base(null) {} }
/// <summary>
/// Each type from here down throws NotSupportedException from Write and Read, unlike Easy Save 2,
/// which saves and loads Unity types such as Color, Vector3, Quaternion and Transform.
/// </summary>
public class ES2_object : ES2NoFormat {}
public class ES2_BoneWeight : ES2NoFormat {}
public class ES2_Bounds : ES2NoFormat {}
public class ES2_Color : ES2NoFormat {}
public class ES2_Color32 : ES2NoFormat {}
public class ES2_ES2AutoSaveManager : ES2NoFormat {}
public class ES2_Gradient : ES2NoFormat {}
public class ES2_GradientAlphaKey : ES2NoFormat {}
public class ES2_GradientColorKey : ES2NoFormat {}
public class ES2_Material : ES2NoFormat {}
public class ES2_Matrix4x4 : ES2NoFormat {}
public class ES2_Mesh : ES2NoFormat {}
public class ES2_Quaternion : ES2NoFormat {}
public class ES2_Rect : ES2NoFormat {}
public class ES2_Sprite : ES2NoFormat {}
public class ES2_Texture : ES2NoFormat {}
public class ES2_Texture2D : ES2NoFormat {}
public class ES2_Vector2 : ES2NoFormat {}
public class ES2_Vector3 : ES2NoFormat {}
public class ES2_Vector4 : ES2NoFormat {}
public class ES2_BoxCollider : ES2NoFormat {}
public class ES2_CapsuleCollider : ES2NoFormat {}
public class ES2_MeshCollider : ES2NoFormat {}
public class ES2_PolygonCollider2D : ES2NoFormat {}
public class ES2_SkinnedMeshRenderer : ES2NoFormat {}
public class ES2_SphereCollider : ES2NoFormat {}
public class ES2_Transform : ES2NoFormat {}
public class ES2_AudioClip : ES2NoFormat {}

public class ES2AutoSaveManager {}
