/*
 * Switches the PDF viewer to whole-page fitting and saves that as the preferred fit mode; the
 * action reads as checked while the viewer fits the page.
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
	[Action("Pdf.FitPage")]
	public class PdfFitPageAction : PdfAction
	{
		protected override void ExecuteOnPdf(InputUIContext context)
		{
			PdfViewer.FitPage = true;
			App.Preferences.PdfFitMode = PdfFit.Page;
		}
		public override bool IsChecked(InputUIContext context)
		{
			return PdfViewer != null && PdfViewer.FitPage;
		}
		/// <summary>
		/// Visibility and both menu placements follow touch mode, so outside touch mode the action
		/// shows in none of them.
		/// </summary>
		public override bool IsVisible(InputUIContext context)
		{
			return WelreLio.Common.Platform.IsTouchMode;
		}
		public override bool ShowInMainMenu
		{
			get
			{
				return WelreLio.Common.Platform.IsTouchMode;
			}
		}
		public override bool ShowInContextMenu
		{
			get
			{
				return WelreLio.Common.Platform.IsTouchMode;
			}
		}
	}
}
