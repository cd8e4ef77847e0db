// Stand-in for the Unity engine's Texture, Texture2D and Sprite (raw RGBA pixels; PNG and JPEG through StbImageSharp/StbImageWriteSharp) and ScreenCapture, written for this project.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// ARGB4444 is the only format this stub offers.
    /// </summary>
    public enum TextureFormat { ARGB4444 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps raw RGBA pixels. EncodeToPNG/EncodeToJPG write PNG/JPEG (StbImageWriteSharp); LoadImage
    /// decodes PNG, JPEG and the other kinds StbImageSharp reads.</summary>
    public class Texture2D : Texture
    {
        Color32[] m_Pixels;

        public Texture2D(int width, int height) { Resize(width, height); }
        /// <summary>
        /// The format and mipChain arguments are ignored here and pixels stay full 8-bit RGBA,
        /// whereas Unity stores an ARGB4444 texture at reduced precision.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        void Resize(int w, int h) { width = Math.Max(1, w); height = Math.Max(1, h); m_Pixels = new Color32[width * height]; }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge here; Unity clamps or repeats
        /// them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        /// <summary>
        /// Does nothing in this stub; in Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality) { return Encode(true, quality); }
        public byte[] EncodeToPNG() { return Encode(false, 0); }

        // Rows top-down as the coders take them (Unity's run bottom-up).
        byte[] Encode(bool jpg, int quality)
        {
            var rgba = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var p = m_Pixels[(height - 1 - y) * width + x]; int o = (y * width + x) * 4;
                    rgba[o] = p.r; rgba[o + 1] = p.g; rgba[o + 2] = p.b; rgba[o + 3] = p.a;
                }
            var s = new MemoryStream();
            var c = StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha;
            if (jpg) new ImageWriter().WriteJpg(rgba, width, height, c, s, quality);
            else new ImageWriter().WritePng(rgba, width, height, c, s);
            return s.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult img;
            try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(img.Width, img.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int o = (y * width + x) * 4;
                    m_Pixels[(height - 1 - y) * width + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], img.Data[o + 3]);
                }
            return true;
        }
    }

    /// <summary>No renderer here: the screenshot is a blank screen-size PNG, written (as on a phone) under persistentDataPath.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }
}
