/*
 * Base for PDF viewer commands. Such a command is enabled only when the viewer, reached through a
 * null-conditional chain from the owner, exists. Execution runs the subclass's ExecuteOnViewer and
 * then calls a method on the viewer panel.
 */
using WelreLio.____xx__x__x__x__x;
using WelreLio.Design;





namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	public abstract class PdfCommandBase : _xxx___xx_x_xx_x__xx
	{
		protected abstract void ExecuteOnViewer(___xx__x__xxx_xx_xx___xx context);

		protected IPdfViewer PdfViewer
		{
			get
			{
				return _xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx?.__xxx___x_x_x_x__xx__x_x?.__xxxx_xx__xxx_x__xxx;
			}
		}

		protected ___x____x_xx_x_xx_x__ ViewerPanel
		{
			get
			{
				return _xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx?.__xxx___x_x_x_x__xx__x_x;
			}
		}

		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
		{
			return PdfViewer != null;
		}

		protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
		{
			ExecuteOnViewer(context);
			// The panel is dereferenced directly here, so this depends on the availability check
			// having found the viewer.
			_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx.__xxx___x_x_x_x__xx__x_x._____x_xxxx__x__xx___xx_();
		}
	}
}
