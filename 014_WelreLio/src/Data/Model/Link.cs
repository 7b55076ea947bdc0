/*
 * Defines a persisted, serializable link between two thoughts, ThoughtIdA and ThoughtIdB, with its
 * relation, meaning, direction flags, name, color and thickness. OnModelCreating registers it with
 * an Entity Framework ModelBuilder, and the static helpers interpret raw relation, meaning and
 * direction values. The copy constructor and CloneMe both go through one private Clone routine,
 * which also carries the unmapped display fields. New builds a fresh link with a new Guid, current
 * UTC timestamps and Kind.Normal.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Runtime.Serialization;
using WelreLio.Data.Model.Helpers;
using WelreLio.Data.Model.Protocol;
using WelreLio.Logic.Search;
using WelreLio.Logic.System;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.Data.Model
{
    [DataContract]
    [Table("Links")]
    public class Link : Entity, IKeyedItem<Guid>, IAttachmentSource, ITypedEntity, ISearchableEntity
    {
        /// <summary>
        /// Applies the shared Entity configuration first; only when cocksrv is true are the two
        /// thought Guid columns also stored as strings through an EF value conversion.
        /// </summary>
        public static void OnModelCreating(bool cocksrv, ModelBuilder modelBuilder)
        {
            var e = modelBuilder.Entity<Link>();

            Entity.OnModelCreating<Link>(cocksrv, e);

            if (cocksrv)
            {
                e.Property(t => t.ThoughtIdA).HasConversion<string>();
                e.Property(t => t.ThoughtIdB).HasConversion<string>();
            }         
        }


        // Null Constructor
        public Link()
        {
            this.Name = null;
            // -1 marks Thickness and Direction as unset; the direction helpers below return false
            // for any negative value.
            this.Thickness = -1;
            this.Direction = -1;
        }

        // Constructor
        public Link(Link l)
        {
            // Copies every field listed in Clone from l into this instance, including the
            // underscore display fields.
            this.Clone(l, this);
        }

        public Link CloneMe()
        {
            Link l = new Link();
            this.Clone(this, l);
            return l;
        }

        public override string ToString()
        {
            return $"Thought{ThoughtIdA}*Relation{Relation}*Thought{ThoughtIdB}";
        }

        /// <summary>
        /// Field-by-field copy from me to child; a property added to Link is not copied unless it
        /// is also listed here.
        /// </summary>
        void Clone(Link me, Link child)
        {
            child.Id = me.Id;
            child.BrainId = me.BrainId;

            child.ThoughtIdA = me.ThoughtIdA;
            child.ThoughtIdB = me.ThoughtIdB;

            child.CreationDateTime = me.CreationDateTime;
            child.ModificationDateTime = me.ModificationDateTime;
            child.SyncUpdateDateTime = me.SyncUpdateDateTime;
            child.SyncReceivedId = me.SyncReceivedId;
            child.SyncSentId = me.SyncSentId;

            child.Kind = me.Kind;
            child.Relation = me.Relation;
            child.Direction = me.Direction;
            child.Meaning = me.Meaning;

            child.TypeId = me.TypeId;
            child.Name = me.Name;
            child.ColorInt = me.ColorInt;
            child.Thickness = me.Thickness;

            child._LocalFilename = me._LocalFilename;
            child._TypeReferences = me._TypeReferences;
            child._DisplayThickness = me._DisplayThickness;
            child._DisplayOrder = me._DisplayOrder;
        }

        public static Link New()
        {
            // The two timestamps come from separate DateTime.UtcNow calls, so they can differ
            // slightly.
            var rv = new Link()
            {
                Id = Guid.NewGuid(),
                CreationDateTime = DateTime.UtcNow,
                ModificationDateTime = DateTime.UtcNow,
                Kind = Kind.Normal
            };

            return rv;
        }


        public Guid _Id => Id;

        public string _Text => Name;

        [Obfuscate]
        [Column("ThoughtIdA")]
        [DataMember(Name = "ThoughtIdA")]
        public Guid ThoughtIdA { get; set; }

        [Obfuscate]
        [Column("ThoughtIdB")]
        [DataMember(Name = "ThoughtIdB")]
        public Guid ThoughtIdB { get; set; }

        [Column("Kind")]
        [DataMember(Name = "Kind")]
        public Kind Kind { get; set; }

        [Column("Relation")]
        [DataMember(Name = "Relation")]
        public RelationEnum Relation { get; set; }

        [Column("Direction")]
        [DataMember(Name = "Direction")]
        public int Direction { get; set; }

        [Obfuscate]
        [Column("Meaning")]
        [DataMember(Name = "Meaning")]
        public MeaningEnum Meaning { get; set; }

        [Column("TypeId")]
        [DataMember(Name = "TypeId")]
        public Guid? TypeId { get; set; }

        [Obfuscate(IsText = true)]
        [Column("Name")]
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [Column("Color")]
        [DataMember(Name = "Color")]
        public int? ColorInt { get; set; }

        [NotMapped]
        public TBColorRGB? _ColorRGB
        {
            get
            {
                // A null ColorInt gives a null color; otherwise the stored int is decoded as a
                // COLORREF, and the setter encodes with the matching AsInt32COLORREF.
                return ColorInt.HasValue ? TBColorRGB.FromInt32COLORREF(this.ColorInt.Value) : (TBColorRGB?) null;
            }
            set
            {
                if (value.HasValue)
                {
                    this.ColorInt = value.Value.AsInt32COLORREF(); 
                }
                else
                {
                    this.ColorInt = null;
                }
            }
        }


        public const float DEFAULT_THICKNESS = 1.5f;

        public const int MAX_THICKNESS = 100;

        [NotMapped]
        public float _CalcThickness
        {
            get
            {
                // Zero or negative _DisplayThickness falls back to 1.5; otherwise it is divided by
                // MAX_THICKNESS, so 150 gives 1.5 and 50 gives 0.5. It reads _DisplayThickness,
                // not the persisted Thickness.
                if (this._DisplayThickness <= 0)
                    return DEFAULT_THICKNESS;

                return ((float)(1f * this._DisplayThickness) / (float)MAX_THICKNESS);
            }
        }

        [Column("Thickness")]
        [DataMember(Name = "Thickness")]
        public int Thickness { get; set; }

        [NotMapped]
        public string _LocalFilename { get; set; }

        [NotMapped]
        public TBColorRGB? _TypeReferences { get; set; }

        [NotMapped]
        public int _DisplayThickness { get; set; }

        [NotMapped]
        public int _DisplayOrder { get; set; }


        public static RelationEnum ReverseRelationEnum(RelationEnum relationEnum)
        {
            // Child and Parent swap, Previous and Next map to themselves, and every other value
            // yields Jump.
            switch (relationEnum)
            {
                case RelationEnum.Child:
                    return RelationEnum.Parent;
                case RelationEnum.Parent:
                    return RelationEnum.Child;
                case RelationEnum.Previous:
                    return RelationEnum.Previous;
                case RelationEnum.Next:
                    return RelationEnum.Next;
                default:
                    return RelationEnum.Jump;
            }
        }

        public static MeaningEnum GetMeaning(int meaning)
        {
            // Only 0 through 4 are cast to MeaningEnum; for example 5 or -1 returns Unknown.
            if ( meaning >= 0 && meaning <= 4 )
            {
                return (MeaningEnum)meaning;
            }
            else
            {
                return MeaningEnum.Unknown;
            }
        }

        /// <summary>
        /// Direction is a bit set read by the three helpers: 1 for auto-navigating, 2 for
        /// auto-hyper-jumping, 4 for auto-remote-open. For example, 5 makes IsAutoNavigating and
        /// IsAutoRemoteOpen true and IsAutoHyperJumping false.
        /// </summary>
        public static bool IsAutoRemoteOpen(int linkDirection)
        {
            if (linkDirection < 0)
            {
                return false;
            }
            return (linkDirection & 4) > 0;
        }

        public static bool IsAutoNavigating(int direction)
        {
            if (direction < 0)
            {
                return false;
            }
            return (direction & 1) > 0;
        }

        public static bool IsAutoHyperJumping(int direction)
        {
            if (direction < 0)
            {
                return false;
            }
            return (direction & 2) > 0;
        }

        /// <summary>
        /// EntityType and SearchableEntityType both answer Link, but from two different types:
        /// Enums.EntityTypeEnum here and the unqualified EntityTypeEnum below.
        /// </summary>
        [NotMapped]
        public Enums.EntityTypeEnum EntityType
        {
            get
            {
                return Enums.EntityTypeEnum.Link;
            }
        }

        [NotMapped]
        public EntityTypeEnum SearchableEntityType
        {
            get
            {
                return EntityTypeEnum.Link;
            }
        }

        /// <summary>
        /// Both search names expose Name, so they are null for a link built by the parameterless
        /// constructor and never named.
        /// </summary>
        [NotMapped]
        public string NameForSearch
        {
            get
            {
                return _Text;
            }
        }

        [NotMapped]
        public string NameForSearchSort
        {
            get
            {
                return Name;
            }
        }
    }
}
