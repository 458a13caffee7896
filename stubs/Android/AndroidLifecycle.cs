// Stand-in for MAUI's Android lifecycle events, which its portable build lacks: the activity-created
// and activity-destroyed events that an app's start subscribes to and the device raises.
using System;
using Android.App;
using Android.OS;

namespace Microsoft.Maui.LifecycleEvents {
    public static class AndroidLifecycle {
        public delegate void OnCreate(Activity activity, Bundle savedInstanceState);
        public delegate void OnDestroy(Activity activity);
    }
    public interface IAndroidLifecycleBuilder : ILifecycleBuilder { }
    public static class AndroidLifecycleExtensions {
        /// <summary>
        /// Lets the delegate subscribe to the Android events; they are added to the app's lifecycle
        /// events under their delegate type's name, as the device invokes them.
        /// </summary>
        public static ILifecycleBuilder AddAndroid(this ILifecycleBuilder builder, Action<IAndroidLifecycleBuilder> configureDelegate) {
            configureDelegate(new AndroidLifecycleBuilder(builder));
            return builder;
        }
        public static IAndroidLifecycleBuilder OnCreate(this IAndroidLifecycleBuilder lifecycle, AndroidLifecycle.OnCreate del) {
            lifecycle.AddEvent(nameof(AndroidLifecycle.OnCreate), del);
            return lifecycle;
        }
        public static IAndroidLifecycleBuilder OnDestroy(this IAndroidLifecycleBuilder lifecycle, AndroidLifecycle.OnDestroy del) {
            lifecycle.AddEvent(nameof(AndroidLifecycle.OnDestroy), del);
            return lifecycle;
        }

        class AndroidLifecycleBuilder : IAndroidLifecycleBuilder {
            readonly ILifecycleBuilder builder;
            public AndroidLifecycleBuilder(ILifecycleBuilder builder) {
                this.builder = builder;
            }
            public void AddEvent<TDelegate>(string eventName, TDelegate action) where TDelegate : Delegate => builder.AddEvent(eventName, action);
        }
    }
}
