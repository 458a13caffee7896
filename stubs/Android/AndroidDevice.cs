// Stand-in for the Android device and the host around the app: its main thread with a MAUI
// dispatcher, its display, the Essentials parts that MAUI's portable build leaves unimplemented,
// and the starting and finishing of activities. Not a rebuild of Android: only what the library's
// jobs need, done for real.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace Android.StandIn {
    public static partial class AndroidDevice {
        static readonly object sync = new object();
        static LooperDispatcher dispatcher;
        static DeviceDisplayImplementation display;
        public static IDispatcher Dispatcher => dispatcher;
        /// <summary>
        /// The folder that stands for the device's storage: its cache and the documents it creates.
        /// </summary>
        public static string StorageDirectory { get; private set; }
        /// <summary>
        /// The activity in front: the last one created that has not finished.
        /// </summary>
        public static Activity CurrentActivity { get; private set; }

        /// <summary>
        /// Boots the device once: the main looper thread with its dispatcher, the display, the
        /// wallpaper palette, and Essentials' file system, display and device info.
        /// </summary>
        public static void Start() {
            lock(sync) {
                if(dispatcher != null)
                    return;
                StorageDirectory = Directory.CreateTempSubdirectory("android-device-").FullName;
                Directory.CreateDirectory(Path.Combine(StorageDirectory, "cache"));
                dispatcher = new LooperDispatcher(Looper.StartMainLooper());
                DispatcherProvider.SetCurrent(new LooperDispatcherProvider());
                display = new DeviceDisplayImplementation();
                SetEssentials(typeof(FileSystem), new FileSystemImplementation());
                SetEssentials(typeof(DeviceDisplay), display);
                SetEssentials(typeof(DeviceInfo), new DeviceInfoImplementation());
                SetDisplay(1080, 2400, 2.625f);
                SetPalette(0xFFFFFFFF, 0xFFF0F4FF, 0xFFD8E2FF, 0xFFADC6FF, 0xFF83A9F9, 0xFF678EDC, 0xFF4D74C0, 0xFF335BA5);
            }
        }
        static void SetEssentials(Type type, object implementation) {
            type.GetMethod("SetCurrent", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { implementation });
        }
        /// <summary>
        /// Changes the display as a rotation or a new screen would, raising Essentials' event.
        /// </summary>
        public static void SetDisplay(int widthPixels, int heightPixels, float density) {
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            metrics.WidthPixels = widthPixels;
            metrics.HeightPixels = heightPixels;
            metrics.Density = density;
            display.SetMainDisplayInfo(new DisplayInfo(widthPixels, heightPixels, density,
                widthPixels > heightPixels ? DisplayOrientation.Landscape : DisplayOrientation.Portrait, DisplayRotation.Rotation0));
        }
        /// <summary>
        /// Runs the function on the main thread and waits for its result.
        /// </summary>
        public static T RunOnMainThread<T>(Func<T> func) {
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Looper.MainLooper.Post(() => {
                try {
                    tcs.SetResult(func());
                } catch(Exception e) {
                    tcs.SetException(e);
                }
            });
            return tcs.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Creates the activity an intent names on the main thread and runs its OnCreate; an intent
        /// with an action goes to the system activity that handles it.
        /// </summary>
        internal static void StartActivityForResult(Activity caller, Intent intent, int requestCode) {
            Looper.MainLooper.Post(() => {
                if(intent.Component != null)
                    Launch((Activity)Activator.CreateInstance(intent.Component), intent, caller, requestCode, null);
                else
                    HandleSystemIntent(caller, intent, requestCode);
            });
        }
        /// <summary>
        /// Makes the activity the current one and runs its OnCreate with the given saved state.
        /// </summary>
        public static Activity Launch(Activity activity, Intent intent, Activity caller, int requestCode, Bundle savedInstanceState) {
            activity.Intent = intent;
            activity.Caller = caller;
            activity.CallerRequestCode = requestCode;
            CurrentActivity = activity;
            activity.PerformCreate(savedInstanceState);
            OnActivityCreated(activity, savedInstanceState);
            return activity;
        }
        static partial void OnActivityCreated(Activity activity, Bundle savedInstanceState);
        static partial void OnActivityDestroyed(Activity activity);
        static partial void HandleSystemIntent(Activity caller, Intent intent, int requestCode);
        /// <summary>
        /// Returns to the caller, which gets the finished activity's result; then the finished
        /// activity is destroyed.
        /// </summary>
        internal static void OnActivityFinished(Activity activity) {
            if(CurrentActivity == activity)
                CurrentActivity = activity.Caller;
            activity.Caller?.PerformActivityResult(activity.CallerRequestCode, activity.ResultCode, activity.ResultData);
            OnActivityDestroyed(activity);
        }
        /// <summary>
        /// Delivers a system activity's result to the activity that asked for it.
        /// </summary>
        internal static void DeliverResult(Activity caller, int requestCode, Result resultCode, Intent data) {
            Looper.MainLooper.Post(() => caller.PerformActivityResult(requestCode, resultCode, data));
        }
        internal static Java.Lang.Object CreateSystemService(Context context, string name) {
            Java.Lang.Object service = null;
            CreateSystemService(context, name, ref service);
            return service;
        }
        static partial void CreateSystemService(Context context, string name, ref Java.Lang.Object service);

        class LooperDispatcherProvider : IDispatcherProvider {
            public IDispatcher GetForCurrentThread() => dispatcher;
        }
        class LooperDispatcher : IDispatcher {
            readonly Looper looper;
            public LooperDispatcher(Looper looper) {
                this.looper = looper;
            }
            public bool IsDispatchRequired => Looper.MyLooper() != looper;
            public bool Dispatch(Action action) {
                looper.Post(action);
                return true;
            }
            public bool DispatchDelayed(TimeSpan delay, Action action) {
                Task.Delay(delay).ContinueWith(_ => looper.Post(action));
                return true;
            }
            public IDispatcherTimer CreateTimer() => new LooperTimer(this);
        }
        class LooperTimer : IDispatcherTimer {
            readonly LooperDispatcher owner;
            Timer timer;
            public LooperTimer(LooperDispatcher owner) {
                this.owner = owner;
            }
            public TimeSpan Interval { get; set; }
            public bool IsRepeating { get; set; } = true;
            public bool IsRunning => timer != null;
            public event EventHandler Tick;
            public void Start() {
                Stop();
                timer = new Timer(_ => owner.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
            }
            void OnTick() {
                if(!IsRepeating)
                    Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }
            public void Stop() {
                timer?.Dispose();
                timer = null;
            }
        }
        class FileSystemImplementation : IFileSystem {
            public string CacheDirectory => Path.Combine(StorageDirectory, "cache");
            public string AppDataDirectory => StorageDirectory;
            public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
            public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
        }
        class DeviceDisplayImplementation : IDeviceDisplay {
            public bool KeepScreenOn { get; set; }
            public DisplayInfo MainDisplayInfo { get; private set; }
            public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
            public void SetMainDisplayInfo(DisplayInfo info) {
                if(MainDisplayInfo == info)
                    return;
                MainDisplayInfo = info;
                MainDisplayInfoChanged?.Invoke(null, new DisplayInfoChangedEventArgs(info));
            }
        }
        class DeviceInfoImplementation : IDeviceInfo {
            public string Model => "Stand-in";
            public string Manufacturer => "Stand-in";
            public string Name => "Stand-in";
            public string VersionString => ((int)Build.VERSION.SdkInt).ToString();
            public Version Version => new Version((int)Build.VERSION.SdkInt, 0);
            public DevicePlatform Platform => DevicePlatform.Android;
            public DeviceIdiom Idiom => DeviceIdiom.Phone;
            public DeviceType DeviceType => DeviceType.Virtual;
        }
    }
}
