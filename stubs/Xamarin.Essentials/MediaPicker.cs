// Stand-in for MediaPicker and FileResult of Xamarin.Essentials (assembly Xamarin.Essentials); the served 1.8.1
// throws on net10.0. It is the device's camera: each capture writes a small PNG picture into the temp folder and
// tells the device (stubs/Device) through PhotoCaptured; the device can cancel the next capture instead.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Options of a capture.
    /// </summary>
    public class MediaPickerOptions
    {
    }

    /// <summary>
    /// A file the user picked or made.
    /// </summary>
    public class FileResult
    {
        /// <summary>
        /// Creates the result for a file.
        /// </summary>
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        /// <summary>
        /// Gets the full path of the file.
        /// </summary>
        public string FullPath { get; }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Opens the file for reading.
        /// </summary>
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    /// <summary>
    /// Takes pictures with the camera.
    /// </summary>
    public static class MediaPicker
    {
        const int Size = 8;
        static int shots;

        /// <summary>
        /// When set, the next capture is cancelled by the user (it returns null); the flag is then cleared.
        /// </summary>
        public static bool CancelNextCapture { get; set; }

        /// <summary>
        /// Raised with the full path of each picture taken.
        /// </summary>
        public static event Action<string> PhotoCaptured;

        /// <summary>
        /// Takes a picture, or returns null when the user cancels.
        /// </summary>
        public static Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null)
        {
            if (CancelNextCapture)
            {
                CancelNextCapture = false;
                return Task.FromResult<FileResult>(null);
            }

            int shot = Interlocked.Increment(ref shots);
            string path = Path.Combine(Path.GetTempPath(), $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}_{shot}.png");
            File.WriteAllBytes(path, Picture(shot));
            PhotoCaptured?.Invoke(path);
            return Task.FromResult(new FileResult(path));
        }

        /// <summary>
        /// An 8x8 RGB PNG: a red/green gradient whose blue changes with each shot.
        /// </summary>
        static byte[] Picture(int shot)
        {
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < Size; y++)
                {
                    zlib.WriteByte(0);
                    for (int x = 0; x < Size; x++)
                        zlib.Write(new[] { (byte)(x * 255 / (Size - 1)), (byte)(y * 255 / (Size - 1)), (byte)(shot * 40) });
                }
            }

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
            WriteChunk(png, "IHDR", new byte[] { 0, 0, 0, Size, 0, 0, 0, Size, 8, 2, 0, 0, 0 });
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            WriteBigEndian(png, (uint)data.Length);
            png.Write(typeAndData);
            WriteBigEndian(png, Crc32(typeAndData));
        }

        static void WriteBigEndian(Stream stream, uint value) =>
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });

        /// <summary>
        /// The CRC-32 of PNG chunks (polynomial 0xEDB88320).
        /// </summary>
        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
