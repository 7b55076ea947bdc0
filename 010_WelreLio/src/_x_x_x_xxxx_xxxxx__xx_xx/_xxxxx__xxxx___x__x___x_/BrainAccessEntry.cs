/*
 * Maps a stored row that links an accessor id to a brain id with an access type, and converts it
 * to the client-side CoreBrainAccessEntry. Configure must run during model building so that, when
 * guidsAsStrings is set, the Id and both linked Guid columns are stored as strings.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    [Table("BrainAccessEntries")]
    public class BrainAccessEntry : IdEntity
    {
        /// <summary>
        /// Registers the entity, applies the shared Id conversion, then converts AccessorId and
        /// BrainId the same way, so all three Guid columns use one storage form.
        /// </summary>
        public static void Configure(bool guidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainAccessEntry>();
            IdEntity.Configure(guidsAsStrings, entity);
            if (guidsAsStrings)
            {
                entity.Property(e => e.AccessorId).HasConversion<string>();
                entity.Property(e => e.BrainId).HasConversion<string>();
            }
        }

        [Column("AccessorId")]
        public Guid AccessorId { get; set; }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [WelreLio.Data.Storage.IndexAttribute]
        [Column("AccessType")]
        public WelreLio.Core.Model.AccessType AccessType { get; set; }

        public BrainAccessEntry()
        {
        }

        /// <summary>
        /// Assigns a fresh random Id, so each entry built here is a new row.
        /// </summary>
        public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio.Core.Model.AccessType accessType)
        {
            Id = Guid.NewGuid();
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }

        /// <summary>
        /// Copies only BrainId, AccessorId and AccessType, dropping the Id; a null entry yields
        /// null rather than throwing.
        /// </summary>
        public static explicit operator WelreLio.Client.CoreBrainAccessEntry(BrainAccessEntry entry)
        {
            if (entry == null)
                return null;
            return new WelreLio.Client.CoreBrainAccessEntry
            {
                BrainId = entry.BrainId,
                AccessorId = entry.AccessorId,
                AccessType = entry.AccessType
            };
        }
    }
}
