/*
 * Performs a form-based single sign-on login over HTTP. GetLoginResponse GETs the login page with
 * the factory-supplied client and reads the token and submit URLs from the query of the URI that
 * answered. It then posts the credentials from a separate HttpClient that has its own cookie
 * container, optionally requests an ONNET URL with those cookies, and returns the cookies together
 * with the final URL. The nested WebProxy_Interface routes every request through one fixed proxy.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ZentaNo.Helpers;
using ZentaNo.Responses;

namespace ZentaNo.Net {
  public class LoginClient {
    private HttpClient client;
    private string token = "";

    private LoginClient() { }

    public static LoginClient CreateWithHttpClient(HttpClient c) {
      return new LoginClient { client = c };
    }

    public static LoginClient CreateWithMessageHandler(HttpMessageHandler handler) {
      // With a handler, disposeHandler is false, so disposing the client leaves the caller's
      // handler usable; a null handler gets a default HttpClient.
      return new LoginClient { client = handler == null ? new HttpClient() : new HttpClient(handler, false) };
    }

    public async Task<LoginResponse> GetLoginResponse(string username, string password, string LoginBaseURL, string LoginSuccessURL, string OnnetProtectedURL = "", string viewName = "unknown") {

        var baseResponse = await client.GetAsync(LoginBaseURL);

        // A non-success status throws HttpRequestException before any credentials are sent.
        baseResponse.EnsureSuccessStatusCode();

        // The query comes from the request URI recorded on the response, which is the URI reached
        // after any followed redirects; a missing parameter makes the indexer throw
        // InvalidOperationException.
        var values = HttpUtility.ParseQueryString(new System.Uri(baseResponse.RequestMessage.RequestUri.ToString()).Query);
        token = values["site2pstoretoken"];

      // setup CookieContainer for redirect handling
      using (var handler = new System.Net.Http.HttpClientHandler()) {
        var cookies = new CookieContainer();
        handler.CookieContainer = cookies;
        using (var postClient = new HttpClient(handler)) {

          postClient.DefaultRequestHeaders.Add("Upgrade-Insecure-Requests", "1");
          postClient.DefaultRequestHeaders.Add("Cache-Control", "max-age=0");
          // manually construct the POST data to post to login
          var httpContent = new FormUrlEncodedContent(new[]
          {
            new KeyValuePair<string, string>("v", "v1.4"),
            new KeyValuePair<string, string>("site2pstoretoken", token),
            new KeyValuePair<string, string>("p_submit_url", values["p_submit_url"]),
            new KeyValuePair<string, string>("p_cancel_url", values["p_cancel_url"]),
            new KeyValuePair<string, string>("ssousername", username),
            new KeyValuePair<string, string>("password", password),
            new KeyValuePair<string, string>("appctx", ""),
            new KeyValuePair<string, string>("locale", "")
          });

          string postUrlString = Uri.UnescapeDataString(values["p_submit_url"]);
          LoginResponse response = new LoginResponse();

          using (var loginPostResponse = await postClient.PostAsync(postUrlString, httpContent)) {


            // Uses the same cookie-bearing client, so this request carries the new session; its
            // result is discarded, but a network failure would still throw.
            if (!string.IsNullOrEmpty(OnnetProtectedURL)) {
              using (var googleResponse = await postClient.GetAsync(OnnetProtectedURL + "getBalance")) {
                // dont care about the response, since its an onnet specific request that may or may not fail.
              }
              
            }

            response = new LoginResponse {
              CookieContainer = cookies,
              ReturnURL = loginPostResponse.RequestMessage.RequestUri.ToString()
            };
            
          }

          // Success means the URL reached after the POST and its redirects equals LoginSuccessURL
          // exactly, by ordinal comparison; otherwise LoginSuccess stays false.
          if (response.ReturnURL == LoginSuccessURL) {

            response.LoginSuccess = true;
          }
            return response;
        }
      }
    }


    public class WebProxy_Interface : IWebProxy {

      private ICredentials iCredentials;
      private Uri webProxyUri;

      public WebProxy_Interface(Uri proxyUri) {
        this.webProxyUri = proxyUri;
      }

      public ICredentials Credentials {
        get {
          return iCredentials;
        }
        set {
          if (iCredentials != value) {
            iCredentials = value;
          }
        }
      }

      public Uri GetProxy(Uri destUri) {
        return this.webProxyUri;
      }

      public bool IsBypassed(Uri hostUri) {
        return false;
      }
    }





  }


}
