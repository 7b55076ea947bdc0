/*
 * Stores the state of each brain as an enum value plus a free-form context string in the "Brains"
 * table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("Brains")]
    internal sealed class Brain : EntityBase
    {
        [Column("BrainState")]
        public WelreLio.Core.Enums.BrainState BrainState { get; set; }
        [Column("BrainStateContext")]
        public string BrainStateContext { get; set; }
        /// <summary>
        /// Applies only the shared EntityBase setup, whatever the flag, so BrainState is stored
        /// however EF maps enums by default.
        /// </summary>
        public static void ConfigureModel(bool useValueConversions,ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<Brain>();
            EntityBase._xxx_xx______xxxxxxx_x_<Brain>(useValueConversions, OurModelBuilder);
        }
    }
}
