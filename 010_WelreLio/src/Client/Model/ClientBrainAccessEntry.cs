/*
 * Stores one access grant: which accessor has which AccessType on which brain. BuildModel converts
 * the two Guid columns to text on SQLite after the base Id setup. The three-argument constructor
 * gives a new entry a random Id. An explicit cast turns an entry into the core model's
 * CoreBrainAccessEntry.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Core.Data;
using IndexAttribute = WelreLio.Data.Storage.IndexAttribute;
using WelreLio.Core.Model;
using AccessType = WelreLio.Core.Model.AccessType;

namespace WelreLio.Client.Model
{
    [Table("BrainAccessEntries")]
    public class ClientBrainAccessEntry : EntityBase
    {
        public new static void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ClientBrainAccessEntry>();
            BuildModel(isSqlite, entity);

            if (isSqlite)
            {
                entity.Property(m => m.AccessorId)
                      .HasConversion<String>();

                entity.Property(m => m.BrainId)
                      .HasConversion<String>();
            }
        }

        [Column("AccessorId")] public Guid       AccessorId { get; set; }
        [Column("BrainId")]    public Guid       BrainId    { get; set; }
        [Index][Column("AccessType")] public AccessType AccessType { get; set; }

        /// <summary>
        /// Leaves every property at its default, Id included, so the caller or the loader must set
        /// Id.
        /// </summary>
        public ClientBrainAccessEntry() { }

        public ClientBrainAccessEntry(Guid brainId, Guid accessorId, AccessType accessType)
        {
            Id         = Guid.NewGuid();
            BrainId    = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }

        /// <summary>Defines an explicit conversion of a ClientBrainAccessEntry to a
        /// CoreBrainAccessEntry.</summary>
        /// <param name="clientBrainAccessEntry">The ClientBrainAccessEntry to convert.</param>
        /// <returns>The result of the conversion.</returns>
        public static explicit operator CoreBrainAccessEntry(ClientBrainAccessEntry clientBrainAccessEntry) =>
            clientBrainAccessEntry == null
                ? null
                : new CoreBrainAccessEntry
                {
                    BrainId    = clientBrainAccessEntry.BrainId,
                    AccessorId = clientBrainAccessEntry.AccessorId,
                    AccessType = clientBrainAccessEntry.AccessType
                };
    }
}
