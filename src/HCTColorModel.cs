using System;

namespace DevExpress.Maui.Core.Internal;

/// <summary>
/// A colour in the HCT model, whose chroma is the CAM16 chroma under the default viewing
/// conditions: D65 white, adapting luminance 200/π times the relative luminance of L* 50,
/// background L* 50, average surround. Two models are equal when their colours are.
/// </summary>
public class HCTColorModel {
    // Linear sRGB (0..100) to CIE XYZ under D65.
    static readonly double[][] LinearRgbToXyz = {
        new[] { 0.41233895, 0.35762064, 0.18051042 },
        new[] { 0.2126, 0.7152, 0.0722 },
        new[] { 0.01932141, 0.11916382, 0.95034478 },
    };
    // CAM16's M16: XYZ to the cone responses.
    static readonly double[][] XyzToCam16Rgb = {
        new[] { 0.401288, 0.650173, -0.051461 },
        new[] { -0.250268, 1.204414, 0.045854 },
        new[] { -0.002079, 0.048952, 0.953127 },
    };
    static readonly double[] WhitePoint = { 95.047, 100.0, 108.883 };
    // Average surround: F, c and Nc.
    const double SurroundF = 1.0;
    const double SurroundC = 0.69;
    const double SurroundNc = 1.0;
    // Y of L* 50, on the scale where the white's Y is 100.
    static readonly double BackgroundY = 100 * Math.Pow(66.0 / 116.0, 3);
    static readonly double AdaptingLuminance = 200 / Math.PI * BackgroundY / 100;
    static readonly double[] RgbD;
    static readonly double Fl;
    static readonly double N;
    static readonly double Z;
    static readonly double Nbb;
    static readonly double Aw;

    static HCTColorModel() {
        double[] rgbW = DXMath.MatrixMultiply(WhitePoint, XyzToCam16Rgb);
        double d = Math.Clamp(SurroundF * (1 - 1 / 3.6 * Math.Exp((-AdaptingLuminance - 42) / 92)), 0, 1);
        RgbD = new double[3];
        for(int i = 0; i < 3; i++)
            RgbD[i] = DXMath.Lerp(1, WhitePoint[1] / rgbW[i], d);
        double k = 1 / (5 * AdaptingLuminance + 1);
        double k4 = k * k * k * k;
        Fl = 0.2 * k4 * 5 * AdaptingLuminance + 0.1 * (1 - k4) * (1 - k4) * Math.Cbrt(5 * AdaptingLuminance);
        N = BackgroundY / WhitePoint[1];
        Z = 1.48 + Math.Sqrt(N);
        Nbb = 0.725 / Math.Pow(N, 0.2);
        Aw = Achromatic(Adapt(rgbW));
    }

    readonly uint argb;

    public HCTColorModel(uint argb) {
        this.argb = argb;
        double[] linear = { Linearized(argb >> 16), Linearized(argb >> 8), Linearized(argb) };
        double[] rgbA = Adapt(DXMath.MatrixMultiply(DXMath.MatrixMultiply(linear, LinearRgbToXyz), XyzToCam16Rgb));
        double a = rgbA[0] - 12 * rgbA[1] / 11 + rgbA[2] / 11;
        double b = (rgbA[0] + rgbA[1] - 2 * rgbA[2]) / 9;
        double hue = DXMath.SanitizeDegreesDouble(Math.Atan2(b, a) * 180 / Math.PI);
        double eccentricity = (Math.Cos(DXMath.ToRadians(hue) + 2) + 3.8) / 4;
        double j = 100 * Math.Pow(Achromatic(rgbA) / Aw, SurroundC * Z);
        double t = 50000.0 / 13 * SurroundNc * Nbb * eccentricity * Math.Sqrt(a * a + b * b) / (rgbA[0] + rgbA[1] + 21 * rgbA[2] / 20);
        Chroma = Math.Pow(t, 0.9) * Math.Sqrt(j / 100) * Math.Pow(1.64 - Math.Pow(0.29, N), 0.73);
    }

    public double Chroma { get; }

    /// <summary>
    /// An sRGB channel, the low byte of the value, as linear light from 0 to 100.
    /// </summary>
    static double Linearized(uint channel) {
        double value = (channel & 0xFF) / 255.0;
        return 100 * (value <= 0.04045 ? value / 12.92 : Math.Pow((value + 0.055) / 1.055, 2.4));
    }
    /// <summary>
    /// Applies the chromatic adaptation and the post-adaptation compression to cone responses.
    /// </summary>
    static double[] Adapt(double[] rgb) {
        var result = new double[3];
        for(int i = 0; i < 3; i++) {
            double p = Math.Pow(Fl * Math.Abs(RgbD[i] * rgb[i]) / 100, 0.42);
            result[i] = Math.Sign(rgb[i]) * 400 * p / (p + 27.13) + 0.1;
        }
        return result;
    }
    static double Achromatic(double[] rgbA) {
        return (2 * rgbA[0] + rgbA[1] + rgbA[2] / 20 - 0.305) * Nbb;
    }

    public override bool Equals(object obj) {
        return obj is HCTColorModel other && argb == other.argb;
    }
    public override int GetHashCode() {
        return argb.GetHashCode();
    }
    public static bool operator ==(HCTColorModel left, HCTColorModel right) {
        return left is null ? right is null : left.Equals(right);
    }
    public static bool operator !=(HCTColorModel left, HCTColorModel right) {
        return !(left == right);
    }
}
