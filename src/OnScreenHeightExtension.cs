/*
 * Screen-size markup extension keyed on height: its thresholds default to the Height parts of the
 * default screen thresholds, and the measured size is DisplayHelper.CurrentScreenHeight.
 */
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.Core.Internal;
public class OnScreenHeightExtension : OnScreenSizeExtensionBase {
    public override double ExtraLargeThreshold { get; set; } = ON.DefaultScreenExtraLargeThreshold.Height;
    public override double LargeThreshold { get; set; } = ON.DefaultScreenLargeThreshold.Height;
    public override double MediumThreshold { get; set; } = ON.DefaultScreenMediumThreshold.Height;
    public override double SmallThreshold { get; set; } = ON.DefaultScreenSmallThreshold.Height;
    protected override double GetCurrentScreenSize() => DisplayHelper.CurrentScreenHeight;
}
