/*
 * Prints a file or stream through the Android print framework by handing its bytes to a print
 * adapter that writes them unchanged as the document. A stream is first copied to a cache file.
 * Both overloads then check that the file can be opened, fill in a default job title and start a
 * print job. The call waits for the job to leave the created state and then for the adapter's
 * finish callback, and reports success unless the job ended canceled or failed.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Print;
using DevExpress.Utils;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
namespace DevExpress.Maui.Core.Internal {
	class DXPrintService : IDXPrintService {
		const string printDocumentName = "printDocument";
		const string defaultPrintJobTitle = "Print Document";
		async Task<bool> PlatformPrintAsync(string filePath, string jobTitle) {
			var printManager = (PrintManager)Platform.CurrentActivity.GetSystemService(Context.PrintService);
			var creationTaskSource = new TaskCompletionSource();
			using var inputStream = File.OpenRead(filePath);
			var data = new byte[inputStream.Length];
			inputStream.Read(data, 0, data.Length);
			inputStream.Close();
			var adapter = new PdfAdapter(data) { CompletionSource = creationTaskSource };
			var printJob = printManager.Print(jobTitle, adapter, null);
			await WaitPrintJobExecution(printJob);
			// The adapter completes the task in OnFinish, when the framework is done with the job.
			await creationTaskSource.Task;
			return printJob.Info.State != PrintJobState.Canceled && printJob.Info.State != PrintJobState.Failed;
		}
		/// <summary>
		/// Checks every 20 ms, and returns at once if the job has already moved past Created.
		/// </summary>
		async Task WaitPrintJobExecution(PrintJob printJob) {
			while (printJob.Info.State == PrintJobState.Created) await Task.Delay(20);
		}
		public async Task<bool> PrintAsync(Stream stream, string printJobTitle) {
			Guard.ArgumentNotNull(stream, nameof(stream));
			if (stream.CanSeek) stream.Position = 0;
			// The cache file has a fixed name and is removed in the finally block whether printing
			// succeeds or throws.
			var createdFilePath = Path.Combine(FileSystem.CacheDirectory, printDocumentName);
			try {
				using (var file = File.Create(createdFilePath))
					stream.CopyTo(file);
				return await PrintAsync(createdFilePath, printJobTitle);
			} finally {
				if (File.Exists(createdFilePath)) File.Delete(createdFilePath);
			}
		}
		public Task<bool> PrintAsync(string filePath, string printJobTitle) {
			// Opening and closing the file at once makes a missing or unreadable path throw here,
			// before any print job starts.
			using (File.OpenRead(filePath)) ;
			if (string.IsNullOrWhiteSpace(printJobTitle)) printJobTitle = defaultPrintJobTitle;
			return PlatformPrintAsync(filePath, printJobTitle);
		}
		class PdfAdapter : PrintDocumentAdapter {
			readonly byte[] data;
			public TaskCompletionSource CompletionSource { get; set; }
			public PdfAdapter(byte[] data) {
				this.data = data;
			}
			public override void OnLayout(PrintAttributes? oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle? extras) {
				if (cancellationSignal.IsCanceled) {
					callback.OnLayoutCancelled();
					return;
				}
				var printDocumentInfo = new PrintDocumentInfo
					.Builder(printDocumentName)
						.SetContentType(PrintContentType.Document)
					.Build();
				// True reports the layout as changed; no page count is set on the document info.
				callback.OnLayoutFinished(printDocumentInfo, true);
			}
			public override void OnFinish() {
				base.OnFinish();
				CompletionSource?.TrySetResult();
			}
			/// <summary>
			/// Writes the whole byte array whatever pages were requested and reports all pages. A
			/// failure also faults the awaited completion source, so the print call throws.
			/// </summary>
			public override void OnWrite(PageRange[] pages, global::Android.OS.ParcelFileDescriptor? destination, CancellationSignal cancellationSignal, WriteResultCallback callback) {
				if (cancellationSignal.IsCanceled) {
					callback.OnWriteCancelled();
					return;
				}
				try {
					using var outputStream = new Java.IO.FileOutputStream(destination.FileDescriptor);
					outputStream.Write(data, 0, data.Length);
					outputStream.Close();
					callback.OnWriteFinished(new[] { PageRange.AllPages });
				} catch (Exception e) {
					callback.OnWriteFailed(e.Message);
					CompletionSource.TrySetException(e);
				}
			}
		}
	}
}
