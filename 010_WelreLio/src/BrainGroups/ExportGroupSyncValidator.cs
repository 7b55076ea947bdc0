/*
 * Checks a brain's current export setting during sync and queues a pending action when that
 * setting is missing or refers to a brain group that no longer exists. Source brains flagged as
 * pre-brains are skipped. The setting record is found by an id built from the brain id and the
 * CurrentExportSetting key. If the record names an existing brain group, nothing is queued.
 * Otherwise one of two log messages is written, and a single action is queued whose nested handler
 * keeps the setting manager, the connection manager and the brain.
 */
using System;
using System.Linq;
using WelreLio.Bcl.Logging;
using WelreLio.SQL;
using WelreLio.SQL.Brains;
using WelreLio.SQL.Data;

namespace WelreLio.BrainGroups
{
    internal sealed class ExportGroupSyncValidator : BrainSyncValidator
    {
        private static readonly ILogger _logger = LogManager.GetLogger(Decode("ÞùýÝÔÌÝÕì\u008A¿¥»Ë¨\u0092\u008Ec@~c{B^ZN8f\u001B7.\u000F\u0018\\4éôýüòÄâÞÕÚ\u0092¥»®\u0085\u0081\u0084³\u009Frl]uVLWEW15\u0007;\u0012\u0003", "Å\u0092Díkh\rýÚ\u0017"));

        private readonly BrainSettingManager _brainSettingManager;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;

        public ExportGroupSyncValidator(BrainSettingManager brainSettingManager, IBrainDataConnectionManager brainDataConnectionManager)
        {
            _brainSettingManager = brainSettingManager;
            _brainDataConnectionManager = brainDataConnectionManager;
        }

        public override void Validate(BrainSyncContext brainSyncContext)
        {
            Brain brain = brainSyncContext.Source.Brain;
            // The pre-brain flag is read from the source's brain, while the setting lookup below
            // uses the context's brain id.
            if (brain.IsPreBrain)
                return;
            // SingleOrDefault throws if more than one record carries the setting id; no matching
            // record gives null and leads to the missing-setting branch.
            BrainSyncData brainSyncData1 = brainSyncContext.BrainData.GetAll<BrainSyncData>().SingleOrDefault(x =>
                ((BrainSyncDataBase)x).Id == BrainSyncData.GetSettingId(brainSyncContext.Brain.Id, BrainSettingKey.CurrentExportSetting));
            if (brainSyncData1 != null)
            {
                // Guid.Parse throws FormatException if the stored value is not a GUID text. A
                // parsed id that resolves to a brain group ends validation with no action queued.
                Guid guid = Guid.Parse(brainSyncData1.Value);
                if (brainSyncContext.BrainData.GetDbObject<DbBrainGroup>(guid) != null)
                    return;
                string str = Decode("(§fØÊ..À\x00ADfaÄ\0JXFÍ\00422lOA\0iV=/**Ý>FM8 !µ” Mk\x007fK\x0086F\0Ï¸b\x005f\x0099j\x000f¨Wrb …?¥R2 ¦?iZZZR\x000ci\a\x008f%Mk2*", "¡P\u009F¼Õ");
                // Reaching this line means the setting points at a group id that is not in the
                // brain data; the message is logged at level 50.
                _logger.Write(LogMessage.Create(str + $"{brainSyncContext.Brain.Id}", Array.Empty<object>()), 50);
            }
            else
            {
                // The missing-setting case uses a different message and level 55, and both cases
                // then fall through to queue the same action.
                string messageTemplate = Decode("©\u009E\u008Dlc.{sW\nWQQ\"m<4\u000F\u000CP#\u0016êùôòÕ\u0088ÜÓÉ°¢¼¾À\u0081\u0081\u0087ÜFyspN\u0007", "»ñoÍ\u000F³0");
                _logger.Write(LogMessage.Create(messageTemplate + $"{brainSyncContext.Brain.Id}", Array.Empty<object>()), 55);
            }
            // Each validation that gets this far adds exactly one action: its title and
            // description are localized, and its handler is bound to the context's brain.
            brainSyncContext.PendingActions.Add(new BrainSyncAction()
            {
                Title = Localization.GetText(Decode("bL@Z\u000B'$29\u0017\u0005\u0007\u0003¯ÅæåîÍÅÕñ¯ª«\u0081´\u008C\u009F\u0096\u0090tTfznWnTK\\4$$/\u000B\u0006\u001E", "ï&n¡l l§\u000B\u0011Ü}\u000C»°¥"), 0, false),
                Description = Localization.GetText(Decode("ÇëåùÖÈÙÑÜ°\u00A0¤®ð¨\u0085\u0080\u0089kgw_qHIgR.=(>)(\u0004\u001C\u001EÄâýöîÊÚÅÑÐ¨", "2®``Á!W¯eµg¹pzuz1¯Á!<%1a»"), 0, false),
                Handler = new ResetExportSettingHandler(_brainSettingManager, _brainDataConnectionManager, brainSyncContext.Brain)
            });
        }

        /// <summary>
        /// Character i is XORed with (seed + 7*i) % 255, where the seed is the 16-bit sum of the
        /// key's first four characters; a shorter key makes the indexing throw.
        /// </summary>
        private static string Decode(string value, string key)
        {
            ushort seed = (ushort)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = value.ToCharArray();
            for (int index = 0; index < chArray.Length; ++index)
                chArray[index] = (char)(chArray[index] ^ (seed + index * 7) % byte.MaxValue);
            return new string(chArray);
        }

        /// <summary>
        /// Carries the brain and both managers into the queued action, and passes the setting
        /// manager to the base constructor as well.
        /// </summary>
        private sealed class ResetExportSettingHandler : BrainSyncActionHandler
        {
            private readonly BrainSettingManager _brainSettingManager;
            private readonly IBrainDataConnectionManager _brainDataConnectionManager;
            private readonly Brain _brain;

            /// <summary>
            /// The display name is decoded and localized again on every read rather than stored.
            /// </summary>
            public override string Name => Localization.GetText(Decode("à®_é71.:=4;((<6 lÅ", "\u009Bã.þ·~h,û"), 0, false);

            public ResetExportSettingHandler(
              BrainSettingManager brainSettingManager,
              IBrainDataConnectionManager brainDataConnectionManager,
              Brain brain)
              : base(brainSettingManager)
            {
                this._brainSettingManager = brainSettingManager;
                this._brainDataConnectionManager = brainDataConnectionManager;
                this._brain = brain;
            }

            /// <summary>
            /// This nested copy of the decoder hides the outer Decode of the same signature and is
            /// the one the Name getter calls; it follows the same seed and mask rule.
            /// </summary>
            private static string Decode(string value, string key)
            {
                ushort seed = (ushort)(key[0] + key[1] + key[2] + key[3]);
                char[] chArray = value.ToCharArray();
                for (int index = 0; index < chArray.Length; ++index)
                    chArray[index] = (char)(chArray[index] ^ (seed + index * 7) % byte.MaxValue);
                return new string(chArray);
            }
        }
    }
}
