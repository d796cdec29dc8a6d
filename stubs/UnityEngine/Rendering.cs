// Stand-in for Unity's rendering types (UnityEngine): Camera, textures on plain pixel buffers (real PNG encoding), Sprite.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;
        Color[] m_pixels;

        public int width => m_width;
        public int height => m_height;

        internal Color[] pixels => m_pixels ??= new Color[m_width * m_height];
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
        }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        // What the GPU holds, so what a sprite of this texture shows: the pixels of the last Apply (none before it).
        public Color[] uploadedPixels { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap argument is ignored and no mip levels exist, unlike Unity, which builds a mip
        /// chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
            this.format = format;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height)
                pixels[y * m_width + x] = color;
        }

        public void Apply()
        {
            uploadedPixels = (Color[])pixels.Clone();
        }

        // Copies from RenderTexture.active (the screen reads as black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    Color c = Color.black;
                    if (rt is not null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height)
                        c = rt.pixels[sy * rt.width + sx];
                    SetPixel(destX + i, destY + j, c);
                }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            byte[] raw = new byte[(m_width * bpp + 1) * m_height];
            int p = 0;
            for (int y = m_height - 1; y >= 0; y--)
            {
                raw[p++] = 0;
                for (int x = 0; x < m_width; x++)
                {
                    Color c = pixels[y * m_width + x];
                    raw[p++] = Byte(c.r);
                    raw[p++] = Byte(c.g);
                    raw[p++] = Byte(c.b);
                    if (alpha)
                        raw[p++] = Byte(c.a);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                zs.Write(raw, 0, raw.Length);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, m_width);
            BigEndian(header, 4, m_height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte Byte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is dropped, so the sprite keeps no pivot, unlike Unity's Sprite,
        /// which stores it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                m_name = texture is null ? "" : texture.m_name
            };
        }
    }

    public class Camera : Behaviour
    {
        static Camera m_main;

        public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public int cullingMask = -1;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            // Without an explicit value this returns the first active Camera found, with no tag
            // check, unlike Unity, which looks for a camera tagged MainCamera.
            get { return m_main ? m_main : (Camera)FindObjectOfType(typeof(Camera)); }
            set { m_main = value; }
        }

        /// <summary>
        /// Render only fills the target texture with the background colour and draws nothing;
        /// without a target texture it does nothing at all, unlike Unity, which renders the visible
        /// scene.
        /// </summary>
        public void Render()
        {
            if (targetTexture is not null)
                Array.Fill(targetTexture.pixels, backgroundColor);
        }

        /// <summary>
        /// WorldToScreenPoint and ScreenToWorldPoint return the point unchanged, unlike Unity,
        /// which projects it through the camera's view and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
