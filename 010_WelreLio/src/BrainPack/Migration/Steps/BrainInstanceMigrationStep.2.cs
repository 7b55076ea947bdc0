/*
 * Creates the brain's instance record during migration. The action is handed to a migration task
 * by the Plan method in the other part of this class. Execute opens a connection for the brain and
 * reads the InstanceData setting as JSON into a BrainInstance. It marks that instance as local
 * with processing on, inserts it, and stores the new instance's Id in the InstanceId setting,
 * updating that setting or creating it. It then clears DataCache and sends a notification, and
 * Commit is the last call on the connection.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.Data;
using WelreLio.Data.Connections;
using WelreLio.Data.Model;
using WelreLio.Data.Model.Processing;
namespace WelreLio.BrainPack.Migration.Steps
{
	internal sealed partial class BrainInstanceMigrationStep
	{
		private sealed class InstanceMigrationAction : MigrationAction
		{
			private readonly PackService _packService;

			private readonly IBrainDataConnectionManager _connectionManager;

			private readonly BrainInfo _brain;

			public override string Name
			{
				get
				{
					return Localizer.GetText(Unmask("", "\u009Aú¼viV\u0099õ"), 0, false);
				}
			}

			public InstanceMigrationAction(PackService packService, IBrainDataConnectionManager connectionManager, BrainInfo brain)
				: base(packService)
			{
				_packService = packService;
				_connectionManager = connectionManager;
				_brain = brain;
			}

			protected override void Execute()
			{
				// The connection is disposed by the using block whether or not Commit is reached.
				using (BrainDataConnection connection = _connectionManager.Open(_brain))
				{
					List<BrainSetting> brainSettings = connection.GetAll<BrainSetting>();
					// The settings are loaded once into a list, and both lookups below search that
					// list. SingleOrDefault throws if more than one setting carries the id built
					// by MakeId.
					BrainSetting brainSetting = brainSettings.SingleOrDefault((BrainSetting setting) => setting.Id == BrainSetting.MakeId(_brain.Id, BrainSettingKey.InstanceData));
					BrainInstance brainInstance = BrainInstance.FromJson(brainSetting.Value);
					// These fields are set after parsing, so they replace whatever the stored JSON
					// held for them.
					brainInstance.BrainId = _brain.Id;
					brainInstance.Kind = BrainInstanceKind.Local;
					brainInstance.ProcessingSetting = new BrainInstanceProcessingSetting(BrainInstanceProcessingMode.On, "", 0, false, false, 0, null);
					connection.Insert(brainInstance);
					BrainSetting brainSetting2 = brainSettings.SingleOrDefault((BrainSetting setting) => setting.Id == BrainSetting.MakeId(_brain.Id, BrainSettingKey.InstanceId));
					// An existing InstanceId setting is updated in place; otherwise a new one is
					// created for the brain and inserted.
					if (brainSetting2 != null)
					{
						brainSetting2.Value = brainInstance.Id.ToString();
						connection.Update(brainSetting2, true, true, false);
					}
					else
					{
						brainSetting2 = BrainSetting.Create(_brain.Id, BrainSettingKey.InstanceId);
						brainSetting2.Value = brainInstance.Id.ToString();
						connection.Insert(brainSetting2);
					}
					DataCache.Clear();
					// The message text takes one argument, the original InstanceData JSON string.
					_packService.Notify(Localizer.GetText(Unmask("", "á\u009F¢\u0004ª?1"), 0, false), Localizer.GetText(Unmask("ÀêæøéÉÚÐÛ±£¥¡ñ«\u0084\u0087\u0088jdvPpKH`S-<7?*$\u000F\u0007\u0013îæÌùðÔÇ×Í¥£\u008A°¯\u0080\u0098\u0098\u0088tna{", ""), new string[] { brainSetting.Value }));
					connection.Commit();
				}
			}

			/// <summary>
			/// Adds the first four characters of key to get a base value, then XORs each character
			/// at position i with (base + 7 * i) % 255. For example, with a base of 100, position 0
			/// is XORed with 100 and position 1 with 107.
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
}
