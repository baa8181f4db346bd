using System;
using System.IO;

using CalroRa.Droid;
using CalroRa.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(FileHelper))]
namespace CalroRa.Droid
{
    /// <summary>
    /// Keeps local files in the app's personal folder, which survives updates and is private to the app.
    /// That is the home folder: Xamarin.Android's SpecialFolder.Personal, which .NET on Linux calls UserProfile.
    /// </summary>
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return Path.Combine(path, filename);
        }
    }
}
