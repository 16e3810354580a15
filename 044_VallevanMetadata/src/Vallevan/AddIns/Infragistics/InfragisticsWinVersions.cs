/*
 * Loads and caches a list of version entries from an XML config file under the add-ins data
 * directory and offers them to property grids as a fixed drop-down. The static getter fills itself
 * on first use through GetVersion, which deserializes the file or, when the file is absent, stores
 * and saves a single default entry. Both paths reach the shared static list only through the
 * instance list setter. The converter then matches entries by VersionName in both directions.
 */
using System;
using System.ComponentModel;

using System.IO;
using System.Globalization;
using System.Xml.Serialization;
using Vallevan.Metadata;


namespace Vallevan.AddIns.Infragistics
{
	[Serializable]
	public class InfragisticsWinVersions
	{
		/// <summary>
		/// Shared by all instances and by the converter; an empty array marks the list as not yet
		/// loaded.
		/// </summary>
		private  static InfragisticsWinVersion[] infragisticsWinVersionsListStatic=new InfragisticsWinVersion[0];

		private   InfragisticsWinVersion[] infragisticsWinVersionsList =new InfragisticsWinVersion[0];

		public InfragisticsWinVersions()
		{
		}
		/// <summary>
		/// Returns the first entry of the static list after loading. The deserializer's call to the
		/// instance setter on its temporary object is what fills that list. With no file, the
		/// default entry gets VersionId "2005.1" and no references, and it is saved so later runs
		/// read it instead. At least one entry must exist afterwards or the index throws.
		/// </summary>
		public static InfragisticsWinVersion GetVersion()
		{

			InfragisticsWinVersions infragisticsWinVersions = new InfragisticsWinVersions();
			if (! infragisticsWinVersions.LoadAppSetting(Path.Combine(Path.Combine(new FileUtilAddins().AddInsDataDirectory, "Config\\"), "VallevanWinInfragistics.config")))
			{
				InfragisticsWinVersion infragisticsWinVersion = new InfragisticsWinVersion();
				infragisticsWinVersion.VersionName = "NetAdvantage 2005 Volume 1";
				infragisticsWinVersion.VersionId = "2005.1";
				infragisticsWinVersion.References = new InfragisticsReference[] {} ;
				// This must use the property, not the field, or the static list stays empty and
				// the return below throws.
				infragisticsWinVersions.InfragisticsWinVersionsList = new InfragisticsWinVersion[] {infragisticsWinVersion};

				// The Config directory must already exist; only the file is created.
				infragisticsWinVersions.SaveAppSetting(Path.Combine(Path.Combine( new FileUtilAddins().AddInsDataDirectory,"Config\\"),"VallevanWinInfragistics.config"));

			}

			return infragisticsWinVersionsListStatic[0];
		}
		[Description("WinVersions")]
		public static InfragisticsWinVersion[]  InfragisticsWinVersionsListStatic
		{
			get
			{
				if(infragisticsWinVersionsListStatic.Length==0)
				{
					// The return value is discarded; GetVersion fills the static field as a side
					// effect.
					GetVersion();
				}
				return infragisticsWinVersionsListStatic;
				
			}
			set
			{
				infragisticsWinVersionsListStatic = value;
			}
		}
		[Description("WinVersions")]
		public   InfragisticsWinVersion[]  InfragisticsWinVersionsList
		{
			get
			{
				return infragisticsWinVersionsList;
			}
			set
			{
				infragisticsWinVersionsList = value;
				// Mirrors the list into the static list, which both loading and the default path
				// rely on.
				InfragisticsWinVersionsListStatic = infragisticsWinVersionsList;
			}
		}

		/// <summary>
		/// Serializes this instance over any existing file and returns true, or throws if writing
		/// fails.
		/// </summary>
		public  bool SaveAppSetting(string fileName)
		{
			StreamWriter streamWriter = null;
			XmlSerializer serializer = null;

			serializer = new XmlSerializer(typeof(InfragisticsWinVersions));
			streamWriter = new StreamWriter(fileName, false);
			serializer.Serialize(streamWriter, this);
			if (streamWriter != null) streamWriter.Close();

			return true;
		}

		/// <summary>
		/// Returns false without touching the list when the file is missing. Otherwise it copies
		/// the list from the deserialized temporary, whose setter has already updated the static
		/// list.
		/// </summary>
		public  bool LoadAppSetting(string fileName)
		{
			System.IO.FileStream stream = null;
			XmlSerializer serializer = null;
			bool result=false;
			serializer = new System.Xml.Serialization.XmlSerializer(typeof(InfragisticsWinVersions));

			FileInfo fileInfo = new FileInfo(fileName);

			if (fileInfo.Exists)
			{
				stream = fileInfo.OpenRead();
				InfragisticsWinVersions InfragisticsWinVersionsTmp = (InfragisticsWinVersions)serializer.Deserialize(stream);

				this.infragisticsWinVersionsList = InfragisticsWinVersionsTmp.InfragisticsWinVersionsList;

				result = true;
			}
			if (stream != null) stream.Close();
			return result;
		}
	}

	/// <summary>
	/// One version entry; VersionName is its display text and the key the converter uses for
	/// lookup.
	/// </summary>
	[TypeConverter(typeof (InfragisticsWinVersionConverter))]
	[Serializable]
	public class InfragisticsWinVersion
	{
		private string versionName="";
		private string versionId="";

		private InfragisticsReference[]  references=new InfragisticsReference[0];


		public InfragisticsWinVersion()
		{
		}

		public override string ToString()
		{
			return this.versionName;
		}

		[DefaultValue("")]
		[Description("Version Name")]
		public string VersionName
		{
			get
			{
				return versionName;
			}
			set
			{
				versionName = value;
			}
		}

		[DefaultValue("")]
		[Description("Version Id")]
		public string VersionId
		{
			get
			{
				return versionId;
			}
			set
			{
				versionId = value;
			}
		}

		[Description("References ")]
		public InfragisticsReference[] References
		{
			get
			{
				return references;
			}
			set
			{
				references = value;
			}
		}
	}

	public class InfragisticsWinVersionConverter : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// Reading the static list may first load the config file or create it.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			System.Collections.ArrayList array= new System.Collections.ArrayList();
			foreach (InfragisticsWinVersion item in InfragisticsWinVersions.InfragisticsWinVersionsListStatic) 
			{
				array.Add(item);
			}
			InfragisticsWinVersion[] values = new InfragisticsWinVersion[array.Count];
			array.CopyTo(values);
			return new StandardValuesCollection(values);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertFrom(context, destType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) 
		{
			if (destType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertTo(context, destType);
		}

		/// <summary>
		/// The first exact VersionName match wins. An unknown name yields a new entry with an empty
		/// name and id instead of null.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string) 
			{
				foreach (InfragisticsWinVersion item in InfragisticsWinVersions.InfragisticsWinVersionsListStatic) 
				{
					if (item.VersionName == (string)value)
					{
						return item;
					}
				}
				return new InfragisticsWinVersion();
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Non-string targets and a null value go to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string)) 
			{
				if (value is string) 
				{
					return (string)value;
				} 
				else
				{
					if (value != null) 
					{
						return ((InfragisticsWinVersion)value).VersionName;
					}
				}
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
