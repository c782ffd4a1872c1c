// Stand-in for how the Prirodex backend reads a request: the flat key/value body the app posts (a JSON object, or a
// form for the login page) and the query, as strings, keys matched without regard to case.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public class RequestValues
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string key] => _values.TryGetValue(key, out var value) ? value : null;

        public bool Flag(string key) => string.Equals(this[key], "true", StringComparison.OrdinalIgnoreCase);

        public static async Task<RequestValues> ReadAsync(HttpRequest request)
        {
            var values = new RequestValues();
            foreach (var pair in request.Query)
                values._values[pair.Key] = pair.Value.ToString();

            if (request.HasFormContentType)
            {
                foreach (var pair in await request.ReadFormAsync())
                    values._values[pair.Key] = pair.Value.ToString();
            }
            else if (request.ContentLength != 0 && !HttpMethods.IsGet(request.Method))
            {
                try
                {
                    using var document = await JsonDocument.ParseAsync(request.Body);
                    if (document.RootElement.ValueKind == JsonValueKind.Object)
                    {
                        foreach (var property in document.RootElement.EnumerateObject())
                            values._values[property.Name] = Text(property.Value);
                    }
                }
                catch (JsonException)
                {
                    // Not a JSON object: the request has no body values.
                }
            }
            return values;
        }

        private static string Text(JsonElement value) => value.ValueKind switch
        {
            JsonValueKind.String => value.GetString(),
            JsonValueKind.Null => null,
            JsonValueKind.True => "true",
            JsonValueKind.False => "false",
            _ => value.GetRawText()
        };
    }
}
