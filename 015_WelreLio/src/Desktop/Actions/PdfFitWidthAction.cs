/*
 * Switches the PDF viewer to fit-to-width and stores that in preferences as the fit mode; checked
 * while the viewer fits width, unchecked without a viewer.
 */
using System;
using WelreLio.Core.DataExchange.Models;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Utilities;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop.Actions
{
	[Action("Pdf.FitWidth")]
	public class PdfFitWidthAction : PdfAction
	{
		protected override void ExecuteOnPdf(InputUIContext context)
		{
			PdfViewer.FitWidth = true;
			App.Preferences.PdfFitMode = PdfFit.Width;
		}
		public override bool IsChecked(InputUIContext context)
		{
			return PdfViewer != null && PdfViewer.FitWidth;
		}
	}
}
