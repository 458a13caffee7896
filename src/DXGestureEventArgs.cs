using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// The gesture args below are reused for every raise: Set fills them before the handlers run
    /// and Clear resets them after, so a handler must not keep them.
    /// </summary>
    public class DXTapEventArgs : EventArgs {
        /// <summary>
        /// Where the tap happened, in device-independent units relative to the view.
        /// </summary>
        public Point Position { get; private set; }
        internal void Set(Point position) {
            Position = position;
        }
        internal void Clear() {
            Position = default;
        }
    }
    public class DXPanEventArgs : EventArgs {
        public Point Position { get; private set; }
        /// <summary>
        /// How far the pointer has moved from where the pan was pressed.
        /// </summary>
        public Point Translation { get; private set; }
        public GestureStatus Status { get; private set; }
        internal void Set(Point position, Point translation, GestureStatus status) {
            Position = position;
            Translation = translation;
            Status = status;
        }
        internal void Clear() {
            Position = default;
            Translation = default;
            Status = default;
        }
    }
    public class DXSwipeEventArgs : EventArgs {
        public SwipeDirection Direction { get; private set; }
        internal void Set(SwipeDirection direction) {
            Direction = direction;
        }
        internal void Clear() {
            Direction = default;
        }
    }
    public class DXPinchEventArgs : EventArgs {
        public GestureStatus Status { get; private set; }
        /// <summary>
        /// The pointers' span over their span when the pinch started.
        /// </summary>
        public double Scale { get; private set; }
        /// <summary>
        /// The point between the two pointers.
        /// </summary>
        public Point Center { get; private set; }
        internal void Set(GestureStatus status, double scale, Point center) {
            Status = status;
            Scale = scale;
            Center = center;
        }
        internal void Clear() {
            Status = default;
            Scale = default;
            Center = default;
        }
    }
}
