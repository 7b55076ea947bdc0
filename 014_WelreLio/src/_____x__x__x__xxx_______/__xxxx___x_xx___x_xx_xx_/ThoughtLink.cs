/*
 * ThoughtLink is an Entity Framework entity stored in the "Links" table and serialized as a data
 * contract; it records a link between two thoughts by their Guids, with kind, relation, direction,
 * meaning, type, name, colour and thickness. A static routine configures its model mapping and,
 * when asked, stores both thought ids as strings. Instances come from the default constructor,
 * which sets "unset" markers; from the copy constructor or clone method, which both use
 * CopyFields; or from the factory, which adds a new id and UTC timestamps. Static helpers read
 * Direction as bit flags, map relation values and limit integers to the Meaning enum.
 */
using System;
using System.Drawing;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Runtime.Serialization;
using WelreLio;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
[DataContract]
[Table("Links")]
public class ThoughtLink : ___x__x_x_xxx___xx___x_x, IKeyedItem<Guid>, IAttachmentSource, ITypedEntity, ISearchableEntity
{
    /// <summary>
    /// Fallback returned by _____xx_x_x_x___x_x__xx_ when __xxxxx_x__x_x__x_xxxxxx is zero or
    /// negative.
    /// </summary>
    public const float __xxx__x_x____xxx___x_ = 1.5f;
    /// <summary>
    /// Divisor for that derived value, so a stored 250 becomes 2.5f.
    /// </summary>
    public const int __x_x_xxxx_x_xxxxxx_x_x = 100;
    public static void _x_____xx_____xxx__xxx_x(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<ThoughtLink>();
        // The base class configuration runs first, then the string conversion below is added on
        // top of it.
        ___x__x_x_xxx___xx___x_x._x_____xx_____xxx__xxx_x<ThoughtLink>(storeGuidsAsStrings,
            entity);
        // Only the two link endpoints get a string conversion here, and only when the flag is
        // true.
        if (storeGuidsAsStrings)
        {
            entity.Property(link => link.ThoughtIdA).HasConversion
                <string>();
            entity.Property(link => link.ThoughtIdB).HasConversion
                <string>();
        }
    }

    public ThoughtLink()
    {
        // The -1 values mark thickness and direction as unset; the Direction helpers return false
        // for any negative value.
        Name = null;
        Thickness = -1;
        Direction = -1;
    }

    public ThoughtLink(ThoughtLink source)
    {
        CopyFields(source, this);
    }

    /// <summary>
    /// Builds an empty instance and fills it through CopyFields, so the clone carries the same
    /// fields as the copy constructor, including the not-mapped ones.
    /// </summary>
    public ThoughtLink ___x_x_xx__x____x_xxx__()
    {
        ThoughtLink copy = new ThoughtLink();
        CopyFields(this, copy);
        return copy;
    }

    public override string ToString()
    {
        // Joins decoded text fragments around ThoughtIdA, Relation and ThoughtIdB.
        return DecodeString("BlN@^\u001C", "") + string.Format("{0}", ThoughtIdA) +
               DecodeString("82\u000B\r", "j\u008FF×d\u0012EHZ\"") + string.Format("{0}", Relation) +
               DecodeString("]©¦²", "") + string.Format("{0}", ThoughtIdB) + DecodeString("®", "");
    }

    /// <summary>
    /// Copies persisted and not-mapped fields alike, so a property added later must be added here
    /// too or clones will drop it. The typed colour property is not copied itself because it is
    /// derived from ColorInt.
    /// </summary>
    private void CopyFields(ThoughtLink source,
                                             ThoughtLink target)
    {
        target.Id = source.Id;
        target.BrainId = source.BrainId;
        target.ThoughtIdA = source.ThoughtIdA;
        target.ThoughtIdB = source.ThoughtIdB;
        target.CreationDateTime = source.CreationDateTime;
        target.ModificationDateTime = source.ModificationDateTime;
        target.SyncUpdateDateTime = source.SyncUpdateDateTime;
        target.SyncReceivedId = source.SyncReceivedId;
        target.SyncSentId = source.SyncSentId;
        target.Kind = source.Kind;
        target.Relation = source.Relation;
        target.Direction = source.Direction;
        target.Meaning = source.Meaning;
        target.TypeId = source.TypeId;
        target.Name = source.Name;
        target.ColorInt = source.ColorInt;
        target.Thickness = source.Thickness;
        target.____x_xxxx__x_xx__xx = source.____x_xxxx__x_xx__xx;
        target._x_xxxxx_xx__x__xx_ = source._x_xxxxx_xx__x__xx_;
        target.__xxxxx_x__x_x__x_xxxxxx = source.__xxxxx_x__x_x__x_xxxxxx;
        target.____x_x_x_______x___x_x = source.____x_x_x_______x___x_x;
    }

    public static ThoughtLink _x_xx_xxxxx_x____x_xxxxx()
    {
        // The object initializer runs after the default constructor, so Name stays null and
        // Thickness and Direction stay -1. The two UtcNow calls are separate and can differ by a
        // tick.
        return new ThoughtLink
        {
            Id = Guid.NewGuid(),
            CreationDateTime = DateTime.UtcNow,
            ModificationDateTime = DateTime.UtcNow,
            Kind = _____xx__xxx__xxxx__xxxx._xx_____xx__x__x_xx_x__x
        };
    }

    public Guid _xxx__x___x__xx__xxx___
    {
        get { return Id; }
    }

    public string _xx__xxxxxx__x______xx
    {
        get { return Name; }
    }
    private static string DecodeString(string text, string key)
    {
        // Takes the first four characters of the key, and the sum wraps to 16 bits when cast to
        // char.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // (seed + i * 7) % 255 is always between 0 and 254, so only the low byte of each
            // character changes. For example, seed 100 at i = 2 gives a mask of 114.
            chars[i] = (char)(chars[i] ^
                (seed + i * 7) % 255);
        }

        return new String(chars);
    }
    [_x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
    [DataMember(Name = "ThoughtIdA")]
    [Column("ThoughtIdA")]
    public Guid ThoughtIdA { get; set; }
    [_x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
    [DataMember(Name = "ThoughtIdB")]
    [Column("ThoughtIdB")]
    public Guid ThoughtIdB { get; set; }
    [DataMember(Name = "Kind")]
    [Column("Kind")]
    public _____xx__xxx__xxxx__xxxx Kind { get; set; }
    [DataMember(Name = "Relation")]
    [Column("Relation")]
    public ___x_xxxxxx__x_x_x_x__ Relation { get; set; }
    /// <summary>
    /// Read as bit flags 1, 2 and 4 by the static Direction helpers below.
    /// </summary>
    [DataMember(Name = "Direction")]
    [Column("Direction")]
    public int Direction { get; set; }
    [_x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
    [DataMember(Name = "Meaning")]
    [Column("Meaning")]
    public _x_x_x___x_xx_x__x__x___ Meaning { get; set; }
    [DataMember(Name = "TypeId")]
    [Column("TypeId")]
    public Guid? TypeId { get; set; }
    [_x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____(_xxxx__xx__x__x____xx_xx = true)]
    [DataMember(Name = "Name")]
    [Column("Name")]
    public string Name { get; set; }
    /// <summary>
    /// Null means no colour is stored; the typed property below converts it in both directions.
    /// </summary>
    [DataMember(Name = "Color")]
    [Column("Color")]
    public int? ColorInt { get; set; }
    [NotMapped]
    public _x__xx________xx___x___x._xx__xxx__x_x______x_? _x_x_x_x__xxxxxxxx___xxx
    {
        get
        {
            // Null passes straight through, so an unset colour stays null instead of turning into
            // a default colour.
            if (ColorInt != null)
            {
                return _x__xx________xx___x___x._xx__xxx__x_x______x_.__xx_xx_xxxx_____xxx_x(ColorInt.Value);
            }

            return null;
        }
        set
        {
            if (value != null)
            {
                ColorInt = value.Value.______xx___x____x_x_x_x_();
            }
            else
            {
                ColorInt = null;
            }
        }
    }
    [NotMapped]
    public float _____xx_x_x_x___x_x__xx_
    {
        get
        {
            // Zero or negative falls back to the constant, so an unset value still yields a usable
            // width.
            if (__xxxxx_x__x_x__x_xxxxxx <= 0)
            {
                return __xxx__x_x____xxx___x_;
            }

            // The 1f factor forces floating-point division; without it, 150 / 100 would truncate
            // to 1 instead of giving 1.5.
            return 1f*__xxxxx_x__x_x__x_xxxxxx/__x_x_xxxx_x_xxxxxx_x_x;
        }
    }
    [DataMember(Name = "Thickness")]
    [Column("Thickness")]
    public int Thickness { get; set; }
    [NotMapped]
    public string ____x_xxxx__x_xx__xx { get; set; }
    [NotMapped]
    public _x__xx________xx___x___x._xx__xxx__x_x______x_? _x_xxxxx_xx__x__xx_ { get; set; }
    [NotMapped]
    public Int32 __xxxxx_x__x_x__x_xxxxxx { get; set; }
    [NotMapped]
    public Int32 ____x_x_x_______x___x_x { get; set; }
    /// <summary>
    /// Swaps the first two relation values with each other, returns the next two unchanged, and
    /// maps every other value to a single default member.
    /// </summary>
    public static ___x_xxxxxx__x_x_x_x__ _xx_x__x_x_xx_x___x___(___x_xxxxxx__x_x_x_x__ relation)
    {
        switch (relation)
        {
            case ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_:
                return ___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_;
            case ___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_:
                return ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_;
            case ___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx:
                return ___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx;
            case ___x_xxxxxx__x_x_x_x__.___xx_x_x_xxx_xxx_xx__:
                return ___x_xxxxxx__x_x_x_x__.___xx_x_x_xxx_xxx_xx__;
            default:
                return ___x_xxxxxx__x_x_x_x__.__x__xxxxxx__x__xxxxx_x_;
        }
    }

    public static _x_x_x___x_xx_x__x__x___ _xxx__x_xxxx____xxx__x(int value)
    {
        // Values 0 to 4 are cast directly, and anything outside that range maps to one fallback
        // member instead of an undefined enum value.
        if (value >= 0 && value <= 4)
        {
            return (_x_x_x___x_xx_x__x__x___) value;
        }
        else
        {
            return _x_x_x___x_xx_x__x__x___._x__x_xxxxx_x_____xxxx_;
        }
    }

    public static bool __xx_xx_x_x__x_x__x___x_(int direction)
    {
        // The negative check matters because -1, the unset marker, has every bit set and would
        // otherwise test true for each flag.
        if (direction < 0)
        {
            return false;
        }

        // Tests bit 4.
        return ((direction & 4) > 0);
    }

    public static bool _xxxxx___x_x_x_x____xx(int direction)
    {
        if (direction < 0)
        {
            return false;
        }

        // Tests bit 1.
        return ((direction & 1) > 0);
    }

    public static bool _x_x_xx__xxxxxxxxxxx__xx(int direction)
    {
        if (direction < 0)
        {
            return false;
        }

        // Tests bit 2.
        return ((direction & 2) > 0);
    }
    [NotMapped]
    public ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ ___x___xxx___xx_xx_x_x_
    {
        // Fixed value; it does not depend on the instance's fields.
        get { return ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_; }
    }
    [NotMapped]
    public _xxx_x____x__xx__xxxxx_ SearchableEntityType
    {
        get { return _xxx_x____x__xx__xxxxx_._x_x__x_xx__xx_x_xxxxxx_; }
    }
    [NotMapped]
    public string NameForSearch
    {
        // Both search names resolve to Name, one through the read-only wrapper and one directly,
        // so they always match.
        get { return _xx__xxxxxx__x______xx; }
    }
    [NotMapped]
    public string NameForSearchSort
    {
        get { return Name; }
    }
}
}
