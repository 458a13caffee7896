// Stand-in for the Java runtime types of the Android platform that the library uses.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Java.Lang {
    public class Object : IDisposable {
        public Object() { }
        /// <summary>
        /// The ownership argument is ignored and only the handle is kept, unlike the Android
        /// runtime, which uses it to manage the Java reference.
        /// </summary>
        public Object(nint handle, Android.Runtime.JniHandleOwnership transfer) {
            Handle = handle;
        }
        public nint Handle { get; }
        public bool IsDisposed { get; private set; }
        public void Dispose() {
            Dispose(true);
            IsDisposed = true;
        }
        protected virtual void Dispose(bool disposing) { }
    }
    public sealed class Class : Object {
        public Type Type { get; }
        Class(Type type) {
            Type = type;
        }
        public static Class FromType(Type type) => new Class(type);
    }
}
namespace Java.IO {
    /// <summary>
    /// An open file of the device, here a path on this machine.
    /// </summary>
    public sealed class FileDescriptor : Java.Lang.Object {
        public string Path { get; }
        public FileDescriptor(string path) {
            Path = path;
        }
    }
    public class FileOutputStream : Java.Lang.Object {
        readonly FileStream stream;
        public FileOutputStream(FileDescriptor fd) {
            stream = new FileStream(fd.Path, FileMode.OpenOrCreate, FileAccess.Write);
        }
        public void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        public Task WriteAsync(byte[] buffer, int offset, int count) => stream.WriteAsync(buffer, offset, count);
        public void Close() => stream.Dispose();
        protected override void Dispose(bool disposing) => stream.Dispose();
    }
}
namespace Android.Runtime {
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}
