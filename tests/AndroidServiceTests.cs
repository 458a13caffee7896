/*
 * Tests the Android save-file dialog, the activity-result helper and the print service through
 * AndroidDevice, which launches activities, records the last system intent and sets the outcome of
 * the file picker and of print jobs. Each test first launches a plain Activity so the services
 * have a current activity to work from. Tests that change a static AndroidDevice switch put it
 * back in a finally block, so later tests start from the default behaviour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Print;
using Android.StandIn;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Xunit;

namespace DevExpress.Maui.Core.Tests {
    /// <summary>
    /// The "Device" collection disables parallel runs, because these tests share static
    /// AndroidDevice state such as PickerCancels, PrintOutcome and the current activity.
    /// </summary>
    [Collection("Device")]
    public class AndroidServiceTests {
        /// <summary>
        /// Upper bound on every awaited call, so a result that never arrives fails the test instead
        /// of hanging it.
        /// </summary>
        static readonly TimeSpan timeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Touching TestApp.App first makes the app exist before an activity is launched on the
        /// main thread; the print tests use the returned activity to get the PrintManager.
        /// </summary>
        static Activity Launch() {
            _ = TestApp.App;
            return AndroidDevice.RunOnMainThread(() => AndroidDevice.Launch(new Activity(), null, null, 0, null));
        }
        /// <summary>
        /// Location where a document picked in the save dialog is expected to be written.
        /// </summary>
        static string Document(string name) => Path.Combine(AndroidDevice.StorageDirectory, "Documents", name);

        [Fact]
        public async Task SaveWritesWholeStreamToPickedDocument() {
            var service = TestApp.GetService<IDXSaveFileDialogService>();
            Launch();
            // Holds 3000 bytes counting 0 to 255 over and over, since the byte cast wraps 256 to
            // 0. Position is moved to the end, yet the file must equal all of ToArray(), so
            // SaveAsync writes the whole stream whatever its current position.
            var data = new MemoryStream(Enumerable.Range(0, 3000).Select(x => (byte)x).ToArray());
            data.Position = data.Length;
            var mimeTypes = new[] { "application/pdf", "text/plain" };
            // Both MIME types must reach the create-document intent as ExtraMimeTypes, while its
            // Type is "application/pdf", which is the first listed type and also the extension of
            // report.pdf.
            var options = new PickOptions { FileTypes = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>> { [DevicePlatform.Android] = mimeTypes }) };
            Assert.True(await service.SaveAsync(data, "report.pdf", options).WaitAsync(timeout));
            Assert.Equal(data.ToArray(), File.ReadAllBytes(Document("report.pdf")));
            // The last system intent is a chooser, and its ExtraIntent parcelable is the
            // create-document intent built by the service.
            var target = (Intent)AndroidDevice.LastSystemIntent.Extras.GetParcelable(Intent.ExtraIntent);
            Assert.Equal("application/pdf", target.Type);
            Assert.Equal(mimeTypes, target.GetStringArrayExtra(Intent.ExtraMimeTypes));
            // A null stream throws synchronously, before any task exists, which is why the call
            // sits in Assert.Throws with its result discarded rather than being awaited.
            Assert.Throws<ArgumentNullException>(() => { _ = service.SaveAsync(null, "null.pdf", null); });
        }
        [Fact]
        public async Task CanceledPickerSavesNothing() {
            var service = TestApp.GetService<IDXSaveFileDialogService>();
            Launch();
            // While PickerCancels is set, the picker reports a cancel; it is reset in finally so
            // later tests get a normal picker.
            AndroidDevice.PickerCancels = true;
            try {
                // At the service level a cancel becomes a false result, not an exception.
                Assert.False(await service.SaveAsync(new MemoryStream(new byte[] { 1 }), "canceled.txt", null).WaitAsync(timeout));
                var picker = Intent.CreateChooser(new Intent(Intent.ActionCreateDocument), "Select file");
                // At the AsyncActivity level the same kind of cancel surfaces as an
                // OperationCanceledException or a derived type.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => AsyncActivity.RunAsync(picker, 1, null).WaitAsync(timeout));
            } finally {
                AndroidDevice.PickerCancels = false;
            }
            Assert.False(File.Exists(Document("canceled.txt")));
        }

        /// <summary>
        /// Target activity that never finishes by itself: Created counts OnCreate calls and Shown
        /// lets the test thread wait until the activity is up.
        /// </summary>
        public class HoldActivity : Activity {
            public static int Created;
            public static readonly ManualResetEventSlim Shown = new ManualResetEventSlim();
            protected override void OnCreate(Bundle savedInstanceState) {
                Created++;
                Shown.Set();
            }
        }
        [Fact]
        public async Task RecreatedAsyncActivityGetsResultWithoutStartingAgain() {
            Launch();
            // HoldActivity's counters are static and outlive a single test, so they are reset
            // before use.
            HoldActivity.Created = 0;
            HoldActivity.Shown.Reset();
            var results = new List<Result>();
            Activity asyncActivity = null;
            // RunAsync is started on the main thread. The posted callback runs after this block
            // returns, and the activity current at that point is captured as the one RunAsync
            // started to host the request.
            var task = AndroidDevice.RunOnMainThread(() => {
                // Request code 7; the callback records every result code it receives, so a second
                // delivery would show up in results.
                var started = AsyncActivity.RunAsync(new Intent(null, typeof(HoldActivity)), 7, (code, result, data) => results.Add(result));
                Looper.MainLooper.Post(() => asyncActivity = AndroidDevice.CurrentActivity);
                return started;
            });
            // Waits until HoldActivity has been created, so the recreation below happens while the
            // request is still pending.
            Assert.True(HoldActivity.Shown.Wait(timeout));
            // Recreating the hosting activity must not relaunch HoldActivity; Created staying at 1
            // checks this.
            AndroidDevice.RunOnMainThread(() => AndroidDevice.Recreate(asyncActivity));
            var answer = new Intent();
            // Finishing HoldActivity with Ok and a specific Intent sends its result back through
            // the recreated host.
            AndroidDevice.RunOnMainThread(() => {
                var hold = AndroidDevice.CurrentActivity;
                hold.SetResult(Result.Ok, answer);
                hold.Finish();
                return hold;
            });
            // The task yields the very Intent passed to SetResult, and the callback ran exactly
            // once, with Ok.
            Assert.Same(answer, await task.WaitAsync(timeout));
            Assert.Equal(1, HoldActivity.Created);
            Assert.Equal(new[] { Result.Ok }, results);
        }

        [Fact]
        public async Task PrintsFileAndStreamThroughSpooler() {
            var service = TestApp.GetService<IDXPrintService>();
            // The PrintManager keeps its jobs in submission order, which the label and spool
            // checks rely on.
            var manager = (PrintManager)Launch().GetSystemService(Context.PrintService);
            var path = Path.Combine(AndroidDevice.StorageDirectory, "print.pdf");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            // File-path overload; the file's three bytes must end up in the first job's spool
            // file.
            Assert.True(await service.PrintAsync(path, "Job").WaitAsync(timeout));
            // A longer document left in the cache file must not trail the stream's copy.
            File.WriteAllBytes(Path.Combine(FileSystem.CacheDirectory, "printDocument"), new byte[2000]);
            // The stream's position is at its end, yet both bytes are spooled. A name of only
            // whitespace gives the label "Print Document".
            Assert.True(await service.PrintAsync(new MemoryStream(new byte[] { 4, 5 }) { Position = 2 }, " ").WaitAsync(timeout));
            var jobs = manager.PrintJobs;
            Assert.Equal(new[] { "Job", "Print Document" }, jobs.Select(x => x.Info.Label));
            // The second spool holds 2 bytes, not 2000, so the cache file is overwritten to the
            // stream's length, and after printing the cache file no longer exists.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(jobs[0].SpoolFile));
            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(jobs[1].SpoolFile));
            Assert.False(File.Exists(Path.Combine(FileSystem.CacheDirectory, "printDocument")));
        }
        [Fact]
        public async Task PrintFailsOnMissingFileCanceledOrFailedJob() {
            var service = TestApp.GetService<IDXPrintService>();
            var manager = (PrintManager)Launch().GetSystemService(Context.PrintService);
            // A missing file throws synchronously and creates no print job.
            Assert.Throws<FileNotFoundException>(() => { _ = service.PrintAsync(Path.Combine(AndroidDevice.StorageDirectory, "missing.pdf"), "Job"); });
            Assert.Empty(manager.PrintJobs);
            try {
                foreach(var outcome in new[] { PrintJobState.Canceled, PrintJobState.Failed }) {
                    // PrintOutcome sets the final state of each job; both Canceled and Failed make
                    // PrintAsync return false, and Completed is restored in finally.
                    AndroidDevice.PrintOutcome = outcome;
                    Assert.False(await service.PrintAsync(new MemoryStream(new byte[] { 1 }), "Job").WaitAsync(timeout));
                }
            } finally {
                AndroidDevice.PrintOutcome = PrintJobState.Completed;
            }
            // Jobs that did not complete stay in the manager's list with their final states.
            Assert.Equal(new[] { PrintJobState.Canceled, PrintJobState.Failed }, manager.PrintJobs.Select(x => x.Info.State));
        }
    }
}
