/*
 * Drives DXGestureRecognizer through its Android recognizer, PGestureRecognizer, by feeding
 * MotionEvents built from device-independent coordinates, and logs the gesture events raised. Each
 * test gets a new BoxView, a new pair of recognizers, and a parent ViewGroup holding the touched
 * view, so parent intercept flags can be read back. Event times are given in milliseconds, so tap
 * and flick speeds depend only on the numbers passed to Touch.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.StandIn;
using Android.Views;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Xunit;
using A = Android.Views.MotionEventActions;
using AView = Android.Views.View;

namespace DevExpress.Maui.Core.Tests {
    public class GestureTests {
        readonly BoxView box;
        readonly DXGestureRecognizer gr;
        readonly PGestureRecognizer pgr;
        readonly ViewGroup parent = new ViewGroup(new Context());
        readonly AView view = new AView(new Context());
        readonly List<string> log = new List<string>();

        public GestureTests() {
            AndroidDevice.Start();
            box = new BoxView();
            // The lambda reads the pgr field when it is called, so it can be passed before pgr is
            // assigned on the next line, which needs gr to exist.
            gr = new DXGestureRecognizer(box, () => pgr);
            pgr = new PGestureRecognizer(gr);
            parent.AddView(view);
        }
        // Positions in device-independent units, sent in pixels of the current density.
        bool Touch(long time, A action, params double[] dp) {
            float density = Resources.System.DisplayMetrics.Density;
            // Multiplying by the density makes the recognizer's conversion back give the round
            // values that appear in the logs.
            return pgr.OnTouch(view, MotionEvent.Obtain(time, action, dp.Select(v => (float)(v * density)).ToArray()));
        }
        void Taps() {
            gr.Tap += (s, e) => log.Add("Tap " + e.Position);
            gr.LongTap += (s, e) => log.Add("Long " + e.Position);
            gr.DoubleTap += (s, e) => log.Add("Double " + e.Position);
        }
        void Pans() {
            gr.Pan += (s, e) => log.Add($"{e.Status} {e.Translation}");
            gr.Swipe += (s, e) => log.Add("Swipe " + e.Direction);
        }

        [Fact]
        public void SubscriptionsTurnRecognitionOnAndOff() {
            // Subscribing Pan and TapReleased turns on their recognition; swipe is off because
            // Swipe has no subscriber. An explicit true or false overrides this.
            System.EventHandler<DXPanEventArgs> pan = (s, e) => { };
            gr.Pan += pan;
            gr.TapReleased += (s, e) => { };
            Assert.True(pgr.RecognizePan && pgr.RecognizePressedReleased && !pgr.RecognizeSwipe);
            gr.RecognizePan = false;
            gr.RecognizePressedReleased = false;
            gr.RecognizeSwipe = true;
            Assert.False(pgr.RecognizePan || pgr.RecognizePressedReleased || !pgr.RecognizeSwipe);
            // null goes back to following subscriptions: on while the pan handler is attached, off
            // once it is removed.
            gr.RecognizePan = null;
            Assert.True(pgr.RecognizePan);
            gr.Pan -= pan;
            Assert.False(pgr.RecognizePan);
        }

        [Fact]
        public void TapsLongTapsAndDoubleTaps() {
            Taps();
            // A quick press at 40,16 gives Tap at the release point. The press at 1000 comes too
            // late to pair with it. A 700 ms hold gives Long. Two taps 150 ms and 8 units apart
            // give Tap, Tap, then Double.
            Touch(0, A.Down, 40, 16);
            Touch(100, A.Up, 42, 16);
            Touch(1000, A.Down, 40, 16);
            Touch(1050, A.Up, 40, 16);
            Touch(1100, A.Down, 80, 80);
            Touch(1800, A.Up, 80, 80);
            Touch(2000, A.Down, 8, 8);
            Touch(2050, A.Up, 8, 8);
            Touch(2200, A.Down, 16, 8);
            Touch(2250, A.Up, 16, 8);
            Assert.Equal(new[] { "Tap {X=42 Y=16}", "Tap {X=40 Y=16}", "Long {X=80 Y=80}", "Tap {X=8 Y=8}", "Tap {X=16 Y=8}", "Double {X=16 Y=8}" }, log);
        }

        [Fact]
        public void ExclusiveTapModeRaisesDoubleTapInsteadOfTapAndAThirdTapIsATap() {
            Taps();
            // In exclusive mode the second quick tap raises Double instead of Tap, and the third
            // tap starts a new sequence.
            gr.TapMode = RecognitionModeTap.Exclusive;
            Touch(0, A.Down, 8, 8);
            Touch(50, A.Up, 8, 8);
            Touch(200, A.Down, 8, 8);
            Touch(250, A.Up, 8, 8);
            Touch(400, A.Down, 8, 8);
            Touch(450, A.Up, 8, 8);
            Assert.Equal(new[] { "Tap {X=8 Y=8}", "Double {X=8 Y=8}", "Tap {X=8 Y=8}" }, log);
        }

        [Fact]
        public void DragRaisesPanWithTranslation() {
            Pans();
            // A move of 4 units raises nothing. Pan starts at 40 with a translation of 24 from the
            // down point, and Completed repeats the last translation.
            Touch(0, A.Down, 16, 16);
            Touch(100, A.Move, 20, 16);
            Touch(200, A.Move, 40, 16);
            Touch(300, A.Move, 56, 24);
            Touch(2000, A.Up, 56, 24);
            Assert.Equal(new[] { "Started {X=24 Y=0}", "Running {X=40 Y=8}", "Completed {X=40 Y=8}" }, log);
        }

        [Fact]
        public void FlickRaisesSwipeAndCancelCancelsPan() {
            Pans();
            // 80 units upward in 40 ms completes the pan and then raises Swipe Up; in the default
            // mode both are reported.
            Touch(0, A.Down, 200, 200);
            Touch(20, A.Move, 200, 160);
            Touch(40, A.Up, 208, 120);
            Assert.Equal(new[] { "Started {X=0 Y=-40}", "Completed {X=8 Y=-80}", "Swipe Up" }, log);
            log.Clear();
            // In exclusive mode a pan that ends as a swipe is reported Canceled instead of
            // Completed, and a Cancel action cancels a pan that is running.
            gr.PanSwipeMode = RecognitionModePanSwipe.Exclusive;
            Touch(100, A.Down, 200, 200);
            Touch(120, A.Move, 240, 200);
            Touch(140, A.Up, 280, 200);
            Touch(200, A.Down, 0, 0);
            Touch(300, A.Move, 16, 0);
            Touch(400, A.Cancel, 16, 0);
            Assert.Equal(new[] { "Started {X=40 Y=0}", "Canceled {X=80 Y=0}", "Swipe Right", "Started {X=16 Y=0}", "Canceled {X=16 Y=0}" }, log);
        }

        [Fact]
        public void TwoPointersRaisePinch() {
            gr.Pinch += (s, e) => log.Add($"{e.Status} {e.Scale} {e.Center}");
            Touch(0, A.Down, 0, 0);
            // Shifting by 8 puts pointer index 1 in the action. The scale follows the pointer
            // distance relative to the start (40, 80, 120 gives 1, 2, 3), and the center is the
            // midpoint.
            Touch(10, A.PointerDown | (A)(1 << 8), 0, 0, 40, 0);
            Touch(20, A.Move, 0, 0, 80, 0);
            Touch(30, A.PointerUp | (A)(1 << 8), 0, 0, 120, 0);
            Touch(40, A.Up, 0, 0);
            Assert.Equal(new[] { "Started 1 {X=20 Y=0}", "Running 2 {X=40 Y=0}", "Completed 3 {X=60 Y=0}" }, log);
        }

        [Fact]
        public void DisabledOwnerGetsNothing() {
            Taps();
            gr.TapPressed += (s, e) => log.Add("Pressed");
            // A disabled owner gets no gesture events at all, not even TapPressed.
            box.IsEnabled = false;
            Touch(0, A.Down, 8, 8);
            Touch(50, A.Up, 8, 8);
            Assert.Empty(log);
        }

        [Fact]
        public void AndroidSettingsReachParentAndConsumedEvents() {
            // With nothing consumed OnTouch returns false; with AndroidInterceptAllTouchEvents set
            // it returns true.
            Assert.False(Touch(0, A.Down, 8, 8));
            gr.AndroidInterceptAllTouchEvents = true;
            gr.AndroidDisallowParentToInterceptTouchEvent = true;
            Assert.True(Touch(10, A.Down, 8, 8));
            Assert.True(parent.DisallowInterceptTouchEvent);
            Touch(20, A.Up, 8, 8);
            Assert.True(parent.DisallowInterceptTouchEvent);
            // The parent's disallow flag stays set through Up and is cleared only by Cancel once
            // this option is on.
            gr.AndroidCancelDisallowInterceptTouchEvent = true;
            Touch(30, A.Cancel, 8, 8);
            Assert.False(parent.DisallowInterceptTouchEvent);
        }
    }
}
