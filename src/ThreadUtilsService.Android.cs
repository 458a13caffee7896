/*
 * Tells whether the caller runs on the Android main looper, and runs actions inline there or
 * queues them on the app dispatcher.
 */
using System;
using Android.OS;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	public static class ThreadUtils {
		public static bool IsMainThread => Looper.MyLooper() == Looper.MainLooper;
		public static void RunSafe(Action action) {
			if(IsMainThread) {
				action();
			} else {
				Application.Current.Dispatcher.Dispatch(action);
			}
		}
	}
	class ThreadUtilsService : Java.Lang.Object, IPlatformThreadUtilsService {
		public bool IsMainThread => Looper.MyLooper() == Looper.MainLooper;
	}
}
