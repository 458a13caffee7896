// Stand-in for Android's touch events and the touch listener of a view that the library uses.
using System;

namespace Android.Views {
    [Flags]
    public enum MotionEventActions {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 255,
        PointerIndexMask = 65280,
        PointerIndexShift = 8,
    }
    /// <summary>
    /// One touch event: its action, the time it happened (milliseconds) and where each pointer is,
    /// in pixels relative to the view. For PointerDown and PointerUp the action also holds the index
    /// of the pointer that went down or up.
    /// </summary>
    public sealed class MotionEvent : Java.Lang.Object {
        readonly float[] coordinates;
        MotionEvent(long eventTime, MotionEventActions action, float[] coordinates) {
            EventTime = eventTime;
            Action = action;
            this.coordinates = coordinates;
        }
        /// <summary>
        /// Makes an event with the x and y of each pointer in turn.
        /// </summary>
        public static MotionEvent Obtain(long eventTime, MotionEventActions action, params float[] coordinates) {
            return new MotionEvent(eventTime, action, coordinates);
        }
        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public int ActionIndex => (int)(Action & MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;
        public long EventTime { get; }
        public int PointerCount => coordinates.Length / 2;
        public float GetX() => GetX(0);
        public float GetY() => GetY(0);
        public float GetX(int pointerIndex) => coordinates[pointerIndex * 2];
        public float GetY(int pointerIndex) => coordinates[pointerIndex * 2 + 1];
    }
    public partial class View {
        public interface IOnTouchListener {
            bool OnTouch(View v, MotionEvent e);
        }
    }
}
