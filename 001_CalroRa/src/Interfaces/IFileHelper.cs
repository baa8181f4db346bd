/*
 * Resolves a filename to a local file path returned as a string.
 */
namespace CalroRa.Interfaces
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
