// Stand-in for the Prirodex backend's systems of record, kept in memory: the subscribers (seeded from data.json),
// login sessions and client registrations, one-time PINs, pending registrations, on-net sessions and the protection
// level of each mobile number. Every handler works on it while holding Sync.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace PrirodexServer
{
    public partial class ServerState
    {
        public const int MaxFailedLogins = 3;
        public const int MaxOtpAttempts = 3;
        public static readonly TimeSpan OtpLifetime = TimeSpan.FromMinutes(10);

        private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _clientHandles = new Dictionary<string, string>();
        private readonly HashSet<string> _storeTokens = new HashSet<string>();
        private readonly Dictionary<string, int> _failedLogins = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Otp> _otps = new Dictionary<string, Otp>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Subscriber> _pendingRegistrations = new Dictionary<string, Subscriber>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _onnetSessions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _securityLevels = new Dictionary<string, string>();

        public object Sync { get; } = new object();
        public ServerData Data { get; }

        public ServerState(ServerData data)
        {
            Data = data;
            foreach (var service in data.Subscribers.SelectMany(s => s.Accounts).SelectMany(a => a.Services))
                _securityLevels[service.ServiceNumber] = service.SecurityLevel ?? "-1";
        }

        public static ServerState Load(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
            return new ServerState(JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), options));
        }

        public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

        public Subscriber FindSubscriber(string username) =>
            string.IsNullOrWhiteSpace(username) ? null
                : Data.Subscribers.FirstOrDefault(s => string.Equals(s.Username, username.Trim(), StringComparison.OrdinalIgnoreCase));

        // Checks a username and password the way the login page does; a refusal carries the login page's error code
        // (null_uname_pwd_err, null_password_err, acct_lock_err, login_fail_err). Three wrong passwords in a row lock
        // the profile until its password is reset.
        public string CheckCredentials(string username, string password, out Subscriber subscriber)
        {
            subscriber = null;
            if (string.IsNullOrWhiteSpace(username))
                return "null_uname_pwd_err";
            if (string.IsNullOrEmpty(password))
                return "null_password_err";

            var found = FindSubscriber(username);
            if (found == null)
                return "login_fail_err";
            if (found.Locked)
                return "acct_lock_err";
            if (found.Password != password)
            {
                _failedLogins.TryGetValue(found.Username, out var failed);
                _failedLogins[found.Username] = ++failed;
                if (failed >= MaxFailedLogins)
                {
                    found.Locked = true;
                    return "acct_lock_err";
                }
                return "login_fail_err";
            }

            _failedLogins.Remove(found.Username);
            subscriber = found;
            return null;
        }

        public void ResetPassword(Subscriber subscriber, string password)
        {
            subscriber.Password = password;
            subscriber.Locked = false;
            _failedLogins.Remove(subscriber.Username);
        }

        public string CreateSession(Subscriber subscriber)
        {
            var token = NewToken();
            _sessions[token] = subscriber.Username;
            return token;
        }

        public Subscriber SessionSubscriber(string token) =>
            token != null && _sessions.TryGetValue(token, out var username) ? FindSubscriber(username) : null;

        public string RegisterClient(Subscriber subscriber)
        {
            var handle = NewToken();
            _clientHandles[handle] = subscriber.Username;
            return handle;
        }

        public string ClientHandleUser(string handle) =>
            handle != null && _clientHandles.TryGetValue(handle, out var username) ? username : null;

        public string IssueStoreToken()
        {
            var token = NewToken();
            _storeTokens.Add(token);
            return token;
        }

        public bool UseStoreToken(string token) => token != null && _storeTokens.Remove(token);

        // Makes a new one-time PIN for a use case ("register", "forgot") and user, and "sends" it: the server's
        // console stands in for the SMS.
        public void SendOtp(string usecase, string username, string msisdn)
        {
            var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            _otps[usecase + ":" + username] = new Otp { Code = code, Expires = DateTime.UtcNow + OtpLifetime };
            Console.WriteLine($"OTP for {msisdn}: {code}");
        }

        // Checks a one-time PIN; null when it is right, else why not (otp_missing, otp_expired, otp_wrong,
        // otp_attempts). A right PIN is kept unless consume is set, so a verified PIN can be used for the next step.
        public string CheckOtp(string usecase, string username, string code, bool consume)
        {
            var key = usecase + ":" + username;
            if (!_otps.TryGetValue(key, out var otp))
                return "otp_missing";
            if (otp.Expires < DateTime.UtcNow)
            {
                _otps.Remove(key);
                return "otp_expired";
            }
            if (otp.Code != code?.Trim())
            {
                if (++otp.Attempts >= MaxOtpAttempts)
                {
                    _otps.Remove(key);
                    return "otp_attempts";
                }
                return "otp_wrong";
            }
            if (consume)
                _otps.Remove(key);
            return null;
        }

        public void AddPendingRegistration(Subscriber subscriber) => _pendingRegistrations[subscriber.Username] = subscriber;

        public Subscriber PendingRegistration(string username) =>
            username != null && _pendingRegistrations.TryGetValue(username.Trim(), out var subscriber) ? subscriber : null;

        public Subscriber CompleteRegistration(Subscriber pending)
        {
            _pendingRegistrations.Remove(pending.Username);
            pending.UserId = Data.Subscribers.Count == 0 ? 100001 : Data.Subscribers.Max(s => s.UserId) + 1;
            pending.CrmContactId = "CRMC-" + pending.UserId;
            Data.Subscribers.Add(pending);
            return pending;
        }

        public string StartOnnetSession(string msisdn)
        {
            var sid = NewToken();
            _onnetSessions[sid] = msisdn;
            return sid;
        }

        public string TakeOnnetSession(string sid) =>
            sid != null && _onnetSessions.Remove(sid, out var msisdn) ? msisdn : null;

        public string SecurityLevel(string msisdn) =>
            msisdn != null && _securityLevels.TryGetValue(msisdn, out var level) ? level : "-1";

        public void SetSecurityLevel(string msisdn, string level)
        {
            _securityLevels[msisdn] = level;
            foreach (var service in Data.Subscribers.SelectMany(s => s.Accounts).SelectMany(a => a.Services).Where(s => s.ServiceNumber == msisdn))
                service.SecurityLevel = level;
        }

        public static string FriendlySecurityLevel(string level) => level switch
        {
            "0" => "Unprotected",
            "1" => "Protected",
            _ => "Not set"
        };

        private class Otp
        {
            public string Code;
            public DateTime Expires;
            public int Attempts;
        }
    }
}
