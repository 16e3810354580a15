/*
 * Builds an in-memory catalog of business objects from a compiled assembly that embeds a
 * Framework.xml resource, optionally paired with a referenced second assembly that holds the
 * DataSet classes. Each constructor ends in Initialize, which resolves the namespaces, finds the
 * second assembly, creates one FrameworkObject per exported DataSet subclass, loads each object's
 * XSD metadata, wires enums, relations, lookups and foreign-key prompts across objects, and
 * finally drops failed objects from ObjectCollection. Most per-object failures are recorded on the
 * object as HasError and ErrorMessage instead of being thrown, so later steps skip that object and
 * only its first message survives. When an assembly is not kept, type and resource lookups load it
 * again from its stored path. A static CurrentBusinessFramework slot holds one shared instance.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using Vallevan.AddIns.Definition;
using Vallevan.Layouts;
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.Metadata;
using Vallevan.Metadata.SerializedInfo;
using Vallevan.Metadata.Designers;

namespace Vallevan.Metadata
{
	[Serializable]
	[TypeConverter(typeof(Vallevan.Metadata.Designers.BusinessFrameworkTypeConverter))]
	[EditorAttribute(typeof(Vallevan.Metadata.Designers.BusinessFrameworkEditor), typeof(UITypeEditor))]
	public class BusinessFramework
	{	
		/// <summary>
		/// Name of the embedded resource whose presence marks an assembly as a business framework;
		/// GetResourceStream matches it case-insensitively, or as a '.'-prefixed part of a longer
		/// resource name.
		/// </summary>
		private const string frameworkXML = "Framework.xml";
		
		/// <summary>
		/// Backing field of CurrentBusinessFramework; static, so one value is shared by all code in
		/// the application domain, and only the property setter changes it.
		/// </summary>
		private static BusinessFramework m_CurrentBusinessFramework = null;
		
		// Not copied to other domains, which load it again from frameworkAssemblyPath.
		[NonSerialized]
		private Assembly frameworkAssembly;

		/// <summary>
		/// Until SetFrameworkObjects runs this is the same array as objectsErrorsCollection, so
		/// every loading step must check HasError itself.
		/// </summary>
		private FrameworkObject[] objectCollection;					//Objects loaded without errors
		private FrameworkObject[] objectsErrorsCollection;			//All Objects , including objects with Errors

		/// <summary>
		/// Namespace of the exported type named IConfigurationProvider, or empty when there is
		/// none; it is the second prefix tried by GetFrameworkObjectType.
		/// </summary>
		private string frameworkNamespace;							//ObjectsEditor namespace
		/// <summary>
		/// Equals frameworkNamespace unless a second assembly is in use, in which case it is the
		/// namespace of that assembly's DataAdapterFactory type; it is the third prefix tried by
		/// type lookups.
		/// </summary>
		private string frameworkDataSetsNamespace;					//Assembly With DataSets Namespace. This assembly could be the same as 
                                                                    //Business Objects Assembly or not 

		private string frameworkAssemblyPath;						//For creating project templates

		#region Second Assembly (If Metadata Project Is 2 project separated)

		/// <summary>
		/// Stored only when the constructor is asked to keep assemblies; otherwise
		/// FrameworkDataSetsAssembly and the lookups load it again from
		/// secondFrameworkAssemblyPath.
		/// </summary>
		[NonSerialized]
		private Assembly secondFrameworkAssembly;
		/// <summary>
		/// Non-empty only when a second assembly is in use; IsTwoProjectBusinessFramework and every
		/// second-assembly fallback key off this value.
		/// </summary>
		private string secondFrameworkAssemblyPath;
		
		#endregion


		/// <summary>
		/// Set during deserialization when any DataSet class lacks the Serializable mark; nothing
		/// in this class sets it back to false.
		/// </summary>
		private bool m_IsSmartDevice;

        /// <summary>
        /// Keyed by the EnumerationType string of attributes, with EnumInfoString values built by
        /// SaveEnum; LoadObjectsEnumAndRelations creates it anew.
        /// </summary>
        [XmlIgnore]
        private Hashtable enumsInfoString;

        /// <summary>
        /// Same keys as enumsInfoString, each mapped to the attribute's ClrType written as text.
        /// </summary>
        [XmlIgnore]
        private Hashtable enumsInfoStringClrType;

		/// <summary>
		/// Replaced by an empty table on each LoadObjectsMetadata call; read through Domains and
		/// GetDomain.
		/// </summary>
		[XmlIgnore]
		private System.Collections.Hashtable domains;
		
		#region Constructors
	
		/// <summary>
		/// Uses the assembly that defines the runtime type of the given object; that assembly is
		/// not kept, so later lookups load it from its path.
		/// </summary>
		public BusinessFramework( object framework )
			: this( framework.GetType().Assembly )
		{
		}

		/// <summary>
		/// Same as the object overload, but lets the caller keep the assembly reference.
		/// </summary>
		public BusinessFramework( object frameworkObject, bool keepAssembly )
			: this( frameworkObject.GetType().Assembly, keepAssembly )
		{
		}

		/// <summary>
		/// Loads the assembly from the given path and initializes without keeping it, so every
		/// later type or resource lookup loads it again from this path.
		/// </summary>
		public BusinessFramework( string frameworkAssemblyPath )
		{
			this.frameworkAssemblyPath = frameworkAssemblyPath;
			
			Assembly frameworkAssembly = Assembly.LoadFrom(frameworkAssemblyPath);
			Initialize( frameworkAssembly, false);
		}

		/// <summary>
		/// The assembly's CodeBase URI becomes a local path through GetAssemblyPath. The assembly
		/// is stored only when keepAssembly is true, and the same flag makes CheckTwoProject store
		/// a second assembly it finds.
		/// </summary>
		public BusinessFramework( Assembly frameworkAssembly, bool keepAssembly )
		{
			if(keepAssembly)
			{
				this.frameworkAssembly = frameworkAssembly;
			}

			this.frameworkAssemblyPath = BusinessFramework.GetAssemblyPath(frameworkAssembly.CodeBase);

			Initialize( frameworkAssembly, keepAssembly );
		}

		/// <summary>
		/// CodeBase gives the stored path; neither this assembly nor a found second assembly is
		/// kept.
		/// </summary>
		public BusinessFramework( Assembly frameworkAssembly )
		{
			this.frameworkAssemblyPath = BusinessFramework.GetAssemblyPath(frameworkAssembly.CodeBase);

			Initialize( frameworkAssembly, false);
		}
		/// <summary>
		/// Uses a caller-supplied second assembly instead of searching references, and its Location
		/// becomes the data-set path. This form skips the Framework.xml check and stores neither
		/// assembly, so lookups load both from their paths.
		/// </summary>
		public BusinessFramework(Assembly frameworkAssembly, Assembly secondFrameworkAssembly)
		{
			this.frameworkAssemblyPath = BusinessFramework.GetAssemblyPath(frameworkAssembly.CodeBase);
			this.secondFrameworkAssemblyPath = secondFrameworkAssembly.Location;
			Initialize( frameworkAssembly, secondFrameworkAssembly);
		}
		/// <summary>
		/// Takes the path explicitly instead of reading CodeBase. AssemblyResolve is hooked before
		/// Initialize so that dependencies needed while DataSet instances are created are found
		/// beside that path. The hook stays active until RemoveAssemblyResolve is called.
		/// </summary>
		public BusinessFramework(Assembly frameworkAssembly, bool keepAssembly, string assemblyPath)
		{
			if(keepAssembly)
			{
				this.frameworkAssembly = frameworkAssembly;
			}

			this.frameworkAssemblyPath = assemblyPath;
			
			System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			
			Initialize( frameworkAssembly, keepAssembly );
		}
		/// <summary>
		/// Combines the explicit-path and two-assembly forms: both assemblies are stored when
		/// keepAssembly is true, the resolver is hooked, and initialization skips both the marker
		/// check and the reference search.
		/// </summary>
		public BusinessFramework(Assembly frameworkAssembly, Assembly secondFrameworkAssembly, bool keepAssembly, string assemblyPath, string secondAssemblyPath)
		{
			if(keepAssembly)
			{
				this.frameworkAssembly = frameworkAssembly;
				this.secondFrameworkAssembly = secondFrameworkAssembly;
			}

			this.frameworkAssemblyPath = assemblyPath;
			this.secondFrameworkAssemblyPath = secondAssemblyPath;
			
			System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			Initialize( frameworkAssembly, secondFrameworkAssembly);
		}

		/// <summary>
		/// Unhooks the handler added by the path-taking constructors. Delegate equality compares
		/// target and method, so this new delegate removes the one this instance registered.
		/// </summary>
		public void RemoveAssemblyResolve()
		{
			System.AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		~BusinessFramework()
		{
		}

		
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string assemblyPath = args.Name;

            string[] aux = assemblyPath.Split(',');
            assemblyPath = aux[0];
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(frameworkAssemblyPath);
            string asmPath = System.IO.Path.Combine(fileInfo.Directory.FullName, assemblyPath + ".dll");

            if (System.IO.File.Exists(asmPath))
            {
                return ReflectionAssemblyHelper.LoadLocalAssembly(System.IO.Path.GetFileNameWithoutExtension(asmPath), System.IO.Path.GetDirectoryName(asmPath));
            }
            else
            {
                return null;
            }

        }


        private void LoadReferencesAssemblyLocal(Assembly _frameworkAssembly)
        {
            foreach (AssemblyName assemblyName in _frameworkAssembly.GetReferencedAssemblies())
            {
                Assembly _frameworkAssembly2 = null;

                if (assemblyName.FullName != null)
                {
                    String path = "";

                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(frameworkAssemblyPath);
                    path = System.IO.Path.Combine(fileInfo.Directory.FullName, assemblyName.Name + ".dll");
                    
                    if (System.IO.File.Exists(path))
                    {
                        _frameworkAssembly2 = ReflectionAssemblyHelper.LoadLocalAssembly(System.IO.Path.GetFileNameWithoutExtension(path), System.IO.Path.GetDirectoryName(path));
                        path = BusinessFramework.GetAssemblyPath(path);

                        if (!IsVallevanAssembly(_frameworkAssembly2) && System.IO.File.Exists(path))
                        {
                            _frameworkAssembly2 = Assembly.LoadFrom(path);
                        }
                    } 
                }
            }         
        }

        #endregion

        #region fields
        /// <summary>
        /// No constructor sets this; callers assign it, and SelectBusinessFramework only reads it
        /// as a fallback.
        /// </summary>
        [XmlIgnore]
        public static BusinessFramework CurrentBusinessFramework
        {
            get
            {
                return m_CurrentBusinessFramework;
            }

            set
            {
                m_CurrentBusinessFramework = value;
            }
        }


        public String Namespace
        {
            get 
            {
                return this.frameworkNamespace;
            }
        }
        
        public String NamespaceDataSets
        {
            get
            {
                return this.frameworkDataSetsNamespace;
            }
        }

        public String FrameworkAssemblyPath
        {
            get
            {
                return this.frameworkAssemblyPath;
            }
        }

        /// <summary>
        /// File name of the primary assembly without its extension, computed from the stored path
        /// on each read.
        /// </summary>
        public String FrameworkAssemblyName
        {
            get
            {
                return GetAssemblyName(this.frameworkAssemblyPath);
            }
        }

        /// <summary>
        /// Returns the kept assembly, or runs LoadFrom on frameworkAssemblyPath on every read when
        /// the field is null because it was not kept or was not serialized.
        /// </summary>
        [XmlIgnore]
        public Assembly FrameworkAssembly
        {
            get
            {
                if(frameworkAssembly != null)
                {
                    return this.frameworkAssembly;
                }
                else
                {
                    Assembly temp = System.Reflection.Assembly.LoadFrom(frameworkAssemblyPath);
                    return temp;
                }

            }
        }

        #region Second Assembly (If Metadata Project Is 2 project separated)
        
        public String SecondFrameworkAssemblyPath
        {
            get
            {
                return this.secondFrameworkAssemblyPath;
            }
        }

        /// <summary>
        /// Null, not an empty string, when there is no second path.
        /// </summary>
        public String SecondFrameworkAssemblyName
        {
            get
            {
                if(this.secondFrameworkAssemblyPath!=null && this.secondFrameworkAssemblyPath!="")
                {
                    return GetAssemblyName(this.secondFrameworkAssemblyPath);
                }

                return null;
            }
        }
        /// <summary>
        /// Null for single-assembly frameworks, even though their DataSet types then live in the
        /// primary assembly; otherwise the kept second assembly, or a fresh LoadFrom of its path.
        /// </summary>
        public Assembly FrameworkDataSetsAssembly
        {
            get
            {
                if(this.IsTwoProjectBusinessFramework)
                {
                    if(this.secondFrameworkAssembly != null)
                    {
                        return this.secondFrameworkAssembly;
                    }
                    else
                    {
                        Assembly temp = System.Reflection.Assembly.LoadFrom(secondFrameworkAssemblyPath);
                        return temp;
                    }
                }
                
                return null;
            }
        }

        /// <summary>
        /// True when the primary assembly embeds Framework.xml; the probe stream is closed at once.
        /// </summary>
        public bool IsVallevanBusinessFramework
        {
            get
            {
                Assembly assembly = FrameworkAssembly;
                Stream sr = GetResourceStream(assembly, frameworkXML);
                
                if(sr != null)
                {
                    sr.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Depends only on the path, so it is true even when the second assembly itself was not
        /// kept.
        /// </summary>
        public bool IsTwoProjectBusinessFramework
        {
            get
            {
                if(this.secondFrameworkAssemblyPath != null && this.secondFrameworkAssemblyPath!="")
                {                    
                    return true;
                }
                
                return false;
            }
        }

        #endregion

        public bool IsSmartDevice
        {
            get
            {
                return m_IsSmartDevice;
            }
        }
		#endregion


		#region Check Two Project

		/// <summary>
		/// Check if Business Objects and Metadata are separated in 2 project
		/// </summary>
		private Assembly CheckTwoProject(Assembly frameworkAssembly, bool keepAssembly)
		{
			// A DataAdapterFactory type reachable from the primary assembly means the data sets
			// live there. frameworkNamespace is already set by Initialize, so its prefix is tried
			// too. Only the primary assembly is searched, because the second path is still unset
			// at this point.
			if(this.GetFrameworkObjectType("DataAdapterFactory") != null) //assembly with DataAdapterFactory is in the same place as IConfigurationProvider
			{
				return null; //exist a Types called DataAdapterFactory in the same assembly
			}

			// Otherwise the first referenced assembly found as '<name>.dll' in the primary
			// assembly's folder that embeds Framework.xml becomes the second assembly. References
			// missing from that folder are skipped. Its path is recorded in both branches so that
			// later lookups can load it again.
			foreach(AssemblyName assemblyName in frameworkAssembly.GetReferencedAssemblies())
			{
				Assembly frameworkAssembly2 = null;

				if(assemblyName.FullName != null)
				{
					String path = "";

					// When assemblies are kept, the helper loads the file and the stored path is
					// normalised; when they are not, LoadFrom is used and the path stays as built.
					if(keepAssembly)
					{
						System.IO.FileInfo fileInfo = new System.IO.FileInfo(frameworkAssemblyPath);
						path = fileInfo.Directory.FullName + "\\" + assemblyName.Name + ".dll";
						if( System.IO.File.Exists(path))
						{
                            frameworkAssembly2 = ReflectionAssemblyHelper.LoadLocalAssembly(System.IO.Path.GetFileNameWithoutExtension(path), System.IO.Path.GetDirectoryName(path));
							path = BusinessFramework.GetAssemblyPath(path);
						}
					} 
					else
					{
						System.IO.FileInfo fileInfo = new System.IO.FileInfo(frameworkAssemblyPath);
						path = fileInfo.Directory.FullName + "\\" + assemblyName.Name + ".dll";
						if( System.IO.File.Exists(path))
						{
							frameworkAssembly2 = Assembly.LoadFrom(path);
						}
					}
				
					if(IsVallevanAssembly(frameworkAssembly2))
					{
						if(keepAssembly)
						{
							this.secondFrameworkAssembly = frameworkAssembly2;
						}

						this.secondFrameworkAssemblyPath = path;
						
						return frameworkAssembly2;
					}
				}
			}

			return null;
		}
		
		/// <summary>
		/// Accepts null. An assembly counts only if GetResourceStream finds Framework.xml in it.
		/// </summary>
		private bool IsVallevanAssembly(Assembly assembly)
		{
			if(assembly == null)
			{
				return false;
			}
			Stream sr = GetResourceStream(assembly, frameworkXML);
			if(sr != null)
			{
				sr.Close();
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion
		
		#region Initialize

		/// <summary>
		/// The steps run in a fixed order. The primary namespace must exist before CheckTwoProject
		/// and DeserializeObject resolve types by prefix. Objects must exist before their metadata
		/// and relations are loaded. SetFrameworkObjects runs last so that it removes every object
		/// marked as failed by the earlier steps.
		/// </summary>
		private void Initialize(Assembly frameworkAssembly, bool keepAssembly)
		{
			// An assembly without the marker resource aborts construction with an exception
			// instead of producing an empty catalog.
			if(!IsVallevanAssembly(frameworkAssembly))
			{
				throw new Exception("Assembly is not a ValleVan Business Framework. Resource file " + frameworkXML + " not found. ");
			}
			frameworkNamespace = GetFrameworkNamespaceFromType(frameworkAssembly,"IConfigurationProvider");
		

			Assembly secondAssembly = CheckTwoProject(frameworkAssembly, keepAssembly);
 
            
			if(secondAssembly != null)
			{
				frameworkDataSetsNamespace = GetFrameworkNamespaceFromType(secondAssembly, "DataAdapterFactory");
			}
			else
			{
				frameworkDataSetsNamespace = this.frameworkNamespace;
			}

			this.DeserializeObject(frameworkAssembly, secondAssembly);
			this.LoadObjectsMetadata(frameworkAssembly, secondAssembly);
			this.SetFrameworkObjects(frameworkAssembly, secondAssembly);
		}

		/// <summary>
		/// Variant for an already known second assembly: there is no marker check and no reference
		/// search, and the rest of the sequence is the same.
		/// </summary>
		private void Initialize(Assembly frameworkAssembly, Assembly secondFrameworkAssembly)
		{
			frameworkNamespace = GetFrameworkNamespaceFromType(frameworkAssembly,"IConfigurationProvider");

            
			if(secondFrameworkAssembly != null)
			{
				frameworkDataSetsNamespace = GetFrameworkNamespaceFromType(secondFrameworkAssembly, "DataAdapterFactory");
			}
			else
			{
				frameworkDataSetsNamespace = this.frameworkNamespace;
			}

			this.DeserializeObject(frameworkAssembly, secondFrameworkAssembly);
			this.LoadObjectsMetadata(frameworkAssembly, secondFrameworkAssembly);
			this.SetFrameworkObjects(frameworkAssembly, secondFrameworkAssembly);
		}

		#endregion

		private string GetFrameworkNamespaceFromInterfase(Assembly frameworkAssembly, string compareType)
		{
			foreach(Type t in frameworkAssembly.GetExportedTypes())
			{
				//if BaseFrameworkTest 
				if(t.BaseType != null && t.BaseType.FullName.Equals(compareType))
				{
					return t.Namespace;
				}
				else 
				{
					//else if Framework from BaseFrameworkTest  
					Type[] interfaces = t.FindInterfaces(Module.FilterTypeNameIgnoreCase,compareType);
					if(interfaces.Length > 0)
					{
						return t.Namespace;
					}
				}
			}
			return "";
		}
		/// <summary>
		/// Returns the namespace of the first exported type whose simple name equals compareType
		/// exactly (case-sensitive), or an empty string when there is none. For a type declared as
		/// Shop.Data.IConfigurationProvider and compareType 'IConfigurationProvider', the result is
		/// 'Shop.Data'.
		/// </summary>
		private string GetFrameworkNamespaceFromType(Assembly frameworkAssembly, string compareType)
		{
			foreach(Type t in frameworkAssembly.GetExportedTypes())
			{
				if(t.Name.Equals(compareType))
				{
					return t.Namespace;
				}
			}
			return "";
		}
		private string BaseNamespace(string myNamespace)
		{
			int pos = myNamespace.IndexOf(".");
			if(pos>0)
			{
				return myNamespace.Substring(0,pos);
			}
			else
			{
				return myNamespace;
			}
		}
		/// <summary>
		/// Resets the domain table, then loads per-object XSD metadata, then cross-object enums and
		/// relations, and finally derived relations, lookups and prompts. Each step relies on the
		/// one before.
		/// </summary>
		private void LoadObjectsMetadata(Assembly frameworkAssembly, Assembly secondAssembly)
		{
			this.domains = new System.Collections.Hashtable();

			this.LoadObjectsMetadataFromXsd(frameworkAssembly, secondAssembly);
			this.LoadObjectsEnumAndRelations();
			this.LoadObjectsAddFilterByThisRelations();
		}

		/// <summary>
		/// The XSD resource is looked up by XsdFileName in the primary assembly first, then in the
		/// second. Objects already in error are still tried, but their first error message is kept.
		/// </summary>
		private void LoadObjectsMetadataFromXsd(Assembly frameworkAssembly, Assembly secondAssembly)
		{
			Stream resource;

			foreach(FrameworkObject fo in objectCollection)
			{
				resource = GetResourceStream(frameworkAssembly,fo.XsdFileName + ".xsd");
				if(resource == null && secondAssembly != null)
				{
					resource = GetResourceStream(secondAssembly,fo.XsdFileName + ".xsd");
				}
				if(resource == null)
				{
					if(!fo.HasError)
					{
						fo.HasError = true;
						fo.ErrorMessage = "Error Loading Metadata Objects. Resource file " + fo.XsdFileName + ".xsd not found. ";
					}
				}
				else
				{
					try
					{
						fo.Metadata = new Metadata(resource,fo);
					}
					catch(Exception ex)
					{
						if(!fo.HasError)
						{
							fo.HasError = true;
							fo.ErrorMessage = "Error Creating Metadata Object " + fo.DataSetName + " . " + ex.Message;
						}
					}						
					// Closed whether or not parsing succeeded.
					resource.Close();
				}
			}
		}

		/// <summary>
		/// Derives filter relations repeatedly, because relations added in one pass can produce
		/// more in the next. At most 10 passes run, which bounds cyclic chains. Then lookups are
		/// matched to relations and, last, prompts are chosen.
		/// </summary>
		private void LoadObjectsAddFilterByThisRelations()
		{
			bool more = true;
			int anticycle = 0;
			while(more && anticycle < 10)
			{
				more = false;
				anticycle++;
				foreach(FrameworkObject fo in objectCollection)
				{
					if(!fo.HasError)
					{
						try
						{
							// Once any object in this pass gains a relation, more stays true until
							// the pass ends.
							more = this.AddFilterByThisRelations(fo) ? true : more;
						}
						catch(Exception ex)
						{
							if(!fo.HasError)
							{
								fo.HasError = true;
								fo.ErrorMessage = "Cannot Load " + fo.ObjectName + " Relations. " + ex.Message;
							}
						}
					}
				}
			}
			// Calculate For Each Object Related Lookups
			int maxKeys;
			// Relations are visited grouped by foreign-key count. With relations of 2, 1 and 2
			// keys, maxKeys is 2: pass 1 visits the single-key relation and pass 2 the other two.
			// A relation with no keys is never visited.
			foreach(FrameworkObject fo in objectCollection)
			{
				if(!fo.HasError)
				{
					try
					{
						maxKeys = 0;
						foreach(ManyToOne rel in fo.Metadata.ManyToOneCollection.Values)
						{
							maxKeys = Math.Max(rel.ForeignKeys.Count,maxKeys);
						}
						for(int i=1;i <= maxKeys;i++)
						{
							foreach(ManyToOne rel in fo.Metadata.ManyToOneCollection.Values)
							{
								if(rel.ForeignKeys.Count == i)
								{
									this.SetRelatedLookup(fo,rel);
								}
							}
						}
						// Lookups still without a matching relation get one built from their data
						// provider's default business component.
						this.AddManyToOneToNotRelatedLookup(fo);
					}
					catch(Exception ex)
					{
						if(!fo.HasError)
						{
							fo.HasError = true;
							fo.ErrorMessage = "Cannot Load " + fo.ObjectName + " Relations. " + ex.Message;
						}
					}
				}
			}
			LoadObjectsSetPromptsRelations();
		}

		/// <summary>
		/// Public so that prompts can be recomputed after relations change. All prompts of an
		/// object are cleared first, then chosen relation by relation in increasing key count, so
		/// choices for smaller relations steer the larger ones. Example, with no read-only keys:
		/// relation A keyed by CountryId and relation B keyed by CountryId and CityId. A is handled
		/// first and takes CountryId; B then sees CountryId as A's prompt and takes CityId.
		/// </summary>
		public void LoadObjectsSetPromptsRelations()
		{
			int maxKeys ;
			foreach(FrameworkObject fo in objectCollection)
			{
				if(!fo.HasError)
				{
					try
					{
						maxKeys = 0;
						foreach(ManyToOne rel in fo.Metadata.ManyToOneCollection.Values)
						{
							maxKeys = Math.Max(rel.ForeignKeys.Count,maxKeys);
							// Clearing first matters because the selection treats a relation with
							// a prompt as claiming only that one key.
							rel.ForeignKeyPrompt = null;
							rel.ForeignKeyPromptVisibleOnForm = null;
						}
						for(int i=1;i <= maxKeys;i++)
						{
							foreach(ManyToOne rel in fo.Metadata.ManyToOneCollection.Values)
							{
								if(rel.ForeignKeys.Count == i)
								{
									this.SetPromptAttributeItem(fo,rel);
									this.SetPromptAttributeItemVisible(fo,rel);
								}
							}
						}
					}
					catch(Exception ex)
					{
						if(!fo.HasError)
						{
							fo.HasError = true;
							fo.ErrorMessage = "Cannot Load " + fo.ObjectName + " Relations. " + ex.Message;
						}
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// For each error-free object this registers enums of level and parameter attributes and
		/// links levels back to the object. It also adds data-provider relations for multi-key
		/// components, resolves relation and lookup targets, drops foreign table items the target
		/// lacks, and builds attribute pairs. An exception marks only that object as failed and
		/// skips its remaining steps.
		/// </summary>
		private void LoadObjectsEnumAndRelations()
		{            
            // Both enum tables start empty here, so enums registered by an earlier load are
            // discarded.
            enumsInfoString = new System.Collections.Hashtable();
            enumsInfoStringClrType = new System.Collections.Hashtable();

			ManyToOne rel;
			ArrayList toRemove;
			
			foreach(FrameworkObject fo in objectCollection)
			{
				if(!fo.HasError)
				{
					//Load Enums and Levels.FrameworkObject
					foreach(Level lvl in fo.Metadata.Levels)
					{
						LoadLevelEnums(lvl);
						lvl.FrameworkObject = fo;

						// Flags the provider as used for a tree display.
						if(lvl.DataProviderForTreeDisplay != null)
						{
							lvl.DataProviderForTreeDisplay.IsUsedAsTree = true;
						}
					}

                    //Load Enums for Data Providers parameters
                    if (fo.ObjectType == ObjectType.DataProvider)
                    {
                        LoadParametersEnums(fo);
                    }

					// Must run before relation targets are resolved below, so that the relations
					// it adds are wired as well.
					AddRelationsWithMultipleKeysToDP(fo);

					try
					{
						foreach(ManyToOne objLink in fo.Metadata.ManyToOneCollection.Values)
						{
							//Load FrameworkObject
							objLink.BusinessComponentObject = FindFrameworkObjectByDataSetName(objLink.DataSet);
					
							//Load BusinessComponent AttributeRelation
							toRemove = new ArrayList();
							// Each foreign table item is matched in the target by its
							// supertype-or-item name, then by plain name. Unmatched items are
							// collected and removed after the loop, because removing them while
							// enumerating would break the enumeration.
							foreach(AttributeItem att in objLink.ForeignTableItems)
							{
								AttributeItem attRel = objLink.BusinessComponentObject.FindAttributeByName(att.GetSuperTypeOrItem); 
                                if (attRel == null)
                                {
                                    attRel = objLink.BusinessComponentObject.FindAttributeByName(att.Name);
                                }
                            
								if(attRel==null)
								{
									toRemove.Add(att);
								}
							}
							foreach(AttributeItem att in toRemove)
							{
								objLink.ForeignTableItems.Remove(att);
							}
						}
						//Set Relations
						foreach(ManyToOne objLink in fo.Metadata.ManyToOneCollection.Values)
						{
							// Runs after pruning, so pairs are built only for foreign table items
							// that have a counterpart; keys and primary-key items are paired even
							// when the counterpart is missing.
							SetManyToOneAttributeRelations(objLink);
						}

						foreach(OneToMany objLink in fo.Metadata.OneToManyCollection)
						{
							//Load FrameworkObject
							objLink.BusinessComponentObject = FindFrameworkObjectByDataSetName(objLink.DataSet);
						}

						// The provider is matched by object name, ignoring case; an unknown name
						// leaves DataProviderObject null.
						foreach(LookupInfo lookupInfo in fo.Metadata.LookupInfoCollection)
						{
							//Load FrameworkObject
							lookupInfo.DataProviderObject = FindFrameworkObjectByName(lookupInfo.DataProvider);
							if(lookupInfo.DataProviderObject != null)
							{
								lookupInfo.DataProviderObject.IsUsedInLookup = true;
							}
						}

						// The foreign-key provider keeps the first object that set it as default
						// business component; later objects do not overwrite it.
						if(fo.DataProviderForForeignKeys != null)
						{
							fo.DataProviderForForeignKeys.IsDataProviderForForeignKeys = true;
							if(fo.DataProviderForForeignKeys.CustomProperties["DefaultBusinessComponent"] == null)
							{
								fo.DataProviderForForeignKeys.CustomProperties["DefaultBusinessComponent"] = fo.ObjectName;
							}
						}
						
						// Object links get the same target resolution and attribute pairing as
						// many-to-one relations.
						foreach(ManyToOne objLink in fo.Metadata.ObjectLinksCollection.Values)
						{
							//Load FrameworkObject
							objLink.BusinessComponentObject = FindFrameworkObjectByDataSetName(objLink.DataSet);
						}
						//Set Relations
						foreach(ManyToOne objLink in fo.Metadata.ObjectLinksCollection.Values)
						{
							SetManyToOneAttributeRelations(objLink);
						}
					}
					catch(Exception ex)
					{
						if(!fo.HasError)
						{
							fo.HasError = true;
							fo.ErrorMessage = "Cannot Load " + fo.ObjectName + " Relations. " + ex.Message;
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends one AttributeRelation per foreign key, foreign table item and foreign
		/// primary-key item. Each pairs the local attribute with the target's attribute found by
		/// supertype-or-item name, then by plain name, and the second attribute is null when
		/// neither name matches. A null BusinessComponentObject makes this throw, and the caller
		/// turns that into an object error.
		/// </summary>
		private static void SetManyToOneAttributeRelations(ManyToOne rel)
		{
			AttributeItem attRel ;
			AttributeRelation tempAttRelation ;

			foreach(AttributeItem att in rel.ForeignKeys)
			{
				attRel = rel.BusinessComponentObject.FindAttributeByName(att.GetSuperTypeOrItem);
                if (attRel == null)
                {
                    attRel = rel.BusinessComponentObject.FindAttributeByName(att.Name);
                }
                tempAttRelation = new AttributeRelation(att,attRel);
				rel.ForeignKeysRelations.Add(tempAttRelation);
			}

			foreach(AttributeItem att in rel.ForeignTableItems)
			{
				attRel = rel.BusinessComponentObject.FindAttributeByName(att.GetSuperTypeOrItem);
                if (attRel == null)
                {
                    attRel = rel.BusinessComponentObject.FindAttributeByName(att.Name);
                }
				tempAttRelation = new AttributeRelation(att,attRel);
				
				rel.ForeignTableItemsRelations.Add(tempAttRelation);
			}
			foreach(AttributeItem att in rel.ForeignTablePrimaryKey)
			{
				attRel = rel.BusinessComponentObject.FindAttributeByName(att.GetSuperTypeOrItem);
                if (attRel == null)
                {
                    attRel = rel.BusinessComponentObject.FindAttributeByName(att.Name);
                }
				tempAttRelation = new AttributeRelation(att,attRel);
				
				rel.ForeignTablePrimaryKeyRelations.Add(tempAttRelation);
			}
		}

		/// <summary>
		/// Reads optional layout files from a Metadata folder beside the project folder: for
		/// project path C:\Src\Shop.Bf and object Order the file is
		/// C:\Src\Shop.Bf\..\Metadata\Order.xml, that is C:\Src\Metadata\Order.xml. Only error-free
		/// objects are visited. A missing file is skipped, and a file that fails to load or parse
		/// is traced and skipped without affecting other objects.
		/// </summary>
		public void LoadObjectsLayouts(string businessFrameworkProjectPath)
		{
			//Finding the xml files in the metadata folder
			string metadataDirectory = System.IO.Path.Combine(businessFrameworkProjectPath, @"..\Metadata");
			foreach(FrameworkObject fo in this.objectCollection)
			{
				string metadataFile = System.IO.Path.Combine(metadataDirectory, fo.ObjectName + ".xml");
				//Does it exist?
				if (System.IO.File.Exists(metadataFile))
				{
					//Loading the xml data and trying to load the first child
					XmlDocument layoutXml = new XmlDocument();
					// With no resolver, external resources referenced by the file are not
					// resolved.
					layoutXml.XmlResolver = null;
					try
					{
						layoutXml.Load(new StreamReader( metadataFile, System.Text.Encoding.Default));
						XmlNode metadataNode = layoutXml.SelectSingleNode("/Metadata/DKL_LAYOUT");
						//gave one, trying to load the layout data
						if (metadataNode != null)
						{
							Dictionary<string, CanvasItem> canvasItems = new Dictionary<string,CanvasItem>();
							Dictionary<string, LevelItem> levelItems = new Dictionary<string,LevelItem>();
							
							// An empty DKL_LAYOUT element leaves the levels without layouts.
							if (metadataNode.InnerText != null && metadataNode.InnerText.Length > 0)
							{
								#region Load using styles
								Vallevan.Layouts.Loader.LoadLayoutsFromString(metadataNode.InnerText, ref levelItems, ref canvasItems);
								#endregion
								//assigning layouts to levels
								foreach(Level lvl in fo.Levels)
								{
									// A canvas layout belongs to a level when its key starts with
									// the level name plus ':', ignoring case: for level Header,
									// 'header:Edit' matches but 'HeaderLines:Edit' does not. A
									// grid layout needs a key equal to the level name.
									foreach(string key in canvasItems.Keys)
									{
										if (key.StartsWith(lvl.LevelName + ":", true, null))
										{
											lvl.AddLayout(key, canvasItems[key]);
										}
									}
									foreach(string key in levelItems.Keys)
									{
										if (string.Compare(key, lvl.LevelName, true) == 0)
										{
											lvl.AddGridLayout(key, levelItems[key]);
										}
									}
								}
							}
						}
					}
					catch(Exception ex)
					{
						System.Diagnostics.Trace.TraceError("Could not load xml file:" + metadataFile + " " + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Case-insensitive match on ObjectName where the first hit wins, and null when there is
		/// none. After Initialize only error-free objects are searched; during loading, failed ones
		/// are searched too.
		/// </summary>
		public FrameworkObject FindFrameworkObjectByName(string objectName)
		{
			foreach(FrameworkObject fo in objectCollection)
			{
				if(fo.ObjectName.ToUpper() == objectName.ToUpper())
				{
					return fo;
				}
			}
			return null;
		}

		/// <summary>
		/// Several DataSet classes can share a DataSetName once msprop:DataSetName overrides it.
		/// The object whose XSD file name also equals the name is therefore preferred; otherwise
		/// the first object with that DataSetName is returned. Comparisons are case-sensitive, and
		/// the result is null when nothing matches.
		/// </summary>
		public FrameworkObject FindFrameworkObjectByDataSetName(string dataSetName)
		{
			foreach(FrameworkObject fo in objectCollection)
			{
				if(fo.DataSetName == dataSetName && fo.XsdFileName == dataSetName)
				{
					return fo;
				}
			}
			foreach(FrameworkObject fo in objectCollection)
			{
				if(fo.DataSetName == dataSetName)
				{
					return fo;
				}
			}
			return null;
		}

		#region Deserialize

		/// <summary>
		/// Creates one FrameworkObject per exported type that derives directly from DataSet, taken
		/// from the second assembly when there is one. Descriptive values come from the DataSet's
		/// extended properties or, when ObjectType is missing there, from attributes on the XSD's
		/// first schema element. Creation problems are stored on the object rather than thrown; the
		/// objects are then sorted, and each loads its types.
		/// </summary>
		private void DeserializeObject(Assembly frameworkAssembly, Assembly secondFrameworkAssembly)
		{
			ArrayList fc = new ArrayList();
			
			Assembly frameworkAssemblyAux;

			if(secondFrameworkAssembly != null)
			{
				frameworkAssemblyAux = secondFrameworkAssembly;
			}
			else
			{
				frameworkAssemblyAux = frameworkAssembly;
			}

			foreach(Type t in frameworkAssemblyAux.GetExportedTypes())
			{
				// Only direct subclasses qualify; a class deriving from another typed DataSet is
				// skipped.
				if(t.BaseType != null && t.BaseType.FullName.Equals("System.Data.DataSet"))
				{
					string Name 					= t.Name;
					bool HasErr 					= false;
					string ErrMessage 				= "";
					string ObjectName			= "";
					string ObjectDescription 	= "";
					string ObjectType 			= "";
					string DataAdapterName 		= "";
					string DataAdapterInterfaceName = "";
					string FwkNameSpace = "";
					string DataSetNameSpace = "";
                    string XsdFileName = "";
                    string resType = "";
                    string tempDataSetName = "";

                    // Defaults used when no instance can be created: object name and XSD name both
                    // equal the class name.
                    ObjectName = Name;
                    DataSetNameSpace = t.Namespace;
                    XsdFileName = Name;
                    tempDataSetName = "";

					DataSet dataSetInstance = null;

					try	
					{
                        
						//Get From Aux Assembly
						dataSetInstance =(DataSet) this.GetFrameworkObjectInstance(Name, DataSetNameSpace);

					}
					catch(Exception ex)
					{
						// Constructor failures arrive wrapped, so the inner message is appended
						// when there is one.
						if(ex.InnerException != null)
						{
							HasErr = true;
							ErrMessage = "Cannot create " + Name + " object. \n " + ex.Message + " : " + ex.InnerException.Message;
						}
						else
						{
							HasErr = true;
							ErrMessage = "Cannot create " + Name + " object. \n  " + ex.Message;
						}
					}
					
					if(!HasErr)
					{					
						ObjectName 					= this.GetExtendedProperty(dataSetInstance,"ObjectName");
						ObjectDescription 			= this.GetExtendedProperty(dataSetInstance,"ObjectDescription");
						ObjectType 					= this.GetExtendedProperty(dataSetInstance,"ObjectType");
						DataAdapterName	 			= this.GetExtendedProperty(dataSetInstance,"DataAdapterName");
						DataAdapterInterfaceName 	= this.GetExtendedProperty(dataSetInstance,"DataAdapterInterfaceName");
						FwkNameSpace 			= this.GetExtendedProperty(dataSetInstance,"NameSpace");

                        tempDataSetName = dataSetInstance.Namespace; //just in case.

                        
                        // One DataSet class without the Serializable mark is enough to set the
                        // smart-device flag for the whole framework.
                        if (!dataSetInstance.GetType().IsSerializable)
                        {
                            this.m_IsSmartDevice = true;
                        }

						// Without an ObjectType property the values are read again from the XSD
						// root element. Every attribute read here except msprop:ObjectType must be
						// present: a missing one throws NullReferenceException, which is reported
						// with a message asking to rebuild the project.
						if(ObjectType == "")
						{
							//Try Again Override in Aux Not Work
                            Stream resource = GetResourceStream(frameworkAssemblyAux, Name + ".xsd");
							if(resource == null)
							{
								if(!HasErr)
								{
									HasErr = true;
									ErrMessage = "Error Loading Metadata Resources. Resource file " + Name + ".xsd not found. ";
								}
							}
							else
							{
								XmlNode node = GetNodeStructure(resource);
								if(node != null)
								{
									try
									{
									XmlNode n;
									// The data-set name comes from msprop:DataSetName, or from the
									// element's own name attribute when that property is absent.
									n = node.Attributes.GetNamedItem("msprop:DataSetName");
									if(n == null)
									{
										n = node.Attributes.GetNamedItem("name");
									}
									resType = n.Value;
									n = node.Attributes.GetNamedItem("msprop:DataAdapterName");
									DataAdapterName	 			= n.Value;
									n = node.Attributes.GetNamedItem("msprop:DataAdapterInterfaceName");
									DataAdapterInterfaceName 	= n.Value;
									n = node.Attributes.GetNamedItem("msprop:ObjectName");
									ObjectName 					= n.Value;
									n = node.Attributes.GetNamedItem("msprop:ObjectDescription");
									ObjectDescription 			= n.Value;
									n = node.Attributes.GetNamedItem("msprop:NameSpace");
									FwkNameSpace 			= n.Value;
									n = node.Attributes.GetNamedItem("msprop:ObjectType");
									if(n != null)
									{
										ObjectType 					= n.Value;
									}
									}
									catch(NullReferenceException)
									{
										HasErr = true;
										ErrMessage = "Cannot load object type info for " + Name + ". Please rebuild the ValleVan project";
									}
								}
							}
							// An ObjectType that is still empty after the XSD read also marks this
							// object as failed.
							if(!HasErr && ObjectType=="")
							{
								HasErr = true;
								ErrMessage = "Cannot load object type info for " + Name + ". Please rebuild the ValleVan project";
							}
						}
					}
					
					// When resType is set it replaces Name as the object's DataSetName; the
					// DataSet's DataSetName extended property is the last source tried.
					// XsdFileName keeps the class name in every case.
					if(!HasErr && resType == "")
					{
						resType = this.GetExtendedProperty(dataSetInstance,"DataSetName");
					}

					if(resType != "")
					{
						Name = resType;
					}
                    
					FrameworkObject tempFrameworkObject = new FrameworkObject( ObjectName, ObjectDescription,ObjectType,
											Name, XsdFileName, DataAdapterName, DataAdapterInterfaceName, FwkNameSpace, tempDataSetName,
											HasErr, ErrMessage);
					tempFrameworkObject.NameSpaceDataSet = DataSetNameSpace;

					fc.Add(tempFrameworkObject);
				}
			}

			// Sorted with FrameworkObjectSorter, then copied into one array that both collections
			// share until SetFrameworkObjects splits them.
			FrameworkObjectSorter sc = new FrameworkObjectSorter();
			fc.Sort(sc);
			
			FrameworkObject[] fa = new FrameworkObject[fc.Count];
			int i = 0;
			foreach(FrameworkObject fo in fc)
			{
				fa[i] = fo;
				i++;
			}
            
			this.objectsErrorsCollection = fa;
			this.objectCollection = fa;
			
			// Load runs on every object, including those already in error; a throw records a
			// message only if the object had none yet. BusinessFramework is assigned only after
			// Load succeeds.
			foreach(FrameworkObject fo in objectCollection)
			{
				try
				{
					fo.Load(this);
					fo.BusinessFramework = this;
				}
				catch(Exception ex)
				{
					if(!fo.HasError)
					{
						fo.HasError = true;
						fo.ErrorMessage = "Cannot Load " + fo.ObjectName + " types. Check if assembly is correct. " + ex.Message;
					}
				}
			}

		}
		
		/// <summary>
		/// Parses the XSD and returns the first xs:element directly under xs:schema, or null when
		/// there is none. Only the xs prefix is used by this query; the caller reads attributes by
		/// their qualified names. Parse errors are rethrown as a plain Exception that carries only
		/// the message.
		/// </summary>
		private XmlNode GetNodeStructure(Stream resourceXsd)
		{
			XmlNode node ;
			
			XmlDocument nodeXml = null;
			try
			{
				nodeXml = new XmlDocument();
				nodeXml.XmlResolver = null;
				nodeXml.Load(new StreamReader(resourceXsd,System.Text.Encoding.Default) );
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(nodeXml.NameTable);
			nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
			nsmgr.AddNamespace("dkdata", "http://schemas.example/XMLSchema");
			nsmgr.AddNamespace("msprop","urn:schemas-microsoft-com:xml-msprop");
			nsmgr.AddNamespace("user", "userdata.xsd");

			node = nodeXml.SelectSingleNode("/xs:schema/xs:element",nsmgr);

			return node;
		}

		/// <summary>
		/// Rebuilds ObjectCollection from the full list, keeping error-free objects in sorted
		/// order, while ObjectErrorsCollection keeps every object.
		/// </summary>
		private void SetFrameworkObjects(Assembly frameworkAssembly, Assembly secondFrameworkAssembly)
		{
			ArrayList controls = new ArrayList();
			foreach(FrameworkObject fo in this.objectsErrorsCollection)
			{
				if(!fo.HasError)
				{
					controls.Add(fo);
				}
			}

			FrameworkObjectSorter distinctSorter = new FrameworkObjectSorter();

			controls.Sort(distinctSorter);
			
			FrameworkObject[] objectsArray = new FrameworkObject[controls.Count];

			int i = 0;
			foreach(FrameworkObject fo in controls)
			{
				objectsArray[i] = fo;
				i++;
			}
			
			this.objectCollection = objectsArray;
		}
		
		/// <summary>
		/// Returns an empty string, not null, for a missing property, so callers compare against
		/// "".
		/// </summary>
		private string GetExtendedProperty(DataSet ds, string extendedProperty)
		{
			if(ds.ExtendedProperties[extendedProperty] != null)
			{
				return ds.ExtendedProperties[extendedProperty].ToString();
			}
			else
			{
				return "";
			}
		}

        /// <summary>
        /// Values list of an enum registered under this EnumerationType string; null when it is not
        /// registered.
        /// </summary>
        public ArrayList EnumValuesArray(string enumType)
        {
            if (enumsInfoString[enumType] != null)
            {
                return ((EnumInfoString)enumsInfoString[enumType]).EnumValuesList;
            }
            return null;
        }

        public EnumInfoString EnumInfo(string enumType)
        {
            if (enumsInfoString[enumType] != null)
            {
                return ((EnumInfoString)enumsInfoString[enumType]);
            }
            return null;
        }

        /// <summary>
        /// Dictionary where key is
        /// Enumeration ClrType and value is an EnumInfo object
        /// </summary>
        [XmlIgnore]
        public Hashtable EnumsInfo
        {
            get
            {
                return enumsInfoString;
            }
        }

        /// <summary>
        /// False before enums are loaded and when no level or parameter attribute uses an
        /// enumeration.
        /// </summary>
        public bool HasEnumsInfo
        {
            get
            {
                return ((enumsInfoString != null) && (enumsInfoString.Count > 0));
            }
        }


        [Obsolete("Property Obsolete, please use EnumsInfo ClrType instead.", false)]
        [XmlIgnore]
        
        public Hashtable EnumsInfoClrType
        {
            get
            {
                return this.enumsInfoStringClrType;
            }
        }

		[XmlIgnore]
		public Hashtable Domains
		{
			get
			{
				return this.domains;
			}
		}

		/// <summary>
		/// Null when the name is not in the table.
		/// </summary>
		public Domain GetDomain(string domainName)
		{
			if(domains[domainName] != null)
			{
				return (Domain)domains[domainName];
			}
			return null;
		}

        public FrameworkObject[] ObjectCollection
        {
            get
            {
                return this.objectCollection;
            }
        }

        /// <summary>
        /// Every object found, including failed ones, in sorted order.
        /// </summary>
        public FrameworkObject[] ObjectErrorsCollection
        {
            get
            {
                return this.objectsErrorsCollection;
            }
        }

		
		/// <summary>
		/// Finds a manifest resource in two passes. The first pass looks for an exact,
		/// case-insensitive match on the full name. Otherwise the name is prefixed with '.' and any
		/// resource containing it, case-sensitively, matches, so 'Order.xsd' finds
		/// 'Shop.Data.Order.xsd'. In both passes the last matching name wins. Returns null when
		/// nothing matches; the caller owns the returned stream.
		/// </summary>
		public Stream GetResourceStream(Assembly frameworkAssembly, string resourceName)
		{
			string[] resourcesName = frameworkAssembly.GetManifestResourceNames();
			string resourceFullName = "";
			int pos = -1;
			foreach(string rs in resourcesName)
			{
				if(rs.ToUpper(CultureInfo.InvariantCulture) == resourceName.ToUpper(CultureInfo.InvariantCulture))
				{
					resourceFullName = rs;
				}
			}
			
			if(resourceFullName == "")
			{
				resourceName = "." + resourceName ;
				foreach(string rs in resourcesName)
				{
					pos = rs.IndexOf(resourceName);
					if(pos != -1)
					{
						resourceFullName = rs;
					}
				}
			}

			if(resourceFullName != "")
			{
				Stream resInfo ;
				try
				{
					resInfo = frameworkAssembly.GetManifestResourceStream(resourceFullName);
				}
				catch(Exception ex)
				{
					// The message shows the '.'-prefixed name when the second pass was used.
					throw new Exception("Resource file " + resourceName + " not found. " + ex.Message);
				}
				return resInfo;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// CreateInstance receives null when the type is not found and then throws; otherwise the
		/// parameterless constructor runs.
		/// </summary>
		public object GetFrameworkObjectInstance(string frameworkObjectName)
		{
			Type objectType = this.GetFrameworkObjectType(frameworkObjectName);
			return Activator.CreateInstance(objectType,null);
		}
		
		/// <summary>
		/// Prefixes the namespace, and GetFrameworkObjectType still tries its own prefixes when
		/// that full name is not found.
		/// </summary>
		public object GetFrameworkObjectInstance(string frameworkObjectName, string Namespace)
		{
			Type objectType = this.GetFrameworkObjectType(Namespace + "." + frameworkObjectName);
			return Activator.CreateInstance(objectType,null);
		}

        /// <summary>
        /// Tries the name as given, then with the primary namespace, then with the data-set
        /// namespace, ignoring case each time. For 'Order' with namespace Shop.Data it tries
        /// 'Order' and then 'Shop.Data.Order'. Returns null when all attempts fail.
        /// </summary>
        public System.Type GetFrameworkObjectType(string frameworkObjectName)
		{
            
			string objectPath = frameworkObjectName;
			Type objectType = GetType(objectPath);
			if(objectType == null)
			{
				objectPath = frameworkNamespace + "." + frameworkObjectName ;
				objectType = GetType(objectPath);
			}
			if(objectType == null)
			{
				objectPath = frameworkDataSetsNamespace + "." + frameworkObjectName ;
				objectType = GetType(objectPath);
			}
			return objectType;
		}

		/// <summary>
		/// Searches the kept primary assembly, then the kept second one. When the primary is not
		/// kept, both are loaded from their stored paths on every call, the second only if its path
		/// is set.
		/// </summary>
		private Type GetType(string typeString)
		{
			Type type ;
			if(frameworkAssembly != null)
			{
				type = frameworkAssembly.GetType(typeString,false,true);
				
				if(type == null && secondFrameworkAssembly != null)
				{
					type = secondFrameworkAssembly.GetType(typeString,false,true);
				}
				return type;
			}
			else
			{
				Assembly frameworkAssemblyTemp = System.Reflection.Assembly.LoadFrom(frameworkAssemblyPath);
				type = frameworkAssemblyTemp.GetType(typeString,false,true);
				if(type == null && secondFrameworkAssemblyPath != null)
				{
					frameworkAssemblyTemp = System.Reflection.Assembly.LoadFrom(secondFrameworkAssemblyPath);
					type = frameworkAssemblyTemp.GetType(typeString,false,true);
				}
				return type;
			}
		}

		/// <summary>
		/// Uses the same fallback order as GetType, applied to resources.
		/// </summary>
		public Stream GetResourceStream(string resourceName)
		{
			Stream resInfo;
			if(this.frameworkAssembly != null)
			{
				resInfo = GetResourceStream(frameworkAssembly,resourceName);
				if(resInfo == null && this.secondFrameworkAssembly != null)
				{
					resInfo = GetResourceStream(secondFrameworkAssembly,resourceName);
				}
				return resInfo;
			}
			else
			{
				Assembly frameworkAssemblyTemp = System.Reflection.Assembly.LoadFrom(frameworkAssemblyPath);
				resInfo = GetResourceStream(frameworkAssemblyTemp,resourceName);
				if(resInfo == null && secondFrameworkAssemblyPath != null)
				{
					frameworkAssemblyTemp = System.Reflection.Assembly.LoadFrom(secondFrameworkAssemblyPath);
					resInfo = GetResourceStream(frameworkAssemblyTemp,resourceName);
				}
				return resInfo;
			}
		}
		#endregion

		#region Static Methods

		/// <summary>
		/// Lets the user pick a DLL and builds a framework from it, with the assembly kept and the
		/// resolver hooked to its folder. On failure the message is shown in a box and the current
		/// framework is returned, as on cancel. The result is only returned, not stored in
		/// CurrentBusinessFramework.
		/// </summary>
		public static BusinessFramework SelectBusinessFramework()
		{
			BusinessFramework bf = CurrentBusinessFramework ;
			OpenFileDialog frameworkFileDialog = new OpenFileDialog();
			frameworkFileDialog.AddExtension = true;
			frameworkFileDialog.Filter = ".NET Assemblies (*.dll)|*.dll|All files (*.*)|*.*";
			frameworkFileDialog.Title = "Select Business Framework Assembly";
			
			if(frameworkFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					FileInfo fi = new FileInfo(frameworkFileDialog.FileName);
                    BusinessFramework aux = null;

                    try
                    {
                        aux = new BusinessFramework(ReflectionAssemblyHelper.LoadLocalAssembly(System.IO.Path.GetFileNameWithoutExtension(fi.FullName), System.IO.Path.GetDirectoryName(fi.FullName)), true, fi.FullName);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }


					bf = aux;
				}
				catch(Exception ex) 
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			return bf;
		}

		#region Get Assembly Info

		public static string GetAssemblyPath(string path)
		{
			string aux = "";

			// A code base is a file URI; read as a path it is only refused where ':' may not
			// stand in a path.
			if(path.StartsWith("file:"))
			{
				path = new Uri(path).LocalPath;
			}
			try
			{
				aux = new System.IO.FileInfo(path).FullName;
			}
			catch(ArgumentException)
			{
				if(path.StartsWith("file:///"))
				{
					return BusinessFramework.GetAssemblyPath(path.Substring(8));
				}

				Uri uri = new Uri(path);
				return BusinessFramework.GetAssemblyPath(uri.LocalPath);
			}
			return aux;
		}

		/// <summary>
		/// Returns the file name without its extension: 'C:\bin\Shop.Data.dll' gives 'Shop.Data'.
		/// If FileInfo rejects the input, it is read as a URI and the full local path is returned
		/// instead of a name.
		/// </summary>
		public static string GetAssemblyName(string path)
		{
			string aux = "";
			try
			{
				aux = new System.IO.FileInfo(path).Name;
			}
			catch(ArgumentException)
			{				
				return BusinessFramework.GetAssemblyPath( new Uri(path).LocalPath );
			}

		
			return aux.Substring(0,aux.Length - new System.IO.FileInfo(path).Extension.Length);
		}
		
		#endregion Get Assembly Info
		
		#endregion
		
		#region Private Methods
		

        /// <summary>
        /// Registers enums used by data-provider parameters and flags the providers that supply
        /// parameter value lists.
        /// </summary>
        private void LoadParametersEnums(FrameworkObject fo)
        {
            foreach (AttributeItem ai in fo.ParameterCollection)
            {
                if (ai.IsEnumeration)
                {
                    this.SaveEnum(ai.EnumerationType, ai.ClrType.ToString());
                }
                if (ai.DataProviderForValueList != null)
                {
                    ai.DataProviderForValueList.IsUsedInParameterValueList = true;
                }
            }
        }

		private void LoadLevelEnums(Level lvl)
		{
			foreach(AttributeItem ai in lvl.AttributeItems)
			{
				if(ai.IsEnumeration)
				{
                    this.SaveEnum(ai.EnumerationType, ai.ClrType.ToString());
				}
			}
		}

        /// <summary>
        /// Registers an enum once per EnumerationType string, and later calls with the same key do
        /// nothing. The enum type is resolved through the framework's type lookup. An optional
        /// companion type named with the 'MetaData' suffix supplies descriptions through its
        /// GetDescription method. When the enum type is not found nothing is stored, so a later
        /// call tries again.
        /// </summary>
        private void SaveEnum(string enumTypeString, string enumClrType)
        {
            if (enumsInfoString[enumTypeString] == null)
            {
                ArrayList enumValues = new ArrayList();


                // Calculate Max Description
                int maxLength = 0;

                // Get the type from the assembly
                System.Type enumType = this.GetFrameworkObjectType(enumTypeString);

                // Scan the metadata
                if (enumType != null)
                {
                    System.Type metaType = this.GetFrameworkObjectType(enumTypeString + "MetaData");
           

                    // Create an instance of the MetaData
                    object instance = null;
                    MethodInfo descriptionMethod = null;

                    if (metaType != null)
                    {
                        instance = System.Activator.CreateInstance(metaType);
                        descriptionMethod = metaType.GetMethod("GetDescription");
                    }

                    // GetNames and GetValues list members in the same order, so index x pairs each
                    // name with its value. Example without a companion type: Low = 1 and High = 2
                    // give entries (Low, "1", Low) and (High, "2", High), and maxLength 4.
                    string[] enumNames = Enum.GetNames(enumType);
                    Array enumValuesArray = Enum.GetValues(enumType);

                    int x = 0;

                    for (int c = 0; c < enumValuesArray.Length; c++)
                    {
                        // Values are unboxed as int, so the enum must have int as its underlying
                        // type.
                        int enumValue = (int)enumValuesArray.GetValue(x);

                        //Actual Value / Name of the Enum
                        string enumValueString = enumValue.ToString(CultureInfo.InvariantCulture);
                        string enumValueDescription = enumNames[x];

                        //Get Description From Metadata
                        if (descriptionMethod != null)
                        {
                            // The argument array is sized to GetDescription's signature; only the
                            // first slot is filled, with the enum value, and the rest stay null.
                            object[] parameters = new object[descriptionMethod.GetParameters().Length];
                            parameters[0] = enumValuesArray.GetValue(x);
                            enumValueDescription = (string)descriptionMethod.Invoke(instance, parameters);
                        }

                        maxLength = Math.Max(maxLength, enumValueDescription.Length);

                        // Add to collection

                        EnumValueInfoString enumValueInfoString = new EnumValueInfoString(enumNames[x], enumValueString, enumValueDescription);
                        enumValues.Add(enumValueInfoString);

                        x++;

                    }

                    EnumInfoString enumInfoString = new EnumInfoString(maxLength, enumClrType, enumValues);
                    this.enumsInfoString.Add(enumTypeString, enumInfoString);
                    this.enumsInfoStringClrType.Add(enumTypeString, enumClrType);
                }
              
            }

            
        }

		/// <summary>
		/// Collects relations derived from auto-filtering attributes behind every foreign table
		/// item, then adds those whose name is not yet in the collection. Returns true when at
		/// least one was added, which makes the caller run another pass.
		/// </summary>
		private bool AddFilterByThisRelations(FrameworkObject fo)
		{
			bool more = false;
			Hashtable relationsToAdd = new Hashtable();
			Hashtable tableItemsToChange = new Hashtable();
			foreach(ManyToOne rel in fo.Metadata.ManyToOneCollection.Values)
			{
				//Metadata Relations with this FilterByThisRelation
				foreach(AttributeRelation foreignAttributeRelation in rel.ForeignTableItemsRelations)
				{
					AddFilterByThisRelationsAttribute(fo, foreignAttributeRelation, rel, relationsToAdd, tableItemsToChange);
				}
			}
			
			foreach(String key in relationsToAdd.Keys)
			{
				if(!fo.Metadata.ManyToOneCollection.ContainsKey(key))
				{
					fo.Metadata.ManyToOneCollection.Add(key,relationsToAdd[key]);
					more = true;
				}
			}
			return more;
		}

		/// <summary>
		/// Applies when the target attribute behind a foreign table item has
		/// AutoFilterWhenForeignKey. Each target relation keyed by that attribute is copied into fo
		/// as relBase.Name plus the local attribute name, with its keys, items and primary-key
		/// items mapped onto fo's attributes. A copy is kept only if at least one key mapped and
		/// its name is new; keeping it makes the local attribute editable.
		/// </summary>
		private void AddFilterByThisRelationsAttribute(FrameworkObject fo, AttributeRelation foreignAttributeRelation, 
						ManyToOne rel, Hashtable relationsToAdd, Hashtable ForeignTableItemsToChange)
		{
			if(foreignAttributeRelation.AttributeItemInRelationBC != null)
			{
				AttributeItem att = rel.BusinessComponentObject.FindAttributeByName(foreignAttributeRelation.AttributeItemInRelationBC.Name);
				if(att != null && att.AutoFilterWhenForeignKey == true)
				{
					ArrayList rels = GetManyToOneFromKey(att,rel.BusinessComponentObject);

					if(rels.Count > 0)
					{
						foreach(ManyToOne relBase in rels)
						{
							ManyToOne tempRelativeManyToOne = new ManyToOne(relBase.Name + foreignAttributeRelation.AttributeItemInBC.Name, 
																			relBase.BusinessComponent,
																			relBase.Description,
																			relBase.DataSet,relBase.DataAdapter,
																			relBase.IDataAdapter);

							//AddKeys
							foreach(AttributeRelation tempAttRelationInRelationBC in relBase.ForeignKeysRelations)
							{
								AttributeItem attInBCForNewRelation = FindAttInBCForNewRelation(fo, rel, tempAttRelationInRelationBC);
								if(attInBCForNewRelation!= null)
								{
									//Add Keys
									tempRelativeManyToOne.ForeignKeys.Add(attInBCForNewRelation);
									AttributeRelation tempKeys = new AttributeRelation(attInBCForNewRelation , 
																				tempAttRelationInRelationBC.AttributeItemInRelationBC);
									tempRelativeManyToOne.ForeignKeysRelations.Add(tempKeys);
								}
							}
							//Add OneToManies	
							foreach(AttributeRelation tempAttRelationInRelationBC in relBase.ForeignTableItemsRelations)
							{
								AttributeItem attInBCForNewRelation = FindAttInBCForNewRelation(fo, rel, tempAttRelationInRelationBC);
								if(attInBCForNewRelation!= null)
								{
									//Add Keys
									tempRelativeManyToOne.ForeignTableItems.Add(attInBCForNewRelation);
									AttributeRelation tempKeys = new AttributeRelation(attInBCForNewRelation , 
																				tempAttRelationInRelationBC.AttributeItemInRelationBC);
									tempRelativeManyToOne.ForeignTableItemsRelations.Add(tempKeys);
								}
							}
							//Add ManyToOne
							foreach(AttributeRelation tempAttRelationInRelationBC in relBase.ForeignTablePrimaryKeyRelations)
							{
								AttributeItem attInBCForNewRelation = FindAttInBCForNewRelation(fo, rel, tempAttRelationInRelationBC);
								if(attInBCForNewRelation!= null)
								{
									//Add Keys
									tempRelativeManyToOne.ForeignTablePrimaryKey.Add(attInBCForNewRelation);
									AttributeRelation tempKeys = new AttributeRelation(attInBCForNewRelation , 
																				tempAttRelationInRelationBC.AttributeItemInRelationBC);
									tempRelativeManyToOne.ForeignTablePrimaryKeyRelations.Add(tempKeys);
								}
							}

							tempRelativeManyToOne.BusinessComponentObject = FindFrameworkObjectByDataSetName(tempRelativeManyToOne.DataSet);
							
							if(relationsToAdd.Contains(tempRelativeManyToOne.Name) == false && tempRelativeManyToOne.ForeignKeys.Count > 0)
							{
								foreignAttributeRelation.AttributeItemInBC.IsReadOnly = false ;
                                // The local attribute becomes required only when none of rel's own
                                // foreign keys allows null.
                                if (foreignAttributeRelation.AttributeItemInBC.AllowDBNull)
                                {
                                    bool allowDBNull = true;
                                    
                                    foreach(AttributeItem ati in rel.ForeignKeys )
                                    {
                                        if(ati.AllowDBNull)
                                        {
                                            allowDBNull = false;
                                        }
                                    }
                                    if (allowDBNull)
                                    {
                                        foreignAttributeRelation.AttributeItemInBC.AllowDBNull = false;
                                    }
                                }

								relationsToAdd.Add(tempRelativeManyToOne.Name,tempRelativeManyToOne);
							
								// add AttrInBC to Register to AutoFilter
								if(ForeignTableItemsToChange[rel.Name] != null)
								{
									ArrayList temp = (ArrayList)ForeignTableItemsToChange[rel.Name];
									temp.Add(foreignAttributeRelation);
								}
								else
								{
									ArrayList temp = new ArrayList();
									temp.Add(foreignAttributeRelation);
									ForeignTableItemsToChange.Add(rel.Name,temp);
								}
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Mapping order: by name in rel, by supertype name in rel, by name in fo, then by
		/// supertype name in fo. When all fail it returns null, and the caller leaves that
		/// attribute out.
		/// </summary>
		private static AttributeItem FindAttInBCForNewRelation(FrameworkObject fo, ManyToOne rel, AttributeRelation tempAttRelationInRelationBC)
		{
			AttributeItem attInBCForNewRelation = rel.FindAttributeByName(tempAttRelationInRelationBC.AttributeItemInBC.Name);
			if(attInBCForNewRelation == null)
			{
				attInBCForNewRelation = rel.FindAttributeBySuperTypeName(tempAttRelationInRelationBC.AttributeItemInBC.Name);
			}
			if(attInBCForNewRelation == null)
			{
				attInBCForNewRelation = fo.FindAttributeByName(tempAttRelationInRelationBC.AttributeItemInBC.Name);
			}
			if(attInBCForNewRelation == null)
			{
				attInBCForNewRelation = fo.FindAttributeBySuperTypeName(tempAttRelationInRelationBC.AttributeItemInBC.Name);
			}
			
			return attInBCForNewRelation;
		}

		/// <summary>
		/// Returns the relations of frameworkObject that have a foreign key with the same name as
		/// attributeItem; a relation is added once per matching key.
		/// </summary>
		public static ArrayList GetManyToOneFromKey(AttributeItem attributeItem, FrameworkObject frameworkObject)
		{
			ArrayList result = new ArrayList();
			
			foreach(ManyToOne relationChild in frameworkObject.ManyToOneCollection.Values)
			{
				foreach(AttributeItem attribute in relationChild.ForeignKeys)
				{
					if(attribute.Name == attributeItem.Name)
					{
						result.Add(relationChild);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// For a data provider, each business component whose root level has two or more keys, all
		/// matching parameters by Name or BasedOn, yields a relation. It is named component name
		/// plus matched parameter names, with new key attributes named after the parameters.
		/// Example: parameters CompanyId and OrderNo and component Order keyed by both give
		/// 'OrderCompanyIdOrderNo'. Existing names are kept.
		/// </summary>
		private void AddRelationsWithMultipleKeysToDP(FrameworkObject fo)
		{
			if(fo.ObjectType == ObjectType.DataProvider)
			{
				int currentBCPosition = 0;
				int parameterPosition = 0;
				ArrayList matchingKeys = null;
				FrameworkObject fo2 = FindBCWithSameKey(fo.ParameterCollection,ref currentBCPosition,ref parameterPosition, ref matchingKeys);
				while(fo2 != null)
				{
					//Create a relation
					ManyToOne relationParameter = new ManyToOne(fo2.ObjectName + Concat(matchingKeys),
																fo2.ObjectName,
																fo2.ObjectDescription,
																fo2.DataSetName,
																fo2.DataAdapterName,fo2.DataAdapterInterfaceName);

					foreach(AttributeItem ai in matchingKeys)
					{
						AttributeItem newKey = new AttributeItem(ai.Name, false, false);  
						relationParameter.ForeignKeys.Add(newKey);
					}

					if(! fo.Metadata.ManyToOneCollection.ContainsKey(relationParameter.Name))
					{
						fo.Metadata.ManyToOneCollection.Add(relationParameter.Name,relationParameter);
					}

					//Find Next
					fo2 = FindBCWithSameKey(fo.ParameterCollection,ref currentBCPosition,ref parameterPosition, ref matchingKeys);
				}
			}
		}

		/// <summary>
		/// Scans ObjectCollection from index currentBCPosition for an error-free business component
		/// with more than one root key whose keys match parameters from currentParameterPosition
		/// on. On a hit it stores that component's index, so the next call starts at the same
		/// component with the parameter position advanced. Example: parameters A, B, A, B and a
		/// component keyed A, B match twice, at positions 0-1 and then 2-3.
		/// </summary>
		private FrameworkObject FindBCWithSameKey(ArrayList AttributeParameters, ref int currentBCPosition, ref int currentParameterPosition, ref ArrayList result)
		{
			int count = 0;
			bool anulateParameters = false;
			// When a scan resumes past the first component, the first candidate that fails resets
			// the parameter position to 0, so later components are compared from the first
			// parameter.
			if(currentBCPosition > 0)
			{
				anulateParameters = true;
			}

			foreach(FrameworkObject fo in ObjectCollection)
			{
				//If It Has Not Been Scanned
				if(count >= currentBCPosition && !fo.HasError && fo.ObjectType == ObjectType.BusinessComponent && fo.RootLevel.Keys.Count > 1)
				{
					//If It Has Same Keys From Our Current Parameter Position
					result = IncludeInKeysOrBasedOn(fo.RootLevel.Keys ,AttributeParameters,ref currentParameterPosition);
					if(result != null)
					{
						currentBCPosition = count;
						return fo;
					}
					else
					{
						if(anulateParameters)
						{
							anulateParameters = false;
							currentParameterPosition = 0;
						}
					}
				}
				count++;
			}
			return null;
		}

		/// <summary>
		/// Joins names with no separator: CompanyId and OrderNo give 'CompanyIdOrderNo'.
		/// </summary>
		private static string Concat(ArrayList keys)
		{
			string result = "";
			foreach(AttributeItem ai in keys)
			{
				result += ai.Name;
			}
			return result;
		}

		/// <summary>
		/// True when every name in AttributeKeys occurs in ForeignKeys; an empty AttributeKeys list
		/// gives true.
		/// </summary>
		private static bool IncludeInKeys(ArrayList AttributeKeys, ArrayList ForeignKeys)
		{
			foreach(AttributeItem attKey in AttributeKeys)
			{
				bool isIn = false;
				foreach(AttributeItem fKey in ForeignKeys)
				{
					if(attKey.Name == fKey.Name)
					{
						isIn = true;
						break;
					}
				}
				if(!isIn)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Each key must match, by Name or BasedOn, the first parameter at or after
		/// currentParameterPosition, and the matched parameters are returned in key order. On
		/// success the position becomes one past the match of the last key, so keys A, B over
		/// parameters B, A leave it at 1. On failure null is returned and the position is
		/// unchanged.
		/// </summary>
		private static ArrayList IncludeInKeysOrBasedOn(ArrayList AttributeKeys, ArrayList AttributeParameters,ref int currentParameterPosition)
		{
			int tempParameterPosition = 0;
			ArrayList  result = new ArrayList();

			foreach(AttributeItem attKey in AttributeKeys)
			{
				bool isIn = false;

				int count = 0;
				foreach(AttributeItem attP in AttributeParameters)
				{
					if(count >= currentParameterPosition)
					{
						if(attKey.Name == attP.Name || attKey.Name == attP.BasedOn)
						{
							//Save Key is In
							isIn = true;
							
							//Add To Relation
							result.Add(attP);
							
							tempParameterPosition = count + 1;
							
							break; //it is not necessary to continue: already found!
						}
					}
					count++;
				}
				if(!isIn)
				{
					return null;
				}
			}
			currentParameterPosition = tempParameterPosition;
			return result;
		}

		/// <summary>
		/// Chooses the prompt key of this relation. First choice is the first non-read-only key not
		/// claimed by another relation; a relation with a prompt claims only that key, and one
		/// without claims all its keys. Fallbacks in turn are a non-read-only key that is no
		/// relation's prompt, any non-read-only key, then the first key. It stays null only when
		/// the relation has no keys.
		/// </summary>
		private void SetPromptAttributeItem(FrameworkObject fo, ManyToOne mto)
		{
			foreach(AttributeItem att in mto.ForeignKeys)
			{
				bool isIn = false;
				foreach(ManyToOne mtoCA in fo.Metadata.ManyToOneCollection.Values)
				{
					if(mto.Name != mtoCA.Name )
					{
						if(mtoCA.ForeignKeyPrompt != null )
						{
							if(mtoCA.ForeignKeyPrompt.Name == att.Name)
							{
								isIn = true;
							}
						}
						else
						{
							foreach(AttributeItem attCheck in mtoCA.ForeignKeys)
							{
								if(attCheck.Name == att.Name)
								{
									isIn = true;
									break;
								}
							}
						}
						if(isIn)
						{
							break;
						}
					}
				}

				if(!isIn && !att.IsReadOnly)
				{
					mto.ForeignKeyPrompt = att;
					break;
				}
			}

			if(mto.ForeignKeyPrompt == null)
			{
				foreach(AttributeItem att in mto.ForeignKeys)
				{
					if(!this.AttributeIsPromptAttributeItem(fo,att) && !att.IsReadOnly)
					{
						mto.ForeignKeyPrompt = att;						
						break;
					}
				}
				if(mto.ForeignKeyPrompt == null)
				{
					foreach(AttributeItem att in mto.ForeignKeys)
					{
						if(!att.IsReadOnly)
						{
							mto.ForeignKeyPrompt = att;						
							break;
						}
					}
				}
				if(mto.ForeignKeyPrompt == null)
				{
					foreach(AttributeItem att in mto.ForeignKeys)
					{
						mto.ForeignKeyPrompt = att;						
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same selection as SetPromptAttributeItem, but every step also requires IsVisibleOnForm,
		/// so the result stays null when no key is visible on the form.
		/// </summary>
		private void SetPromptAttributeItemVisible(FrameworkObject fo, ManyToOne mto)
		{
			foreach(AttributeItem att in mto.ForeignKeys)
			{
				bool isIn = false;
				foreach(ManyToOne mtoCA in fo.Metadata.ManyToOneCollection.Values)
				{
					if(mto.Name != mtoCA.Name )
					{
						if(mtoCA.ForeignKeyPromptVisibleOnForm != null )
						{
							if(mtoCA.ForeignKeyPromptVisibleOnForm.Name == att.Name)
							{
								isIn = true;
							}
						}
						else
						{
							foreach(AttributeItem attCheck in mtoCA.ForeignKeys)
							{
								if(attCheck.Name == att.Name)
								{
									isIn = true;
									break;
								}
							}
						}
						if(isIn)
						{
							break;
						}
					}
				}

				if(!isIn && att.IsVisibleOnForm && !att.IsReadOnly)
				{
					mto.ForeignKeyPromptVisibleOnForm = att;
					break;
				}
			}

			if(mto.ForeignKeyPromptVisibleOnForm == null)
			{
				foreach(AttributeItem att in mto.ForeignKeys)
				{
					if(att.IsVisibleOnForm && !this.AttributeIsPromptVisibleAttributeItem(fo,att) && !att.IsReadOnly)
					{
						mto.ForeignKeyPromptVisibleOnForm = att;						
						break;
					}
				}
				if(mto.ForeignKeyPromptVisibleOnForm == null)
				{
					foreach(AttributeItem att in mto.ForeignKeys)
					{
						if(att.IsVisibleOnForm && !att.IsReadOnly)
						{
							mto.ForeignKeyPromptVisibleOnForm = att;						
							break;
						}
					}
				}
				if(mto.ForeignKeyPromptVisibleOnForm == null)
				{
					foreach(AttributeItem att in mto.ForeignKeys)
					{
						if(att.IsVisibleOnForm)
						{
							mto.ForeignKeyPromptVisibleOnForm = att;						
							break;
						}
					}
				}
			}
		}		

		/// <summary>
		/// Links the relation to the first lookup with the same key count whose key names all occur
		/// among the relation's keys. It also records the relation's target as the provider's
		/// default business component unless one is already set.
		/// </summary>
		private void SetRelatedLookup(FrameworkObject fo, ManyToOne mto)
		{
			foreach(LookupInfo info in fo.LookupInfoCollection)
			{
				if(info.LookupKeys.Count == mto.ForeignKeys.Count)
				{
					if(IncludeInKeys(info.LookupKeys,mto.ForeignKeys))
					{
						mto.RelatedLookupInfo = info;
						info.RelatedManyToOne = mto;

						if(info.DataProviderObject.CustomProperties["DefaultBusinessComponent"] == null)
						{
							info.DataProviderObject.CustomProperties["DefaultBusinessComponent"] = mto.BusinessComponent;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Handles each lookup still without a relation whose data provider has a default business
		/// component. It builds a relation named component name plus lookup key names, keyed by
		/// fo's attributes of those names and paired with the component's matching attributes. The
		/// relation is added and linked both ways only if its name is free and at least one key was
		/// found.
		/// </summary>
		private void AddManyToOneToNotRelatedLookup(FrameworkObject fo)
		{
			foreach(LookupInfo lookupInfo in fo.LookupInfoCollection)
			{
				if(lookupInfo.RelatedManyToOne == null && lookupInfo.DataProviderObject.DefaultBusinessComponent != null)
				{
					FrameworkObject bo = lookupInfo.DataProviderObject.DefaultBusinessComponent ;
					ManyToOne objLink = new ManyToOne(	bo.ObjectName + Concat(lookupInfo.LookupKeys),
														bo.ObjectName,
														bo.ObjectDescription,
														bo.DataSetName,bo.DataAdapterName,
														bo.DataAdapterInterfaceName);

					objLink.BusinessComponentObject = bo;

					//Relation
					foreach(AttributeItem att in lookupInfo.LookupKeys)
					{
						AttributeItem attItem = fo.FindAttributeByName(att.Name);
						if(attItem != null)
						{
							objLink.ForeignKeys.Add(attItem);
							
							AttributeItem attRel = objLink.BusinessComponentObject.FindAttributeByName(attItem.GetSuperTypeOrItem);
                            if (attRel == null)
                            {
                                attRel = objLink.BusinessComponentObject.FindAttributeByName(attItem.Name);
                            }
                            AttributeRelation tempAttRelation = new AttributeRelation(attItem,attRel);

							objLink.ForeignKeysRelations.Add(tempAttRelation);
						}
					}
					
					if(!fo.Metadata.ManyToOneCollection.ContainsKey(objLink.Name) && objLink.ForeignKeys.Count > 0)
					{
						fo.Metadata.ManyToOneCollection.Add(objLink.Name,objLink);

						lookupInfo.RelatedManyToOne = objLink;
						objLink.RelatedLookupInfo = lookupInfo;
					}
				}
			}
		}


		/// <summary>
		/// True when any relation of fo already uses an attribute of this name as its prompt.
		/// </summary>
		private bool AttributeIsPromptAttributeItem(FrameworkObject fo,AttributeItem att)
		{
			foreach(ManyToOne mto in fo.Metadata.ManyToOneCollection.Values)
			{
				if(mto.ForeignKeyPrompt != null && mto.ForeignKeyPrompt.Name == att.Name)
				{
					return true;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Same check against the prompts chosen for form display.
		/// </summary>
		private bool AttributeIsPromptVisibleAttributeItem(FrameworkObject fo,AttributeItem att)
		{
			foreach(ManyToOne mto in fo.Metadata.ManyToOneCollection.Values)
			{
				if(mto.ForeignKeyPromptVisibleOnForm != null && mto.ForeignKeyPromptVisibleOnForm.Name == att.Name)
				{
					return true;
				}
			}
			return false;
		}

		#endregion 
 		static ArrayList frameworkAssemblyResolvePaths = new System.Collections.ArrayList(); 


	}
}
