/*
 * A search result that can be an entity, a query id, a prefixed tag or plain redirect text. Each
 * factory fixes Kind, and Kind then drives behaviour: DisplayName picks its format from it, and
 * the CustomValue and CustomDetail setters store only for Redirect items. Because Kind has a
 * public setter, it must be final before custom values are assigned.
 */
using System;
using _xxx_x__xx_x_x_xx_xxxxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_ {

    using ______xx_____xx______xxx;

    public class SearchResultItem {

        public WelreLio.Core.Model.ISearchableEntity Entity { get; set; }
        /// <summary>
        /// Changing Kind later does not clear custom values already stored.
        /// </summary>
        public WelreLio.Core.BrainElementDataType Kind { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Only FromPrefixedId sets this; other items keep Guid.Empty.
        /// </summary>
        public Guid ParentId { get; private set; }

        private String Prefix { get; set; }
        private String _customValue;
        public String CustomValue {
            get { return _customValue; }
            set {
                // Assignments on non-Redirect items are silently dropped, including any made
                // before Kind became Redirect.
                if (Kind == WelreLio.Core.BrainElementDataType.Redirect) {
                    _customValue = value;
                }
            }
        }

        private String _customDetail;
        public String CustomDetail {
            get { return _customDetail; }
            set {
                // The same rule as CustomValue applies: only Redirect items keep the value.
                if (Kind == WelreLio.Core.BrainElementDataType.Redirect) {
                    _customDetail = value;
                }
            }
        }

        
        private String _displayNameOverride;
        public String DisplayName {
            get {
                // An override, even an empty one, wins over the entity's search name; with
                // neither, name is "".
                String name = _displayNameOverride != null ? _displayNameOverride : Entity != null ? Entity.NameForSearch : "";
                if (Kind == WelreLio.Core.BrainElementDataType.Entity)
                    return name;
                else if (Kind == WelreLio.Core.BrainElementDataType.Query)
                    return name;
                else if (Kind == WelreLio.Core.BrainElementDataType.Tag)
                    return Prefix + Separator + name;
                else if (Kind == WelreLio.Core.BrainElementDataType.Redirect)
                    return Prefix;
                else
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Popj|N\u007FQH7%$y\u000B\u000B\u0007\u001D\u0015öæ¯ÐôÈÎ", "ag\u0019!ôi\u009C"), 0, false);
            }
            set {
                // Assigning null restores the entity-based fallback.
                _displayNameOverride = value;
            }
        }

        public static readonly String Separator = Decode("\u001B\u2060i", "Ó]n\u009B\u0084");
        private static String Decode(String encoded, String key)
        {
            // The scheme matches BuiltInAttributes.Decode, and the key needs at least four chars.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArr = encoded.ToCharArray();

            for (int i = 0; i < charArr.Length; i++)
               charArr[i] = (char)(charArr[i] ^ (c + i * 7) % 255);
            return new string(charArr);
        }

        /// <summary>
        /// Private, so the factories are the only way to create items.
        /// </summary>
        private SearchResultItem(Guid id, WelreLio.Core.BrainElementDataType kind) {
            Id = id;
            Kind = kind;
        }

        public static SearchResultItem FromEntity(
            WelreLio.Core.Model.ISearchableEntity entity
        )
        {
            // A null entity throws here when entity.Id is read.
            return new SearchResultItem(
                entity.Id, 
                WelreLio.Core.BrainElementDataType.Entity
            )
            { 
                Entity = entity
            };
        }

        /// <summary>
        /// No Entity is attached, so DisplayName is "" until an override is set.
        /// </summary>
        public static SearchResultItem FromId(Guid id) {
            return new SearchResultItem(
                id,
                WelreLio.Core.BrainElementDataType.Query
            );
        }

        public static SearchResultItem FromPrefixedId(Guid id, string prefix, Guid parentId)
        {
            return new SearchResultItem(
                id, 
                WelreLio.Core.BrainElementDataType.Tag
            )   { 
                Prefix = prefix,
                ParentId = parentId
            };
        }

        /// <summary>
        /// The sole Redirect factory; the id is Guid.Empty and the text becomes DisplayName.
        /// </summary>
        public static SearchResultItem FromText(string text) {
            return new SearchResultItem(
                System.Guid.Empty, 
                WelreLio.Core.BrainElementDataType.Redirect
            ) {
                Prefix =text
            };
        }
    }
}
