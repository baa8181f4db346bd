/*
 * Captures the screen asynchronously and returns the image as a byte array.
 */
using System.Threading.Tasks;

namespace CalroRa.Interfaces
{
    public interface IScreenshotService
    {
        Task<byte[]> CaptureAsync();
    }
}
