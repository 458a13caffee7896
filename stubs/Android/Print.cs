// Stand-in for Android's print framework that the library uses: the print manager of a context
// hands a document adapter to the device's print spooler (see AndroidDevice.Services.cs), which
// lays it out and has it write the document to a spool file on the main looper, as the system does.
using System.Collections.Generic;
using System.Threading;
using Android.OS;
using Android.StandIn;

namespace Android.Print {
    public enum PrintJobState { Created = 1, Queued = 2, Started = 3, Blocked = 4, Completed = 5, Failed = 6, Canceled = 7 }
    public enum PrintContentType { Unknown = -1, Document = 0, Photo = 1 }
    public class PrintAttributes : Java.Lang.Object { }
    public sealed class PageRange : Java.Lang.Object {
        public static PageRange AllPages { get; } = new PageRange(0, int.MaxValue);
        public PageRange(int start, int end) {
            Start = start;
            End = end;
        }
        public int Start { get; }
        public int End { get; }
    }
    public sealed class PrintDocumentInfo : Java.Lang.Object {
        PrintDocumentInfo(string name, PrintContentType contentType) {
            Name = name;
            ContentType = contentType;
        }
        public string Name { get; }
        public PrintContentType ContentType { get; }
        public sealed class Builder : Java.Lang.Object {
            readonly string name;
            PrintContentType contentType = PrintContentType.Unknown;
            public Builder(string name) {
                this.name = name;
            }
            public Builder SetContentType(PrintContentType type) {
                contentType = type;
                return this;
            }
            public PrintDocumentInfo Build() => new PrintDocumentInfo(name, contentType);
        }
    }
    public sealed class PrintJobInfo : Java.Lang.Object {
        int state = (int)PrintJobState.Created;
        internal PrintJobInfo(string label, PrintAttributes attributes) {
            Label = label;
            Attributes = attributes;
        }
        public string Label { get; }
        public PrintAttributes Attributes { get; }
        /// <summary>
        /// Set by the spooler on the main looper and read from any thread.
        /// </summary>
        public PrintJobState State {
            get => (PrintJobState)Volatile.Read(ref state);
            internal set => Volatile.Write(ref state, (int)value);
        }
    }
    public sealed class PrintJob : Java.Lang.Object {
        internal PrintJob(PrintJobInfo info) {
            Info = info;
        }
        public PrintJobInfo Info { get; }
        /// <summary>
        /// The file the adapter writes the document to, named as the layout named the document
        /// (the stand-in's own member).
        /// </summary>
        public string SpoolFile { get; internal set; }
    }
    public class PrintManager : Java.Lang.Object {
        readonly List<PrintJob> printJobs = new List<PrintJob>();
        public IList<PrintJob> PrintJobs {
            get {
                lock(printJobs)
                    return printJobs.ToArray();
            }
        }
        /// <summary>
        /// Queues the job in the Created state and returns at once; the spooler then runs the
        /// adapter on the main looper.
        /// </summary>
        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes) {
            var job = new PrintJob(new PrintJobInfo(printJobName, attributes ?? new PrintAttributes()));
            lock(printJobs)
                printJobs.Add(job);
            AndroidDevice.Spool(job, documentAdapter);
            return job;
        }
    }
    public abstract class PrintDocumentAdapter : Java.Lang.Object {
        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);
        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);
        public virtual void OnFinish() { }
        /// <summary>
        /// The spooler's answer to OnLayout: each call hands the outcome back to it.
        /// </summary>
        public class LayoutResultCallback : Java.Lang.Object {
            readonly AndroidDevice.PrintSpooler spooler;
            internal LayoutResultCallback(AndroidDevice.PrintSpooler spooler) {
                this.spooler = spooler;
            }
            public void OnLayoutFinished(PrintDocumentInfo info, bool changed) => spooler.LayoutFinished(info);
            public void OnLayoutCancelled() => spooler.End(PrintJobState.Canceled);
        }
        public class WriteResultCallback : Java.Lang.Object {
            readonly AndroidDevice.PrintSpooler spooler;
            internal WriteResultCallback(AndroidDevice.PrintSpooler spooler) {
                this.spooler = spooler;
            }
            public void OnWriteFinished(PageRange[] pages) => spooler.WriteFinished();
            public void OnWriteFailed(string error) => spooler.End(PrintJobState.Failed);
            public void OnWriteCancelled() => spooler.End(PrintJobState.Canceled);
        }
    }
}
