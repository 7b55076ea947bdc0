/*
 * Asks the PDF viewer to rotate counterclockwise when Pdf.RotateCounterclockwise runs; unlike the
 * fit actions, nothing is saved to preferences.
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
	[Action("Pdf.RotateCounterclockwise")]
	public class PdfRotateCounterclockwiseAction : PdfAction
	{
		protected override void ExecuteOnPdf(InputUIContext context)
		{
			PdfViewer.RotateCounterclockwise();
		}
	}
}
