/*
 * Maps Endpoints rows made of a name and a value, and also keeps a process-wide current endpoint
 * in static state. SetCurrent replaces Current with an instance whose Id is the fixed CurrentId,
 * so repeated calls all carry the same key, while Create gives each endpoint a fresh Id. Several
 * fixed Guids and strings are built once by Decode in static initializers, and IsStandard tests
 * Value against another string produced by Decode.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using JetBrains.Annotations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using WelreLio._xx__x_x_x_x__x___x__xxx;

    [Table("Endpoints")]
    public class Endpoint : EntityBase
    {
        public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<Endpoint>();
            EntityBase.ConfigureEntity(useStringConversions, builder);
        }

        /// <summary>
        /// A static switch with a public getter and setter; no code in this class reads it.
        /// </summary>
        public static bool OverrideEnabled { get; [UsedImplicitly] set; }

        /// <summary>
        /// Holds whatever SetCurrent last built; before the first call it keeps its default value.
        /// </summary>
        [NotNull]
        public static Endpoint Current { get; [UsedImplicitly] private set; }

        public static void SetCurrent(string name, [NotNull] string value)
        {
            // A new object replaces the previous one on each call instead of being changed in
            // place, so a reference taken earlier keeps the old name and value.
            Current = new Endpoint
                                           {
                                               Id = CurrentId,
                                               Name = name,
                                               Value = value,
                                           };
        }

        [NotNull]
        public static Endpoint Create([NotNull] string name, [NotNull] string value)
        {
            // Unlike SetCurrent, each call produces a distinct random Id.
            return new Endpoint
                       {
                           Id = Guid.NewGuid(),
                           Name = name,
                           Value = value,
                       };
        }

        /// <summary>
        /// A public field that is not readonly, unlike the values below, so it can be reassigned at
        /// run time.
        /// </summary>
        public static Guid DefaultId = Guid.Parse(Decode("\u009D\u0084\u008BòùàçîÈÜÃÊ2$ '.\u0015\u0001\u0003\nqxbfmT[BI°·¾¥¬\u0091", "<fe¥"));

        /// <summary>
        /// If Decode did not yield valid Guid text, Guid.Parse would throw FormatException during
        /// type initialization, and that failure would surface on first use of the class.
        /// </summary>
        private static readonly Guid CurrentId = Guid.Parse(Decode("ry`gnU\\CW±¸¿¦°\u0094\u009B\u0082\u0089í÷þåìÎÚÁÈ07>%,\u0013\u001A\u0001\u000B", "µ\u009DÊ$bIé\u009Cr¹"));

        [NotNull]
        public static readonly string PrimaryValue = Decode("×²¹¤¨ØÆß\u0087\u008Cc{}~U\u0007GR\\'>23\u000FF\u000C\u0019\u0010«", "");

        [NotNull]
        public static readonly string SecondaryValue = Decode("", "'¯Ö0È\u0002o%)¥|\u008F");

        [NotNull]
        public static readonly string TertiaryValue = Decode("*=$'-_C\\\u0013ïüêäóÅÇ\u009CØ°®à¡´\u0086\u0088\u0083\u0099ii vsN\u0005", "Íç»Ð7");

        [NotNull]
        public static readonly string FallbackValue = Decode("-8'*\u0012R@Y\u001Côû¼íÈÂÌÇÝª¤ÿ»°\u008B", ".ÈD\n®\u00AD¨©¸í5A");

        [NotNull]
        [Column("Name")]
        public string Name { get; [UsedImplicitly] set; }

        [NotNull]
        [Column("Value")]
        public string Value { get; [UsedImplicitly] set; }

        /// <summary>
        /// True when the string from Decode does not occur anywhere in Value. IndexOf(string)
        /// without a StringComparison compares using the current culture.
        /// </summary>
        [NotMapped]
        public bool IsStandard { get { return Value.IndexOf(Decode("J\u007f(n6%}_\u0019¿±»·Ù", "t£åÅ\u0096")) == -1; } }

        /// <summary>
        /// Applies the same transform as the other entity classes: each char is XORed with (seed +
        /// 7 * i) mod 255, where seed is the 16-bit sum of the first four key characters.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
