/*
 * Applies a refresh rule to one object's sync data. When the client preference is on, the rule
 * covers re-pointed objects; when it is off, it covers newly created ones. For such an object it
 * resolves the object's file path for the context's brain. If no file exists at that path, it
 * writes a log message and asks the client logic to refresh the active brain for that object. The
 * logger name and message fragments are produced by the local Decode helper.
 */
using System;
using System.IO;
using WelreLio.Bcl.Logging;
using WelreLio.SQL;
using WelreLio.SQL.Data;
using WelreLio.SQL.Files;

namespace WelreLio.BrainGroups
{
    internal sealed class ActiveBrainRefreshSyncProcessor : BrainSyncDataProcessor<BrainObjectSyncData>
    {
        private static readonly ILogger _logger = LogManager.GetLogger(Decode("QdvXSIFX\u0013\u0007$ <N#\u000F\u0001\u001DÊäåýøÔÄÀÂì\u009D±¤µ\u0096Â¾\u0093qzyyycE__\0<;7>\u000C\u0006\u0017\u0017ôÃïáýêÄÅÝØ´¤\u00A0¢¶\u0088\u0083\u009C", "X\u0001s8\nJ~"));

        private readonly IBrainFilePathResolverFactory _resolverFactory;
        private readonly IClientLogic _clientLogic;
        private readonly ClientPreferences _clientPreferences;

        public ActiveBrainRefreshSyncProcessor(IBrainFilePathResolverFactory resolverFactory, IClientLogic clientLogic, ClientPreferences clientPreferences)
        {
            _resolverFactory = resolverFactory;
            _clientLogic = clientLogic;
            _clientPreferences = clientPreferences;
        }

        public override void Process(BrainSyncContext brainSyncContext, BrainObjectSyncData brainSyncData)
        {
            // Exactly one flag decides eligibility, chosen by AutoSelectParentObject, and an
            // ineligible object returns before any path is resolved or the file system is touched.
            bool refreshNeeded;
            if (_clientPreferences.AutoSelectParentObject)
            {
                refreshNeeded = brainSyncData.IsRePointer;
            }
            else
                refreshNeeded = brainSyncData.IsCreated;
            if (!refreshNeeded)
                return;
            // A resolver is requested from the factory for the context's brain on each call, so
            // the path always matches the brain being synced.
            string str1 = _resolverFactory.GetResolver(brainSyncContext.Brain).GetObjectPath(brainSyncData);
            // Nothing happens when the file already exists; only an absent file leads to the log
            // entry and refresh.
            if (!File.Exists(str1))
            {
                string message = string.Concat(
                    Decode("|($*v;\u000B\u0019R8ôóïöôÎÏßÌ\u009F", "À:lÒÆ¡"),
                    $"{((BrainSyncDataBase)brainSyncData).Id}",
                    Decode("v3\u000B\u001FR\u001Fïòàñ¼ÂÞ\u0091ÔÐ¥¬\u00A0²\u008D\u0087Ð", "M9\u0002Í÷¦ô"),
                    str1);
                _logger.Write(LogMessage.Create(message, Array.Empty<object>()), 55);
                // The casts reach Id and BrainId on the base types; the refresh gets the local
                // brain client, the owning brain id and the object id.
                _clientLogic.RefreshActiveBrain(brainSyncContext.Brain.LocalBrainClient, ((BrainObjectSyncDataBase)brainSyncData).BrainId, ((BrainSyncDataBase)brainSyncData).Id);
            }
        }

        /// <summary>
        /// Character i is XORed with (seed + 7*i) % 255, because % binds tighter than ^, so each
        /// mask lies in 0..254. The seed is the sum of the key's first four characters truncated to
        /// 16 bits. For a seed of 300 at index 2 the mask is 314 % 255 = 59. A key shorter than
        /// four characters makes the indexing throw.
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
