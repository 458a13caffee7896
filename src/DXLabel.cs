/*
 * A Label subclass registered with its own handler, with a layout switch settable per instance or
 * globally.
 */
using Microsoft.Maui.Controls;
using System.ComponentModel;

namespace DevExpress.Maui.Core.Internal {
    public class DXLabel : Label {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool GlobalEnableStandardLayout { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool? EnableStandardLayout { get; set; }
        /// <summary>
        /// The instance value wins when set; null falls back to the global, so null with global
        /// true gives true.
        /// </summary>
        internal bool ActualEnableStandardLayout => EnableStandardLayout ?? GlobalEnableStandardLayout;
        static DXLabel() {
            DevExpressHandlers.TryAddHandler<DXLabel, DXLabelHandler>();
        }
    }
}
