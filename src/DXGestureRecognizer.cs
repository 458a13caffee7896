/*
 * Collects gesture settings and event subscriptions for one View and mirrors them onto a platform
 * PGestureRecognizer obtained through a delegate. Every setting change and every handler add or
 * remove calls Update, which fetches the recognizer anew and copies which gestures to recognize
 * and how; nothing is copied while the delegate returns null. The platform side reports gestures
 * through the internal Raise methods, which fill one lazily created, reused argument object per
 * gesture kind, invoke the handlers with the owner as sender, and clear that object again.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core.Android.Internal;

namespace DevExpress.Maui.Core.Internal {
    public class DXGestureRecognizer {
        readonly View owner;
        /// <summary>
        /// Invoked on every Update rather than cached once, so a recognizer that appears or is
        /// replaced later is picked up at the next Update.
        /// </summary>
        readonly Func<PGestureRecognizer> getPGestureRecognizer;

        public DXGestureRecognizer(View owner, Func<PGestureRecognizer> getPGestureRecognizer) {
            this.owner = owner;
            this.getPGestureRecognizer = getPGestureRecognizer;
        }

        #region Platform specific

        /// <summary>
        /// Each Android setting is copied by Update to the recognizer property of the same name
        /// without the Android prefix.
        /// </summary>
        public bool AndroidInterceptAllTouchEvents {
            get => androidInterceptAllTouchEvents;
            set => SetPropertyHelper.Set(ref androidInterceptAllTouchEvents, value, Update);
        }

        public bool AndroidDisallowParentToInterceptTouchEvent {
            get => androidDisallowParentToInterceptTouchEvent;
            set => SetPropertyHelper.Set(ref androidDisallowParentToInterceptTouchEvent, value, Update);
        }

        public bool AndroidCancelDisallowInterceptTouchEvent {
            get => androidCancelDisallowInterceptTouchEvent;
            set => SetPropertyHelper.Set(ref androidCancelDisallowInterceptTouchEvent, value, Update);
        }

        public bool AndroidRecognizePanSwipeOnDispatchTouchEvent {
            get => androidRecognizePanSwipeOnDispatchTouchEvent;
            set => SetPropertyHelper.Set(ref androidRecognizePanSwipeOnDispatchTouchEvent, value, Update);
        }

        public bool AndroidRecognizePinchOnDispatchTouchEvent {
            get => androidRecognizePinchOnDispatchTouchEvent;
            set => SetPropertyHelper.Set(ref androidRecognizePinchOnDispatchTouchEvent, value, Update);
        }

        public bool iOSPanSwipeShouldRecognizeSimultaneously {
            get => iosPanSwipeShouldRecognizeSimultaneously;
            set => SetPropertyHelper.Set(ref iosPanSwipeShouldRecognizeSimultaneously, value, Update);
        }

        bool androidInterceptAllTouchEvents;
        bool androidDisallowParentToInterceptTouchEvent;
        bool androidCancelDisallowInterceptTouchEvent;
        bool androidRecognizePanSwipeOnDispatchTouchEvent;
        bool androidRecognizePinchOnDispatchTouchEvent;
        bool iosPanSwipeShouldRecognizeSimultaneously;

        #endregion

        /// <summary>
        /// Null means derive from subscriptions: Update then turns pressed/released recognition on
        /// only when TapPressed or TapReleased has a handler, while true or false overrides that.
        /// </summary>
        public bool? RecognizePressedReleased {
            get => recognizePressedReleased;
            set => SetPropertyHelper.Set(ref recognizePressedReleased, value, Update);
        }
        /// <summary>
        /// Null follows whether Pan has handlers and a set value wins; for example RecognizePan
        /// false with a Pan handler attached leaves pan recognition off, while null with one
        /// handler turns it on.
        /// </summary>
        public bool? RecognizePan {
            get => recognizePan;
            set => SetPropertyHelper.Set(ref recognizePan, value, Update);
        }
        public bool? RecognizeSwipe {
            get => recognizeSwipe;
            set => SetPropertyHelper.Set(ref recognizeSwipe, value, Update);
        }

        public RecognitionModeTap TapMode {
            get => tapMode;
            set => SetPropertyHelper.Set(ref tapMode, value, Update);
        }
        public RecognitionModePanSwipe PanSwipeMode {
            get => panSwipeMode;
            set => SetPropertyHelper.Set(ref panSwipeMode, value, Update);
        }

        bool? recognizePressedReleased;
        bool? recognizePan;
        bool? recognizeSwipe;
        RecognitionModeTap tapMode;
        RecognitionModePanSwipe panSwipeMode;

        /// <summary>
        /// Each accessor changes the delegate and then calls Update, so recognition of a gesture is
        /// switched on with its first handler and off when the last one is removed.
        /// </summary>
        public event EventHandler<DXTapEventArgs> Tap {
            add {
                tap += value;
                Update();
            }
            remove {
                tap -= value;
                Update();
            }
        }
        public event EventHandler<DXTapEventArgs> LongTap {
            add {
                longTap += value;
                Update();
            }
            remove {
                longTap -= value;
                Update();
            }
        }
        public event EventHandler<DXTapEventArgs> DoubleTap {
            add {
                doubleTap += value;
                Update();
            }
            remove {
                doubleTap -= value;
                Update();
            }
        }
        public event EventHandler<DXTapEventArgs> TapPressed {
            add {
                tapPressed += value;
                Update();
            }
            remove {
                tapPressed -= value;
                Update();
            }
        }
        public event EventHandler<DXTapEventArgs> TapReleased {
            add {
                tapReleased += value;
                Update();
            }
            remove {
                tapReleased -= value;
                Update();
            }
        }
        public event EventHandler<DXPanEventArgs> Pan {
            add {
                pan += value;
                Update();
            }
            remove {
                pan -= value;
                Update();
            }
        }
        public event EventHandler<DXSwipeEventArgs> Swipe {
            add {
                swipe += value;
                Update();
            }
            remove {
                swipe -= value;
                Update();
            }
        }
        public event EventHandler<DXPinchEventArgs> Pinch {
            add {
                pinch += value;
                Update();
            }
            remove {
                pinch -= value;
                Update();
            }
        }

        /// <summary>
        /// Created on the first raise and reused for every later one of its kind, so raising does
        /// not allocate per gesture.
        /// </summary>
        DXTapEventArgs TapEventArgs => tapEventArgs ?? (tapEventArgs = new DXTapEventArgs());
        DXPanEventArgs PanEventArgs => panEventArgs ?? (panEventArgs = new DXPanEventArgs());
        DXSwipeEventArgs SwipeEventArgs => swipeEventArgs ?? (swipeEventArgs = new DXSwipeEventArgs());
        DXPinchEventArgs PinchEventArgs => pinchEventArgs ?? (pinchEventArgs = new DXPinchEventArgs());

        EventHandler<DXTapEventArgs> tap, longTap, doubleTap, tapPressed, tapReleased;
        EventHandler<DXPanEventArgs> pan;
        EventHandler<DXSwipeEventArgs> swipe;
        EventHandler<DXPinchEventArgs> pinch;
        DXTapEventArgs tapEventArgs;
        DXPanEventArgs panEventArgs;
        DXSwipeEventArgs swipeEventArgs;
        DXPinchEventArgs pinchEventArgs;

        internal void RaiseTap(Point pos) => RaiseTapCore(pos, tap);
        internal void RaiseLongTap(Point pos) => RaiseTapCore(pos, longTap);
        internal void RaiseDoubleTap(Point pos) => RaiseTapCore(pos, doubleTap);
        internal void RaiseTapPressed(Point pos) => RaiseTapCore(pos, tapPressed);
        internal void RaiseTapReleased(Point pos) => RaiseTapCore(pos, tapReleased);
        internal void RaisePan(Point position, Point translation, GestureStatus status) => RaisePanCore(position, translation, status, pan);
        internal void RaiseSwipe(SwipeDirection direction) => RaiseSwipeCore(direction, swipe);
        internal void RaisePinch(double scale, Point pt, GestureStatus status) => RaisePinchCore(scale, pt, status);
        /// <summary>
        /// Tap, long press, double tap and pinch recognition follow only whether a handler exists,
        /// while pressed/released, pan and swipe can be forced through their nullable properties.
        /// </summary>
        internal void Update() {
            var pgr = getPGestureRecognizer.Invoke();
            // The platform recognizer may not exist yet; the settings stay in the fields and are
            // applied by a later Update.
            if (pgr == null) return;
            pgr.RecognizePressedReleased = RecognizePressedReleased ?? (tapPressed != null || tapReleased != null);
            pgr.RecognizeTap = tap != null;
            pgr.RecognizeLongPress = longTap != null;
            pgr.RecognizeDoubleTap = doubleTap != null;
            pgr.RecognizePan = RecognizePan ?? (pan != null);
            pgr.RecognizeSwipe = RecognizeSwipe ?? (swipe != null);
            pgr.RecognizePinch = pinch != null;
            pgr.PanSwipeMode = PanSwipeMode;
            pgr.TapMode = TapMode;
            pgr.InterceptAllTouchEvents = AndroidInterceptAllTouchEvents;
            pgr.DisallowParentToInterceptTouchEvent = AndroidDisallowParentToInterceptTouchEvent;
            pgr.CancelDisallowInterceptTouchEvent = AndroidCancelDisallowInterceptTouchEvent;
            pgr.RecognizePanSwipeOnDispatchTouchEvent = AndroidRecognizePanSwipeOnDispatchTouchEvent;
            pgr.RecognizePinchOnDispatchTouchEvent = AndroidRecognizePinchOnDispatchTouchEvent;
        }

        void RaiseTapCore(Point pos, EventHandler<DXTapEventArgs> h) {
            // Nothing fires when no handler is attached or the owner View is disabled.
            if (h == null || !owner.IsEnabled) return;
            // Handlers share one instance filled by Set; a handler that keeps the args object
            // holds the same object that Clear is applied to once it returns and the next tap
            // refills.
            TapEventArgs.Set(pos);
            h(owner, TapEventArgs);
            TapEventArgs.Clear();
        }

        /// <summary>
        /// Pan follows the same shape: fill position, translation and status, call the handlers,
        /// then clear.
        /// </summary>
        void RaisePanCore(Point point, Point translation, GestureStatus status, EventHandler<DXPanEventArgs> h) {
            if (h == null || !owner.IsEnabled) return;
            PanEventArgs.Set(point, translation, status);
            h(owner, PanEventArgs);
            PanEventArgs.Clear();
        }

        void RaiseSwipeCore(SwipeDirection direction, EventHandler<DXSwipeEventArgs> h) {
            if (h == null || !owner.IsEnabled) return;
            SwipeEventArgs.Set(direction);
            h(owner, SwipeEventArgs);
            SwipeEventArgs.Clear();
        }

        /// <summary>
        /// Fires the Pinch handlers with the shared pinch args filled from status, scale and point,
        /// and does nothing while the owner is disabled.
        /// </summary>
        void RaisePinchCore(double scale, Point pt, GestureStatus status) {
            if (!owner.IsEnabled) return;
            PinchEventArgs.Set(status, scale, pt);
            pinch(owner, PinchEventArgs);
            PinchEventArgs.Clear();
        }
    }
}
