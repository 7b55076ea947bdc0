using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Linq.Expressions;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
{

	public abstract class _xxx_x____xxxx_xxxxxxxx : _x___x___xx_xxxxx__x__x_
    {
        protected static void _xx___x__x______xxx_xxxx<T>(bool legacySchema, EntityTypeBuilder<T> entityBuilder) where T : _xxx_x____xxxx_xxxxxxxx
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
	public sealed class _xx__xxxx___xxxxx_____x : _xxx_x____xxxx_xxxxxxxx
	{
		public static void _xx___x__x______xxx_xxxx(bool legacySchema, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<_xx__xxxx___xxxxx_____x>();
            _xxx_x____xxxx_xxxxxxxx._xx___x__x______xxx_xxxx<_xx__xxxx___xxxxx_____x>(legacySchema, entity);

            if (legacySchema)
            {
                entity.Property<DateTime?>(syncPoint => syncPoint.NullableSyncPointDateTime).HasConversion(new DateTimeToTicksConverter());
            }
        }

        [Column("SyncPointDateTime")]
        [DataMember(Name = "SyncPointDateTime")]
        public DateTime? NullableSyncPointDateTime { get; set; }

        [NotMapped]
        [IgnoreDataMember]
        public DateTime _x_x_x__xxxx_xxx_xxxxx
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

        public static _xx__xxxx___xxxxx_____x ____x_x_x_x__x_x_xxx__x(Guid id, Guid brainId, DateTime dateTime)
        {
            return new _xx__xxxx___xxxxx_____x
            {
                Id = id,
                BrainId = brainId,
                _x_x_x__xxxx_xxx_xxxxx = dateTime,
                CreationDateTime = dateTime,
                ModificationDateTime = dateTime,
                SyncReceivedId = id
            };
        }
	}
}
