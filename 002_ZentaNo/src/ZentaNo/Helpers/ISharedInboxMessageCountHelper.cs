/*
 * Exposes a read-only unread-message count and an MvvmCross async command that takes a string
 * argument.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Helpers
{
    public interface ISharedInboxMessageCountHelper
    {
        int UnreadMessages { get; }

        MvxAsyncCommand<string> RefreshMessageCountCommand { get; }
    }
}
