/*
 * Holds data shapes and caches: JSON round-tripping of an attachment set, records filled from
 * constructors or source objects, a style string parser with a matching formatter, and a cache
 * that flattens a tree of typed items. TypeHierarchyCache.Load walks the tree breadth-first so
 * that every item's parent is finished before the item itself, and subclasses such as
 * LinkTypeCache decide which values flow from parent to child. TextStyle.Parse starts from
 * CreateDefault, overrides values from the input, then compares the input with Format's output to
 * decide IsNonCanonical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x__x_x_x__xx_xx_x_x;
using Newtonsoft.Json;

namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x
{
    /// <summary>
    /// Bundles a set of attachments under its own Guid with an access context, and converts the
    /// whole object to and from UTF-8 JSON bytes.
    /// </summary>
    public class AttachmentPackage
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("SourceAccessContext")]
        public _x_xxxx_x_x_xxxxx___x__x SourceAccessContext { get; set; }

        [JsonProperty("Attachments")]
        public HashSet<_x___x_xxxxxxx__x_x____> Attachments { get; set; }

        /// <summary>
        /// Every new package gets a fresh Id and an empty set, so Attachments is non-null unless a
        /// caller or the JSON later assigns null.
        /// </summary>
        public AttachmentPackage()
        {
            Id = Guid.NewGuid();
            Attachments = new HashSet<_x___x_xxxxxxx__x_x____>();
        }

        /// <summary>
        /// Serializes this whole object, SourceAccessContext included, with Newtonsoft defaults and
        /// then encodes the text as UTF-8. Deserialize reverses both steps in the opposite order.
        /// </summary>
        public byte[] Serialize()
        {
            string str = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// Newtonsoft builds the object through the parameterless constructor and then sets
        /// properties, so an Id present in the JSON replaces the Guid generated there.
        /// </summary>
        public static AttachmentPackage Deserialize(byte[] data)
        {
            return JsonConvert.DeserializeObject<AttachmentPackage>(Encoding.UTF8.GetString(data));
        }

        /// <summary>
        /// The object initializer runs after the constructor, so the package still gets a new Id,
        /// and the empty set is replaced by a copy of the input. Duplicates collapse according to
        /// the element type's equality, and a null sequence makes the HashSet constructor throw.
        /// </summary>
        public static AttachmentPackage FromAttachments(IEnumerable<_x___x_xxxxxxx__x_x____> attachments)
        {
            return new AttachmentPackage
            {
                Attachments = new HashSet<_x___x_xxxxxxx__x_x____>(attachments)
            };
        }
    }
    public class EntryRecord
    {
        public Guid Id
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public string Detail
        {
            get;
            set;
        }
        public _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x Kind
        {
            get;
            set;
        }
        public Guid OwnerId
        {
            get;
            set;
        }
        public _xxxxx___x_x_x__xx___xx Category
        {
            get;
            set;
        }
        public ___x_x_x__x_x__xx_x___ Mode
        {
            get;
            set;
        }
        public bool IsActive
        {
            get;
            set;
        }
        /// <summary>
        /// Id is always a new Guid here and is never taken from an argument. Two records built from
        /// identical arguments therefore still differ by Id.
        /// </summary>
        public EntryRecord(string title, string detail, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x kind, Guid ownerId, _xxxxx___x_x_x__xx___xx category, ___x_x_x__x_x__xx_x___ mode, bool isActive)
        {
            Id = Guid.NewGuid();
            Title = title;
            Detail = detail;
            Kind = kind;
            OwnerId = ownerId;
            Category = category;
            Mode = mode;
            IsActive = isActive;
        }
    }
    /// <summary>
    /// Keeps a Guid of its own and copies six display and visibility fields from a source object on
    /// demand.
    /// </summary>
    public sealed class BrainSummary
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("HomeThoughtId")]
        public Guid HomeThoughtId { get; set; }

        [JsonProperty("ThumbnailDate")]
        public DateTime ThumbnailDate { get; set; }

        [JsonProperty("BrainVisibility")]
        public __x___x__xxx_________xx_ BrainVisibility { get; set; }

        [JsonProperty("EmbedLinkedWebPages")]
        public __xx__xxx__x_x_____x_x EmbedLinkedWebPages { get; set; }

        [JsonProperty("HideTagsInPlex")]
        public bool HideTagsInPlex { get; set; }

        /// <summary>
        /// A null source returns early and leaves every field as it was. Otherwise all six fields
        /// are overwritten, whatever their previous values. Id is never touched.
        /// </summary>
        public void UpdateFrom(___x_x___x____xxxx_xxxx source)
        {
            if (source == null)
            {
                return;
            }
            Name = source.____x__xxxx__xx_xxxxx_xx;
            HomeThoughtId = source._x__x____xxxxxx__x_x_xxx;
            ThumbnailDate = source._xxx_x___x_x_____x__xx_x;
            BrainVisibility = source._x_xx_x_x____x__xxxxxxxx;
            EmbedLinkedWebPages = source._xxxx_x____xxx_____xxx_;
            HideTagsInPlex = source._x_x___xx___x_x_xx_x_x__;
        }

        /// <summary>
        /// Id comes from the argument, not from the source. With a null source the result has only
        /// Id set and every other property at its default.
        /// </summary>
        public static BrainSummary Create(Guid id, ___x_x___x____xxxx_xxxx source)
        {
            BrainSummary obj = new BrainSummary
            {
                Id = id
            };
            obj.UpdateFrom(source);
            return obj;
        }
    }
    /// <summary>
    /// Describes colors, font family and font size, reads them from a style string and writes them
    /// back through Format. The setters are private, so instances come only from Parse or
    /// CreateDefault.
    /// </summary>
    public class TextStyle
    {
        public const int DefaultFontSize = 12;
        public static readonly WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x DefaultBackgroundColor = WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x._x_xx_______x__x_xx___xx;
        public static readonly WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x DefaultTextColor = WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x._xx___xxx____x_xxxx_xx_;
        /// <summary>
        /// Static fields are initialized once, when the type is first used, so these DecodeString
        /// calls run at that moment and not on each access.
        /// </summary>
        public static readonly string DefaultFontFamily = DecodeString("", "ícÙ;\u0003\u0095|");
        public static readonly string[] FontFamilies = new string[]{DecodeString("Ðïãñù", ""), DecodeString("¾\u0095\u0095p'b}mOK", "§q\u0015¿\t´"), DecodeString("", "!\u008Fæ(")};
        public WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x BackgroundColor
        {
            get;
            private set;
        }
        public WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x TextColor
        {
            get;
            private set;
        }
        public string FontFamily
        {
            get;
            private set;
        }
        public int FontSize
        {
            get;
            private set;
        }
        public bool IsNonCanonical
        {
            get;
            private set;
        }
        /// <summary>
        /// Renders the four values through a template built by concatenating several DecodeString
        /// results. Each color keeps only its low 24 bits: for example, 0x12ABCDEF becomes 0xABCDEF
        /// before formatting.
        /// </summary>
        public static string Format(WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x backgroundColor, WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x textColor, string fontFamily, int fontSize)
        {
            return string.Format(DecodeString(" &4.~\u001E\u0017", "\u0097¼Î\u001Fh×") + DecodeString("", "") + DecodeString("îËÒÙ!k`zrV\u0011\u0012\u001A;vt\rj\u001EQ", "z9\u0084¬x\u0007") + DecodeString("OlszA\u000E\0\u0018\t©íóôÉË×\u008F\u009Cá±ã¥ýÝ", "EPZUÇ\u0016\u00ADrÆ") + DecodeString("", "") + DecodeString("\u0081²äÝ", ""), new object[]{backgroundColor.__xxxxxxxxxxxxx_x_xxxx_() & 16777215, textColor.__xxxxxxxxxxxxx_x_xxxx_() & 16777215, fontFamily, fontSize});
        }

        /// <summary>
        /// Adds the first four characters of key into a seed char, then XORs each character of
        /// value with (seed + 7 * i) % 255. For example, with a seed of 10 the character at index 2
        /// is XORed with 24. XOR is its own inverse, so the same routine both produces and restores
        /// a string.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)(((b + i * 7) % 255)));
            }
            return new string(array);
        }

        /// <summary>
        /// Missing or unrecognized properties keep the values from CreateDefault. A later match for
        /// the same property name replaces an earlier one.
        /// </summary>
        public static TextStyle Parse(string style)
        {
            TextStyle textStyle = CreateDefault();
            foreach (System.Text.RegularExpressions.Match current in System.Text.RegularExpressions.Regex.Matches(style, DecodeString("\u0083\u009DÒ¨\u0088)\"JF%z^i\u0010k\u0015#}d9\u001FYRÚÖ´Ë¶\u008D÷Á\u0093û", ""), System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                // Group 1 is taken as the property name and group 2 as its value, both trimmed
                // before the switch compares the name exactly against the literals below.
                string name = current.Groups[1].Value.Trim();
                string text = current.Groups[2].Value.Trim();
                switch (name)
                {
                    case "background-color":
                        {
                            // Drops the first character and reads the rest as hex, so "#FF0000"
                            // becomes "FF0000" and then 16711680. Text that is not valid hex makes
                            // int.Parse throw, and Parse fails instead of keeping the default.
                            text = text.Substring(1);
                            textStyle.BackgroundColor = WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x.____x_xx_x______xx_x__(int.Parse(text, System.Globalization.NumberStyles.HexNumber));
                            break;
                        }
                    case "color":
                        {
                            text = text.Substring(1);
                            textStyle.TextColor = WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x.____x_xx_x______xx_x__(int.Parse(text, System.Globalization.NumberStyles.HexNumber));
                            break;
                        }
                    case "font-family":
                        {
                            // Every occurrence of the decoded one-character string is removed, not
                            // only leading or trailing ones.
                            string fontFamily = text.Replace(DecodeString("\u0092", "ÆhX)"), "");
                            textStyle.FontFamily = fontFamily;
                            break;
                        }
                    case "font-size":
                        {
                            // Removes the last two characters before parsing, so "14px" yields 14.
                            // Fewer than two characters, or a non-numeric remainder, makes this
                            // step throw.
                            string s = text.Remove(text.Length - 2);
                            textStyle.FontSize = int.Parse(s);
                            break;
                        }
                }
            }
            // Re-renders the parsed values and compares them with the raw input by ordinal string
            // equality. Any difference in spacing, property order or letter case therefore marks
            // the style as non-canonical, even when the values are identical.
            string formatted = Format(textStyle.BackgroundColor, textStyle.TextColor, textStyle.FontFamily, textStyle.FontSize);
            if (style != formatted)
            {
                textStyle.IsNonCanonical = true;
            }
            return textStyle;
        }

        public static TextStyle CreateDefault()
        {
            return new TextStyle
            {
                BackgroundColor = DefaultBackgroundColor,
                TextColor = DefaultTextColor,
                FontFamily = DefaultFontFamily,
                FontSize = DefaultFontSize
            };
        }
    }
    /// <summary>
    /// Carries account details, with serialized member names given by the DataMember attributes.
    /// LVer, LVUntil and LHCheck are written under the single-letter names "x", "d" and "c".
    /// </summary>
    public sealed class UserAccountInfo
    {
        [DataMember(Name = "UserId")]
        public Guid UserId
        {
            get;
            set;
        }

        [DataMember(Name = "EmailAddress")]
        public string EmailAddress
        {
            get;
            set;
        }

        [DataMember(Name = "Username")]
        public string Username
        {
            get;
            set;
        }

        [DataMember(Name = "FirstName")]
        public string FirstName
        {
            get;
            set;
        }

        [DataMember(Name = "LastName")]
        public string LastName
        {
            get;
            set;
        }

        [DataMember(Name = "Message")]
        public string Message
        {
            get;
            set;
        }

        [DataMember(Name = "Expiration")]
        public DateTime ServicesExpiration
        {
            get;
            set;
        }

        [DataMember(Name = "x")]
        public int LVer
        {
            get;
            set;
        }

        [DataMember(Name = "d")]
        public DateTime LVUntil
        {
            get;
            set;
        }

        [DataMember(Name = "c")]
        public string LHCheck
        {
            get;
            set;
        }

        [DataMember(Name = "AccountType")]
        public __x_x_xxx__xxx__x_xx__x AccountType
        {
            get;
            set;
        }

        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds
        {
            get;
            set;
        } = new List<Guid>();


        /// <summary>
        /// Reads user.UserId.Value, so a user whose UserId has no value makes Nullable throw
        /// InvalidOperationException. GroupIds is assigned from the user and replaces the empty
        /// list created by the property initializer.
        /// </summary>
        public static UserAccountInfo FromUser(___x__x_xx_x_xx_xx___x_.__xx____xx_x_x_xxxxxx__ user)
        {
            return new UserAccountInfo
            {
                UserId = user.UserId.Value,
                Username = user.Username,
                EmailAddress = user.Email,
                FirstName = user.FirstName,
                LastName = user.LastName,
                AccountType = user._x____x___x_x_______,
                LVer = user.LVer,
                LHCheck = user.LHCheck,
                LVUntil = user.LVUntil,
                Message = user.Message,
                ServicesExpiration = user.ServicesExpiration,
                GroupIds = user.GroupIds
            };
        }
    }
    /// <summary>
    /// Keeps items of one hierarchy in a Guid-keyed dictionary, together with the tree they came
    /// from. Subclasses supply the rule that copies values from a parent into a child.
    /// </summary>
    public abstract class TypeHierarchyCache<TType> where TType : _xx_xxx__xxx_xx___xxxx_, WelreLio._x_x_x_xx____xx__x_xx___.IKeyedItem<Guid>, ITypedEntity
    {
        private object _syncRoot = new object();
        private Dictionary<Guid, TType> _items;
        private WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid> _hierarchy;
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("", "\\Âù¶7\u0007`+Å~¹»"));
        protected abstract void ApplyInheritance(TType parent, TType item);
        public WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid> Hierarchy
        {
            get
            {
                return _hierarchy;
            }
        }
        public bool IsLoaded
        {
            get;
            private set;
        }
        /// <summary>
        /// Returns 0 until Load has run, whatever the dictionary holds.
        /// </summary>
        public int Count
        {
            get
            {
                if (!IsLoaded)
                {
                    return 0;
                }
                return _items.Count;
            }
        }
        public TypeHierarchyCache()
        {
            Reset();
        }

        /// <summary>
        /// Discards the items and the tree and clears IsLoaded. The constructor calls this, so
        /// _items and _hierarchy are never null.
        /// </summary>
        public void Reset()
        {
            _items = new Dictionary<Guid, TType>();
            _hierarchy = new WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid>();
            IsLoaded = false;
        }

        /// <summary>
        /// Breadth-first walk starting at the root node. The root's own item serves as the parent
        /// of its direct children but is never added to the dictionary. A child is processed only
        /// after its parent has been through ApplyInheritance, so values that the parent inherited
        /// are already present when the child copies them.
        /// </summary>
        public void Load(WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid> hierarchy)
        {
            lock (_syncRoot)
            {
                // IsLoaded becomes true before the walk, so Count reports the partial dictionary
                // if the walk throws.
                IsLoaded = true;
                _hierarchy = hierarchy;
                _items = new Dictionary<Guid, TType>();
                Queue<WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid>> pending = new Queue<WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid>>();
                pending.Enqueue(hierarchy);
                while (pending.Count > 0)
                {
                    WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid> node = pending.Dequeue();
                    TType parent = ((WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx___x_xx_<TType>)node)._xxxx______xxx_____xx__x;
                    foreach (WelreLio._x_x_x_xx____xx__x_xx___.___x__xx_x___xxx___x_x_x<TType, Guid> child in ((WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx___x_xx_<TType>)node)._x_x__x_xxxxx_xx_x_xx___)
                    {
                        TType item = ((WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx___x_xx_<TType>)child)._xxxx______xxx_____xx__x;
                        // A repeated Id is logged and skipped. Its child node is also not queued,
                        // so nothing beneath the duplicate is loaded.
                        if (_items.ContainsKey(((_xx_xxx__xxx_xx___xxxx_)item).Id))
                        {
                            Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("rA\\*$7{\u0016\u001B\u0015\u0012^ñþöÿ\u0081ÌÊÂØ§¿·½ÀÊÎ\u009C\u009Bjd`pN@\u000EVE &8;\u007F\n\u0004\u001A\u0010¬", "ÒÇSCy\u0082~UÓé"), new object[0]), 63);
                        }
                        else
                        {
                            ApplyInheritance(parent, item);
                            _items.Add(((_xx_xxx__xxx_xx___xxxx_)item).Id, item);
                            pending.Enqueue(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves one item against the loaded items by its TypeId. A null or empty TypeId applies
        /// the rule with a default parent. A TypeId that is not in the dictionary returns without
        /// calling the rule. The item itself is not added to the cache.
        /// </summary>
        public void ApplyInheritance(TType item)
        {
            TType parent;
            parent = default(TType);
            if (((ITypedEntity)item).TypeId.HasValue)
            {
                if (!((ITypedEntity)item).TypeId.Value.Equals(Guid.Empty))
                {
                    if (!_items.ContainsKey(((ITypedEntity)item).TypeId.Value))
                    {
                        return;
                    }
                    parent = _items[((ITypedEntity)item).TypeId.Value];
                }
            }
            ApplyInheritance(parent, item);
        }

        /// <summary>
        /// Returns a new list, so callers can modify it without changing the dictionary.
        /// </summary>
        public List<TType> GetAll()
        {
            return _items.Values.ToList();
        }

        public bool Contains(Guid id)
        {
            return _items.ContainsKey(id);
        }

        /// <summary>
        /// Returns default(TType) for an unknown id, which is null for reference types, instead of
        /// throwing.
        /// </summary>
        public TType Get(Guid id)
        {
            if (_items.ContainsKey(id))
            {
                return _items[id];
            }
            return default(TType);
        }

        private static string DecodeString(string value, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)(((b + i * 7) % 255)));
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Inherits each link type's missing values from its parent type.
    /// </summary>
    public class LinkTypeCache : TypeHierarchyCache<_xx_x_x__xxxx_x_x___x__x>
    {
        /// <summary>
        /// First resets the four resolved fields to the item's own Name, Thickness, Direction and
        /// the nullable value, so calling this again gives the same result. Only then does it fill
        /// gaps from the parent's resolved fields: an empty name, a null value, or -1 for thickness
        /// and direction. With a null parent the item's own values stand unchanged.
        /// </summary>
        protected override void ApplyInheritance(_xx_x_x__xxxx_x_x___x__x parent, _xx_x_x__xxxx_x_x___x__x linkType)
        {
            linkType._xx____xx_xx_xx____xx__ = linkType.Name;
            linkType.____x_xxx_xxxx_x___x___x = linkType._xxxxxx_xx___x__x__x___x;
            linkType.___x_x________xxx______x = linkType.Thickness;
            linkType.____xx__x_______xx__x_ = linkType.Direction;
            if (parent != null)
            {
                if (string.IsNullOrEmpty(linkType._xx____xx_xx_xx____xx__))
                {
                    linkType._xx____xx_xx_xx____xx__ = parent._xx____xx_xx_xx____xx__;
                }
                if (!linkType.____x_xxx_xxxx_x___x___x.HasValue)
                {
                    linkType.____x_xxx_xxxx_x___x___x = parent.____x_xxx_xxxx_x___x___x;
                }
                // -1 is the value that means "take the parent's"; any other number, 0 included, is
                // kept as the item's own.
                if (linkType.___x_x________xxx______x == -1)
                {
                    linkType.___x_x________xxx______x = parent.___x_x________xxx______x;
                }
                if (linkType.____xx__x_______xx__x_ == -1)
                {
                    linkType.____xx__x_______xx__x_ = parent.____xx__x_______xx__x_;
                }
            }
        }
    }
    /// <summary>
    /// Holds an id, an owner id, a name and a kind. Nothing here fills or checks these values.
    /// </summary>
    public class EntryReference
    {
        public Guid Id
        {
            get;
            set;
        }
        public Guid OwnerId
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public ___x____x_xx_x__x_x_xx Kind
        {
            get;
            set;
        }
    }
}
