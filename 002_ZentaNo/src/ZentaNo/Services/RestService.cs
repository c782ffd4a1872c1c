using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	/// <summary>
	/// The app's REST client: every service call goes out through here.
	/// </summary>
	/// <remarks>
	/// Requests go through the platform's <see cref="IModernHttpClient"/>, built on the cookie container of
	/// <see cref="ICookieContainerCache"/>: the login (<see cref="GetTokenAsync{T}"/>) leaves the session cookies there,
	/// protected resources carry them, and logging out (a new container) ends the session.
	/// POST bodies are the post data as a flat JSON object; replies are JSON read into the response type.
	/// A reply's result code is left to the managers (BaseManager.CheckServiceResponse); this class raises only what
	/// the transport says: no connection, server not reachable, time-out, 401/403, and HTTP errors without an envelope.
	/// </remarks>
	public class RestService : IRestService
	{
		const double TIMEOUT_SECONDS = 60;
		const string MEDIA_TYPE = "application/json";
		const string GENERIC_ERROR = "We are currently encountering a problem retrieving your info. Please try again in a few minutes.";
		const string SESSION_EXPIRED = "Your session has expired. Please log in again.";
		const string AUTHENTICATION_FAILED = "Authentication failed. Please try again.";
		const string ACCOUNT_LOCKED_CODE = "acct_lock_err";

		readonly object _clientLock = new object();
		HttpClient _client;
		CookieContainer _clientCookies;

		public async Task<T> GetAsync<T>(string url, bool protectedResource,
										  Dictionary<string, object> parameters = null,
										  Dictionary<string, string> headerValues = null,
										  string viewName = "unknown") where T : new()
		{
			var request = new HttpRequestMessage(HttpMethod.Get, AddQuery(url, parameters));
			var body = await SendAsync(request, protectedResource, headerValues, viewName, LogText(parameters)).ConfigureAwait(false);
			return Deserialize<T>(body) ?? new T();
		}

		public async Task<T> PostAsync<T>(string url, bool protectedResource,
										   Dictionary<string, object> postData = null,
										   Dictionary<string, string> headerValues = null,
										   int attemptNumber = 0, string viewName = "unknown",
										   string callerName = "") where T : new()
		{
			var json = JsonConvert.SerializeObject(postData ?? new Dictionary<string, object>());
			var request = new HttpRequestMessage(HttpMethod.Post, url)
			{
				Content = new StringContent(json, Encoding.UTF8, MEDIA_TYPE)
			};
			var body = await SendAsync(request, protectedResource, headerValues, viewName, LogText(postData)).ConfigureAwait(false);
			return Deserialize<T>(body) ?? new T();
		}

		public async Task<T> GetTokenAsync<T>(string url, string parameters, Dictionary<string, string> headerValues)
		{
			var request = new HttpRequestMessage(HttpMethod.Post, url)
			{
				Content = new StringContent(parameters ?? "", Encoding.UTF8, MEDIA_TYPE)
			};
			var body = await SendAsync(request, false, headerValues, "login", "token request", envelopeReply: false).ConfigureAwait(false);
			return Deserialize<T>(body);
		}

		/// <summary>
		/// Sends the request and returns the reply's body; raises the exceptions the view models catch.
		/// </summary>
		/// <param name="envelopeReply">The reply is a BaseResponse envelope, whose result code the caller checks: an
		/// error status with an envelope is handed back rather than raised.</param>
		async Task<string> SendAsync(HttpRequestMessage request, bool protectedResource, Dictionary<string, string> headerValues, string viewName, string logParameters, bool envelopeReply = true)
		{
			IConnectivityService connectivity;
			if (Mvx.TryResolve(out connectivity) && !connectivity.IsConnected)
				throw new NotConnectedException("Please check your internet connection and try again.");

			var cookies = Mvx.Resolve<ICookieContainerCache>().GetCookieContainer();
			var client = GetClient(cookies);

			request.Headers.Accept.ParseAdd(MEDIA_TYPE);
			MergeHeaders(request, headerValues);
			if (protectedResource)
				InterceptProtectedResource(request, cookies);

			var url = request.RequestUri.ToString();
			var stopwatch = Stopwatch.StartNew();
			HttpResponseMessage response;
			try
			{
				response = await client.SendAsync(request).ConfigureAwait(false);
			}
			catch (TaskCanceledException ex)
			{
				throw new TimeoutException("The connection timed out; please check your internet connection and try again.", ex);
			}
			catch (HttpRequestException ex)
			{
				throw new WebException("Prirodex could not be reached. Please try again.", ex, WebExceptionStatus.ConnectFailure, null);
			}

			string body;
			using (response)
			{
				body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			}
			Log(viewName, logParameters, url, body, stopwatch.Elapsed);

			if (response.IsSuccessStatusCode)
				return body;

			var envelope = TryReadEnvelope(body);
			if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
			{
				var message = string.IsNullOrWhiteSpace(envelope?.FriendlyCustomerMessage) ? null : envelope.FriendlyCustomerMessage;
				if (protectedResource)
					throw new NotLoggedInException(message ?? SESSION_EXPIRED);
				if (envelope?.ResultMessageCode == ACCOUNT_LOCKED_CODE)
					throw new AccountLockedException(message ?? "Your Prirodex account is locked.");
				throw new UnauthorizedException(message ?? AUTHENTICATION_FAILED);
			}

			// An error status with an envelope is left to the caller's result-code check.
			if (envelope != null && envelopeReply)
				return body;

			throw new WebServiceException(string.IsNullOrWhiteSpace(envelope?.FriendlyCustomerMessage) ? GENERIC_ERROR : envelope.FriendlyCustomerMessage)
			{
				ErrorCode = (int)response.StatusCode,
				Title = envelope?.ResultMessage ?? response.ReasonPhrase
			};
		}

		/// <summary>
		/// One client for each cookie container: a new container (log out) gets a new client.
		/// </summary>
		HttpClient GetClient(CookieContainer cookies)
		{
			lock (_clientLock)
			{
				if (_client == null || !ReferenceEquals(_clientCookies, cookies))
				{
					_client = Mvx.Resolve<IModernHttpClient>().GetNativeClient(cookies, TIMEOUT_SECONDS);
					_clientCookies = cookies;
				}
				return _client;
			}
		}

		/// <summary>
		/// The ProtectedResourceInterceptor: a protected resource carries the login's session cookies. The login
		/// host sets them, so on another host the ones the container would not send there are added to the request.
		/// </summary>
		static void InterceptProtectedResource(HttpRequestMessage request, CookieContainer cookies)
		{
			if (cookies == null)
				return;

			var sent = cookies.GetCookies(request.RequestUri).Cast<Cookie>().Select(c => c.Name).ToList();
			var loginCookies = new[] { BaseService.OAM_VIRTUAL_HOST, BaseService.GetBaseLoginURL() }
				.SelectMany(host => cookies.GetCookies(new Uri(host)).Cast<Cookie>())
				.Where(c => !c.Expired && !sent.Contains(c.Name))
				.GroupBy(c => c.Name)
				.Select(g => g.First().Name + "=" + g.First().Value)
				.ToList();

			if (loginCookies.Count > 0)
				request.Headers.TryAddWithoutValidation("Cookie", string.Join("; ", loginCookies));
		}

		static void MergeHeaders(HttpRequestMessage request, Dictionary<string, string> headerValues)
		{
			if (headerValues == null)
				return;

			foreach (var header in headerValues)
			{
				if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
				{
					request.Content.Headers.Remove(header.Key);
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
		}

		static string AddQuery(string url, Dictionary<string, object> parameters)
		{
			if (parameters == null || parameters.Count == 0)
				return url;

			var query = string.Join("&", parameters
				.Where(p => p.Value != null)
				.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(FormatValue(p.Value))));
			if (query.Length == 0)
				return url;

			return url + (url.Contains("?") ? "&" : "?") + query;
		}

		static string FormatValue(object value)
		{
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		static T Deserialize<T>(string body)
		{
			if (string.IsNullOrWhiteSpace(body))
				return default(T);

			try
			{
				return JsonConvert.DeserializeObject<T>(body);
			}
			catch (JsonException ex)
			{
				throw new WebServiceException(GENERIC_ERROR, ex);
			}
		}

		static ErrorEnvelope TryReadEnvelope(string body)
		{
			if (string.IsNullOrWhiteSpace(body))
				return null;

			try
			{
				return JsonConvert.DeserializeObject<ErrorEnvelope>(body);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// The parameters as the request log shows them, passwords left out.
		/// </summary>
		static string LogText(Dictionary<string, object> parameters)
		{
			if (parameters == null)
				return "";

			return string.Join(", ", parameters.Select(p => p.Key + ":" +
				(p.Key.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 ? "***" : FormatValue(p.Value))));
		}

		static void Log(string viewName, string parameters, string url, string response, TimeSpan elapsed)
		{
			ILoggerService logger;
			if (Mvx.TryResolve(out logger))
				logger.LogApiRequest(viewName, parameters, url, response, elapsed.TotalMilliseconds.ToString(CultureInfo.InvariantCulture) + "ms");
		}

		/// <summary>
		/// The envelope of an error reply (see <see cref="BaseResponse"/>).
		/// </summary>
		class ErrorEnvelope : BaseResponse
		{
		}
	}
}
