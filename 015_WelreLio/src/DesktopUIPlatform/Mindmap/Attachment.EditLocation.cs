/*
 * Opens the visual editor for a single Location attachment. The toolbar variant is always shown,
 * without icon or text, and is enabled by the same single-Location check. ExecuteAction edits the
 * attachment's visual element when one is found. Otherwise it places the editor near the
 * attachment's point on the mindmap panel or, failing that, at the mouse pointer.
 */
using System;
using Xwt;
using WelreLio.Core;
using AttachmentTypes = WelreLio.Core.Attachment.AttachmentTypes;

namespace WelreLio.DesktopUIPlatform.Mindmap
{
    [Action("Attachment.EditLocationToolbar")]
    public class EditLocationToolbarAction : EditLocationAction
    {
        public override bool CanDisplay(IExecutionContext context)
        {
            return true;
        }
        /// <summary>
        /// Repeats EditLocationAction's display condition, so the toolbar entry is always visible
        /// but enabled only for one Location attachment after a successful previous action.
        /// </summary>
        public override bool CanEnable(IExecutionContext context)
        {
            return this.HasPreviousActionSucceeded && this.Attachments.Count == 1 && this.Attachments[0].Type == AttachmentTypes.Location;
        }
        public override bool DisplayIcon
        {
            get
            {
                return false;
            }
        }
        public override bool DisplayText
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Action to edit a Location attachment
    /// </summary>
    [Action("Attachment.EditLocation")]
    public class EditLocationAction : ActionBase
    {
        /// <summary>
        /// Can execute if only one attachment was selected and the attachment is of type location.
        /// </summary>
        /// <returns></returns>
        public override bool CanDisplay(IExecutionContext context)
        {
            return this.HasPreviousActionSucceeded && this.Attachments.Count == 1 && this.Attachments[0].Type == AttachmentTypes.Location;
        }

        protected override void ExecuteAction(IExecutionContext context)
        {
            // Only the first attachment is edited; the display and enable checks require exactly
            // one.
            EntityAttachment ea = this.Attachments[0];
            VisualAttachment ve = FindVisualAttachment(ea);
            if (ve != null)
            {
                VisualEditors.EditExisting(ve, ea, VisualEditors.VisualEditTypes.ToolBar);
            }
            else if ( DesktopApp.MainWindow != null && this.MainForm.MindmapPanel != null )
            {
                Point? p = this.MainForm.MindmapPanel.GetAttachmentLocation(ea.ID);

                if ( p.HasValue )
                {
                    // The editor is offset from the attachment's point, so a location of (100, 50)
                    // becomes (110, 38).
                    Point p2 = new Point( p.Value.X+10.0, p.Value.Y-12.0 );
                    VisualEditors.EditExisting( this.MainForm.MindmapPanel.ToolBarContainer, ea, VisualEditors.VisualEditTypes.ToolBar, p2, false);
                }
                else
                {
                    // When the mindmap view's root widget has been disposed, the editor is hosted
                    // in the panel's toolbar container instead.
                    if (!this.MainForm.MindmapView.RootWidget.IsDisposed)
                    {
                        VisualEditors.EditExisting(this.MainForm.MindmapView, ea, VisualEditors.VisualEditTypes.ToolBar, Desktop.MouseLocation, true);
                    }
                    else
                        VisualEditors.EditExisting(this.MainForm.MindmapPanel.ToolBarContainer, ea, VisualEditors.VisualEditTypes.ToolBar, Desktop.MouseLocation, true);
                } 
            }
        }
    }
}
