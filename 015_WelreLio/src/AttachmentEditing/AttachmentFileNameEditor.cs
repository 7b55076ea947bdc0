/*
 * Builds a dialog widget that hosts a file-name editor panel for one attachment. The constructor
 * stores the source in a shared static field and per instance. Then init creates the panel, resets
 * the panel's defaults, loads the attachment and exposes the panel's current name through
 * FileName.
 */
using System;
using Xwt;
using WelreLio.Core.Attachments;
using WelreLio.Presentation;
namespace WelreLio.AttachmentEditing
{
    public class AttachmentFileNameEditor : DialogWidget
    {
        /// <summary>
        /// Static, so all instances share it; each constructor overwrites it and Dispose clears it
        /// while it still holds that editor's source.
        /// </summary>
        public static IAttachmentSource AttachmentSource;
        private IAttachmentSource ownSource;
        private AttachmentsView attachmentsView;
        private FileNameEditorPanel fileNamePanel;
        private DialogMode dialogMode;       
        public FileNameModel.EditableName FileName;

        /// <summary>
        /// This widget provides UI to easy editing an IAttachment file name.
        /// </summary>
        public AttachmentFileNameEditor(IAttachmentSource attachmentSource, AttachmentsView attachmentsView, DialogMode dialogMode, bool isNewAttachment) : base(dialogMode)
        {
            AttachmentSource = attachmentSource;
            ownSource = attachmentSource;
            this.attachmentsView = attachmentsView;
            this.dialogMode = dialogMode;
            init(isNewAttachment);
        }

        private void init(bool isNewAttachment)
        {
            Height = 400;
            Width = 500;
            HBox box = new HBox() { Margin = 10 };
            // The panel gets a callback that disposes this editor, so the panel can close its own
            // dialog.
            fileNamePanel = new FileNameEditorPanel(attachmentsView, dialogMode, new Action(() => { this.Dispose(); }));
            FileNameEditorPanel.ResetDefaults();
            
            // This reads the static field, which still holds the source the constructor just
            // assigned.
            fileNamePanel.LoadAttachment(AttachmentSource, isNewAttachment);
            // FileName holds whatever CurrentFileName returns right after loading.
            FileName = fileNamePanel.CurrentFileName;            
            box.PackStart(fileNamePanel, true, true);

            Content = box;
        }

        protected override void Dispose(bool disposing)
        {
            // Comparing references keeps this from clearing a source set by a newer editor.
            if (object.ReferenceEquals(AttachmentSource, ownSource))
                AttachmentSource = null;            
            base.Dispose(disposing);
        }            
    }
}
