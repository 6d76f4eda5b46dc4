using System;
using System.Net;

namespace LanbeLio.Client.Services
{
	/// <summary>
	/// Represents a cookie jar that should be shared by all services.
	/// </summary>
	public class CookieJar
	{
		/// <summary>
		/// The shared cookie container.
		/// </summary>
		private static CookieContainer _jar = new CookieContainer();
		
		/// <summary>
		/// Gets the cookie jar for services to use.
		/// </summary>
		/// <returns>The services cookie jar.</returns>
		public static CookieContainer Get()
		{
			// Always the same shared instance, so changes made through it affect every service.
			return _jar;
		}

		/// <summary>
		/// Change the domain of the cookies in the container.
		/// </summary>
		/// <param name="originalUri">The uri of the container</param>
		/// <param name="newDomain">The new domain of the contents of the conatiner.</param>
		/// <returns>A copy of the container, with the new domain applied.</returns>
		public static CookieContainer ChangeDomain(Uri originalUri, Uri newDomain)
		{
			CookieContainer newContainer = new CookieContainer();
			CookieCollection originalJar = Get().GetCookies(originalUri);
			foreach (Cookie cookie in originalJar)
			{
				// Only name and value are copied. Path, expiry and other flags are not carried
				// over, and the domain becomes the new host.
				Cookie newCookie = new Cookie(cookie.Name, cookie.Value);
				newCookie.Domain = newDomain.Host;
				newContainer.Add(newCookie);
			}
			// Cookies the jar already holds for the new domain are added after the rewritten ones.
			foreach (Cookie cookie in Get().GetCookies(newDomain))
			{
				newContainer.Add(cookie);
			}
			// The shared jar is left unchanged. The caller gets a separate container.
			return newContainer;
		}

		/// <summary>
		/// Dump the contents of the cookie jar.
		/// </summary>
		public static void Dump()
		{
			// Replaces the instance. Containers obtained earlier from Get keep their old cookies.
			_jar = null;
			_jar = new CookieContainer();
		}
	}
}
