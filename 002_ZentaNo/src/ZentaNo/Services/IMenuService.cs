/*
 * Declares loading menu items, which takes only a viewName.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IMenuService
	{
		Task <GetMenuItemsResponse> GetMenuItemsAsync (string viewName);
	}
}
