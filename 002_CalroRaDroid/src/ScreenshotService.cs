using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android;

using CalroRa.Droid;
using CalroRa.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ScreenshotService))]
namespace CalroRa.Droid
{
    /// <summary>
    /// Captures the device's screen, which is text, as a grayscale PNG: each character is a cell that
    /// is inked unless blank, and the text itself travels in the image's Description.
    /// </summary>
    public class ScreenshotService : IScreenshotService
    {
        private const int CellWidth = 4;
        private const int CellHeight = 8;

        public Task<byte[]> CaptureAsync()
        {
            return Task.FromResult(EncodePng(DeviceHost.ScreenText()));
        }

        private static byte[] EncodePng(string text)
        {
            string[] lines = text.Replace("\r", "").TrimEnd('\n').Split('\n');
            int width = Math.Max(1, lines.Max(l => l.Length)) * CellWidth;
            int height = lines.Length * CellHeight;

            // Each scanline starts with filter type 0 (none), then one gray byte per pixel.
            var pixels = new byte[height * (width + 1)];
            for (int y = 0; y < height; y++)
            {
                string line = lines[y / CellHeight];
                for (int x = 0; x < width; x++)
                {
                    int col = x / CellWidth;
                    bool ink = col < line.Length && !char.IsWhiteSpace(line[col])
                        && x % CellWidth < CellWidth - 1 && y % CellHeight < CellHeight - 2;
                    pixels[y * (width + 1) + 1 + x] = ink ? (byte)0 : (byte)255;
                }
            }

            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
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

            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "tEXt", Encoding.Latin1.GetBytes("Description\0" + text));
                WriteChunk(png, "IDAT", data);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        /// <summary>
        /// Length, type, data, then the CRC-32 of type and data.
        /// </summary>
        private static void WriteChunk(Stream png, string type, byte[] data)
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
}
