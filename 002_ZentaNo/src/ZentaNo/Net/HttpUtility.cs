/*
 * Parses a query such as "?a=1&b=2" into a decoded HttpValueCollection; text without any '?' gives
 * an empty collection.
 */
using System;

namespace ZentaNo.Net {
  public sealed class HttpUtility {
    public static HttpValueCollection ParseQueryString(string query) {
      if (query == null || !query.Contains("?"))
        return new HttpValueCollection();
      if (query.Length > 0 && query[0] == '?')
        query = query.Substring(1);
      return new HttpValueCollection(query, true);
    }
  }
}
