/*
 * Immutable holder pairing an attachment source's id and kind with a layout. It is built either
 * from explicit values or from an IAttachmentSource.
 */
using System;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment;

namespace WelreLio.Client.Plex
{
    /// <summary>
    ///     Minimal source info with some helper methods.
    /// </summary>
    public sealed class AttachmentSourceInfo
    {
        private AttachmentSourceInfo() { }

        public AttachmentSourceInfo(Guid id, SourceKind sourceType, LayoutType layout)
        {
            this.Id = id;
            this.SourceType = sourceType;
            this.Layout = layout;
        }

        public AttachmentSourceInfo(IAttachmentSource source, LayoutType layout)
        {
            // A null source gives Guid.Empty and the cast value -1 as its kind, so callers must
            // check those values rather than a null reference.
            if (source == null)
            {
                this.Id = Guid.Empty;
                this.SourceType = (SourceKind)(-1);
            }
            else
            {
                this.Id = source.Id;
                this.SourceType = source.SourceType;
            }
            // Layout is set outside both branches, so a null source still keeps the given layout.
            this.Layout = layout;
        }

        public Guid Id { get; }
        public SourceKind SourceType { get; }
        public LayoutType Layout { get; }
    }
}
