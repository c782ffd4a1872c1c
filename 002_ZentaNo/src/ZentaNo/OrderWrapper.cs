/*
 * Turns an order-detail payload into a list of tracking navigation items plus counts of solved and
 * pending orders. The constructor maps OrderDetails to OrderDetailViewModel with AutoMapper,
 * copies each result into a TrackItemDetailNavigation, optionally filters by reference prefix, and
 * then takes the totals from the remaining list. A null payload leaves an empty list and zero
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZentaNo.Enumerations;
using ZentaNo.Navigation;
using ZentaNo.ViewModels;

using SysTasks = System.Threading.Tasks;

namespace ZentaNo
{
    public class OrderWrapper
    {
        public List<TrackItemDetailNavigation> TotalListOfOrders { get; }
        private int _totalNumberOfRecords;
        /// <summary>
        /// The setter stores nothing; the constructor writes _totalNumberOfRecords directly.
        /// </summary>
        public int TotalNumberOfRecords { 
            get
            {
                return _totalNumberOfRecords;
            } 
            private set
            {

            }
        }
        public int TotalSolvedOrders { get; }
        public int TotalPendingOrders { get; }

        public OrderWrapper(Responses.GetCustomerOrdersDetailResponse.CustomerOrderPayload payload, string rn = "")
        {
            TotalListOfOrders = new List<TrackItemDetailNavigation>();
            if(payload == null)
            {
                return;
            }
            // Any exception is swallowed: the list keeps whatever it held when the failure
            // happened, and counts not yet assigned stay 0.
            try
            {
                var list = global::AutoMapper.Mapper.Map<List<OrderDetailViewModel>>(payload.OrderDetails);
                foreach(var item in list)
                {
                    var trackItemNav = new TrackItemDetailNavigation()
                    {
                        ActivityDate = item.OrderDate,
                        ReferenceNo = item.OrderReference,
                        Header = item.Description,
                        Description = item.FriendlyOrderMessage,
                        StatusText = item.FriendlyOrderStatus,
                        TrackType = TrackingItemType.YourOrders,
                        Status = item.OrderStatus
                    };
                    TotalListOfOrders.Add(trackItemNav);
                }

                if (!string.IsNullOrEmpty(rn))
                {
                    // Keeps references that start with rn, ignoring case under the current
                    // culture, so rn "ab" keeps "AB12"; the counts below are taken after this
                    // filter.
                    TotalListOfOrders = TotalListOfOrders.Where((arg) => arg.ReferenceNo.StartsWith(rn, StringComparison.CurrentCultureIgnoreCase)).ToList();
                }
                

                // IsPositive splits the list, so solved plus pending equals the record count.
                TotalSolvedOrders = TotalListOfOrders.Where((arg) => arg.Status.IsPositive).Count();
                TotalPendingOrders = TotalListOfOrders.Where((arg) => !arg.Status.IsPositive).Count();
                _totalNumberOfRecords = TotalListOfOrders.ToList().Count;
            }
            catch (Exception)
            {

            }
        }
    }
}
