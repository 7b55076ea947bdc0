/*
 * A search result row built by one of several factories, which set Kind through the private
 * constructor and fill only the properties that kind uses. DisplayName builds the label in steps:
 * an optional Prefix plus Separator, then the first non-empty of the override, EntityName or the
 * entity's search name, then Kind decides whether and how Text is added. CustomText and CustomNote
 * keep values only when Kind is Text, so Kind must be set before them.
 */
using System.Collections.Concurrent;
using WelreLio;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

namespace WelreLio._x_xx__xx_____xxx___x__x {
    public class SearchResultItem {
        private string customText;
        private string customNote;
        private string displayNameOverride;
        public System.Guid Id{ get; set; }
        public WelreLio.Core.Model.ISearchableEntity Entity{ get; set; }
        public string EntityName{ get; set; }
        public WelreLio.Search.Model.SearchResultKind Kind{ get; set; }
        public bool HasPrefix{ get; set; }
        public string Text{ get; set; }
        public System.Guid OwnerId{ get; private set; }
        public string Prefix{ get; set; }
        public System.Guid SourceId{ get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType EntityType{ get; private set; }
        public WelreLio.Search.Model.Attachment.SourceKind FieldKind{ get; private set; }
        public WelreLio.Search.Model.MatchField Details{ get; set; }
        /// <summary>
        /// Decoded once when the type is initialized; DisplayName uses it both to join the prefix
        /// and to join Text for reminders and calendar events.
        /// </summary>
        public static readonly string Separator = Decode("î\u20F7ü", "\u0017é\u008F>n6Ü");
        /// <summary>
        /// XORs character i with (seed + i * 7) % 255, where seed is the char sum of the first four
        /// key characters; the key must have at least four.
        /// </summary>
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

        /// <summary>
        /// A value set while Kind is anything other than Text is dropped without error.
        /// </summary>
        public string CustomText {
            get { return customText; }
            set {
                if (Kind == WelreLio.Search.Model.SearchResultKind.Text) {
                    customText = value;
                }
            }
        }

        public string CustomNote {
            get { return customNote; }
            set {
                if (Kind == WelreLio.Search.Model.SearchResultKind.Text) {
                    customNote = value;
                }
            }
        }

        public string DisplayName{ 
            get {
                    // Example: HasPrefix true, Prefix "Notes", EntityName "Plan", Kind Reminder,
                    // Text "Call" gives "Notes" + Separator + "Plan" + Separator + "Call". With no
                    // name part the label ends in Separator, so no second one is added. A
                    // calendar-event entity adds no name here, because its name is already in
                    // Text.
                    var name = "";
                    if (HasPrefix) {
                        name = Prefix + Separator;
                    }
                    name += !string.IsNullOrEmpty(displayNameOverride) ? displayNameOverride :
                                          !string.IsNullOrEmpty(EntityName) ? EntityName :
                                          Entity != null &&
                                          Entity.SearchableEntityType !=
                                          WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.CalendarEvent
                                              ? Entity.NameForSearch : "";

                    // Entity and Attachment kinds ignore Text. Text kind returns Text alone and
                    // drops the prefix and name built above. Any other kind, such as
                    // NamedAttachment, gets a text resource looked up by key.
                    switch (Kind) {
                        case WelreLio.Search.Model.SearchResultKind.Entity:
                        case WelreLio.Search.Model.SearchResultKind.Attachment: {
                            return name;
                        }

                        case WelreLio.Search.Model.SearchResultKind.Reminder:
                        case WelreLio.Search.Model.SearchResultKind.CalendarEvent: {
                            return name + (name.Length > 0 && !name.EndsWith(Separator) ? Separator : "") + Text;
                        }

                        case WelreLio.Search.Model.SearchResultKind.Text: {
                            return Text;
                        }

                        default: {
                            return WelreLio.Search.TextResources.Get(Decode("@\u007F@ZL^o!8'5\u0014I;\u001B\u0017íåæö¿àÄØÞ", "xÇ\u001Dµ{¿Ú"), 0, false);
                        }
                    }
                }
            // A null or empty override falls back to EntityName and then to the entity's name.
            set => displayNameOverride = value;
        }

        private SearchResultItem(System.Guid id, WelreLio.Search.Model.SearchResultKind kind) {
            Id = id;
            Kind = kind;
        }
        /// <summary>
        /// Calendar-event entities get the CalendarEvent kind and all others Entity. Text is
        /// NameForSearch in both cases, so for a calendar event DisplayName shows that name through
        /// Text. A null entity throws when its members are read.
        /// </summary>
        public static SearchResultItem FromEntity(WelreLio.Core.Model.ISearchableEntity entity) {
            return new SearchResultItem(
                entity.Id, entity.SearchableEntityType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.CalendarEvent ? WelreLio.Search.Model.SearchResultKind.CalendarEvent : WelreLio.Search.Model.SearchResultKind.Entity
            ) {
                Entity = entity,
                EntityType = entity.SearchableEntityType,
                Text = entity.NameForSearch
            };
        }
        /// <summary>
        /// No Text or EntityName is set, so DisplayName is empty unless an override is assigned
        /// later.
        /// </summary>
        public static SearchResultItem FromOwner(System.Guid id, System.Guid ownerId, WelreLio.Search.Model.Attachment.SourceKind fieldKind = WelreLio.Search.Model.Attachment.SourceKind.Local) {
            return new SearchResultItem(
                id, WelreLio.Search.Model.SearchResultKind.Attachment
            ) {
                OwnerId = ownerId,
                EntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Attachment,
                FieldKind = fieldKind
            };
        }

        /// <summary>
        /// The NamedAttachment kind falls to the default branch of DisplayName, so the Text given
        /// here is not part of the label.
        /// </summary>
        public static SearchResultItem FromValue(System.Guid id, string text, System.Guid ownerId, WelreLio.Search.Model.Attachment.SourceKind fieldKind = WelreLio.Search.Model.Attachment.SourceKind.Local) {
            return new SearchResultItem(
                id, WelreLio.Search.Model.SearchResultKind.NamedAttachment
            ) {
                Text = text,
                OwnerId = ownerId,
                EntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Attachment,
                FieldKind = fieldKind
            };
        }

        /// <summary>
        /// This is the only factory whose kind lets CustomText and CustomNote keep their values.
        /// </summary>
        public static SearchResultItem FromText(string text) {
            return new SearchResultItem(
                System.Guid.Empty, WelreLio.Search.Model.SearchResultKind.Text
            ) {
                Text = text
            };
        }

        /// <summary>
        /// HasPrefix is always true, so the label starts with ParentName and Separator; a null
        /// ParentName leaves just Separator. For attachments, Text is AttachmentName while
        /// EntityName stays Name, so DisplayName shows the record name.
        /// </summary>
        public static SearchResultItem FromRecord(WelreLio.Search.SearchHitRecord record) {
            return new SearchResultItem(
                record.Id, record.Kind
            ) {
                HasPrefix = true,
                Prefix = record.ParentName,
                Text = record.EntityType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Attachment ? record.AttachmentName : record.Name,
                SourceId = record.ParentId,
                EntityType = record.EntityType,
                EntityName = record.Name,
                FieldKind = record.SourceType,
                Details = record.MatchField,
                OwnerId = record.OwnerId
            };
        }
    }
}
