// Stand-in for Android's activity types that the library uses.
using System;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.App {
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute { }
    /// <summary>
    /// An activity of the device; starting one for a result and finishing it go through the device.
    /// </summary>
    public class Activity : Context {
        public Intent Intent { get; set; }
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public bool IsFinishing { get; private set; }
        internal Activity Caller { get; set; }
        internal int CallerRequestCode { get; set; }
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }
        /// <summary>
        /// The base OnCreate does nothing here, so a subclass that skips calling it goes unnoticed,
        /// while Android throws SuperNotCalledException in that case.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        public void StartActivityForResult(Intent intent, int requestCode) {
            AndroidDevice.StartActivityForResult(this, intent, requestCode);
        }
        public void SetResult(Result resultCode, Intent data = null) {
            ResultCode = resultCode;
            ResultData = data;
        }
        public void Finish() {
            if(IsFinishing)
                return;
            IsFinishing = true;
            AndroidDevice.OnActivityFinished(this);
        }
    }
}
