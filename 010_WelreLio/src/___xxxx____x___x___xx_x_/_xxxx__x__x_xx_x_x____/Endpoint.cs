/*
 * Describes a named connection endpoint stored in the Endpoints table, along with process-wide
 * static state: built-in ids and names decoded during type initialization, a UseCustomEndpoint
 * flag and one CustomEndpoint instance that SetCustomEndpoint replaces. Create makes ordinary rows
 * with fresh ids.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	[Table("Endpoints")]
	public class Endpoint : EntityBase
	{
		/// <summary>
		/// Guid.Parse runs during type initialization, so a decoded text that is not a valid GUID
		/// makes the first use of Endpoint fail.
		/// </summary>
		public static Guid DefaultEndpointId = Guid.Parse(DecodeString("cjQX_FM´¦¢©\u0090\u0097\u0083\u0085\u008CóúüèïÖÝÙË3:!(/\u0016\u001D\u0004\u000Br{", "<\u001Eâ\u0016^|lâ"));
		private static readonly Guid CustomEndpointId = Guid.Parse(DecodeString("óúáèïÖÝÄÖ3:!(2\u0016\u001D\u0004\u000Boy`gnH\\CJ±¸¿¦\u00AD\u0094\u009B\u0082\u008A", "ìRç\u009C#\u001DÈ"));
		public static readonly string DefaultEndpointName = DecodeString("", "ªQ78ôá±\u008Dµ");
		public static readonly string AlternateEndpointName = DecodeString("", "\u0085MÉìR");
		public static readonly string DefaultEndpointValue = DecodeString("\u0096rydh\u0018\u0006\u001F^P1)!4\0\u0004A\u0017\rí¥æñÅÅÜÔÕ\u00ADä²·²É", "");
		public static readonly string CustomEndpointName = DecodeString("", "óF1\t");

		public static bool UseCustomEndpoint { get; set; }

		public static Endpoint CustomEndpoint { get; private set; }

		public static void ConfigureModel(bool useConversions, ModelBuilder modelBuilder)
		{
			Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Endpoint> entity = modelBuilder.Entity<Endpoint>();
			EntityBase.ConfigureModel<Endpoint>(useConversions, entity);
		}

		/// <summary>
		/// Each call replaces the shared instance and reuses the fixed CustomEndpointId, so
		/// successive custom endpoints all carry the same Id.
		/// </summary>
		public static void SetCustomEndpoint(string name, string value)
		{
			CustomEndpoint = new Endpoint
			{
				Id = CustomEndpointId,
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

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		[Column("Name")]
		public string Name { get; set; }

		[Column("Value")]
		public string Value { get; set; }

		/// <summary>
		/// True when Value lacks the decoded substring; Value must be non-null, because IndexOf is
		/// called on it.
		/// </summary>
		[NotMapped]
		public bool IsRemote => Value.IndexOf(DecodeString("¶ëÎÈÖÉ£\u00A0¾ù½\u008A\u0081", "zh÷½_:¢Ú")) == -1;
	}
}
