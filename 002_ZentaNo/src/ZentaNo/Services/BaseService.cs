/*
 * Holds the shared endpoint roots and request helpers for the concrete services. Each subclass
 * receives an IRestService through the constructor and appends path names to these roots to build
 * request URLs. Its parameter dictionaries get their version entry through AddParamsVersion before
 * they are posted. Some roots are compile-time constants, while others are static fields that can
 * be reassigned at runtime.
 */
using System.Collections.Generic;
using Akavache;
using System.Reactive.Linq;
using Splat;
using ZentaNo.Responses;
using Newtonsoft.Json;
using ZentaNo.Exceptions;
using MvvmCross.Platform;
using ZentaNo.Helpers;
using ZentaNo.Net;
using System.Net.Http;
using ZentaNo.Managers;
using ZentaNo.Interfaces;

namespace ZentaNo.Services
{
    public abstract class BaseService
    {
		public static bool ENABLE_PROD_SERVICES = false;

        public static string OAM_VIRTUAL_HOST = "https://beta-login.portal.example";

		protected IRestService RestService { get; private set; }

        protected const string BASE_LOGIN = "https://apps.portal.example/eservices";
		protected const string BASE_LOGIN_SUCCESS = "https://apps.portal.example/access-manager/protected/view/myaccount";

		protected const string JAG_PUBLIC = "https://apps.portal.example/jaguar/public/api/";
		protected const string JAG_PROTECTED = "https://apps.portal.example/jaguar/protected/api/";

		protected const string IAM = "https://apps.portal.example/iam/public/api/";
		protected const string IAM_PROTECTED = "https://apps.portal.example/iam/user/api/";

		public static string ONNET_BASE_HTTPS_URL = "https://onnetsecure.portal.example";

		public const string ONNET_PUBLIC_HTTP = "http://onnet.portal.example/onnet/public/api/";
		/// <summary>
		/// Computed once, at type initialization, from the value ONNET_BASE_HTTPS_URL has at that
		/// moment; reassigning ONNET_BASE_HTTPS_URL later updates neither this field nor
		/// ONNET_PUBLIC_HTTPS.
		/// </summary>
		public static string ONNET_PROTECTED_HTTPS = ONNET_BASE_HTTPS_URL + "/onnet/protected/api/";
		public static string ONNET_PUBLIC_HTTPS = ONNET_BASE_HTTPS_URL + "/onnet/public/api/";

		protected const string EPORTAL_ECUSTOMER = "https://apps.portal.example/eportal/eCustomer/api/";
		protected const string EPORTAL_EBILLING = "https://apps.portal.example/eportal/eBilling/api/";
		protected const string EPORTAL_EFULFILMENT = "https://apps.portal.example/eportal/eFulfilment/api/";
		protected const string EPORTAL_PUBLIC = "https://apps.portal.example/eportal/Public/api/";

		protected const string EFULFILMENT = "https://apps.portal.example/fulfilment/protected/api/";



		protected BaseService(IRestService restService)
		{
			this.RestService = restService;
		}

		public static string GetBaseLoginURL() {

			return BASE_LOGIN;
		}

		/// <summary>
		/// Uses Dictionary.Add, so a dictionary that already holds a version key makes this throw
		/// ArgumentException; call it at most once per dictionary and pass versionNumber for
		/// anything other than 1.
		/// </summary>
		protected static void AddParamsVersion(Dictionary<string, object> parameters, int versionNumber = 1) {
			parameters.Add ("version", versionNumber);
		}

		/// <summary>
		/// True whenever Utilities.IsLoggedIn reports no signed-in user.
		/// </summary>
		protected static bool ShouldUsePublicEndpoint ()
		{
			return !Utilities.IsLoggedIn ();
		}
    }
}
