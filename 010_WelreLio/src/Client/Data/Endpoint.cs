/*
 * Entity for the Endpoints table, holding a named endpoint Value. An endpoint is built either
 * through Create, which gives each row a new random Id, or through SetOverride, which keeps one
 * process-wide override under a fixed Id. Built-in names, values and ids are kept as encoded
 * literals and turned back into text by DecodeString when the static fields are first initialized.
 */
using System;
using Microsoft.EntityFrameworkCore;

#pragma warning disable CS0612

#pragma warning disable CS1591

namespace WelreLio.Client.Data
{
	using Newtonsoft.Json;
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.Metadata.Builders;

	[Table("Endpoints")]
	public class Endpoint : GlobalModel
	{
		public static void ConfigureModel(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<WelreLio.Client.Data.Endpoint> builder = modelBuilder.Entity<WelreLio.Client.Data.Endpoint>();
			GlobalModel.ConfigureModel(storeGuidsAsText, builder);
		}
		public static bool UseOverride { get; set; } = false;

		public static WelreLio.Client.Data.Endpoint Override { get; private set; } = null;

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
		/// first four characters, so the key needs at least four characters; running the result
		/// through again with the same key restores the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		[Column("Name")]
		public string Name { get; set; }

		[Column("Value")]
		public string Value { get; set; }

		[NotMapped]
		public bool IsStandard
		=> this.Value.IndexOf(DecodeString("", "t~qF>P")) == -1;

		public static System.Guid DefaultId = System.Guid.Parse(DecodeString("", ""));

		/// <summary>
		/// Fixed, so every endpoint made by SetOverride has this same Id.
		/// </summary>
		private static readonly System.Guid OverrideId = System.Guid.Parse(DecodeString("\u0084\u008BòùàçîÕÁÃÊ29='.\u0015\u001C\u001E\nqx\u007F{mT[BI°·¾¥¬\u0093\u0099", "\u0094u\u0003§úó¿."));

		public static readonly string DefaultName = DecodeString("", "O~î¸\t\r");
		public static readonly string DefaultValue = DecodeString("¾©\u0090\u009B\u0081Ã.'nft\n_Z\\\"5/<2M\t\u001E\u0015P", "®ã\u008C·|9Ý¢");
		public static readonly string AlternateValue = DecodeString("«¾¥¨¬ÜÂÛ\u0092m~tjqGA\u001AZ2 ~#6\0\u000E\u0001\u001Bèæ¡õòÉ\u0084", "dê$P÷¡¥'\u009C¢");
		public static readonly string AlternateName = DecodeString("", "");

		/// <summary>
		/// Replaces any earlier override; the private setter means this is the only way Override
		/// changes.
		/// </summary>
		public static void SetOverride(string name, string value)
		{
			Override = new WelreLio.Client.Data.Endpoint
			{
				Id = OverrideId,
				Name = name,
				Value = value
			};
		}
	    
		public static WelreLio.Client.Data.Endpoint Create(string name, string value)
		{
			return new WelreLio.Client.Data.Endpoint
			{
				Id = System.Guid.NewGuid(),
				Name = name,
				Value = value
			};
		}
	}
}

#pragma warning restore CS1591

#pragma warning restore CS0612
