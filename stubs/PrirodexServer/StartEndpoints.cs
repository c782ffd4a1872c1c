// Stand-in for the Prirodex backend's start-up services: the app version check (jaguar odaVersion) and the on-net
// recognition of the phone's number (onnet checkOnnet, createOnnetSession and the number's protection level).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class StartEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            // The newest version for the app's operating system; the app asks to update when it is newer than itself.
            Api.Public(app, state, "/jaguar/public/api/odaVersion", (values, context) =>
            {
                var versions = state.Data.AppVersions;
                var version = versions.FirstOrDefault(v => string.Equals(v.Os, values["os"], StringComparison.OrdinalIgnoreCase))
                    ?? versions.FirstOrDefault();
                if (version == null)
                    return Reply.Refused("oda-001", "Version unknown", "We could not check for a newer version of the app.");

                return Reply.Ok(new
                {
                    forceUpgrade = version.ForceUpgrade,
                    version = version.Version,
                    description = version.Description,
                    url = version.Url
                });
            });

            // On the Prirodex network the phone's number is known: a session token for it and its protection level
            // ("-1" not set, "0" unprotected: usable without login, "1" protected: log in). Off-net: no token.
            Api.Public(app, state, "/onnet/public/api/checkOnnet", (values, context) =>
            {
                var msisdn = state.Data.Network.OnnetMsisdn;
                if (string.IsNullOrEmpty(msisdn))
                {
                    return Reply.Refused("onnet-001", "Not on-net", "You are not connected to the Prirodex network.",
                        new { sessionToken = (string)null, friendlySecurityLevel = (string)null, securityLevel = (string)null, secureHost = state.Data.Network.SecureHost });
                }

                var level = state.SecurityLevel(msisdn);
                return Reply.Ok(new
                {
                    sessionToken = state.StartOnnetSession(msisdn),
                    friendlySecurityLevel = ServerState.FriendlySecurityLevel(level),
                    securityLevel = level,
                    secureHost = state.Data.Network.SecureHost
                });
            });

            // Turns the token checkOnnet gave into the on-net session: its number.
            Api.Public(app, state, "/onnet/public/api/createOnnetSession", (values, context) =>
            {
                var msisdn = state.TakeOnnetSession(values["sid"]);
                if (msisdn == null)
                    return Reply.Refused("onnet-002", "On-net session", "Your on-net session could not be created. Please try again.");
                return Reply.Ok(new { msisdn });
            });

            Api.Public(app, state, "/onnet/public/api/getMsisdnSecurityLevel", (values, context) =>
                LevelReply(state, values["msisdn"]));

            // Logged out, only the number the phone is on-net as can change its protection; logged in, the user's own.
            Api.Public(app, state, "/onnet/public/api/setMsisdnSecure", (values, context) =>
                SetLevelOnnet(state, values["msisdn"], "1"));
            Api.Public(app, state, "/onnet/public/api/setMsisdnNonSecure", (values, context) =>
                SetLevelOnnet(state, values["msisdn"], "0"));
            Api.Protected(app, state, "/onnet/protected/api/setMsisdnSecure", (subscriber, values, context) =>
                SetLevelOwned(state, subscriber, values["msisdn"], "1"));
            Api.Protected(app, state, "/onnet/protected/api/setMsisdnNonSecure", (subscriber, values, context) =>
                SetLevelOwned(state, subscriber, values["msisdn"], "0"));
        }

        private static IResult SetLevelOnnet(ServerState state, string msisdn, string level)
        {
            if (string.IsNullOrEmpty(msisdn) || msisdn != state.Data.Network.OnnetMsisdn)
                return Reply.Refused("onnet-003", "Not your number", "You can only change the protection of the number you are connected with.");
            state.SetSecurityLevel(msisdn, level);
            return LevelReply(state, msisdn);
        }

        private static IResult SetLevelOwned(ServerState state, Subscriber subscriber, string msisdn, string level)
        {
            var owned = subscriber.Accounts.SelectMany(a => a.Services).Any(s => s.ServiceNumber == msisdn);
            if (!owned)
                return Reply.Refused("onnet-004", "Not your number", "This number is not linked to your profile.");
            state.SetSecurityLevel(msisdn, level);
            return LevelReply(state, msisdn);
        }

        private static IResult LevelReply(ServerState state, string msisdn)
        {
            var level = state.SecurityLevel(msisdn);
            return Reply.Ok(new { friendlySecurityLevel = ServerState.FriendlySecurityLevel(level), securityLevel = level });
        }
    }
}
