/*
 * Lets the user pick a save location with the system create-document picker and writes a stream to
 * the chosen location. The picker is launched through AsyncActivity, a short-lived activity that
 * starts a given intent for a result, hands the result to a registered callback and then finishes.
 * The callback turns a canceled result into a null URI, which makes the save return false.
 * Otherwise the stream is copied from its start to the chosen document in 1024-byte chunks.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using DevExpress.Utils;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
namespace DevExpress.Maui.Core.Internal {
	class DXSaveFileDialogService : IDXSaveFileDialogService {
		const int RequestCode = 11002;
		async Task<bool> PlatformSaveAsync(Stream data, string fileName, PickOptions pickOptions) {
			var intent = new Intent(Intent.ActionCreateDocument);
			intent.AddCategory(Intent.CategoryOpenable);
			intent.SetType("*/*");
			// Every file type in the pick options is offered, and the first one also replaces the
			// catch-all type set just above; with no types, any type is allowed.
			var mimeTypes = pickOptions?.FileTypes?.Value?.ToArray();
			if (mimeTypes?.Length > 0) {
				intent.SetType(mimeTypes.First());
				intent.PutExtra(Intent.ExtraMimeTypes, mimeTypes);
			}
			intent.PutExtra(Intent.ExtraTitle, fileName);
			Intent pickerIntent = Intent.CreateChooser(intent, "Select file");
			var tcs = new TaskCompletionSource<global::Android.Net.Uri>();
			PickCore(pickerIntent, tcs);
			var uri = await tcs.Task;
			if (uri == null) return false;
			Platform.CurrentActivity.ContentResolver.OpenFileDescriptor(uri, "w").Close();
			using var pfd = Platform.CurrentActivity.ContentResolver.OpenFileDescriptor(uri, "w");
			using var outputStream = new Java.IO.FileOutputStream(pfd.FileDescriptor);
			if (data.CanSeek) data.Position = 0;
			var buffer = new byte[1024];
			int count;
			while ((count = data.Read(buffer)) > 0)
				await outputStream.WriteAsync(buffer, 0, count);
			outputStream.Close();
			return true;
		}
		static void PickCore(Intent intent, TaskCompletionSource<global::Android.Net.Uri> tcs) {
			// The returned task is not awaited; the result arrives through the callback, which
			// ignores any request code but this service's.
			AsyncActivity.RunAsync(intent, RequestCode, (requestCode, resultCode, data) => {
				if (requestCode != RequestCode) return;
				if (resultCode == Result.Canceled) {
					tcs.SetResult(null);
				} else {
					// A successful result with no intent data still yields a null URI, so the save
					// returns false.
					data ??= new Intent();
					tcs.SetResult(data.Data);
				}
			}).ConfigureAwait(false);
		}
		public Task<bool> SaveAsync(Stream stream, string fileName, PickOptions options) {
			Guard.ArgumentNotNull(stream, nameof(stream));
			return PlatformSaveAsync(stream, fileName, options);
		}
	}
	[Activity]
	public class AsyncActivity : Activity {
		const string launchedExtra = "launched";
		const string actualIntentExtra = "actual_intent";
		const string guidExtra = "guid";
		const string requestCodeExtra = "request_code";
		/// <summary>
		/// Shared by all instances and keyed by a generated GUID string, so a recreated activity
		/// can find its pending task through the id kept in its bundle.
		/// </summary>
		static readonly ConcurrentDictionary<string, ActivityTask> activityTasks = new ConcurrentDictionary<string, ActivityTask>();
		bool launched;
		Intent actualIntent;
		string guid;
		int requestCode;
		public AsyncActivity() { }
		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			// A recreated activity reads its saved state, and a fresh one reads the extras set by
			// RunAsync. Only saved state carries launched as true, so the wrapped intent is
			// started once and not again after recreation.
			var bundle = savedInstanceState ?? Intent?.Extras;
			launched = bundle?.GetBoolean(launchedExtra, false) ?? false;
			// API level 33 and above use the overload that takes the expected class.
			if (OperatingSystem.IsAndroidVersionAtLeast(33)) actualIntent = bundle?.GetParcelable(actualIntentExtra, Java.Lang.Class.FromType(typeof(Intent))) as Intent;
			else actualIntent = bundle?.GetParcelable(actualIntentExtra) as Intent;
			guid = bundle?.GetString(guidExtra);
			requestCode = bundle?.GetInt(requestCodeExtra, -1) ?? -1;
			if (launched == false)
				StartActivityForResult(actualIntent, requestCode);
		}
		protected override void OnSaveInstanceState(Bundle outState) {
			outState.PutBoolean(launchedExtra, true);
			outState.PutParcelable(actualIntentExtra, actualIntent);
			outState.PutString(guidExtra, guid);
			outState.PutInt(requestCodeExtra, requestCode);
			base.OnSaveInstanceState(outState);
		}
		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) {
			base.OnActivityResult(requestCode, resultCode, data);
			// Removing the entry delivers each result at most once. If the id is missing or
			// already removed, no callback runs, but the activity still finishes.
			var activityTask = GetAndRemoveActivityTask(guid);
			if (activityTask != null) {
				// On cancel the callback still runs before the task is canceled. On success, a
				// callback exception faults the task instead of escaping.
				if (resultCode == Result.Canceled) {
					activityTask.OnResult?.Invoke(requestCode, resultCode, data);
					activityTask.TaskCompletionSource.TrySetCanceled();
				} else {
					try {
						data ??= new Intent();
						activityTask.OnResult?.Invoke(requestCode, resultCode, data);
						activityTask.TaskCompletionSource.TrySetResult(data);
					} catch (Exception exc) {
						activityTask.TaskCompletionSource.TrySetException(exc);
					}
				}
			}
			Finish();
		}
		public static Task<Intent> RunAsync(Intent intent, int requestCode, System.Action<int, Result, Intent> onResult) {
			var currentActivity = ActivityStateManager.Default.GetCurrentActivity();
			var activityTask = new ActivityTask(onResult);
			activityTasks[activityTask.Id] = activityTask;
			var requestIntent = new Intent(currentActivity, typeof(AsyncActivity));
			requestIntent.PutExtra(actualIntentExtra, intent);
			requestIntent.PutExtra(guidExtra, activityTask.Id);
			requestIntent.PutExtra(requestCodeExtra, requestCode);
			currentActivity.StartActivityForResult(requestIntent, requestCode);
			return activityTask.TaskCompletionSource.Task;
		}
		static ActivityTask GetAndRemoveActivityTask(string guid) {
			if (string.IsNullOrEmpty(guid))
				return null;
			activityTasks.TryRemove(guid, out ActivityTask value);
			return value;
		}
		class ActivityTask {
			public string Id { get; }
			public TaskCompletionSource<Intent> TaskCompletionSource { get; }
			public System.Action<int, Result, Intent> OnResult { get; }
			public ActivityTask(System.Action<int, Result, Intent> onResult) {
				Id = Guid.NewGuid().ToString();
				TaskCompletionSource = new TaskCompletionSource<Intent>();
				OnResult = onResult;
			}
		}		
	}
}
