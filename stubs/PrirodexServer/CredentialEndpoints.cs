// Stand-in for the Prirodex backend's identity services (iam public api): registering a profile with a one-time PIN
// (sendRegistrationOTP, verifyRegistrationOTP), resetting a forgotten password with one (sendForgotOTP,
// verifyForgotOTP, changeForgotOTP), sending a PIN again (resendOTP, both uses) and reminding a user of the
// username that belongs to an ID number (forgotCredentials). PINs and e-mails go to the server's console.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class CredentialEndpoints
    {
        private const string Register = "register";
        private const string Forgot = "forgot";

        public static void Map(WebApplication app, ServerState state)
        {
            // A new profile waits for its PIN, which goes to the contact number given.
            Api.Public(app, state, "/iam/public/api/sendRegistrationOTP", (values, context) =>
            {
                var username = values["username"]?.Trim();
                if (string.IsNullOrEmpty(username) || !Regex.IsMatch(username, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                    return Reply.Refused("reg_email_err", "Registration", "Please enter a valid email address.");
                if (state.FindSubscriber(username) != null)
                    return Reply.Refused("reg_exists_err", "Already registered", "A profile with this email address already exists. Log in, or reset your password if you have forgotten it.");
                if (!values.Flag("tc"))
                    return Reply.Refused("reg_tc_err", "Registration", "Please accept the terms and conditions.");
                if (string.IsNullOrWhiteSpace(values["firstname"]) || string.IsNullOrWhiteSpace(values["surname"]))
                    return Reply.Refused("reg_name_err", "Registration", "Please enter your first name and surname.");
                if (string.IsNullOrWhiteSpace(values["idtype"]) || string.IsNullOrWhiteSpace(values["idnumber"]))
                    return Reply.Refused("reg_id_err", "Registration", "Please enter your ID or passport number.");
                var msisdn = Msisdn(values["notificationContactNumber"]);
                if (msisdn == null)
                    return Reply.Refused("reg_msisdn_err", "Registration", "Please enter a valid cellphone number for your one-time PIN.");
                var passwordError = PasswordError(values["password"]);
                if (passwordError != null)
                    return Reply.Refused("reg_password_err", "Registration", passwordError);

                state.AddPendingRegistration(new Subscriber
                {
                    Username = username,
                    Password = values["password"],
                    Firstname = values["firstname"].Trim(),
                    Lastname = values["surname"].Trim(),
                    IdType = values["idtype"],
                    IdNumber = values["idnumber"].Trim(),
                    ContactNumber = msisdn,
                    Notifications = values.Flag("notifications"),
                    Tc = true
                });
                state.SendOtp(Register, username, msisdn);
                return Reply.Ok(null, "We have sent a one-time PIN to " + Api.Masked(msisdn) + ".");
            });

            // The right PIN creates the profile, which can log in from then on.
            Api.Public(app, state, "/iam/public/api/verifyRegistrationOTP", (values, context) =>
            {
                var pending = state.PendingRegistration(values["username"]);
                if (pending == null)
                    return Reply.Refused("reg_none_err", "Registration", "We could not find your registration. Please register again.");
                var otpError = state.CheckOtp(Register, pending.Username, values["otp"], consume: true);
                if (otpError != null)
                    return OtpRefused(otpError);

                state.CompleteRegistration(pending);
                return Reply.Ok(null, "Your Prirodex profile has been created.");
            });

            Api.Public(app, state, "/iam/public/api/resendOTP", (values, context) =>
            {
                var usecase = values["usecase"];
                string username, msisdn;
                if (usecase == Register)
                {
                    var pending = state.PendingRegistration(values["username"]);
                    if (pending == null)
                        return Reply.Refused("reg_none_err", "Registration", "We could not find your registration. Please register again.");
                    username = pending.Username;
                    msisdn = pending.ContactNumber;
                }
                else if (usecase == Forgot)
                {
                    var subscriber = state.FindSubscriber(values["username"]);
                    if (subscriber == null)
                        return UnknownUser();
                    username = subscriber.Username;
                    msisdn = subscriber.ContactNumber;
                }
                else
                {
                    return Reply.BadRequest("Unknown use case.");
                }

                state.SendOtp(usecase, username, msisdn);
                return Reply.Ok(null, "A new one-time PIN has been sent to " + Api.Masked(msisdn) + ".");
            });

            Api.Public(app, state, "/iam/public/api/sendForgotOTP", (values, context) =>
            {
                var subscriber = state.FindSubscriber(values["username"]);
                if (subscriber == null)
                    return UnknownUser();
                state.SendOtp(Forgot, subscriber.Username, subscriber.ContactNumber);
                return Reply.Ok(null, "We have sent a one-time PIN to " + Api.Masked(subscriber.ContactNumber) + ".");
            });

            // Checks the PIN and keeps it for changeForgotOTP; given a password as well, changes it at once.
            Api.Public(app, state, "/iam/public/api/verifyForgotOTP", (values, context) =>
            {
                var password = values["password"];
                return ResetPassword(state, values["username"], values["otp"], password, changePassword: !string.IsNullOrEmpty(password));
            });

            Api.Public(app, state, "/iam/public/api/changeForgotOTP", (values, context) =>
                ResetPassword(state, values["username"], values["otp"], values["password"], changePassword: true));

            // The usernames that belong to an ID number are e-mailed to their owner; the reply names where they went.
            Api.Public(app, state, "/iam/public/api/forgotCredentials", (values, context) =>
            {
                var idNumber = values["idNumber"]?.Trim();
                var matches = state.Data.Subscribers
                    .Where(s => s.IdNumber == idNumber && string.Equals(s.IdType, values["idType"], StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (string.IsNullOrEmpty(idNumber) || matches.Count == 0)
                    return Reply.Refused("fc_none_err", "Not found", "We could not find a profile with this ID number.");

                foreach (var subscriber in matches)
                    Console.WriteLine($"Email to {subscriber.Username}: your Prirodex username is {subscriber.Username}");
                return Reply.Ok(new { emailaddresses = matches.Select(s => MaskedEmail(s.Username)).ToArray() },
                    "We have sent your username to your email address.");
            });
        }

        private static IResult ResetPassword(ServerState state, string username, string otp, string password, bool changePassword)
        {
            var subscriber = state.FindSubscriber(username);
            if (subscriber == null)
                return UnknownUser();
            if (changePassword)
            {
                var passwordError = PasswordError(password);
                if (passwordError != null)
                    return Reply.Refused("fp_password_err", "Password", passwordError);
            }

            var otpError = state.CheckOtp(Forgot, subscriber.Username, otp, consume: changePassword);
            if (otpError != null)
                return OtpRefused(otpError);
            if (!changePassword)
                return Reply.Ok(null, "Your one-time PIN has been verified.");

            state.ResetPassword(subscriber, password);
            return Reply.Ok(null, "Your password has been changed. You can now log in with your new password.");
        }

        private static IResult UnknownUser() =>
            Reply.Refused("fp_user_err", "Not found", "We could not find a profile with this email address.");

        private static IResult OtpRefused(string error) => error switch
        {
            "otp_expired" => Reply.Refused(error, "One-time PIN", "This one-time PIN has expired. Please request a new one."),
            "otp_wrong" => Reply.Refused(error, "One-time PIN", "The one-time PIN you entered is incorrect. Please try again."),
            "otp_attempts" => Reply.Refused(error, "One-time PIN", "Too many incorrect attempts. Please request a new one-time PIN."),
            _ => Reply.Refused(error, "One-time PIN", "No one-time PIN was requested. Please request a new one.")
        };

        // The same rule as the app's: at least 8 characters, a letter, a capital letter and a number.
        internal static string PasswordError(string password)
        {
            password ??= "";
            var valid = password.Length >= 8 && password.Any(char.IsLetter) && password.Any(char.IsUpper) && password.Any(char.IsDigit);
            return valid ? null : "Your password needs at least 8 characters, with a capital letter and a number.";
        }

        // A South African cellphone number as 10 digits (0821234567), from 082 123 4567, +27821234567 or 27821234567.
        private static string Msisdn(string number)
        {
            var digits = new string((number ?? "").Where(char.IsDigit).ToArray());
            if (digits.Length == 11 && digits.StartsWith("27"))
                digits = "0" + digits.Substring(2);
            return digits.Length == 10 && digits.StartsWith("0") ? digits : null;
        }

        private static string MaskedEmail(string email)
        {
            var at = email.IndexOf('@');
            return at <= 2 ? email : email.Substring(0, 2) + new string('*', at - 2) + email.Substring(at);
        }
    }
}
