// Stand-in for the Prirodex backend's gateways: maps an API path (the path the app's URL has on whichever host) to a
// handler that reads the request's values and works on the state under its lock; a protected path first needs the
// session cookie that a login set.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class Api
    {
        public const string SessionCookie = "PrirodexSSO";

        public static void Public(WebApplication app, ServerState state, string path, Func<RequestValues, HttpContext, IResult> handler)
        {
            app.MapPost(path, async (HttpContext context) =>
            {
                var values = await RequestValues.ReadAsync(context.Request);
                lock (state.Sync)
                    return handler(values, context);
            });
        }

        public static void Protected(WebApplication app, ServerState state, string path, Func<Subscriber, RequestValues, HttpContext, IResult> handler)
        {
            Public(app, state, path, (values, context) =>
            {
                var subscriber = LoggedIn(state, context);
                return subscriber == null ? Reply.NotLoggedIn() : handler(subscriber, values, context);
            });
        }

        public static Subscriber LoggedIn(ServerState state, HttpContext context) =>
            state.SessionSubscriber(context.Request.Cookies[SessionCookie]);

        // Logs the subscriber in: a new session whose token the session cookie carries.
        public static string StartSession(ServerState state, HttpContext context, Subscriber subscriber)
        {
            var token = state.CreateSession(subscriber);
            context.Response.Cookies.Append(SessionCookie, token, new CookieOptions { Path = "/", HttpOnly = true });
            return token;
        }

        // A mobile number shown the way the backend's messages show it: 082****567.
        public static string Masked(string msisdn) =>
            string.IsNullOrEmpty(msisdn) || msisdn.Length < 7 ? msisdn : msisdn.Substring(0, 3) + new string('*', msisdn.Length - 6) + msisdn.Substring(msisdn.Length - 3);
    }
}
