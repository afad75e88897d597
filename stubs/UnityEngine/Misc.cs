// Plain stand-in of Unity's assets, particles, textures and Android calls for this project (no renderer/physics).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine;

public static class Resources
{
	public static T Load<T>(string path) where T : Object
	{
		string n = Path.GetFileName(path), d = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
		if (typeof(T) == typeof(GameObject)) return Host.prefabs.GetValueOrDefault(path) as T;
		// Any type other than GameObject and TextAsset comes back as a new empty instance named
		// after the path, even when no such asset exists, whereas Unity returns null for a missing
		// asset.
		if (typeof(T) != typeof(TextAsset)) { var o = (T)Activator.CreateInstance(typeof(T), true); o.name = n; return o; }
		var f = Directory.Exists(d) ? Directory.GetFiles(d, n + ".*").Order().FirstOrDefault() : null;
		return f == null ? null : new TextAsset { name = n, text = File.ReadAllText(f) } as T;
	}
}

public class TextAsset : Object { public string text; }
public class Sprite : Object { }
public class Material : Object { }
public class Gradient { }
public class MeshRenderer : Component { public Material material; }
public class Canvas : Behaviour { }

public class CanvasRenderer
{
	internal UI.Graphic g;
	public void SetAlpha(float alpha) => g.alpha = alpha;
	public float GetAlpha() => g.alpha;
}

public class ParticleSystem : Component
{
	internal float rate = 10;
	public bool isPlaying { get; private set; }
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
	public EmissionModule emission => new() { s = this };

	public struct EmissionModule
	{
		internal ParticleSystem s;
		public MinMaxCurve rateOverTime { get => s.rate; set => s.rate = value.constant; }
	}

	public struct MinMaxCurve
	{
		public float constant;
		public MinMaxCurve(float constant) { this.constant = constant; }
		public static implicit operator MinMaxCurve(float constant) => new(constant);
	}
}

public enum TextureFormat { RGB24 = 3, RGBA32 }

public class Texture2D : Object
{
	public int width, height;
	public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true) { this.width = width; this.height = height; }
	/// <summary>
	/// ReadPixels and Apply do nothing here, and EncodeToPNG zero-fills every row, so the PNG is
	/// always a black image of the set size; Unity copies real pixels into the texture and encodes
	/// those.
	/// </summary>
	public void ReadPixels(Rect source, int destX, int destY) { }
	public void Apply() { }

	public byte[] EncodeToPNG()
	{
		var o = new MemoryStream();
		o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		var h = new byte[13];
		BinaryPrimitives.WriteInt32BigEndian(h, width);
		BinaryPrimitives.WriteInt32BigEndian(h.AsSpan(4), height);
		h[8] = 8;
		h[9] = 2;
		var z = new MemoryStream();
		using (var s = new ZLibStream(z, CompressionLevel.Fastest))
			for (int y = 0; y < height; y++) s.Write(new byte[1 + width * 3]);
		foreach (var (t, d) in new[] { ("IHDR", h), ("IDAT", z.ToArray()), ("IEND", new byte[0]) })
		{
			var b = new byte[d.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(b, d.Length);
			Encoding.ASCII.GetBytes(t).CopyTo(b, 4);
			d.CopyTo(b, 8);
			uint c = ~0u;
			for (int i = 4; i < b.Length - 4; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320u & (0u - (c & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~c);
			o.Write(b);
		}
		return o.ToArray();
	}
}

public class AndroidJavaObject : IDisposable
{
	public AndroidJavaObject(string className, params object[] args) { }
	public T GetStatic<T>(string fieldName) => default;
	public T CallStatic<T>(string methodName, params object[] args) => default;
	public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass(string className) : base(className) { }
}
