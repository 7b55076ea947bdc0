/*
 * Describes an attachment record that is both an Entity Framework Core entity (table
 * "Attachments") and a data contract serialized with Newtonsoft.Json. Stored columns hold the
 * source, name, type, location, size and format. Unmapped properties such as IsNote, IsWallpaper,
 * IsSystemAttachment and IsEditable are worked out on each read from Type, SourceType, Name and
 * Location, so they follow any change to those columns. ConfigureModel must run while the model is
 * being built, and Clone copies an instance through the same JSON path that ToBytes and FromBytes
 * use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text;
using WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    [DataContract]
    [Table("Attachments")]
    public class Attachment : ___x__xxx_x_xxxx_x_x_
    {
        /// <summary>
        /// These location values are decoded once, when the type is initialized. IsWallpaper and
        /// IsBrainIcon compare Location against them with ordinal string equality, so a location
        /// that differs only in case does not match.
        /// </summary>
        public static readonly string PackageLocation = DecodeString("\0bg|\u000C7\u0003/\u0006\u001AëçÞøêÀß\u009E\u008Aøåâè", "ÅÖÊÔ|\u001E\u009B");
        public static readonly string NotesLocation = DecodeString("", "×1ªvK\u001CyöÁ·\u001EµÝa\n");
        public static readonly string IconLocation = DecodeString("", "§\u0008\u0014ö");
        public static readonly string WallpaperLocation = DecodeString("\nåçþéÁ×ËÇ\u0092³¤¶", "{K\u0094\"çá¶|Op");
        public static readonly string SettingsLocation = DecodeString("", "");

        /// <summary>
        /// Casting to int fixes the stored numbers. The list constructor casts an item's SourceType
        /// straight to this enum, so those numbers have to stay in step with that source value.
        /// </summary>
        public enum AttachmentSource : int
        {
            Invalid = -1,
            Brain = 1,
            Thought = 2,
            Link = 3,
        }

        /// <summary>
        /// The base-class configuration is applied first. When useConversions is set, SourceId is
        /// stored as a string and FileModificationDateTime as DateTime ticks, which are a long.
        /// </summary>
        public static void ConfigureModel(bool useConversions, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<Attachment> entity = modelBuilder.Entity<Attachment>();
            ___x__xxx_x_xxxx_x_x_.Configure<Attachment>(useConversions, entity);
            if (useConversions)
            {
                entity.Property((Attachment attachment) => attachment.SourceId).HasConversion<string>();
                entity.Property((Attachment attachment) => attachment.FileModificationDateTime).HasConversion(new DateTimeToTicksConverter());
            }
        }

        [__x_xx_x_x_x_x__x__xx_x_]
        [Column("SourceId")]
        [DataMember(Name = "SourceId")]
        public Guid SourceId { get; set; }

        [Column("Name")]
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [Column("Position")]
        [DataMember(Name = "Position")]
        public double Position { get; set; }

        [__x_xx_x_x_x_x__x__xx_x_]
        [Column("FileModificationDateTime")]
        [DataMember(Name = "FileModificationDateTime")]
        public DateTime? FileModificationDateTime { get; set; }

        /// <summary>
        /// Sums the first four characters of key into e, wrapping at 65536 because e is a char. It
        /// then XORs each character with (e + 7·t) % 255, so only the low eight bits change. For
        /// example, with e = 100 the character at t = 2 is XORed with 114. Applying the routine
        /// twice with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
            }
            return new string(s);
        }


        [Column("Type")]
        [DataMember(Name = "Type")]
        public ___xx________xx___x_xx_ Type { get; set; }


        /// <summary>
        /// True when Type is _x_xx___xxx_xxx__xxx_. Also true when Type is _xx_xx_xxxxxxx_x_x and
        /// Name equals the name produced for MarkdownText. Every other case is false.
        /// </summary>
        [NotMapped]
        public bool IsNote
        {
            get
            {
                if (Type != ___xx________xx___x_xx_._x_xx___xxx_xxx__xxx_)
                {
                    if (Type == ___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x)
                    {
                        return Name == WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xx__x_x__x_x_xx_xxxx(_xxx_________x__xx__x___.MarkdownText);
                    }
                    return false;
                }
                return true;
            }
        }

        [Column("DataLength")]
        [DataMember(Name = "DataLength")]
        public long DataLength { get; set; }

        [__x_xx_x_x_x_x__x__xx_x_]
        [Column("Location")]
        [DataMember(Name = "Location")]
        public string Location { get; set; }

        /// <summary>
        /// This value is serialized but not stored. It is built from Location only for the
        /// _xxxx__x_x_xx__x___x_xx type and is null for every other type.
        /// </summary>
        [NotMapped]
        [DataMember(Name = "VideoHtml")]
        public string? VideoHtml
        {
            get
            {
                if (Type == ___xx________xx___x_xx_._xxxx__x_x_xx__x___x_xx)
                {
                    return _x_xx____xxx__xx_x___xx_._x_x__x__xxxxx__x_xx_x(Location);
                }
                return null;
            }
        }

        [Column("Format")]
        [DataMember(Name = "Format")]
        public string Format { get; set; }

        [Column("IsIcon")]
        [DataMember(Name = "IsIcon")]
        public bool IsIcon { get; set; }

        [Column("SourceType")]
        [DataMember(Name = "SourceType")]
        public AttachmentSource SourceType { get; set; }

        [Column("NoteType")]
        [DataMember(Name = "NoteType")]
        public _xxx_________x__xx__x___ NoteType { get; set; }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        [NotMapped]
        public string Description
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Requires both a brain source and a Location equal to WallpaperLocation.
        /// </summary>
        [NotMapped]
        [DataMember(Name = "IsWallpaper")]
        public bool IsWallpaper
        {
            get
            {
                return IsBrainAttachment && Location == WallpaperLocation;
            }
        }

        [NotMapped]
        [DataMember(Name = "IsBrainIcon")]
        public bool IsBrainIcon
        {
            get
            {
                return IsBrainAttachment && Location == IconLocation;
            }
        }

        [NotMapped]
        [DataMember(Name = "IsBrainAttachment")]
        public bool IsBrainAttachment
        {
            get
            {
                return SourceType == AttachmentSource.Brain;
            }
        }

        /// <summary>
        /// All three conditions must hold: a thought source, the fixed name value, and the stored
        /// IsIcon flag. IsIcon alone is not enough.
        /// </summary>
        [NotMapped]
        public bool IsThoughtIcon
        {
            get
            {
                if (SourceType == AttachmentSource.Thought && Name == WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_._x__x_xxx_xx_xx_x_xx_x)
                {
                    return IsIcon;
                }
                return false;
            }
        }

        /// <summary>
        /// True for exactly eight Type values and false for every other value.
        /// </summary>
        [NotMapped]
        public bool IsContentType
        {
            get
            {
                return Type == ___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x || Type == ___xx________xx___x_xx_._____xx_xx__xxxxx__xxxx || Type == ___xx________xx___x_xx_._x_xx___xxx_xxx__xxx_ || Type == ___xx________xx___x_xx_.__xx__xxx___xx__x__x_xxx || Type == ___xx________xx___x_xx_.____xx_xx__x_xx_x_xx__x_ || Type == ___xx________xx___x_xx_._x__x___xxxxxx || Type == ___xx________xx___x_xx_.__xx_____x__x_x__xxxxxxx || Type == ___xx________xx___x_xx_.____x__x_x_xxx_____x__xx;
            }
        }

        /// <summary>
        /// Five types, plus anything for which IsNote is true, count as system attachments whatever
        /// their source. Every other type counts only when SourceType is Brain.
        /// </summary>
        [NotMapped]
        public bool IsSystemAttachment
        {
            get
            {
                if (Type != ___xx________xx___x_xx_._____xx_xx__xxxxx__xxxx && !IsNote && Type != ___xx________xx___x_xx_.__xx__xxx___xx__x__x_xxx && Type != ___xx________xx___x_xx_.____xx_xx__x_xx_x_xx__x_ && Type != ___xx________xx___x_xx_._x__x___xxxxxx && Type != ___xx________xx___x_xx_.__xx_____x__x_x__xxxxxxx)
                {
                    return SourceType == AttachmentSource.Brain;
                }
                return true;
            }
        }


        /// <summary>
        /// Returns true when the helper rewrites Location into a different string. The first pair
        /// of types calls it with a second argument of false, and the second pair with true. Any
        /// other type never needs an update.
        /// </summary>
        public bool NeedsLocationUpdate()
        {
            if (Type == ___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x || Type == ___xx________xx___x_xx_._____xxx________xx__x_x)
            {
                return Location != WelreLio.__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__.__x____xxxx__x________x(Location, false, true);
            }
            if (Type != ___xx________xx___x_xx_.____x__x_x_xxx_____x__xx && Type != ___xx________xx___x_xx_._x_xx__xx_x__xxx_____xx)
            {
                return false;
            }
            return Location != WelreLio.__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__.__x____xxxx__x________x(Location, true, true);
        }

        [NotMapped]
        public bool IsEditable
        {
            get
            {
                return IsEditableType(Type);
            }
        }

        /// <summary>
        /// Lists ten editable types. Every value not listed, including any added to the enum later,
        /// falls into the default branch and is not editable.
        /// </summary>
        public static bool IsEditableType(___xx________xx___x_xx_ type)
        {
            bool result;
            switch (type)
            {
                case ___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x:
                case ___xx________xx___x_xx_._x_xx___xxx_xxx__xxx_:
                case ___xx________xx___x_xx_._____xx_xx__xxxxx__xxxx:
                case ___xx________xx___x_xx_.__xx__xxx___xx__x__x_xxx:
                case ___xx________xx___x_xx_._____xxx________xx__x_x:
                case ___xx________xx___x_xx_.____x__x_x_xxx_____x__xx:
                case ___xx________xx___x_xx_._x_xx__xx_x__xxx_____xx:
                case ___xx________xx___x_xx_.__xx_____x__x_x__xxxxxxx:
                case ___xx________xx___x_xx_.____xx_xx__x_xx_x_xx__x_:
                case ___xx________xx___x_xx_._x__x___xxxxxx:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only the list constructor sets this property. It has no DataMember attribute, so
        /// Newtonsoft's opt-in data-contract handling leaves it out of the JSON, and ToBytes and
        /// Clone do not carry it.
        /// </summary>
        [NotMapped]
        public List<______xxxxx_xxx__x___x_x> SourceItems { get; }

        public Attachment()
        {
        }

        /// <summary>
        /// Makes a deep copy by a JSON round trip, so only DataMember members survive the copy.
        /// </summary>
        public static Attachment Clone(Attachment attachment)
        {
            return FromBytes(attachment.ToBytes());
        }

        /// <summary>
        /// Builds a summary attachment for a selection of items. items must be non-empty, and the
        /// first item's SourceId must have a value, or Nullable.Value throws. The source is taken
        /// from the first item only. With several items, the count is formatted with N0 in the
        /// current culture, so 1234 becomes "1,234". BrainId and the timestamps are not set here.
        /// </summary>
        public Attachment(List<______xxxxx_xxx__x___x_x> items)
        {
            Id = Guid.NewGuid();
            SourceId = items[0].SourceId.Value;
            SourceType = (AttachmentSource)items[0].SourceType;
            Name = items.Count == 1 ? DecodeString("kA", "\u00A0vÇ{4c¸Ãò` fÜ") + ______x_x__xxxx_x_xx__.GetText(DecodeString("~XUZ*$:>L,\u0006\u0012\u0010ñ", "\u0087ôÎÞÙdsU"), 0, false) : $"{items.Count:N0}" + DecodeString("\u0093", "\n¸Þ\u0012ÞkW\u008A") + ______x_x__xxxx_x_xx__.GetText(DecodeString("fP-\"\"<2\u0006D4\u000E\u001Aèùç", ""), 0, false);
            Type = ___xx________xx___x_xx_.___xxx____xxx_x_x_x_;
            Position = 0.5;
            SourceItems = items;
        }

        /// <summary>
        /// Creation and modification times come from two separate UtcNow reads, so they can differ
        /// by a tick or so.
        /// </summary>
        public Attachment(Guid brainId, Guid sourceId, AttachmentSource sourceType, string name, string location, long dataLength, DateTime? fileModificationDateTime, ___xx________xx___x_xx_ type, double position)
        {
            Id = Guid.NewGuid();
            BrainId = brainId;
            CreationDateTime = DateTime.UtcNow;
            ModificationDateTime = DateTime.UtcNow;
            SourceId = sourceId;
            SourceType = sourceType;
            Name = name;
            Location = location;
            DataLength = dataLength;
            FileModificationDateTime = fileModificationDateTime;
            Type = type;
            SourceItems = null;
            Position = position;
        }

        /// <summary>
        /// Encodes the JSON form of the data members as UTF-8 bytes. FromBytes reads back the same
        /// format.
        /// </summary>
        public byte[] ToBytes()
        {
            string s = JsonConvert.SerializeObject(this);
            return System.Text.Encoding.UTF8.GetBytes(s);
        }

        public static Attachment FromBytes(byte[] data)
        {
            return JsonConvert.DeserializeObject<Attachment>(System.Text.Encoding.UTF8.GetString(data));
        }
    }


}
