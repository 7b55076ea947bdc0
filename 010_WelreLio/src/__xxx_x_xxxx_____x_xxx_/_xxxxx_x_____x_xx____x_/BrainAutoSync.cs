/*
 * Maps a per-user, per-brain AutoSync flag to the BrainAutoSync table. Its RegisterModel applies
 * the EntityBase setup and, when asked, string storage for the two Guids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_
{
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync : EntityBase
    {
        #region --operators--
        #endregion

        #region --properties--

        #region --db properties--

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("AutoSync")]
        public bool AutoSync { get; set; }
        #endregion

        #endregion

        #region --methods--

        #region --db methods--

        /// <summary>
        /// AutoSync is a plain bool and gets no conversion. Only BrainId and UserId change storage
        /// when convertValues is true.
        /// </summary>
        public static void RegisterModel(bool convertValues, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainAutoSync>();
            EntityBase.__xxxxxxxx__xxxx__x__xx_(convertValues, entity);

            if (convertValues)
            {
                entity.Property(item => item.BrainId).HasConversion<string>();
                entity.Property(item => item.UserId).HasConversion<string>();
            }
        }
        #endregion

        #endregion
    }
}
