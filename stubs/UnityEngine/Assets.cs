// Stand-in for the Unity engine: assets. A TextAsset holds its file's text; textures are blank, of the size read
// from the image header, and hold pixels once a member needs them; sprites are cut from textures.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    // Pixels are kept in memory (8 bits a channel, rows from the bottom) once a member needs them; blank is black.
    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public TextureFormat format { get; private set; }

        byte[] data { get { return pixels ??= new byte[width * height * 4]; } }

        public Color GetPixel(int x, int y)
        {
            x = ((x % width) + width) % width;
            y = ((y % height) + height) % height;
            int i = (y * width + x) * 4;
            byte[] d = data;
            return new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, format == TextureFormat.RGB24 ? 1f : d[i + 3] / 255f);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            int i = (y * width + x) * 4;
            byte[] d = data;
            d[i] = channel(color.r); d[i + 1] = channel(color.g); d[i + 2] = channel(color.b); d[i + 3] = channel(color.a);
        }

        static byte channel(float v) { return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("Texture rectangle is out of bounds");
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != width * height) { Debug.LogError("SetPixels: size mismatch"); return; }
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++) SetPixel(i, j, colors[j * width + i]);
        }

        // Would upload the pixels to the graphics card; here they are read straight from memory.
        public void Apply() { }

        // Copies a rect of the screen (pixels from the bottom left) to destX, destY. Nothing is drawn, so the screen
        // holds the main camera's background colour within its rect, and black elsewhere.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Camera cam = Camera.main;
            Rect view = cam != null ? cam.pixelRect : new Rect(0, 0, 0, 0);
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    float sx = source.x + i + 0.5f, sy = source.y + j + 0.5f;
                    if (sx < 0 || sy < 0 || sx > Screen.width || sy > Screen.height) continue;
                    bool inView = sx >= view.xMin && sx < view.xMax && sy >= view.yMin && sy < view.yMax;
                    SetPixel(destX + i, destY + j, inView ? cam.backgroundColor : Color.black);
                }
        }

        // A real PNG: 8-bit RGB for RGB24 textures, RGBA otherwise.
        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            var raw = new MemoryStream();
            byte[] d = data;
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) raw.Write(d, (y * width + x) * 4, bpp);
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            var header = new byte[13];
            putBigEndian(header, 0, width);
            putBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            chunk(png, "IHDR", header);
            chunk(png, "IDAT", packed.ToArray());
            chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Takes the size of the PNG or JPEG image in data; its pixels are not decoded, so the texture is blank.
        public bool LoadImage(byte[] data)
        {
            Texture2D image = FromImage(data);
            width = image.width;
            height = image.height;
            pixels = null;
            return data.Length >= 2 && (data[0] == 0x89 || data[0] == 0xFF);
        }

        static void chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[8];
            putBigEndian(head, 0, body.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + body.Length; i++)
            {
                crc ^= i < 8 ? head[i] : body[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            putBigEndian(tail, 0, (int)~crc);
            s.Write(tail);
        }

        static void putBigEndian(byte[] d, int i, int v) { d[i] = (byte)(v >> 24); d[i + 1] = (byte)(v >> 16); d[i + 2] = (byte)(v >> 8); d[i + 3] = (byte)v; }

        // Width and height from a PNG or JPEG header; other data gives a 1x1 texture.
        internal static Texture2D FromImage(byte[] data)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
                return new Texture2D(bigEndian(data, 16), bigEndian(data, 20));
            for (int i = 2; i + 8 < data.Length && data[0] == 0xFF; )
            {
                if (data[i] != 0xFF) break;
                byte marker = data[i + 1];
                int length = (data[i + 2] << 8) | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xC2)
                    return new Texture2D((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
                i += 2 + length;
            }
            return new Texture2D(1, 1);
        }

        static int bigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }
}
