// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android), which the
// netstandard Xamarin.Forms lacks. Forms.Init sets the platform services and registers the
// [assembly: ExportRenderer] and [assembly: Dependency] attributes; the activity shows the
// application's pages, raises their appearing events and keeps the alerts and sheets they ask for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Android.Content.Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Context = activity;
            // The idiom is always Phone in this stub, while Xamarin.Forms picks Phone or Tablet
            // from the device's screen.
            Device.SetIdiom(TargetIdiom.Phone);
            Device.PlatformServices = new AndroidPlatformServices(Looper.MainLooper ?? Looper.Prepare());
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary here, so Device.Styles keys find no platform styles, unlike
        /// Xamarin.Forms, which supplies them from the Android theme.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        readonly Looper _looper;

        public AndroidPlatformServices(Looper looper) => _looper = looper;

        /// <summary>
        /// The phone's own light or dark setting.
        /// </summary>
        public static OSAppTheme PhoneTheme { get; set; } = OSAppTheme.Light;

        public bool IsInvokeRequired => Thread.CurrentThread != _looper.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => PhoneTheme;

        public void BeginInvokeOnMainThread(Action action) => _looper.Post(_ => action(), null);

        public Ticker CreateTicker() => new LooperTicker(_looper);

        public System.Reflection.Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Large => 22,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => 16
        };

        /// <summary>
        /// Every name gives Color.Default in this stub, unlike Xamarin.Forms, which returns
        /// Android's named system colours.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            new AppStorage(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "isolated"));

        /// <summary>
        /// Only writes the link to the console, while Xamarin.Forms starts an Android view intent
        /// to open it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[browser] {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _looper.Post(__ =>
            {
                if (!callback()) timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        /// <summary>
        /// A text is as wide as its characters at half its font size; other views take 40x40.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Sizes are estimated from text length and font size, unlike Xamarin.Forms, which
            // measures the native view through its renderer. For example, "Hello" at font size 20
            // gives 50 wide by 30 high.
            var (text, fontSize) = view switch
            {
                Label l => (l.Text, l.FontSize),
                Button b => (b.Text, b.FontSize),
                Entry e => (e.Text ?? e.Placeholder, e.FontSize),
                _ => (null, 0d)
            };
            if (text == null) return new SizeRequest(new Size(40, 40));
            return new SizeRequest(new Size(Math.Min(text.Length * fontSize / 2, widthConstraint), fontSize * 1.5));
        }

        sealed class LooperTicker : Ticker
        {
            readonly Looper _looper;
            Timer _timer;

            public LooperTicker(Looper looper) => _looper = looper;

            protected override void EnableTimer() =>
                _timer = new Timer(_ => _looper.Post(__ => SendSignals(), null), null, 16, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }
    }

    /// <summary>
    /// The app's private files (the image cache) in a folder of the user's.
    /// </summary>
    public class AppStorage : IIsolatedStorageFile
    {
        readonly string _root;

        public AppStorage(string root) => _root = root;

        string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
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

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        /// <summary>
        /// The native view that stands on the screen for the element.
        /// </summary>
        object View { get; }

        void SetElement(VisualElement element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View where TNativeView : class
    {
        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        object IVisualElementRenderer.View => Control;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    /// <summary>
    /// Shows the application: one page at a time, with its alerts, sheets and native renderers.
    /// </summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        static readonly object Subscriber = new object();

        /// <summary>
        /// The screen is fixed at 411 by 823 units in this stub, while Xamarin.Forms lays pages out
        /// to the device's actual window.
        /// </summary>
        public static readonly Rectangle Screen = new Rectangle(0, 0, 411, 823);

        /// <summary>
        /// The alerts and action sheets the app is waiting on, oldest first.
        /// </summary>
        public static List<object> Popups { get; } = new List<object>();

        public Application Application { get; private set; }

        public bool IsFinished { get; private set; }

        Page _shownPage;

        protected void LoadApplication(Application application)
        {
            Application = application;
            Application.Current = application;
            Popups.Clear();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName);
            // Alerts and action sheets are only queued in Popups and never shown as dialogs, so a
            // page awaiting DisplayAlert waits until something sets the queued arguments' result.
            // Xamarin.Forms instead shows an Android dialog and sets the result from the user's
            // choice.
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (_, args) => Popups.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (_, args) => Popups.Add(args));
            application.MainPage.IsPlatformEnabled = true;
            application.MainPage.Layout(Screen);
            application.SendStart();
            ShowCurrentPage();
        }

        public Page CurrentPage => Application.MainPage is Shell shell ? shell.CurrentPage : Application.MainPage;

        /// <summary>
        /// Brings the page that navigation has made current onto the screen, as the platform
        /// does after each change. Returns false when the screen already shows it.
        /// </summary>
        public bool ShowCurrentPage()
        {
            var page = CurrentPage;
            if (page == _shownPage) return false;
            _shownPage?.SendDisappearing();
            _shownPage = page;
            if (page == null) return true;
            page.IsPlatformEnabled = true;
            page.Layout(Screen);
            page.SendAppearing();
            return true;
        }

        /// <summary>
        /// Android's back button: the app handles it first, else the activity finishes.
        /// </summary>
        public void OnBackPressed()
        {
            if (Application.MainPage is Shell shell && shell.FlyoutIsPresented)
                shell.FlyoutIsPresented = false;
            else if (!Application.MainPage.SendBackButtonPressed())
            {
                _shownPage?.SendDisappearing();
                Application.SendSleep();
                IsFinished = true;
            }
        }

        /// <summary>
        /// The renderer exported for the element's type, made once per element; null where none
        /// is exported.
        /// </summary>
        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            if (Renderers.TryGetValue(element, out var renderer)) return renderer;
            var type = Registrar.Registered.GetHandlerType(element.GetType());
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type)) return null;
            renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
            renderer.SetElement(element);
            Renderers.Add(element, renderer);
            return renderer;
        }
    }
}
