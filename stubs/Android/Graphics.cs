// Stand-in for Android's graphics and Uri types that the library uses.
using System;

namespace Android.Graphics {
    public struct Color : IEquatable<Color> {
        readonly uint argb;
        public Color(int argb) {
            this.argb = (uint)argb;
        }
        public Color(byte r, byte g, byte b, byte a) {
            argb = (uint)a << 24 | (uint)r << 16 | (uint)g << 8 | b;
        }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => (int)argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => (int)argb;
        public static bool operator ==(Color left, Color right) => left.Equals(right);
        public static bool operator !=(Color left, Color right) => !left.Equals(right);
        public override string ToString() => "#" + argb.ToString("X8");
    }
}
namespace Android.Graphics.Drawables {
    public class Drawable : Java.Lang.Object { }
}
namespace Android.Net {
    public class Uri : Java.Lang.Object {
        readonly System.Uri uri;
        Uri(System.Uri uri) {
            this.uri = uri;
        }
        public string Path => uri.LocalPath;
        /// <summary>
        /// Parse throws UriFormatException for a relative or malformed string, as System.Uri does,
        /// whereas Android's Uri.parse accepts any string.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(new System.Uri(uriString));
        public override string ToString() => uri.ToString();
    }
}
