/*
 * Builds Folder trees from a business framework's objects by splitting each object's
 * backslash-separated path into folder names. LoadObject handles the first non-empty segment
 * against the root, and LoadObjectInFolder recurses through the rest. Each step reuses an existing
 * child folder with the same name or creates one, and the object is added to the folder reached at
 * the end. The general loaders then sort every level's subfolders by name; the type-specific
 * loaders skip sorting and name the root after the framework namespace.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata
{
	public class FolderLoader
	{	
		public static Folder LoadTree(BusinessFramework businessFramework)
		{
			Folder rootFolder = new Folder("Root");
			foreach( FrameworkObject frameworkObject in businessFramework.ObjectCollection) //Get all the forms and BC of the framework
			{
				LoadObject(rootFolder, frameworkObject, frameworkObject.ObjectPath );
			}
			SortFolder(rootFolder);
			return rootFolder;
		}

		public static Folder LoadTreeWithMenuPath(BusinessFramework businessFramework)
		{
			Folder rootFolder = new Folder("Root");
			foreach( FrameworkObject frameworkObject in businessFramework.ObjectCollection) //Get all the forms and BC of the framework
			{
				// A non-empty "Vallevan.MenuPath" custom property takes the place of the object's
				// ObjectPath when placing it in the tree.
				if( frameworkObject.GetCustomPropertyNotNull("Vallevan.MenuPath").Length > 0 )
				{
					LoadObject(rootFolder, frameworkObject, frameworkObject.GetCustomPropertyNotNull("Vallevan.MenuPath") );					
				}
				else
				{
					LoadObject(rootFolder, frameworkObject, frameworkObject.ObjectPath );
				}
			}
			SortFolder(rootFolder);
			return rootFolder;
		}

		public class FolderSorter : IComparer
		{
			#region IComparer Membres
			public int Compare(object x, object y)
			{
				string folderName1 = ((Folder)x).Name;
				string folderName2 = ((Folder)y).Name;

				// The comparison ignores case, but folder lookup during loading uses ==, so "A"
				// and "a" become separate folders that end up next to each other.
				return new CaseInsensitiveComparer().Compare(folderName1, folderName2);;
			}
			#endregion
		}

		private static void SortFolder(Folder root)
		{
			FolderSorter sorter = new FolderSorter();
			// Only subfolders are ordered; each Items list keeps the order in which objects were
			// added.
			root.Folders.Sort(sorter);
			foreach( Folder childFolder in root.Folders )
			{
				SortSubFolder(childFolder);
			}
		}

		private static void SortSubFolder(Folder root)
		{
			FolderSorter sorter = new FolderSorter();
			root.Folders.Sort(sorter);
			foreach( Folder childFolder in root.Folders )
			{
				SortSubFolder(childFolder);
			}
		}
		
		public static Folder LoadTreeForBusinessComponent(BusinessFramework businessFramework)
		{
			Folder rootFolder = new Folder(businessFramework.Namespace);
			foreach( FrameworkObject frameworkObject in businessFramework.ObjectCollection) //Get all the forms and BC of the framework
			{
				if( frameworkObject.ObjectType == ObjectType.BusinessComponent )
					LoadObject(rootFolder, frameworkObject, frameworkObject.ObjectPath );
			}
			return rootFolder;
		}

		public static Folder LoadTreeForDataProvider(BusinessFramework businessFramework)
		{
			Folder rootFolder = new Folder(businessFramework.Namespace);
			foreach( FrameworkObject frameworkObject in businessFramework.ObjectCollection) //Get all the forms and BC of the framework
			{
				if( frameworkObject.ObjectType == ObjectType.DataProvider )
					LoadObject(rootFolder, frameworkObject, frameworkObject.ObjectPath );
			}
			return rootFolder;
		}

		private static void LoadObject(Folder root, FrameworkObject frameworkObject, string objectPath)
		{
			// Only an exact single backslash means the root; every other path goes through the
			// split below.
			if( objectPath == @"\" ) // Belongs to the root
				root.Items.Add(frameworkObject);
			else
			{
				// Example: "\A\B" splits to "", "A", "B"; the empty first entry bumps i to 1, "A"
				// is found or created, and recursion continues at index 2 with "B".
				string[] pathFolders = objectPath.Split(new char[]{'\\'});
				int i = 0;
				string actualPath = "";
				foreach( string folderName in pathFolders )
				{
					if( folderName.Length > 0 )
					{
						actualPath += "\\" + folderName;
						foreach( Folder child in root.Folders )
						{
							if( child.Name == folderName )
							{
								LoadObjectInFolder(child, frameworkObject, pathFolders, i + 1);
								return;
							}
						}
						Folder newFolder = new Folder(folderName);
						// The parent link must be set here because Folder's path properties walk
						// it.
						newFolder.ParentFolder = root;
						root.Folders.Add( newFolder );
						LoadObjectInFolder(newFolder, frameworkObject, pathFolders, i + 1);
						return;
					}
					i ++;
				}
			}
		}

		private static void LoadObjectInFolder(Folder root, FrameworkObject frameworkObject, string[] pathFolders, int count)
		{
			// Past the last segment, so the current folder is the destination.
			if( count >= pathFolders.Length )
				root.Items.Add( frameworkObject );
			else
			{
				string actualPath = "";
				for(int i = count;  i < pathFolders.Length; i ++)
				{
					string folderName = pathFolders[i];
					if( folderName != "" )
					{
						actualPath += "\\" + folderName;
						foreach( Folder child in root.Folders )
						{
							if( child.Name == folderName )
							{
								LoadObjectInFolder(child, frameworkObject, pathFolders, count + 1);
								return;
							}
						}
						Folder newFolder = new Folder( folderName );
						newFolder.ParentFolder = root;
						root.Folders.Add( newFolder );
						LoadObjectInFolder(newFolder, frameworkObject, pathFolders, count + 1);
						return;
					}
					// Empty segments from doubled backslashes are skipped, and count advances so
					// the recursive call resumes after the right index.
					count ++;
				}
			}
		}

	}
}
