/*
 * Repairs a synced entity that the repository does not report as deleted but that still has a
 * Tombstone with the same id. Fix logs a warning and stamps the entity's SyncUpdateDateTime with
 * the current UTC time. It then saves the entity, deletes the tombstone and appends a localized
 * repair-log entry that includes the subclass's DescribeEntity text. Log and text keys pass
 * through Unscramble before use.
 */
using System;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client.Database.Repair
{
	internal abstract class DeletionRecordFixer<T> : EntityFixer<T> where T : WelreLio.Core.Model.SyncEntityBase
	{
		protected abstract string DescribeEntity(RepairContext context, T entity);

		public override void Fix(RepairContext context, T entity)
		{
			// Entities already reported as deleted are left alone, so only live entities with a
			// leftover tombstone are repaired.
			if (context.Repository.IsDeleted<T>(entity.Id))
			{
				return;
			}
			Tombstone deletedItem = context.Repository.Find<Tombstone>(entity.Id);
			// No tombstone means there is nothing to repair.
			if (deletedItem == null)
			{
				return;
			}
			DeletionRecordFixer<T>.Log.Warn(LogMessage.Create(typeof(T).Name + DeletionRecordFixer<T>.Unscramble(" ", "ÝûBãÎ;Ïwj¿\u0019µÆòä") + string.Format("{0}", entity.Id) + DeletionRecordFixer<T>.Unscramble("~\r\r\0Zà¨ÛùðÆØÆÖ®¢", ""), Array.Empty<object>()), 31);
			entity.SyncUpdateDateTime = new DateTime?(DateTime.UtcNow);
			// The entity is saved with its new sync time before its tombstone is removed.
			context.Repository.Save<T>(entity, false, false);
			context.Repository.Delete<Tombstone>(deletedItem);
			context.RepairLog.Add(new RepairLogEntry
			{
				LogId = Localizer.GetText(DeletionRecordFixer<T>.Unscramble("", "ðAbB3xÛ«\u0005\u0005"), new string[]
				{
					typeof(T).Name,
					this.DescribeEntity(context, entity)
				}),
				Message = Localizer.GetText(DeletionRecordFixer<T>.Unscramble("", ""), new string[]
				{
					typeof(T).Name
				}),
				Attachment = entity
			});
		}

		/// <summary>
		/// Each character is XORed with (sum of the first four key characters + 7 × its index) mod
		/// 255, and a key shorter than four characters returns the text unchanged.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			if (key.Length < 4) return text;
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		protected DeletionRecordFixer()
		{
		}

		private static readonly ILogger Log = LogManager.GetLogger(DeletionRecordFixer<T>.Unscramble("NIMmD\\-%|\u001A\u000F\u0015\u000B[8âþðÑñÒÈÓÉ«½©ù\u008A\u0084\u009F\u0098\u0089,@~a\u007FIEWn.%-%)\u000B\u0005\u0017=áóïÜò×ÏÖÊÖ²´\u0080º\u0091\u0082", ""));
	}
}
