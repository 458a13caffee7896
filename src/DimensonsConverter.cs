#if __ANDROID__
using Android.Content;
using Android.Content.Res;
using Android.Util;
#endif
namespace DevExpress.Maui.Core.Internal {
	public static class DimensonsConverter {
		public static int DipToPx(double dip) {
			float scale = 0;
#if __ANDROID__
			scale = Resources.System.DisplayMetrics?.Density ?? 0;
#endif
			return (int)(dip * scale);
		}
	}
}
