/*
 * Flat, fully settable form of attachment data, adding OwnerId, Kind, State and Flags; nothing
 * here validates values or sets defaults beyond C# defaults.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public class AttachmentRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid SourceId { get; set; }
        public Guid OwnerId { get; set; }

        public string Location { get; set; }
        public string Data { get; set; }
        public ContentKind Kind { get; set; }
        public Attachment.SourceKind SourceType { get; set; }
        public ContentState State { get; set; }
        public ContentFlags Flags { get; set; }
    }
}
