/*
 * Holds Android system bar settings and the system seed color, and pushes bar colors and icon
 * brightness to the current activity's window. Each bar-related setter stores a changed value and
 * calls UpdateSystemBars, and an unchanged value is ignored. UpdateSystemBars takes each bar
 * setting from the current SystemBarBehavior first, then from ThemeManager, then from the theme's
 * surface color. The seed color is read from eight consecutive color resources on API 31 and
 * later. Changing the seed color raises SeedColorChanged and then refreshes the bars. No window is
 * touched until CurrentActivity is set.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Internal;

public class PlatformThemeManager : IPlatformThemeManager {
    Activity currentActivity;
    SystemBarBehavior currentSystemBarBehavior;
    HCTColorModel systemSeedColor;
    bool applyThemeToBars;
    AppTheme statusBarForeground;
    Color statusBarBackground;
    AppTheme navigationBarForeground;
    Color navigationBarBackground;

    internal Activity CurrentActivity { 
        get => currentActivity;
        set {
            // Only the first activity is kept; later assignments are ignored until the field is
            // set back to null.
            if(currentActivity is not null && value is not null)
                return;
            currentActivity = value;
        }
    }
    public SystemBarBehavior CurrentSystemBarBehavior {
        get => currentSystemBarBehavior;
        set {
            if(currentSystemBarBehavior == value)
                return;
            currentSystemBarBehavior = value;
            UpdateSystemBars();
        }
    }
    public HCTColorModel SystemSeedColor {
        get => systemSeedColor;
        set {
            if(systemSeedColor == value)
                return;
            systemSeedColor = value;
            RaiseSeedColorChanged();
        }
    }
    public bool ApplyThemeToSystemBars {
        get { return applyThemeToBars; }
        set {
            if(applyThemeToBars == value)
                return;
            applyThemeToBars = value;
            UpdateSystemBars();
        }
    }
    public AppTheme StatusBarForeground {
        get => statusBarForeground;
        set {
            if(statusBarForeground == value)
                return;
            statusBarForeground = value;
            UpdateSystemBars();
        }
    }
    public Color StatusBarBackground {
        get => statusBarBackground;
        set {
            if(statusBarBackground == value)
                return;
            statusBarBackground = value;
            UpdateSystemBars();
        }
    }
    public AppTheme NavigationBarForeground {
        get => navigationBarForeground;
        set {
            if(navigationBarForeground == value)
                return;
            navigationBarForeground = value;
            UpdateSystemBars();
        }
    }
    public Color NavigationBarBackground {
        get => navigationBarBackground;
        set {
            if(navigationBarBackground == value)
                return;
            navigationBarBackground = value;
            UpdateSystemBars();
        }
    }

    public event EventHandler SeedColorChanged;

    public void Initialize() {
        // FindSeedColor scans this resource id and the seven ids after it, and returns null before
        // API 31.
        SystemSeedColor = FindSeedColor(17170489);
    }
    public void OnThemeChanged() {
        UpdateSystemBars();
    }
    public void UpdateSystemBars() {
        var window = CurrentActivity?.Window;
        if(window is null)
            return;
        // The surface color is the last fallback, used only when
        // ThemeManager.ApplyThemeToSystemBars is on. Otherwise a null color is left, and that bar
        // keeps its current color.
        var defaultBarColor = ThemeManager.ApplyThemeToSystemBars ? ThemeManager.Theme.Scheme.Surface : null;
        // For example, if neither the behavior nor ThemeManager gives a status bar background, the
        // surface color is used, or null if theming of the bars is off.
        var bg = CurrentSystemBarBehavior?.AndroidStatusBarBackground ?? ThemeManager.AndroidStatusBarBackground ?? defaultBarColor;
        var brightBars = CurrentSystemBarBehavior?.StatusBarForeground ?? ThemeManager.StatusBarForeground;
        var navBg = CurrentSystemBarBehavior?.AndroidNavigationBarBackground ?? ThemeManager.AndroidNavigationBarBackground ?? defaultBarColor;
        var navBrightBars = CurrentSystemBarBehavior?.AndroidNavigationBarForeground ?? ThemeManager.AndroidNavigationBarForeground;
        // Unspecified follows ThemeManager.IsLightTheme, and any other value counts as light only
        // when it is AppTheme.Light.
        bool isStatusBarLight = brightBars == AppTheme.Unspecified ? ThemeManager.IsLightTheme : brightBars == AppTheme.Light;
        bool isNavBarLight = navBrightBars == AppTheme.Unspecified ? ThemeManager.IsLightTheme : navBrightBars == AppTheme.Light;
        if(navBg is not null)
            window.SetNavigationBarColor(navBg.ToPlatform());
        if(bg is not null)
            window.SetStatusBarColor(bg.ToPlatform());
        // Each flag is set or cleared by itself, so the other SystemUiFlags bits keep their
        // values.
        window.DecorView.SystemUiFlags = isStatusBarLight ? window.DecorView.SystemUiFlags | SystemUiFlags.LightStatusBar : window.DecorView.SystemUiFlags & ~SystemUiFlags.LightStatusBar;
        window.DecorView.SystemUiFlags = isNavBarLight ? window.DecorView.SystemUiFlags | SystemUiFlags.LightNavigationBar : window.DecorView.SystemUiFlags & ~SystemUiFlags.LightNavigationBar;
    }
    void RaiseSeedColorChanged() {
        // Subscribers are notified before the bars are refreshed with the new state.
        SeedColorChanged?.Invoke(this, System.EventArgs.Empty);
        UpdateSystemBars();
    }
    HCTColorModel FindSeedColor(int baseColorId) {
        if((int)Build.VERSION.SdkInt < 31)
            return null;
        HCTColorModel result = new HCTColorModel(AndroidColorFromResources(baseColorId));
        // The base color is compared with each of the next seven colors, and the one with the
        // highest chroma is kept. Because the test is strict, a tie keeps the earlier color.
        for(int i = 1; i < 8; i++) {
            HCTColorModel bufferedColor = new HCTColorModel(AndroidColorFromResources(baseColorId + i));
            if(bufferedColor.Chroma > result.Chroma) {
                result = bufferedColor;
            }
        }
        return result;
    }
    uint AndroidColorFromResources(int resId) {
#pragma warning disable
        // Reads through the running MAUI application's context, so Application.Current and its
        // handler must already exist.
        return (uint)Microsoft.Maui.Controls.Application.Current.Handler.MauiContext.Context.Resources.GetColor(resId, null).ToArgb();
#pragma warning restore
    }
    internal void OnActivityCreated() {
        // With no tracked activity, the seed color is not read again.
        if(CurrentActivity is null)
            return;
        var seedColor = FindSeedColor(17170489);
        // When the color is unchanged the method returns early. Otherwise the setter raises
        // SeedColorChanged and refreshes the bars.
        if(seedColor == SystemSeedColor)
            return;
        SystemSeedColor = seedColor;
    }
}
