using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    // TransferWindow nicely wraps the transfer user interface in order
    // to maintain a few local states which are best not stored in the
    // shared part of the UI.
	public class TransferWindow : Window
	{
        // The transfer user interface.
		public readonly WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx UserInterface;
        // The transfer widget.
        public readonly __xxxx______xx___xxx_xx TransferWidget;
        // The Xwt widget which wraps the transfer widget; it makes the
        // widget scalable.
        Canvas scalingCanvas;

        // Creates a window for a specific transfer.
        // |context| is handed to the user interface of the window.
        // |attachmentSource| is the source for the attachment.
		public TransferWindow(WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____ context, WelreLio.Core.Model.IAttachmentSource attachmentSource)
		{
			UserInterface = ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx>();
			UserInterface.__xx_x_xxxx__xxx__x____(context);

			TransferWidget = new __xxxx______xx___xxx_xx(UserInterface, _x__x_xx_xx_x__x_xx___.___xx_x__xxx__x_x_xxx_);
			InitializeLayout();
			SetAttachmentSource(attachmentSource, false);
			openWindows.Add(this);
		}

        protected override void OnBoundsChanged(BoundsChangedEventArgs args)
		{
			base.OnBoundsChanged(args);
			scalingCanvas.SetChildBounds(TransferWidget, scalingCanvas.Bounds);
		}

		void InitializeLayout()
		{
			Width = 600;
			Height = 800;
			Padding = 0;
			Resizable = true;

			scalingCanvas = new Canvas { BackgroundColor = __x_____x_x_xxx__x_x_x_.____xx_x____x___x_xxxx__ };
			scalingCanvas.AddChild(TransferWidget);
			Content = scalingCanvas;
		}

		// Sets the attachment source.
		// |attachmentSource| is the source to the attachment.
		// |userCanceled| is true if the user has canceled a downlaod.
        public void SetAttachmentSource(WelreLio.Core.Model.IAttachmentSource attachmentSource, bool userCanceled)
        {
            TransferWidget._x__xxxxxx___________xx_(attachmentSource, userCanceled, false);
            Title = attachmentSource.___x_xxx_x_xx__x__x_x;
        }

        // Called when the window is closed; it cancels the transfer.
		protected override void OnClosed()
		{
            TransferWidget.__x___x_xx__x_x_xxx__xxx();
			UserInterface.____x____xxxxxxxxx_xxx__(true);
			base.OnClosed();
		}

        // Requests that the user interface cancels any ongoing transfer.
        public void CancelTransfer()
        {
            TransferWidget.__x___x_xx__x_x_xxx__xxx();
        }

        /// <summary>
        /// Gets a reference to the TransferWindow with the focus.
        /// </summary>
        public static TransferWindow FocusedWindow
        {
            get {
                foreach (var window in openWindows)
                    if (window.HasFocus)
                        return window;
                return null;
            }
        }

        /// <summary>
        /// Gets the TransferWindow windows.
        /// </summary>
        static readonly HashSet<TransferWindow> openWindows = 
		new HashSet<TransferWindow>();
	}
}
