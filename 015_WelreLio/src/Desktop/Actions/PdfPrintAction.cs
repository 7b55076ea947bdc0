/*
 * Calls Print on the current PDF viewer when the Pdf.Print action runs; nothing is stored in
 * preferences.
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
	[Action("Pdf.Print")]
	public class PdfPrintAction : PdfAction
	{
		protected override void ExecuteOnPdf(InputUIContext context)
		{
			PdfViewer.Print();
		}
	}
}
