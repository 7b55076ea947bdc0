/*
 * One entry in a search result list. Only the factory methods create it, and they fix its Id and
 * Kind: from a searchable entity, for an attachment with or without a name, for free text, or from
 * a SearchHitRecord. DisplayText builds the shown label from an optional parent prefix and an
 * override, the name or the entity's search name, then appends or replaces text depending on Kind.
 * Subtitle and Tooltip are kept only for Text results.
 */
using WelreLio.Search.Model;
using ISearchableEntity = WelreLio.Core.Model.ISearchableEntity;
using SearchableEntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;

namespace WelreLio.Search;

public class SearchResult
{
    private string subtitle;

    private string tooltip;

    private string displayTextOverride;

    public static readonly string
        PathSeparator = Decode("|⁁J", "~d\no");

    public Guid Id { get; set; }

    public ISearchableEntity Entity { get; set; }

    public string Name { get; set; }

    public SearchResultKind Kind { get; set; }

    public bool ShowParent { get; set; }

    public string Text { get; set; }

    public Guid OwnerId { get; private set; }

    private static string Decode(string encoded,
        string key)
    {
        // Keys shorter than four characters return the input unchanged, so Decode("", "") gives an
        // empty string.
        if (key.Length < 4) return encoded;
        var c = (char)(key[0] + key[1] + key[2] +
                       key[3]);
        var array = encoded.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        return new string(array);
    }

    public string ParentName { get; set; }

    public Guid ParentId { get; set; }

    public SearchableEntityType EntityType { get; private set; }

    public Attachment.SourceKind AttachmentSourceType { get; private set; }

    public MatchField MatchField { get; set; }

    public string Subtitle
    {
        get => subtitle;
        set
        {
            // Values for other kinds are dropped without error, so for those kinds the getter
            // stays null.
            if (Kind == SearchResultKind.Text)
                subtitle = value;
        }
    }

    public string Tooltip
    {
        get => tooltip;
        set
        {
            if (Kind == SearchResultKind.Text)
                tooltip = value;
        }
    }

    public string DisplayText
    {
        get
        {
            var text = "";
            // FromRecord sets ShowParent, so those results start with the parent name and the
            // separator, even when ParentName is empty.
            if (ShowParent)
                text = ParentName + PathSeparator;
            // The label comes from the first non-empty of: the override, then Name, then the
            // entity's NameForSearch. Calendar-event entities are excluded from that last fallback
            // and give an empty string.
            text += !string.IsNullOrEmpty(displayTextOverride)
                ? displayTextOverride
                : !string.IsNullOrEmpty(Name)
                    ? Name
                    : Entity != null && Entity.SearchableEntityType !=
                      SearchableEntityType.CalendarEvent
                        ? Entity.NameForSearch
                        : "";
            if (Kind == SearchResultKind.Link)
                return text;
            if (Kind == SearchResultKind.Attachment)
                return text;
            if (Kind == SearchResultKind.Reminder || Kind == SearchResultKind.CalendarEvent)
                return text + (text.Length > 0 && !text.EndsWith(PathSeparator)
                    ? PathSeparator
                    : "") + Text;
            // For a Text result the prefix and label are discarded and only Text is shown. Any
            // kind not handled above gets a string from TextResources instead of the assembled
            // label.
            return Kind == SearchResultKind.Text
                ? Text
                : TextResources.Get(Decode("", ""), 0, false);
        }
        // An override that is null or empty has no effect on the getter, which then falls back to
        // Name.
        set => displayTextOverride = value;
    }

    private SearchResult(Guid id,
        SearchResultKind kind)
    {
        Id = id;
        Kind = kind;
    }

    /// <summary>
    /// Calendar-event entities get the CalendarEvent kind, so DisplayText appends their
    /// NameForSearch as Text. Every other entity gets the Entity kind.
    /// </summary>
    public static SearchResult FromEntity(
        ISearchableEntity entity)
    {
        return new SearchResult(entity.Id,
            entity.SearchableEntityType ==
            SearchableEntityType.CalendarEvent
                ? SearchResultKind.CalendarEvent
                : SearchResultKind.Entity)
        {
            Entity = entity,
            EntityType = entity.SearchableEntityType,
            Text = entity.NameForSearch
        };
    }

    /// <summary>
    /// Name and Text stay unset, so DisplayText for this kind depends on an override or on
    /// ShowParent.
    /// </summary>
    public static SearchResult ForAttachment(Guid id,
        Guid ownerId,
        Attachment.SourceKind sourceType =
            Attachment.SourceKind.Local)
    {
        return new SearchResult(id,
            SearchResultKind.Attachment)
        {
            OwnerId = ownerId,
            EntityType = SearchableEntityType.Attachment,
            AttachmentSourceType = sourceType
        };
    }

    public static SearchResult ForNamedAttachment(Guid id,
        string name, Guid ownerId,
        Attachment.SourceKind sourceType =
            Attachment.SourceKind.Local)
    {
        return new SearchResult(id,
            SearchResultKind.NamedAttachment)
        {
            Text = name,
            OwnerId = ownerId,
            EntityType = SearchableEntityType.Attachment,
            AttachmentSourceType = sourceType
        };
    }

    public static SearchResult ForText(string text)
    {
        // Free-text results share Guid.Empty as their id, so the id cannot tell them apart.
        return new SearchResult(Guid.Empty,
            SearchResultKind.Text)
        {
            Text = text
        };
    }

    /// <summary>
    /// Attachment hits use AttachmentName for Text, and all other hits use Name, so Name and Text
    /// are equal for non-attachment records.
    /// </summary>
    public static SearchResult FromRecord(
        SearchHitRecord record)
    {
        return new SearchResult(record.Id,
            record.Kind)
        {
            ShowParent = true,
            ParentName = record.ParentName,
            Text = record.EntityType ==
                   SearchableEntityType.Attachment
                ? record.AttachmentName
                : record.Name,
            ParentId = record.ParentId,
            EntityType = record.EntityType,
            Name = record.Name,
            AttachmentSourceType = record.SourceType,
            MatchField = record.MatchField,
            OwnerId = record.OwnerId
        };
    }
}
