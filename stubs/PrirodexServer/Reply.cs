// Stand-in for the Prirodex backend's reply format: the envelope the app's BaseResponse reads
// ({resultCode (0 = ok), resultMessageCode, resultMessage, friendlyCustomerMessage, payload}) and plain JSON.
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class Reply
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions();

        public static IResult Ok(object payload = null, string friendlyMessage = "") =>
            Envelope(0, "success", "Success", friendlyMessage, payload, StatusCodes.Status200OK);

        // A request the backend understood and turned down: the app's managers raise it from the result code, and show
        // resultMessage as the title and friendlyCustomerMessage as the text.
        public static IResult Refused(string messageCode, string title, string friendlyMessage, object payload = null) =>
            Envelope(1, messageCode, title, friendlyMessage, payload, StatusCodes.Status200OK);

        public static IResult Unauthorized(string messageCode, string title, string friendlyMessage) =>
            Envelope(1, messageCode, title, friendlyMessage, null, StatusCodes.Status401Unauthorized);

        public static IResult NotLoggedIn() =>
            Unauthorized("not_logged_in", "Not logged in", "Your session has expired. Please log in again.");

        public static IResult BadRequest(string friendlyMessage) =>
            Envelope(1, "bad_request", "Bad request", friendlyMessage, null, StatusCodes.Status400BadRequest);

        public static IResult Json(object value) => Results.Json(value, _options);

        private static IResult Envelope(int resultCode, string messageCode, string title, string friendlyMessage, object payload, int status) =>
            Results.Json(new Dictionary<string, object>
            {
                ["resultCode"] = resultCode,
                ["resultMessageCode"] = messageCode,
                ["resultMessage"] = title,
                ["friendlyCustomerMessage"] = friendlyMessage,
                ["payload"] = payload
            }, _options, statusCode: status);
    }
}
