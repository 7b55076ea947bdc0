/*
 * Wraps an entity, a time span, a text fragment, a calendar text or a link as a search item, built
 * only through the static factories because the constructor is private. Each factory fixes a
 * ComponentType. DisplayName builds its output from that type together with IsLink, LinkPrefix,
 * the stored name, DisplayReplacement, the entity's search name and Text. Level and SpanType keep
 * values for only one component type. Separator is decoded once, when the type initializes.
 */
using System;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    /// <summary>
    /// Represents a searchable entity.
    /// </summary>
    public class SearchItem
    {
        /// <summary>
        /// Joins the link prefix, the name part and Text inside DisplayName, and is also used there
        /// to avoid a doubled separator.
        /// </summary>
        public static readonly string Separator = Decode("À\u20C5Î", "ÌïÅ^");

        #region Properties

        /// <summary>
        /// ID of the entity.
        /// </summary>
        public Guid Id { get; set; }

        public __x__xx__x_xxxxxx_xx__x.ISearchableEntity Entity { get; set; }

        /// <summary>
        /// Only assigned through the Level setter, which drops values unless ComponentType matches.
        /// </summary>
        private string level;

        /// <summary>
        /// Backing private fields.
        /// </summary>
        private string spanType;
        private string displayName;

        public string DisplayReplacement { get; set; }

        public __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x ComponentType { get; set; }

        public string DisplayName
        {
            // First takes LinkPrefix plus Separator for links, then the first non-empty of the
            // stored name, DisplayReplacement and the entity's NameForSearch, where a
            // CalendarEvent entity contributes nothing; the component type then decides whether
            // that result is returned as is, extended with Text, or replaced.
            get
            {
                string val = "";
                if (IsLink)
                {
                    val = LinkPrefix + Separator;
                }
                val += !string.IsNullOrEmpty(displayName) ? displayName : (!string.IsNullOrEmpty(DisplayReplacement) ? DisplayReplacement : (Entity != null && Entity.SearchableEntityType != __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx.CalendarEvent ? Entity.NameForSearch : ""));
                // fast exit cases
                if (ComponentType == __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.___xxxxx___x_xx_x__x__x)
                {
                    return val;
                }
                if (ComponentType == __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._xx_xx____xx__x__x___xxx)
                {
                    return val;
                }
                switch (ComponentType)
                {
                    case __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._x__xx__xx__xx_xx___x__:
                    case __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.___x___x___x___xxx_xxxxx:
                        // An empty name part gives Text alone. If val is only the prefix and
                        // Separator, the EndsWith check keeps the separator from doubling. With
                        // prefix "A", replacement "B" and Text "C", the result is A, Separator, B,
                        // Separator, C.
                        return val + (val.Length > 0 && !val.EndsWith(Separator) ? Separator : "") + Text;
                    case __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._x_xxx__xx__x_xxxxx_xxx:
                        // Drops the prefix and name part completely, so for this type the result
                        // is Text alone.
                        return Text;
                    default:
                        return _xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), 0, false);
                }
            }
            // Reading the property back can differ from the value set, because the getter still
            // adds a prefix and Text or ignores the name.
            set { displayName = value; }
        }

        /// <summary>
        /// Assignments are silently dropped unless ComponentType is already the calendar-text type,
        /// so ComponentType must be set first; the factories set it in the constructor.
        /// </summary>
        public string Level { get { return level; } set { if (ComponentType == __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._x_xxx__xx__x_xxxxx_xxx) { level = value; } } }

        public string SpanType { get { return spanType; } set { if (ComponentType == __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._x_xxx__xx__x_xxxxx_xxx) { spanType = value; } } }

        /// <summary>
        /// Assigned only by the factories; FromText and FromTimeSpan share one value, and FromLink
        /// copies the link's target type.
        /// </summary>
        public __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx EntityType { get; private set; }

        public __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ SubDataType { get; private set; }

        public __x__xx__x_xxxxxx_xx__x._x_xxx_xxx__x_x_x_x_ Kind { get; set; }

        public Guid RelationId { get; set; }

        public Guid AssociatedId { get; private set; }

        public bool IsLink { get; set; }

        public string LinkPrefix { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        private SearchItem(Guid id, __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x componentType)
        {
            Id = id;
            ComponentType = componentType;
        }

        #endregion

        #region Methods

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, because % binds tighter than ^; seed is
        /// the sum of the first four key characters, truncated to a char. The key needs at least
        /// four characters or indexing throws. For seed 100 and i = 2 the mask is 114. Applying it
        /// twice with the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// CalendarEvent entities get one component type and every other entity type another; Text
        /// copies NameForSearch. A null entity throws on entity.Id.
        /// </summary>
        public static SearchItem FromEntity(__x__xx__x_xxxxxx_xx__x.ISearchableEntity entity)
        {
            return new SearchItem(entity.Id, entity.SearchableEntityType == __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx.CalendarEvent ? __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.___x___x___x___xxx_xxxxx : __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.___x_x___x_______xxx_x) { Entity = entity, EntityType = entity.SearchableEntityType, Text = entity.NameForSearch };
        }

        public static SearchItem FromTimeSpan(Guid id, Guid associatedId, __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ subDataType = __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x_xx_xx_x________xxx_x)
        {
            // No Text is set, and this component type makes DisplayName return the name part
            // unchanged.
            return new SearchItem(id, __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._xx_xx____xx__x__x___xxx) { AssociatedId = associatedId, EntityType = __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x_xx_x_x_x______xxxxx, SubDataType = subDataType };
        }

        public static SearchItem FromText(Guid id, string text, Guid associatedId, __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ subDataType = __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x_xx_xx_x________xxx_x)
        {
            // Same EntityType as FromTimeSpan, but this component type makes DisplayName append
            // Text after a separator.
            return new SearchItem(id, __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.___x___x___x___xxx_xxxxx) { Text = text, AssociatedId = associatedId, EntityType = __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x_xx_x_x_x______xxxxx, SubDataType = subDataType };
        }

        public static SearchItem FromCalendarText(string text)
        {
            // Id stays Guid.Empty; this is the only component type whose DisplayName is just Text
            // and that keeps Level and SpanType.
            return new SearchItem(Guid.Empty, __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x._x_xxx__xx__x_xxxxx_xxx) { Text = text };
        }

        public static SearchItem FromLink(LinkReference link)
        {
            // Text takes RawText when the target has the entity type that FromText also uses, and
            // link.Text otherwise, while DisplayReplacement always takes link.Text, so DisplayName
            // can show both.
            return new SearchItem(link.SourceId, link.ComponentType) { IsLink = true, LinkPrefix = link.LinkName, Text = link.TargetType == __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x_xx_x_x_x______xxxxx ? link.RawText : link.Text, RelationId = link.RelationId, EntityType = link.TargetType, DisplayReplacement = link.Text, SubDataType = link.SubDataType, Kind = link.Kind, AssociatedId = link.TargetId };
        }

        #endregion
    }
}
