using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal;

public class Theme {
    public Theme(ColorScheme scheme) {
        Scheme = scheme;
    }
    public ColorScheme Scheme { get; }
}
public class ColorScheme {
    public ColorScheme(Color surface) {
        Surface = surface;
    }
    /// <summary>
    /// The colour of surfaces, which fills the system bars when the theme is applied to them.
    /// </summary>
    public Color Surface { get; }
}
