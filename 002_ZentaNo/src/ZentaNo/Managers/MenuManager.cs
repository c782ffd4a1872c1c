/*
 * Loads the menu items for a view and caches them locally for ten minutes under a key that depends
 * on login and on-net state. It then maps them to view models in item order, using the device
 * scale, and fills each item's icon from its URL before returning. If an icon fails to load, that
 * item is left without an image and the call still succeeds.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AutoMapper;
using ZentaNo.Interfaces;
using ZentaNo.Services;
using MvvmCross.Platform;
using System.Linq;
using System;
using Akavache;
using ZentaNo.Helpers;
using System.Collections.Generic;
using ZentaNo.ViewModels;
using ZentaNo.Responses;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Splat;

namespace ZentaNo.Managers
{
    public class MenuManager : BaseManager, IMenuManager
    {
        protected IMenuService MenuService { get; private set; }
        private ISettingsManager _settingsManager;
        protected ISettingsManager SettingsManager => _settingsManager ?? (_settingsManager = Mvx.Resolve<ISettingsManager>());

        public MenuManager(IMenuService menuService)
        {
            MenuService = menuService;
        }

        public async Task<List<MenuItemViewModel>> GetMenuItemsAsync(string viewName, [CallerMemberName] string callerName = "")
        {
            // This is set only inside the fetch lambda, so it stays false on a cache hit.
            var isCleanRequest = false;
            // The logged-in state takes precedence over the on-net setting. The key does not
            // include viewName, so all views share one cached list for each state.
            var method = Utilities.IsLoggedIn() ? "menu_items_logged_in" 
                : SettingsManager.GetONNET() ? "menu_items_onnet" : "menu_items_logged_out";

            // This returns the cached list if it has not expired. Otherwise it runs the fetch and
            // stores the result for ten minutes from now.
            var menuitems = await BlobCache.LocalMachine.GetOrFetchObject(method, async () =>
            {
                isCleanRequest = true;

                var response = await MenuService.GetMenuItemsAsync(viewName).ConfigureAwait(false);
                CheckServiceResponse<BaseResponse>(response);

                // The response is checked before MenuItems is read. Only the first six items, in
                // service order, are cached, and they are sorted by ItemOrder afterwards.
                return response.MenuItems.Take(6).ToList(); // Limited to no more than 6 menu items
            },
            DateTime.Now.AddMinutes(10));

            if (!isCleanRequest)
            {
                LoggerService.LogCacheRequest(viewName, callerName);
            }

            var deviceInfo = Mvx.Resolve<IDeviceInfoService>();
            // The device scale is passed to the mapping through opt.Items under "device_scale".
            var model = Mapper.Map<List<MenuItemViewModel>>(menuitems.OrderBy(x=> x.ItemOrder), opt =>
            {
                opt.Items["device_scale"] = deviceInfo.Scale;
            });
            await CacheMenuIconsAsync(model); // Gets and set icons image
            return model;
        }

        private async Task CacheMenuIconsAsync(List<MenuItemViewModel> menuItems)
        {
            var taskList = new List<Task>();

            try
            {
                foreach (var menuItem in menuItems)
                {
                    taskList.Add(FetchAndCacheImageAsync(menuItem));
                }
                await Task.WhenAll(taskList);

            }
            catch
            {
                foreach (var task in taskList.Where(x=>x.Exception != null))
                {
                    Mvx.Warning("Error fetching image EX: " + task.Exception.Message);
                }
                return;
            }
        }

        private async Task FetchAndCacheImageAsync(MenuItemViewModel menuItem)
        {
            try
            {
                // Any failure here is swallowed, so menuItem.Image keeps its earlier value.
                var bitmap = await BlobCache.LocalMachine?.LoadImageFromUrl(menuItem.ImageUrl);

                menuItem.Image = bitmap;
            }
            catch (Exception)
            {
                //We just Don't show the icon
            }
        }
    }
}
