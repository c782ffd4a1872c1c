using System;
using System.Threading.Tasks;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.Helpers
{
	public static class ONNetHelper
	{
		/// <summary>
		/// Checks if ONNET.
		/// </summary>
		/// <returns>bool indicating if user is ONNET and MSISDN is stored in settings</returns>
		/// <param name="settingsManager">Settings manager.</param>
		/// <param name="securityManager">Security manager.</param>
		/// <param name="viewName">Name of the calling view.</param>
		public static async Task<bool> CheckOnnet(ISettingsManager settingsManager,
												  ISecurityManager securityManager,
		                                          string	viewName)
		{
			bool result = false;

			try
			{
				// The session comes from the security manager for this view. Any exception lands
				// in the catch and clears ONNET.
				ONNETSession sessionObject = await securityManager.CheckAndCreateONNETSessionAsync(viewName);

				// With no session or token, the user counts as off-net.
				if (sessionObject == null || sessionObject.SessionToken == null)
				{
					settingsManager.SetONNET(false);
					result = false;
				}
				else if (sessionObject.SecurityLevel == "-1")
				{
					// Level "-1" registers the MSISDN, then checks again. The recursion ends only
					// when a later session reports another level.
					await securityManager.SetMSISDNUnprotectedAsync(sessionObject.MSISDN, viewName);
					result = await ONNetHelper.CheckOnnet(settingsManager, securityManager, viewName);
				}
				else if (sessionObject.SecurityLevel == "0")
				{
					// Only level "0" stores the MSISDN and returns true.
					settingsManager.SetMSISDN(sessionObject.MSISDN);
					settingsManager.SetONNET(true);
					result = true;
				}
				else
				{                
					// Any other level clears ONNET and returns false.
					settingsManager.SetONNET(false);
				}
			}
			catch (Exception)
			{
				settingsManager.SetONNET(false);
			}

			return result;
		}
	}
}
