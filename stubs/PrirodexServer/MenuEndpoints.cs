// Stand-in for the Prirodex backend's slide-out menu (jaguar getMenuItems): the quick links the app lists
// in its side menu, one menu for each app name the app asks with (logged in, on-net without login, logged out), and
// their icons: an entry without icon addresses gets this server's, for screen scales 1, 2 and 3, one icon a quick link
// (a blank placeholder image).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class MenuEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            Api.Public(app, state, "/jaguar/public/api/getMenuItems", (values, context) =>
            {
                var appName = values["appName"];
                if (appName == null || !state.Data.Menus.TryGetValue(appName, out var entries))
                    return Reply.Refused("menu-001", "Menu unknown", "We could not load the menu. Please try again later.");

                return Reply.Ok(entries.OrderBy(e => e.ItemOrder).Select(e => new
                {
                    title = e.Title,
                    value = e.Value,
                    icon1Url = e.Icon1Url ?? IconUrl(context, e, 1),
                    icon2Url = e.Icon2Url ?? IconUrl(context, e, 2),
                    icon3Url = e.Icon3Url ?? IconUrl(context, e, 3),
                    itemOrder = e.ItemOrder
                }).ToList());
            });

            app.MapGet("/jaguar/public/icons/{name}@{scale}x.png", (string name, int scale) =>
            {
                lock (state.Sync)
                {
                    var known = state.Data.Menus.Values.SelectMany(entries => entries).Any(e => IconName(e) == name);
                    return known && scale >= 1 && scale <= 3 ? Results.Bytes(BlankIcon, "image/png") : Results.NotFound();
                }
            });
        }

        private static string IconName(MenuEntry entry) =>
            entry.Value != null && entry.Value.StartsWith("^") ? entry.Value.Substring(1) : "link";

        private static string IconUrl(HttpContext context, MenuEntry entry, int scale) =>
            context.Request.Scheme + "://" + context.Request.Host + "/jaguar/public/icons/" + IconName(entry) + "@" + scale + "x.png";

        // A 1x1 transparent PNG.
        private static readonly byte[] BlankIcon = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");
    }
}
