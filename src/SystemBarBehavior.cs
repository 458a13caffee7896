using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal;

/// <summary>
/// The system bars' colours and foregrounds that a page asks for; each one left unset (null) falls
/// through to the ThemeManager's.
/// </summary>
public class SystemBarBehavior {
    public AppTheme? StatusBarForeground { get; set; }
    public AppTheme? AndroidNavigationBarForeground { get; set; }
    public Color AndroidStatusBarBackground { get; set; }
    public Color AndroidNavigationBarBackground { get; set; }
}
