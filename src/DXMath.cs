/*
 * Small numeric helpers: linear interpolation, integer clamping, wrapping degrees into [0, 360), a
 * 3x3 matrix times vector product and degree-to-radian conversion.
 */
using System;
namespace DevExpress.Maui.Core.Internal {
    public static class DXMath {
        public static double Lerp(double start, double stop, double amount) {
            // amount is not clamped: Lerp(10, 20, 0.25) gives 12.5, and amounts outside 0..1
            // extrapolate past start or stop.
            return (1 - amount) * start + amount * stop;
        }
        public static int ClampInt(int min, int max, int input) {
            if (input < min) return min;
            if (input > max) return max;
            return input;
        }
        public static double SanitizeDegreesDouble(double degrees) {
            // C# % keeps the dividend's sign, so -30 stays -30 here and becomes 330 once 360 is
            // added below.
            degrees = degrees % 360.0;
            if (degrees < 0) {
                degrees += 360.0;
            }
            return degrees;
        }
        public static double[] MatrixMultiply(double[] row, double[][] matrix) {
            double x = row[0] * matrix[0][0] + row[1] * matrix[0][1] + row[2] * matrix[0][2];
            double y = row[0] * matrix[1][0] + row[1] * matrix[1][1] + row[2] * matrix[1][2];
            double z = row[0] * matrix[2][0] + row[1] * matrix[2][1] + row[2] * matrix[2][2];
            return new double[] { x, y, z };
        }
        public static double ToRadians(double angdeg) {
            return (Math.PI / 180) * (angdeg);
        }
    }
}
