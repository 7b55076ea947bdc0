/*
 * Checks that a sourced sync object still points at a source that exists. For a brain group or
 * connected logic group source it looks the id up in the brain data. Any other source type is
 * logged as a warning and treated as missing. When the source is missing, it clears SourceId,
 * saves the object back to the brain, marks it changed in the sync tracker and adds a localized
 * message to the context. An object without a SourceId is left alone.
 */
using System;
using WelreLio.Bcl.Logging;
using WelreLio.SQL;
using WelreLio.SQL.Data;

namespace WelreLio.BrainGroups
{
    internal sealed class BrainGroupDataSyncProcessor : BrainSyncDataProcessor<SourcedSyncData>
    {
        private static readonly ILogger _logger = LogManager.GetLogger(Decode("", "f9çÌIþ"));

        public override void Process(BrainSyncContext brainSyncContext, SourcedSyncData brainSyncData)
        {
            // A null SourceId means there is no link to verify, so the object is neither changed
            // nor saved.
            if (brainSyncData.SourceId != null)
            {
                bool sourceMissing;
                if (brainSyncData.SourceType == SourcedSyncData.SourceTypeEnum.BrainGroup)
                {
                    // A null lookup result is the only sign of a missing source; the object's type
                    // must match the declared source type to be found.
                    sourceMissing = brainSyncContext.BrainData.GetDbObject<DbBrainGroup>(brainSyncData.SourceId.Value) == null;
                }
                else if (brainSyncData.SourceType == SourcedSyncData.SourceTypeEnum.ConnectedLogicGroup)
                {
                    sourceMissing = brainSyncContext.BrainData.GetDbObject<DbConnectedLogicGroup>(brainSyncData.SourceId.Value) == null;
                }
                else
                {
                    // An unrecognised source type cannot be verified, so it is logged and then
                    // handled like a missing source, which also clears its link below.
                    string warning = Decode("(êàüö×É\u008EöÝ¯¯¿¼¾\u0094Í±\u008Dfde8lIXFX'i$..\0BS?÷íáâ½íï\u0088\u0099", "§À4à");
                    _logger.Write(LogMessage.Create(warning + $"{((BrainSyncDataBase)brainSyncData).Id}" + Decode("P", "\u0096ð(Î¨¦\r\u009F"), Array.Empty<object>()), 19);
                    sourceMissing = true;
                }
                if (sourceMissing)
                {
                    // The message reads SourceId.Value before the id is set to null, so this step
                    // must stay ahead of the clearing line or the read would throw.
                    string message = string.Concat(
                        Decode("qX,\" 1=\u0011J4\u000E\u001Aèù´", "%\u0019²AÜP÷"),
                        $"{((BrainSyncDataBase)brainSyncData).Id}",
                        Decode("\r]Hb($#?\u0006\u0004\u0016\u001E¡üà¶îËÞÀÚ¥ç", "ñÎ´·êÒ+·½¸Ð&\u0002°"),
                        $"{brainSyncData.SourceId.Value}",
                        Decode("", "Ï\u0098 \u0098$h"));
                    _logger.Write(LogMessage.Create(message, Array.Empty<object>()), 24);
                    brainSyncData.SourceId = null;
                    // The object is saved only after SourceId is cleared, so the stored copy loses
                    // the link; the tracker then gets the object's id so the change is picked up.
                    brainSyncContext.BrainData.SaveObjectToBrain<SourcedSyncData>(brainSyncData, true, false);
                    brainSyncContext.SyncTracker.MarkObjectsChanged(new Guid[] { ((BrainSyncDataBase)brainSyncData).Id });
                    // One user-facing notice is added per cleared object, built from a decoded
                    // text key.
                    brainSyncContext.SyncMessages.Add(Localization.GetText(Decode("DfztUM^T_M/9-u/\0\u0003\u0004\u0017ëëÐûÍÍÁÒÜ¶\u008E¤¼\u008E\u0093½\u009A\u0089vhw", "\u0098Üj ¸h1l·°÷Ø!,"), 0, false));
                }
            }
        }

        /// <summary>
        /// Same decoder as the other sync classes: the mask for index i is (sum of the first four
        /// key characters + 7*i) % 255, and the key needs at least four characters.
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
