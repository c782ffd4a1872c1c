/*
 * Declares fetching a YouTube playlist's video list; viewName comes before playlistID here.
 */
using ZentaNo.Responses;
using System.Threading.Tasks;
using ZentaNo.Requests;

namespace ZentaNo.Services
{
	public interface IGetHelpService
	{
		Task<GetYouTubeVideoListResponse> GetYouTubeVideoListAsync(string APIKey, string viewName, string playlistID);
	}
}
