/*
 * Holds info and service strings with one SubscriberFreeResourceModel. Its members are plain
 * auto-properties that raise no notifications.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;




namespace ZentaNo.Models


{
    public class QueryTransferableResourcesModel : MvxViewModel
    {
        public string Info { get; set; }
        public string Service { get; set; }
        public SubscriberFreeResourceModel SubscriberFreeResource { get; set; }
    }
}
