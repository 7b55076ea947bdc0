/*
 * Checks during an upgrade whether a brain's remote-id setting points to a stored BrainConnection.
 * When it doesn't, it queues an operation that creates one. Prepare only reads settings through
 * the upgrade context's connection and adds an UpgradeOperation. The nested task does the writing
 * later, on a connection it opens itself from the connection manager. The task builds a
 * RemoteClient connection from the serialized value in the local-id setting and then points the
 * remote-id setting at the new connection's Id, so a later Prepare finds the record and adds
 * nothing.
 */
using System;
using System.Linq;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;

namespace WelreLio.Client.Upgrade.Steps
{
    /// <summary>
    /// Prepare adds at most one operation per call. The UI context and connection manager are not
    /// used here directly and are only handed on to the task.
    /// </summary>
    internal sealed class RemoteConnectionUpgradeStep : UpgradeStep
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Áµ\u0092wi=^@\\N\u007FS0.5+\t\u0013\u0017[(âùúë±ëÄÇÈ«§·\u009F±\u0088\u0089§\u0092m|w\u007FjaMG[\u0008&;3:\u0016\u0002\u0006\0Ôæýþ", "rlåòLÏ.\u008E-Ö\u0090â8X"));
        private readonly UiContext _uiContext;
        private readonly IBrainDataConnectionManager _connectionManager;

        public RemoteConnectionUpgradeStep(UiContext uiContext, IBrainDataConnectionManager connectionManager)
        {
            _uiContext = uiContext;
            _connectionManager = connectionManager;
        }

        public override void Prepare(UpgradeContext context)
        {
            var settings = context.Connection.GetAll<BrainSetting>();
            // SingleOrDefault throws if more than one setting carries this brain's remote-id key,
            // and returns null if none does.
            var remoteIdSetting = settings.SingleOrDefault(setting => setting.Id == BrainSetting.CreateId(context.Brain.Id, BrainSettingKey.BrainRemoteId));
            if (remoteIdSetting != null)
            {
                var connectionId = Guid.Parse(remoteIdSetting.Value);
                // Guid.Parse throws on a value that is not a GUID, which ends Prepare. A stored
                // connection with this id means there is nothing to repair, so the method returns
                // without queuing an operation.
                if (context.Connection.Get<BrainConnection>(connectionId) != null)
                {
                    return;
                }

                // Reached when the setting exists but names no stored connection; control falls
                // through to queue the repair.
                Logger.Info(LogText.Format(Decode("¥\u0082\u0081\u0097g*\u007Fwk\u0006K]U&i883\0L'\u0012îýèþé\u0084ÍÝËà\u0085¼´µ\u008DÊ", "¸4\u0080yWæµvÇ¶ý\u00AD\u0015,\u0081\u000C\u0084") + $"{context.Brain.Id}", Array.Empty<object>()), 45);
            }
            else
            {
                Logger.Info(LogText.Format(Decode("ÍúéÏÎ\u0091ÖÐ²í²²\u008C\u008DÐ\u009F\u0091kh4OJFEPV1l ?\u0015\u001C\u0006\u0018\u001A¤íýë\u0080åÜÔÕ\u00ADê", "î\u0005i1¯'ìÁh\u0092íû>\u009F") + $"{context.Brain.Id}", Array.Empty<object>()), 50);
            }

            // Both logging branches end here. The task captures the brain so that Execute can
            // later open its own connection for it.
            context.Operations.Add(new UpgradeOperation
            {
                Title = Localization.GetText(Decode("¹dxrSO\\JQO-?+w-\u000E\u001D\u0006\u0015ííÙ÷òÃùÜÔ·®¸£\u008D\u008D\u0083\u0081\u008EFlctlL\\GS.&", "\u008475\r\u009E5-¬Ð®!¶"), 0, false),
                Description = Localization.GetText(Decode("ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094Ú¶jybqqAe[V'\u001D88+\u0002\u0004\u00076îæèÒø×ÈÀÐ°³§º²", "\u0010ù¾Ððí\u0017ÐÛ»[\u0094Ó"), 0, false),
                Task = new RemoteConnectionUpgradeTask(_uiContext, _connectionManager, context.Brain)
            });
        }

        private sealed class RemoteConnectionUpgradeTask : UpgradeTask
        {
            public override string Name => Localization.GetText(Decode("Amg{hF[SZ6\"& N*\u0007\u0006\u000FêäöÐðËÈàÓ\u00AD¼·¿ª¤\u008F\u0087\u0093mgD~jII", ""), 0, false);
            private readonly UiContext _uiContext;
            private readonly IBrainDataConnectionManager _connectionManager;
            private readonly BrainInfo _brain;

            public RemoteConnectionUpgradeTask(UiContext uiContext, IBrainDataConnectionManager connectionManager, BrainInfo brain) : base(uiContext)
            {
                _uiContext = uiContext;
                _connectionManager = connectionManager;
                _brain = brain;
            }

            /// <summary>
            /// Reads the settings once and uses that list both for the local-id lookup and for the
            /// remote-id setting updated further down.
            /// </summary>
            protected override void Execute()
            {
                using (var connection = _connectionManager.Open(_brain))
                {
                    var settings = connection.GetAll<BrainSetting>();

                    var connectionSetting = settings.SingleOrDefault(setting => setting.Id == BrainSetting.CreateId(_brain.Id, BrainSettingKey.BrainLocalId));

                    // The local-id setting's value holds the serialized connection. The same
                    // string is also passed into the notification text below.
                    var brainConnection = BrainConnection.Deserialize(connectionSetting.Value);

                    brainConnection.BrainId = _brain.Id;
                    brainConnection.Kind = BrainConnectionKind.RemoteClient;
                    // Every connection built here gets the same neuron-kind sync scope, whatever
                    // the deserialized value contained.
                    brainConnection.SyncScope = new SyncSettings.Scope(ScopeKind.Neuron, "", 0, false, false, 0, null);
                    connection.Insert<BrainConnection>(brainConnection);

                    var remoteIdSetting = settings.SingleOrDefault(setting => setting.Id == BrainSetting.CreateId(_brain.Id, BrainSettingKey.BrainRemoteId));

                    // Updates the setting when Prepare saw it with a dangling id, otherwise
                    // creates it. Either way it ends up holding brainConnection.Id as read after
                    // the insert.
                    if (remoteIdSetting != null)
                    {
                        remoteIdSetting.Value = brainConnection.Id.ToString();
                        connection.Update<BrainSetting>(remoteIdSetting, true, true, false);
                    }
                    else
                    {
                        remoteIdSetting = BrainSetting.Create(_brain.Id, BrainSettingKey.BrainRemoteId);
                        remoteIdSetting.Value = brainConnection.Id.ToString();
                        connection.Insert<BrainSetting>(remoteIdSetting);
                    }

                    CacheManager.Reset();

                    _uiContext.ShowNotification(Localization.GetText(Decode("£\u008F\u0081\u009DMef|GUGAEm\u00078+,\u000F\u0003\u00133íäõÃöÊÙÔÒµ\u0089¬¢´\u008B\u0085±\u0096lxcsiAOfP4++", "f¦\u00A0:ªKC?\u007FjU"), 0, false), Localization.GetText(Decode("§Åm{ueL", "n]\u0003ê¡V)\u00154\u001F×ã`R"), new string[] { connectionSetting.Value }));

                    // Commit runs last, after the cache reset and the notification. If an
                    // exception is thrown earlier, the using block disposes the connection without
                    // this call.
                    connection.Commit();
                }
            }

            /// <summary>
            /// Same transform as the outer Decode.
            /// </summary>
            private static string Decode(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var index = 0; index < chars.Length; index++)
                {
                    chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                }

                return new string(chars);
            }
        }

        /// <summary>
        /// The key must have at least four characters. The seed is the sum of the first four key
        /// characters, cut to a char. Each character is XORed with (seed + index * 7) % 255, so the
        /// mask at index 3 is (seed + 21) % 255. Because XOR undoes itself, applying Decode twice
        /// with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
