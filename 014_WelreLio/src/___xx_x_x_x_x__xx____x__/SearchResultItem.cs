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
        public _xxx___xx_xxx__xxxx_.ISearchableEntity Entity { get; set; }
        public _xxx___xx_xxx__xxxx_._x__xxxx_x_x___x_x_xxx__ Kind { get; set; }
        private String Text { get; set; }
        public Guid TargetId { get; private set; }

        // For more content
        public String Detail {
            get 
            {
                return detail;
            } 
            set {
                if (this.Kind == _x__xxxx_x_x___x_x_xxx__.___x_xx_____x_x_xxx___x) {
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
                if (this.Kind == _x__xxxx_x_x___x_x_xxx__.___x_xx_____x_x_xxx___x) {
                    hint = value;
                }
            } 
        }
        public String DisplayName {
            get 
            {
                String name = displayNameOverride != null ? displayNameOverride :
                             Entity != null ? Entity.NameForSearch :
                             "";
                if (this.Kind == _x__xxxx_x_x___x_x_xxx__._xx__x__xx_x__xxx___xxxx) {
                    return name;
                } else if (this.Kind == _x__xxxx_x_x___x_x_xxx__._x__x_xx_x_xx__xx__xxx_) {
                    return name;
                } else if (this.Kind == _x__xxxx_x_x___x_x_xxx__.__xx__x__x___xxxx___xx) {
                    return Text + Separator + name;
                } else if (this.Kind == _x__xxxx_x_x___x_x_xxx__.___x_xx_____x_x_xxx___x) {
                    return Text;
                } else {
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("NAJ@Z(\u0015+&)\u000F\u001E_-\u0011íãûìÌ\u0089öÞÒ\u00A0", "µ·\u0013\u009C¾¢"), 0, false);
                }
            } 
            set {
                displayNameOverride = value;
            }
        }

        public static readonly String Separator = Decode(@"É⃒×", @"O¿ue£·YaÁt");

        private SearchResultItem(
            Guid id, 
            _xxx___xx_xxx__xxxx_._x__xxxx_x_x___x_x_xxx__ kind
        ) {
            Id = id;
            this.Kind = kind;
        }

        //====|제품 메소드 (팩토리 메소드, 유틸 메소드)|===================================
        //================================================================================================
        public static SearchResultItem FromEntity(
            ISearchableEntity entity
        )
        {
            return new SearchResultItem(entity.Id, _x__xxxx_x_x___x_x_xxx__._xx__x__xx_x__xxx___xxxx)
            { 
                Entity = entity
            };
        }

        //1. LinkGet
        public static SearchResultItem FromLink(Guid linkId)
        {
            return new SearchResultItem(linkId, _x__xxxx_x_x___x_x_xxx__._x__x_xx_x_xx__xx__xxx_);
        }

        //2. JumpGet
        public static SearchResultItem FromJump(
            Guid id , 
            String text , 
            Guid targetId
        )
        {
            return new SearchResultItem(id, _x__xxxx_x_x___x_x_xxx__.__xx__x__x___xxxx___xx)
            { 
                Text = text,
                TargetId = targetId
            };
        }

        //3. Display
        public static SearchResultItem FromDisplay(
            String text
        ) {
            return new SearchResultItem(Guid.Empty, _x__xxxx_x_x___x_x_xxx__.___x_xx_____x_x_xxx___x)
            {
                Text = text
            };
        }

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
