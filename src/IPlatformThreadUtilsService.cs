/*
 * Lets callers ask whether code is running on the platform's main thread.
 */
namespace DevExpress.Maui.Core.Internal {
    public interface IPlatformThreadUtilsService {
        bool IsMainThread { get; }
    }
}
