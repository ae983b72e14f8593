// Stand-in for the Unity engine: Camera, Renderer, TrailRenderer, Material, Texture, Texture2D, Sprite, TextMesh;
// data holders only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Keeps camera, renderer, material and texture data without drawing anything; a material keeps
    /// only its color, main texture, texture offset and named floats.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged MainCamera among the live objects.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.AllObjects)
                {
                    if (go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mMaterials;
        // Like Unity's, the renderer has a material of its own once asked for one.
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        public Material[] materials { get { return mMaterials ?? (mMaterials = new[] { new Material() }); } }
    }

    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public float GetFloat(string name) { float v; return mFloats.TryGetValue(name, out v) ? v : 0f; }
        public void SetFloat(string name, float value) { mFloats[name] = value; }
        /// <summary>
        /// Any name but _Color is dropped, whereas Unity stores a color under each named shader
        /// property.
        /// </summary>
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
        public void SetTextureOffset(string name, Vector2 offset) { if (name == "_MainTex") mainTextureOffset = offset; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3 }

    public class Texture2D : Texture
    {
        Color32[] mPixels;
        readonly TextureFormat mFormat;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            mFormat = format;
            this.width = width; this.height = height;
            mPixels = new Color32[width * height];
        }

        // Nothing is rendered, so the screen it reads is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int px = destX + x, py = destY + y;
                    if (px < width && py < height) mPixels[py * width + px] = new Color32(0, 0, 0, 255);
                }
        }

        /// <summary>
        /// Does nothing, as there is no GPU copy to upload.
        /// </summary>
        public void Apply() { }

        // A PNG of the pixels: RGB for RGB24, RGBA otherwise; rows top first.
        public byte[] EncodeToPNG()
        {
            bool alpha = mFormat != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = mPixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b);
                    if (alpha) raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            WriteInt(ihdr, width); WriteInt(ihdr, height);
            ihdr.Write(new byte[] { 8, (byte)(alpha ? 6 : 2), 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte[] part in new[] { t, data })
                foreach (byte b in part)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            WriteInt(s, (int)~crc);
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Returns an empty sprite that keeps none of the texture, rect or pivot, unlike Unity's
        /// Sprite.Create.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }
}
