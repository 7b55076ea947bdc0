/*
 * Stores whether automatic syncing is on for one user and one brain, as an EF Core entity. On
 * SQLite the two Guid columns are stored as text.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using KC.Models;

namespace WelreLio.Classes.Accounts
{
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync : _Root_WelreLioObject
    {
        public static void OnModelCreatingFor_ModelObject(bool isSQLite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainAutoSync>();
            _Root_WelreLioObject.ConfigureModel(isSQLite, entity);

            if (isSQLite)
            {
                // The text conversion applies on SQLite only. Other providers keep just the base
                // configuration and the column attributes.
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
            }
        }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("AutoSync")]
        public bool AutoSync { get; set; }
    }
}
