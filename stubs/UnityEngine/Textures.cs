// Part of the plain stand-in for the Unity engine: materials, textures, sprites and meshes (data holders, nothing renders).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal Renderer owner;

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, object> p in source.properties) properties[p.Key] = p.Value;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset { get; set; } = Vector2.zero;
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public Texture GetTexture(string name) => properties.TryGetValue(name, out object v) ? v as Texture : null;
        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => properties.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public bool HasProperty(string name) => properties.ContainsKey(name);
    }

    public class Texture : Object
    {
        internal int w;
        internal int h;

        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        byte[] data;
        bool dataIsPng;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            w = width;
            h = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        // Reads the real size from a PNG IHDR or JPEG SOFn header and keeps the bytes; like Unity, data it cannot
        // read leaves an 8x8 texture and answers false.
        public bool LoadImage(byte[] bytes)
        {
            if (ImageHeader.TryReadSize(bytes, out int width, out int height, out bool png))
            {
                w = width;
                h = height;
                format = png ? TextureFormat.RGBA32 : TextureFormat.RGB24;
                data = bytes;
                dataIsPng = png;
                return true;
            }
            w = 8;
            h = 8;
            data = null;
            dataIsPng = false;
            return false;
        }

        /// <summary>
        /// Raw data is only stored in this stub, with no check of its length against the size and
        /// format, unlike Unity, which throws when the data is too short.
        /// </summary>
        public void LoadRawTextureData(byte[] bytes)
        {
            data = bytes;
            dataIsPng = false;
        }

        public void Apply() { }

        // Nothing is rendered headless, so there are no pixels to read back.
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// Unless LoadImage kept PNG bytes, this gives a fully transparent PNG of the texture's
        /// size, unlike Unity, which encodes the texture's pixels, so JPEG or raw data is never
        /// re-encoded.
        /// </summary>
        public byte[] EncodeToPNG() => dataIsPng ? (byte[])data.Clone() : ImageHeader.BlankPng(w, h);
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            w = width;
            h = height;
        }
    }

    public class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public float pixelsPerUnit { get; private set; }
        public Vector2 pivot { get; private set; }

        public Bounds bounds => new Bounds(
            new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude,
            SpriteMeshType meshType)
        {
            if (texture == null) return null;
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pixelsPerUnit = pixelsPerUnit,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height)
            };
        }
    }

    public class Mesh : Object
    {
    }

    public static class Graphics
    {
        /// <summary>
        /// Blit copies nothing in this stub, unlike Unity, which draws the source into the
        /// destination.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public static class GL
    {
        /// <summary>
        /// Clear does nothing in this stub, unlike Unity, which clears the active render target.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f) { }
    }

    internal static class ImageHeader
    {
        static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static bool TryReadSize(byte[] b, out int width, out int height, out bool png)
        {
            width = height = 0;
            png = false;
            if (b == null) return false;
            if (b.Length >= 24 && b.AsSpan(0, 8).SequenceEqual(PngSignature) && b[12] == 'I' && b[13] == 'H' && b[14] == 'D' && b[15] == 'R')
            {
                width = BigEndian(b, 16, 4);
                height = BigEndian(b, 20, 4);
                png = true;
                return width > 0 && height > 0;
            }
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return false;
            int i = 2;
            while (i + 3 < b.Length)
            {
                if (b[i] != 0xFF) return false;
                byte marker = b[i + 1];
                if (marker == 0xFF) { i++; continue; }
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                if (marker == 0xD9 || marker == 0xDA) return false;
                int length = BigEndian(b, i + 2, 2);
                bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (sof && i + 8 < b.Length)
                {
                    height = BigEndian(b, i + 5, 2);
                    width = BigEndian(b, i + 7, 2);
                    return width > 0 && height > 0;
                }
                i += 2 + length;
            }
            return false;
        }

        static int BigEndian(byte[] b, int offset, int count)
        {
            int v = 0;
            for (int k = 0; k < count; k++) v = (v << 8) | b[offset + k];
            return v;
        }

        // A fully transparent RGBA PNG of the given size.
        internal static byte[] BlankPng(int width, int height)
        {
            var output = new MemoryStream();
            output.Write(PngSignature);
            byte[] ihdr = new byte[13];
            WriteBigEndian(ihdr, 0, (uint)width);
            WriteBigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(output, "IHDR", ihdr);
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row);
            }
            Chunk(output, "IDAT", compressed.ToArray());
            Chunk(output, "IEND", Array.Empty<byte>());
            return output.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] header = new byte[8];
            WriteBigEndian(header, 0, (uint)data.Length);
            for (int k = 0; k < 4; k++) header[4 + k] = (byte)type[k];
            s.Write(header);
            s.Write(data);
            uint crc = Crc32.Compute(data, Crc32.Compute(header.AsSpan(4, 4), 0xFFFFFFFFu, false));
            byte[] crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc);
            s.Write(crcBytes);
        }

        static void WriteBigEndian(byte[] b, int offset, uint v)
        {
            b[offset] = (byte)(v >> 24);
            b[offset + 1] = (byte)(v >> 16);
            b[offset + 2] = (byte)(v >> 8);
            b[offset + 3] = (byte)v;
        }
    }

    internal static class Crc32
    {
        static readonly uint[] Table = BuildTable();

        static uint[] BuildTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        internal static uint Compute(ReadOnlySpan<byte> data, uint state = 0xFFFFFFFFu, bool finish = true)
        {
            foreach (byte x in data) state = Table[(state ^ x) & 0xFF] ^ (state >> 8);
            return finish ? state ^ 0xFFFFFFFFu : state;
        }
    }
}
