/*
 * Defines the persisted link between two thoughts, ThoughtIdA and ThoughtIdB, with its relation,
 * meaning, optional type, name, colour, thickness and direction, mapped to the Links table through
 * Entity Framework Core and exposed for data-contract serialization. ConfigureModel runs the
 * shared base mapping and can store both thought ids as strings. The copy constructor and Clone
 * both go through CopyValues, which also carries the unmapped Effective values. Static helpers
 * reverse a relation, clamp an integer to a meaning, and read arrow flags from a direction bit
 * mask.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Collections;
using WelreLio.Core.Attributes;
using LinkKind = WelreLio.Core.Enums.LinkKind;

namespace WelreLio.Core.Model
{
    // Inside the namespace, so that WelreLio.Core.Color does not hide it.
    using Color = WelreLio.Graphics.ArgbColor;

    [DataContract]
    [Table("Links")]
    public partial class Link : SyncEntityBase, IKeyedItem<Guid>, IAttachmentSource, ITypedEntity, ISearchableEntity
    {
        public const int MaxThickness = 100;
        public const float DefaultThicknessScale = 1.5f;

        public static void ConfigureModel(
            bool useStringGuids, ModelBuilder modelBuilder)
        {
            var o = modelBuilder.Entity<Link>();

            // The shared base mapping runs before the link-specific conversions are added to the
            // same entity builder.
            SyncEntityBase.Configure(useStringGuids, o);

            // When this flag is set, both thought ids are stored as string columns instead of
            // native GUIDs.
            if (useStringGuids)
            {
                o.Property(link => link.ThoughtIdA)
                    .HasConversion<string>();
                o.Property(link => link.ThoughtIdB)
                    .HasConversion<string>();
            }
        }

        public
        Link()
        {
            // A Thickness and Direction of -1 mark the values as unset, so every arrow test on
            // this Direction returns false.
            Name = null;
            Thickness = -1;
            Direction = -1;
        }

        public
        Link(Link source)
        {
            // This builds the copy field by field, so the Effective values are copied as they
            // stand and are not recomputed.
            CopyValues(source, this);
        }

        public
        Link
        Clone()
        {
            // Clone first runs the default constructor, then CopyValues overwrites every field
            // that constructor set.
            Link o = new Link();
            CopyValues(this, o);
            return o;
        }

        public override string ToString()
        {
            // The text is assembled from decoded fragments placed around ThoughtIdA, Relation and
            // ThoughtIdB.
            return
                Decode("üâÜÒ¨ê", "zô½z+ DëT¸") + $"{ThoughtIdA}" +
                Decode("\u0013\u0017lh", "6âö#fM\u0095Û_") + $"{Relation}" +
                Decode("nxqC", "Åz\\±Sw'z") + $"{ThoughtIdB}" +
                 Decode("\u0087", "¸ËM\t±Î\u008D~º");
        }

        private void
        CopyValues(
            Link source,
            Link target)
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
            // The Effective values are not mapped to columns, so only a copy like this one carries
            // them over.
            target.EffectiveName =
                source.EffectiveName;
            target.EffectiveColor =
                source.EffectiveColor;
            target.EffectiveThickness =
                source.EffectiveThickness;
            target.EffectiveDirection =
                source.EffectiveDirection;
        }

        public static Link CreateNew()
        {
            // This gives a fresh Id and UTC timestamps, with Kind set to Parent. The thought ids
            // stay Guid.Empty until the caller sets them.
            return new Link
            {
                Id = Guid.NewGuid(),
                CreationDateTime = DateTime.UtcNow,
                ModificationDateTime = DateTime.UtcNow,
                Kind = LinkKind.Parent,
            };
        }

        /// <summary>
        /// This exposes Id as the key that IKeyedItem&lt;Guid&gt; requires.
        /// </summary>
        public Guid Key => Id;

        private static string Decode(string text, string key)
        {
            // The seed is the character sum of the first four key characters, so the key needs at
            // least four characters.
            char          seed = (char)(key[0] + key[1] +
                                      key[2] + key[3]);
            char[]        chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + i*7) % 255,
                // so the mask moves by 7 for each position.
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public string DisplayName => Name;

        #region Properties

        #region Columns
        [EntityField]
        [Column(nameof(ThoughtIdA))]
        [DataMember(Name = nameof(ThoughtIdA))]
        public Guid ThoughtIdA { get; set; }
        [EntityField]
        [Column(nameof(ThoughtIdB))]
        [DataMember(Name = nameof(ThoughtIdB))]
        public Guid ThoughtIdB { get; set; }

        [Column(nameof(Kind))]
        [DataMember(Name = nameof(Kind))]
        public LinkKind Kind { get; set; }
        [Column(nameof(Relation))]
        [DataMember(Name = nameof(Relation))]
        public LinkRelation Relation { get; set; }
        [Column(nameof(Direction))]
        [DataMember(Name = nameof(Direction))]
        public int Direction { get; set; }

        [EntityField]
        [Column(nameof(Meaning))]
        [DataMember(Name = nameof(Meaning))]
        public LinkMeaning Meaning { get; set; }

        [Column(nameof(TypeId))]
        [DataMember(Name = nameof(TypeId))]
        public Guid? TypeId { get; set; }

        [EntityField(IsNullable = true)]
        [Column(nameof(Name))]
        [DataMember(Name = nameof(Name))]
        public string Name { get; set; }

        /// <summary>
        /// The colour is stored as a nullable ARGB integer in the Color column. LinkColor gives a
        /// typed view of the same value.
        /// </summary>
        [Column("Color")]
        [DataMember(Name = "Color")]
        public int? ColorInt { get; set; }
        [NotMapped]
        public Color? LinkColor
        {
            get
            {
                // A null column value maps to a null colour, and a null colour clears the column,
                // so the absence of a colour survives a round trip.
                if (ColorInt.HasValue)
                    return Color.FromArgb(ColorInt.Value);
                return null;
            }
            set
            {
                if (value.HasValue)
                    ColorInt = value.Value.ToArgb();
                else
                    ColorInt = null;
            }
        }
        /// <summary>
        /// A non-positive thickness falls back to the 1.5 default. Otherwise the value is read as a
        /// percentage, so 150 gives 1.5 and 50 gives 0.5.
        /// </summary>
        [NotMapped]
        public float EffectiveThicknessScale =>
            EffectiveThickness <= 0 ? DefaultThicknessScale : 1f * EffectiveThickness / 100;
        [Column(nameof(Thickness))]
        [DataMember(Name = nameof(Thickness))]
        public int Thickness { get; set; }

        /// <summary>
        /// This is kept in memory only and is not a column. CopyValues carries it between
        /// instances.
        /// </summary>
        [NotMapped]
        public
        string
        EffectiveName
        {
            get;
            set;
        }
        [NotMapped]
        public
        Color?
        EffectiveColor
        {
            get;
            set;
        }
        [NotMapped]
        public
        int
        EffectiveThickness
        {
            get;
            set;
        }
        [NotMapped]
        public
        int
        EffectiveDirection
        {
            get;
            set;
        }

        public static
        LinkRelation
        GetReverseRelation(
            LinkRelation relation)
        {
            // Parent and Child swap with each other, while Jump and Sibling map to themselves. Any
            // other value, including None, returns None.
            switch (relation)
            {
                case LinkRelation.Parent:
                    return LinkRelation.Child;
                case LinkRelation.Child:
                    return LinkRelation.Parent;
                case LinkRelation.Jump:
                    return LinkRelation.Jump;
                case LinkRelation.Sibling:
                    return LinkRelation.Sibling;
                default:
                    return LinkRelation.None;
            }
        }

        public static LinkMeaning ToMeaning
        (int value)
        {
            // Only values from 0 through 4 are cast directly. For example, 7 or -1 falls back to
            // Normal.
            if (value >= 0 && value <= 4)
            {
                return (LinkMeaning) value;
            }

            return LinkMeaning.Normal; // 0
        }

        /// <summary>
        /// Is arrow In The Middle
        /// </summary>
        public static bool IsArrowInMiddle(int direction)
        {
            // A negative direction means unset, so no arrow flag applies. For example, 5 (binary
            // 101) sets the middle and at-parent bits but not the any bit.
            if (direction < 0)
                return false;
            // Bit 2 marks the arrow in the middle.
            return ((direction & (1 << 2)) > 0);
        }

        /// <summary>
        /// Is arrow point At Parent
        /// </summary>
        public static bool IsArrowAtParent(int direction)
        {
            if (direction < 0)
                return false;
            // Bit 0 marks the arrow pointing at the parent.
            return ((direction & (1 << 0)) > 0);
        }

        /// <summary>
        /// Is arrow point Any
        /// </summary>
        public static bool IsArrowAtAny(int direction)
        {
            if (direction < 0)
                return false;
            // Bit 1 is tested independently of bits 0 and 2.
            return ((direction & (1 << 1)) > 0);
        }

        #region Additionals

        [NotMapped]
        public Attachment.SourceKind SourceType =>
                Attachment.SourceKind.Link;

        [NotMapped]
        public SearchableEntityKind SearchableEntityType =>
            SearchableEntityKind.Link;

        /// <summary>
        /// Search display and sort keys both resolve to Name, because DisplayName returns Name.
        /// </summary>
        [NotMapped]
        public string NameForSearch => DisplayName;

        [NotMapped]
        public string NameForSearchSort => Name;

        #endregion

        #endregion

        #endregion
    }
}
