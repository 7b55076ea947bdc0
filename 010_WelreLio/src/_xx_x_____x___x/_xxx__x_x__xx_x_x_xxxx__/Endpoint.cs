/*
 * Represents an Endpoint row with a Name and a Value, and keeps process-wide static state: an
 * IsActive flag and a Current instance rebuilt by SetCurrent under the fixed CurrentId. Create
 * builds new instances with random Ids. The static names and Ids, and the IsLocal check, come from
 * stored strings passed through Decode.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
    [Table("Endpoints")]
    public class Endpoint : EntityBase
    {
public static void OnModelCreating(bool storeGuidsAsText, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<Endpoint> entity = modelBuilder.Entity<Endpoint>();
            EntityBase.OnModelCreating<Endpoint>(storeGuidsAsText, entity);
        }
        ///////////////////////////////////////////////////////
        public static bool IsActive { get; set; }
        /// <summary>
        /// Current is null until SetCurrent runs. Each call replaces it with a new instance instead
        /// of updating the old one.
        /// </summary>
        public static Endpoint Current { get; private set; }
        public static void SetCurrent(String name, String value)
        {
            Current = new Endpoint
            {
                Id = CurrentId,
                Name = name,
                Value = value
            };
        }
/// <summary>
/// Each call gets a fresh Guid, so two calls with equal arguments give distinct Ids.
/// </summary>
public static Endpoint Create(String name, String value)
        {
            return new Endpoint
            {
                Id = Guid.NewGuid(),
                Name = name,
                Value = value
            };
        }
        ///////////////////////////////////////////////////////
		[Column("Name")]
		public String Name  { get; set; }
		[Column("Value")]
		public String Value  { get; set; }
		/// <summary>
		/// This is computed on every read and is not stored. It is true when Value does not contain
		/// the decoded substring, and it needs a non-null Value.
		/// </summary>
		[NotMapped]
        public Boolean IsLocal => Value.IndexOf(Decode("Z\u000FêìòåÿÌÂ\u009DÙ®¥", "Íz8ó?0\u00180y²ÖÌ@¯")) == -1;

        /// <summary>
        /// Only the first four key chars are read; their sum becomes the seed. Each char is XORed
        /// with (seed + i * 7) % 255. For example, seed 100 at i = 2 gives mask 114. Because the
        /// step is XOR, running the result through again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        
        public Endpoint() { }
        ///////////////////////////////////////////////////////
        public static Guid DefaultId = Guid.Parse(Decode("18?&-\u0014\u001B\u0002\u0014pw~eqSZAHR¶½¤«\u008F\u0099\u0080\u0087\u008EõüãêÑØßÄ", "\u000C\\¥òç½fØ|î\u00AD°\u009FS"));
        private static readonly Guid CurrentId = Guid.Parse(Decode("", "k½æb\t\u0095Âp"));
        public static readonly String PrimaryName = Decode("E@O2:jxq\u0015\u001E\u0016\u000Cèíø¸êÁÉÐË¡®\u00A0û¿\u008C\u0087Þ", "");
        public static readonly String SystemName = Decode("", "p\u0080/mÀãxhì\u0083=");
        public static readonly String ServerName = Decode("Ñ´³¾¦æÌÅ\u0098\u0096tb|{}O\u0004PHVh9<>\0\u001B\u0011\u001E\u0010«ïü÷\u008E", "");
        public static readonly String RootName = Decode("ZM47=osL\u000B\u0001\u0008QòåñùÐÈÙÙ\u0090¦£¾õ", "\u001DRVlã\u0089");
    }
}
