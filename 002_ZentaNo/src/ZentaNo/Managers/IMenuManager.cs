/*
 * Returns menu item view models. When callerName is omitted, it is filled with the calling
 * member's name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZentaNo.ViewModels;

namespace ZentaNo.Managers
{
    public interface IMenuManager
    {
        Task<List<MenuItemViewModel>> GetMenuItemsAsync(string viewName, [CallerMemberName] string callerName = "");
    }
}
