/*
 * Maps rows of the Endpoints table as name/value pairs and also keeps one process-wide Current
 * endpoint in static state. SetCurrent replaces Current under the fixed CurrentId, while Create
 * builds a separate entry with a fresh random Id. The address and id constants are produced by
 * DecodeString during type initialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Database
{
    [Table("Endpoints")]
    public class Endpoint : EntityBase
    {
        public static bool IsOverridden { get; set; }

        [Column("Name")]
        public string Name { get; set; }

        [Column("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Computed from Value on each read and kept out of the table by NotMapped.
        /// </summary>
        [NotMapped]
        public bool IsRemote
        {
            get
            {
                return Value.IndexOf(DecodeString("", "R¯\n9mÂø*\u0013~4")) == -1;
            }
        }

        public static Endpoint Current { get; private set; }

        /// <summary>
        /// Each call makes a new object, so code holding an earlier Current keeps the old name and
        /// value, but the Id is CurrentId every time.
        /// </summary>
        public static void SetCurrent(string name, string value)
        {
            Current = new Endpoint()
            {
                Id = CurrentId,
                Name = name,
                Value = value
            };
        }

        public static readonly string PrimaryAddress = DecodeString("÷ÒÙÄÈøæÿ§¬\u0080\u009A\u009A\u009Fu'gr|G^RS/f,90K", "");
        public static readonly string SecondaryAddress = DecodeString("", "");
        public static readonly string TertiaryAddress = DecodeString("", "");
        public static readonly string QuaternaryAddress = DecodeString("ÛÎµ¸¼ìòË\u008A\u0082\u0089/|gs\u007FVJ[Wn$!8s", "x¨s\u001F§ÏïK×sp");

        private static readonly Guid CurrentId = Guid.Parse(DecodeString("", "ÅÆ¡\u0017WßÁ\u0006"));

        public static Guid DefaultId = Guid.Parse(DecodeString("", "=¶ U\u0012"));

        public static void ConfigureModel(bool useStringGuids, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<Endpoint> builder = modelBuilder.Entity<Endpoint>();

            EntityBase.ConfigureModel(useStringGuids, builder);
        }

        public static Endpoint Create(string name, string value)
        {
            return new Endpoint()
            {
                Id = Guid.NewGuid(),
                Name = name,
                Value = value
            };
        }

        /// <summary>
        /// Sums the first four key characters into a seed, so the key needs at least four
        /// characters, then XORs each character with (seed + 7 * index) % 255; for a seed of 100,
        /// the character at index 2 is XORed with 114.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
