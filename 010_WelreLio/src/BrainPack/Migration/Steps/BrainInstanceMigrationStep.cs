/*
 * Decides during migration planning whether a brain needs its instance record created, and if so
 * queues a task that does it. Plan skips read-only targets. It then looks for the brain's
 * InstanceId setting and returns early when that setting names a BrainInstance that already
 * exists. Otherwise it logs at level 50 (setting present but instance missing) or level 55
 * (setting absent). In both of those cases it adds a MigrationTask whose action is built from this
 * step's service, connection manager and the context's brain.
 */
using System;
using System.Linq;
using WelreLio.Core.Logging;
using WelreLio.Data;
using WelreLio.Data.Connections;
using WelreLio.Data.Model;
namespace WelreLio.BrainPack.Migration.Steps
{
	internal sealed partial class BrainInstanceMigrationStep : MigrationStep
	{
		private readonly PackService _packService;

		private readonly IBrainDataConnectionManager _connectionManager;

		private static readonly ILogger Log = LogManager.GetLogger(Unmask("", "4ÉÂ '!±þ"));

		public BrainInstanceMigrationStep(PackService packService, IBrainDataConnectionManager connectionManager)
		{
			_packService = packService;
			_connectionManager = connectionManager;
		}

		public override void Plan(MigrationContext context)
		{
			if (!context.Options.Target.IsReadOnly)
			{
				BrainSetting brainSetting = context.Database.GetAll<BrainSetting>().SingleOrDefault((BrainSetting setting) => setting.Id == BrainSetting.MakeId(context.Brain.Id, BrainSettingKey.InstanceId));
				if (brainSetting != null)
				{
					// Guid.Parse throws a FormatException if the stored value is not a GUID.
					Guid instanceKey = Guid.Parse(brainSetting.Value);
					if (context.Database.Find<BrainInstance>(instanceKey) != null)
					{
						return;
					}
					Log.Write(LogFormat.Format(Unmask("\u0095²\u0091\u0087\u0096Ùog{6{MEV\u0019((#0|7\u0002\u001E\r\u0018îù´ýÍÛ\u0090õÌ¤¥½ú", "") + $"{context.Brain.Id}"), 50);
				}
				else
				{
					Log.Write(LogFormat.Format(Unmask("", "ésæwZ±?\u00137\u0098´") + $"{context.Brain.Id}"), 55);
				}
				// Both the missing-instance case and the missing-setting case reach this line;
				// only an existing instance returns before it.
				context.Tasks.Add(new MigrationTask
				{
					Title = Localizer.GetText(Unmask("R|PJ{W4\")'5\u0017\u0013_5\u0016õþýõÅáßÚÛ\u0091¤¼¯\u0086\u0080\u009B¥\u0095j~g^D[LDT4?;6\u000E", ""), 0, false),
					Description = Localizer.GetText(Unmask("¸e\u007FsPNSKRN*>(v\u0012\u000F\u001E\u0007\u0012ìîØøóÀøÛÕ´¯§¢\u0091\u008B\u0085\u0095½d{ldtT_[V.", "êØHð\u0084D\u001Bt%ª"), 0, false),
					Action = new InstanceMigrationAction(_packService, _connectionManager, context.Brain)
				});
			}
		}

		/// <summary>
		/// This copy matches the helper in the nested action, and each class uses its own.
		/// </summary>
		private static string Unmask(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
