using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZentaNo.Tests
{
    /// <summary>
    /// A stand-in program (the backend or the phone) run as its own process from its build output, its console read
    /// line by line.
    /// </summary>
    public class StandInProcess : IDisposable
    {
        readonly Process _process;
        readonly List<string> _lines = new List<string>();

        protected StandInProcess(string project, string arguments, IDictionary<string, string> environment = null)
        {
            // tests/ZentaNo.Tests/bin/<configuration>/<framework>/ -> stubs/<project>/bin/<configuration>/<framework>/
            var output = AppContext.BaseDirectory.Replace(Path.Combine("tests", "ZentaNo.Tests"), Path.Combine("stubs", project));
            // The DLL path is quoted so that a build folder with spaces in its path still starts.
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(output, project + ".dll") + "\" " + arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var variable in environment ?? new Dictionary<string, string>())
                start.Environment[variable.Key] = variable.Value;
            _process = Process.Start(start);
            // A null Data marks the end of the stream. Each line is added under the lock, and
            // PulseAll wakes every WaitForLine waiting on it.
            _process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (_lines) { _lines.Add(e.Data); Monitor.PulseAll(_lines); } };
            // Standard error is read and dropped so the child never blocks on a full pipe.
            _process.ErrorDataReceived += (sender, e) => { };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        protected int LineCount { get { lock (_lines) return _lines.Count; } }

        /// <summary>Waits for a line after the first <paramref name="from"/> lines that matches; its match.</summary>
        protected Match WaitForLine(string pattern, int from = 0, int timeoutMilliseconds = 60000)
        {
            var regex = new Regex(pattern);
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            lock (_lines)
            {
                while (true)
                {
                    // Every pass searches all lines from the start index, so the earliest match
                    // wins, even one an earlier wait already returned.
                    var match = _lines.Skip(from).Select(line => regex.Match(line)).FirstOrDefault(m => m.Success);
                    if (match != null)
                        return match;
                    var left = deadline - DateTime.UtcNow;
                    // An exited process writes no more lines, so waiting longer would only use up
                    // the timeout.
                    if (left <= TimeSpan.Zero || _process.HasExited)
                        throw new TimeoutException("No line matching '" + pattern + "' in:\n" + string.Join("\n", _lines.Skip(from)));
                    // Wait gives up the lock so the output handler can add lines. It returns on a
                    // pulse or when the time left runs out.
                    Monitor.Wait(_lines, left);
                }
            }
        }

        protected string LinesFrom(int from) { lock (_lines) return string.Join("\n", _lines.Skip(from)); }

        protected void WriteLine(string line) => _process.StandardInput.WriteLine(line);

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill(true);
            _process.Dispose();
        }
    }

    /// <summary>The backend stand-in on a free loopback port.</summary>
    public sealed class PrirodexServer : StandInProcess
    {
        /// <summary>
        /// Port 0 lets the server pick a free port. The constructor blocks until the server prints
        /// its address.
        /// </summary>
        public PrirodexServer() : base("PrirodexServer", "0")
        {
            Url = WaitForLine(@"listening on (http://127\.0\.0\.1:\d+)").Groups[1].Value;
        }

        /// <summary>The backend started with more arguments (such as --onnet or --app-version).</summary>
        public PrirodexServer(params string[] arguments) : base("PrirodexServer", "0 " + string.Join(" ", arguments))
        {
            Url = WaitForLine(@"listening on (http://127\.0\.0\.1:\d+)").Groups[1].Value;
        }

        public string Url { get; }

        /// <summary>The last OTP the server "texted" to that number.</summary>
        public string OtpFor(string number) => WaitForLine(@"OTP for " + Regex.Escape(number) + @": (\d+)").Groups[1].Value;

        /// <summary>The first line of the server's console that matches the pattern, once it is there.</summary>
        public string ConsoleLine(string pattern) => WaitForLine(pattern).Value;
    }

    /// <summary>The phone stand-in running the app against the server; each command answers with the screen.</summary>
    public sealed class Phone : StandInProcess
    {
        /// <summary>
        /// The phone answers this marker as an unknown command. Once that reply shows, everything
        /// printed for the command before it is in.
        /// </summary>
        const string EndOfAnswer = "#answered";

        /// <param name="storage">The phone's storage folder: a new one, or the one an earlier run of the app left.</param>
        public Phone(PrirodexServer server, string storage = null) : base("Device", "", new Dictionary<string, string>
        {
            ["PRIRODEX_SERVER"] = server.Url,
            ["ANDROID_DATA_DIR"] = storage ?? NewStorage(),
            ["XAMARIN_AUTH_STORE"] = "",
        })
        {
            Screen = Send("screen");
        }

        public static string NewStorage() => Path.Combine(Path.GetTempPath(), "zentano-phone-" + Guid.NewGuid().ToString("N"));

        /// <summary>What the phone shows now.</summary>
        public string Screen { get; private set; }

        /// <summary>Gives the phone a command (tap ID, type ID TEXT, back, screen); the screen or one-line answer after it.</summary>
        public string Send(string command)
        {
            // Counted before writing, so the answer holds only lines printed after this command.
            var from = LineCount;
            WriteLine(command);
            WriteLine(EndOfAnswer);
            WaitForLine("Unknown command '" + EndOfAnswer + "'", from);
            var answer = LinesFrom(from);
            Screen = answer;
            return answer;
        }
    }

    /// <summary>The app's Setup run in this process (its services and managers, no screen) against the server.</summary>
    public sealed class InProcessApp : IDisposable
    {
        // One app a process: tests that set it up run one at a time.
        static readonly SemaphoreSlim One = new SemaphoreSlim(1, 1);

        public InProcessApp(PrirodexServer server)
        {
            // Blocks until the previous InProcessApp is disposed. The server URL is set before the
            // setup runs.
            One.Wait();
            Environment.SetEnvironmentVariable("PRIRODEX_SERVER", server.Url);
            Android.App.ActivityHost.Reset();
            MvvmCross.Droid.Platform.MvxAndroidSetupSingleton.ClearSingleton();
            Android.App.ActivityHost.AppAssembly = typeof(ZentaNo.Droid.Resource).Assembly;
            MvvmCross.Droid.Platform.MvxAndroidSetupSingleton.EnsureSingletonAvailable(Android.App.ActivityHost.Application).EnsureInitialized();
            // The app's caches outlive a test in this process: a login handle kept from another test's server is forgotten.
            ZentaNo.Helpers.CacheHelper.ClearCacheAsync().Wait();
        }

        public void Dispose()
        {
            // Cleared before release, so the next test does not find this test's login.
            ZentaNo.Helpers.CacheHelper.ClearCacheAsync().Wait();
            Environment.SetEnvironmentVariable("PRIRODEX_SERVER", null);
            One.Release();
        }
    }
}
