/*
 * Enumerates slide caching modes, with explicit integer values fixed for each mode.
 */
namespace DevExpress.Maui.Core.Internal {
    public enum SlideViewCacheMode {
        None = 0,
        OnFirstShow = 1,
        All = 2
    }
}
