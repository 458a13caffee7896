/*
 * Declares a contract for objects exposing settable pan and swipe gesture callbacks.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;

namespace DevExpress.Maui.Core.Internal {
    public interface IDXPanAndSwipeGestureOwner {
        /// <summary>
        /// Takes two points plus the gesture status.
        /// </summary>
        Action<Point, Point, GestureStatus> MauiPan { get; set; }
        Action<SwipeDirection> MauiSwipe { get; set; }
    }
}
