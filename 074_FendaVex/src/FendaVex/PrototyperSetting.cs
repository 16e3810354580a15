/*
 * Holds the main form's size, location and window state, three column widths, a recent-files list
 * and test options, and stores them as XML in a per-user file. LoadAppSetting reads that file, or
 * falls back to the constructor defaults when it is absent. Callers then change values through the
 * properties, and most setters raise a shared dirty flag only when the new value differs.
 * SaveAppSetting writes the whole object back only if that flag is set.
 */
using System.Collections;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Vallevan.ActionLogger;

namespace FendaVex
{
    public class PrototyperSetting
    {
		/// <summary>
		/// Only the file name; the static constructor adds the directory.
		/// </summary>
		private const string SettingsFileName = "prototyper.config";

        private static string m_FullFileName;

        /// <summary>
        /// Dirty flag read by SaveAppSetting. It is private, so XmlSerializer leaves it out of the
        /// file.
        /// </summary>
        private bool appSettingChanged;
	    int m_Height;
	    int m_Width;
	    Point m_FormLocation;
		int m_ColumnNameWidth;
		int m_ColumnDescriptionWidth;
		int m_ColumnTypeWidth;
	    FormWindowState m_WindowState;
        ArrayList m_RecentFiles;
        TestSettings m_TestSettings;

        /// <summary>
        /// Runs once before first use, so every instance and LoadAppSetting share one path under
        /// the per-user application data folder.
        /// </summary>
        static PrototyperSetting()
        {
			m_FullFileName = Path.Combine(Application.UserAppDataPath, SettingsFileName);
        }

        /// <summary>
        /// Defaults used when no config file exists; XmlSerializer also needs this public
        /// parameterless constructor to rebuild an instance.
        /// </summary>
        public PrototyperSetting()
        {
            m_Height			= 750;
            m_Width				= 550;
            m_FormLocation		= new Point(79,104);
            m_ColumnNameWidth		= 135;
			m_ColumnDescriptionWidth= 150;
			m_ColumnTypeWidth		= 120;
            m_WindowState		= FormWindowState.Maximized;
            m_RecentFiles       = new ArrayList();
            m_TestSettings      = new TestSettings();
        }
		
        public FormWindowState WindowState
        {
            get { return m_WindowState; }
            set 
            { 
                if (value != m_WindowState)
                {
                    m_WindowState = value;
                    appSettingChanged = true;
                };
            }
        }
		
        public ArrayList RecentFiles
		{
            get { return m_RecentFiles; }
            set 
            { 
                // Comparison is by reference: only assigning a different list instance sets the
                // flag, while adding to or removing from the current list does not.
                if (value != m_RecentFiles)
                {
                    m_RecentFiles = value;
                    appSettingChanged = true;
                };
            }
        }

        public int Height
		{
            get { return m_Height; }
            set 
            { 
                // Example: assigning 750 to a fresh instance leaves the flag unchanged, while
                // assigning 800 sets it.
                if (value != m_Height)
                {
                    m_Height = value;
                    appSettingChanged = true;
                };
            }
        }

        public int Width
		{
            get { return m_Width; }
            set 
            { 
                if (value != m_Width)
                {
                    m_Width= value;
                    appSettingChanged = true;
                };
            }
        }
		
	public Point FormLocation
	    {
            get { return m_FormLocation; }
            set 
            { 
                if (value != m_FormLocation)
                {
                    m_FormLocation = value;
                    appSettingChanged = true;
                };
            }
        }

        public int ColumnNameWidth
		{
            get { return m_ColumnNameWidth; }
            set 
            { 
                if (value != m_ColumnNameWidth)
                {
                    m_ColumnNameWidth = value;
                    appSettingChanged = true;
                };
            }
        }
        public int ColumnDescriptionWidth
		{
            get { return m_ColumnDescriptionWidth; }
            set 
            { 
                if (value != m_ColumnDescriptionWidth)
                {
                    m_ColumnDescriptionWidth = value;
                    appSettingChanged = true;
                };
            }
        }
        public int ColumnTypeWidth
		{
            get { return m_ColumnTypeWidth; }
            set 
            { 
                if (value != m_ColumnTypeWidth)
                {
                    m_ColumnTypeWidth = value;
                    appSettingChanged = true;
                };
            }
        }
        public TestSettings TestSettings
        {
            get 
            {
                // Any read marks the settings dirty, so edits made through the returned object get
                // saved; the next SaveAppSetting then writes even if nothing was altered.
                appSettingChanged = true;
                return m_TestSettings; 
            }
            set 
            { 
                m_TestSettings = value;
                appSettingChanged = true;
            }
        }
		
        /// <summary>
        /// Writes only when dirty, replacing any existing file (append is false), and returns true
        /// exactly when it wrote.
        /// </summary>
        public bool SaveAppSetting()
		{
			if (appSettingChanged)
			{
				using (StreamWriter w = new StreamWriter(m_FullFileName, false))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(PrototyperSetting));
					serializer.Serialize(w, this);
				}
			}
            return (appSettingChanged);
		}
		
		public static PrototyperSetting LoadAppSetting()
		{
			try
			{
				// FileMode.Open throws FileNotFoundException for a missing file, which the catch
				// below turns into defaults; malformed XML and other IO errors reach the caller.
				using (FileStream stream = new FileStream(m_FullFileName, FileMode.Open))
				{
					XmlSerializer deserializer = new XmlSerializer(typeof(PrototyperSetting));
					return ((PrototyperSetting)deserializer.Deserialize(stream));
				}
			}
			catch (FileNotFoundException)
			{
				return new PrototyperSetting();
			}
		}
    }
}
