/*
 * Wraps XmlSerializer for a fixed type T, reading T from a file or string and writing it to a file
 * or string. Each call builds its own serializer for typeof(T), and the calls share no state.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Jalnora.Common.Helpers.Generics
{
	public class XmlSerializer<T>
	{
		public static T Deserialize(string fileName)
		{
            T serializableObj = default(T);
			using (XmlTextReader textReader = new XmlTextReader(fileName))
			{
				// A null resolver stops the reader from fetching external DTDs or entities.
				textReader.XmlResolver = null;
				XmlSerializer serializer = new XmlSerializer(typeof(T));

				serializableObj = (T)serializer.Deserialize(textReader);
			}
			return serializableObj;
		}

		public static T DeserializeFromString(string text)
		{
			T serializableObj = default(T);
			// Null text yields default(T) instead of throwing; empty text still reaches
			// Deserialize.
			if (text != null)
			{
				using (StringReader textReader = new StringReader(text))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(T));

					serializableObj = (T)serializer.Deserialize(textReader);
				}
			}
			return serializableObj;
		}

        public static void Serialize(T obj, string fileName)
        {
            // Writes UTF-8 without a byte order mark, creating or overwriting the file.
            System.Text.UTF8Encoding writeEncoding = new System.Text.UTF8Encoding(false);
            using (XmlTextWriter textWriter = new XmlTextWriter(fileName, writeEncoding))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                textWriter.Formatting = Formatting.Indented;
                serializer.Serialize(textWriter, obj);
            }
        }

		public static string ToString(T obj, bool omitXmlDeclaration)
		{
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = omitXmlDeclaration;

            // The writer must be disposed before sb.ToString so all output is flushed. A kept
            // declaration names utf-16, the encoding of a StringBuilder.
            using (XmlWriter textWriter = XmlWriter.Create(sb, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(textWriter, obj);
            }
            return sb.ToString();
		}

		public static string ToString(T obj)
		{
			return XmlSerializer<T>.ToString(obj, true);
		}
	}
}
