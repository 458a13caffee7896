/*
 * Screen-size markup extension keyed on width: its thresholds default to the Width parts of the
 * default screen thresholds, and the measured size is DisplayHelper.CurrentScreenWidth.
 */
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.Core.Internal;
public class OnScreenWidthExtension : OnScreenSizeExtensionBase {
    public override double ExtraLargeThreshold { get; set; } = ON.DefaultScreenExtraLargeThreshold.Width;
    public override double LargeThreshold { get; set; } = ON.DefaultScreenLargeThreshold.Width;
    public override double MediumThreshold { get; set; } = ON.DefaultScreenMediumThreshold.Width;
    public override double SmallThreshold { get; set; } = ON.DefaultScreenSmallThreshold.Width;
    protected override double GetCurrentScreenSize() => DisplayHelper.CurrentScreenWidth;
}
