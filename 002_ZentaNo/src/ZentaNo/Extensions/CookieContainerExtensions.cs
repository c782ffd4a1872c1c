/*
 * Flattens every cookie in a CookieContainer into a list. It reads the container's private
 * m_domainTable by reflection, then each entry's private m_list, merges every CookieCollection
 * found, and copies the result out as Cookie objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace ZentaNo.Extensions
{
	public static class CookieContainerExtensions
	{
		/// <summary>
		/// Gets all cookies off of the CookieContainer
		/// </summary>
		/// <returns>All the cookies.</returns>
		/// <param name="container">Container.</param>
		public static List<Cookie> GetAllCookies(this CookieContainer container)
		{
			var allCookies = new CookieCollection();

			// If no field has this name, FirstOrDefault gives null and the GetValue call below
			// throws NullReferenceException. The inner lookup uses First and throws
			// InvalidOperationException instead.
			var mDomainTable = container.GetType().GetRuntimeFields()
				.FirstOrDefault(x => x.Name == "m_domainTable");
			var domainTable = (IDictionary)mDomainTable.GetValue(container);

			foreach (var pathList in domainTable.Values)
			{
				var mList = pathList.GetType().GetRuntimeFields()
					.First(x => x.Name == "m_list");
				var values = (IDictionary)mList.GetValue(pathList);
				foreach (CookieCollection cookies in values.Values)
				{
					allCookies.Add(cookies);
				}
			}

			// Enumerating and casting each item produces a typed List<Cookie>. An empty container
			// returns an empty list.
			var enumerator = allCookies.GetEnumerator();
			var list = new List<Cookie>();

			while (enumerator.MoveNext())
			{
				list.Add(enumerator.Current as Cookie);
			}

			return list;
		}
	}
}
