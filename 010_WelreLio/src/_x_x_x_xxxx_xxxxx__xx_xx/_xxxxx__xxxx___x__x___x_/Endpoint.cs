/*
 * Holds named endpoint rows with a Name and a Value, plus static state for the process: fixed ids,
 * four address strings and a Current endpoint. The static strings and ids come from Decode when
 * the type initializes. SetCurrent builds Current under the fixed CurrentEndpointId, while Create
 * gives each new endpoint a random Id.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    [Table("Endpoints")]
    public class Endpoint : IdEntity
    {
        public static Guid WellKnownId = Guid.Parse(Decode("", "\u001B\u0006\u0082÷"));
        private static readonly Guid CurrentEndpointId = Guid.Parse(Decode("ÄË3:!(/\u0016\0\u0004\u000Bry}gnU\\^J±¸¿»\u00AD\u0094\u009B\u0082\u0089ð÷þåìÓÙ", "ÈKL\u0094\u0012Ëþ"));

        public static readonly string PrimaryAddress = Decode("©¼»¦®ÞÄÝ\u0089smy\u007FxS\u0005E\\\"%<45\rD\u0012\u0017\u0012©", "pºÈÍ%Ê\u000EKiZ\u0017M#ë");
        public static readonly string SecondaryAddress = Decode("¨³º¥¯ÙÅÞ\u0099pn atFHCYV(c74\u000FF", "ÃqÍúÉÈ¯\u008A"); 
        public static readonly string TertiaryAddress = Decode("ñÉãêNIHOpcs¾ÐÎí+600\u001C3¥¯²ù", "\u0081Ü½¾0ïôðð\u0018XÆ¼\u0001"); 
        public static readonly string FourthAddress = Decode("/:!,\u0010P^W\u001EöýºïÊÌÒÅß¬¢ý¹\u008E\u0085À", "ÿ;&\u0012\u0015nikGÇÑÐö\u009D"); 
        public static void Configure(bool guidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Endpoint>(); 
            IdEntity.Configure(guidsAsStrings, entity); 
        }

        /// <summary>
        /// Settable flag; nothing in this class reads it.
        /// </summary>
        public static bool IsConfigured { get; set; }

        public Endpoint()
        { 
        }

        /// <summary>
        /// Replaced on every SetCurrent call; the Id stays CurrentEndpointId, so successive current
        /// endpoints share one Id.
        /// </summary>
        public static Endpoint Current { get; private set; }
        public static void SetCurrent(string name, string value)
        {
            Current = new Endpoint
            {
                Id = CurrentEndpointId,
                Name = name,
                Value = value
            };
} 

        public static Endpoint Create(string name, string value)
        {
            return new Endpoint
            {
                Id = Guid.NewGuid(),
                Name = name,
                Value = value
            };
        }

        [Column("Name")]
public string Name { get; set; }
        [Column("Value")] 
        public string Value { get; set; }

        [NotMapped]
        public bool IsStandard => Value.IndexOf(Decode("/|gs\u007FVJ[Wn$!8", "")) == -1;
        
        /// <summary>
        /// Builds the seed from the sum of the first four key chars and XORs each char with (seed +
        /// i*7) % 255; for seed 10, the char at i = 2 is XORed with 24. Key chars after the fourth
        /// are ignored, and running the output through again with the same key restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
