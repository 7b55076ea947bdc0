/*
 * Attachment record stored in the Attachments table through EF Core and also turned to and from
 * UTF-8 JSON with Newtonsoft.Json. ConfigureModel registers the entity, applies the shared base
 * configuration and optionally adds column conversions. Stored columns carry the source, kind,
 * location and size, and computed, unmapped flags classify the record from Type, SourceType, Name
 * and Location. Two constructors serve different uses: one builds a synthetic group entry from a
 * list of items, the other a regular attachment. Several constant strings are produced at type
 * load by a private character transform.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Runtime.Serialization;
using System.Text;

namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

[DataContract]
[Table("Attachments")]
public class Attachment : _x_xxx___xxxx_xx__xx_xxx
{
    public static void ConfigureModel(bool useValueConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<Attachment>();

        _x_xxx___xxxx_xx__xx_xxx.Configure(useValueConversions, entity);

        // When conversions are on, SourceId is stored as text and the nullable
        // FileModificationDateTime as a tick count.
        if (useValueConversions)
        {
            entity
                .Property(attachment => attachment.SourceId)
                .HasConversion<string>();
            entity
                .Property(attachment => attachment.FileModificationDateTime)
                .HasConversion(new DateTimeToTicksConverter());
        }
    }

    [_xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____._x_x_x__x___x_x___x__xx]
    [Column("SourceId")]
    [DataMember(Name = "SourceId")]
    public Guid SourceId { get; set; }
    
    [Column("Name")]
    [DataMember(Name = "Name")]
    public string Name { get; set; }
    
    [Column("Position")]
    [DataMember(Name = "Position")]
    public double Position { get; set; }
    
    [_xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____._x_x_x__x___x_x___x__xx]
    [Column("FileModificationDateTime")]
    [DataMember(Name = "FileModificationDateTime")]
    public DateTime? FileModificationDateTime { get; set; }
    
    [Column("Type")]
    [DataMember(Name = "Type")]
    public _xx___xxx____xxxxxxxxxxx Type { get; set; }
    
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this reads as first-type OR (second-type AND Name
    /// matches the markdown-text name); Name only matters for the second type.
    /// </summary>
    [NotMapped]
    public bool IsNoteContent => Type == _xx___xxx____xxxxxxxxxxx._x__x___xxx_x_x_x_____ || Type == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ && Name == _____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(__xx___xxxx__xx_x___xx__.MarkdownText);
    
    [Column("DataLength")]
    [DataMember(Name = "DataLength")]
    public long DataLength { get; set; }
    
    [_xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____._x_x_x__x___x_x___x__xx]
    [Column("Location")]
    [DataMember(Name = "Location")]
    public string Location { get; set; }
    
    /// <summary>
    /// Null for every Type except one, which turns Location into HTML through a helper.
    /// </summary>
    [NotMapped]
    [DataMember(Name = "VideoHtml")]
    public string VideoHtml => Type == _xx___xxx____xxxxxxxxxxx._x__xx__x_xxx_x__xx_xx ? _x___x_x_x_xx_xx_____x_x._xx________xxxxx_xx__(Location) : null;
    
    [Column("Format")]
    [DataMember(Name = "Format")]
    public string Format { get; set; }
    
    [Column("IsIcon")]
    [DataMember(Name = "IsIcon")]
    public bool IsIcon { get; set; }
    
    [Column("SourceType")]
    [DataMember(Name = "SourceType")]
    public AttachmentSourceType SourceType { get; set; }
    
    [Column("NoteType")]
    [DataMember(Name = "NoteType")]
    public __xx___xxxx__xx_x___xx__ NoteType { get; set; }
    
    [NotMapped] public string Description => "";
    
    /// <summary>
    /// True only for Brain-sourced attachments whose Location equals WallpaperLocation exactly;
    /// IsBrainIcon works the same way against BrainIconLocation.
    /// </summary>
    [NotMapped]
    [DataMember(Name = "IsWallpaper")]
    public bool IsWallpaper => IsBrainAttachment && Location == WallpaperLocation;

    [NotMapped]
    [DataMember(Name = "IsBrainIcon")]
    public bool IsBrainIcon => IsBrainAttachment && Location == BrainIconLocation;

    [NotMapped]
    [DataMember(Name = "IsBrainAttachment")]
    public bool IsBrainAttachment => SourceType == AttachmentSourceType.Brain;
    
    [NotMapped]
    public bool IsThoughtIcon => SourceType == AttachmentSourceType.Thought && Name == _____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.__xx_xxxxx_____x__xxx_x && IsIcon;
    
    [NotMapped]
    public bool IsLocalContent =>
        Type == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ ||
        Type == _xx___xxx____xxxxxxxxxxx.____x_x_x__x_x_xxx_x_x_ ||
        Type == _xx___xxx____xxxxxxxxxxx._x__x___xxx_x_x_x_____ ||
        Type == _xx___xxx____xxxxxxxxxxx._xxxx_xx_x__xxx____x_xx ||
        Type == _xx___xxx____xxxxxxxxxxx._xxxxx___x__xxxx__xxx_ ||
        Type == _xx___xxx____xxxxxxxxxxx._x___x__x_x__x_x___x____ ||
        Type == _xx___xxx____xxxxxxxxxxx.__xx_xx__xx_xx__x_xx__ ||
        Type == _xx___xxx____xxxxxxxxxxx.__x__xxx_x_xx__x_xxx;
    
    /// <summary>
    /// Any Brain-sourced attachment counts as previewable whatever its Type.
    /// </summary>
    [NotMapped]
    public bool IsPreviewable => 
        Type == _xx___xxx____xxxxxxxxxxx.____x_x_x__x_x_xxx_x_x_ ||
        IsNoteContent ||
        Type == _xx___xxx____xxxxxxxxxxx._xxxx_xx_x__xxx____x_xx ||
        Type == _xx___xxx____xxxxxxxxxxx._xxxxx___x__xxxx__xxx_ ||
        Type == _xx___xxx____xxxxxxxxxxx._x___x__x_x__x_x___x____ ||
        Type == _xx___xxx____xxxxxxxxxxx.__xx_xx__xx_xx__x_xx__ ||
        SourceType == AttachmentSourceType.Brain;

    /// <summary>
    /// For two Types the helper is called with (false, true) and for two others with (true, true);
    /// the result is true only when the helper's output differs from the stored Location, and every
    /// other Type yields false.
    /// </summary>
    public bool HasNonNormalizedLocation()
    {
        if (Type == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ || Type == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__)
        {
            return Location != _x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(Location, false, true);
        }

        return (Type == _xx___xxx____xxxxxxxxxxx.__x__xxx_x_xx__x_xxx || Type == _xx___xxx____xxxxxxxxxxx.__x__xx_x___x_x___x_xx_x) && Location != _x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(Location, true, true);
    }

    [NotMapped] public bool HasStoredFile => IsStoredFileType(Type);

    public static bool IsStoredFileType(_xx___xxx____xxxxxxxxxxx type) =>
        type switch
        {
            _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ or _xx___xxx____xxxxxxxxxxx._x__x___xxx_x_x_x_____ or _xx___xxx____xxxxxxxxxxx.____x_x_x__x_x_xxx_x_x_ or _xx___xxx____xxxxxxxxxxx._xxxx_xx_x__xxx____x_xx or _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__ or _xx___xxx____xxxxxxxxxxx.__x__xxx_x_xx__x_xxx or _xx___xxx____xxxxxxxxxxx.__x__xx_x___x_x___x_xx_x or _xx___xxx____xxxxxxxxxxx.__xx_xx__xx_xx__x_xx__ or _xx___xxx____xxxxxxxxxxx._xxxxx___x__xxxx__xxx_ or _xx___xxx____xxxxxxxxxxx._x___x__x_x__x_x___x____ => true, 
            _ => false, 
        };
    
    [NotMapped] public List<_xx_xx_x__x___xx____x_> GroupedItems { get; }

    /// <summary>
    /// No member has the value 0, so an Attachment made with the parameterless constructor starts
    /// with a SourceType that matches no named value rather than Invalid.
    /// </summary>
    public enum AttachmentSourceType : int
    {
        Invalid = -1,
        Brain = 1,
        Thought = 2,
        Link = 3
    }

    public Attachment()
    {
    }
    
    /// <summary>
    /// Deep copy by JSON round trip. Since the class is a [DataContract], Newtonsoft.Json writes
    /// only [DataMember] members, so GroupedItems and other unmarked members are not copied.
    /// </summary>
    public static Attachment Clone(Attachment attachment) =>
        FromBytes((attachment.ToBytes()));
    
    /// <summary>
    /// Builds a group entry. items must hold at least one element, because SourceId and SourceType
    /// come from items[0] and an empty list throws. BrainId and the timestamps are left unset.
    /// </summary>
    public Attachment(List<_xx_xx_x__x___xx____x_> items)
    {
        Id = Guid.NewGuid();
        SourceId = (Guid)items[0].SourceId;
        SourceType = (AttachmentSourceType)items[0].SourceType;
        // One item gives a fixed label; otherwise the count is formatted with N0, so 1234 items
        // show as "1,234" under an en-US culture, followed by a second label.
        Name = items.Count == 1
            ? Unscramble("`x", "Á\u0096Ò&í»«\u008CH") + _xxx_xxxx_x____xx_x____.GetText("", 0, false)
            : $"{items.Count:N0}" + Unscramble("\u0012", "ô±\u00ADÝ'\u0094\u007F") + _xxx_xxxx_x____xx_x____.GetText("", 0, false);
        Type = _xx___xxx____xxxxxxxxxxx._x___xx___x__xx_xxx_x__;
        Position = 0.5;
        GroupedItems = items;
    }
    
    /// <summary>
    /// Stamps both timestamps with UtcNow, giving each a fresh Id, and sets GroupedItems to null,
    /// so only group entries carry items.
    /// </summary>
    public Attachment(Guid brainId, Guid sourceId,
        AttachmentSourceType sourceType, string name, string location,
        long dataLength, DateTime? fileModificationDateTime, _xx___xxx____xxxxxxxxxxx type,
        double position)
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
        GroupedItems = null!;
        Position = position;
    }
    
    public byte[] ToBytes()
    {
        var json = JsonConvert.SerializeObject(this);
        return Encoding.UTF8.GetBytes(json);
    }
    
    /// <summary>
    /// The null-forgiving operator hides a null result, which JSON input of "null" would produce.
    /// </summary>
    public static Attachment FromBytes(byte[] data) =>
        JsonConvert.DeserializeObject<Attachment>(Encoding.UTF8.GetString(data))!;

    /// <summary>
    /// Sums the first four key characters into e (truncated to 16 bits), then XORs each character
    /// at index t with (e + 7t) % 255. With e = 100, index 0 uses mask 100 and index 1 uses 107.
    /// The key needs at least four characters. Applying the transform twice restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char e = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] s = text.ToCharArray();

        for (int t = 0; t < s.Length; t++)
        {
            s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
        }

        return new string(s);
    }
    
    public static readonly string PlaceholderLocation = "";

    /// <summary>
    /// Computed once when the type loads.
    /// </summary>
    public static readonly string
        ReservedLocation = Unscramble("Æ#$=UlDE]t.<*%\u001F\u0005\u0018\u0017T\u00AD¹", "$\u001B\u00892Æó4¥êÆ");

    public static readonly string
        BrainIconLocation = Unscramble("æùóðÎîÍÚÒíº¿¿", "\u008B\u001EÛþ¦k><«");

    public static readonly string
        WallpaperLocation = Unscramble("ãúÎÅÀÖÎ\u00A0¾ýª\u008F\u008F", "×\u0001½ý¶\u00825iE¬ü8\u0092O<F");

    public static readonly string
        AlternateBrainLocation = "";
}
