/*
 * Adds nothing to the base response; only the shared fields are read.
 */
namespace ZentaNo.Responses
{
    public class UpdateAccountServiceFriendlyNameResponse : BaseResponse
    {
    }
}
