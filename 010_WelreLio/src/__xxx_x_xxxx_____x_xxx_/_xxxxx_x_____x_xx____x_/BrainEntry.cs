/*
 * Maps brain state data to the Brains table; the class has no access modifier, so it is internal
 * to its assembly. It holds an enum state, free-text state context, an optional integrity-check
 * time and a pending index state string.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_
{
    [Table("Brains")]
    sealed class BrainEntry : EntityBase
    {
        #region --properties--

        #region --db properties--

        [Column("BrainState")]
        public WelreLio.Core.Enums.BrainState BrainState { get; set; }

        [Column("BrainStateContext")]
        public string BrainStateContext { get; set; }

        [Column("LastIndexIntegrityCheck")]
        public DateTime? LastIndexIntegrityCheck { get; set; }

        [Column("PendingBrainIndexState")]
        public string PendingBrainIndexState { get; set; }
        #endregion

        #endregion

        #region --methods--
        #region --db methods--

        /// <summary>
        /// Unlike the sibling entities, this applies only the EntityBase setup, so convertValues
        /// adds nothing here. The enum and the nullable DateTime keep EF's default mappings.
        /// </summary>
        public static void RegisterModel(bool convertValues, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainEntry>();

            EntityBase.__xxxxxxxx__xxxx__x__xx_(convertValues, entity);
        }
        #endregion

        #endregion
    }
}
