using System;
using System.IO;

namespace Vallevan.AddIns.Remoting.Actions
{
    public class Util
    {
        /// <summary>
        /// Returns the file name of path minus its last extension, so "C:\lib\Shop.Interfaces.dll"
        /// gives "Shop.Interfaces".
        /// </summary>
        public static string GetAssemblyName(string path)
        {

            string filename = "";

            try
            {
                filename = new FileInfo(path).Name;
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException)
            {
                // A path FileInfo rejects is retried as a URI's local path, such as a file: URI,
                // which the desktop framework rejects with NotSupportedException.
                return GetAssemblyName(new Uri(path).LocalPath);
            }

            string extensionWithDot = new FileInfo(path).Extension;
            return filename.Substring(0, filename.Length - extensionWithDot.Length);
        }
    }
}
