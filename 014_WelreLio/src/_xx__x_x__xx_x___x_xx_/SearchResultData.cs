/*
 * Models search hits for display. SearchResultData is a flat carrier that FromData maps into a
 * SearchResult. SearchResult instances come only from its static factory methods, which fix Id and
 * Kind in the private constructor and fill the rest through object initializers. DisplayName then
 * composes the visible label from the prefix, a name chosen by fallback, and Text, with the
 * combination decided by Kind.
 */
using Newtonsoft.Json;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    public class SearchResultData
    {
        public System.Guid RelatedId { get; set; }
        public string Prefix { get; set; }
        public System.Guid OwnerId { get; set; }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string AlternateName { get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType EntityType { get; set; }
        public WelreLio.Search.Model.Attachment.SourceKind Category { get; set; }
        public WelreLio.Search.Model.MatchField Details { get; set; }
        public WelreLio.Search.Model.SearchResultKind Kind { get; set; }
    }

    public class SearchResult
    {
        /// <summary>
        /// DisplayName inserts this between Prefix and the name, and between the name and Text.
        /// </summary>
        public static readonly string Separator = Decode("7‼\u0005", "S¤ô*o\u0091,Ê¼");

        private string _freeTextValue;
        private string _freeTextExtra;
        /// <summary>
        /// Set through DisplayName's setter; when non-empty it wins over EntityName and
        /// Entity.NameForSearch.
        /// </summary>
        private string _displayNameOverride;

        public System.Guid Id { get; set; }
        public WelreLio.Core.Model.ISearchableEntity Entity { get; set; }
        public string EntityName { get; set; }
        public WelreLio.Search.Model.SearchResultKind Kind { get; set; }
        public bool HasPrefix { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// OwnerId, EntityType and Category have private setters, so only this class's factory
        /// methods assign them.
        /// </summary>
        public System.Guid OwnerId {get; private set;}
        public string Prefix { get; set; }
        public System.Guid RelatedId { get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType EntityType {get; private set;}
        public WelreLio.Search.Model.Attachment.SourceKind Category {get; private set;}
        public WelreLio.Search.Model.MatchField Details { get; set; }

        [JsonIgnore]
        public string FreeTextValue
        {
            get { return _freeTextValue; }
            set
            {
                // Writes are silently dropped for any Kind other than Text, so Kind must already
                // be Text when this is assigned.
                if (Kind == WelreLio.Search.Model.SearchResultKind.Text)
                    _freeTextValue = value;
            }
        }

        [JsonIgnore]
        public string FreeTextExtra
        {
	        get { return _freeTextExtra; }
	        set
	        {
		        // Same Text-only rule as FreeTextValue.
		        if (Kind == WelreLio.Search.Model.SearchResultKind.Text)
					_freeTextExtra = value;
			}
        }

	    [JsonIgnore]
	    public string DisplayName
	    {
		    get
		    {
			    var sLexic = "";
			    // With HasPrefix set, Prefix and Separator are added even when Prefix is null or
			    // empty, because a null concatenates as an empty string.
			    if (HasPrefix)
				    sLexic = Prefix + Separator;
				
			    // Name fallback: the override, then EntityName, then Entity.NameForSearch unless
			    // the entity is a CalendarEvent, otherwise empty.
			    sLexic += 
					!string.IsNullOrEmpty(_displayNameOverride) ? _displayNameOverride
					: !string.IsNullOrEmpty(EntityName) ? EntityName
					: Entity != null && Entity.SearchableEntityType !=
					      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.CalendarEvent
						? Entity.NameForSearch
						: "";

			    if (Kind == WelreLio.Search.Model.SearchResultKind._x__x_xxx_xxxxx__xxx_)
				    return sLexic;
			    if (Kind == WelreLio.Search.Model.SearchResultKind.__xxx_x__xxx_xxx___xxx__)
				    return sLexic;
			    // Separator is added only when something precedes Text and does not already end
			    // with it. With Prefix "A" and no name, sLexic is "A" + Separator, so the result
			    // is "A" + Separator + Text with no doubled separator. With no prefix and no name,
			    // the result is just Text.
			    if (Kind == WelreLio.Search.Model.SearchResultKind._xx_____xxxx_xxxx__x_ ||
			            Kind == WelreLio.Search.Model.SearchResultKind._xx______xxx__xx__x_)
					return sLexic + (sLexic.Length > 0 && !sLexic.EndsWith(Separator) ? Separator : "") + Text;
				// The Text kind ignores prefix and name entirely.
				if (Kind == WelreLio.Search.Model.SearchResultKind.Text)
				    return Text;

			    // Any other kind falls back to a string from Localization.GetText.
			    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("tKTN \"\u0003=,\u0013\u0001\0U×çûùñÒÂ\u0093ü¨¤ª", "¿æ¡½"), 0, false);
		    }
		    // Only replaces the name part; the prefix and, for the two Text-appending kinds, Text
		    // are still added by the getter.
		    set => _displayNameOverride = value;
		}

        private static string Decode(string text, string key)
        {
	        var e = (char)(key[0] + key[1] + key[2] + key[3]);
            var s = text.ToCharArray();
            for (var i = 0; i < s.Length; i++)
                s[i] = (char)(s[i] ^ ((e + i * 7) % 255));
            return new string(s);
        }

	    /// <summary>
	    /// Id and Kind are set here, before the factory's object initializer runs, so Kind is final
	    /// when initializer properties are assigned.
	    /// </summary>
	    private SearchResult(System.Guid id, WelreLio.Search.Model.SearchResultKind kind)
        {
            Id = id;
            Kind = kind;
        }

        public static SearchResult FromEntity(
            WelreLio.Core.Model.ISearchableEntity
                entity
       ) {
            // CalendarEvent entities get _xx______xxx__xx__x_, whose DisplayName appends Text.
            // Other entities get __xx__x_xx_xx_xx_x, which is not one of the kinds DisplayName
            // names.
            return new SearchResult(entity.Id, entity.SearchableEntityType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.CalendarEvent ? WelreLio.Search.Model.SearchResultKind._xx______xxx__xx__x_ : WelreLio.Search.Model.SearchResultKind.__xx__x_xx_xx_xx_x ){
                Entity = entity,
                EntityType = entity.SearchableEntityType,
                Text = entity.NameForSearch
            };
        }

        public static SearchResult ForEntityReference(
            System.Guid id,
            System.Guid ownerId,
            WelreLio.Search.Model.Attachment.SourceKind category = WelreLio.Search.Model.Attachment.SourceKind.Local
        ) {
            // No Text, EntityName, Entity or prefix is set, so unless an override is assigned,
            // DisplayName returns an empty string for this kind.
            return new SearchResult(id, WelreLio.Search.Model.SearchResultKind.__xxx_x__xxx_xxx___xxx__){
                EntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.___x_x_x___x____xxxx_x__,
                OwnerId = ownerId, 
                Category = category
            };
        }

        public static SearchResult ForNamedReference(
            System.Guid id,
            string text,
            System.Guid ownerId,
            WelreLio.Search.Model.Attachment.SourceKind category = WelreLio.Search.Model.Attachment.SourceKind.Local
        ) {
            // Text is set here, but this kind is not one that DisplayName checks by name.
            return new SearchResult(id, WelreLio.Search.Model.SearchResultKind.__xxxx_xx_x__xx___xx__){
                Text = text,
                OwnerId = ownerId,
                EntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.___x_x_x___x____xxxx_x__, 
                Category = category
            };
        }

        public static SearchResult FromText(
            string text
        ) {
            // Carries Guid.Empty as its id; DisplayName returns Text unchanged for this kind.
            return new SearchResult(System.Guid.Empty, WelreLio.Search.Model.SearchResultKind.Text){
                Text = text
            };
        }

	    public static SearchResult FromData(
		    SearchResultData data
	    )
	    {
		    // HasPrefix is always true here, so DisplayName starts with Prefix + Separator. Text
		    // takes AlternateName for ___x_x_x___x____xxxx_x__ entities and Name otherwise, while
		    // EntityName always takes Name. A null data throws NullReferenceException.
		    return new SearchResult(data.Id,
			    data.Kind){
			    HasPrefix = true,
			    Prefix = data.Prefix,
			    Text = data.EntityType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.___x_x_x___x____xxxx_x__
				    ? data.AlternateName
				    : data.Name,               
			    RelatedId = data.RelatedId, 
			    EntityType = data.EntityType,
			    EntityName = data.Name,
			    Category = data.Category, 
			    Details = data.Details, 
			    OwnerId = data.OwnerId
		    };
	    }
    }
}
