using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// An element placed by a virtualizing layout; Index is its position in the items source.
    /// </summary>
    public class LayoutElement {
        public int Index { get; set; }
    }
    /// <summary>
    /// One cell of a row: its requested length, the length of its content (for Auto) and the
    /// bounds a star length is kept within.
    /// </summary>
    public struct ConstrainedSize {
        public GridLength Length { get; set; }
        public double ContentLength { get; set; }
        public double MinLength { get; set; }
        public double MaxLength { get; set; }
    }
    public struct Constraint {
        public double Min { get; }
        public double Max { get; }
        public double StarCount { get; }
        public Constraint(double min, double max, double starCount) {
            Min = min;
            Max = max;
            StarCount = starCount;
        }
    }
}
