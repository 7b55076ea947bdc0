/*
 * Stores named endpoint values in the Endpoints table and keeps a current endpoint and a flag in
 * static state shared across the process. SetCurrent replaces Current with a new instance that
 * always carries the same fixed id, while Create gives each stored entry a random id. The default
 * and address values are produced once, when the type initializes, by running fixed strings
 * through Decode.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.Storage.Entities
{
	[Table("Endpoints")]
	public class Endpoint : EntityBase
	{
        /// <summary>
        /// Adds entity configuration to the model builder.
        /// </summary>
        /// <param name="modelBuilder">The <see cref="ModelBuilder"/> instance to configure.</param>
        public static void Configure(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Endpoint>();

            Configure<Endpoint>(storeGuidsAsStrings, entity);
        }

		public static bool UseCustomEndpoint { get; set; } = false;

		public static Endpoint Current { get; private set; }

		public static void SetCurrent(string name, string value)
		{
			Current = new Endpoint
			{
				Id = CurrentId,
				Name = name,
				Value = value
			};
		}

		/// <summary>
		/// Static creation method to form the domain entity from inputs.
		/// </summary>
		public static Endpoint Create(string name, string value)
		{
			return new Endpoint { Id = Guid.NewGuid(), Name = name, Value = value };
		}

		[Column("Name")]
		public string Name { get; set; }
		[Column("Value")]
		public string Value { get; set; }
		[NotMapped]
		public bool IsExternal => Value.IndexOf(Decode("", "zC¯eÑ5QÂ")) == -1;

        /// <summary>
        /// Builds a seed from the sum of the first four key characters, so key needs at least four.
        /// It then XORs each character with (seed + 7·index) modulo 255, since % binds tighter than
        /// ^. Running the output through again with the same key returns the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public Endpoint() { }

        /// <summary>
        /// Unlike the readonly fields below, DefaultId is a writable static field, so any code can
        /// replace it.
        /// </summary>
        public static Guid DefaultId = Guid.Parse(Decode("jQX_FM´»¿©\u0090\u0097\u009E\u0098\u008CóúáõïÖÝÄÖ3:!(/\u0016\u001D\u0004\u000Bryb", "h:}:èì\u0081,4Y\u008BO"));
		private static readonly Guid CurrentId = Guid.Parse(Decode("", ""));
		public static readonly string DefaultName = Decode("", "SÀQ\u0004\u0016½Pä\u0081V¦Åý");
		public static readonly string DefaultValue = Decode("", "#\u0015Ûò");
        public static readonly string PrimaryAddress = Decode("\n\u001D\u0004\u0007\r¿£¼óÏÜÊÄÓ¥§ü¸\u0090\u008EÀ\u0081\u0094ai`xII\0VS.e", "\u007F\u008Cõ`ï²í°\t\t");
        public static readonly string SecondaryAddress = Decode("-8'*\u0012R@Y\u001Côû¼íÈÂÌÇÝª¤ÿ»°\u008B", "â¢9\u0086\u0017Ä8");
    }
}
