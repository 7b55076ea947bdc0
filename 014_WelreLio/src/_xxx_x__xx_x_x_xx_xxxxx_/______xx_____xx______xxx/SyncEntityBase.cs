/*
 * Holds the shared columns of entities that are synchronized per brain: creation and modification
 * times, sync times and ids, and BrainId. It also defines a sync-point entity built on those
 * columns. Configure applies the legacy storage conversions, storing Guids as strings and
 * DateTimes as ticks, and adds nothing for the current schema. The sync point's ConfigureModel
 * calls Configure first and then converts its own extra column the same way.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Linq.Expressions;

namespace WelreLio.Core.Model
{

	public abstract class SyncEntityBase : WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.EntityBase
    {
        /// <summary>
        /// The constraint lets the lambdas reach base members through any derived builder. The
        /// legacy conversions also cover Id, which comes from EntityBase.
        /// </summary>
        protected static void Configure<T>(bool legacySchema, EntityTypeBuilder<T> entityBuilder) where T : SyncEntityBase
        {
            if (legacySchema)
            {
                entityBuilder.Property<Guid>(entity => entity.Id).HasConversion<string>();
                entityBuilder.Property<Guid>(entity => entity.BrainId).HasConversion<string>();
                entityBuilder.Property<Guid?>(entity => entity.SyncReceivedId).HasConversion<string>();
                entityBuilder.Property<Guid?>(entity => entity.SyncSentId).HasConversion<string>();
                entityBuilder.Property<DateTime>(entity => entity.CreationDateTime).HasConversion(new DateTimeToTicksConverter());
                entityBuilder.Property<DateTime>(entity => entity.ModificationDateTime).HasConversion(new DateTimeToTicksConverter());
                entityBuilder.Property<DateTime?>(entity => entity.SyncUpdateDateTime).HasConversion(new DateTimeToTicksConverter());
            }
        }

		// DATABASE

		[Column("CreationDateTime")]
		[DataMember(Name = "CreationDateTime", IsRequired = true)]
		public DateTime CreationDateTime { get; set; }

		[Column("ModificationDateTime")]
		[DataMember(Name = "ModificationDateTime", IsRequired = true)]
		public DateTime ModificationDateTime { get; set; }

		[Column("SyncUpdateDateTime")]
		[DataMember(Name = "SyncUpdateDateTime")]
		public DateTime? SyncUpdateDateTime { get; set; }

		/// <summary>
		/// The property is named SyncReceivedId, but its column and serialized name are
		/// SyncUpdateId, so renaming either side breaks compatibility with stored or exchanged
		/// data.
		/// </summary>
		[Column("SyncUpdateId")]
		[DataMember(Name = "SyncUpdateId")]
		public Guid? SyncReceivedId { get; set; }

		[Column("SyncSentId")]
		[DataMember(Name = "SyncSentId")]
		public Guid? SyncSentId { get; set; }

		[Column("BrainId")]
		[DataMember(Name = "BrainId", IsRequired = true)]
		public Guid BrainId { get; set; }
	}

	[DataContract]
	[Table("SyncPoints")]
	public sealed class _xx__xxxx___xxxxx_____x : SyncEntityBase
	{
		/// <summary>
		/// Runs the shared base configuration first, then adds the ticks conversion for the one
		/// column this type adds.
		/// </summary>
		public static void ConfigureModel(bool legacySchema, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<_xx__xxxx___xxxxx_____x>();
            SyncEntityBase.Configure<_xx__xxxx___xxxxx_____x>(legacySchema, entity);

            if (legacySchema)
            {
                entity.Property<DateTime?>(syncPoint => syncPoint.NullableSyncPointDateTime).HasConversion(new DateTimeToTicksConverter());
            }
        }

        [Column("SyncPointDateTime")]
        [DataMember(Name = "SyncPointDateTime")]
        public DateTime? NullableSyncPointDateTime { get; set; }

        /// <summary>
        /// Neither mapped nor serialized, so the nullable property alone holds the value. Reading
        /// returns CreationDateTime while the stored value is null; assigning always stores a
        /// value, so the fallback then stops applying.
        /// </summary>
        [NotMapped]
        [IgnoreDataMember]
        public DateTime SyncPointDateTime
        {
            get
            {
                return NullableSyncPointDateTime ?? CreationDateTime;
            }
            set
            {
                NullableSyncPointDateTime = value;
            }
        }

        /// <summary>
        /// All three timestamps take the same dateTime, and the id doubles as SyncReceivedId. The
        /// sync point time is set through the setter, so it is stored explicitly instead of relying
        /// on the fallback.
        /// </summary>
        public static _xx__xxxx___xxxxx_____x Create(Guid id, Guid brainId, DateTime dateTime)
        {
            return new _xx__xxxx___xxxxx_____x
            {
                Id = id,
                BrainId = brainId,
                SyncPointDateTime = dateTime,
                CreationDateTime = dateTime,
                ModificationDateTime = dateTime,
                SyncReceivedId = id
            };
        }
	}
}
