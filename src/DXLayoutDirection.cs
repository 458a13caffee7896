/*
 * Enumerates three layout directions: start to end, end to start, or both.
 */
namespace DevExpress.Maui.Core.Internal {
    public enum DXLayoutDirection {
        StartToEnd,
        EndToStart,
        Both
    }
}
