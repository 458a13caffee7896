namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// How a tap relates to a double tap. Simultaneous: every tap raises Tap, and the second of two
    /// quick taps raises DoubleTap too. Exclusive: the second of two quick taps raises DoubleTap
    /// instead of Tap while double taps are recognized.
    /// </summary>
    public enum RecognitionModeTap {
        Simultaneous,
        Exclusive
    }
    /// <summary>
    /// How a pan relates to a swipe. Simultaneous: a drag raises its pan and, if it ends fast or
    /// long enough, a swipe too. Exclusive: a drag that ends as a swipe, while swipes are
    /// recognized, ends its pan as Canceled instead of Completed.
    /// </summary>
    public enum RecognitionModePanSwipe {
        Simultaneous,
        Exclusive
    }
}
