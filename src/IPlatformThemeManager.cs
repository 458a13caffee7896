namespace DevExpress.Maui.Core.Internal;

public interface IPlatformThemeManager {
    /// <summary>
    /// Applies the ThemeManager's changed settings to the platform, e.g. to the system bars.
    /// </summary>
    void OnThemeChanged();
}
