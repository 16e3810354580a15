using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;

namespace Jalnora.ReverseEngineering.Core
{
	/// <summary>
	/// The files the program keeps and leaves: the recent connection files, metadata files and
	/// knowledge base folders (most recent first, kept in recent.xml beside the program), the
	/// temporary files to delete on exit, and zip compression.
	/// </summary>
	public class FilesManager
	{
		private const int MAX_RECENT = 10;

		private ArrayList recentConnections = new ArrayList();
		private ArrayList recentMetadatas = new ArrayList();
		private ArrayList recentKBases = new ArrayList();
		private ArrayList filesToDelete = new ArrayList();

		public FilesManager()
		{
			LoadRecentFile();
		}

		/// <summary>
		/// Folder of the program.
		/// </summary>
		public string DVGPath
		{
			get { return Application.StartupPath; }
		}

		public string QuerySettingsPath
		{
			get { return Path.Combine(DVGPath, "GXQuerySettings.xml"); }
		}

		private string RecentFilePath
		{
			get { return Path.Combine(DVGPath, "recent.xml"); }
		}

		public ArrayList RecentConnections
		{
			get { return recentConnections; }
		}

		public ArrayList RecentMetadatas
		{
			get { return recentMetadatas; }
		}

		public ArrayList RecentKBases
		{
			get { return recentKBases; }
		}

		public void AddRecentConnection(string path)
		{
			AddRecent(recentConnections, path);
		}

		public void AddRecentMetadata(string path)
		{
			AddRecent(recentMetadatas, path);
		}

		public void AddRecentKBase(string path)
		{
			AddRecent(recentKBases, path);
		}

		private static void AddRecent(ArrayList list, string path)
		{
			if (path == null || path.Trim().Equals(""))
				return;
			list.Remove(path);
			list.Insert(0, path);
			if (list.Count > MAX_RECENT)
				list.RemoveRange(MAX_RECENT, list.Count - MAX_RECENT);
		}

		private void LoadRecentFile()
		{
			if (!File.Exists(RecentFilePath))
				return;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(RecentFilePath);
				foreach (XmlNode node in doc.SelectNodes("/Recent/Connection"))
					recentConnections.Add(node.InnerText);
				foreach (XmlNode node in doc.SelectNodes("/Recent/Metadata"))
					recentMetadatas.Add(node.InnerText);
				foreach (XmlNode node in doc.SelectNodes("/Recent/KBase"))
					recentKBases.Add(node.InnerText);
			}
			catch (Exception)
			{
				// A damaged list is started again.
			}
		}

		public void SaveRecentFile()
		{
			try
			{
				XmlTextWriter writer = new XmlTextWriter(RecentFilePath, System.Text.Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("Recent");
				foreach (string path in recentConnections)
					writer.WriteElementString("Connection", path);
				foreach (string path in recentMetadatas)
					writer.WriteElementString("Metadata", path);
				foreach (string path in recentKBases)
					writer.WriteElementString("KBase", path);
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
			}
			catch (Exception ex)
			{
				DVGSystemClass.Instance.HandleError("Error saving the recent files list", ex);
			}
		}

		public void AddFileToDelete(string path)
		{
			if (!filesToDelete.Contains(path))
				filesToDelete.Add(path);
		}

		public void DeleteTempFiles()
		{
			foreach (string path in filesToDelete)
				DeleteFile(path);
			filesToDelete.Clear();
		}

		/// <summary>
		/// Deletes the file if it is there; a file that can't be deleted is left.
		/// </summary>
		public void DeleteFile(string path)
		{
			try
			{
				if (File.Exists(path))
					File.Delete(path);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes a zip file holding the file source. Levels below 5 favour speed.
		/// </summary>
		public void CompressFile(string source, string zipFile, int level)
		{
			if (File.Exists(zipFile))
				File.Delete(zipFile);
			using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
			{
				zip.CreateEntryFromFile(source, Path.GetFileName(source), level < 5 ? CompressionLevel.Fastest : CompressionLevel.Optimal);
			}
		}

		/// <summary>
		/// Extracts the first file of the zip file into the temporary folder and returns its path;
		/// "" when the file is no zip file or is empty.
		/// </summary>
		public string UncompressFile(string zipFile)
		{
			try
			{
				using (ZipArchive zip = ZipFile.OpenRead(zipFile))
				{
					if (zip.Entries.Count == 0)
						return "";
					string target = Path.Combine(Path.GetTempPath(), zip.Entries[0].Name);
					zip.Entries[0].ExtractToFile(target, true);
					AddFileToDelete(target);
					return target;
				}
			}
			catch (InvalidDataException)
			{
				return "";
			}
		}
	}
}
