/*
 * Defines PDF viewer menu actions that share one base class, which reaches the plugin's current
 * PDF view and is enabled only while a viewer exists. Each click runs the subclass operation and
 * then refreshes the view. Zoom and actual-size also store the resulting scale in the application
 * settings as a custom default.
 */
namespace WelreLio.Actions.Attachment {
    public abstract class BasePdfAction : BaseActionDescriptor {
        protected abstract void PerformAction(ActionContext context);
        
        /// <summary>
        /// The null-conditional chain yields null when there is no plugin, no current view or no
        /// viewer, which disables the action.
        /// </summary>
        protected IPdfViewer CurrentPdfViewer => BaseAttachmentAction.Plugin?.currentPdfView?.pdfViewer;
        protected PdfViewControl CurrentPdfView => BaseAttachmentAction.Plugin?.currentPdfView;
        public override bool IsSensitive(ActionContext context) => CurrentPdfViewer != null;

        protected override void OnClick(ActionContext context) {
            PerformAction(context);
            // The refresh follows every action, so subclasses don't redraw on their own.
            BaseAttachmentAction.Plugin.currentPdfView.Refresh();
        }
    }
    [ActionId("Pdf.ZoomIn")]
    public class PdfZoomIn : BasePdfAction {
        protected override void PerformAction(ActionContext context) {
            CurrentPdfViewer.IncreaseScaleLevel();
            // The mode is switched to CustomScale before the scale is stored, so the viewer's new
            // scale is kept as the default.
            DesktopApp.Settings.PdfScaleType = PdfScaleType.CustomScale;
            DesktopApp.Settings.PdfDefaultScale = CurrentPdfViewer.CurrentScale;
        }
    }

    [ActionId("Pdf.ZoomOut")]
    public class PdfZoomOut : BasePdfAction {
        protected override void PerformAction(ActionContext context) {
            CurrentPdfViewer.DecreaseScaleLevel();
            DesktopApp.Settings.PdfScaleType = PdfScaleType.CustomScale;
            DesktopApp.Settings.PdfDefaultScale = CurrentPdfViewer.CurrentScale;
        }
    }

    [ActionId("Pdf.ActualSize")]
    public class PdfActualSize : BasePdfAction {
        protected override void PerformAction(ActionContext context) {
            // Only a flag is set; the scale itself changes at the next render, while the stored
            // default becomes 1.
            CurrentPdfViewer.autoScaleNextRender = true;
            DesktopApp.Settings.PdfScaleType = PdfScaleType.CustomScale;
            DesktopApp.Settings.PdfDefaultScale = 1f;
        }
        /// <summary>
        /// Checked only while that flag is still set on an existing viewer.
        /// </summary>
        public override bool IsChecked(ActionContext context) => CurrentPdfViewer != null && CurrentPdfViewer.autoScaleNextRender; 
    }

    [ActionId("Pdf.RotateClockwise")]
    public class PdfRotateClockwise : BasePdfAction {
        protected override void PerformAction(ActionContext context) {
            // Rotation and print leave the scale settings unchanged.
            CurrentPdfViewer.RotateCurrentViewClockwise();
        }
    }

    [ActionId("Pdf.RotateCounterclockwise")]
    public class PdfRotateCounterclockwise : BasePdfAction {
        protected override void PerformAction(ActionContext context) {
            CurrentPdfViewer.RotateCurrentViewCounterclockwise();
        }
    }

    [ActionId("Pdf.Print")]
    public class PdfPrint : BasePdfAction {
        protected override void PerformAction(ActionContext context) {
            CurrentPdfViewer.Print();
        }
    }
}
