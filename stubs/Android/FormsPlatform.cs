// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init,
// FormsAppCompatActivity and ViewRenderer, with the services a real platform gives Xamarin.Forms:
// Device.PlatformServices reporting "Android" on the main looper, the system resources, the
// phone's storage for Application.Properties (a file in the folder of the setting PHONE_STORAGE),
// the [Dependency]/[ExportRenderer] registrations, alerts, opened addresses, and the screen: the
// page in front, appearing and disappearing, platform-enabled, with the exported renderer of each
// shown view created.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        static bool s_registered;

        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices(Looper.MainLooper);
            if (s_registered)
                return;
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PhoneStorage>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            // Alerts are only queued in Screen.Alerts and stay unanswered until Screen.Answer,
            // where the real platform shows an Android dialog.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, args) => Screen.Alerts.Add(args));
            s_registered = true;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>Shows the app's MainPage, then sends OnStart, as Android does.</summary>
        protected void LoadApplication(Application application)
        {
            Screen.Load(application);
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);

        global::Android.Views.View NativeView { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer() : base(Forms.Context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        global::Android.Views.View IVisualElementRenderer.NativeView => Control;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        /// <summary>
        /// Only stores the control; the real ViewRenderer also adds it as the renderer's child
        /// view, so nothing here is laid out or drawn.
        /// </summary>
        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }
    }

    public abstract class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
    }

    /// <summary>
    /// The phone's screen: the page in front, its alerts and what it handed to other apps.
    /// </summary>
    public static class Screen
    {
        static readonly ConditionalWeakTable<Element, IVisualElementRenderer> Renderers = new ConditionalWeakTable<Element, IVisualElementRenderer>();

        public static Application Application { get; private set; }

        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();

        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        /// <summary>The page drawn in front: the top of the navigation stack, or the MainPage.</summary>
        public static Page Front { get; private set; }

        static Page Top()
        {
            var page = Application?.MainPage;
            while (page is NavigationPage navigation && navigation.CurrentPage != null)
                page = navigation.CurrentPage;
            return page;
        }

        internal static void Load(Application application)
        {
            Application = application;
            Alerts.Clear();
            Front = null;
            var looper = Looper.MainLooper;
            if (application.MainPage is NavigationPage navigation)
            {
                navigation.PushRequested += (sender, e) => e.Task = Transaction(looper);
                navigation.PopRequested += (sender, e) => e.Task = Transaction(looper);
            }
            looper.Idle += Draw;
            looper.Post(application.SendStart);
        }

        /// <summary>A page change on the screen ends on the looper's next turn.</summary>
        static Task<bool> Transaction(Looper looper)
        {
            var done = new TaskCompletionSource<bool>();
            looper.Post(() => done.SetResult(true));
            return done.Task;
        }

        /// <summary>A finger on the button or toolbar item with this text.</summary>
        public static void Tap(string text)
        {
            Touch(() =>
            {
                var item = Front.ToolbarItems.FirstOrDefault(t => t.Text == text);
                if (item != null)
                    ((IMenuItemController)item).Activate();
                else
                    Visible<Button>().First(b => b.Text == text).SendClicked();
            });
        }

        /// <summary>A finger on the row numbered from 1 over the lists shown.</summary>
        public static void TapRow(int number)
        {
            Touch(() =>
            {
                var rows = Visible<ListView>().SelectMany(l => Enumerable.Range(0, l.TemplatedItems.Count).Select(i => (list: l, index: i))).ToList();
                var (list, index) = rows[number - 1];
                list.NotifyRowTapped(index, list.TemplatedItems[index]);
            });
        }

        /// <summary>A finger on the tappable image numbered from 1.</summary>
        public static void TapImage(int number)
        {
            Touch(() =>
            {
                var image = TappableImages().ElementAt(number - 1);
                foreach (var recognizer in image.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    recognizer.SendTapped(image);
            });
        }

        /// <summary>Types into the page's entry, then presses done.</summary>
        public static void Type(string text)
        {
            Touch(() =>
            {
                var entry = Visible<Entry>().First();
                entry.Text = text;
                entry.SendCompleted();
            });
        }

        public static void SelectTab(int number)
        {
            Touch(() =>
            {
                var tabbed = (TabbedPage)Front;
                tabbed.CurrentPage = tabbed.Children[number - 1];
            });
        }

        /// <summary>The device's back button; false when the app did not handle it and closes.</summary>
        public static bool Back()
        {
            return Looper.MainLooper.Run(() => Application.MainPage.SendBackButtonPressed());
        }

        /// <summary>Answers the first alert with its accept (true) or cancel (false) button.</summary>
        public static void Answer(bool accept)
        {
            Touch(() =>
            {
                var alert = Alerts[0];
                Alerts.RemoveAt(0);
                alert.SetResult(accept);
            });
        }

        public static IEnumerable<Image> TappableImages()
        {
            return Visible<Image>().Where(IsTappable);
        }

        public static bool IsTappable(Image image)
        {
            return image.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        }

        public static IEnumerable<T> Visible<T>() where T : VisualElement
        {
            return Shown(Front).OfType<T>();
        }

        static void Touch(Action action)
        {
            Looper.MainLooper.Run(action);
        }

        public static IVisualElementRenderer RendererOf(Element element)
        {
            return Renderers.TryGetValue(element, out var renderer) ? renderer : null;
        }

        /// <summary>The elements drawn for a page, in order, without the hidden ones: a tabbed page
        /// shows its current tab and a list view its rows.</summary>
        public static IEnumerable<Element> Shown(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in Children(element))
                foreach (var shown in Shown(child))
                    yield return shown;
        }

        public static List<Element> Children(Element element)
        {
            IEnumerable<Element> children;
            if (element is TabbedPage tabbed)
                children = new Element[] { tabbed.CurrentPage };
            else if (element is ListView list)
                children = Enumerable.Range(0, list.TemplatedItems.Count).Select(i => list.TemplatedItems[i]);
            else if (element is ViewCell cell)
                children = new Element[] { cell.View };
            else
                children = element.LogicalChildren;
            return children.Where(c => c != null).ToList();
        }

        static void Draw()
        {
            var front = Top();
            if (front == null)
                return;
            if (front != Front)
            {
                Front?.SendDisappearing();
                Front = front;
                front.SendAppearing();
            }
            Application.MainPage.IsPlatformEnabled = true;
            foreach (var visual in Shown(front).OfType<VisualElement>().ToList())
            {
                visual.IsPlatformEnabled = true;
                // Only views with an exported renderer get one, once each, when the looper goes
                // idle; the real Android platform builds a renderer, built-in or exported, for
                // every view it shows.
                if (RendererOf(visual) == null && Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(visual) is IVisualElementRenderer renderer)
                {
                    Renderers.Add(visual, renderer);
                    renderer.SetElement(visual);
                }
            }
        }
    }

    class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        readonly Looper _looper;

        public AndroidPlatformServices(Looper looper)
        {
            _looper = looper;
        }

        public bool IsInvokeRequired => !_looper.IsCurrentThread;

        /// <summary>
        /// Always Unspecified, where the real platform reports Light or Dark from the phone's UI
        /// mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            _looper.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new LooperTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public string GetMD5Hash(string input)
        {
            // Gives the SHA-256 hex digest of GetHash, where Xamarin.Forms computes an MD5 hash
            // here.
            return GetHash(input);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            // The cancellation token is ignored, where the real platform passes it to its request.
            return Http.GetStreamAsync(uri);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new PhoneStorage();
        }

        public void OpenUriAction(Uri uri)
        {
            // Only records the address, where the real platform starts an Android activity to view
            // it.
            Screen.OpenedUris.Add(uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // Ticks come from a thread-pool timer and are posted to the looper, so a slow callback
            // can have later ticks queued behind it; Android's handler schedules the next tick
            // only after a callback returns.
            timer = new Timer(_ => _looper.Post(() => { if (!callback()) timer.Dispose(); }), null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures 0 by 0, where the real platform measures the native view.
            return new SizeRequest(new Size(0, 0));
        }

        /// <summary>Nothing on this screen animates.</summary>
        sealed class LooperTicker : Ticker
        {
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // An empty dictionary, where the real provider supplies the styles behind
            // Device.Styles.
            return new ResourceDictionary();
        }
    }

    /// <summary>The phone's storage, the folder of the setting PHONE_STORAGE: Application.Properties
    /// in a file, and the app's own files.</summary>
    class PhoneStorage : IDeserializer, IIsolatedStorageFile
    {
        static string Folder(string path)
        {
            var folder = Environment.GetEnvironmentVariable("PHONE_STORAGE");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mboss-phone");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, path);
        }

        static string PropertiesFile()
        {
            return Folder("properties.json");
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Folder(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Folder(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Folder(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Folder(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Folder(path), mode, access, share));
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var file = PropertiesFile();
            // Through Json.NET, whole numbers come back as long and nested objects as JObject, so
            // a stored int is not an int when read again; Xamarin.Forms stores properties with a
            // DataContract serializer that restores their types.
            IDictionary<string, object> properties = File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file))
                : new Dictionary<string, object>();
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(PropertiesFile(), JsonConvert.SerializeObject(properties));
            return Task.CompletedTask;
        }
    }
}
