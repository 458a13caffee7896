using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal;

/// <summary>
/// The app-wide theme settings. A change to one refreshes the platform through the
/// IPlatformThemeManager registered in the app's services.
/// </summary>
public static class ThemeManager {
    static bool applyThemeToSystemBars;
    static Theme theme = new Theme(new ColorScheme(Colors.White));
    static Color androidStatusBarBackground;
    static AppTheme statusBarForeground;
    static Color androidNavigationBarBackground;
    static AppTheme androidNavigationBarForeground;

    /// <summary>
    /// Whether the theme's Surface colour fills a system bar that has no colour of its own.
    /// </summary>
    public static bool ApplyThemeToSystemBars {
        get => applyThemeToSystemBars;
        set => SetPropertyHelper.Set(ref applyThemeToSystemBars, value, OnThemeChanged);
    }
    /// <summary>
    /// Starts as a plain theme whose Surface is white.
    /// </summary>
    public static Theme Theme {
        get => theme;
        set => SetPropertyHelper.Set(ref theme, value, OnThemeChanged);
    }
    public static Color AndroidStatusBarBackground {
        get => androidStatusBarBackground;
        set => SetPropertyHelper.Set(ref androidStatusBarBackground, value, OnThemeChanged);
    }
    public static AppTheme StatusBarForeground {
        get => statusBarForeground;
        set => SetPropertyHelper.Set(ref statusBarForeground, value, OnThemeChanged);
    }
    public static Color AndroidNavigationBarBackground {
        get => androidNavigationBarBackground;
        set => SetPropertyHelper.Set(ref androidNavigationBarBackground, value, OnThemeChanged);
    }
    public static AppTheme AndroidNavigationBarForeground {
        get => androidNavigationBarForeground;
        set => SetPropertyHelper.Set(ref androidNavigationBarForeground, value, OnThemeChanged);
    }
    /// <summary>
    /// Follows the app's theme: light unless the app's requested theme is dark.
    /// </summary>
    public static bool IsLightTheme => Application.Current?.RequestedTheme != AppTheme.Dark;

    static void OnThemeChanged() {
        IPlatformApplication.Current?.Services.GetService<IPlatformThemeManager>()?.OnThemeChanged();
    }
}
