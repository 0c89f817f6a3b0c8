// Small working replacement of Easy Save 2's built-in types: the ES2_ classes that the project's ES2Init
// registers in ES2TypeManager.types. Each writes and reads, compactly, the data its Unity stand-in type
// holds; values inside (a material's texture, a mesh's vertices) go through ES2Writer / ES2Reader and so
// through the table too. Reading a component type (Transform, colliders, SkinnedMeshRenderer) gives that
// component on a new GameObject holding the values read.
using System;
using UnityEngine;

// ---- primitives ----
public sealed class ES2_bool : ES2Type { public ES2_bool() : base(typeof(bool)) { key = 17; } public override void Write(object d, ES2Writer w) { w.writer.Write((bool)d); } public override object Read(ES2Reader r) { return r.reader.ReadBoolean(); } }
public sealed class ES2_byte : ES2Type { public ES2_byte() : base(typeof(byte)) { key = 18; } public override void Write(object d, ES2Writer w) { w.writer.Write((byte)d); } public override object Read(ES2Reader r) { return r.reader.ReadByte(); } }
public sealed class ES2_sbyte : ES2Type { public ES2_sbyte() : base(typeof(sbyte)) { key = 35; } public override void Write(object d, ES2Writer w) { w.writer.Write((sbyte)d); } public override object Read(ES2Reader r) { return r.reader.ReadSByte(); } }
public sealed class ES2_char : ES2Type { public ES2_char() : base(typeof(char)) { key = 19; } public override void Write(object d, ES2Writer w) { w.writer.Write((ushort)(char)d); } public override object Read(ES2Reader r) { return (char)r.reader.ReadUInt16(); } }
public sealed class ES2_decimal : ES2Type { public ES2_decimal() : base(typeof(decimal)) { key = 20; } public override void Write(object d, ES2Writer w) { w.writer.Write((decimal)d); } public override object Read(ES2Reader r) { return r.reader.ReadDecimal(); } }
public sealed class ES2_double : ES2Type { public ES2_double() : base(typeof(double)) { key = 21; } public override void Write(object d, ES2Writer w) { w.writer.Write((double)d); } public override object Read(ES2Reader r) { return r.reader.ReadDouble(); } }
public sealed class ES2_float : ES2Type { public ES2_float() : base(typeof(float)) { key = 22; } public override void Write(object d, ES2Writer w) { w.writer.Write((float)d); } public override object Read(ES2Reader r) { return r.reader.ReadSingle(); } }
public sealed class ES2_int : ES2Type { public ES2_int() : base(typeof(int)) { key = 23; } public override void Write(object d, ES2Writer w) { w.writer.Write((int)d); } public override object Read(ES2Reader r) { return r.reader.ReadInt32(); } }
public sealed class ES2_long : ES2Type { public ES2_long() : base(typeof(long)) { key = 24; } public override void Write(object d, ES2Writer w) { w.writer.Write((long)d); } public override object Read(ES2Reader r) { return r.reader.ReadInt64(); } }
public sealed class ES2_short : ES2Type { public ES2_short() : base(typeof(short)) { key = 25; } public override void Write(object d, ES2Writer w) { w.writer.Write((short)d); } public override object Read(ES2Reader r) { return r.reader.ReadInt16(); } }
public sealed class ES2_string : ES2Type { public ES2_string() : base(typeof(string)) { key = 26; } public override void Write(object d, ES2Writer w) { w.writer.Write((string)d); } public override object Read(ES2Reader r) { return r.reader.ReadString(); } }
public sealed class ES2_uint : ES2Type { public ES2_uint() : base(typeof(uint)) { key = 27; } public override void Write(object d, ES2Writer w) { w.writer.Write((uint)d); } public override object Read(ES2Reader r) { return r.reader.ReadUInt32(); } }
public sealed class ES2_ulong : ES2Type { public ES2_ulong() : base(typeof(ulong)) { key = 28; } public override void Write(object d, ES2Writer w) { w.writer.Write((ulong)d); } public override object Read(ES2Reader r) { return r.reader.ReadUInt64(); } }
public sealed class ES2_ushort : ES2Type { public ES2_ushort() : base(typeof(ushort)) { key = 29; } public override void Write(object d, ES2Writer w) { w.writer.Write((ushort)d); } public override object Read(ES2Reader r) { return r.reader.ReadUInt16(); } }
// Any enum: its numeric value; ES2Reader.Read<TEnum> turns it back into the enum.
public sealed class ES2_Enum : ES2Type { public ES2_Enum() : base(typeof(Enum)) { key = 30; } public override void Write(object d, ES2Writer w) { w.writer.Write(Convert.ToInt64(d)); } public override object Read(ES2Reader r) { return r.reader.ReadInt64(); } }

// ---- maths ----
public sealed class ES2_Vector2 : ES2Type
{
	public ES2_Vector2() : base(typeof(Vector2)) { key = 1; }
	public override void Write(object d, ES2Writer w) { var v = (Vector2)d; w.writer.Write(v.x); w.writer.Write(v.y); }
	public override object Read(ES2Reader r) { return new Vector2(r.reader.ReadSingle(), r.reader.ReadSingle()); }
}

public sealed class ES2_Vector3 : ES2Type
{
	public ES2_Vector3() : base(typeof(Vector3)) { key = 2; }
	public override void Write(object d, ES2Writer w) { var v = (Vector3)d; w.writer.Write(v.x); w.writer.Write(v.y); w.writer.Write(v.z); }
	public override object Read(ES2Reader r) { return new Vector3(r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle()); }
}

public sealed class ES2_Vector4 : ES2Type
{
	public ES2_Vector4() : base(typeof(Vector4)) { key = 3; }
	public override void Write(object d, ES2Writer w) { var v = (Vector4)d; w.writer.Write(v.x); w.writer.Write(v.y); w.writer.Write(v.z); w.writer.Write(v.w); }
	public override object Read(ES2Reader r) { return new Vector4(r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle()); }
}

public sealed class ES2_Quaternion : ES2Type
{
	public ES2_Quaternion() : base(typeof(Quaternion)) { key = 5; }
	public override void Write(object d, ES2Writer w) { var q = (Quaternion)d; w.writer.Write(q.x); w.writer.Write(q.y); w.writer.Write(q.z); w.writer.Write(q.w); }
	public override object Read(ES2Reader r) { return new Quaternion(r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle()); }
}

public sealed class ES2_Color : ES2Type
{
	public ES2_Color() : base(typeof(Color)) { key = 7; }
	public override void Write(object d, ES2Writer w) { var c = (Color)d; w.writer.Write(c.r); w.writer.Write(c.g); w.writer.Write(c.b); w.writer.Write(c.a); }
	public override object Read(ES2Reader r) { return new Color(r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle()); }
}

public sealed class ES2_Color32 : ES2Type
{
	public ES2_Color32() : base(typeof(Color32)) { key = 8; }
	public override void Write(object d, ES2Writer w) { var c = (Color32)d; w.writer.Write(c.r); w.writer.Write(c.g); w.writer.Write(c.b); w.writer.Write(c.a); }
	public override object Read(ES2Reader r) { return new Color32(r.reader.ReadByte(), r.reader.ReadByte(), r.reader.ReadByte(), r.reader.ReadByte()); }
}

public sealed class ES2_Rect : ES2Type
{
	public ES2_Rect() : base(typeof(Rect)) { key = 10; }
	public override void Write(object d, ES2Writer w) { var v = (Rect)d; w.writer.Write(v.x); w.writer.Write(v.y); w.writer.Write(v.width); w.writer.Write(v.height); }
	public override object Read(ES2Reader r) { return new Rect(r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle(), r.reader.ReadSingle()); }
}

public sealed class ES2_Bounds : ES2Type
{
	public ES2_Bounds() : base(typeof(Bounds)) { key = 11; }
	public override void Write(object d, ES2Writer w) { var b = (Bounds)d; w.Write(b.center); w.Write(b.size); }
	public override object Read(ES2Reader r) { return new Bounds(r.Read<Vector3>(), r.Read<Vector3>()); }
}

public sealed class ES2_Matrix4x4 : ES2Type
{
	public ES2_Matrix4x4() : base(typeof(Matrix4x4)) { key = 32; }
	public override void Write(object d, ES2Writer w) { var m = (Matrix4x4)d; for (int i = 0; i < 16; i++) w.writer.Write(m[i]); }
	public override object Read(ES2Reader r) { var m = new Matrix4x4(); for (int i = 0; i < 16; i++) m[i] = r.reader.ReadSingle(); return m; }
}

public sealed class ES2_BoneWeight : ES2Type
{
	public ES2_BoneWeight() : base(typeof(BoneWeight)) { key = 33; }
	public override void Write(object d, ES2Writer w)
	{
		var b = (BoneWeight)d;
		w.writer.Write(b.boneIndex0); w.writer.Write(b.boneIndex1); w.writer.Write(b.boneIndex2); w.writer.Write(b.boneIndex3);
		w.writer.Write(b.weight0); w.writer.Write(b.weight1); w.writer.Write(b.weight2); w.writer.Write(b.weight3);
	}
	public override object Read(ES2Reader r)
	{
		var b = new BoneWeight();
		b.boneIndex0 = r.reader.ReadInt32(); b.boneIndex1 = r.reader.ReadInt32(); b.boneIndex2 = r.reader.ReadInt32(); b.boneIndex3 = r.reader.ReadInt32();
		b.weight0 = r.reader.ReadSingle(); b.weight1 = r.reader.ReadSingle(); b.weight2 = r.reader.ReadSingle(); b.weight3 = r.reader.ReadSingle();
		return b;
	}
}

// ---- assets ----
// Texture2D: name, size, format, filter and wrap modes, its pixels, and the image bytes LoadImage kept.
public sealed class ES2_Texture2D : ES2Type
{
	public ES2_Texture2D() : base(typeof(Texture2D)) { key = 4; }
	public override void Write(object d, ES2Writer w)
	{
		var t = (Texture2D)d;
		w.Write(t.name ?? "");
		w.writer.Write(t.width); w.writer.Write(t.height);
		w.writer.Write((int)t.format); w.writer.Write((int)t.filterMode); w.writer.Write((int)t.wrapMode);
		w.Write(t.pixels);
		w.writer.Write(t.encoded != null);
		if (t.encoded != null) { w.writer.Write(t.encoded.Length); w.writer.Write(t.encoded); }
	}
	public override object Read(ES2Reader r)
	{
		string name = r.Read<string>();
		int width = r.reader.ReadInt32(), height = r.reader.ReadInt32();
		var t = new Texture2D(width, height, (TextureFormat)r.reader.ReadInt32(), false);
		t.name = name;
		t.filterMode = (FilterMode)r.reader.ReadInt32();
		t.wrapMode = (TextureWrapMode)r.reader.ReadInt32();
		t.pixels = r.ReadArray<Color>();
		if (r.reader.ReadBoolean()) t.encoded = r.reader.ReadBytes(r.reader.ReadInt32());
		return t;
	}
}

public sealed class ES2_Mesh : ES2Type
{
	public ES2_Mesh() : base(typeof(Mesh)) { key = 6; }
	public override void Write(object d, ES2Writer w)
	{
		var m = (Mesh)d;
		w.Write(m.name ?? "");
		w.Write(m.vertices); w.Write(m.triangles); w.Write(m.uv); w.Write(m.normals);
		w.Write(m.tangents); w.Write(m.colors); w.Write(m.boneWeights); w.Write(m.bindposes);
	}
	public override object Read(ES2Reader r)
	{
		var m = new Mesh();
		m.name = r.Read<string>();
		m.vertices = r.ReadArray<Vector3>(); m.triangles = r.ReadArray<int>(); m.uv = r.ReadArray<Vector2>(); m.normals = r.ReadArray<Vector3>();
		m.tangents = r.ReadArray<Vector4>(); m.colors = r.ReadArray<Color>(); m.boneWeights = r.ReadArray<BoneWeight>(); m.bindposes = r.ReadArray<Matrix4x4>();
		return m;
	}
}

// Material: name, shader name, colour, main texture (a Texture2D) and its offset and scale.
public sealed class ES2_Material : ES2Type
{
	public ES2_Material() : base(typeof(Material)) { key = 9; }
	public override void Write(object d, ES2Writer w)
	{
		var m = (Material)d;
		w.Write(m.name ?? "");
		w.Write(m.shader == null ? null : m.shader.name);
		w.Write(m.color);
		w.Write(m.mainTexture as Texture2D);
		w.Write(m.mainTextureOffset); w.Write(m.mainTextureScale);
	}
	public override object Read(ES2Reader r)
	{
		var m = new Material();
		m.name = r.Read<string>();
		string shader = r.Read<string>();
		if (shader != null) m.shader = Shader.Find(shader);
		m.color = r.Read<Color>();
		m.mainTexture = r.Read<Texture2D>();
		m.mainTextureOffset = r.Read<Vector2>(); m.mainTextureScale = r.Read<Vector2>();
		return m;
	}
}

// ---- components ----
public sealed class ES2_Transform : ES2Type
{
	public ES2_Transform() : base(typeof(Transform)) { key = 12; }
	public override void Write(object d, ES2Writer w) { var t = (Transform)d; w.Write(t.localPosition); w.Write(t.localRotation); w.Write(t.localScale); }
	public override object Read(ES2Reader r)
	{
		var t = new GameObject("Transform").transform;
		t.localPosition = r.Read<Vector3>(); t.localRotation = r.Read<Quaternion>(); t.localScale = r.Read<Vector3>();
		return t;
	}
}

public sealed class ES2_BoxCollider : ES2Type
{
	public ES2_BoxCollider() : base(typeof(BoxCollider)) { key = 13; }
	public override void Write(object d, ES2Writer w) { var c = (BoxCollider)d; w.writer.Write(c.enabled); w.writer.Write(c.isTrigger); w.Write(c.center); w.Write(c.size); }
	public override object Read(ES2Reader r)
	{
		var c = new GameObject("BoxCollider").AddComponent<BoxCollider>();
		c.enabled = r.reader.ReadBoolean(); c.isTrigger = r.reader.ReadBoolean(); c.center = r.Read<Vector3>(); c.size = r.Read<Vector3>();
		return c;
	}
}

public sealed class ES2_SphereCollider : ES2Type
{
	public ES2_SphereCollider() : base(typeof(SphereCollider)) { key = 15; }
	public override void Write(object d, ES2Writer w) { var c = (SphereCollider)d; w.writer.Write(c.enabled); w.writer.Write(c.isTrigger); w.Write(c.center); w.writer.Write(c.radius); }
	public override object Read(ES2Reader r)
	{
		var c = new GameObject("SphereCollider").AddComponent<SphereCollider>();
		c.enabled = r.reader.ReadBoolean(); c.isTrigger = r.reader.ReadBoolean(); c.center = r.Read<Vector3>(); c.radius = r.reader.ReadSingle();
		return c;
	}
}

public sealed class ES2_CapsuleCollider : ES2Type
{
	public ES2_CapsuleCollider() : base(typeof(CapsuleCollider)) { key = 14; }
	public override void Write(object d, ES2Writer w)
	{
		var c = (CapsuleCollider)d;
		w.writer.Write(c.enabled); w.writer.Write(c.isTrigger); w.Write(c.center);
		w.writer.Write(c.radius); w.writer.Write(c.height); w.writer.Write(c.direction);
	}
	public override object Read(ES2Reader r)
	{
		var c = new GameObject("CapsuleCollider").AddComponent<CapsuleCollider>();
		c.enabled = r.reader.ReadBoolean(); c.isTrigger = r.reader.ReadBoolean(); c.center = r.Read<Vector3>();
		c.radius = r.reader.ReadSingle(); c.height = r.reader.ReadSingle(); c.direction = r.reader.ReadInt32();
		return c;
	}
}

public sealed class ES2_MeshCollider : ES2Type
{
	public ES2_MeshCollider() : base(typeof(MeshCollider)) { key = 16; }
	public override void Write(object d, ES2Writer w) { var c = (MeshCollider)d; w.writer.Write(c.enabled); w.writer.Write(c.isTrigger); w.writer.Write(c.convex); w.Write(c.sharedMesh); }
	public override object Read(ES2Reader r)
	{
		var c = new GameObject("MeshCollider").AddComponent<MeshCollider>();
		c.enabled = r.reader.ReadBoolean(); c.isTrigger = r.reader.ReadBoolean(); c.convex = r.reader.ReadBoolean(); c.sharedMesh = r.Read<Mesh>();
		return c;
	}
}

// The mesh and materials; the bones are references to scene transforms and are not saved.
public sealed class ES2_SkinnedMeshRenderer : ES2Type
{
	public ES2_SkinnedMeshRenderer() : base(typeof(SkinnedMeshRenderer)) { key = 34; }
	public override void Write(object d, ES2Writer w) { var s = (SkinnedMeshRenderer)d; w.writer.Write(s.enabled); w.Write(s.sharedMesh); w.Write(s.sharedMaterials); }
	public override object Read(ES2Reader r)
	{
		var s = new GameObject("SkinnedMeshRenderer").AddComponent<SkinnedMeshRenderer>();
		s.enabled = r.reader.ReadBoolean(); s.sharedMesh = r.Read<Mesh>(); s.sharedMaterials = r.ReadArray<Material>();
		s.sharedMaterial = s.sharedMaterials.Length > 0 ? s.sharedMaterials[0] : null;
		return s;
	}
}
