/*
 * Maps a row that links an accessor id to a brain id with an access type onto the
 * BrainAccessEntries table, and converts a row into a client-side entry. Configure applies the
 * base Id conversion first and then converts the two other Guid columns, so all three use one
 * storage form.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Core.Model;

namespace WelreLio.Storage.Entities
{
    [Table("BrainAccessEntries")]
    public class BrainAccessEntry : EntityBase
    {
        /// <summary>
        /// Adds entity configuration to the model builder.
        /// </summary>
        /// <param name="modelBuilder">The <see cref="ModelBuilder"/> instance to configure.</param>
        public static void Configure(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainAccessEntry>();

            // The base call covers only Id. The two lines below must follow the same flag, or the
            // model would store some Guids as text and others natively.
            Configure<BrainAccessEntry>(storeGuidsAsStrings, entity);

            if (storeGuidsAsStrings)
            {
                entity.Property(e => e.AccessorId).HasConversion<string>();
                entity.Property(e => e.BrainId).HasConversion<string>();
            }
        }

        [Column("AccessorId")]
        public Guid AccessorId { get; set; }
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [WelreLio.Data.Storage.Index]
        [System.ComponentModel.DataAnnotations.Schema.Column("AccessType")]
        public WelreLio.Core.Model.AccessType AccessType { get; set; }

        public BrainAccessEntry()
        {
        }

        public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio.Core.Model.AccessType accessType)
        {
            // Each entry built here gets a fresh random Id, unlike the parameterless constructor.
            Id = System.Guid.NewGuid();
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }

        public static explicit operator WelreLio.Client.CoreBrainAccessEntry(BrainAccessEntry entry)
        {
            // A null entry converts to null instead of throwing. Only the three access fields are
            // copied, and the Id is not carried over.
            if (entry == null)
                return null;
            return new WelreLio.Client.CoreBrainAccessEntry()
            {
                BrainId = entry.BrainId,
                AccessorId = entry.AccessorId,
                AccessType = entry.AccessType,
            };
        }
    }
}
