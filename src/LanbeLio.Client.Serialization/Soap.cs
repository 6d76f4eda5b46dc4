using System;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

namespace LanbeLio.Client.Serialization
{
	/// <summary>
	/// Handles serializing and deserialzing objects to and from SOAP
	/// </summary>
	public class Soap
	{
		/// <summary>
		/// Serialize an object to Soap
		/// </summary>
		/// <param name="val">Object to serialize</param>
		/// <param name="inFormat">The format to use to store assembly names.</param>
		/// <returns>XML String with the serialized value</returns>
		public static string Serialize(object val, FormatterAssemblyStyle inFormat)
		{
			MemoryStream resultStream = null;

			if (val == null)
				throw new ArgumentNullException("Object is null");

			// Only the top-level type is checked. A non-serializable member still makes Serialize
			// throw.
			if (!val.GetType().IsSerializable)
				throw new ArgumentException("Object is not serializable.");

			try
			{
				resultStream = new MemoryStream();
				SoapFormatter sf = new SoapFormatter();
				// Simple writes assembly names without version, so data can be read by a later
				// build of the same assembly.
				sf.AssemblyFormat = inFormat;
				sf.Serialize(resultStream, val);
				// The bytes are decoded as UTF-8. Deserialize re-encodes with UTF-8, so strings
				// produced here are read back the same way.
				UTF8Encoding m = new UTF8Encoding();
				return m.GetString(resultStream.ToArray());
			}
			finally
			{
				// Runs whether or not serialization throws.
				if (resultStream != null)
					resultStream.Close();
			}
		}

		/// <summary>
		/// Serialize the object to Soap.
		/// </summary>
		/// <param name="val">The value to serialize</param>
		/// <returns></returns>
		public static string Serialize(object val)
		{
			// Simple is the default so Serialize and Deserialize agree when neither names a style.
			return Serialize(val, FormatterAssemblyStyle.Simple);
		}

		/// <summary>
		/// Deserialize an object from XmlString
		/// </summary>
		/// <param name="inType">The type of the object</param>
		/// <param name="val">Xml String representation of an object</param>
		/// <returns>Object</returns>
		public static object Deserialize(Type inType, string val)
		{
			return Deserialize(inType, val, FormatterAssemblyStyle.Simple);
		}

		/// <summary>
		/// Deserialize an object from XmlString
		/// </summary>
		/// <param name="inType">The type of the object</param>
		/// <param name="inFormat">The format to use to resolve assembly names.</param>
		/// <param name="val">Soap String representation of an object</param>
		/// <returns>Object</returns>
		public static object Deserialize(Type inType, string val, FormatterAssemblyStyle inFormat)
		{
			object retVal = null;
			MemoryStream resultStream = null;

			if (val == null)
				throw new ArgumentNullException("SOAP string is null");

			// An empty string is rejected here instead of being handed to the formatter.
			if (val.Length == 0)
				throw new ArgumentException("Cannot deserialize an empty string.");

			try
			{
				SoapFormatter sf = new SoapFormatter();
				sf.AssemblyFormat = inFormat;
				UTF8Encoding m = new UTF8Encoding();
				resultStream = new MemoryStream(m.GetBytes(val));
				retVal = sf.Deserialize(resultStream);
			}
			finally
			{
				if (resultStream != null)
					resultStream.Close();
			}
			return retVal;
		}
	}
}
