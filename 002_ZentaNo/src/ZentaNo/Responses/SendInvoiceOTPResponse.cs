/*
 * Declares no members, so reply fields bind only through BaseResponse or are dropped.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class SendInvoiceOTPResponse : BaseResponse
    {
    }
}
