// Stand-in for the phone: starts the ZentaNo app the way Android does and lets a person use it from the console.
// It loads ZentaNo.Droid, starts its [Activity(MainLauncher = true)] activity through the Android stand-in's host
// (Android.App.ActivityHost), lets the app's own code run (Setup, App, the presenter, the next activities and
// fragments), pumps the UI thread until the app is idle, and then prints the screen: the activity, its fragments, each
// visible view with its id name and text (a web view: its page's address, and its text, fields and links), the options
// menu, the dialogs with their buttons and the last toast.
// Commands, one a line on standard input:
//   tap ID          taps the view (a button, link, checkbox, tab, menu item; "home" is the toolbar's home button)
//   type ID TEXT    types TEXT (the rest of the line) into the field
//   done ID         presses the keyboard's action key (Done) in the field
//   swipe ID DIR    swipes across the view: DIR is left, right, up or down
//   back            presses the back key
//   screen          prints the screen again, once the app has done the UI work that came in meanwhile
//   quit            ends the program
// ID is a view's id name as printed; "name#2" is the second view of that name on the screen.
// The app's resources are read from its output folder (Resources/, Assets/, Properties/AndroidManifest.xml, copied
// there by the ZentaNo.Droid project); ANDROID_APP_ROOT points there unless it is set already. The phone's storage (the
// app's preferences and its account store) is ANDROID_DATA_DIR, <local application data>/zentano-phone unless set, so
// what the app keeps outlives a run as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Device
{
    public static class Program
    {
        private const int IdleTimeoutMilliseconds = 30000;
        // How long the UI thread must stay quiet to count as idle: long enough for app work that waits a moment on the
        // UI thread before it goes on (the side menu closes its drawer for 150 ms before it navigates).
        private const int QuietMilliseconds = 250;
        private const string Commands = "tap ID, type ID TEXT, done ID, swipe ID DIR, back, screen, quit";

        private static int _toastsSeen;
        private static int _externalIntentsSeen;

        public static int Main()
        {
            var app = typeof(ZentaNo.Droid.Resource).Assembly;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ANDROID_APP_ROOT")))
                Environment.SetEnvironmentVariable("ANDROID_APP_ROOT", Path.GetDirectoryName(app.Location));
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ANDROID_DATA_DIR")))
                Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentano-phone"));
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("XAMARIN_AUTH_STORE")))
                Environment.SetEnvironmentVariable("XAMARIN_AUTH_STORE", Path.Combine(Environment.GetEnvironmentVariable("ANDROID_DATA_DIR"), "accounts.json"));
            ActivityHost.AppAssembly = app;
            var launcher = ActivityHost.FindLauncherActivity(app);
            if (launcher == null)
            {
                Console.WriteLine("The app has no launcher activity.");
                return 1;
            }
            Run(() => ActivityHost.StartActivity(launcher));
            PrintScreen();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.TrimEnd('\r').TrimStart();
                if (line.Trim().Length == 0)
                    continue;
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                var space = line.IndexOf(' ');
                var command = space < 0 ? line : line.Substring(0, space);
                var rest = space < 0 ? string.Empty : line.Substring(space + 1);
                switch (command)
                {
                    case "quit":
                        return 0;
                    case "screen":
                        // The UI thread runs what arrived since the last command (a reply's continuation), as a phone's does.
                        Run(() => { });
                        PrintScreen();
                        break;
                    case "back":
                        Run(ActivityHost.BackPress);
                        PrintScreen();
                        break;
                    case "tap":
                        if (rest.Trim().Length == 0)
                            Console.WriteLine("Usage: tap ID");
                        else
                            Answer(Tap(rest.Trim()));
                        break;
                    case "type":
                        var idEnd = rest.IndexOf(' ');
                        var id = (idEnd < 0 ? rest : rest.Substring(0, idEnd)).Trim();
                        if (id.Length == 0)
                            Console.WriteLine("Usage: type ID TEXT");
                        else
                            Answer(Type(id, idEnd < 0 ? string.Empty : rest.Substring(idEnd + 1)));
                        break;
                    case "swipe":
                        var parts = rest.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length != 2)
                            Console.WriteLine("Usage: swipe ID left|right|up|down");
                        else
                            Answer(Swipe(parts[0], parts[1]));
                        break;
                    case "done":
                        Answer(Done(rest.Trim()));
                        break;
                    default:
                        Console.WriteLine("Unknown command '" + command + "'. Commands: " + Commands + ".");
                        break;
                }
            }
            return 0;
        }

        // A command's problem in one line, or the screen after it.
        private static void Answer(string problem)
        {
            if (problem != null)
                Console.WriteLine(problem);
            else
                PrintScreen();
        }

        private static string Tap(string name)
        {
            var view = Find(name, out var problem);
            if (view == null)
            {
                var activity = ActivityHost.CurrentActivity;
                var menuItem = activity?.OptionsMenu == null ? null : Enumerable.Range(0, activity.OptionsMenu.Size())
                    .Select(activity.OptionsMenu.GetItem).FirstOrDefault(item => item.IsVisible && IdName(item.ItemId) == name);
                if (ActivityHost.Dialogs.Count > 0 || activity == null || (name != "home" && menuItem == null))
                    return problem;
                Run(() => ActivityHost.SelectOptionsItem(name));
                return null;
            }
            // A touch goes to the innermost view that takes clicks, as on the phone.
            var target = view;
            while (target != null && !target.Clickable && !target.HasOnClickListeners && !(target is ICheckable) && !(target is EditText))
                target = target.Parent as View;
            target = target ?? view;
            if (!target.Enabled)
                return "Can't tap " + name + ": it is disabled.";
            var tapped = false;
            Run(() => tapped = ActivityHost.Tap(target));
            return tapped ? null : "Can't tap " + name + ".";
        }

        private static string Type(string name, string text)
        {
            var field = Field(name, out var problem);
            if (field == null)
                return problem;
            if (!field.Enabled)
                return "Can't type into " + name + ": it is disabled.";
            Run(() => ActivityHost.EnterText(field, text));
            return null;
        }

        private static string Done(string name)
        {
            var field = Field(name, out var problem);
            if (field == null)
                return problem;
            Run(() => field.OnEditorAction(Android.Views.InputMethods.ImeAction.Done));
            return null;
        }

        // A finger put down in the middle of the view and lifted 400 pixels away in that direction.
        private static string Swipe(string name, string direction)
        {
            var view = Find(name, out var problem);
            if (view == null)
                return problem;
            var (dx, dy) = direction switch { "left" => (-400, 0), "right" => (400, 0), "up" => (0, -400), "down" => (0, 400), _ => (0, 0) };
            if (dx == 0 && dy == 0)
                return "Swipe left, right, up or down.";
            float x = view.Width / 2f, y = view.Height / 2f;
            Run(() =>
            {
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0));
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 100, MotionEventActions.Up, x + dx, y + dy, 0));
            });
            return null;
        }

        // The text field of that name; a composite field (such as the app's PrirodexValidateEditText) is its edit box.
        private static EditText Field(string name, out string problem)
        {
            var view = Find(name, out problem);
            if (view == null)
                return null;
            var field = view as EditText ?? Descendants(view).OfType<EditText>().FirstOrDefault(ActivityHost.IsVisibleToUser);
            if (field == null)
                problem = name + " is not a text field.";
            return field;
        }

        // The visible view of that name in the dialog in front, else on the activity's screen.
        private static View Find(string name, out string problem)
        {
            problem = null;
            var dialog = ActivityHost.Dialogs.LastOrDefault();
            var root = dialog != null ? dialog.Window.DecorView : ActivityHost.CurrentActivity?.Window.DecorView;
            if (root == null)
            {
                problem = "The app has no screen open.";
                return null;
            }
            if (name.EndsWith("#1"))
                name = name.Substring(0, name.Length - 2);
            var view = Named(root).FirstOrDefault(entry => entry.Name == name).View;
            if (view == null)
                problem = "No view '" + name + "' " + (dialog != null ? "in the dialog in front." : "on the screen.");
            return view;
        }

        // Runs a step of the user's and then the app's UI thread until the app is idle; what the app throws is reported,
        // as the phone would show the app stopping, and the rest of its work still runs.
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                ReportFailure(e);
            }
            for (var attempt = 0; attempt < 20; attempt++)
            {
                try
                {
                    if (!ActivityHost.RunUntilIdle(IdleTimeoutMilliseconds, QuietMilliseconds))
                        Console.WriteLine("(the app is still busy after " + IdleTimeoutMilliseconds / 1000 + " s)");
                    return;
                }
                catch (Exception e)
                {
                    ReportFailure(e);
                }
            }
        }

        private static void ReportFailure(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
                e = e.InnerException;
            Console.WriteLine("! The app failed: " + e.GetType().FullName + ": " + e.Message);
            var frames = (e.StackTrace ?? string.Empty).Split('\n').Select(frame => frame.Trim()).Where(frame => frame.Length > 0).Take(4);
            foreach (var frame in frames)
                Console.WriteLine("!   " + frame);
        }

        private static void PrintScreen()
        {
            var output = new StringBuilder();
            var activity = ActivityHost.CurrentActivity;
            if (activity == null)
            {
                output.AppendLine("==== (no activity: the app is closed) ====");
            }
            else
            {
                output.AppendLine("==== " + NameWithViewModel(activity) + " ====");
                var fragments = new List<string>();
                if (activity is Android.Support.V4.App.FragmentActivity supportActivity)
                    AddFragments(supportActivity.SupportFragmentManager.Fragments, fragments, string.Empty);
                AddFragments(activity.FragmentManager.Fragments, fragments, string.Empty);
                foreach (var fragment in fragments)
                    output.AppendLine("  fragment " + fragment);
                PrintViews(activity.Window.DecorView, output);
                var menu = activity.OptionsMenu;
                var items = menu == null ? new List<string>() : Enumerable.Range(0, menu.Size()).Select(menu.GetItem)
                    .Where(item => item.IsVisible).Select(item => (IdName(item.ItemId) ?? "-") + " \"" + item.TitleFormatted + "\"").ToList();
                if (items.Count > 0)
                    output.AppendLine("  menu: " + string.Join(", ", items));
            }
            foreach (var dialog in ActivityHost.Dialogs)
            {
                output.AppendLine("  dialog " + dialog.GetType().Name + (string.IsNullOrEmpty(dialog.Title) ? string.Empty : " \"" + OneLine(dialog.Title) + "\""));
                PrintViews(dialog.Window.DecorView, output, 2);
            }
            var toasts = ActivityHost.Toasts;
            if (toasts.Count > 0)
                output.AppendLine("  last toast: \"" + OneLine(toasts[toasts.Count - 1]) + "\"" + (toasts.Count > _toastsSeen ? " (new)" : string.Empty));
            _toastsSeen = toasts.Count;
            var intents = ActivityHost.ExternalIntents;
            foreach (var intent in intents.Skip(_externalIntentsSeen))
                output.AppendLine("  opened outside the app: " + intent.Action + " " + intent.DataString);
            _externalIntentsSeen = intents.Count;
            Console.Write(output.ToString());
            Console.Out.Flush();
        }

        private static void AddFragments(IEnumerable<Android.Support.V4.App.Fragment> fragments, List<string> lines, string indent)
        {
            foreach (var fragment in fragments)
            {
                lines.Add(indent + NameWithViewModel(fragment) + Place(fragment.Id, fragment.IsHidden, fragment.View));
                AddFragments(fragment.ChildFragmentManager.Fragments, lines, indent + "  ");
            }
        }

        private static void AddFragments(IEnumerable<Android.App.Fragment> fragments, List<string> lines, string indent)
        {
            foreach (var fragment in fragments)
            {
                lines.Add(indent + NameWithViewModel(fragment) + Place(fragment.Id, fragment.IsHidden, fragment.View));
                AddFragments(fragment.ChildFragmentManager.Fragments, lines, indent + "  ");
            }
        }

        private static string Place(int containerId, bool hidden, View view)
        {
            var place = IdName(containerId) == null ? string.Empty : " in " + IdName(containerId);
            if (hidden)
                return place + " (hidden)";
            return view != null && !ActivityHost.IsVisibleToUser(view) ? place + " (not in sight)" : place;
        }

        // "LoginFragment (LoginViewModel)": an MvvmCross view with its view model's type.
        private static string NameWithViewModel(object view)
        {
            object viewModel = null;
            try
            {
                var property = view.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => p.Name == "ViewModel" && p.GetIndexParameters().Length == 0);
                viewModel = property?.GetValue(view);
            }
            catch (Exception)
            {
            }
            return view.GetType().Name + (viewModel == null ? string.Empty : " (" + viewModel.GetType().Name + ")");
        }

        // One line a visible view that has an id, a text or a checked state, indented under the one it lies in.
        private static void PrintViews(View root, StringBuilder output, int depth = 1)
        {
            var names = Named(root).ToDictionary(entry => entry.View, entry => entry.Name);
            PrintView(root, names, depth, output);
        }

        private static void PrintView(View view, Dictionary<View, string> names, int depth, StringBuilder output)
        {
            if (!ActivityHost.IsVisibleToUser(view))
                return;
            names.TryGetValue(view, out var name);
            var line = Describe(view, name);
            if (line != null)
            {
                output.Append(' ', 2 * depth).AppendLine(line);
                depth++;
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                    PrintView(group.GetChildAt(i), names, depth, output);
            }
        }

        private static string Describe(View view, string name)
        {
            var details = new List<string>();
            if (view is ICheckable checkable)
                details.Add(checkable.Checked ? "[x]" : "[ ]");
            if (view is TextView textView)
            {
                var text = textView.Text ?? string.Empty;
                if (view is EditText)
                {
                    details.Add("\"" + OneLine(IsPassword(textView.InputType) ? new string('*', text.Length) : text) + "\"");
                    if (text.Length == 0 && !string.IsNullOrEmpty(textView.Hint))
                        details.Add("hint \"" + OneLine(textView.Hint) + "\"");
                }
                else if (text.Length > 0)
                {
                    details.Add("\"" + OneLine(text) + "\"");
                }
            }
            // A web view shows the address of its page; the page's text, fields and links are its children.
            if (view is Android.Webkit.WebView webView && webView.Url != null)
                details.Add("page " + webView.Url);
            // The window's own content frame holds every screen; it is left out.
            if ((name == null || name == "android:content") && details.Count == 0)
                return null;
            if (!view.Enabled)
                details.Add("(disabled)");
            return (name ?? "-") + "  " + view.GetType().Name + (details.Count == 0 ? string.Empty : "  " + string.Join(" ", details));
        }

        private static bool IsPassword(Android.Text.InputTypes inputType)
        {
            var type = (int)inputType;
            var kind = type & 0xf;
            var variation = type & 0xff0;
            return (kind == 1 && (variation == 0x80 || variation == 0xe0)) || (kind == 2 && variation == 0x10);
        }

        // The visible views that have an id, in screen order, each with its name ("tabLayoutTextView#2" for the
        // second of a name).
        private static List<(View View, string Name)> Named(View root)
        {
            var named = new List<(View, string)>();
            var counts = new Dictionary<string, int>();
            foreach (var view in new[] { root }.Concat(Descendants(root)).Where(ActivityHost.IsVisibleToUser))
            {
                var name = IdName(view.Id);
                if (name == null)
                    continue;
                counts[name] = counts.TryGetValue(name, out var count) ? count + 1 : 1;
                named.Add((view, counts[name] == 1 ? name : name + "#" + counts[name]));
            }
            return named;
        }

        private static IEnumerable<View> Descendants(View view)
        {
            if (!(view is ViewGroup group))
                yield break;
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        // The id's resource name; "android:button1" for the framework's ids.
        private static string IdName(int id)
        {
            var name = ActivityHost.NameOf(id);
            if (name == null)
                return null;
            return ActivityHost.IdOf(name) != id && ActivityHost.IdOf("android:" + name) == id ? "android:" + name.ToLowerInvariant() : name;
        }

        private static string OneLine(string text) => text.Replace("\r", string.Empty).Replace("\n", "\\n");
    }
}
