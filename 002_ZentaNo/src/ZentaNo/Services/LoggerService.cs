/*
 * Both logging hooks have empty bodies, so calls to them have no effect. FetchOrGenerateId returns
 * the debug session id held by the ISettingsManager it resolves from the container, and makes and
 * stores a new one when none is saved.
 */
namespace ZentaNo.Services
{
	using System;
	using System.Net.Http;
	using Newtonsoft.Json;
	using ZentaNo.Interfaces;
	using ZentaNo.Managers;
	using MvvmCross.Platform;

	public class LoggerService : ILoggerService
	{
		const string LOG_URL = "https://appconsole.example/Home/LogActivity";
		const string MEDIA_TYPE = "application/json";

		public void LogApiRequest(string viewName, string parameters, string requestPath, string response, string responseTime)
		{
		}

		public void LogCacheRequest(string viewName, string methodName)
		{
		}

		string FetchOrGenerateId() 
		{
			var settingsManager = Mvx.Resolve<ISettingsManager>();
			var sessionId = settingsManager.GetDebugSessionId();

			if (string.IsNullOrWhiteSpace(sessionId))
			{
				long xId = 1;
				// This multiplies (byte + 1) over the 16 GUID bytes in a long, which wraps
				// silently in the default unchecked context. It then subtracts the current ticks
				// and formats the result as lowercase hex; a negative result prints as 16
				// two's-complement digits.
				foreach (byte b in Guid.NewGuid().ToByteArray())
				{
					xId *= (b + 1);
				}
				sessionId = string.Format("{0:x}", xId - DateTime.Now.Ticks);

				settingsManager.SetDebugSessionId(sessionId);
			}

			settingsManager.SetDebugSessionId(sessionId);

			Mvx.Trace("SessionId :: [" + sessionId + "]");

			return sessionId;
		}
	}
}
