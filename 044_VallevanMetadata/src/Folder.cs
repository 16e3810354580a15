/*
 * Serializable tree node holding child folders and framework objects, with its dotted paths
 * computed on demand by walking the ParentFolder chain. FullPath, Site, CompleteName and
 * GetParentRoot all derive from that chain, so ParentFolder must be set for a node to report any
 * path. Two filtering enumerators walk the item list and yield only business components or only
 * data providers.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata
{
	[Serializable]
	public class Folder 
	{
		private ArrayList m_folders;
		private string m_name;
		private Folder m_parentFolder;

		private ArrayList m_object;

		public Folder()
			: this("")
		{
		}

		public Folder(string name)
		{
			m_folders = new ArrayList();
			m_object = new ArrayList();
			m_name = name;
		}

		public string FullPath
		{
			get
			{
				// The root adds nothing to the path, so a child of the root gets a leading dot:
				// Root/A/B gives ".A.B".
				if( ParentFolder != null )
					return ParentFolder.FullPath + "." + Name;
				return ""; // Root node.
			}
		}

		/// <summary>
		/// Return all the folder forder for the current folder
		/// so for example for the polic folder is
		/// controls.phone.policy if the business framework is name
		/// controls
		/// </summary>
		public string Site
		{
			get
			{
				// Example for Root/A/B/C: A.Site is "", B.Site is "A", and C.Site is "A." plus B's
				// CompleteName "B", giving "A.B".
				string returnValue = ParentFolder == null ? "" :
					(ParentFolder.Site.Length == 0 ? "" : ParentFolder.Site + ".") + ParentFolder.CompleteName;
				return returnValue;
			}
		}

		public string CompleteName
		{
			get
			{
				string completePath = FullPath;
				if( completePath.Length == 0)
					return "";
				else 
				{
					// Drops the first segment, so ".A.B.C" gives "B.C"; with a single segment
					// IndexOf returns -1, ".A" is kept whole and the leading dot is then trimmed
					// to "A".
					string r = completePath.Substring(completePath.IndexOf('.',1)+1);
					return r.StartsWith(".") ? r.Substring(1) : r;
				}
			}
		}

		public string GetParentRoot
		{
			get
			{
				string completePath = FullPath;
				// Cuts off the last segment: ".A.B" gives ".A" and ".A" gives ""; on the root
				// FullPath has no dot, and Substring(0, -1) throws.
				string returnValue = completePath.Substring(0, completePath.LastIndexOf('.'));
				return returnValue;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public Folder ParentFolder
		{
			get
			{
				return m_parentFolder;
			}
			set
			{
				m_parentFolder = value;
			}
		}

		public ArrayList Items
		{
			get
			{
				return m_object;
			}
		}

		public ArrayList Folders
		{
			get
			{
				return m_folders;
			}
		}

		public IEnumerable BusinessComponentItems
		{
			get
			{
				return new BusinessComponentEnumerator(m_object);
			}
		}

		public IEnumerable DataProviderItems
		{
			get
			{
				return new DataProviderEnumerator(m_object);
			}
		}
	}

	[Serializable]
	public class BusinessComponentEnumerator : IEnumerator, IEnumerable
	{
		ArrayList list;
		private int currentIdx;

		public BusinessComponentEnumerator(ArrayList list)
		{
			this.list = list;
			currentIdx = -1;
		}

		#region IEnumerable Members

		/// <summary>
		/// Returns itself, so an instance enumerates once unless Reset is called; each read of
		/// BusinessComponentItems creates a fresh one.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this;
		}

		#endregion

		#region IEnumerator Members

		public object Current
		{
			get
			{
				return list[currentIdx]; 
			}
		}

		/// <summary>
		/// Skips items whose ObjectType is not BusinessComponent; every item must be a
		/// FrameworkObject or the cast throws.
		/// </summary>
		public bool MoveNext()
		{
			do
			{
				currentIdx++;
			}
			while( currentIdx < list.Count && ((FrameworkObject)list[currentIdx]).ObjectType != ObjectType.BusinessComponent);

			return currentIdx < list.Count;
		}

		public void Reset()
		{
			currentIdx = -1;
		}

		#endregion

	}

	[Serializable]
	public class DataProviderEnumerator : IEnumerator, IEnumerable
	{
		ArrayList list;
		private int currentIdx;

		public DataProviderEnumerator(ArrayList list)
		{
			this.list = list;
			currentIdx = -1;
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return this;
		}

		#endregion

		#region IEnumerator Members

		public object Current
		{
			get
			{
				return list[currentIdx]; 
			}
		}

		/// <summary>
		/// Same skipping logic as the business component enumerator, stopping only on DataProvider
		/// items.
		/// </summary>
		public bool MoveNext()
		{
			do
			{
				currentIdx++;
			}
			while( currentIdx < list.Count && ((FrameworkObject)list[currentIdx]).ObjectType != ObjectType.DataProvider);

			return currentIdx < list.Count;
		}

		public void Reset()
		{
			currentIdx = -1;
		}

		#endregion

	}

}
