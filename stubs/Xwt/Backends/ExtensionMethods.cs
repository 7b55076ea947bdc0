// Stand-in for the Xwt UI toolkit (headless): how platform code reaches the backend (native) object of a widget, window or image.
using Xwt.Drawing;

namespace Xwt.Backends
{
	public static class ExtensionMethods
	{
		public static object GetBackend (this Widget widget) => Toolkit.GetBackend (widget);

		/// <summary>The platform image an image wraps, else the image itself.</summary>
		public static object GetBackend (this Image image) => image?.NativeImage ?? image;
	}
}
