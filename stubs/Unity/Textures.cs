// Stand-in for the Unity engine's Texture, Texture2D and Sprite (raw RGBA pixels, minimal PNG), written for this project.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps raw RGBA pixels. EncodeToPNG writes a real 8-bit RGBA PNG; EncodeToJPG writes the
    /// same PNG bytes (no JPEG coder here). LoadImage decodes 8-bit RGB/RGBA PNGs; for other PNGs and for
    /// JPEGs it only reads the size and makes a blank texture of that size.</summary>
    public class Texture2D : Texture
    {
        Color32[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); format = textureFormat; }

        public TextureFormat format { get; private set; }
        void Resize(int w, int h) { width = Math.Max(1, w); height = Math.Max(1, h); m_Pixels = new Color32[width * height]; }

        public Color GetPixel(int x, int y) { return m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        public Color[] GetPixels() { var r = new Color[m_Pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Pixels[i]; return r; }
        public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i]; }
        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Reinitialize(int w, int h) { Resize(w, h); return true; }

        public byte[] EncodeToJPG() { return EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--) // PNG rows run top-down, Unity's bottom-up
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { var p = m_Pixels[y * width + x]; raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b); raw.WriteByte(p.a); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Be(ihdr, 0, width); Be(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71) return LoadPng(data);
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    int m = data[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
                        return true;
                    }
                    if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
                    i += 2 + ((data[i + 2] << 8) | data[i + 3]);
                }
            }
            return false;
        }

        bool LoadPng(byte[] d)
        {
            int w = Ge(d, 16), h = Ge(d, 20), depth = d[24], type = d[25], interlace = d[28];
            Resize(w, h);
            int bpp = type == 6 ? 4 : type == 2 ? 3 : 0;
            if (depth != 8 || bpp == 0 || interlace != 0) return true;
            var idat = new MemoryStream();
            for (int i = 8; i + 8 <= d.Length;)
            {
                int len = Ge(d, i);
                string kind = System.Text.Encoding.ASCII.GetString(d, i + 4, 4);
                if (kind == "IDAT") idat.Write(d, i + 8, len);
                i += 12 + len;
            }
            idat.Position = 0;
            var raw = new MemoryStream();
            try { using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw); } catch (InvalidDataException) { return true; }
            byte[] r = raw.ToArray();
            int stride = w * bpp;
            var prev = new byte[stride]; var cur = new byte[stride];
            for (int y = 0, o = 0; y < h && o + 1 + stride <= r.Length; y++, o += stride + 1)
            {
                int f = r[o];
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= bpp ? cur[x - bpp] : 0, b = prev[x], c = x >= bpp ? prev[x - bpp] : 0, v = r[o + 1 + x];
                    if (f == 1) v += a; else if (f == 2) v += b; else if (f == 3) v += (a + b) / 2;
                    else if (f == 4) { int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c); v += pa <= pb && pa <= pc ? a : pb <= pc ? b : c; }
                    cur[x] = (byte)v;
                }
                for (int x = 0; x < w; x++)
                    m_Pixels[(h - 1 - y) * w + x] = new Color32(cur[x * bpp], cur[x * bpp + 1], cur[x * bpp + 2], bpp == 4 ? cur[x * bpp + 3] : (byte)255);
                var t = prev; prev = cur; cur = t;
            }
            return true;
        }

        static int Ge(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
        static void Be(byte[] d, int i, int v) { d[i] = (byte)(v >> 24); d[i + 1] = (byte)(v >> 16); d[i + 2] = (byte)(v >> 8); d[i + 3] = (byte)v; }
        static void Chunk(Stream s, string kind, byte[] data)
        {
            var head = new byte[8]; Be(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)kind[i];
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var c = new byte[4]; Be(c, 0, (int)~crc); s.Write(c, 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }
}
