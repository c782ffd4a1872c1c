// Stand-in for the Prirodex backend's slide-out menu (jaguar getMenuItems, job J19): the quick links the app lists
// in its side menu, one menu for each app name the app asks with (logged in, on-net without login, logged out).
using System.Linq;
using Microsoft.AspNetCore.Builder;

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
                    icon1Url = e.Icon1Url ?? "",
                    icon2Url = e.Icon2Url ?? "",
                    icon3Url = e.Icon3Url ?? "",
                    itemOrder = e.ItemOrder
                }).ToList());
            });
        }
    }
}
