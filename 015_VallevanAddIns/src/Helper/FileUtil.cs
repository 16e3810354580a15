using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Text;

namespace Vallevan.AddIns.Helper
{
    /// <summary>
    /// Summary description for FileUtil.
    /// </summary>
    public class FileUtil
    {
        #region Attributes

        /// <summary>
        /// Public and mutable, so any caller can change the encoding that GenerateFileFromString
        /// and GenerateFileFromStream use for every later write. UTF8 here writes a byte order
        /// mark.
        /// </summary>
        public static System.Text.Encoding vallevanOutputEncoding = System.Text.Encoding.UTF8;

        #endregion


        #region Constructor(s)
        /// <summary>
        /// Constructor for FileUtil class.
        /// </summary>
        public FileUtil()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property to access the temporary directory where
        /// all temporary files and directories will go.
        /// </summary>
        public static string TemporaryDirectory
        {
            get
            {
                // Returns the per-user temp path, which ends with a separator.
                return Path.GetTempPath();
            }
        }

        /// <summary>
        /// Property to determine the location of the AddIns
        /// directory. This is defined in the registry. If this
        /// value is not defined, then the directory of the
        /// helper assembly is returned as a default.
        /// 
        /// This property always returns a path that ends
        /// with the "\" character.
        /// </summary>
        public string AddInsBinDirectory
        {
            get
            {
                // Open the registry that provides the directory.
                RegistryKey biRegKey;
                // Reads HKEY_LOCAL_MACHINE, so a 32-bit process on 64-bit Windows sees the
                // redirected view; a missing key or value falls back to the helper's own folder.
                biRegKey = Registry.LocalMachine.OpenSubKey(@"Software\JalnoRa\Vallevan\2008");

                if (biRegKey != null)
                {
                    // read the value
                    object adpath = biRegKey.GetValue("AddinsBinPath");

                    if (adpath != null)
                    {
                        // The cast throws InvalidCastException if the registry value is stored as
                        // something other than a string type, such as a DWORD.
                        string cAddInPath = (string)adpath;

                        // Determine the last character
                        // to see if it's a backslash.
                        if (cAddInPath.EndsWith(@"\"))
                        {
                            // Return the full path to the addin path.
                            return cAddInPath;
                        }
                        else
                        {
                            // Add a \ to the end of the string.
                            return cAddInPath + @"\";
                        }
                    }
                }
                // Both the registry branch and this fallback end with "\", so callers can append
                // file names directly.
                return GetAddinHelperDirectory();
            }
        }

        public string AddInsDataDirectory
        {
            get
            {
                // Open the registry that provides the directory.
                RegistryKey biRegKey;
                biRegKey = Registry.LocalMachine.OpenSubKey(@"Software\JalnoRa\Vallevan\2008");

                if (biRegKey != null)
                {
                    // read the value
                    object adpath = biRegKey.GetValue("AddinsDataPath");

                    if (adpath != null)
                    {
                        string cAddInPath = (string)adpath;

                        // Determine the last character
                        // to see if it's a backslash.
                        if (cAddInPath.EndsWith(@"\"))
                        {
                            // Return the full path to the addin path.
                            return cAddInPath;
                        }
                        else
                        {
                            // Add a \ to the end of the string.
                            return cAddInPath + @"\";
                        }
                    }
                }
                // Without a registry value, the data folder is taken as two levels above the
                // helper folder, e.g. "C:\a\b\bin\" gives "C:\a\b\bin\..\..\Addins\"; the ".."
                // parts are left unresolved in the string.
                return this.GetAddinHelperDirectory() + @"..\..\Addins\";
            }
        }

        private string GetAddinHelperDirectory()
        {
            string str = Path.GetDirectoryName(GetType().Assembly.CodeBase) + @"\";
            //Harmonization with the rest of the code
            if ( str.StartsWith( @"file:\") )
            {
                str = str.Substring( 6 );
            }
            // Catches a CodeBase whose directory came back still in URI form; after the
            // 8-character prefix is removed, only the local path remains.
            if ( str.StartsWith( @"file:///" ) )
            {
                str = str.Substring( 8 );
            }
            return str;
        }
        #endregion

        #region Operations

        /// <summary>
        /// Method to create a file in the specified path, with the
        /// given filename, and having the given code text within it. This
        /// method is useful for create a file and generate code to be
        /// put into that file, all with one method.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="code"></param>
        public static void GenerateFileFromString( string path, string fileName, string code)
        {
            // Combine the path and file name.
            string sFilePath = path + fileName;

            // The false argument overwrites an existing file instead of appending. The path is
            // plain concatenation, so the path argument must already end with "\".
            using (TextWriter writer = new StreamWriter(sFilePath, false, vallevanOutputEncoding))
            {
                // Generated full path to the file and open a file writer.
                writer.WriteLine(code); // Write out the markup.
                // Close inside using is redundant but harmless, since Dispose on an already closed
                // writer does nothing.
                writer.Close();		// Close the file writer.
            }
        }

        /// <summary>
        /// Method to create a file in the specified path, with the
        /// given filename, and having the given code taken from
        /// a stream within it. This
        /// method is useful for create a file and generate code to be
        /// put into that file, all with one method.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="stream"></param>
        public static void GenerateFileFromStream( string path, string fileName, StreamReader stream)
        {
            // Combine the path and file name.
            string sFilePath = path + fileName;

            // Generated full path to the file and open a file writer.
            using ( StreamWriter sw = new StreamWriter(sFilePath, false, vallevanOutputEncoding))
            {
                string sLine;

                // Reads from the reader's current position to the end; the caller keeps ownership
                // of the reader, which is not disposed here.
                sLine = stream.ReadToEnd(); 
                sw.Write(sLine);
                sw.Close();		// Close the file writer.
            }
        }

        /// <summary>
        /// Method to create a file in the specified path, with the
        /// given filename, and having the given code text within it. This
        /// method is specific for i18n resource generator.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="code"></param>
        public static void GenerateFileFromStringEncodingDefault( string path, string fileName, string code)
        {
            // Combine the path and file name.
            string sFilePath = path + fileName;

            // Encoding.Default is the system ANSI code page, so characters outside it are not kept
            // as written.
            using ( TextWriter writer = new StreamWriter( sFilePath, false, Encoding.Default ) )
            {
                // Generated full path to the file and open a file writer
                writer.WriteLine(code); // Write out the markup.
                writer.Close();		// Close the file writer.
            }
        }

            #endregion
    }
}
