/*
 * Flips the PDF viewer's thumbnail pane and copies the new state into preferences so it persists;
 * checked while thumbnails show, unchecked without a viewer.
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
	[Action("Pdf.Thumbnails")]
	public class PdfThumbnailsAction : PdfAction
	{
		protected override void ExecuteOnPdf(InputUIContext context)
		{
			PdfViewer.ShowThumbnails = !PdfViewer.ShowThumbnails;
			App.Preferences.ShowPdfThumbnails = PdfViewer.ShowThumbnails;
		}
		public override bool IsChecked(InputUIContext context)
		{
			return PdfViewer != null && PdfViewer.ShowThumbnails;
		}
	}
}
