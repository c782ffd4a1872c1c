/*
 * Marks responses that carry only the inherited BaseResponse members and no payload.
 */
namespace ZentaNo.Responses
{
    public class BaseResponseEmptyPayload : BaseResponse
    {
    }
}
