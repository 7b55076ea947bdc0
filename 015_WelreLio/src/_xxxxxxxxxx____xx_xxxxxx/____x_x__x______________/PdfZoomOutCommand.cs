/*
 * Registers "Pdf.ZoomOut", which mirrors PdfZoomInCommand but calls the viewer's other zoom
 * method. It then writes the same fixed enum value and the viewer's current value into the same
 * two shared properties.
 */
using WelreLio.___x____x__xx_x___x.____x__x___x_x__x_x__x_x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._xxx_xxxxx_xxx___xx____;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;





namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	[__x__x___xxx__xxxx_xx___("Pdf.ZoomOut")]
	public class PdfZoomOutCommand : PdfCommandBase
	{
		protected override void ExecuteOnViewer(___xx__x__xxx_xx_xx___xx context)
		{
			PdfViewer._x_xxx_xx_xxx_____x____();
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xx_xxxx_xx__xx__xxx = _x_x___x_xxx__x_xx__xx_x._xx__xx_x_x_x____x_x__xx;
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxxx_xx_x___x__x_xx__ = PdfViewer.___x_x_x_xxx___x_xx___x_;
		}
	}
}
