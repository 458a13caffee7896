using System;
using Android.Views;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Android.Internal {
    /// <summary>
    /// The touch listener of one Android view, made for one DXGestureRecognizer: it recognizes the
    /// gestures that are on from the view's touch events alone and raises them through the owner,
    /// with positions in device-independent units relative to the view. Taps, pans and swipes
    /// follow the first pointer.
    /// </summary>
    public class PGestureRecognizer : Java.Lang.Object, View.IOnTouchListener {
        // A pointer that stays within TouchSlop of its down point has not moved.
        const double TouchSlop = 8;
        // An up before LongPressTime (ms) after its down is a tap, a later one a long tap.
        const long LongPressTime = 500;
        // A tap whose down comes within DoubleTapTime (ms) of the previous tap's up, and within
        // DoubleTapSlop of its position, makes a double tap.
        const long DoubleTapTime = 300;
        const double DoubleTapSlop = 100;
        // A move that ends at least SwipeDistance from its down, or faster than SwipeVelocity
        // (units per ms) on average, is a swipe.
        const double SwipeDistance = 100;
        const double SwipeVelocity = 0.5;

        readonly DXGestureRecognizer owner;
        float density;
        long downTime;
        Point downPoint;
        bool moved;
        bool multiTouch;
        bool hasLastTap;
        long lastTapTime;
        Point lastTapPoint;
        bool pinching;
        double pinchSpan;

        public PGestureRecognizer(DXGestureRecognizer owner) {
            this.owner = owner;
        }

        public bool RecognizePressedReleased { get; set; }
        public bool RecognizeTap { get; set; }
        public bool RecognizeLongPress { get; set; }
        public bool RecognizeDoubleTap { get; set; }
        public bool RecognizePan { get; set; }
        public bool RecognizeSwipe { get; set; }
        public bool RecognizePinch { get; set; }
        public RecognitionModePanSwipe PanSwipeMode { get; set; }
        public RecognitionModeTap TapMode { get; set; }
        /// <summary>
        /// Consume every touch event, not only those a gesture is recognized from.
        /// </summary>
        public bool InterceptAllTouchEvents { get; set; }
        /// <summary>
        /// On a down, ask the view's parent not to intercept the gesture.
        /// </summary>
        public bool DisallowParentToInterceptTouchEvent { get; set; }
        /// <summary>
        /// On an up or cancel, let the view's parent intercept again.
        /// </summary>
        public bool CancelDisallowInterceptTouchEvent { get; set; }
        /// <summary>
        /// Kept for the owner's view, which recognizes these from its dispatched touch events.
        /// </summary>
        public bool RecognizePanSwipeOnDispatchTouchEvent { get; set; }
        public bool RecognizePinchOnDispatchTouchEvent { get; set; }

        bool IsRecognizing => RecognizePressedReleased || RecognizeTap || RecognizeLongPress || RecognizeDoubleTap
            || RecognizePan || RecognizeSwipe || RecognizePinch;

        /// <summary>
        /// Raises only the gestures that are on now: RaisePinch has no handler check.
        /// Returns whether the event is consumed: a down while any gesture is on, so that the rest
        /// of the gesture comes here, and any event a gesture was raised from.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e) {
            density = v.Context.Resources.DisplayMetrics.Density;
            bool handled = false;
            switch(e.ActionMasked) {
                case MotionEventActions.Down:
                    handled = OnDown(v, e);
                    break;
                case MotionEventActions.PointerDown:
                    handled = OnPointerDown(e);
                    break;
                case MotionEventActions.Move:
                    handled = OnMove(e);
                    break;
                case MotionEventActions.PointerUp:
                    handled = OnPointerUp(e);
                    break;
                case MotionEventActions.Up:
                    handled = OnUp(v, e);
                    break;
                case MotionEventActions.Cancel:
                    handled = OnCancel(v, e);
                    break;
            }
            return InterceptAllTouchEvents || handled;
        }

        bool OnDown(View v, MotionEvent e) {
            downTime = e.EventTime;
            downPoint = GetPoint(e, 0);
            moved = false;
            multiTouch = false;
            pinching = false;
            if(DisallowParentToInterceptTouchEvent)
                v.Parent?.RequestDisallowInterceptTouchEvent(true);
            if(RecognizePressedReleased)
                owner.RaiseTapPressed(downPoint);
            return IsRecognizing;
        }
        bool OnPointerDown(MotionEvent e) {
            multiTouch = true;
            if(!RecognizePinch || e.PointerCount != 2)
                return false;
            pinching = true;
            pinchSpan = GetSpan(e);
            owner.RaisePinch(1, GetCenter(e), GestureStatus.Started);
            return true;
        }
        bool OnMove(MotionEvent e) {
            bool handled = false;
            Point point = GetPoint(e, 0);
            Point translation = GetTranslation(point);
            if(!moved && point.Distance(downPoint) > TouchSlop) {
                moved = true;
                if(RecognizePan) {
                    owner.RaisePan(point, translation, GestureStatus.Started);
                    handled = true;
                }
            } else if(moved && RecognizePan) {
                owner.RaisePan(point, translation, GestureStatus.Running);
                handled = true;
            }
            if(pinching && RecognizePinch && e.PointerCount >= 2) {
                owner.RaisePinch(GetSpan(e) / pinchSpan, GetCenter(e), GestureStatus.Running);
                handled = true;
            }
            return handled;
        }
        bool OnPointerUp(MotionEvent e) {
            if(!pinching || !RecognizePinch || e.PointerCount != 2)
                return false;
            pinching = false;
            owner.RaisePinch(GetSpan(e) / pinchSpan, GetCenter(e), GestureStatus.Completed);
            return true;
        }
        bool OnUp(View v, MotionEvent e) {
            bool handled = false;
            Point point = GetPoint(e, 0);
            long duration = e.EventTime - downTime;
            if(RecognizePressedReleased) {
                owner.RaiseTapReleased(point);
                handled = true;
            }
            if(moved) {
                Point translation = GetTranslation(point);
                double distance = point.Distance(downPoint);
                bool swipe = RecognizeSwipe && (distance >= SwipeDistance || distance / Math.Max(duration, 1) >= SwipeVelocity);
                if(RecognizePan) {
                    owner.RaisePan(point, translation, swipe && PanSwipeMode == RecognitionModePanSwipe.Exclusive ? GestureStatus.Canceled : GestureStatus.Completed);
                    handled = true;
                }
                if(swipe) {
                    owner.RaiseSwipe(GetDirection(translation));
                    handled = true;
                }
            }
            if(moved || multiTouch || duration >= LongPressTime) {
                hasLastTap = false;
                if(!moved && !multiTouch && RecognizeLongPress) {
                    owner.RaiseLongTap(point);
                    handled = true;
                }
            } else
                handled |= OnTap(point, e.EventTime);
            if(CancelDisallowInterceptTouchEvent)
                v.Parent?.RequestDisallowInterceptTouchEvent(false);
            return handled;
        }
        bool OnTap(Point point, long upTime) {
            bool doubleTap = hasLastTap && downTime - lastTapTime <= DoubleTapTime && point.Distance(lastTapPoint) <= DoubleTapSlop;
            // The second tap of a double tap does not begin another one.
            hasLastTap = !doubleTap;
            lastTapTime = upTime;
            lastTapPoint = point;
            bool handled = false;
            if(RecognizeTap && !(doubleTap && RecognizeDoubleTap && TapMode == RecognitionModeTap.Exclusive)) {
                owner.RaiseTap(point);
                handled = true;
            }
            if(doubleTap && RecognizeDoubleTap) {
                owner.RaiseDoubleTap(point);
                handled = true;
            }
            return handled;
        }
        /// <summary>
        /// A parent took the gesture: a pan or pinch under way (whose pointers the cancel still
        /// holds) is canceled and a press released.
        /// </summary>
        bool OnCancel(View v, MotionEvent e) {
            bool handled = false;
            Point point = GetPoint(e, 0);
            hasLastTap = false;
            if(RecognizePressedReleased) {
                owner.RaiseTapReleased(point);
                handled = true;
            }
            if(moved && RecognizePan) {
                owner.RaisePan(point, GetTranslation(point), GestureStatus.Canceled);
                handled = true;
            }
            if(pinching && RecognizePinch) {
                pinching = false;
                owner.RaisePinch(GetSpan(e) / pinchSpan, GetCenter(e), GestureStatus.Canceled);
                handled = true;
            }
            moved = false;
            if(CancelDisallowInterceptTouchEvent)
                v.Parent?.RequestDisallowInterceptTouchEvent(false);
            return handled;
        }

        Point GetPoint(MotionEvent e, int pointerIndex) => new Point(e.GetX(pointerIndex) / density, e.GetY(pointerIndex) / density);
        Point GetTranslation(Point point) => new Point(point.X - downPoint.X, point.Y - downPoint.Y);
        Point GetCenter(MotionEvent e) {
            Point p0 = GetPoint(e, 0), p1 = GetPoint(e, 1);
            return new Point((p0.X + p1.X) / 2, (p0.Y + p1.Y) / 2);
        }
        double GetSpan(MotionEvent e) => GetPoint(e, 0).Distance(GetPoint(e, 1));
        static SwipeDirection GetDirection(Point translation) {
            if(Math.Abs(translation.X) >= Math.Abs(translation.Y))
                return translation.X >= 0 ? SwipeDirection.Right : SwipeDirection.Left;
            return translation.Y >= 0 ? SwipeDirection.Down : SwipeDirection.Up;
        }
    }
}
