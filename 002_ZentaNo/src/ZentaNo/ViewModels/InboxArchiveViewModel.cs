/*
 * Loads the user's inbox through the inbox manager when the view model starts, keeps only the
 * messages flagged as archived, and exposes them as a bindable list. Load failures are sorted by
 * exception type into a popup or the session-expired command, and IsBusy is cleared on every path.
 * Opening a message adds its ID to a comma-separated "ReadMessageIDs" user setting before
 * navigating to the message screen.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Exceptions;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZentaNo.ViewModels
{
    public class InboxArchiveViewModel : BaseViewModel
    {
        public InboxArchiveViewModel(IInboxManager inboxManager, IUserSettings userSettings)
        {
            Title = "Archived Messages";
            InboxManager = inboxManager;
            UserSettings = userSettings;
        }

        public override async void Start()
        {
            base.Start();
            // Start is async void, so the load runs after the base start and callers cannot await
            // it.
            await GetInboxMessagesAsync();
        }

		public override string GoogleAnalyticsTitle { get { return "Archive | Inbox"; } }


        public IInboxManager InboxManager { get; private set; }
        public IUserSettings UserSettings { get; private set; }
        private List<InboxMessageViewModel> _archivedInboxMessages;

        public List<InboxMessageViewModel> ArchivedInboxMessages
        {
            get { return _archivedInboxMessages; }
            set
            {
                SetProperty(ref _archivedInboxMessages, value);
            }
        }

        public async Task GetInboxMessagesAsync()
        {
            IsBusy = true;
            try
            {
                var messages = await InboxManager.GetInboxMessagesAsync("InboxArchiveViewModel");
                // The whole list is replaced rather than changed in place, so SetProperty raises a
                // single change notification.
                ArchivedInboxMessages = messages.Where(x => x.IsArchived).ToList();
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
                // On any failure the previous list stays as it was, and the finally block still
                // runs after each of these returns.
                return;
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
                return;
            }
            catch (WebServiceException wse)
            {
                ShowWebServiceErrorModalPopup(wse);
                return;
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }
		private IMvxCommand _showMessageScreenCommand;
		public ICommand ShowMessageScreenCommand
		{
			get
			{ 
				// The command is built on the first get and reused on later gets.
				if(_showMessageScreenCommand==null)
				{
					_showMessageScreenCommand = new MvxCommand<InboxMessageViewModel>((vm) =>{

						var currentMessageIDs = UserSettings.GetStringSetting("ReadMessageIDs");
						// With no stored setting, the ID becomes the whole value. Otherwise it is
						// appended only when it is not found among the split entries, so "12,15"
						// with ID 20 becomes "12,15,20".
						if (currentMessageIDs == null || Array.IndexOf(currentMessageIDs.Split(','), vm.MessageID) < 0)
							UserSettings.SetStringSetting("ReadMessageIDs",currentMessageIDs==null?vm.MessageID.ToString():currentMessageIDs+","+vm.MessageID);
						// Navigation happens whether or not the setting was changed.
						ShowViewModel<InboxMessageViewModel>(vm);
					});
				}
				return _showMessageScreenCommand;
			}
		}
    }

}
