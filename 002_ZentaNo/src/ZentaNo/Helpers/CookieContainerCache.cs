/*
 * Holds one shared CookieContainer that callers get or replace as a whole.
 */
using System.Net;

namespace ZentaNo.Helpers
{
	public class CookieContainerCache : ICookieContainerCache
	{
		/// <summary>
		/// Starts as an empty container, so GetCookieContainer never returns null until something
		/// passes null to SetCookieContainer.
		/// </summary>
		CookieContainer _cookieContainer = new CookieContainer();

		public void SetCookieContainer(CookieContainer cookieContainer)
		{
			_cookieContainer = cookieContainer;
		}

		public CookieContainer GetCookieContainer()
		{
			return _cookieContainer;
		}
	}
}
