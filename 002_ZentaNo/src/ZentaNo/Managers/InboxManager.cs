/*
 * Builds the inbox for the signed-in account. Messages are fetched in parallel for each distinct
 * CRM customer ID among the account's associated services. They are mapped to view models,
 * de-duplicated by message ID and kept in the in-memory cache under "inbox:messages" for ten
 * minutes. Read and archived state lives outside the messages, in comma-separated ID lists in user
 * settings, and is applied to every list handed back. The unseen count is built on the
 * twelve-month list and counts messages that are neither read nor archived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;
using MvvmCross.Platform;
using Akavache;
using ZentaNo.Services;
using System.Runtime.CompilerServices;
using AutoMapper;
using ZentaNo.Responses;

namespace ZentaNo.Managers
{
    /// <summary>
    /// returns all messages records for the authenticated account
    /// </summary>
    public class InboxManager : BaseManager, IInboxManager
    {
        /// <summary>
        /// Source of the per-customer interaction requests made inside the cache fetch.
        /// </summary>
        public ICustomerService CustomerService
        {
            get;
        }

        /// <summary>
        /// Gives ProcessInboxMessages its read and archived ID lists; the public methods resolve
        /// IUserSettings through Mvx instead.
        /// </summary>
        public IUserSettings Settings
        {
            get;
        }

        /// <summary>
        /// Supplies the associated services whose CRM customer IDs decide which interaction
        /// requests are made.
        /// </summary>
        public IUserAccountManager UserAccountManager { get; }


        public InboxManager(ICustomerService customerService, IUserSettings settings, IUserAccountManager userAccountManager)
        {
            CustomerService = customerService;
            UserAccountManager = userAccountManager;
            Settings = settings;
        }

        /// <summary>
        /// Gets the unseen message count async.
        /// </summary>
        /// <returns>The unseen message count async.</returns>
        public async Task<int> GetUnseenMessageCountAsync(string viewName)
        {
            IUserSettings userSettings = Mvx.Resolve<IUserSettings>();
            // The value is stored as DateTime.ToString text; on the first call it is seeded with
            // the current time.
            string DateLastAccessedInbox = userSettings.GetStringSetting("DateLastAccessedInbox");
            if (String.IsNullOrEmpty(DateLastAccessedInbox))
            {
                DateLastAccessedInbox = DateTime.Now.ToString();
                userSettings.SetStringSetting("DateLastAccessedInbox", DateLastAccessedInbox);
                
            }
            // Both the stored text and this parse use the current culture's format, so a stored
            // value that does not parse throws FormatException.
            DateTime LastDate = DateTime.Parse(DateLastAccessedInbox);          
            //Bring only new records that are not archived
            List<InboxMessageViewModel> messages = (await GetInboxMessagesAsync(viewName)).Where(x => x.IsArchived == false && x.Status == InboxMessageStatus.New).ToList();
            // For example, with five messages of which two are read and one other is archived, the
            // count is two.
            return messages.Count;
        }

        /// <summary>
        /// Gets messages async.
        /// </summary>
        /// <returns>A list of messages.</returns>
        public async Task<List<InboxMessageViewModel>> GetInboxMessagesAsync(string viewName)
        {
            // Get messages from past 12 months till today
            var messages = await GetInboxMessagesAsync(DateTime.Today.AddMonths(-12), DateTime.Today, viewName);

            IUserSettings userSettings = Mvx.Resolve<IUserSettings>();
            // Both settings hold message IDs joined by commas, such as "a,b".
            string archIDs = userSettings.GetStringSetting("ArchivedMessageIDs");
            string readIDs = userSettings.GetStringSetting("ReadMessageIDs");

            var archList = new List<string>();
            var readList = new List<string>();

            // A missing setting leaves the list empty. "a,b" splits into "a" and "b"; spaces are
            // not trimmed, so "a, b" gives " b".
            if (archIDs != null)
            {
                archList = archIDs.Split(new Char[] { ',' }).ToList();
            }

            if (readIDs != null)
            {
                readList = readIDs.Split(new Char[] { ',' }).ToList();
            }

            // loop thru' the returned list and set the read/archive status
            foreach (var msg in messages)
            {
                // Contains is an exact, case-sensitive match against the stored IDs.
                if (readList.Contains(msg.MessageID))
                {
                    msg.Status = InboxMessageStatus.Read;
                }
                else
                {
                    msg.Status = InboxMessageStatus.New;
                }

                if (archList.Contains(msg.MessageID))
                {
                    msg.IsArchived = true;
                }
                else
                {
                    msg.IsArchived = false;
                }
            }

            // These statuses follow the same rules ProcessInboxMessages already applied, with the
            // settings read again here.
            return messages;
        }

        /// <summary>
        /// Get list of inbox messages
        /// </summary>
        /// <returns>List<InboxMessage></returns>
        /// <param name="viewName">Name of the view making this request.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="callerName">Name of the caller from which this method is invoked.</param>
        public async Task<List<InboxMessageViewModel>> GetInboxMessagesAsync(DateTime startDate, DateTime endDate, string viewName, [CallerMemberName] string callerName = "")
        {
            // Runs on every call, including calls that end up served from the cache.
            var associatedService = await UserAccountManager.GetAssociatedServicesAsync(viewName);

            // Becomes true only when the fetch delegate runs, so it stays false when the cached
            // list is returned.
            var isCleanRequest = false;

            // The cache key does not include the date range or the view name, so for ten minutes
            // any caller gets the list fetched for whatever range was first requested.
            var cachedMessages = await BlobCache.InMemory.GetOrFetchObject<List<InboxMessageViewModel>>("inbox:messages", async () =>
            {
                isCleanRequest = true;
                var messages = new List<InboxMessageViewModel>();

                // Get all messages
                var serviceRequests = new List<Task<GetCustomerInteractionsDetailResponse>>();

                // Create a list of unique crmCustomerIDs
                foreach (var item in associatedService
                    .Where(x => !string.IsNullOrWhiteSpace(x.CrmCustomerId))
                    .Select(x => new { CustomerID = x.CrmCustomerId })
                    .Distinct())
                {

                    // Each request is started without awaiting, so all customer requests run at
                    // the same time.
                    var serviceRequest = CustomerService.GetCustomerInteractionsAsync(item.CustomerID, startDate, endDate, viewName);
                    serviceRequests.Add(serviceRequest);
                }

                try
                {
                    // If any request faults, WhenAll throws and control moves to the catch block,
                    // which salvages the completed responses.
                    var result = await Task.WhenAll(serviceRequests);
                    foreach (var response in serviceRequests)
                    {
                        messages.AddRange(Mapper.Map<List<InboxMessageViewModel>>(response.Result.Payload.CustomerInteractions));
                    }
                }
                catch (Exception ex)
                {
                    foreach (var response in serviceRequests)
                    {
                        // Only completed tasks have a Result to read. Every other task logs the
                        // same message, taken from the exception WhenAll rethrew.
                        if (response.Status == TaskStatus.RanToCompletion)
                        {
                            messages.AddRange(Mapper.Map<List<InboxMessageViewModel>>(response.Result.Payload.CustomerInteractions));
                        }
                        else
                        {
                            Mvx.Warning($"Inbox retrieve messages failed. Ex: {ex.Message}");
                        }
                    }
                }
                // Several customer IDs can return the same interaction. Grouping by MessageID
                // keeps the first occurrence, so message "7" from two customers appears once.
                if (messages.Count > 0)
                {
                    return (messages
                        .GroupBy(x => x.MessageID)
                        .Select(x => x.FirstOrDefault()))
                        .ToList();
                }
                // An empty list is also cached, so a run where every request failed is reused
                // until the entry expires.
                return messages;
            }, DateTime.Now.AddMinutes(10));

            var processedMessages = new List<InboxMessageViewModel>();
            // Read and archived flags are applied after the cache lookup, so they reflect the
            // current settings even for a cached list.
            processedMessages.AddRange(ProcessInboxMessages(cachedMessages));

            if (!isCleanRequest)
            {
                // Only cache hits are logged, with the view and caller name.
                LoggerService.LogCacheRequest(viewName, callerName);
            }

            return processedMessages;
        }

        /// <summary>
        /// Processes the inbox messages seeing if any of the messages have been read/archived before and sets this status correctly
        /// </summary>
        /// <returns>List<InboxMessageViewModel></returns>
        private List<InboxMessageViewModel> ProcessInboxMessages(List<InboxMessageViewModel> newMessages)
        {
            string archIDs = Settings.GetStringSetting("ArchivedMessageIDs");
            string readIDs = Settings.GetStringSetting("ReadMessageIDs");

            // The null-conditional form gives an empty list when a setting is missing.
            List<string> archList = archIDs?.Split(new Char[] { ',' }).ToList() ?? new List<string>();
            List<string> readList = readIDs?.Split(new Char[] { ',' }).ToList() ?? new List<string>();

            foreach (InboxMessageViewModel message in newMessages)
            {
                if (readList.Contains(message.MessageID))
                {
                    message.Status = InboxMessageStatus.Read;
                }
                else
                {
                    message.Status = InboxMessageStatus.New;
                }

                if (archList.Contains(message.MessageID))
                {
                    message.IsArchived = true;
                }
                else
                {
                    message.IsArchived = false;
                }
            }

            // The list passed in is changed in place and returned.
            return newMessages;
        }
    }
}
