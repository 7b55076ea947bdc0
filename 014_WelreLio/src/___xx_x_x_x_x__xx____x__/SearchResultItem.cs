/*
 * Wraps search results of four kinds in one display item; a factory method sets the Kind and the
 * fields that kind uses. DisplayName chooses its text by Kind: Entity and Query show the override
 * or the entity's search name, Tag joins Text and that name with Separator, Redirect shows only
 * Text, and any other kind gets localized text. Detail and Hint store values only when Kind is
 * already Redirect, so Kind must be set before them.
 */
namespace WelreLio.___xx_x_x_x_x__xx____x__ {
    using System;
    using _xxx___xx_xxx__xxxx_;
    using _xxxxxx__xx__xx_xxxxxx;

    public class SearchResultItem
    {
        private String detail;
        private String hint;
        private String displayNameOverride;

        // Core
        public Guid Id { get; set; }
        public WelreLio.Core.Model.ISearchableEntity Entity { get; set; }
        public WelreLio.Core.BrainElementDataType Kind { get; set; }
        /// <summary>
        /// Private, so only the factory initializers in this class can fill it.
        /// </summary>
        private String Text { get; set; }
        public Guid TargetId { get; private set; }

        // For more content
        public String Detail {
            get 
            {
                return detail;
            } 
            set {
                // Values are silently dropped for any other kind; among the factories, only
                // FromDisplay makes Redirect items.
                if (this.Kind == WelreLio.Core.BrainElementDataType.Redirect) {
                    detail = value;
                }
            } 
        }
        public String Hint {
            get 
            {
                return hint;
            } 
            set {
                if (this.Kind == WelreLio.Core.BrainElementDataType.Redirect) {
                    hint = value;
                }
            } 
        }
        public String DisplayName {
            get 
            {
                // Fallback order: the override, then Entity.NameForSearch, then an empty name if
                // there is no entity.
                String name = displayNameOverride != null ? displayNameOverride :
                             Entity != null ? Entity.NameForSearch :
                             "";
                if (this.Kind == WelreLio.Core.BrainElementDataType.Entity) {
                    return name;
                } else if (this.Kind == WelreLio.Core.BrainElementDataType.Query) {
                    return name;
                } else if (this.Kind == WelreLio.Core.BrainElementDataType.Tag) {
                    // With Text "A" and name "B" this returns "A", then Separator, then "B".
                    // FromJump sets no Entity, so the name part comes only from an override.
                    return Text + Separator + name;
                } else if (this.Kind == WelreLio.Core.BrainElementDataType.Redirect) {
                    // Redirect items ignore the override and the entity name entirely.
                    return Text;
                } else {
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("NAJ@Z(\u0015+&)\u000F\u001E_-\u0011íãûìÌ\u0089öÞÒ\u00A0", "µ·\u0013\u009C¾¢"), 0, false);
                }
            } 
            set {
                // Setting null brings back the fallback chain used by the getter.
                displayNameOverride = value;
            }
        }

        public static readonly String Separator = Decode(@"É⃒×", @"O¿ue£·YaÁt");

        /// <summary>
        /// Private, so items can only come from the factory methods below.
        /// </summary>
        private SearchResultItem(
            Guid id, 
            WelreLio.Core.BrainElementDataType kind
        ) {
            Id = id;
            this.Kind = kind;
        }

        //====|제품 메소드 (팩토리 메소드, 유틸 메소드)|===================================
        //================================================================================================
        public static SearchResultItem FromEntity(
            WelreLio.Core.Model.ISearchableEntity entity
        )
        {
            // The item's Id is the entity's Id; a null entity throws NullReferenceException here.
            return new SearchResultItem(entity.Id, WelreLio.Core.BrainElementDataType.Entity)
            { 
                Entity = entity
            };
        }

        //1. LinkGet
        public static SearchResultItem FromLink(Guid linkId)
        {
            // Query items have no entity or text, so their DisplayName is the override or an empty
            // name.
            return new SearchResultItem(linkId, WelreLio.Core.BrainElementDataType.Query);
        }

        //2. JumpGet
        public static SearchResultItem FromJump(
            Guid id , 
            String text , 
            Guid targetId
        )
        {
            return new SearchResultItem(id, WelreLio.Core.BrainElementDataType.Tag)
            { 
                Text = text,
                TargetId = targetId
            };
        }

        //3. Display
        public static SearchResultItem FromDisplay(
            String text
        ) {
            // The Id is Guid.Empty because a display line has no element behind it.
            return new SearchResultItem(Guid.Empty, WelreLio.Core.BrainElementDataType.Redirect)
            {
                Text = text
            };
        }

        /// <summary>
        /// The same XOR routine as in BuiltInAttributeMaker; the key needs at least four
        /// characters.
        /// </summary>
        private static String Decode(String encoded, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new String(chars);
        }
    }
}
