/*
 * Maps one row of the BrainAccessEntries table, recording which accessor holds which kind of
 * access to which brain, and converts it to the client-side CoreBrainAccessEntry. ConfigureModel
 * must run while the model is built so that the Id, BrainId and AccessorId columns share one GUID
 * storage form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Sys.Framework.Annotations;
using WelreLio.Sys.Framework.Client;

namespace WelreLio.Client.Database
{
    [Table("BrainAccessEntries")]
    public class BrainAccessEntry : EntityBase
    {
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("AccessorId")]
        public Guid AccessorId { get; set; }

        [WelreLio.Data.Storage.Index]
        [Column("AccessType")]
        public WelreLio.Core.Model.AccessType AccessType { get; set; }

        public BrainAccessEntry()
        {

        }

        /// <summary>
        /// Gives each new entry a fresh random Id, while the parameterless constructor leaves Id at
        /// Guid.Empty.
        /// </summary>
        public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio.Core.Model.AccessType accessType)
        {
            this.Id = Guid.NewGuid();
            this.BrainId = brainId;
            this.AccessorId = accessorId;
            this.AccessType = accessType;
        }

        public static void ConfigureModel(bool useStringGuids, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<BrainAccessEntry> builder = modelBuilder.Entity<BrainAccessEntry>();

            EntityBase.ConfigureModel(useStringGuids, builder);

            // When GUIDs are stored as strings, the two id columns get the same conversion that
            // the base class gives Id.
            if (useStringGuids)
            {
                builder.Property(entry => entry.AccessorId).HasConversion<string>();
                builder.Property(entry => entry.BrainId).HasConversion<string>();
            }
        }

        /// <summary>
        /// Null converts to null, and only the three access fields are copied, so Id is not carried
        /// into the result.
        /// </summary>
        public static explicit operator WelreLio.Client.CoreBrainAccessEntry(BrainAccessEntry entry)
        {
            if (entry == null)
            {
                return null;
            }
            return new WelreLio.Client.CoreBrainAccessEntry()
            {
                BrainId = entry.BrainId,
                AccessorId = entry.AccessorId,
                AccessType = entry.AccessType
            };
        }
    }
}
