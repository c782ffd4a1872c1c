/*
 * Base for manager view models: it supplies an injected logger, passes service responses to an
 * exception builder chosen by their type, and reads cookies from a resolved cache.
 */
using System.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Responses;

namespace ZentaNo.Managers
{
    public abstract class BaseManager : MvxViewModel
    {
        [MvxInject]
        public ILoggerService LoggerService { get; set; }

        protected void CheckServiceResponse<T>(T response) where T : BaseResponse
        {
            ExceptionBuilder builder = null;
            // The check is on the exact type, so a subclass of MyProfileLoginResponse, or a null
            // response, goes to the base builder.
            if (response != null && response.GetType() == typeof(MyProfileLoginResponse))
            {
                builder = new UserProfileExceptionBuilder();
            }
            else
            {
                builder = new BaseResponseExceptionBuilder();
            }

            builder?.BuildException(response);
        }

        protected CookieContainer GetCookieContainerFromCache()
        {
            return Mvx.Resolve<ICookieContainerCache>().GetCookieContainer();
        }

    }
}
