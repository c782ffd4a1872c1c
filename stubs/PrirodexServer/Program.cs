// Stand-in for the operator Prirodex's backend: one server on 127.0.0.1 answering every host the app's services name
// (apps.portal.example, beta-login.portal.example, apps.operator.example, apps.carrier.example, onnet and onnetsecure
// ...), routed by path alone, with its state in memory seeded from data.json.
// Usage: PrirodexServer [PORT | --urls URL] [--data FILE] [--app-version VERSION [--force-upgrade]] [--onnet MSISDN];
// port 5080 when none is given, 0 for a free one. The address it listens on is printed once it has started.
// --app-version makes VERSION the newest app version (--force-upgrade: the app must update), --onnet puts the phone
// on the Prirodex network as MSISDN.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace PrirodexServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = "http://127.0.0.1:5080";
            var dataFile = Path.Combine(AppContext.BaseDirectory, "data.json");
            string appVersion = null, onnetMsisdn = null;
            var forceUpgrade = false;
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                if (arg.StartsWith("--urls=") || arg.StartsWith("--data="))
                {
                    var value = arg.Substring(arg.IndexOf('=') + 1);
                    if (arg.StartsWith("--urls="))
                        url = value;
                    else
                        dataFile = value;
                }
                else if ((arg == "--urls" || arg == "--data") && i + 1 < args.Length)
                {
                    if (arg == "--urls")
                        url = args[++i];
                    else
                        dataFile = args[++i];
                }
                else if ((arg == "--app-version" || arg == "--onnet") && i + 1 < args.Length)
                {
                    if (arg == "--app-version")
                        appVersion = args[++i];
                    else
                        onnetMsisdn = args[++i];
                }
                else if (arg == "--force-upgrade")
                {
                    forceUpgrade = true;
                }
                else if (int.TryParse(arg, out var port))
                {
                    url = "http://127.0.0.1:" + port;
                }
                else
                {
                    Console.Error.WriteLine("Usage: PrirodexServer [PORT | --urls URL] [--data FILE] [--app-version VERSION [--force-upgrade]] [--onnet MSISDN]");
                    Environment.Exit(2);
                }
            }

            var state = ServerState.Load(dataFile);
            if (appVersion != null)
            {
                foreach (var version in state.Data.AppVersions)
                {
                    version.Version = appVersion;
                    version.ForceUpgrade = forceUpgrade;
                    version.Description = "Version " + appVersion + " of the Prirodex app is out.";
                }
            }
            if (onnetMsisdn != null)
                state.Data.Network.OnnetMsisdn = onnetMsisdn;

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);

            var app = builder.Build();
            // A path no endpoint answers is written to the console.
            app.Use(async (context, next) =>
            {
                await next();
                if (context.Response.StatusCode == 404)
                    Console.WriteLine("404 " + context.Request.Method + " " + context.Request.Path);
            });
            StartEndpoints.Map(app, state);
            LoginEndpoints.Map(app, state);
            CredentialEndpoints.Map(app, state);
            MenuEndpoints.Map(app, state);
            InboxEndpoints.Map(app, state);
            DashboardEndpoints.Map(app, state);
            BillingEndpoints.Map(app, state);
            PaymentEndpoints.Map(app, state);
            IssueEndpoints.Map(app, state);
            AppointmentEndpoints.Map(app, state);
            AccessEndpoints.Map(app, state);
            CommandCentreEndpoints.Map(app, state);
            CommandCentreManageEndpoints.Map(app, state);

            app.Start();
            Console.WriteLine("Prirodex server listening on " + string.Join(", ", app.Urls) + " with " + state.Data.Subscribers.Count + " subscribers from " + dataFile);
            app.WaitForShutdown();
        }
    }
}
