// Stand-in for Android's Typeface: a font family with a weight and a slant.
namespace Android.Graphics {
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
    public class Typeface : Java.Lang.Object {
        Typeface(string familyName, int weight, bool italic) {
            FamilyName = familyName;
            Weight = weight;
            IsItalic = italic;
        }
        public static Typeface Default { get; } = new Typeface("sans-serif", 400, false);
        /// <summary>
        /// The family this typeface was created from (the stand-in's own member).
        /// </summary>
        public string FamilyName { get; }
        public int Weight { get; }
        public bool IsItalic { get; }
        public static Typeface Create(string familyName, TypefaceStyle style) {
            return new Typeface(familyName, (style & TypefaceStyle.Bold) != 0 ? 700 : 400, (style & TypefaceStyle.Italic) != 0);
        }
        public static Typeface Create(Typeface family, int weight, bool italic) {
            return new Typeface(family.FamilyName, weight, italic);
        }
    }
}
