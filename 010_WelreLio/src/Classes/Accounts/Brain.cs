/*
 * Holds per-brain filesystem and index state as an EF Core entity configured only by the shared
 * base settings, with no SQLite-specific conversions.
 */
using KC.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Interface;
using WelreLio.Interface.Models;

namespace WelreLio.Classes.Accounts
{
    [Table("Brains")]
    internal sealed class Brain : _Root_WelreLioObject
    {
        public static void OnModelCreatingFor_ModelObject(bool isSQLite, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Brain>();
            _Root_WelreLioObject.ConfigureModel(isSQLite, entity);
        }

        /// <summary>
        /// The property names here and below differ from their column names. Queries against the
        /// database must use BrainState, BrainStateContext, LastIndexIntegrityCheck and
        /// PendingBrainIndexState.
        /// </summary>
        [Column("BrainState")]
        public WelreLio.Core.Enums.BrainState FilesystemState { get; set; }

        [Column("BrainStateContext")]
        public string FilesystemStateBrainstemContext { get; set; }

        [Column("LastIndexIntegrityCheck")]
        public DateTime? LastBrainFilesystemRescan { get; set; }

        [Column("PendingBrainIndexState")]
        public string BrainFilesystemPendingState { get; set; }
    }
}
