/*
 * Converts between objects, XML documents, UTF-8 strings, byte arrays and memory streams, and the
 * byte-array and stream overloads call each other. Every conversion returns null for null input
 * instead of throwing. Object conversions use BinaryFormatter. The reading methods rewind to
 * position zero first, so a stream returned by ToMemoryStream, which is left at its end, can be
 * passed straight back in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace Jalnora.Common.Helpers
{
	// Converts objects into their binary representation.
	public class Convert
	{
		/// <summary>
		/// Serializes the whole object graph. Every object reached must be serializable or
		/// Serialize throws, and the returned stream is positioned at its end.
		/// </summary>
		public static MemoryStream ToMemoryStream(object serializableObject)
		{
			// If the object is null, return null
			if(serializableObject == null) return null;
			
			// Convert the object to memory stream
			MemoryStream stream = new MemoryStream();
			IFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, serializableObject);

			return stream;
		}

		public static byte[] ToByteArray(object serializableObject)
		{
			MemoryStream stream = ToMemoryStream(serializableObject);
			if(stream == null) return null;

			return stream.GetBuffer();
		}

		/// <summary>
		/// Any failure, including malformed or truncated data, comes back as null, which is the
		/// same result as a null stream.
		/// </summary>
		public static object ToSerializableObject(MemoryStream stream)
		{
			if(stream == null)	return null;
			
			try 
			{
				// Deserialize an MemoryStream to an object
				stream.Seek(0, SeekOrigin.Begin);
				IFormatter formatter = new BinaryFormatter();
				object obj = formatter.Deserialize(stream);
				return obj;
			}
			catch 
			{
				return null;
			}
		}

		/// <summary>
		/// The array is wrapped in a stream at position zero and handed to the stream overload, so
		/// bad data also yields null.
		/// </summary>
		public static object ToSerializableObject(byte[] buffer)
		{
			if(buffer == null) return null;

			MemoryStream stream = new MemoryStream(buffer);
			return ToSerializableObject(stream);
		}

		public static MemoryStream ToMemoryStream(XmlDocument doc)
		{
			// If the xml document is null, return null
			if(doc == null) return null;

			// Convert the xml document to memory stream
			MemoryStream stream = new MemoryStream();
			doc.Save(stream);

			return stream;
		}

		public static byte[] ToByteArray(XmlDocument doc)
		{
			MemoryStream stream = ToMemoryStream(doc);
			if(stream == null) return null;

			// ToArray copies exactly the bytes written, whatever the stream's position.
			return stream.ToArray();
		}

		public static XmlDocument ToXmlDocument(MemoryStream stream)
		{
			if(stream == null) return null;

            XmlDocument doc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities named in the
            // document.
            doc.XmlResolver = null;

            stream.Seek(0, SeekOrigin.Begin);

			try
			{
				// Deserialize an MemoryStream to an XmlDocument
				doc.Load(stream);

			}
			catch (Exception e) 
			{
				// A load failure is only traced: the document object is still returned, so callers
				// get a non-null XmlDocument even for unparsable input.
				Trace.WriteLine(e.ToString());
			}

			return doc;
		}

		public static XmlDocument ToXmlDocument(byte[] buffer)
		{
			if(buffer == null) return null;

			MemoryStream stream = new MemoryStream(buffer);
			return ToXmlDocument(stream);
		}

		public static MemoryStream ToMemoryStream(string source)
		{
			byte[] buffer = ToByteArray(source);
			if(buffer == null) return null;

			// The UTF-8 bytes are wrapped in a read-only stream whose underlying array can still
			// be obtained with GetBuffer.
			return new MemoryStream(buffer, 0, buffer.Length, false, true);
		}

		public static byte[] ToByteArray(string source)
		{
			if (source == null) return null;

			// GetBytes writes no byte order mark, so the result holds only the encoded characters;
			// for example, "é" gives two bytes.
			UTF8Encoding utf8Encoding = new UTF8Encoding();
			return utf8Encoding.GetBytes(source);
		}

		public static string ToString(MemoryStream partInfo)
		{
			if(partInfo == null) return null;

			return ToString(partInfo.ToArray());
		}

		public static string ToString(byte[] buffer)
		{
			if(buffer == null) return null;

			// This encoding is built without error detection, so invalid byte sequences decode to
			// the replacement character instead of throwing.
			UTF8Encoding utf8Encoding = new UTF8Encoding();
			return utf8Encoding.GetString(buffer);
		}

        /// <summary>
        /// Appends each item of collection to baseCollection and keeps what the target already
        /// holds. V : T makes every item assignable; for example, strings go into an
        /// ICollection&lt;object&gt;. A null target is ignored, but collection must not be null.
        /// </summary>
        public static void ToBaseCollection<V,T>(ICollection<V> collection, ICollection<T> baseCollection) where V:T
        {
            if (baseCollection == null) return;

            foreach (V item in collection)
            {
                baseCollection.Add(item);
            }
        }
	}
}
