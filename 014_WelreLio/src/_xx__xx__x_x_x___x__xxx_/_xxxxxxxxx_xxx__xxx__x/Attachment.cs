/*
 * Maps an attachment row in the Attachments table for EF Core and marks the members that serialize
 * through DataContract. Stored columns hold the source, name, type, location, size and position.
 * Read-only flags classify the row from Type, SourceType, Name and Location. One constructor
 * groups several items into a single synthetic attachment, and another builds a stored attachment
 * with a new Id and timestamps. Clone copies an attachment by round-tripping it through UTF-8 JSON
 * bytes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text;


namespace WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x
{
  [DataContract]
  [System.ComponentModel.DataAnnotations.Schema.Table("Attachments")]
  public class Attachment : _x__xxx__xxxx__x__xxxxxx
  {
    public static void Configure(
      bool applyConversions,
      ModelBuilder modelBuilder)
    {
      EntityTypeBuilder<Attachment> entityTypeBuilder = modelBuilder.Entity<Attachment>();
      // The shared base-class setup runs first. When applyConversions is false, the method returns
      // before any conversion, so SourceId stays a Guid and FileModificationDateTime a nullable
      // DateTime.
      _x__xxx__xxxx__x__xxxxxx.Configure<Attachment>(applyConversions, entityTypeBuilder);
      if (!applyConversions)
        return;
      // With conversions on, SourceId is stored as its string form and FileModificationDateTime as
      // a tick count.
      entityTypeBuilder.Property<Guid>((Expression<Func<Attachment, Guid>>) (attachment => attachment.SourceId)).HasConversion<string>();
      entityTypeBuilder.Property<DateTime?>((Expression<Func<Attachment, DateTime?>>) (attachment => attachment.FileModificationDateTime)).HasConversion((ValueConverter) new DateTimeToTicksConverter());
    }

    [_xxxxxx__x__xx__xxx___x]
    [Column("SourceId")]
    [DataMember(Name = "SourceId")]
    public Guid SourceId { get; set; }

    [Column("Name")]
    [DataMember(Name = "Name")]
    public string Name { get; set; }

    [Column("Position")]
    [DataMember(Name = "Position")]
    public double Position { get; set; }

    [_xxxxxx__x__xx__xxx___x]
    [Column("FileModificationDateTime")]
    [DataMember(Name = "FileModificationDateTime")]
    public DateTime? FileModificationDateTime { get; set; }

    [Column("Type")]
    [DataMember(Name = "Type")]
    public __xxxx_xx_xx___xxx___xxx Type { get; set; }

    [NotMapped]
    public bool IsMarkdown 
    {
      get
      {
        // && binds tighter than ||. The first type therefore counts on its own, while the second
        // type counts only when Name also equals the looked-up value.
        return this.Type == __xxxx_xx_xx___xxx___xxx. ____xxxx___x_xxxx_x_x_x 
        || this.Type == __xxxx_xx_xx___xxx___xxx. _____x_____x_xxx_xx__x_ 
        && this.Name == ______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x_xxxxx_x_x_x_xx_x___(__x__xx__xx_x_xx_xxx_xx.MarkdownText);
      }
    }

    [Column("DataLength")]
    [DataMember(Name = "DataLength")]
    public long DataLength { get; set; }

    [_xxxxxx__x__xx__xxx___x]
    [Column("Location")]
    [DataMember(Name = "Location")]
    public string Location { get; set; }

    [NotMapped]
    [DataMember(Name = "VideoHtml")]
    public string VideoHtml
    {
      get
      {
        // Built from Location only for this one type; every other type yields null.
        return this.Type == __xxxx_xx_xx___xxx___xxx._xxx_xx_x_xxxx___x___x ? _x__xxx_____x_xx_xx__x._x_x__xxxx___xx_xxx___xx(this.Location) : (string) null;
      }
    }

    [Column("Format")]
    [DataMember(Name = "Format")]
    public string Format { get; set; }

    private static string Decode(string value, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int index = 0; index < chars.Length; ++index)
        chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
      return new string(chars);
    }

    [Column("IsIcon")]
    [DataMember(Name = "IsIcon")]
    public bool IsIcon { get; set; }

    [Column("SourceType")]
    [DataMember(Name = "SourceType")]
    public Attachment.SourceKind SourceType { get; set; }

    [Column("NoteType")]
    [DataMember(Name = "NoteType")]
    public __x__xx__xx_x_xx_xxx_xx NoteType { get; set; }

    [NotMapped]
    public string Summary
    {
      get
      {
        // Returns an empty string for every attachment.
        return "";
      }
    }

    [NotMapped]
    [DataMember(Name = "IsWallpaper")]
    public bool IsWallpaper
    {
      get
      {
        // Needs a brain-source attachment whose Location matches WallpaperLocation exactly, using
        // ordinal, case-sensitive string equality.
        return this.IsBrainAttachment && this.Location == WallpaperLocation;
      }
    }

    [NotMapped]
    [DataMember(Name = "IsBrainIcon")]
    public bool IsBrainIcon
    {
      get
      {
        return this.IsBrainAttachment && this.Location == BrainIconLocation;
      }
    }

    [NotMapped]
    [DataMember(Name = "IsBrainAttachment")]
    public bool IsBrainAttachment
    {
      get
      {
        return this.SourceType == Attachment.SourceKind.Brain;
      }
    }

    [NotMapped]
    public bool IsSpecialThoughtIcon 
    {
      get
      {
        // All three must hold: a thought source, the specific name and the IsIcon flag.
        return this.SourceType == Attachment.SourceKind.Thought
        && this.Name == ______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_xxxx___x______x_x_ 
        && this.IsIcon;
      }
    }

    [NotMapped]
    public bool IsFile
    {
      get
      {
        // Covers eight types. IsFileDataType accepts these plus two more, so HasFileData can be
        // true where IsFile is false.
        return this.Type == __xxxx_xx_xx___xxx___xxx. _____x_____x_xxx_xx__x_ || this.Type == __xxxx_xx_xx___xxx___xxx .
        _x___xx____x__xxxx_xxx__ || this.Type == __xxxx_xx_xx___xxx___xxx.____xxxx___x_xxxx_x_x_x || this.Type == __xxxx_xx_xx___xxx___xxx.
                                  _xxx___xx__x___xx_x__xxx || this.Type == __xxxx_xx_xx___xxx___xxx . _x___xx__x_x___xxxx_xxx || this.Type == __xxxx_xx_xx___xxx___xxx. _xxxx_x___xxxxxx___x_x_x || this.Type == __xxxx_xx_xx___xxx___xxx.__xxxxxxxx____x_x_xx_ || this.Type == __xxxx_xx_xx___xxx___xxx._x_x_x____x____xx__xxxxx;
      }
    }

    [NotMapped]
    public bool IsContentStored
    {
      get
      {
        // Any attachment whose source is a brain counts as content-stored, whatever its Type.
        return this.Type == __xxxx_xx_xx___xxx___xxx. _x___xx____x__xxxx_xxx__ || this.IsMarkdown
        || this.Type == __xxxx_xx_xx___xxx___xxx.
        _xxx___xx__x___xx_x__xxx || this.Type == __xxxx_xx_xx___xxx___xxx. _x___xx__x_x___xxxx_xxx || this.Type == __xxxx_xx_xx___xxx___xxx . _xxxx_x___xxxxxx___x_x_x || this.Type == __xxxx_xx_xx___xxx___xxx .__xxxxxxxx____x_x_xx_ || this.SourceType == Attachment.SourceKind.Brain;
      }
    }

    public bool HasUnnormalizedLocation()
    {
      // For these two types, the Location is compared with the normalized form using flags (false,
      // true).
      if (this.Type == __xxxx_xx_xx___xxx___xxx. _____x_____x_xxx_xx__x_ || this.Type == __xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx)
        return this.Location != __x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.
        ___x_xxxxx___x_x_xxxx__(this.Location, false, true);
      // The other pair uses flags (true, true). Any type outside these four returns false without
      // normalizing.
      return (this.Type == __xxxx_xx_xx___xxx___xxx._x_x_x____x____xx__xxxxx || this.Type == __xxxx_xx_xx___xxx___xxx ._xx__xx__xxx_xxx_xx_) && this.Location != __x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.
      ___x_xxxxx___x_x_xxxx__(this.Location, true, true);
    }

    [NotMapped]
    public bool HasFileData
    {
      get
      {
        return Attachment.IsFileDataType(this.Type);
      }
    }

    public static bool IsFileDataType(
      __xxxx_xx_xx___xxx___xxx type)
    {
      // Returns true for ten types and false for any other value, including undefined enum values.
      switch (type)
      {
        case __xxxx_xx_xx___xxx___xxx._____x_____x_xxx_xx__x_:
        case __xxxx_xx_xx___xxx___xxx.____xxxx___x_xxxx_x_x_x:
        case __xxxx_xx_xx___xxx___xxx._x___xx____x__xxxx_xxx__:
        case __xxxx_xx_xx___xxx___xxx._xxx___xx__x___xx_x__xxx:
        case __xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx:
        case __xxxx_xx_xx___xxx___xxx._x_x_x____x____xx__xxxxx:
        case __xxxx_xx_xx___xxx___xxx._xx__xx__xxx_xxx_xx_:
        case __xxxx_xx_xx___xxx___xxx.__xxxxxxxx____x_x_xx_:
        case __xxxx_xx_xx___xxx___xxx._x___xx__x_x___xxxx_xxx:
        case __xxxx_xx_xx___xxx___xxx._xxxx_x___xxxxxx___x_x_x:
          return true;
        default:
          return false;
      }
    }

    [NotMapped]
    public List<_x__xxx____xx_xxx_x_x___> Items { get; }

    public Attachment()
    {
    }

    public static Attachment Clone(
      Attachment attachment)
    {
      // Newtonsoft honours DataContract opt-in, so only members marked DataMember travel through
      // the round trip. Unmarked ones such as Items come back at their defaults.
      return Attachment.FromBytes(attachment.ToBytes());
    }

    public Attachment(
      List<_x__xxx____xx_xxx_x_x___> items)
    {
      this.Id = Guid.NewGuid();
      // Needs a non-empty list whose first item has a SourceId value. The whole group takes that
      // first item's source id and source type.
      this.SourceId = items[0].SourceId.Value;
      this.SourceType = (Attachment.SourceKind) items[0].SourceType;
      // A single item gets a fixed-form name. Larger groups lead with the count, formatted with N0
      // under the current culture, so 1234 becomes "1,234" in en-US.
      this.Name = items.Count == 1 ? Decode("\u0081\u0097", "\u000B¬M«") + _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___($"{Decode("", "9¾ËÕ¼\u008B1\\F")}", 0, false) : string.Concat($"{items.Count:N0}", Decode("W", "fN\u009E$?È¨FE\u0008\u0017T9"), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___($"{Decode("sGXY/#?=q#\u001B\u0011\u0015öú", "[J\u001AgÝb\u008Fòû")}", 0, false));
      // Gives the group its own type and a mid position of 0.5. BrainId and the timestamps are
      // left unset.
      this.Type = __xxxx_xx_xx___xxx___xxx.___x____x______x_x_xxxxx;
      this.Position = 0.5;
      this.Items = items;
    }

    public Attachment(
      Guid brainId,
      Guid sourceId,
      Attachment.SourceKind sourceType,
      string name,
      string location,
      long dataLength,
      DateTime? fileModificationDateTime,
      __xxxx_xx_xx___xxx___xxx type,
      double position)
    {
      this.Id = Guid.NewGuid();
      this.BrainId = brainId;
      // The two timestamps come from separate UtcNow calls, so they can differ by a few ticks.
      this.CreationDateTime = DateTime.UtcNow;
      this.ModificationDateTime = DateTime.UtcNow;
      this.SourceId = sourceId;
      this.SourceType = sourceType;
      this.Name = name;
      this.Location = location;
      this.DataLength = dataLength;
      this.FileModificationDateTime = fileModificationDateTime;
      this.Type = type;
      // Stored attachments carry no item list.
      this.Items = (List<_x__xxx____xx_xxx_x_x___>) null;
      this.Position = position;
    }

    public byte[] ToBytes()
    {
      // UTF-8 JSON. FromBytes reverses it and is the other half of Clone.
      return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject((object) this));
    }

    public static Attachment FromBytes(
      byte[] data)
    {
      return JsonConvert.DeserializeObject<Attachment>(Encoding.UTF8.GetString(data));
    }

    /// <summary>
    /// These values are decoded once, when the type is first initialized, and shared by every
    /// instance.
    /// </summary>
    public static readonly string ReservedName1 = Decode("", "");
    public static readonly string ReservedName2 = Decode("ÒÔÑ)I`xII`ZH&9\u00139,\u0003@YE", "n\u0084B¹Þ");
    public static readonly string BrainIconLocation = Decode("Ü·\u00ADº´¨\u008B\u0080\u0098Óubt", "Ø\u000BÍ\r=\u009E\u007F");
    public static readonly string WallpaperLocation = Decode("\u001B\u0012\u0016íøîæøÖ\u0085Â×§", "");
    public static readonly string ReservedName3 = Decode("", "4\u0087y{Ñ¸ö");

    public enum SourceKind
    {
      Invalid = -1,
      Brain = 1,
      Thought = 2,
      Link = 3,
    }
  }
}
