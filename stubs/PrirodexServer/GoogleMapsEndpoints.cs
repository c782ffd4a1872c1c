// Stand-in for Google's Places autocomplete and Geocoding APIs (maps.googleapis.com), which the move-line map calls
// directly: both answer from the addresses the server's data knows (CoverageAddresses), in Google's reply
// shapes (status, predictions; results with geometry.location). The API key is not checked.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class GoogleMapsEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            // The known addresses that contain what has been typed so far.
            app.MapGet("/maps/api/place/autocomplete/json", (HttpRequest request) =>
            {
                var input = CoverageAddress.Key(request.Query["input"]);
                lock (state.Sync)
                {
                    var predictions = input.Length == 0
                        ? new object[0]
                        : state.Data.CoverageAddresses.Where(a => CoverageAddress.Key(a.Address).Contains(input))
                            .Select(a => (object)new { description = a.Address }).ToArray();
                    return Reply.Json(new { status = predictions.Length == 0 ? "ZERO_RESULTS" : "OK", predictions });
                }
            });

            app.MapGet("/maps/api/geocode/json", (HttpRequest request) =>
            {
                lock (state.Sync)
                {
                    var address = state.FindAddress(request.Query["address"]);
                    // Google's geocoding results also carry place_id, address_components and
                    // types; this stub gives only formatted_address and location.
                    return Reply.Json(address == null
                        ? new { status = "ZERO_RESULTS", results = new object[0] }
                        : new { status = "OK", results = new object[] { new { formatted_address = address.Address, geometry = new { location = new { lat = address.Lat, lng = address.Lng } } } } });
                }
            });
        }
    }
}
