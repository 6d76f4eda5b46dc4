using System.Reflection;
using System.Resources;
using System.Text;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.Regional
{
	/// <summary>
	/// A utility class for regional services
	/// </summary>
	public static class LocalString
	{

		/// <summary>
		/// Resolves "LanbeLio.Client.Strings" resources from this assembly, falling back through
		/// parent cultures.
		/// </summary>
		private static ResourceManager StringsResource = new ResourceManager("LanbeLio.Client.Strings", Assembly.GetAssembly(typeof(LocalString)));

		/// <summary>
		/// Retrieve a regional string, or the default.
		/// </summary>
		/// <param name="key">The name of the string</param>
		/// <returns></returns>
		public static string Get(string key)
		{
			string regionalString = StringsResource.GetString(key);
			// A missing key gives an empty string rather than null.
			if (regionalString == null)
				regionalString = string.Empty;
			return regionalString;
		}
	}

}
