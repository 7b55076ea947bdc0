/*
 * Keeps per-brain local data items and access settings in the client store. Each update finds the
 * one in-memory item matching a brain and owner, changes it, then writes it through a new context
 * from the connection manager and commits. Access changes load the stored access entity by brain
 * ID, set its level and owner, and commit. Static fields hold a logger, two regexes and texts
 * built by DecodeString when the type initializes, plus an exception type that carries index data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core;
using WelreLio.Core.Common;
using WelreLio.Core.Models;
using WelreLio.Foundation.Logging;

namespace WelreLio.Client
{
    public partial class ClientDataService
    {
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public void UpdateLocalDataItem(BrainSet brainSet, Action<LocalDataItem> update)
        {
            // Single needs exactly one item matching both IDs; no match or several matches throw
            // before the callback runs or anything is written.
            var localDataItem = __x_xxxxxxxx_x___xxx__.Single(item => item.BrainId == brainSet.BrainId && item.OwnerId == brainSet.OwnerId);

            // The callback changes the item first; the update and commit below then persist
            // whatever it changed.
            update.Invoke(localDataItem);

            // Each call opens and disposes its own context, so every update is committed on its
            // own.
            using ( var context = _xxx__xxx_xx_x___x__xx_x.CreateContext())
            {
                context.UpdateEntity(localDataItem);
                context.Commit();
            }
        }

        public void SetLastSyncTime(BrainSet brainSet, DateTime lastSyncTime)
        {
            // Same lookup-then-commit flow as UpdateLocalDataItem, with the change fixed to the
            // sync time.
            var localDataItem = __x_xxxxxxxx_x___xxx__.Single(item => item.BrainId == brainSet.BrainId && item.OwnerId == brainSet.OwnerId);

            localDataItem.LastSyncTime = lastSyncTime;

            using ( var context = _xxx__xxx_xx_x___x__xx_x.CreateContext())
            {
                context.UpdateEntity(localDataItem);
                context.Commit();
            }
        }

        public void GetSettingValues(Guid brainId, Guid entryId, out string primaryValue, out string secondaryValue)
        {
            // Both out values come from one entry's settings; if a lookup throws, neither is
            // assigned.
            var brainSettings = GetBrain(brainId).GetEntry(entryId).BrainSettings;

            primaryValue = brainSettings.PrimaryValue;

            secondaryValue = brainSettings.SecondaryValue;
        }

        public void SetAccessLevel(BrainSet brainSet, DataItemAccessLevel accessLevel)
        {
            // Both overloads forward to SetAccessLevelCore, which takes the brain ID as the entity
            // key.
            SetAccessLevelCore(brainSet.BrainId, brainSet.OwnerId, accessLevel);
        }

        public void SetAccessLevel(Guid brainId, Guid ownerId, DataItemAccessLevel accessLevel)
        {
            SetAccessLevelCore(brainId, ownerId, accessLevel);
        }

        private void SetAccessLevelCore(Guid resourceId, Guid ownerId, DataItemAccessLevel accessLevel)
        {
            using ( var context = _xxx__xxx_xx_x___x__xx_x.CreateContext())
            {
                var resourceAccess = context.FindEntity<BrainDataResourceAccess>(resourceId);

                resourceAccess.AccessLevel = accessLevel;
                // Public access stores an empty owner. Any other level stores the owner GUID in
                // its default text form, for example "3f2504e0-4f89-11d3-9a0c-0305e82c3301".
                resourceAccess.OwnerId = accessLevel == DataItemAccessLevel.Public ? "" : ownerId.ToString();

                context.UpdateEntity(resourceAccess);
                context.Commit();
            }
        }

        /// <summary>
        /// These fields are built in textual order when the type is first used.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("y\\^\0;1>0K/\u001F\u0013äæû¸ÞÈÂ××´\u008B¡²µ\u0080", "\u000CætÅ\u009Fº\u000FRp"));
        private static readonly String DefaultText = DecodeString("", "");
        private static readonly Regex FirstPattern = new Regex(DecodeString("*.ª¶¬Ó÷ÂÅÇÉÿ\u0093ÿûä¹ÀÛÝ", ""));
        private static readonly Regex SecondPattern = new Regex(DecodeString("Gb\u000F\u0011\tx*-8,,X6DV»Ô»¾º", ""));
        public static readonly String PrimaryText = DecodeString("³\u008ArahxSA\\uL)#\u000B'.\u000C\u0018.6\u0010òÌðöËÇ", "");
        public static readonly String SecondaryText = DecodeString("At}|{MdTOx3$0\u001E\u0010\u001B\u001F\u0005!ÆíýîóÍÁ×Ð¡\u008D½µ\u0084\u0082\u009C", "\u0019Å©w\u008DÞ");
        public static readonly string TertiaryText = DecodeString("ÂùâñøÈãÑÌ\u0085¼¹³\u009B\u0097\u009E\u009C\u0088]\\~|pJ[]\u007F3: $", "");
        private static readonly string DefaultFolder = Defaults.FolderName;

        /// <summary>
        /// Carries two lists, pairs of ints and single ints, and passes no message to the base
        /// Exception.
        /// </summary>
        class ConflictException : Exception
        {
            public readonly List<System.Tuple<int, int>> Ranges;
            public readonly List<int> Indexes;
            public ConflictException(List<System.Tuple<int, int>> ranges, List<int> indexes)
            {
                Ranges = ranges;
                Indexes = indexes;
            }
        }

        private static bool _isInitialized = false;
    }
}
