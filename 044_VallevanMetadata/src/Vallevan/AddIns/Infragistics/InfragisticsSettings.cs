/*
 * Loads, caches and edits a list of named version settings kept in an XML config file under the
 * add-ins data directory. InfragisticsSettings is the XML root. Its instance list setter also
 * writes a static list that the whole process shares, and the type converter reads that static
 * list to offer the settings as a fixed drop-down chosen by version name. The static getter fills
 * itself on first use through GetSettings, which reads the file or, if the file is missing, writes
 * a default setting. InfragisticsSetting holds the per-component version strings and reference
 * entries.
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
	public class InfragisticsSettings
	{
		/// <summary>
		/// Process-wide list shared by every instance and by the converter. An empty array means it
		/// is not yet loaded, which makes the static getter call GetSettings.
		/// </summary>
		private  static InfragisticsSetting[] infragisticsSettingsListStatic=new InfragisticsSetting[0];

		/// <summary>
		/// Instance list written as the XML content; assigning it through the property also
		/// replaces the static list.
		/// </summary>
		private   InfragisticsSetting[] infragisticsSettingsList =new InfragisticsSetting[0];

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create the root object when
		/// loading.
		/// </summary>
		public InfragisticsSettings()
		{
		}

		/// <summary>
		/// Returns the first entry of the static list. Loading works through a side effect: the
		/// deserializer assigns the list through the public setter of a temporary instance, and
		/// that setter copies it into the static list. When the file is missing, one default
		/// setting is stored the same way and written to the file so later runs load it. It has
		/// nine references, and only the first is marked copy-local. The static list must hold at
		/// least one entry afterwards or the final index throws.
		/// </summary>
		public static InfragisticsSetting GetSettings()
		{

			InfragisticsSettings infragisticsSettings = new InfragisticsSettings();
			if (! infragisticsSettings.LoadAppSetting(Path.Combine(Path.Combine(new FileUtilAddins().AddInsDataDirectory, "Config\\"), "VallevanInfragistics.config")))
			{

				InfragisticsSetting infragisticsSetting = new InfragisticsSetting();
				infragisticsSetting.VersionName = "NetAdvantage CLR2 2006 Volume 1";
				infragisticsSetting.WebGridVersion = "6.1";
				infragisticsSetting.WebNavigatorVersion = "6.1";
				infragisticsSetting.WebDataInputVersion = "6.1";
				infragisticsSetting.WebExcelExportVersion= "6.1";
				infragisticsSetting.WebTabControlVersion= "6.1";
				infragisticsSetting.References = new InfragisticsReference[]{new InfragisticsReference("Infragistics.WebUI.Shared.v2",true),
																		     new InfragisticsReference("Infragistics.WebUI.UltraWebGrid.v3",false),
																		     new InfragisticsReference("Infragistics.WebUI.Design.v1",false),
																		     new InfragisticsReference("Infragistics.WebUI.UltraWebNavigator.v3.1",false),
																		     new InfragisticsReference("Infragistics.WebUI.UltraWebTab.v2.1",false),
																		     new InfragisticsReference("Infragistics.WebUI.WebCombo.v3",false),
																		     new InfragisticsReference("Infragistics.WebUI.WebDataInput.v1",false),
																		     new InfragisticsReference("Infragistics.Excel.v3.1",false),
																		     new InfragisticsReference("Infragistics.WebUI.UltraWebGrid.ExcelExport.v3",false)														 
				};
				// This goes through the property so the default also lands in the static list
				// before the return below reads it.
				infragisticsSettings.InfragisticsSettingsList = new InfragisticsSetting[] {infragisticsSetting};
				// The Config directory must already exist, because the writer creates only the
				// file.
				infragisticsSettings.SaveAppSetting(Path.Combine(Path.Combine( new FileUtilAddins().AddInsDataDirectory,"Config\\"),"VallevanInfragistics.config"));

			}

return infragisticsSettingsListStatic[0];
		}
		[Description("Settings")]
		public static InfragisticsSetting[]  InfragisticsSettingsListStatic
		{
			get
			{
				if(infragisticsSettingsListStatic.Length==0)
				{
					// The return value is ignored; GetSettings fills this field as a side effect.
					GetSettings();
				}
				return infragisticsSettingsListStatic;
				
			}
			set
			{
				// Accepts any array, including an empty one, which makes the next read load from
				// the file again.
				infragisticsSettingsListStatic = value;
			}
		}


		[Description("Settings")]
		public   InfragisticsSetting[]  InfragisticsSettingsList
		{
			get
			{
				return infragisticsSettingsList;
			}
			set
			{
				infragisticsSettingsList = value;
				// Keeps the static list in step. Both loading and the default path in GetSettings
				// reach the static list only through this line.
				InfragisticsSettingsListStatic = infragisticsSettingsList;
			}
		}

		/// <summary>
		/// Overwrites the file with this instance as XML and returns true, or throws if writing
		/// fails. Properties still equal to their DefaultValue, such as a version of "6.1", are
		/// left out of the XML, and the field initializers restore them on load.
		/// </summary>
		public  bool SaveAppSetting(string fileName)
		{
			StreamWriter streamWriter = null;
			XmlSerializer serializer = null;

			serializer = new XmlSerializer(typeof(InfragisticsSettings));
			streamWriter = new StreamWriter(fileName, false);
			serializer.Serialize(streamWriter, this);
			if (streamWriter != null) streamWriter.Close();

			return true;
		}

		/// <summary>
		/// Returns false and leaves the list unchanged when the file does not exist. Otherwise the
		/// list is copied from the temporary deserialized instance; the static list was already set
		/// during deserialization through that instance's property setter.
		/// </summary>
		public  bool LoadAppSetting(string fileName)
		{
			System.IO.FileStream stream = null;
			XmlSerializer serializer = null;
			bool result=false;
			serializer = new System.Xml.Serialization.XmlSerializer(typeof(InfragisticsSettings));

			FileInfo fileInfo = new FileInfo(fileName);

			if (fileInfo.Exists)
			{
				stream = fileInfo.OpenRead();
				InfragisticsSettings InfragisticsSettingsTmp = (InfragisticsSettings)serializer.Deserialize(stream);

				this.infragisticsSettingsList = InfragisticsSettingsTmp.InfragisticsSettingsList;

				result = true;
			}
			if (stream != null) stream.Close();
			return result;
		}
	}

	/// <summary>
	/// One named set of component version strings and references. The converter displays and looks
	/// up a setting by VersionName, which ToString also returns.
	/// </summary>
	[TypeConverter(typeof (InfragisticsSettingConverter))]
	[Serializable]
	public class InfragisticsSetting
	{
		private string  versionName="";
		/// <summary>
		/// The field initializers give every component version "6.1", matching the DefaultValue
		/// attributes below, so an element missing from the XML reads back as "6.1".
		/// </summary>
		private string gridVersion="6.1";
		private string navigatorVersion="6.1";
		private string dataInputVersion="6.1";
		private string webExcelExportVersion="6.1";
		private string webTabControlVersion="6.1";
		private string webHtmlEditorVersion="6.1";
		private string webListBarVersion="6.1";
		private string webComboVersion="6.1";
		private string versionId="";


		private InfragisticsReference[]  references =new InfragisticsReference[0];


		public InfragisticsSetting()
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
		/// <summary>
		/// Treats both this VersionId and the argument as three dot-separated integers and is true
		/// only when this one is strictly greater. An id without exactly three parts throws
		/// InvalidDataException, and a non-numeric part throws from int.Parse. The empty default
		/// VersionId, which the default setting in GetSettings keeps, therefore always throws.
		/// </summary>
		[Description("Is Newer ")]
		[DefaultValue("")]
		public bool  IsNewerThan(string p_versionId)
		{
			string[] versionValues = this.VersionId.Split('.');
			if (versionValues.Length!=3) throw new InvalidDataException(string.Format("{0} is not in the correct format X.YYYY.Z" , this.VersionId));
			int currVersionValuesX = int.Parse(versionValues[0]);
            int currVersionValuesY = int.Parse(versionValues[1]);
            int currVersionValuesZ = int.Parse(versionValues[2]);

			string[] parameterversionValues = p_versionId.Split('.');
			if (parameterversionValues.Length!=3) throw new InvalidDataException(string.Format("{0} is not in the correct format X.YYYY.Z" , p_versionId));
			int parameterversionValuesX = int.Parse(parameterversionValues[0]);
			int parameterversionValuesY = int.Parse(parameterversionValues[1]);
			int parameterversionValuesZ = int.Parse(parameterversionValues[2]);
			
			// X is compared first, then Y, then Z. For example, "6.2006.2" against "6.2006.1" ties
			// on X and Y and wins on Z, so the result is true; equal ids give false.
			if (currVersionValuesX > parameterversionValuesX
                || (currVersionValuesX == parameterversionValuesX && currVersionValuesY > parameterversionValuesY)
                || (currVersionValuesX == parameterversionValuesX && currVersionValuesY==parameterversionValuesY && currVersionValuesZ > parameterversionValuesZ)
				)
				return true;
			else return false;
		}

		[Description("Grid Version ")]
		[DefaultValue("6.1")]
		public string WebGridVersion
		{
			get
			{
				return gridVersion;
			}
			set
			{
				gridVersion= value;
			}
		}

		[Description("Navigator Version ")]
		[DefaultValue("6.1")]
		public string WebNavigatorVersion
		{
			get
			{
				return navigatorVersion;
			}
			set
			{
				navigatorVersion= value;
			}
		}

		[DefaultValue("6.1")]
		[Description("Data Input Version ")]
		public string WebDataInputVersion
		{
			get
			{
				return dataInputVersion;
			}
			set
			{
				dataInputVersion= value;
			}
		}

		[Description("Excel Export Version ")]
		[DefaultValue("6.1")]
		public string WebExcelExportVersion
		{
			get
			{
				return webExcelExportVersion;
			}
			set
			{
				webExcelExportVersion= value;
			}
		}

		[DefaultValue("6.1")]
		[Description("Tab Control Version ")]
		public string WebTabControlVersion
		{
			get
			{
				return webTabControlVersion;
			}
			set
			{
				webTabControlVersion = value;
			}
		}


		[DefaultValue("6.1")]
		[Description("Html Editor Version ")]
		public string WebHtmlEditorVersion
		{
			get
			{
				return webHtmlEditorVersion;
			}
			set
			{
				webHtmlEditorVersion = value;
			}
		}
		[DefaultValue("6.1")]
		[Description("List Bar Version ")]
		public string WebListBarVersion
		{
			get
			{
				return webListBarVersion;
			}
			set
			{
				webListBarVersion = value;
			}
		}
		[Description("Combo Version ")]
		[DefaultValue("6.1")]
		public string WebComboVersion
		{
			get
			{
				return webComboVersion;
			}
			set
			{
				webComboVersion = value;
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

	/// <summary>
	/// Lets a property grid edit a setting as a closed drop-down built from the shared static list,
	/// converting to and from the VersionName string.
	/// </summary>
	public class InfragisticsSettingConverter : TypeConverter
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
		/// Reading the static list here can trigger the file load or the default creation in
		/// GetSettings.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			System.Collections.ArrayList array= new System.Collections.ArrayList();
			foreach (InfragisticsSetting item in InfragisticsSettings.InfragisticsSettingsListStatic) 
			{
				array.Add(item);
			}
			InfragisticsSetting[] values = new InfragisticsSetting[array.Count];
			array.CopyTo(values);
			return new StandardValuesCollection(values);
		}

		/// <summary>
		/// Despite its name, the parameter is the source type; strings are accepted so a setting
		/// can be looked up by name.
		/// </summary>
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
		/// Returns the first setting whose VersionName equals the string exactly, so with duplicate
		/// names the earlier entry wins. An unknown name yields a new empty setting rather than
		/// null or an error.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string) 
			{
				foreach (InfragisticsSetting item in InfragisticsSettings.InfragisticsSettingsListStatic) 
				{
					if (item.VersionName == (string)value)
					{
						return item;
					}
				}
				return new InfragisticsSetting();
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// A null value, or any target other than string, falls through to the base converter.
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
						return ((InfragisticsSetting)value).VersionName;
					}
				}
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}

	/// <summary>
	/// A reference name paired with a copy-local flag; the parameterless constructor lets
	/// XmlSerializer create it.
	/// </summary>
	[Serializable]
	public class InfragisticsReference
	{
		private string m_reference;
		private bool m_referenceCopyLocal;

		public InfragisticsReference()
		{
		}
		public InfragisticsReference(string reference , bool referenceCopyLocal)
		{
			this.m_reference = reference ;
			this.m_referenceCopyLocal = referenceCopyLocal;
		}

		[Description("Reference ")]
		public string Reference
		{
			get
			{
				return m_reference;
			}
			set
			{
				m_reference = value;
			}
		}
		[Description("Reference ")]
		public bool ReferenceCopyLocal
		{
			get
			{
				return m_referenceCopyLocal;
			}
			set
			{
				m_referenceCopyLocal = value;
			}
		}
	}
}
