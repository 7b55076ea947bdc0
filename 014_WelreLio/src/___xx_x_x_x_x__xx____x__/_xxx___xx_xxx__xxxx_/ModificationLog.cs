/*
 * Records one change made within a brain: who made it, what kind of change it was, which item it
 * touched, up to two related items, and the old and new values as strings. Create fills a new
 * record with a fresh Id and UTC timestamps. ConfigureModel registers the entity with Entity
 * Framework Core, after first applying the base type's shared configuration. GetDescription and
 * GetValueSummary turn a stored record into display text. They read only ModType, SourceType and
 * the two values, so records loaded from the database can be shown without further setup.
 */
using WelreLio.____xxxxxx_x_x_x_x__x_x_x_x_xxx____;
using WelreLio.____x_xx_x_x_x__xx_xxx___x____xx;
using WelreLio.__x_____x__x____xx___x_xx____xx;
using WelreLio.__x_xxxxxx_x_xx_xx_x__x_xx_x___;
using WelreLio.__xx__x_x_xx_x__x__xx_____x__;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_xx__x__xx_xx__xx_;
using WelreLio.__xxx_____xxx____xxxx;
using WelreLio._xx_____x___x_x_x_x_x;
using WelreLio._xx__x__x__x_x_x_xx___;
using WelreLio._xx__xx__x_x_x__x__xx_;
using WelreLio.EntityFramework;
using WelreLio._xxx__x_xxxx___xx__x;
using WelreLio._xxx___xxx__x_xx_xxx;
using WelreLio._xxx_xxx_x_x__xxx___x;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_
{
  [DataContract]
  [Table("ModificationLogs")]
  public class ModificationLog : _x__x__xxxxxx_x__x_x
  {

    /// <summary>
    /// Entity Framework Core stores enums as their numeric values by default. Renumbering a member
    /// therefore changes what already-stored rows mean. The values come in blocks of a hundred, so
    /// a new member goes into the free numbers of its block.
    /// </summary>
    public enum ModificationType
    {
      [UmbraPreserveAttribute] Created = 101,
      [UmbraPreserveAttribute] Deleted = 102,
      [UmbraPreserveAttribute] ChangedName = 103,
      [UmbraPreserveAttribute] CreatedByPaste = 104,
      [UmbraPreserveAttribute] ModifiedByPaste = 105,

      [UmbraPreserveAttribute] ChangedColor = 201,
      [UmbraPreserveAttribute] ChangedLabel = 202,
      [UmbraPreserveAttribute] SetType = 203,
      [UmbraPreserveAttribute] ChangedColor2 = 204,
      [UmbraPreserveAttribute] CreatedIcon = 205,
      [UmbraPreserveAttribute] DeletedIcon = 206,
      [UmbraPreserveAttribute] ChangedIcon = 207,
      [UmbraPreserveAttribute] ChangedFieldInstance = 208,
      [UmbraPreserveAttribute] CreatedFieldInstance = 209,
      [UmbraPreserveAttribute] DeletedFieldInstance = 210,

      [UmbraPreserveAttribute] Forgot = 301,
      [UmbraPreserveAttribute] Remembered = 302,
      [UmbraPreserveAttribute] ChangedThoughtAccessType = 303,
      [UmbraPreserveAttribute] ChangedKind = 304,

      [UmbraPreserveAttribute] ChangedThickness = 401,
      [UmbraPreserveAttribute] MovedLink = 402,
      [UmbraPreserveAttribute] ChangedDirection = 403,
      [UmbraPreserveAttribute] ChangedMeaning = 404,
      [UmbraPreserveAttribute] ChangedRelation = 405,

      [UmbraPreserveAttribute] ChangedContent = 501,
      [UmbraPreserveAttribute] ChangedLocation = 502,
      [UmbraPreserveAttribute] ChangedPosition = 503,

      [UmbraPreserveAttribute] ChangedSetting = 601,
      [UmbraPreserveAttribute] ReorderedPins = 602,

      [UmbraPreserveAttribute] ChangedBrainAccessEntry = 701,

      [UmbraPreserveAttribute] CreatedNote = 801,
      [UmbraPreserveAttribute] DeletedNote = 802,
      [UmbraPreserveAttribute] ChangedNote = 803,
      [UmbraPreserveAttribute] DeletedNoteAsset = 804,
      [UmbraPreserveAttribute] CreatedNoteAsset = 805,
      [UmbraPreserveAttribute] ChangedNoteAsset = 806,

      [UmbraPreserveAttribute] DeletedMarkdownImage = 807,
      [UmbraPreserveAttribute] CreatedMarkdownImage = 808,
      [UmbraPreserveAttribute] ChangedMarkdownImage = 809,

      [UmbraPreserveAttribute] DeletedDynamicWallpaperImage = 810,
      [UmbraPreserveAttribute] CreatedDynamicWallpaperImage = 811,
      [UmbraPreserveAttribute] ChangedDynamicWallpaperImage = 812,

      [UmbraPreserveAttribute] CreatedCalendarEvent = 900,
      [UmbraPreserveAttribute] ModifiedCalendarEvent = 901,
      [UmbraPreserveAttribute] DeletedCalendarEvent = 902,
      [UmbraPreserveAttribute] DeletedCalendarEventRecurringInstance = 903,

      [UmbraPreserveAttribute] ChangedFieldDefinition = 1001,
      [UmbraPreserveAttribute] CreatedFieldDefinition = 1002,
      [UmbraPreserveAttribute] DeletedFieldDefinition = 1003
    }

    /// <summary>
    /// Makes each output character by XOR-ing the input character with a mask. The seed is the sum
    /// of the key's first four characters, truncated to a char. The mask for position i is (seed +
    /// 7 * i) % 255. For a seed of 300, position 2 uses (300 + 14) % 255 = 59. XOR with the same
    /// mask undoes itself, so the same call both scrambles and restores text.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
      char someValue = (char)(key[0] +
                              key[1] +
                              key[2] +
                              key[3]);

      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ ((someValue + (i * 7)) % 255));
      }
      return new string(chars);
    }

    public static void ConfigureModel
    (bool convertGuidsToStrings, ModelBuilder modelBuilder)
    {
      // The entity builder is fetched first because both the shared base configuration and the
      // conversions below need it.
      EntityTypeBuilder<ModificationLog> primer =
        modelBuilder.Entity<ModificationLog>();
      _x__x__xxxxxx_x__x_x.__xx_xxxx_x__x__xx___x_
        <ModificationLog>(convertGuidsToStrings, primer);

      // When the flag is set, the four Guid references are stored as strings. The base helper gets
      // the same flag, so the columns it configures follow the same rule.
      if (convertGuidsToStrings)
      {
        primer.Property(log => log.SourceId).HasConversion<string>();
        primer.Property(log => log.ExtraAId).HasConversion<string>();
        primer.Property(log => log.ExtraBId).HasConversion<string>();
        primer.Property(log => log.UserId).HasConversion<string>();
      }
    }

    /// <summary>
    /// Each call gives the record a new Id. DateTime.UtcNow is read twice, so the two timestamps
    /// can differ by a tick. Unused related items are still passed as Guid values, because the
    /// properties are not nullable.
    /// </summary>
    public static ModificationLog Create
    (Guid brainId, Guid sourceId, Guid userId, _x_x_xx_xx__x_x_x____x__ sourceType, ModificationLog.ModificationType modType, string oldValue, string newValue, Guid extraAId, _x_x_xx_xx__x_x_x____x__ extraAType, Guid extraBId, _x_x_xx_xx__x_x_x____x__ extraBType)
    {
      return new ModificationLog
             {
               Id = Guid.NewGuid(),
               CreationDateTime = DateTime.UtcNow,
               ModificationDateTime = DateTime.UtcNow,
               BrainId = brainId,

               SourceId = sourceId,
               UserId = userId,
               SourceType = sourceType,
               ModType = modType,
               OldValue = oldValue,
               NewValue = newValue,
               ExtraAId = extraAId,
               ExtraAType = extraAType,
               ExtraBId = extraBId,
               ExtraBType = extraBType
             };
    }

    [WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.____xxx___x_x_x__x_xx_xx]
    [Column("SourceId")] [DataMember(Name = "SourceId")]
    public Guid SourceId { get; set; }

    [Column("SourceType")] [DataMember(Name = "SourceType")]
    public _x_x_xx_xx__x_x_x____x__ SourceType { get; set; }

    [WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.____xxx___x_x_x__x_xx_xx]
    [Column("ExtraAId")] [DataMember(Name = "ExtraAId")]
    public Guid ExtraAId { get; set; }

    [Column("ExtraAType")] [DataMember(Name = "ExtraAType")]
    public _x_x_xx_xx__x_x_x____x__ ExtraAType { get; set; }

    [WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.____xxx___x_x_x__x_xx_xx]
    [Column("ExtraBId")] [DataMember(Name = "ExtraBId")]
    public Guid ExtraBId { get; set; }

    [Column("ExtraBType")] [DataMember(Name = "ExtraBType")]
    public _x_x_xx_xx__x_x_x____x__ ExtraBType { get; set; }

    [Column("ModType")] [DataMember(Name = "ModType")]
    public ModificationLog.ModificationType ModType { get; set; }

    [Column("OldValue")] [DataMember(Name = "OldValue")]
    public string OldValue { get; set; }

    [Column("NewValue")] [DataMember(Name = "NewValue")]
    public string NewValue { get; set; }

    /// <summary>
    /// Computed on every read and never stored. It passes the raw value through a formatting helper
    /// before display.
    /// </summary>
    [NotMapped]
    public string OldValueDisplay =>
      _xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.___xxx_x_x_x_x__x___xx_(OldValue);

    [NotMapped]
    public string NewValueDisplay =>
      _xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.___xxx_x_x_x_x__x___xx_(NewValue);

    [WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.____xxx___x_x_x__x_xx_xx]
    [Column("UserId")] [DataMember(Name = "UserId")]
    public Guid UserId { get; set; }

    /// <summary>
    /// Builds a localization key and returns its translated text. A name change on the one source
    /// type tested below is reported as a label change. A label change whose new or old value is
    /// empty gets its own text. NewValue is checked first, so when both values are empty the first
    /// text wins.
    /// </summary>
    public string GetDescription()
    {
      ModificationLog.ModificationType modType = ModType;
      if (modType == ModificationLog.ModificationType.ChangedName
          && SourceType == _x_x_xx_xx__x_x_x____x__.__xx_______x_x___x_x_xxx)
      {
        modType = ModificationLog.ModificationType.ChangedLabel;
      }

      if (modType == ModificationLog.ModificationType.ChangedLabel)
      {
        if (String.IsNullOrEmpty(NewValue))
        {
          return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("6ííùñ÷ÆÍÇÓ®¦á\u0084¸\u0089\u0084\u0084\u009CeDntxH",
            "\u009B \u0098'í¸"), 0, false);
        }

        if (String.IsNullOrEmpty(OldValue))
        {
          return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("UpBDRR!($>1\u000BB2\u001EåíëÚüÆÎÞ", ""), 0, false);
        }
      }

      // Adding an enum to a string appends its member name, for example the prefix followed by
      // ChangedColor. A value with no defined member appends its digits instead, and a key built
      // that way may have no translation.
      return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("~U%!)?>\u0005\u001F\u001B\u0016î©", "õ\u0089Ra") +
             modType, 0, false);
    }

    /// <summary>
    /// Returns an empty string for three source types and for the position, direction, icon,
    /// note-asset and markdown-image changes listed below. Otherwise it shows an old-to-new pair or
    /// a single value.
    /// </summary>
    public string GetValueSummary()
    {
      if (SourceType == _x_x_xx_xx__x_x_x____x__.BrainSetting ||
          SourceType == _x_x_xx_xx__x_x_x____x__.__x___xx_xxx__xx_xxxxxx ||
          SourceType == _x_x_xx_xx__x_x_x____x__.BrainAccessEntry)
      {
        return "";
      }

      if (ModType == ModificationLog.ModificationType.ChangedPosition
          || ModType == ModificationLog.ModificationType.ChangedDirection
          || ModType == ModificationLog.ModificationType.CreatedIcon
          || ModType == ModificationLog.ModificationType.DeletedIcon
          || ModType == ModificationLog.ModificationType.CreatedNoteAsset
          || ModType == ModificationLog.ModificationType.DeletedNoteAsset
          || ModType == ModificationLog.ModificationType.ChangedNoteAsset
          || ModType == ModificationLog.ModificationType.CreatedMarkdownImage
          || ModType == ModificationLog.ModificationType.DeletedMarkdownImage
          || ModType == ModificationLog.ModificationType.ChangedMarkdownImage)
      {
        return "";
      }

      if (ModType == ModificationLog.ModificationType.ChangedThoughtAccessType)
      {
        // Int32.Parse throws a FormatException for non-numeric text and an ArgumentNullException
        // for null. Both values must therefore hold the enum's number. Casting to the enum and
        // calling ToString shows the member name, or just the number if it matches no member.
        return ((__x_____x_x___x_xxxxxxx)Int32.Parse(OldValue)).ToString() + Unscramble("!➩/", "#û\n×î") + ((__x_____x_x___x_xxxxxxx)Int32.Parse(NewValue)).ToString();
      }

      if (ModType == ModificationLog.ModificationType.SetType)
      {
        // A null value is shown as localized text. The display helper is used only when a value
        // exists.
        string oldType = OldValue == null
                           ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "¹Ð×¹\u0091"), 0, false)
                           : OldValueDisplay;
        string newType = NewValue == null
                           ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0089½º\u008E\u0086\u0097Ùªnba|J]`EQ5)!.\u0008\r\u001CX(êÿëéÅÃ", "\u0092d'¯Ú+®\u0016"), 0, false)
                           : NewValueDisplay;

        // Trim removes the spaces left at either end when one side's text is empty.
        return (oldType + Unscramble("\u0080✆\u008E", "") + newType).Trim();
      }

      string returnValue;
      if (OldValue != null && NewValue != null)
      {
        // When the values are equal, only the new one is shown rather than a redundant pair. The
        // ?? "" guards against the display helper returning null.
        returnValue = OldValue == NewValue
                        ? (NewValueDisplay ?? "").Trim()
                        : (OldValueDisplay + Unscramble("+➳9", "") + NewValueDisplay).Trim();
      }
      else if (OldValue != null)
      {
        returnValue = (OldValueDisplay ?? "").Trim();
      }
      else if (NewValue != null)
      {
        returnValue = (NewValueDisplay ?? "").Trim();
      }
      else
      {
        // Neither value exists, so the summary is empty rather than null.
        returnValue = "";
      }

      return returnValue;
    }
  }
}
