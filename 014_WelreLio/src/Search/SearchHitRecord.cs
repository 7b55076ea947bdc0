using WelreLio.Search.Model;

namespace WelreLio.Search;

public class SearchHitRecord
{
    public Guid ParentId { get; set; }

    public string ParentName { get; set; }

    public Guid OwnerId { get; set; }

    public Guid Id { get; set; }

    public string Name { get; set; }

    public string AttachmentName { get; set; }

    public SearchableEntityType EntityType { get; set; }

    public Attachment.SourceKind SourceType { get; set; }

    public MatchField MatchField { get; set; }

    public SearchResultKind Kind { get; set; }
}
