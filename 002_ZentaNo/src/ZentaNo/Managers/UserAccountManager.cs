/*
 * Coordinates the app's account operations: login with cached tokens, profile and credential
 * lookups, registration OTP steps, deregistration, listing associated accounts and services,
 * linking several kinds of account, and keeping credentials on the device. Most methods pass their
 * arguments to one injected service, hand the response to the base class's CheckServiceResponse,
 * then map or unwrap its Payload. Login runs in a fixed order: first a client registration handle,
 * reused from the Akavache LocalMachine cache while the username is unchanged, then a user token
 * fetched fresh with that handle. Associated services are memoized in the in-memory cache, and
 * credentials go to the Xamarin.Auth account store.
 */
using System.Threading.Tasks;
using ZentaNo.Services;
using ZentaNo.Responses;
using ZentaNo.Helpers;
using MvvmCross.Platform;
using System.Net;
using System.Reactive.Linq;
using AutoMapper;
using System.Collections.Generic;
using ZentaNo.Models;
using ZentaNo.Extensions;
using Xamarin.Auth;
using System;
using ZentaNo.Requests;
using System.Runtime.CompilerServices;
using System.Linq;
using Newtonsoft.Json;
using Akavache;


namespace ZentaNo.Managers
{
  public class UserAccountManager : BaseManager, IUserAccountManager
  {
    /// <summary>
    /// These four values are what the link methods put in LinkAccountRequest.AssociationType, and
    /// each link method picks one of them.
    /// </summary>
    const string LINK_ACCOUNT_TYPE_FIXEDLINE = "fixedLineResidential";
    const string LINK_ACCOUNT_TYPE_MOBILE = "mobile";
    const string LINK_ACCOUNT_TYPE_MOBILE_OTP = "mobileOTP";
    const string LINK_ACCOUNT_TYPE_FIXEDLINE_BUSINESS = "fixedLineBusiness";

    public ILoginRegisterService LoginRegisterService { get; }
    public ICustomerService CustomerService { get; }

    protected IAccountService AccountService { get; }
    protected ISettingsManager SettingsManager { get; }

    /// <summary>
    /// The dependencies are stored without null checks, so a null service only fails when a method
    /// first uses it.
    /// </summary>
    public UserAccountManager(ILoginRegisterService loginRegisterService, ICustomerService customerService, IAccountService accountService, ISettingsManager settingsManager)
    {
      LoginRegisterService = loginRegisterService;
      CustomerService = customerService;
      AccountService = accountService;
      SettingsManager = settingsManager;
    }

    public async Task<LoginResponse> LoginAsync(string username, string password, string viewName)
    {
      // The handle has to come first because the token request below takes it as an argument.
      var clientRegistrationHandle = await GetClientRegistrationHandleAsync(username, password);
      var userToken = await GetUserTokenAsync(username, password, clientRegistrationHandle);
      // Only a non-empty token sets the logged-in flag, and an empty one leaves the flag as it
      // was. The returned LoginResponse is newly built and carries nothing from either call.
      if (!string.IsNullOrEmpty(userToken))
        SettingsManager.SetIsLoggedIn(true);

      return new LoginResponse();
    }

    private async Task<string> GetClientRegistrationHandleAsync(string username, string password)
    {
      // The cached handle belongs to the last username, so a new user drops it. For example, if
      // the last user was "a" and "b" logs in, the entry is invalidated, refetched for "b", and
      // "b" is recorded.
      if (SettingsManager.GetLastUsername() != username)
        await BlobCache.LocalMachine.Invalidate("login:clientregistrationhandle");
      try
      {
        // GetOrFetchObject returns the cached value if one exists; otherwise it runs this lambda
        // and stores the result under the key.
        var userToken = await BlobCache.LocalMachine.GetOrFetchObject("login:clientregistrationhandle", async () =>
        {
          try
          {
            return await LoginRegisterService.GetClientRegistrationHandleAsync(username, password);
          }
          catch (AccountLockedException exception)
          {
            throw exception;
          }
        });
        // The username is recorded only after a handle was obtained, so the check above compares
        // against the last user who got a handle.
        SettingsManager.SetLastUsername(username);
        return userToken;
      }
      catch (AccountLockedException exception)
      {
        throw exception;
      }
    }

    private async Task<string> GetUserTokenAsync(string username, string password, string clientRegistrationHandle)
    {
      // Invalidating first makes the next call always run the fetch, so each login requests a new
      // token, and the cache keeps the latest one.
      await BlobCache.LocalMachine.Invalidate("login:usertoken");
      var userToken = await BlobCache.LocalMachine.GetOrFetchObject("login:usertoken", async () =>
      {
        return await LoginRegisterService.GetUserTokenAsync(username, password, clientRegistrationHandle).ConfigureAwait(false);
      });
      return userToken;
    }

    public async Task<LoginResponse> LoginOldAsync(string username, string password, string viewName)
    {
      // This cookie-based login merges the cookies from the response into the shared container
      // held by ICookieContainerCache.
      var loginResponse = await LoginRegisterService.LoginAsync(username, password, viewName);

      var cookieContainerCache = Mvx.Resolve<ICookieContainerCache>();

      var cookieContainer = cookieContainerCache.GetCookieContainer();
      var allCookies = loginResponse.CookieContainer.GetAllCookies();
      // On the first login the response's whole container becomes the shared one. After that, each
      // cookie is copied into the existing container.
      if (cookieContainer == null)
      {
        cookieContainerCache.SetCookieContainer(loginResponse.CookieContainer);
      }
      else
      {
        foreach (Cookie cookie in allCookies)
        {
          // CookieContainer.Add needs a Uri, so one is built from the cookie's Domain, with the
          // scheme chosen by its HttpOnly flag.
          var uri = new Uri((cookie.HttpOnly ? "http://" : "https://") + cookie.Domain);
          cookieContainer.Add(uri, cookie);
        }
      }
      return loginResponse;
    }

    public async Task<MyProfileResponse.MyProfile.MyProfileUser> GetMyProfileAsync(string viewName)
    {
      // This base-class call runs before the request, as it does in DeregisterAsync. The other
      // service calls in this class do without it.
      GetCookieContainerFromCache();
      var myProfileResponse = await LoginRegisterService.GetMyProfileAsync(viewName);
      CheckServiceResponse(myProfileResponse);
      return myProfileResponse.Payload.User;
    }

    public async Task<string> GetCredentialsAsync(string idType, string idNumber, string viewName)
    {
      ForgotCredentialsResponse response = await LoginRegisterService.GetCredentialsAsync(idType, idNumber, viewName);
      CheckServiceResponse(response);
      // Only the first address is returned. An empty Addresses list makes this indexer throw
      // ArgumentOutOfRangeException.
      return response.Payload.Addresses[0];
    }

    public async Task GetRegistrationOTPAsync(string username, string firstname, string surname, string idType, string idNumber, string password, bool sendMeNotifications, string telephone, bool tcsAccepted, string viewName)
    {
      SendRegistrationOTPResponse response = await LoginRegisterService.GetRegistrationOTPAsync(username, firstname, surname, idType, idNumber, password, sendMeNotifications, telephone, tcsAccepted, viewName);
      CheckServiceResponse(response);
    }

    public async Task<string> ResendRegistrationOTPAsync(string username, string viewName)
    {
      ResendRegistrationOTPResponse response = await LoginRegisterService.ResendRegistrationOTPAsync(username, viewName);
      CheckServiceResponse(response);
      // The service's FriendlyCustomerMessage is passed back to the caller as the result.
      return response.FriendlyCustomerMessage;
    }

    public async Task VerifyRegistrationOTPAsync(string otp, string username, string viewName)
    {
      VerifyRegistrationOTPResponse response = await LoginRegisterService.VerifyRegistrationOTPAsync(otp, username, viewName);
      CheckServiceResponse(response);
    }

    public async Task DeregisterAsync(string viewName)
    {
      GetCookieContainerFromCache();
      DeregisterResponse response = await LoginRegisterService.DeregisterAsync(viewName);
      CheckServiceResponse(response);
    }

    /// <summary>
    /// The compiler fills callerName with the calling member's name. This method does not use it.
    /// </summary>
    public async Task<List<CustomerAssociatedAccountsModel>> GetAssociatedAccountsAsync(string viewName, [CallerMemberName] string callerName = "")
    {
      var getCustomerAssociatedAccountResponse = await CustomerService.GetCustomerAssociatedAccountsAsync(viewName);
      CheckServiceResponse(getCustomerAssociatedAccountResponse);
      return Mapper.Map<List<CustomerAssociatedAccountsModel>>(getCustomerAssociatedAccountResponse.Payload);
    }

    public async Task<List<GetCustomerAssociatedServicesResponse.AssociatedServices>> GetAssociatedServicesAsync(string viewName, [CallerMemberName] string callerName = "")
    {
      // The flag becomes true only when the fetch lambda runs. If it stays false, the list came
      // from the cache, and that hit is logged with the view and caller names.
      var isCleanRequest = false;
      var associatedServices = await BlobCache.InMemory.GetOrFetchObject(Constants.CacheConstants.GetCustomerAssociatedServices, async () =>
      {
        isCleanRequest = true;
        var getCustomerAssociatedServicesResponse = await CustomerService.GetCustomerAssociatedServicesAsync(viewName);
        CheckServiceResponse(getCustomerAssociatedServicesResponse);
        return getCustomerAssociatedServicesResponse.Payload;
      });
      if (!isCleanRequest)
        LoggerService.LogCacheRequest(viewName, callerName);
      // GetOrFetchObject has already cached the fetched list, so an empty one is evicted here to
      // force a refetch next time. For example, a count of 0 is invalidated while a count of 3
      // stays cached. A null list gives null rather than 0 and is kept.
      if (associatedServices?.Count == 0)
        await BlobCache.InMemory.Invalidate(Constants.CacheConstants.GetCustomerAssociatedServices);
      return Mapper.Map<List<GetCustomerAssociatedServicesResponse.AssociatedServices>>(associatedServices);
    }

    public async Task<LinkAccountModel> LinkAccountFixedLineAsync(string username, string associationIdType, string associationId, string userTelNumber, string ban, string friendlyName, string viewName)
    {
      // For a residential fixed line, the user's telephone number goes into Dn together with the
      // BAN.
      LinkAccountRequest linkAccountRequest = new LinkAccountRequest
      {
        AssociationType = LINK_ACCOUNT_TYPE_FIXEDLINE,
        Username = username,
        AssociationIdType = associationIdType,
        AssociationId = associationId,
        Dn = userTelNumber,
        BAN = ban,
        FriendlyName = friendlyName
      };
      var linkAccountResponse = await AccountService.PostLinkAccountAsync(linkAccountRequest, viewName);
      CheckServiceResponse(linkAccountResponse);
      return Mapper.Map<LinkAccountModel>(linkAccountResponse.Payload);
    }

    public async Task<LinkAccountModel> LinkAccountMobileAsync(string username, string associationIdType, string associationId, string msisdn, string prirodexAccountNumber, string friendlyName, string viewName)
    {
      // A mobile link identifies the line by MSISDN and also sends the account number.
      LinkAccountRequest linkAccountRequest = new LinkAccountRequest
      {
        AssociationType = LINK_ACCOUNT_TYPE_MOBILE,
        Username = username,
        AssociationIdType = associationIdType,
        AssociationId = associationId,
        MSISDN = msisdn,
        PrirodexAccountNumber = prirodexAccountNumber,
        FriendlyName = friendlyName
      };
      var linkAccountResponse = await AccountService.PostLinkAccountAsync(linkAccountRequest, viewName);
      CheckServiceResponse(linkAccountResponse);
      return Mapper.Map<LinkAccountModel>(linkAccountResponse.Payload);
    }

    public async Task<LinkAccountModel> LinkAccountMobileOTPAsync(string username, string associationIdType, string associationId, string msisdn, string friendlyName, string viewName)
    {
      // This request carries the MSISDN but no account number or OTP, and it uses the plain mobile
      // association type.
      LinkAccountRequest linkAccountRequest = new LinkAccountRequest
      {
        AssociationType = LINK_ACCOUNT_TYPE_MOBILE,
        Username = username,
        AssociationIdType = associationIdType,
        AssociationId = associationId,
        MSISDN = msisdn,
        FriendlyName = friendlyName
      };
      var linkAccountResponse = await AccountService.PostLinkAccountAsync(linkAccountRequest, viewName);
      CheckServiceResponse(linkAccountResponse);
      return Mapper.Map<LinkAccountModel>(linkAccountResponse.Payload);
    }

    public async Task<LinkAccountModel> LinkAccountMobileVerifyOTPAsync(string username, string associationIdType, string associationId, string otp, string msisdn, string friendlyName, string viewName)
    {
      // Of all the link requests, this one alone carries an OTP and the mobileOTP association
      // type.
      LinkAccountRequest linkAccountRequest = new LinkAccountRequest
      {
        AssociationType = LINK_ACCOUNT_TYPE_MOBILE_OTP,
        Username = username,
        AssociationIdType = associationIdType,
        AssociationId = associationId,
        MSISDN = msisdn,
        OTP = otp,
        FriendlyName = friendlyName
      };
      var linkAccountResponse = await AccountService.PostLinkAccountAsync(linkAccountRequest, viewName);
      CheckServiceResponse(linkAccountResponse);
      return Mapper.Map<LinkAccountModel>(linkAccountResponse.Payload);
    }

    public async Task<LinkAccountModel> LinkAccountBusinessFixedLineAsync(string username, string associationIdType, string associationId, string ban, string businessTel, string businessRegNumber, string friendlyName, string viewName)
    {
      // A business link puts the business telephone into Dn and adds the registration number next
      // to the BAN.
      LinkAccountRequest linkAccountRequest = new LinkAccountRequest
      {
        AssociationType = LINK_ACCOUNT_TYPE_FIXEDLINE_BUSINESS,
        Username = username,
        AssociationIdType = associationIdType,
        AssociationId = associationId,
        BAN = ban,
        BusinessRegNumber = businessRegNumber,
        Dn = businessTel,
        FriendlyName = friendlyName
      };
      var linkAccountResponse = await AccountService.PostLinkAccountAsync(linkAccountRequest, viewName);
      CheckServiceResponse(linkAccountResponse);
      return Mapper.Map<LinkAccountModel>(linkAccountResponse.Payload);
    }

    /// <summary>
    /// Nothing is saved unless both values contain non-whitespace text. Otherwise the method
    /// returns silently.
    /// </summary>
    public void SaveCredentials(string userName, string password)
    {
      // Save to keystore
      if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(password))
      {
        var account = new Account
        {
          Username = userName
        };
        // The password is kept as an account property keyed "Password", next to the username.
        account.Properties.Add("Password", password);
        // The service name given here must match the one DeleteCredentials searches for.
        AccountStore.Create().Save(account, "prirodex");
      }
    }

    public void DeleteCredentials()
    {
      // Only the first account stored under the service name is deleted. If there is none, the
      // method does nothing.
      var account = AccountStore.Create().FindAccountsForService("prirodex").FirstOrDefault();
      if (account != null)
      {
        AccountStore.Create().Delete(account, "prirodex");
      }
    }
  }
}
