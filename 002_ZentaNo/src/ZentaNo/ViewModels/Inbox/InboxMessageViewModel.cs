/*
 * Shows one inbox message and lets the user archive it or open the archive list. Init fills the
 * view model by copying the displayed fields from another instance of the same type. Archiving
 * records the message ID in a comma-separated string in user settings and then navigates back.
 * Both commands are built on first access and cached.
 */
using System;
using System.Reactive.Linq;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Services;
using ZentaNo.Navigation;
using MvvmValidation;
using MvvmCross.Platform;
using Xamarin.Auth;
using Newtonsoft.Json;
using PCLCrypto;
using AutoMapper;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class InboxMessageViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Detail | Inbox"; } }

        public InboxMessageViewModel()
        {
            Title = "Inbox";
            UserSettings = Mvx.Resolve<IUserSettings>();
        }

        protected IUserSettings UserSettings { get; }

        /// <summary>
        /// Copies every displayed field from the passed instance; IsArchivedMode is not copied, so
        /// it keeps its own value.
        /// </summary>
        public void Init(InboxMessageViewModel inboxMessageVM)
        {
			MessageID = inboxMessageVM.MessageID;
			IsArchived = inboxMessageVM.IsArchived;
			Status = inboxMessageVM.Status;
			MessageTitle = inboxMessageVM.MessageTitle;
			DateReceived = inboxMessageVM.DateReceived;
			MessageText = inboxMessageVM.MessageText;
        }

		private string _messageid;
		public string MessageID
		{
			get { return _messageid; }
			set { SetProperty(ref _messageid, value); }
		}

		private bool _isArchived;
		public bool IsArchived
		{
			get { return _isArchived; }
			set { SetProperty(ref _isArchived, value); }
		}

        private bool _isArchivedMode;
        public bool IsArchivedMode
        {
            get { return _isArchivedMode; }
            set { SetProperty(ref _isArchivedMode, value); }
        }

		private InboxMessageStatus _status;
		public InboxMessageStatus Status
		{
			get { return _status; }
			set { SetProperty(ref _status, value); }
		}

		private string _messageTitle;
		public string MessageTitle
		{
			get { return _messageTitle; }
			set { SetProperty(ref _messageTitle, value); }
		}

		private DateTime _dateReceived;
		public DateTime DateReceived
		{
			get { return _dateReceived; }
			set { SetProperty(ref _dateReceived, value); }
		}

		private string _messageText;
		public string MessageText
		{
			get { return _messageText; }
			set { SetProperty(ref _messageText, value); }
		}

        private IMvxCommand _showArchivedMessagesCommand;
        public IMvxCommand ShowArchivedMessagesCommand
        {
            // The command is created on first read and the same instance is returned afterwards.
            get { return _showArchivedMessagesCommand ?? (_showArchivedMessagesCommand = new MvxCommand(() => ShowViewModel<InboxArchiveViewModel>())); }
        }

        private IMvxCommand _archivedMessagesCommand;
        public IMvxCommand ArchivedMessagesCommand
        {
            get { return _archivedMessagesCommand ?? (_archivedMessagesCommand = new MvxCommand(() =>
                {
                    // Null when no message has been archived yet; the first archive then stores
                    // the ID alone.
                    var archivedMessages = UserSettings.GetStringSetting("ArchivedMessageIDs");

                    // The ID is added only if it is not already an exact entry, so duplicates are
                    // skipped; e.g. stored "a,b" with MessageID "c" becomes "a,b,c", while
                    // MessageID "b" leaves it unchanged.
                    if (archivedMessages == null || Array.IndexOf(archivedMessages.Split(','), MessageID) < 0)
                        UserSettings.SetStringSetting("ArchivedMessageIDs", archivedMessages == null ? MessageID : archivedMessages + "," + MessageID);

                    // Runs whether or not the ID was newly stored.
                    NavigateBackCommand.Execute();
                })); }
        }
    }
}
