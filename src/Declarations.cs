/*
 * Declares member-less types and DXViewInvalidateEventArgs, whose flag, fixed at construction,
 * tells invalidation handlers whether a theme change caused the invalidation.
 */
using System;

namespace DevExpress.Maui.Core.Internal {
    public class FilteringUIContext { }
    public class FilteringUIFormViewModel { }
    public class DetailFormOwner { }
    public class DetailFormViewModelBase { }
    public class ValidateItemEventArgs : EventArgs { }
    public class DataSummary { }
    public class CollectionWrapper { }
    public class DXViewInvalidateEventArgs : EventArgs {
        public bool IsThemeChanged { get; }
        public DXViewInvalidateEventArgs(bool isThemeChanged) {
            IsThemeChanged = isThemeChanged;
        }
    }
}
