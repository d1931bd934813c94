// Plain stand-in for the Xamarin.Forms Android platform that MainActivity uses: the activity base
// class that loads the App, and Forms.Init, which does the platform's part for a headless Xamarin.Forms:
// the platform services (main thread = the phone stand-in's UI thread, timers, the runtime platform),
// the system resources, and the dialogs (Page.DisplayAlert), which go to the phone stand-in's screen.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using GalroTo.Droid.Phone;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
            Screen.Current.Load(application);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool initialized;

        public static void Init(Activity activity, Bundle bundle)
        {
            Device.PlatformServices = new PhonePlatformServices();
            DependencyService.Register<ISystemResourcesProvider, PhoneResources>();
            if (!initialized)
                MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alert) => Screen.Current.Alert(alert));
            initialized = true;
        }
    }

    class PhoneResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    class PhonePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired
        {
            get { return !UiThread.Current.IsCurrent; }
        }

        public string RuntimePlatform
        {
            get { return Device.Android; }
        }

        /// <summary>
        /// Always Light, where Xamarin.Forms on Android follows the phone's night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme
        {
            get { return OSAppTheme.Light; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            UiThread.Current.Post(_ => action(), null);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => UiThread.Current.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker()
        {
            return new PhoneTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)));
        }

        public string GetMD5Hash(string input)
        {
            return GetHash(input);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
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
            return new System.Net.Http.HttpClient().GetStreamAsync(uri);
        }

        /// <summary>
        /// Throws, where Xamarin.Forms on Android gives the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("No isolated storage on the phone stand-in");
        }

        public void OpenUriAction(Uri uri)
        {
            // Only prints the address, where Android starts an activity to open it.
            Screen.Current.Print("[open] " + uri);
        }

        public void QuitApplication()
        {
            Screen.Current.Print("[quit]");
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Gives a fixed 100 by 40 for any view, where Xamarin.Forms measures the native
            // control against the constraints.
            return new SizeRequest(new Size(100, 40));
        }
    }

    /// <summary>
    /// Animation frames every 16 ms on the UI thread while an animation runs.
    /// </summary>
    class PhoneTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer()
        {
            timer = new Timer(_ => UiThread.Current.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
