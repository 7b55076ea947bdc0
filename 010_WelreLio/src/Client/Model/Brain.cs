/*
 * Stores a brain's state and an accompanying text context in the Brains table. It needs only the
 * shared Id setup, because the enum and string columns use the provider's default mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Core.Model;
using WelreLio.Core.Enums;

namespace WelreLio.Client.Model
{
    [Table("Brains")]
    internal sealed class Brain : EntityBase
    {
        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Brain>();
            BuildModel(isSqlite, entity);
        }

        [Column("BrainState")]        public BrainState BrainState        { get; set; }

        [Column("BrainStateContext")] public string BrainStateContext { get; set; }
    }
}
