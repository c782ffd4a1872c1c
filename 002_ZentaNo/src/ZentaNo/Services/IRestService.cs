using System.Threading.Tasks;
using System.Collections.Generic;

namespace ZentaNo.Services
{
	/// <summary>
	/// Service that defines the RESTful API for our application.
	/// </summary>
	/// <remarks>
	/// Follows the 'async all-the-way-down' rule and propagates all the way to listeners (i.e. ViewModels).
	/// We let the platform handlers wrap values in Task obejcts (they'll occur in the background already, 
	/// the default synchronous mode would throw a deadlock).
	/// See: https://github.com/xamarin/Xamarin.Forms/issues/2324
	/// </remarks>
	public interface IRestService
	{
		/// <summary>
		/// Used for HTTP GET requests.
		/// </summary>
		/// <param name="url">The requested url.</param>
		/// <param name="protectedResource">If resource is protected, ProtectedResourceInterceptor decorator will add appropriate headers.</param>
		/// <param name="parameters">These go into request query.</param>
		/// <param name="headerValues">If present, it merges the dictionary with HttpClient.DefaultRequestHeaders</param>
		Task<T> GetAsync<T>(string url, bool protectedResource, 
							Dictionary<string, object> parameters = null,
							Dictionary<string, string> headerValues = null,
							string viewName="unknown") where T : new();

		/// <summary>
		/// Used for HTTP POST requests.
		/// </summary>
		/// <param name="url">The requested url.</param>
		/// <param name="protectedResource">If resource is protected, ProtectedResourceInterceptor decorator will add appropriate headers.</param>
		/// <param name="postData">These go into request body.</param>
		/// <param name="headerValues">If present, it merges the dictionary with HttpClient.DefaultRequestHeaders</param>
		/// <remarks>
		/// Typically used with a custom specific flow per platform.
		/// </remarks>
		Task<T> PostAsync<T>(string url, bool protectedResource,
									 Dictionary<string, object> postData = null,
									 Dictionary<string, string> headerValues = null,
									 int attemptNumber = 0, string viewName="unknown",
									 string callerName = "") where T : new();

		/// <summary>
		/// Get an authorization token from an authorization URL.
		/// </summary>
		/// <param name="url">The authorization url.</param>
		/// <param name="parameters">Typically includes the grant type, client id, client scope and client secret.</param>
		/// <param name="headerValues">If present, merges the dictionary with HttpClient.DefaultRequestHeaders</param>
		/// <returns>An access token object.</returns>
		/// <remarks>
		/// Supports the Oauth2 client_credentials grant type flow. This just means that the client will provide client
		/// secret and scope to get a JWT out - required to talk to the backend.
		/// </remarks>
		Task<T> GetTokenAsync<T> (string url,string parameters, 
			Dictionary<string,string> headerValues);
	}
}
