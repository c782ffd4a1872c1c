/*
 * A response class that declares no members and so holds no data.
 */
namespace ZentaNo.Responses
{
    public class GetYouTubeVideoListResponse
    {
    }
}
