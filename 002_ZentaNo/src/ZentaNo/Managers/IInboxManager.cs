/*
 * Fetches inbox messages as view models and a count of unseen messages, both keyed by viewName.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaNo.ViewModels;

namespace ZentaNo.Managers
{
	public interface IInboxManager
	{
        Task<List<InboxMessageViewModel>> GetInboxMessagesAsync(string viewName);

        Task<int> GetUnseenMessageCountAsync(string viewName);
	}
}
