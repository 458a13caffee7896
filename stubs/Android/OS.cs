// Stand-in for Android's OS types that the library uses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS {
    public enum BuildVersionCodes { Lollipop = 21, M = 23, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33, UpsideDownCake = 34 }
    public static class Build {
        public static class VERSION {
            /// <summary>
            /// The device's API level; a test may set another.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
        }
    }
    /// <summary>
    /// Keys and values, as an activity's extras and saved state hold them.
    /// </summary>
    public class Bundle : Java.Lang.Object {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public bool ContainsKey(string key) => values.ContainsKey(key);
        T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public void PutStringArray(string key, string[] value) => values[key] = value;
        public void PutParcelable(string key, Java.Lang.Object value) => values[key] = value;
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public string GetString(string key) => Get<string>(key, null);
        public string[] GetStringArray(string key) => Get<string[]>(key, null);
        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
        public Java.Lang.Object GetParcelable(string key, Java.Lang.Class clazz) {
            var value = GetParcelable(key);
            return value != null && clazz.Type.IsInstanceOfType(value) ? value : null;
        }
    }
    /// <summary>
    /// A thread's message loop. The main looper runs on the device's main thread.
    /// </summary>
    public sealed class Looper : Java.Lang.Object {
        [ThreadStatic]
        static Looper current;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        public static Looper MainLooper { get; private set; }
        public Thread Thread { get; private set; }
        Looper() { }
        public static Looper MyLooper() => current;
        public void Post(Action action) => queue.Add(action);
        /// <summary>
        /// Starts the main thread with its looper, once.
        /// </summary>
        internal static Looper StartMainLooper() {
            var looper = new Looper();
            var started = new ManualResetEventSlim();
            looper.Thread = new Thread(() => {
                current = looper;
                started.Set();
                foreach(var action in looper.queue.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true, Name = "main" };
            looper.Thread.Start();
            started.Wait();
            MainLooper = looper;
            return looper;
        }
    }
    /// <summary>
    /// A file handed between processes, here a file of this machine.
    /// </summary>
    public class ParcelFileDescriptor : Java.Lang.Object {
        public Java.IO.FileDescriptor FileDescriptor { get; }
        public ParcelFileDescriptor(Java.IO.FileDescriptor fileDescriptor) {
            FileDescriptor = fileDescriptor;
        }
        public static ParcelFileDescriptor Open(string path) => new ParcelFileDescriptor(new Java.IO.FileDescriptor(path));
        /// <summary>
        /// Closing does nothing in this stub, unlike Android, where Close releases the file
        /// descriptor.
        /// </summary>
        public void Close() { }
    }
    public class CancellationSignal : Java.Lang.Object {
        public bool IsCanceled { get; private set; }
        public void Cancel() => IsCanceled = true;
    }
}
