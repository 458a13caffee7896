// Stand-in for Android's content, resource and metrics types that the library uses.
using System;
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Android.StandIn;

namespace Android.Content {
    public class Context : Java.Lang.Object {
        public const string PrintService = "print";
        readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Java.Lang.Object GetSystemService(string name) {
            lock(services) {
                if(!services.TryGetValue(name, out var service))
                    services[name] = service = AndroidDevice.CreateSystemService(this, name);
                return service;
            }
        }
    }
    /// <summary>
    /// Opens the documents behind content Uris, which here are files of this machine.
    /// </summary>
    public class ContentResolver : Java.Lang.Object {
        public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode) {
            // Unlike Android, no content provider is asked: the Uri's path is taken as a file on
            // this machine, and any mode containing 'w' creates or empties that file.
            if(mode.Contains('w'))
                File.Create(uri.Path).Dispose();
            else if(!File.Exists(uri.Path))
                throw new FileNotFoundException(uri.Path);
            return new ParcelFileDescriptor(new Java.IO.FileDescriptor(uri.Path));
        }
    }
    public class Intent : Java.Lang.Object {
        public const string ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        readonly List<string> categories = new List<string>();
        public Intent() { }
        public Intent(string action) {
            Action = action;
        }
        /// <summary>
        /// The package context is ignored and only the activity type is kept as Component, whereas
        /// Android builds a ComponentName from both.
        /// </summary>
        public Intent(Context packageContext, Type type) {
            Component = type;
        }
        public string Action { get; set; }
        /// <summary>
        /// The activity type an explicit intent starts.
        /// </summary>
        public Type Component { get; }
        public string Type { get; private set; }
        public Android.Net.Uri Data { get; set; }
        public IReadOnlyList<string> Categories => categories;
        public Bundle Extras { get; private set; }
        Bundle EnsureExtras() => Extras ??= new Bundle();
        public Intent AddCategory(string category) {
            categories.Add(category);
            return this;
        }
        public Intent SetType(string type) {
            Type = type;
            return this;
        }
        public Intent PutExtra(string name, string value) {
            EnsureExtras().PutString(name, value);
            return this;
        }
        public Intent PutExtra(string name, string[] value) {
            EnsureExtras().PutStringArray(name, value);
            return this;
        }
        public Intent PutExtra(string name, int value) {
            EnsureExtras().PutInt(name, value);
            return this;
        }
        public Intent PutExtra(string name, Java.Lang.Object value) {
            EnsureExtras().PutParcelable(name, value);
            return this;
        }
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public string[] GetStringArrayExtra(string name) => Extras?.GetStringArray(name);
        public static Intent CreateChooser(Intent target, string title) {
            return new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        }
    }
}
namespace Android.Content.Res {
    public class Resources : Java.Lang.Object {
        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        /// <summary>
        /// The device's colours by resource id, as its theme and wallpaper set them.
        /// </summary>
        public Dictionary<int, Android.Graphics.Color> Colors { get; } = new Dictionary<int, Android.Graphics.Color>();
        /// <summary>
        /// The theme argument is ignored; colours come only from the Colors table.
        /// </summary>
        public Android.Graphics.Color GetColor(int id, Theme theme) {
            lock(Colors) {
                if(Colors.TryGetValue(id, out var color))
                    return color;
            }
            throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }
        public class Theme : Java.Lang.Object { }
        public class NotFoundException : Exception {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
namespace Android.Util {
    public class DisplayMetrics : Java.Lang.Object {
        /// <summary>
        /// Density starts at 1 and the pixel sizes at 0 until a test sets them; nothing is read
        /// from a real display.
        /// </summary>
        public float Density { get; set; } = 1;
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }
}
