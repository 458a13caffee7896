/*
 * Enumerates scroll target positions; Unknown is first, so it is the default value.
 */
namespace DevExpress.Maui.Core.Internal {
    public enum DXScrollToPosition {
        Unknown, Start, End
    }
}
