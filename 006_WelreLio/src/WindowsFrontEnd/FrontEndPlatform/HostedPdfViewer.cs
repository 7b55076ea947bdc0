/*
 * Lets outside code see mouse presses and releases on a PdfViewer before the viewer does; a
 * handler that sets e.Handled keeps the base viewer from acting on that click.
 */
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.Wpf;
using System;
using System.Windows;
using System.Windows.Input;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
	internal class HostedPdfViewer : PdfViewer
	{
		private PdfViewerControl _owner;

		public EventHandler<MouseButtonEventArgs> _x_x_xxx_x_x_xx_x__;
		public EventHandler<MouseButtonEventArgs> ___x__x_xxx___x_xxx_x_x_;

		public HostedPdfViewer(PdfViewerControl owner)
		{
			_owner = owner;
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			___x__x_xxx___x_xxx_x_x_?.Invoke(this, e);

			// The hook runs first, so the base handling is skipped only when a handler has marked
			// the event handled.
			if (!e.Handled)
			{
				base.OnMouseUp(e);
			}
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			_x_x_xxx_x_x_xx_x__?.Invoke(this, e);

			if (!e.Handled)
			{
				base.OnMouseDown(e);
			}
		}
	}
}
