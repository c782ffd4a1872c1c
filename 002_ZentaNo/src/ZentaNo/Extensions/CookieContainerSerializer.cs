/*
 * Converts a CookieContainer to and from a single-line JSON string with Newtonsoft.Json. The
 * contract resolver makes JSON follow every instance field, public or not, of each type except
 * Cookie, CookieCollection and KeyValuePair<string, CookieCollection>, which keep their default
 * contract. On reading, the converter rebuilds each CookieCollection from an array of cookies.
 * Serialize and Deserialize share one settings object, so the layout that is written is the layout
 * that is read back.
 */
using System.Linq;
using System.Net;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZentaNo.Extensions
{
	public class CookieContainerSerializer
	{
        readonly JsonSerializerSettings _settings = new JsonSerializerSettings
            {
                ContractResolver = new PrivateFieldsContractResolver(),
                Converters = new[] { new CookieCollectionConverter() },
                // Serialize dates in an ISO-format to avoid having Newtonsoft serialize them to "/Date(1443528910877)/"
                // after which it de-serializing the "/" part will fail because it'll output a string
                // "http://stackoverflow.com/questions/2247175/why-does-wcf-return-a-date-in-form-date1443528910877"
				DateFormatHandling = DateFormatHandling.IsoDateFormat,
            };

		/// <summary>
		/// Formatting.None writes the whole container on one line with no indentation.
		/// </summary>
		public string Serialize (CookieContainer container)
		{
            return JsonConvert.SerializeObject(container, Formatting.None, _settings);
		}

		/// <summary>
		/// The resolver sets fields directly, including non-public ones, and the converter turns
		/// each cookie array back into a CookieCollection.
		/// </summary>
		public CookieContainer Deserialize (string value)
		{
            return JsonConvert.DeserializeObject<CookieContainer>(value, _settings);
		}

		object GetCookiesTable (CookieContainer container)
		{
            return container.GetType().GetField("_domainTable", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)?.GetValue(container);
		}

		class CookieCollectionConverter : JsonConverter
		{
			/// <summary>
			/// Because CanWrite is false, Newtonsoft writes CookieCollection in its default way and
			/// uses this converter only for reading, so WriteJson is not reached.
			/// </summary>
			public override bool CanWrite { get { return false; } }

            public override bool CanConvert(System.Type objectType)
            {
				return objectType == typeof(CookieCollection);
			}

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new System.NotImplementedException("this implementation isn't necessary.");
            }

            public override object ReadJson(JsonReader reader, System.Type oType, object value, JsonSerializer serializer)
            {
                // Expects a JSON array at this point; each Cookie inside it is read through its
                // default property contract.
                var cookies = serializer.Deserialize<Cookie[]>(reader);
                var cookieCollection = new CookieCollection();
                for (int i = 0; i < cookies.Length; i++)
                {
                     cookieCollection.Add(cookies[i]);
                }
                return cookieCollection;
            }
		}

		class PrivateFieldsContractResolver : DefaultContractResolver
		{
			protected override System.Collections.Generic.IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
			{
				// These types keep the default public-property contract, so a cookie is stored as
				// properties such as its name, value and domain rather than as its internal
				// fields.
				if (type == typeof(Cookie) || type == typeof(CookieCollection) || type == typeof(System.Collections.Generic.KeyValuePair<string, CookieCollection>))
					return base.CreateProperties(type, memberSerialization);

				// Every other type, the container and its inner tables included, gets one JSON
				// property for each instance field, whatever its visibility.
				var properties = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
					.Select(f => this.CreateProperty(f, memberSerialization))
					.ToList();

				// Without this, private or read-only fields could be skipped on write or left
				// unset on read.
				foreach (var p in properties) { p.Writable = true; p.Readable = true; }

				return properties;
			}
		}
	}
}
