/*
 * Holds inbox messages directly as view models, not as response types.
 */
using System.Collections.Generic;
using ZentaNo.ViewModels;

namespace ZentaNo.Responses
{
    public class InboxMessageResponseObject
    {
        public List<InboxMessageViewModel> Messages { get; set; }
       
    }
}
