/*
 * Toggles the PDF find panel open or closed; the checked state mirrors the panel and reads as
 * unchecked when there is no panel.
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
	[Action("Pdf.Find")]
	public class PdfFindAction : PdfAction
	{
		protected override void ExecuteOnPdf(InputUIContext context)
		{
			FindPanel.IsOpen = !FindPanel.IsOpen;
		}
		public override bool IsChecked(InputUIContext context)
		{
			return FindPanel != null && FindPanel.IsOpen;
		}
	}
}
