/*
 * Sets up the MvvmCross application. The constructor stores the platform in the static OS field.
 * Initialize then configures AutoMapper, registers every creatable type whose name ends in Service
 * or Manager as a lazy singleton of its interfaces, adds four explicit singletons, resets settings
 * and cookie state, and makes SplashLoaderViewModel the start view model. The methods of
 * DebugTrace, a trace sink, write nothing.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using ZentaNo.AutoMapper;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.ViewModels;
using ZentaNo.Services;
using ZentaNo.Enumerations;
using Newtonsoft.Json;

namespace ZentaNo
{
	public class App : MvxApplication
	{
		
		public const string APP_NAME = "prirodex";
		private ISettingsManager _settingsManager;
		/// <summary>
		/// Resolved from the container on first access and then cached in the field, so the first
		/// read must come after the registration that supplies ISettingsManager.
		/// </summary>
		protected ISettingsManager SettingsManager { get { return _settingsManager ?? (_settingsManager = Mvx.Resolve<ISettingsManager>()); } }

		private ISecurityManager _securityManager;
		protected ISecurityManager SecurityManager { get { return _securityManager ?? (_securityManager = Mvx.Resolve<ISecurityManager>()); } }

		public static OS OS;

		public App(OS os)
		{
			OS = os;
		}

		public override void Initialize()
		{

			AutoMapperConfig.ConfigureMappings();

			// Register Services
			CreatableTypes()
				.EndingWith("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();

			// Register Managers
			CreatableTypes()
				.EndingWith("Manager")
				.AsInterfaces()
				.RegisterAsLazySingleton();

			// These factory registrations run after the name scans, and IocConstruct builds
			// SharedInboxMessageCountHelper so that its constructor dependencies come from the
			// container.
			Mvx.RegisterSingleton<ICookieContainerCache> (() => new CookieContainerCache ());
			Mvx.RegisterSingleton<ISharedInboxMessageCountHelper>(() => Mvx.IocConstruct<Helpers.SharedInboxMessageCountHelper>());
			Mvx.RegisterSingleton<IDataSizeFormatter>(() => new DataSizeFormatter());
			Mvx.RegisterSingleton<ILoggerService>(()=> new LoggerService()); 

			// Runs after registration so the settings manager can be resolved; each start clears
			// the ONNET flag and profile and installs an empty cookie container, so the app begins
			// with none of these set.
			SettingsManager.SetONNET(false);
			SettingsManager.ClearProfile();
			Mvx.Resolve<ICookieContainerCache>().SetCookieContainer(new CookieContainer());

			RegisterAppStart<SplashLoaderViewModel>();
		}
	}

	public class DebugTrace : IMvxTrace
	{
		public void Trace(MvxTraceLevel level, string tag, Func<string> message)
		{
		}

		public void Trace(MvxTraceLevel level, string tag, string message)
		{
			// No default trace log
		}

		public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
		{
			try
			{
			}
			catch (FormatException)
			{
				Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1} {2}", new object[] { level, message });
			}
		}
	}
}
