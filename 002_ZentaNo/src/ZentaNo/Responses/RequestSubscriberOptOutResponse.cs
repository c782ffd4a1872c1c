/*
 * Adds nothing to BaseResponse; only the shared result fields apply.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class RequestSubscriberOptOutResponse : BaseResponse
    {
    }
}
