/*
 * Fetches a YouTube playlist's items through the injected REST service, building the YouTube Data
 * API request from a format string.
 */
using System.Threading.Tasks;
using System;
using ZentaNo.Responses;
namespace ZentaNo.Services
{
    public class GetHelpService : BaseService, IGetHelpService
    {

        /// <summary>
        /// Placeholder {0} takes the playlist ID and {1} the API key; maxResults=50 caps one reply
        /// at fifty items.
        /// </summary>
        public const string YOUTUBE = "https://www.googleapis.com/youtube/v3/playlistItems?part=snippet&playlistId={0}&key={1}&maxResults=50";

        public GetHelpService(IRestService restService) : base(restService)
        {
        }

        public async Task<GetYouTubeVideoListResponse> GetYouTubeVideoListAsync(string APIKey, string viewName, string playlistID = "PLTfm4zEKR4lcrgRx0n3F-qLxqtyzveoFO")
        {
            AddParamsVersion(new System.Collections.Generic.Dictionary<string, object>(), 1);
            return await RestService.GetAsync<GetYouTubeVideoListResponse>(String.Format(YOUTUBE, playlistID, APIKey), false, null, null, viewName).ConfigureAwait(false);
        }
    }
}
