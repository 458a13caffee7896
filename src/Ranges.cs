/*
 * Defines closed integer and double ranges whose constructors order the bounds, so Min never
 * exceeds Max. A range at the type's minimum value for both bounds serves as the invalid marker.
 * IsWithin and ToString check that marker, and equality compares both bounds.
 */
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
namespace DevExpress.Maui.Core.Internal {
	public struct RangeI {
		public static RangeI Zero { get { return new RangeI(0, 0); } }
		/// <summary>
		/// Any range built as (int.MinValue, int.MinValue) equals this and so counts as invalid;
		/// default(RangeI) is (0, 0), equal to Zero and valid.
		/// </summary>
		public static RangeI Invalid { get { return new RangeI(int.MinValue, int.MinValue); } }
		public static bool operator ==(RangeI a, RangeI b) {
			return a.Equals(b);
		}        
		public static bool operator !=(RangeI a, RangeI b) {
			return !(a == b);
		}
		readonly int min;        
		readonly int max;
		public int Min { get { return this.min; } }
		public int Max { get { return this.max; } }
		public bool IsValid { get { return this != Invalid; } }
		/// <summary>
		/// Bounds given in reverse are swapped: new RangeI(5, 2) has Min 2 and Max 5.
		/// </summary>
		public RangeI(int min, int max) {
			if(min > max) {
				this.min = max;
				this.max = min;
			} else {
				this.min = min;
				this.max = max;
			}
		}
		/// <summary>
		/// Both ends are included: for [2, 5], 2 and 5 are within and 6 is not.
		/// </summary>
		public bool IsWithin(int value) {
			if(!IsValid) return false;
			return value >= min && value <= max;
		}
		public override bool Equals(object obj) {
			if(obj == null || GetType() != obj.GetType())
				return false;
			RangeI other = (RangeI)obj;
			return this.min == other.min && this.max == other.max;
		}
		public override int GetHashCode() {
			// XOR of the bounds, so a single-point range such as (3, 3) hashes to 0, like Zero.
			return this.min ^ this.max;
		}
		public override string ToString() {
			return IsValid ? string.Format("[RangeI: {0} - {1}]", Min, Max) : "[RangeI: Invalid]";
		}
	}
	public struct RangeD {
		public static RangeD Zero { get { return new RangeD(0.0, 0.0); } }
		/// <summary>
		/// As with RangeI, (double.MinValue, double.MinValue) is the invalid marker.
		/// </summary>
		public static RangeD Invalid { get { return new RangeD(double.MinValue, double.MinValue); } }
		public static bool operator ==(RangeD a, RangeD b) {
			return a.Equals(b);
		}
		public static bool operator !=(RangeD a, RangeD b) {
			return !(a == b);
		}
		readonly double min;        
		readonly double max;
		public double Min { get { return this.min; } }
		public double Max { get { return this.max; } }
		public bool IsValid { get { return this != Invalid; } }
		public RangeD(double min, double max) {
			if(min > max) {
				this.min = max;
				this.max = min;
			} else {
				this.min = min;
				this.max = max;
			}
		}
		public bool IsWithin(double value) {
			if(!IsValid) return false;
			return value >= min && value <= max;
		}
		public override bool Equals(object obj) {
			if(obj == null || GetType() != obj.GetType())
				return false;
			RangeD other = (RangeD)obj;
			return this.min == other.min && this.max == other.max;
		}
		public override int GetHashCode() {
			return this.min.GetHashCode() ^ this.max.GetHashCode();
		}
		public override string ToString() {
			return IsValid ? string.Format("[RangeD: {0} - {1}]", Min, Max) : "[RangeD: Invalid]";
		}
	}
}
