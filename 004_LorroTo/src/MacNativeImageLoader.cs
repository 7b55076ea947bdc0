/*
 * Loads the workspace icon for a file path as an SKBitmap on the main thread. Icons wider than 64
 * pixels are scaled into a new 64x64 premultiplied RGBA bitmap.
 */
using AppKit;
using Foundation;
using SkiaSharp;
using SkiaSharp.Views.Mac;

namespace LorroTo
{
	public class MacNativeImageLoader :
		WelreLio.Drawing.SkiaSharp.ISkiaNativeImageLoader
	{
		public SKBitmap LoadImage (string path)
		{
			SKBitmap bitmap = null;

			// InvokeOnMainThread waits for the block to finish, so bitmap is set before the method
			// returns.
			NSApplication.SharedApplication.InvokeOnMainThread (() => {
				using (var icon =
					NSWorkspace.SharedWorkspace.IconForFile (path)) {

					bitmap = icon.ToSKBitmap ();

					// Only the width is checked. Any wider icon becomes 64x64 whatever its height.
					if (bitmap.Width > 64) {
						var scaled =
							new SKBitmap (64, 64, SKColorType.Rgba8888, SKAlphaType.Premul);

						bitmap.ScalePixels (scaled, SKFilterQuality.High);
						// The original is freed once copied, so only the scaled bitmap is handed
						// out.
						bitmap.Dispose ();

						bitmap = scaled;
					}
				}
			});

			return bitmap;
		}
	}
}
