using Android.Content;
using Android.Content.Res;
using Android.Graphics;
#if NET9_0
using _Microsoft.Android.Resource.Designer;
#endif
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using DevExpress.Maui.Core.Internal;
namespace DevExpress.Maui.Core.Android.Internal {
	static class AndroidCustomViewExtensions {
		internal static Typeface ConvertToTypeface(this Microsoft.Maui.Font font, Element element) {
			return font.ToTypeface(ViewHelper.GetFontManager(element));
		}
	}
}
