/*
 * Drives the inbox screen. It loads messages through the inbox manager, sorts them once, and
 * exposes them as full, active and archived collections for the view. Tapping a message marks it
 * read and opens it, or, while archiving mode is on, toggles its archived flag instead. Archive
 * choices and read messages are kept as comma-delimited ID lists in user settings.
 * GetInboxMessagesAsync must run before the archiving commands, which iterate InboxMessages and
 * would hit a null collection otherwise.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using ZentaNo.Managers;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Interfaces;

namespace ZentaNo.ViewModels
{
    public class InboxViewModel : BaseViewModel
    {
        /// <summary>
        /// Switches what a tap does in SelectInboxMessage: archive toggle while true, read-and-open
        /// while false.
        /// </summary>
        private bool _inArchivingMode;

        /// <summary>
        /// The three collections are replaced with new instances rather than edited in place, so
        /// SetProperty raises a change notification and the view rebinds.
        /// </summary>
        private ObservableCollection<InboxMessageViewModel> _inboxMessages;
        private ObservableCollection<InboxMessageViewModel> _activeInboxMessages;
        private ObservableCollection<InboxMessageViewModel> _archivedInboxMessages;

        private IMvxCommand _showArchivedMessagesCommand;
        private MvxCommand<InboxMessageViewModel> _markAsReadCommand;
        private MvxCommand<InboxMessageViewModel> _showMessageScreenCommand;

        public override string GoogleAnalyticsTitle { get { return "Landing | Inbox"; } }

        public IInboxManager InboxManager { get; private set; }

        public IUserSettings UserSettings { get; private set; }

        public InboxViewModel(IInboxManager inboxManager, IUserSettings userSettings)
        {
            Title = "Inbox";
            InboxManager = inboxManager;
            UserSettings = userSettings;
        }

        public override void Start()
        {
            base.Start();
        }

        public bool InArchivingMode
        {
            get { return _inArchivingMode; }
            set { SetProperty(ref _inArchivingMode, value); }
        }

        public ObservableCollection<InboxMessageViewModel> InboxMessages
        {
            get { return _inboxMessages; }
            set { SetProperty(ref _inboxMessages, value); }
        }

        public ObservableCollection<InboxMessageViewModel> ActiveInboxMessages
        {
            get { return _activeInboxMessages; }
            set { SetProperty(ref _activeInboxMessages, value); }
        }

        public ObservableCollection<InboxMessageViewModel> ArchivedInboxMessages
        {
            get { return _archivedInboxMessages; }
            set { SetProperty(ref _archivedInboxMessages, value); }
        }

        public async Task GetInboxMessagesAsync()
        {
            try
            {
                IsBusy = true;
                var messages = await InboxManager.GetInboxMessagesAsync("InboxViewModel");

                // Sort messages. 
                 messages = messages.OrderBy(x => x.Status).ThenByDescending(x => x.DateReceived).ToList();

                // All three collections are built from the same sorted list: Status ascending,
                // then newest DateReceived first within each status. The active and archived lists
                // split it on IsArchived and keep that order.
                InboxMessages = new ObservableCollection<InboxMessageViewModel>(messages);
                ActiveInboxMessages = new ObservableCollection<InboxMessageViewModel>(messages.Where(x => x.IsArchived == false).ToList());
                ArchivedInboxMessages = new ObservableCollection<InboxMessageViewModel>(messages.Where(x => x.IsArchived).ToList());
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                // Runs after success and after every handled failure, so the busy flag is always
                // cleared.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Unlike the cached commands further down, this getter builds a new command on every read.
        /// </summary>
        public IMvxCommand EnterArchivingMode
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Each row's view model is flagged as well, so every message can show its own
                    // archive selection state.
                    InArchivingMode = true;

                    // Mark all as archive mode
                    foreach (var viewModel in InboxMessages)
                        viewModel.IsArchivedMode = true;
                });
            }
        }

        public IMvxCommand ExitArchivingMode
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    InArchivingMode = false;

                    // Mark all as not archive mode
                    foreach (var viewModel in InboxMessages)
                        viewModel.IsArchivedMode = false;

                    // Leaving archiving mode asks the shared helper to recount messages.
                    SharedInboxMessageCountHelper.RefreshMessageCountCommand.Execute("InboxViewModel");
                });
            }
        }

        public IMvxCommand SaveArchivedMessages
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Each selected ID is followed by a comma, so the built string ends in one;
                    // the empty piece left after Split is dropped by the IsNullOrEmpty filter
                    // below.
                    StringBuilder sb = new StringBuilder();

                    // Save all archived IDs to a comma-delimited string
                    foreach (var viewModel in InboxMessages)
                    {
                        if (viewModel.IsArchived)
                        {
                            sb.Append(viewModel.MessageID);
                            sb.Append(",");
                        }
                    }

                    var existing = UserSettings.GetStringSetting("ArchivedMessageIDs");
                    // Stored IDs of messages shown in InboxMessages are discarded and rebuilt from
                    // the current selection, so unchecking a message removes it. IDs of messages
                    // not on screen are kept. For example, stored "a,b,x", on-screen a and b with
                    // only b archived, gives sb "b," and the result "x,b".
                    var archivedIds = (existing ?? string.Empty).Split(',')
                        .Where(id => !InboxMessages.Any(m => m.MessageID == id))
                        .Concat(sb.ToString().Split(','))
                        .Where(id => !string.IsNullOrEmpty(id))
                        .Distinct()
                        .ToArray();
                    UserSettings.SetStringSetting("ArchivedMessageIDs", string.Join(",", archivedIds));
                        
                    InArchivingMode = false;

                });
            }
        }

        public IMvxCommand ShowArchivedMessagesCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same instance.
                return _showArchivedMessagesCommand ?? (_showArchivedMessagesCommand = new MvxCommand(()
                    => ShowViewModel<InboxArchiveViewModel>()));
            }
        }

        public ICommand MarkAsReadCommand
        {
            get
            {
                return _markAsReadCommand ?? (_markAsReadCommand = new MvxCommand<InboxMessageViewModel>(MarkMessageAsRead));
            }
        }

        public IMvxCommand ShowMessageScreenCommand
        {
            get
            {
                return _showMessageScreenCommand ?? (_showMessageScreenCommand = new MvxCommand<InboxMessageViewModel>(SelectInboxMessage));
            }
        }

        private void SelectInboxMessage(InboxMessageViewModel message)
        {
            if (InArchivingMode)
            {
                MarkMessageAsArchived(message);
            }
            else
            {
                MarkMessageAsRead(message);
                ShowViewModel<InboxMessageViewModel>(message);
            }
        }

        private void MarkMessageAsRead(InboxMessageViewModel message)
        {
            // Only messages still New are recorded, so opening an already read message writes
            // nothing.
            if (message.Status == InboxMessageStatus.New)
            {
                var existing = UserSettings.GetStringSetting("ReadMessageIDs");
                // With no setting yet, the ID is stored alone. Later reads append, so "m1" becomes
                // "m1,m2".
                UserSettings.SetStringSetting("ReadMessageIDs", existing == null ? message.MessageID : existing + "," + message.MessageID);

                // The status change waits 300 ms and is marshalled to the main thread because the
                // continuation may run on another thread.
                Task.Delay(300).ContinueWith(result =>
                {
                    InvokeOnMainThread(() => message.Status = InboxMessageStatus.Read);
                    // Re-sorting with the load's rule and assigning a new collection lets the read
                    // message move to its new position in the view.
                    ActiveInboxMessages = new ObservableCollection<InboxMessageViewModel>(ActiveInboxMessages.ToList().OrderBy(x => x.Status).ThenByDescending(x => x.DateReceived).ToList());
                });
            }
        }

        /// <summary>
        /// Precondition: the message must be in InboxMessages. Otherwise FirstOrDefault returns
        /// null and the assignment throws. The new value is the opposite of the passed message's
        /// own IsArchived flag.
        /// </summary>
        private void MarkMessageAsArchived(InboxMessageViewModel message)
        {
            // Toggle archiving
            InboxMessages
                .Where(msg => msg.MessageID == message.MessageID)
                .FirstOrDefault()
                .IsArchived = !message.IsArchived;        
        }
    }
}
