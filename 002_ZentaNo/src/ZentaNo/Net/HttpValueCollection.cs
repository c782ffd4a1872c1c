/*
 * Holds query parameters as an ordered list of key and value pairs, which may repeat keys or have
 * null ones. The constructors parse a query string through FillFromString, decoding percent
 * escapes by default. Lookups compare keys ordinally, ignoring case, and ToString joins the pairs
 * back with '&'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;

namespace ZentaNo.Net {
  public class HttpValueCollection : Collection<HttpValue> {
    public HttpValueCollection() { }
    public HttpValueCollection(string query) : this(query, true) {
    }

    public HttpValueCollection(string query, bool urlencoded) {
      if (!string.IsNullOrEmpty(query))
        FillFromString(query, urlencoded);
    }

    /// <summary>
    /// Reads or writes the first matching pair; a missing key throws InvalidOperationException from
    /// First instead of returning null.
    /// </summary>
    public string this[string key] {
      get { return this.First(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)).Value; }
      set { this.First(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)).Value = value; }
    }

    public void Add(string key, string value) {
      this.Add(new HttpValue(key, value));
    }

    public bool ContainsKey(string key) {
      return this.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
    }

    public string[] GetValues(string key) {
      return this.Where(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).ToArray();
    }

    public override string ToString() {
      return ToString(true);
    }

    public virtual string ToString(bool urlencoded) {
      return ToString(urlencoded, null);
    }

    /// <summary>
    /// excludeKeys is checked against the stored key before decoding; a null key writes only its
    /// value, and a null or empty value leaves just "key=".
    /// </summary>
    public virtual string ToString(bool urlencoded, IDictionary excludeKeys) {
      if (this.Count == 0)
        return string.Empty;

      var sb = new StringBuilder();

      foreach (var i in this) {
        var key = i.Key;
        if (excludeKeys == null || !excludeKeys.Contains(key)) {
          var value = i.Value;
          if (urlencoded)
            key = WebUtility.UrlDecode(key);
          if (sb.Length > 0)
            sb.Append('&');
          sb.Append(key != null ? (key + "=") : string.Empty);
          if (value != null && value.Length > 0) {
            if (urlencoded)
              value = Uri.EscapeDataString(value);
            sb.Append(value);
          }
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Splits on '&amp;' and takes the first '=' in each segment as the separator: "a=b=c&amp;d"
    /// gives ("a","b=c") and (null,"d"), and an empty segment between "&amp;&amp;" adds (null,"").
    /// </summary>
    private void FillFromString(string query, bool urlencoded) {
      int length = query != null ? query.Length : 0;
      for (int i = 0; i < length; i++) {
        int startIndex = i;
        int equalsIndex = -1;
        while (i < length) {
          char ch = query[i];
          if (ch == '=') {
            if (equalsIndex < 0)
              equalsIndex = i;
          }
          else if (ch == '&') {
            break;
          }
          i++;
        }
        string key = null;
        string value = null;
        if (equalsIndex >= 0) {
          key = query.Substring(startIndex, equalsIndex - startIndex);
          // The length leaves out the '=': for "a=1", equalsIndex 1 and i 3 give Substring(2, 1),
          // which is "1".
          value = query.Substring(equalsIndex + 1, (i - equalsIndex) - 1);
        }
        else {
          value = query.Substring(startIndex, i - startIndex);
        }
        if (urlencoded) {
          this.Add(key == null ? null : Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
        }
        else {
          this.Add(key, value);
        }
        // A trailing '&' adds a final (null,"") pair, because the loop ends without visiting a
        // segment after it: "a=1&" yields ("a","1") and (null,"").
        if ((i == (length - 1)) && (query[i] == '&')) {
          this.Add(null, string.Empty);
        }
      }
    }
  }
}
