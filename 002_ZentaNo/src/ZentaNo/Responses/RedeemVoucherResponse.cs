/*
 * Adds nothing to BaseResponse, so only the shared result fields are read.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class RedeemVoucherResponse : BaseResponse
    {
    }
}
