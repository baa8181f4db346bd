// Part of the stand-in for Mono.Android: Android.Graphics.Bitmap and Canvas. The device's screen is text, so what a view
// draws into a bitmap is text: each character a cell of CellWidth by CellHeight pixels, inked unless blank. PNG
// compression writes those pixels in gray, with the text itself in the image's Description.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        internal const int CellWidth = 4;
        internal const int CellHeight = 8;

        public enum Config
        {
            Argb8888,
        }

        public enum CompressFormat
        {
            Png,
        }

        Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// The lines drawn into the bitmap.
        /// </summary>
        internal string[] Lines { get; set; } = new string[0];

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        /// <summary>
        /// Writes the bitmap to the stream as a PNG (the only format and, being lossless, whatever the quality).
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // Each scanline starts with filter type 0 (none), then one gray byte per pixel.
            var pixels = new byte[Height * (Width + 1)];
            for (int y = 0; y < Height; y++)
            {
                string line = y / CellHeight < Lines.Length ? Lines[y / CellHeight] : "";
                for (int x = 0; x < Width; x++)
                {
                    int col = x / CellWidth;
                    bool ink = col < line.Length && !char.IsWhiteSpace(line[col])
                        && x % CellWidth < CellWidth - 1 && y % CellHeight < CellHeight - 2;
                    pixels[y * (Width + 1) + 1 + x] = ink ? (byte)0 : (byte)255;
                }
            }

            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, Width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Height);
            header[8] = 8; // bit depth; colour type 0 (gray), compression, filter and interlace all 0

            byte[] data;
            using (var compressed = new MemoryStream())
            {
                using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal))
                {
                    zlib.Write(pixels, 0, pixels.Length);
                }
                data = compressed.ToArray();
            }

            stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(stream, "IHDR", header);
            WriteChunk(stream, "tEXt", Encoding.Latin1.GetBytes("Description\0" + string.Join("\n", Lines)));
            WriteChunk(stream, "IDAT", data);
            WriteChunk(stream, "IEND", new byte[0]);
            return true;
        }

        /// <summary>
        /// Length, type, data, then the CRC-32 of type and data.
        /// </summary>
        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typeAndData)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }

            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number, 0, 4);
            png.Write(typeAndData, 0, typeAndData.Length);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number, 0, 4);
        }
    }

    /// <summary>
    /// Draws into a bitmap.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; }
    }
}
