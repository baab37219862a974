// Stand-in for UnityEngine's Texture and Texture2D: sized pixel buffers; PNG/JPEG sizes read, PNG written.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w = 64, h = 64;
        internal Texture() { }
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
    }

    public enum TextureFormat { ARGB32 = 5 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        internal Texture2D() { }
        public Texture2D(int width, int height) { w = width; h = height; }
        /// <summary>
        /// Ignores format and mipmap, unlike Unity, which stores pixels in that format and may
        /// build mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        Color[] Pixels => pixels ?? (pixels = new Color[w * h]);
        /// <summary>
        /// The mip level is ignored; there is only one level here, unlike Unity.
        /// </summary>
        public Color[] GetPixels(int miplevel) => (Color[])Pixels.Clone();
        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors == null || colors.Length != w * h) throw new ArgumentException("SetPixels: wrong number of colours");
            pixels = (Color[])colors.Clone();
        }
        /// <summary>
        /// Does nothing, unlike Unity, which uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Takes the size from PNG or JPEG data (pixels stay blank).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = BigEndian(data, 16); h = BigEndian(data, 20); pixels = null; return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8]; pixels = null; return true;
                    }
                    i += 2 + len;
                }
            return false;
        }
        static int BigEndian(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];

        /// <summary>A real RGBA PNG of the pixels (bottom row first, as the engine stores them).</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            Color[] px = Pixels;
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) { Color c = px[y * w + x]; raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a)); }
            }
            byte[] data = raw.ToArray();
            var z = new MemoryStream();
            z.WriteByte(0x78); z.WriteByte(0x01);
            using (var d = new DeflateStream(z, CompressionMode.Compress, true)) d.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte v in data) { a = (a + v) % 65521; b = (b + a) % 65521; }
            WriteBE(z, b << 16 | a);

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new MemoryStream(); WriteBE(ihdr, (uint)w); WriteBE(ihdr, (uint)h);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray()); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte B(float f) => (byte)Math.Round(Mathf.Clamp(f, 0, 1) * 255f);
        static void WriteBE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(Stream s, string type, byte[] body)
        {
            WriteBE(s, (uint)body.Length);
            var tb = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(tb, 0, 4); s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte v in tb) crc = Crc(crc, v);
            foreach (byte v in body) crc = Crc(crc, v);
            WriteBE(s, crc ^ 0xFFFFFFFF);
        }
        static uint Crc(uint crc, byte v)
        {
            crc ^= v;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}
