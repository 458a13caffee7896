// Stand-in for the system parts of the device that the library's services talk to: the
// create-document picker, the print spooler, the application context, and the recreation of an
// activity (as on a configuration change). Tests steer the user's choices through the settable
// statics here.
using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Print;

namespace Android.StandIn {
    public static partial class AndroidDevice {
        static int spoolFileCount;
        /// <summary>
        /// The context of the app itself, as opposed to one of its activities.
        /// </summary>
        public static Context ApplicationContext { get; private set; } = new Context();
        /// <summary>
        /// When set, the user backs out of the create-document picker.
        /// </summary>
        public static bool PickerCancels { get; set; }
        /// <summary>
        /// The last intent a system activity received.
        /// </summary>
        public static Intent LastSystemIntent { get; private set; }
        /// <summary>
        /// How the next print jobs end: Completed, Failed (the printer fails after the document is
        /// spooled) or Canceled (the user cancels in the print dialog).
        /// </summary>
        public static PrintJobState PrintOutcome { get; set; } = PrintJobState.Completed;

        /// <summary>
        /// Destroys and recreates the activity as a configuration change does: its saved state
        /// goes to the new instance's OnCreate, which also gets the results the old one awaited.
        /// The old instance is destroyed before the new one is created. Call on the main thread.
        /// </summary>
        public static Activity Recreate(Activity activity) {
            var state = new Bundle();
            activity.PerformSaveInstanceState(state);
            OnActivityDestroyed(activity);
            var front = CurrentActivity;
            var recreated = Launch((Activity)Activator.CreateInstance(activity.GetType()), activity.Intent, activity.Caller, activity.CallerRequestCode, state);
            if(front != activity) {
                CurrentActivity = front;
                if(front.Caller == activity)
                    front.Caller = recreated;
            }
            return recreated;
        }
        /// <summary>
        /// The chooser wrapping a create-document intent: the user picks the folder of the
        /// device's documents and keeps the suggested title as the name. The device has no other
        /// system activity, so other intents get no answer.
        /// </summary>
        static partial void HandleSystemIntent(Activity caller, Intent intent, int requestCode) {
            var target = intent.Extras?.GetParcelable(Intent.ExtraIntent) as Intent;
            if(intent.Action != Intent.ActionChooser || target?.Action != Intent.ActionCreateDocument)
                return;
            LastSystemIntent = intent;
            if(PickerCancels) {
                DeliverResult(caller, requestCode, Result.Canceled, null);
                return;
            }
            var folder = Directory.CreateDirectory(Path.Combine(StorageDirectory, "Documents")).FullName;
            var path = Path.Combine(folder, target.GetStringExtra(Intent.ExtraTitle));
            File.Create(path).Dispose();
            DeliverResult(caller, requestCode, Result.Ok, new Intent { Data = Android.Net.Uri.Parse(new System.Uri(path).AbsoluteUri) });
        }
        static partial void CreateSystemService(Context context, string name, ref Java.Lang.Object service) {
            if(name == Context.PrintService)
                service = new PrintManager();
        }
        internal static void Spool(PrintJob job, PrintDocumentAdapter adapter) {
            var spooler = new PrintSpooler(job, adapter, PrintOutcome);
            Looper.MainLooper.Post(spooler.Start);
        }
        /// <summary>
        /// Runs one job: layout, then writing to the spool file, each step answered through the
        /// adapter's callbacks and the next one posted to the main looper; then the job's end
        /// state and the adapter's OnFinish.
        /// </summary>
        internal sealed class PrintSpooler {
            readonly PrintJob job;
            readonly PrintDocumentAdapter adapter;
            readonly PrintJobState outcome;
            readonly CancellationSignal cancellationSignal = new CancellationSignal();
            public PrintSpooler(PrintJob job, PrintDocumentAdapter adapter, PrintJobState outcome) {
                this.job = job;
                this.adapter = adapter;
                this.outcome = outcome;
            }
            public void Start() {
                if(outcome == PrintJobState.Canceled)
                    cancellationSignal.Cancel();
                adapter.OnLayout(null, job.Info.Attributes, cancellationSignal, new PrintDocumentAdapter.LayoutResultCallback(this), new Bundle());
            }
            public void LayoutFinished(PrintDocumentInfo info) {
                Looper.MainLooper.Post(() => {
                    var folder = Path.Combine(StorageDirectory, "spool", Interlocked.Increment(ref spoolFileCount).ToString());
                    job.SpoolFile = Path.Combine(Directory.CreateDirectory(folder).FullName, info.Name);
                    File.Create(job.SpoolFile).Dispose();
                    adapter.OnWrite(new[] { PageRange.AllPages }, ParcelFileDescriptor.Open(job.SpoolFile), cancellationSignal, new PrintDocumentAdapter.WriteResultCallback(this));
                });
            }
            public void WriteFinished() => End(outcome == PrintJobState.Failed ? PrintJobState.Failed : PrintJobState.Completed);
            public void End(PrintJobState state) {
                Looper.MainLooper.Post(() => {
                    job.Info.State = state;
                    adapter.OnFinish();
                });
            }
        }
    }
}
