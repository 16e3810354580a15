/*
 * Builds the ObjectMetadata for one object by collecting the default values of every add-in
 * property that applies to the object's class and location. SetMainObject must run first: it
 * creates the metadata, normalizes the class name and stores the location. BuildMainMetadata then
 * matches these against each add-in's PropertiesGroup entries. Matching Property definitions are
 * cached in a static table shared by all instances, so later builds with the same key skip the
 * add-in scan until ClearCaches runs.
 */
using System;
using Vallevan.AddIns.Definition.Objects;
using System.Collections;

namespace Vallevan.AddIns.Definition.Builders
{
	public class ObjectMetadataBuilder : MetadataAbstractBuilder
	{
		private ObjectMetadata _ObjectMetadata;
		
		private string m_Class;
		private string m_Where;

		public override void SetMainObject(string name, string cls, string where)
		{
			_ObjectMetadata = new ObjectMetadata();
			_ObjectMetadata.Object = new DklObjectKey();
			_ObjectMetadata.Object.Name = name;
			_ObjectMetadata.Object.Class = GetClass(cls, out m_Class);
			m_Where = where;
		}
		/// <summary>
		/// Maps a class-location key to the Property definitions found for it. A cached list is
		/// reused even if a later call passes different add-ins.
		/// </summary>
		private static Hashtable loadedGroups = new Hashtable();
		public static void ClearCaches()
		{
			loadedGroups.Clear();
		}

		/// <summary>
		/// Matching ignores case: "dataprovider" yields "DP" and ObjectClass.DATAPROVIDER. An
		/// unknown name such as "Foo" maps to ObjectClass.ALL and keeps its original spelling as
		/// the normalized class.
		/// </summary>
		public static int GetClass(string cls, out string normalizedClass)
		{
			switch (cls.ToUpper())
			{
				case "BUSINESSCOMPONENT":
				case "BC":
					normalizedClass = "BC";
					return (int)ObjectClass.BC;
				case "DP":
				case "DATAPROVIDER":
					normalizedClass = "DP";
					return (int)ObjectClass.DATAPROVIDER;
				case "ATTRIBUTE":
				case "ATT":
					normalizedClass = "ATT";
					return (int)ObjectClass.ATTRIBUTE;
				case "DOMAIN":
				case "DOM":
					normalizedClass = "DOM";
					return (int)ObjectClass.DOMAIN;
				case "LEVEL":
					normalizedClass = "LEVEL";
					return (int)ObjectClass.LEVEL;
				case "PARAM":
					normalizedClass = "PARAM";
					return (int) ObjectClass.PARAM;
				case "ADDIN":
					normalizedClass = "ADDIN";
					return (int) ObjectClass.ADDIN;
				default:
					normalizedClass = cls;
					return (int)ObjectClass.ALL;
			}
		}
		public override void BuildMainMetadata(ArrayList addins)
		{
			// Example: class BusinessComponent in location Web gives the key "BC-Web". For ADDIN
			// the object name is appended to the key, so each add-in's properties are cached
			// separately.
			string key = m_Class + "-" + m_Where;
			if (m_Class == "ADDIN")
			{
				key += _ObjectMetadata.Object.Name;
			}

			if (loadedGroups.ContainsKey(key))
			{
				ArrayList properties = loadedGroups[key] as ArrayList;
				foreach (Property prop in properties)
				{
					if (prop != null)
					{
						PropertyInstance p = new PropertyInstance();
						p.IsVisible = prop.IsVisible;
						p.Name = prop.Name;
						p.Value = prop.DefaultValue;
						_ObjectMetadata.Properties.Add(p);
					}
				}
			}
			else
			{
				ArrayList properties = new ArrayList();
				foreach (AddInDefinition addin in addins)

				{
					// When CurrentPath is set, the add-in's file name overrides its configured
					// name for the ADDIN comparison below.
					string addinName = addin.Configuration.Name.Trim();
					if(addin.CurrentPath!=null && addin.CurrentPath.Length>0)
						addinName = System.IO.Path.GetFileNameWithoutExtension(addin.CurrentPath);
					if(addin.Metadata!=null && addin.Metadata.Properties!=null)
					{
						// For ADDIN objects, only the add-in whose name equals the trimmed object
						// name contributes. For every other class, all add-ins do.
						if(!(m_Class==ObjectClass.ADDIN.ToString() && addinName!=_ObjectMetadata.Object.Name.Trim()))
						{
							foreach (PropertiesGroup propG in addin.Metadata.Properties)
							{
								if (propG != null)
								{
									// Turning null into an empty string lets an object built with
									// an empty location match groups that have no ApplyIn. This
									// assignment writes back into the shared definition object.
									if (propG.ApplyIn == null) 
									{
										propG.ApplyIn = "";
									}
									if (string.Compare(propG.ApplyTo, m_Class, true) == 0 && string.Compare(propG.ApplyIn, m_Where, true) == 0)
									{
										if (propG.Properties != null)
										{
											foreach (Property prop in propG.Properties)
											{
												if (prop != null)
												{
													properties.Add(prop);
													PropertyInstance p = new PropertyInstance();
													p.IsVisible = prop.IsVisible;
													p.Name = prop.Name;
													p.Value = prop.DefaultValue;
													_ObjectMetadata.Properties.Add(p);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// The list is stored even when empty, so a key with no matching properties is not
				// scanned again.
				loadedGroups[key] = properties;
			}
		}

		public override void BuildRelatedMetadata()
		{

		}


		public ObjectMetadata ObjectMetadata
		{
			get
			{
				return _ObjectMetadata;
			}
		}
	}
}
