/*
 * Mutable record for one search hit: the item's id, name, kind and match field, its parent's id
 * and name, its owner id, and for attachment hits the attachment name and source kind.
 * SearchResult.FromRecord turns it into a displayable result.
 */
using WelreLio.Search.Model;
using SearchableEntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;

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
