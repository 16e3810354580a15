/*
 * Saves an object to an XML file with XmlSerializer and loads it back. A PropertyTable is
 * flattened into an array of name/value pairs on save, and the pairs are written back into the
 * existing table on load. Other objects are serialized whole and replaced on load. Errors are
 * shown in a message box rather than thrown. ConvertStringToTyped turns a string into a value of a
 * given type, falling back on a TypeConverter.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Windows.Forms;


namespace Vallevan.AddIns.Helper
{
	public class PropertiesManager
	{
		public static void ToXml(object propertyObject, string fileName)
		{
			if (propertyObject is Jalnora.Helper.PropertyTable)
			{
				Jalnora.Helper.PropertyTable properties = (Jalnora.Helper.PropertyTable) propertyObject;
				// One slot per property spec, filled in the order the table enumerates its specs.
				NameValueObject[] nvsArr = new NameValueObject[properties.Properties.Count];
				int i = 0;
				foreach (Jalnora.Helper.PropertySpec pSpec in properties.Properties)
				{
					NameValueObject o = new NameValueObject(pSpec.Name, properties[pSpec.Name]);
					nvsArr[i] = o;
					i++;
				}

				StreamWriter sw = null;
				XmlSerializer s = null;
				try
				{
					// Value is typed object, so XmlSerializer can only write values whose runtime
					// types it knows; any other type makes Serialize throw.
					s = new XmlSerializer(nvsArr.GetType());
					// Passing false overwrites any existing file, and Encoding.Default is the
					// system ANSI code page, which FromXml also uses so the two match.
					sw = new StreamWriter(fileName,false, System.Text.Encoding.Default);
					s.Serialize(sw, nvsArr);
				}
				catch(Exception e)
				{
					// XmlSerializer wraps the real cause in an InnerException, so both messages
					// are shown.
					if (e.InnerException != null)
						MessageBox.Show(e.Message + " " + e.InnerException.Message);
					else
						MessageBox.Show(e.Message);
				}
				finally
				{
					// Closing in finally releases the file handle even when serialization throws.
					if (sw != null)
						sw.Close();
				}
			}
			else
			{
				StreamWriter sw = null;
				XmlSerializer s = null;
				try
				{
					s = new XmlSerializer(propertyObject.GetType());
					sw = new StreamWriter(fileName,false, System.Text.Encoding.Default);

					s.Serialize(sw, propertyObject);
				}
				catch(Exception e)
				{
					if (e.InnerException != null)
						MessageBox.Show(e.Message + " " + e.InnerException.Message);
					else
						MessageBox.Show(e.Message);
				}
				finally
				{
					if (sw != null)
						sw.Close();
				}

			}
			
		}

		/// <summary>
		/// The parameter is passed by ref because for ordinary objects it is replaced by the
		/// deserialized instance, while a PropertyTable is updated in place. Returns false and
		/// leaves the object untouched when the file does not exist.
		/// </summary>
		public static bool FromXml(ref object propertyObject, string fileName)
		{
			StreamReader sw = null;
			XmlSerializer s = null;
			bool deserialized = false;

			if (propertyObject is Jalnora.Helper.PropertyTable)
			{
				Jalnora.Helper.PropertyTable properties = (Jalnora.Helper.PropertyTable) propertyObject;
				// This array only supplies its type to the serializer; it is replaced by the
				// deserialized one.
				NameValueObject[] nvsArr = new NameValueObject[properties.Properties.Count];

				try
				{
					s = new XmlSerializer(nvsArr.GetType());
					FileInfo f = new FileInfo(fileName);

					if(f.Exists)
					{
						sw = new StreamReader(f.FullName, System.Text.Encoding.Default);
						nvsArr = (NameValueObject[]) s.Deserialize(sw);
						// The flag is set before values are copied into the table, so it reflects
						// deserialization alone.
						deserialized = true;

						int index = 0;
						foreach (Jalnora.Helper.PropertySpec pSpec in properties.Properties)
						{
							// The index only limits how many pairs are applied, and each pair
							// picks its property by its own name. With 3 specs and 2 stored pairs,
							// 2 assignments happen and the third property keeps its value; stored
							// pairs beyond the spec count are ignored.
							if (index < nvsArr.Length)
							{
								properties[nvsArr[index].Name] = nvsArr[index].Value;
							}
							index++;
						}
					}

				}
				catch(Exception e)
				{
					if (e.InnerException != null)
						MessageBox.Show(e.Message + " " + e.InnerException.Message);
					else
						MessageBox.Show(e.Message);
				}
				finally
				{
					if (sw != null)
						sw.Close();
				}
			}
			else
			{
				try
				{
					s = new XmlSerializer(propertyObject.GetType());
					FileInfo f = new FileInfo(fileName);

					if(f.Exists)
					{
						sw = new StreamReader(f.FullName, System.Text.Encoding.Default);
						// This replaces the caller's reference with a new object.
						propertyObject = s.Deserialize(sw);
						deserialized = true;
					}

				}
				catch(Exception e)
				{
					if (e.InnerException != null)
						MessageBox.Show(e.Message + " " + e.InnerException.Message);
					else
						MessageBox.Show(e.Message);
				}
				finally
				{
					if (sw != null)
						sw.Close();
				}
			}
		

			return deserialized;
		}

		// Helper function to convert a string value to its respective native type
		public static object ConvertStringToTyped(string myValue, Type dataType) //datatype: native type
		{
			// Use 'myValue' and 'dataType' to determine
			// the appropriate native (typed) conversion and return it to the client.
			if(dataType.IsEnum)
			{
				// Accepts member names or numeric strings, and is case-sensitive.
				return Enum.Parse(dataType, myValue);
			}

			if(dataType.Equals(typeof(short)))
			{
				// These Parse calls use the current culture, whereas the TypeConverter fallback
				// below uses the invariant culture.
				return short.Parse(myValue);
			}
			
			if(dataType.Equals(typeof(double)))
			{
				return double.Parse(myValue);
			}

			if(dataType.Equals(typeof(DateTime)))
			{
				return DateTime.Parse(myValue);
			}

			if(dataType.Equals(typeof(int)))
			{
				return int.Parse(myValue);
			}

			if(dataType.Equals(typeof(decimal)))
			{
				return decimal.Parse(myValue);
			}

			if(dataType.Equals(typeof(long)))
			{
				return long.Parse(myValue);
			}

			if(dataType.Equals(typeof(bool)))
			{
				return bool.Parse(myValue);
			}

			if(dataType.Equals(typeof(System.Guid)))
			{
				return new System.Guid(myValue);
			}

			if(dataType.Equals(typeof(string)))
			{
				return myValue;
			}

			// From here on, assembly resolution failures in this domain are answered by
			// CurrentDomain_AssemblyResolve.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

			System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(dataType);
			// With no string converter, the input string is returned unchanged, so the result is
			// not guaranteed to be of dataType.
			if (converter != null && converter.CanConvertFrom(typeof(string)))
			{
				return converter.ConvertFromInvariantString(myValue);
			}
			else
			{
				return myValue;
			}
		}

		/// <summary>
		/// Matches only an already loaded assembly with the exact full name; null lets the runtime
		/// report the failure.
		/// </summary>
		private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			AppDomain d = (AppDomain)sender;

			foreach (System.Reflection.Assembly assem in d.GetAssemblies())
				if (assem.FullName == args.Name)
					return assem;

			return null;
		}
	}

	[Serializable]
	public class NameValueObject
	{
		private string m_name;
		private object m_value;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create instances when reading.
		/// </summary>
		public NameValueObject()
		{

		}

		public NameValueObject(string name, object valueO)
		{
			m_name = name;
			m_value = valueO;
		}

		public string Name
		{
			get{return m_name;}
			set{m_name = value;}
		}

		public object Value
		{
			get{return m_value;}
			set{m_value = value;}
		}

	}
}
