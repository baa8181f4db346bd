// Part of the phone stand-in: the phone itself. It launches the head's launcher activity on the Android stand-in,
// carries out the commands of DESIGN.md section 4 on the pages shown, and prints the screen as text. A test can drive
// it with the same command strings: `new Phone()`, `Start()`, then `Run("tap Sign in")` returns the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android;
using Android.App;
using Java.Interop;
using Plugin.Connectivity;
using Plugin.Messaging;
using Plugin.Toasts;
using Udara.Plugin.XFColorPickerControl;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Forms;

namespace Device
{
    /// <summary>
    /// A phone running the head. Start launches the app; Run carries out one command line and returns the screen.
    /// </summary>
    public partial class Phone : IDisposable
    {
        /// <summary>
        /// How long the main thread must have had nothing to do before the screen is read.
        /// </summary>
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(50);

        /// <summary>
        /// How long the phone waits, while nothing happens on the main thread, for page code that has not finished
        /// (it may wait for the user), for a loading overlay to go, and at most for the app to settle.
        /// </summary>
        static readonly TimeSpan Stalled = TimeSpan.FromSeconds(2);
        static readonly TimeSpan StalledLoading = TimeSpan.FromSeconds(10);
        static readonly TimeSpan MaxSettle = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The app's HTTP requests under way, and when one last started or ended: page code waiting for a server has
        /// not stalled.
        /// </summary>
        static int requests;
        static long lastRequest = Environment.TickCount64;
        static readonly System.Diagnostics.ActivityListener http = new System.Diagnostics.ActivityListener
        {
            ShouldListenTo = source => source.Name == "System.Net.Http",
            Sample = (ref System.Diagnostics.ActivityCreationOptions<System.Diagnostics.ActivityContext> _) => System.Diagnostics.ActivitySamplingResult.AllData,
            ActivityStarted = _ => Request(1),
            ActivityStopped = _ => Request(-1),
        };

        readonly string headAssembly;
        readonly List<string> notices = new List<string>();

        /// <summary>
        /// A phone for the head assembly of that name.
        /// </summary>
        public Phone(string headAssembly = "CalroRaDroid")
        {
            this.headAssembly = headAssembly;
        }

        /// <summary>
        /// Launches the head's [Activity(MainLauncher = true)] class, waits for the app to settle and returns the
        /// screen.
        /// </summary>
        public string Start()
        {
            var launcher = Assembly.Load(headAssembly).GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ToastNotificatorImplementation.Shown += OnToast;
            Launcher.Opened += OnOpened;
            MediaPicker.PhotoCaptured += OnPhoto;
            CrossMessaging.Requested += OnMessaging;
            DeviceHost.Crashed += OnCrash;
            System.Diagnostics.ActivitySource.AddActivityListener(http);
            DeviceHost.SetScreen(() => DeviceHost.Invoke(() => Render(false)));
            DeviceHost.Launch(launcher);
            Settle();
            return Screen();
        }

        /// <summary>
        /// Carries out one command line, waits for the app to settle and returns the screen, after a line with the
        /// command's result or error, if any.
        /// </summary>
        public string Run(string line)
        {
            line = line.Trim();
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            string result;
            try
            {
                result = Execute(verb, rest);
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                result = "error: " + ex.Message;
            }
            Settle();
            return result == null ? Screen() : result + Environment.NewLine + Screen();
        }

        /// <summary>
        /// The screen as text, with the passing messages since the last screen: see Render.
        /// </summary>
        public string Screen()
        {
            try
            {
                return DeviceHost.Invoke(() => Render(true));
            }
            catch (Exception ex)
            {
                return "screen error: " + ex.Message;
            }
        }

        public void Dispose()
        {
            ToastNotificatorImplementation.Shown -= OnToast;
            Launcher.Opened -= OnOpened;
            MediaPicker.PhotoCaptured -= OnPhoto;
            CrossMessaging.Requested -= OnMessaging;
            DeviceHost.Crashed -= OnCrash;
            DeviceHost.SetScreen(null);
        }

        string Execute(string verb, string rest)
        {
            switch (verb)
            {
                case "screen":
                    return null;
                case "tap":
                    return DeviceHost.Invoke(() => Tap(rest));
                case "answer":
                    return DeviceHost.Invoke(() => Answer(rest));
                case "type":
                    return DeviceHost.Invoke(() => TypeText(rest));
                case "toggle":
                    return DeviceHost.Invoke(() => Toggle(rest));
                case "pick":
                    return DeviceHost.Invoke(() => Pick(rest));
                case "refresh":
                    return DeviceHost.Invoke(Refresh);
                case "back":
                    if (!DeviceHost.Invoke(CancelDialog))
                        DeviceHost.PressBack();
                    return null;
                case "scan":
                    return Scan(rest);
                case "network":
                    if (rest != "on" && rest != "off")
                        throw new ArgumentException("network on|off");
                    DeviceHost.Invoke(() => CrossConnectivity.SetConnected(rest == "on"));
                    return null;
                case "gps":
                    var position = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    DeviceHost.SetLocation(double.Parse(position[0], CultureInfo.InvariantCulture), double.Parse(position[1], CultureInfo.InvariantCulture));
                    return null;
                case "invoke":
                    return Invoke(rest);
                case "wait":
                    Thread.Sleep(int.Parse(rest, CultureInfo.InvariantCulture));
                    return null;
                default:
                    throw new ArgumentException("unknown command: " + verb);
            }
        }

        /// <summary>
        /// Waits until the main thread has been quiet for a moment with no page code pending and no loading shown;
        /// pending page code that waits for the user (an open dialog or scanner) or stays stalled does not hold it.
        /// </summary>
        void Settle()
        {
            var deadline = DateTime.UtcNow + MaxSettle;
            while (DateTime.UtcNow < deadline)
            {
                Thread.Sleep(10);
                var idle = DeviceHost.IdleTime;
                if (idle < Quiet)
                    continue;
                var loading = UserDialogs.LoadingText != null;
                var waited = TimeSpan.FromMilliseconds(Math.Min(idle.TotalMilliseconds, Environment.TickCount64 - Interlocked.Read(ref lastRequest)));
                var stalled = Volatile.Read(ref requests) == 0 && waited > (loading ? StalledLoading : Stalled);
                if (!loading && DeviceHost.PendingOperations == 0 || stalled || WaitsForUser())
                    return;
            }
        }

        static void Request(int change)
        {
            Interlocked.Add(ref requests, change);
            Interlocked.Exchange(ref lastRequest, Environment.TickCount64);
        }

        /// <summary>
        /// Whether a dialog or the scanner waits for the user. Read off the main thread, so a page change under way
        /// counts as not waiting.
        /// </summary>
        bool WaitsForUser()
        {
            try
            {
                var platform = Platform;
                return platform != null && (platform.Dialogs.Count > 0 || Page(out _) is ZXingScannerPage);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Back on an open dialog cancels it, as on Android: an alert answers false, an action sheet and a prompt
        /// nothing. False when no dialog is open.
        /// </summary>
        bool CancelDialog()
        {
            switch (Platform?.Dialogs.LastOrDefault())
            {
                case AlertArguments alert:
                    Platform.Answer(alert, false);
                    return true;
                case ActionSheetArguments sheet:
                    Platform.Answer(sheet, null);
                    return true;
                case PromptArguments prompt:
                    Platform.Answer(prompt, null);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Taps the first element shown with that text: a dialog's button, else on the top popup or the page a
        /// toolbar item, button, tappable label or view, or list row; else the first one of that name.
        /// </summary>
        string Tap(string text)
        {
            var items = Layer(out var dialog);
            if (dialog is PromptArguments prompt && text != prompt.Accept && text != prompt.Cancel)
                throw new InvalidOperationException("a prompt is open: answer it");
            if (dialog != null)
                return Answer(text);
            var tappable = items.Where(i => i.Tap != null).ToList();
            var item = Find(tappable, i => i.Texts, text) ?? Find(tappable, i => i.Names, text)
                ?? throw new ArgumentException("nothing to tap: " + text);
            if (!item.Enabled)
                throw new InvalidOperationException(text + " is disabled");
            item.Tap();
            return null;
        }

        /// <summary>
        /// Answers the dialog in front: a button of an alert or action sheet, or a prompt's button or its text.
        /// </summary>
        string Answer(string text)
        {
            Layer(out var dialog);
            var platform = Platform;
            switch (dialog)
            {
                case AlertArguments alert when text == alert.Accept:
                    platform.Answer(alert, true);
                    break;
                case AlertArguments alert when text == alert.Cancel:
                    platform.Answer(alert, false);
                    break;
                case ActionSheetArguments sheet when text == sheet.Cancel || text == sheet.Destruction || sheet.Buttons.Contains(text):
                    platform.Answer(sheet, text);
                    break;
                case PromptArguments prompt when text == prompt.Cancel:
                    platform.Answer(prompt, null);
                    break;
                case PromptArguments prompt when text == prompt.Accept:
                    platform.Answer(prompt, prompt.InitialValue ?? string.Empty);
                    break;
                case PromptArguments prompt:
                    platform.Answer(prompt, text);
                    break;
                case null:
                    throw new InvalidOperationException("no dialog is open");
                default:
                    throw new InvalidOperationException("the dialog has no button " + text);
            }
            return null;
        }

        /// <summary>
        /// Types into an entry, editor or search bar named by x:Name or placeholder, and presses its done or search
        /// key.
        /// </summary>
        string TypeText(string rest)
        {
            var (item, text) = FindNamed(rest, e => e is InputView || e is SearchBar);
            var view = (VisualElement)item.Element;
            if (!view.IsEnabled || (view as InputView)?.IsReadOnly == true)
                throw new InvalidOperationException(rest + ": disabled");
            switch (view)
            {
                case Entry entry:
                    ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, text);
                    ((IEntryController)entry).SendCompleted();
                    break;
                case Editor editor:
                    ((IElementController)editor).SetValueFromRenderer(Editor.TextProperty, text);
                    ((IEditorController)editor).SendCompleted();
                    break;
                case SearchBar searchBar:
                    ((IElementController)searchBar).SetValueFromRenderer(SearchBar.TextProperty, text);
                    ((ISearchBarController)searchBar).OnSearchButtonPressed();
                    break;
            }
            return null;
        }

        string Toggle(string name)
        {
            var (item, _) = FindNamed(name, e => e is Switch || e is CheckBox);
            if (!((VisualElement)item.Element).IsEnabled)
                throw new InvalidOperationException(name + " is disabled");
            if (item.Element is Switch toggle)
                ((IElementController)toggle).SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
            else if (item.Element is CheckBox checkBox)
                ((IElementController)checkBox).SetValueFromRenderer(CheckBox.IsCheckedProperty, !checkBox.IsChecked);
            return null;
        }

        /// <summary>
        /// Picks an item of a picker by its text, or a colour (name or #hex) of a colour picker.
        /// </summary>
        string Pick(string rest)
        {
            var (item, choice) = FindNamed(rest, e => e is Picker || e is ColorPicker);
            if (item.Element is Picker picker)
            {
                var index = picker.Items.IndexOf(choice);
                if (index < 0)
                    index = picker.Items.ToList().FindIndex(i => string.Equals(i, choice, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                    throw new ArgumentException("no item " + choice);
                ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
            }
            else
                ((ColorPicker)item.Element).PickedColor = (Color)new ColorTypeConverter().ConvertFromInvariantString(choice);
            return null;
        }

        /// <summary>
        /// Pulls the first list shown that allows it to refresh, as a pull gesture does.
        /// </summary>
        string Refresh()
        {
            var list = Layer(out _).Select(i => i.Element).OfType<ListView>()
                .FirstOrDefault(l => l.IsPullToRefreshEnabled && l.IsEnabled && !l.IsRefreshing)
                ?? throw new InvalidOperationException("no list to refresh");
            ((IElementController)list).SetValueFromRenderer(ListView.IsRefreshingProperty, true);
            ((IListViewController)list).SendRefreshing();
            return null;
        }

        /// <summary>
        /// Shows the code to the scanner page shown; the result arrives off the main thread, as from the camera.
        /// </summary>
        string Scan(string code)
        {
            var scanner = DeviceHost.Invoke(() => Page(out _) as ZXingScannerPage)
                ?? throw new InvalidOperationException("no scanner is open");
            if (!Task.Run(() => scanner.RaiseScanResult(code)).Result)
                throw new InvalidOperationException("the scanner is not scanning");
            return null;
        }

        /// <summary>
        /// Calls the [Java.Interop.Export] method of that name on the activity in front, with the arguments converted
        /// to its parameter types (the last one takes the rest of the line), and gives its return value.
        /// </summary>
        string Invoke(string rest)
        {
            var parts = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var activity = DeviceHost.CurrentActivity ?? throw new InvalidOperationException("the app is closed");
            var method = activity.GetType().GetMethods()
                .FirstOrDefault(m => m.GetCustomAttribute<ExportAttribute>()?.Name == parts[0])
                ?? throw new ArgumentException("no exported method " + parts[0]);
            var parameters = method.GetParameters();
            var values = parts.Length > 1 ? parts[1].Split(' ', Math.Max(1, parameters.Length), StringSplitOptions.RemoveEmptyEntries) : new string[0];
            if (values.Length != parameters.Length)
                throw new ArgumentException(parts[0] + " takes " + parameters.Length + " argument(s)");
            var arguments = parameters.Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            var result = DeviceHost.Invoke(() => method.Invoke(activity, arguments));
            return method.ReturnType == typeof(void) ? null : "=> " + (result ?? "null");
        }

        /// <summary>
        /// Finds an item whose name (in any case) starts the text; the longest name wins, then the one in the same
        /// case, and the rest of the text is returned.
        /// </summary>
        (Item, string) FindNamed(string text, Func<Element, bool> kind)
        {
            var found = Layer(out _).Where(i => kind(i.Element))
                .SelectMany(i => i.Names.Where(n => !string.IsNullOrEmpty(n)).Select(n => (item: i, name: n)))
                .Where(c => text.Equals(c.name, StringComparison.OrdinalIgnoreCase) || text.StartsWith(c.name + " ", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(c => c.name.Length)
                .ThenByDescending(c => text.StartsWith(c.name, StringComparison.Ordinal))
                .FirstOrDefault();
            if (found.item == null)
                throw new ArgumentException("nothing named " + text);
            return (found.item, text.Substring(found.name.Length).Trim());
        }

        static Item Find(IEnumerable<Item> items, Func<Item, IEnumerable<string>> texts, string text)
        {
            var list = items.ToList();
            return list.FirstOrDefault(i => texts(i).Contains(text))
                ?? list.FirstOrDefault(i => texts(i).Any(t => string.Equals(t, text, StringComparison.OrdinalIgnoreCase)));
        }

        void OnToast(string title, string description) => Notice("toast: " + title + ": " + description);

        void OnOpened(Uri uri) => Notice("opened: " + uri);

        void OnPhoto(string path) => Notice("photo: " + path);

        void OnMessaging(string request) => Notice("messaging: " + request);

        void OnCrash(Exception ex) => Notice("crash: " + ex.GetType().Name + ": " + ex.Message);

        /// <summary>
        /// Keeps a passing message (toast, opened URI, photo, call, SMS or e-mail, crash) for the next screen.
        /// </summary>
        void Notice(string text)
        {
            lock (notices)
                notices.Add(text);
        }
    }
}
