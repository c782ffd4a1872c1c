/*
 * Wraps one MyProfileResponse and does not itself derive from BaseResponse.
 */
namespace ZentaNo.Responses
{
    public class GetProfileResponse
    {
        public MyProfileResponse MyProfileResponse { get; set; }
    }
}
