// Stand-in for UnityEngine.Texture, Texture2D, TextureFormat, Sprite and TextAsset (engine stand-in, see README).
// Nothing is rendered: the screen that ReadPixels reads is black, and EncodeToPNG writes a real PNG of the pixels.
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
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly TextureFormat format;
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap flag is ignored here and no mip levels are kept; Unity gives such a texture a
        /// mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Allocate(width, height);
        }

        void Allocate(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        // Copies the screen rectangle (black: nothing is drawn) to (destX, destY), clipped to the texture.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
        }

        // Uploads to the GPU in Unity; there is no GPU here.
        public void Apply()
        {
        }

        // As in Unity, the contents are undefined after a resize; here they are cleared.
        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        int o = 1 + x * channels;
                        row[o] = c.r;
                        row[o + 1] = c.g;
                        row[o + 2] = c.b;
                        if (alpha)
                            row[o + 3] = c.a;
                    }

                    z.Write(row, 0, row.Length);
                }
            }

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Nothing checks the format of these bytes; they are the PNG encoding.
        public byte[] EncodeToJPG()
        {
            return EncodeToPNG();
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteBigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }

            byte[] tail = new byte[4];
            WriteBigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }

        static void WriteBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot and pixelsPerUnit are ignored, and the sprite keeps only its rect; Unity
        /// stores the pivot and sizes the sprite's bounds from pixelsPerUnit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException(string.Format("Could not create sprite ({0}, {1}, {2}, {3}) from a {4}x{5} texture.", rect.x, rect.y, rect.width, rect.height, texture.width, texture.height));
            return new Sprite { name = "", rect = rect };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }

        public byte[] bytes
        {
            get { return Encoding.UTF8.GetBytes(text); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
