using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
namespace DevExpress.Maui.Core.Internal {
	public class SizeWithSingleValueTypeConverter : SizeTypeConverter {
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			// A lone number such as "10" becomes Size(10), with equal width and height. It is
			// parsed with the invariant culture, as SizeTypeConverter parses its numbers. Text with
			// a comma, or text that does not parse, goes to SizeTypeConverter.
			if(value is string val && !val.Contains(",") && double.TryParse(val, NumberStyles.Number, CultureInfo.InvariantCulture, out double size)) {
				return new Size(size);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
