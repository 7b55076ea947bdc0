using System;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class ItemRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid SourceId { get; set; }
        public Guid ParentId { get; set; }
        public string Location { get; set; }
        public string Label { get; set; }
        public WelreLio.Core.ContentKind Kind { get; set; }
        public WelreLio.Core.Model.Attachment.SourceKind SourceType { get; set; }
        public WelreLio.Core.ContentState Status { get; set; }
        public WelreLio.Core.ContentFlags Access { get; set; }

        public ItemRecord() {}
    }
}
