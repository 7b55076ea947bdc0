using System.Collections.Concurrent;
using WelreLio;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

namespace WelreLio._x_xx__xx_____xxx___x__x {
    public class SearchResultItem {
        private string customText;
        private string customNote;
        private string displayNameOverride;
        public System.Guid Id{ get; set; }
        public ISearchableEntity Entity{ get; set; }
        public string EntityName{ get; set; }
        public ____xxxxxx_____x__xx__x Kind{ get; set; }
        public bool HasPrefix{ get; set; }
        public string Text{ get; set; }
        public System.Guid OwnerId{ get; private set; }
        public string Prefix{ get; set; }
        public System.Guid SourceId{ get; set; }
        public __xxxxxxxxx_x_x_x_xx__x EntityType{ get; private set; }
        public __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x FieldKind{ get; private set; }
        public _xxx_x__xxxxx____x_x Details{ get; set; }
        public static readonly string Separator = Decode("î\u20F7ü", "\u0017é\u008F>n6Ü");
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^
                                  (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public string CustomText {
            get { return customText; }
            set {
                if (Kind == ____xxxxxx_____x__xx__x._xxx_xxx_____x_xx__x_xx_) {
                    customText = value;
                }
            }
        }

        public string CustomNote {
            get { return customNote; }
            set {
                if (Kind == ____xxxxxx_____x__xx__x._xxx_xxx_____x_xx__x_xx_) {
                    customNote = value;
                }
            }
        }

        public string DisplayName{ 
            get {
                    var name = "";
                    if (HasPrefix) {
                        name = Prefix + Separator;
                    }
                    name += !string.IsNullOrEmpty(displayNameOverride) ? displayNameOverride :
                                          !string.IsNullOrEmpty(EntityName) ? EntityName :
                                          Entity != null &&
                                          Entity.SearchableEntityType !=
                                          __xxxxxxxxx_x_x_x_xx__x.CalendarEvent
                                              ? Entity.NameForSearch : "";

                    switch (Kind) {
                        case ____xxxxxx_____x__xx__x.______x_x__xx___xxxx_:
                        case ____xxxxxx_____x__xx__x.__xx_xxx____xx__x_xxx__: {
                            return name;
                        }

                        case ____xxxxxx_____x__xx__x.____x_x_x__xx_xx____x_:
                        case ____xxxxxx_____x__xx__x.____x_x___x__xx_x_x__xxx_x: {
                            return name + (name.Length > 0 && !name.EndsWith(Separator) ? Separator : "") + Text;
                        }

                        case ____xxxxxx_____x__xx__x._xxx_xxx_____x_xx__x_xx_: {
                            return Text;
                        }

                        default: {
                            return ______x_x__xxxx_x_xx__._x____x_x______x_______x(Decode("@\u007F@ZL^o!8'5\u0014I;\u001B\u0017íåæö¿àÄØÞ", "xÇ\u001Dµ{¿Ú"), 0, false);
                        }
                    }
                }
            set => displayNameOverride = value;
        }

        private SearchResultItem(System.Guid id, ____xxxxxx_____x__xx__x kind) {
            Id = id;
            Kind = kind;
        }
        public static SearchResultItem FromEntity(ISearchableEntity entity) {
            return new SearchResultItem(
                entity.Id, entity.SearchableEntityType == __xxxxxxxxx_x_x_x_xx__x.CalendarEvent ? ____xxxxxx_____x__xx__x.____x_x___x__xx_x_x__xxx_x : ____xxxxxx_____x__xx__x.______x_x__xx___xxxx_
            ) {
                Entity = entity,
                EntityType = entity.SearchableEntityType,
                Text = entity.NameForSearch
            };
        }
        public static SearchResultItem FromOwner(System.Guid id, System.Guid ownerId, __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x fieldKind = __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.____x___xxxxxx__xxxxxxxx) {
            return new SearchResultItem(
                id, ____xxxxxx_____x__xx__x.__xx_xxx____xx__x_xxx__
            ) {
                OwnerId = ownerId,
                EntityType = __xxxxxxxxx_x_x_x_xx__x._x_x___xx__xx_x_x__xxx_x,
                FieldKind = fieldKind
            };
        }

        public static SearchResultItem FromValue(System.Guid id, string text, System.Guid ownerId, __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x fieldKind = __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.____x___xxxxxx__xxxxxxxx) {
            return new SearchResultItem(
                id, ____xxxxxx_____x__xx__x._xx_xxxxxxxx______xx
            ) {
                Text = text,
                OwnerId = ownerId,
                EntityType = __xxxxxxxxx_x_x_x_xx__x._x_x___xx__xx_x_x__xxx_x,
                FieldKind = fieldKind
            };
        }

        public static SearchResultItem FromText(string text) {
            return new SearchResultItem(
                System.Guid.Empty, ____xxxxxx_____x__xx__x._xxx_xxx_____x_xx__x_xx_
            ) {
                Text = text
            };
        }

        public static SearchResultItem FromRecord(__x_xx____x_x_xxxx___ record) {
            return new SearchResultItem(
                record.__xx__xxxxxx__xxx_x_xxx, record.__x_x_xxxxxx___x________
            ) {
                HasPrefix = true,
                Prefix = record._x_x______x_xx___x__,
                Text = record._x__x_xx__xxxx__x_x__x_x == __xxxxxxxxx_x_x_x_xx__x._x_x___xx__xx_x_x__xxx_x ? record._x_xxx_xxxx_xxxx___xx_ : record._x____x__x_xxxx_xxx__x__,
                SourceId = record._x_xx_x_x________xxx_x__,
                EntityType = record._x__x_xx__xxxx__x_x__x_x,
                EntityName = record._x____x__x_xxxx_xxx__x__,
                FieldKind = record._x______x_x__x____x_x,
                Details = record.__xxx_____xxxxx_xx_xxx_x,
                OwnerId = record.__x_xx_xxxxx___x___x____
            };
        }
    }
}
