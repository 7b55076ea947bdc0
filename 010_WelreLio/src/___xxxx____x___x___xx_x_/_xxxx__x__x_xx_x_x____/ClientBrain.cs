/*
 * Records a user's local copy of a brain as an EF Core row in ClientBrains, with sync bookkeeping:
 * an auto-sync flag, last sync time, status and a consecutive failure count. Create makes new
 * rows, and ConfigureModel registers the entity and, with useConversions, stores the Guids as
 * strings and LastSyncDate as ticks. BrainKey has a unique index and feeds the unstored
 * BrainKeyName.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using _xxx_xxxxx________xxx_x_ = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	[Table("ClientBrains")]
	public class ClientBrain : EntityBase
	{
		public const int MaxSyncFailureCount = 5;

		public static readonly TimeSpan MaxSyncAge = TimeSpan.FromDays(7.0);

		public static void ConfigureModel(bool useConversions, ModelBuilder modelBuilder)
		{
			Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<ClientBrain> entity = modelBuilder.Entity<ClientBrain>();
			EntityBase.ConfigureModel<ClientBrain>(useConversions, entity);
			if (useConversions)
			{
				entity.Property((ClientBrain x) => x.BrainId).HasConversion<string>();
				entity.Property((ClientBrain x) => x.UserId).HasConversion<string>();
				entity.Property((ClientBrain x) => x.LastSyncDate).HasConversion(new DateTimeToTicksConverter());
			}
		}

		/// <summary>
		/// New rows start with status None, and AutoSync, BrainKey, LastSyncDate and the failure
		/// count keep their type defaults, so BrainKey is 0 until a caller sets it.
		/// </summary>
		public static ClientBrain Create(Guid brainId, Guid userId)
		{
			return new ClientBrain
			{
				Id = Guid.NewGuid(),
				BrainId = brainId,
				UserId = userId,
				BrainStatus = WelreLio.Client.BrainStatus.None
			};
		}

		[Column("BrainId")]
		public Guid BrainId { get; set; }

		[Column("UserId")]
		public Guid UserId { get; set; }

		[Column("AutoSync")]
		public bool AutoSync { get; set; }

		[_xxx_xxxxx________xxx_x_(IsUnique = true)]
		[Column("BrainKey")]
		public int BrainKey { get; set; }

		/// <summary>
		/// Pads the key to at least two digits, so 7 gives "07" and 123 stays "123".
		/// </summary>
		[NotMapped]
		public string BrainKeyName => DecodeString("¨", "©ÓÉ£\u001A^´«ãM") + BrainKey.ToString().PadLeft(2, '0');

		[Column("LastSyncDate")]
		public DateTime LastSyncDate { get; set; }

		/// <summary>
		/// XORs each char with (c + index * 7) % 255, where c is the sum of the first four key
		/// chars cut to 16 bits, so the key needs at least four chars. With a sum of 300, position
		/// 0 uses 45 and position 1 uses 52.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int num = 0; num < array.Length; num++)
			{
				array[num] = (char)(array[num] ^ (c + num * 7) % 255);
			}
			return new string(array);
}

		[Column("BrainStatus")]
		public WelreLio.Client.BrainStatus BrainStatus { get; set; }

		[Column("ConsecutiveSyncFailureCount")]
		public int ConsecutiveSyncFailureCount { get; set; }
	}
}
