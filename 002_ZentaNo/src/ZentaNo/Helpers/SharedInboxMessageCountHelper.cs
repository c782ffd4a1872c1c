/*
 * Holds the unread inbox count as a bindable property. The refresh command asks the inbox manager
 * for the unseen count and stores the result.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// Keeps the count of unread inbox messages that several screens show.
	/// </summary>
	public class SharedInboxMessageCountHelper : MvxNotifyPropertyChanged, ISharedInboxMessageCountHelper
	{
		readonly IInboxManager _inboxManager;

		public SharedInboxMessageCountHelper(IInboxManager inboxManager)
		{
			_inboxManager = inboxManager;
			// The command parameter is the view name, which is passed through to the inbox
			// manager. The awaited count replaces the stored one.
			RefreshMessageCountCommand = new MvxAsyncCommand<string>(async viewName =>
				UnreadMessages = await _inboxManager.GetUnseenMessageCountAsync(viewName));
		}

		int _unreadMessages;
		public int UnreadMessages
		{
			get { return _unreadMessages; }
			// Only the refresh command sets the count, and SetProperty raises PropertyChanged only
			// when the value changes.
			private set { SetProperty(ref _unreadMessages, value); }
		}

		public MvxAsyncCommand<string> RefreshMessageCountCommand { get; }
	}
}
