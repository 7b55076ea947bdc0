/*
 * Loads per-user and per-brain settings from a folder tree, and provides helpers that drop
 * duplicate items from a store and fetch a missing entity on demand. TryLoadSettings walks user
 * directories and then their brain subdirectories, matching names against two regexes and reading
 * JSON settings files. Unreadable or missing files become fresh default objects. Brain numbers
 * must be unique across all users; clashes are gathered and reported together in one exception
 * that also proposes free numbers. RemoveDuplicates keeps one item per key, removes the rest from
 * the store, and then calls a single store method after all removals.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Client.HelpClasses;
using WelreLio.Core.HelpClasses;
using WelreLio.Core.JSON;
using WelreLio.Core.JSON.DomainDataModels;
namespace WelreLio.Client
{
    public partial class ClientLogic : IClientLogic
    {
        /// <summary>
        /// Passes the text and key straight to EncodedStringTable.Decode and returns its result.
        /// </summary>
        private static string ____xxx__xxx__x_xxx_xx__(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns one item per group key, where the key is two item properties joined by a
        /// separator. Only items whose identifying property differs from the kept item's are
        /// removed from the store. Items that share the kept item's value are neither removed nor
        /// returned.
        /// </summary>
        private System.Collections.Generic.List<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__> RemoveDuplicates(WelreLio.Client._x_xxx_x_xx_xx__xxxxx_xx._x_x_xx_____x_xxx___x__x store)
        {
            System.Collections.Generic.List<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__> result = new System.Collections.Generic.List<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__>();
            // A set, so an item reached more than once is only queued for removal once.
            System.Collections.Generic.HashSet<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__> duplicates = new System.Collections.Generic.HashSet<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__>();
            foreach (System.Linq.IGrouping<string, WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__> group in store._xx_x_x______x_x_xxxx_xx<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__>().GroupBy((WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__ item) => item.__xxxx_x_x__x__x__.ToString() + ____xxx__xxx__x_xxx_xx__("º", "~/e\u0083LfLÛ\u0086\u0005iÏ\u00129(ö\"") + item.________xxx__xxx_x__xxxx.ToString()))
            {
                if (group.Count() == 1)
                {
                    result.Add(group.Single());
                    continue;
                }
                // Among items sharing a key, the one ordered first by this property survives. With
                // values 3, 1, 2, the item with 1 is kept.
                WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__ keep = group.OrderBy((WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__ item) => item.__xx______x_xx_xx_x_x_).First();
                result.Add(keep);
                foreach (WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__ duplicate in group.Where((WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__ item) => item.___x_____xx___x____x_xxx != keep.___x_____xx___x____x_xxx))
                {
                    duplicates.Add(duplicate);
                }
            }
            // The store method after the removal loop runs only when something was removed, and it
            // runs once after all removals rather than once per item.
            if (duplicates.Count > 0)
            {
                foreach (WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__ duplicate in duplicates)
                {
                    store.__x_______xx_xxx_xx_xxx<WelreLio.Client._x___xxx___x___xxx_x_x.___xxx__x_xxxxxx___xx__>(duplicate);
                }
                store.__x_xxx_x_xx_____x_____();
            }
            return result;
        }
        /// <summary>
        /// Returns null when the entity is not in the store and fetchIfMissing is false. When
        /// fetchIfMissing is true, userId is required even if the entity is already cached.
        /// </summary>
        private WelreLio.Client._x___xxx___x___xxx_x_x._x_____xxx_xxxxxxxx_x_x GetOrFetchEntity(WelreLio.Client._x_xxx_x_xx_xx__xxxxx_xx._x_x_xx_____x_xxx___x__x store, System.Guid entityId, System.Guid? userId = default, bool fetchIfMissing = false)
        {
            WelreLio.Client._x___xxx___x___xxx_x_x._x_____xxx_xxxxxxxx_x_x entity = store._xxx_____xx__xx_x___xx__<WelreLio.Client._x___xxx___x___xxx_x_x._x_____xxx_xxxxxxxx_x_x>(entityId);
            if (fetchIfMissing)
            {
                if (!userId.HasValue)
                {
                    throw new System.ArgumentNullException(nameof(userId));
                }
                // The fetch is attempted only when the entity is absent and this check on the
                // entity and user passes. Otherwise null can still be returned.
                if (entity == null && WelreLio._xx__xx__x_x_x___x__xxx_.____xx___xx__xx______xx.__x__xxx_x_x_x_x__xxx___(entityId, userId.Value))
                {
                    __xx_xxxx____xxx____x__(entityId, userId.Value, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x___x__xx_x_xxx__x_.Download);
                    // Reads the store again after the download, because the download call returns
                    // nothing used here. Still finding null is treated as a failure.
                    entity = store._xxx_____xx__xx_x___xx__<WelreLio.Client._x___xxx___x___xxx_x_x._x_____xxx_xxxxxxxx_x_x>(entityId);
                    if (entity == null)
                    {
                        throw new System.Exception(____xxx__xxx__x_xxx_xx__("", "\u0018[\u0087äCÊyL"));
                    }
                }
            }
            return entity;
        }
        /// <summary>
        /// Returns false only when the folder does not exist, leaving both lists empty. Otherwise
        /// it returns true, or throws when brain numbers collide, so the filled lists are then
        /// never seen normally.
        /// </summary>
        public bool TryLoadSettings(string settingsFolder, out List<UserSettings> userSettingsList, out List<BrainSettings> brainSettingsList)
        {
            userSettingsList = new List<UserSettings>();
            brainSettingsList = new List<BrainSettings>();
            if (!Directory.Exists(settingsFolder))
            {
                return false;
            }
            // Tracks brain numbers across all users, not per user. The first directory to use a
            // number claims it, and later ones become conflicts.
            HashSet<int> usedBrainNumbers = new HashSet<int>();
            List<Tuple<int, int>> conflicts = new List<Tuple<int, int>>();
            // Both variables are declared outside the loops and passed by ref to the parser, so
            // they are reused from one directory to the next.
            UserSettings userSettings = default;
            BrainSettings brainSettings = default;
            DirectoryInfo settingsDirectory = new DirectoryInfo(settingsFolder);
            foreach (DirectoryInfo userDirectory in settingsDirectory.GetDirectories())
            {
                string userSettingsPath = Path.Combine(userDirectory.FullName, UserSettings._xxx_xxxx_x_xx__xxxxx___);
                Match userMatch = __x_xx_x_x___x__x__x___x.Match(userDirectory.Name);
                if (userMatch.Success)
                {
                    int userNumber = int.Parse(userMatch.Groups[____xxx__xxx__x_xxx_xx__("\u0001%43\u0015\u001B", "")].Value);
                    Guid userId;
                    // User 0 never reaches this branch and never reads a settings file. A numbered
                    // user without a file gets a default entry and no brain scan.
                    if (!File.Exists(userSettingsPath) && userNumber != 0)
                    {
                        _xxx____xx_x__xx_x_x__x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("rR.,p31\0\u001FS\u0014îü¯óåÍØÆ\u0099¡³î", "\u0007cXqÙØ¿½êë") + userSettingsPath), 456);
                        userSettings = new UserSettings();
                        userId = userSettings.UserId;
                        userSettings.___x_x__xxx__xx___xxx___(userNumber);
                        userSettingsList.Add(userSettings);
                        continue;
                    }
                    else if (userNumber == 0)
                    {
                        // User 0 takes its id from this fixed value, adds no entry to
                        // userSettingsList, and still has its brain directories scanned.
                        userId = WelreLio.Client._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x;
                    }
                    else
                    {
                        bool isReplaced = false;
                        if (!WelreLio._xx__xx__x_x_x___x__xxx_._x__xx__xx_xx_x___xx_._x________xxx__xxxxx__x_(File.ReadAllText(userSettingsPath), ref userSettings))
                        {
                            _xxx____xx_x__xx_x_x__x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("", "Wüh\u001F\u008Fù") + userSettingsPath), 473);
                            userSettings = new UserSettings();
                            isReplaced = true;
                        }
                        userId = userSettings.UserId;
                        userSettings.___x_x__xxx__xx___xxx___(userNumber);
                        userSettingsList.Add(userSettings);
                        // A user whose file failed to parse is kept with defaults, but its brains
                        // are skipped.
                        if (isReplaced)
                        {
                            continue;
                        }
                    }
                    foreach (DirectoryInfo brainDirectory in userDirectory.GetDirectories())
                    {
                        Match brainMatch = __xx__x__xx_x_xxxx____x.Match(brainDirectory.Name);
                        if (brainMatch.Success)
                        {
                            string brainSettingsPath = Path.Combine(brainDirectory.FullName, BrainSettings._____xxxx__xx_xx_xx_xx_x);
                            // A missing or unparsable brain file falls back to a new default
                            // object, so the brain number and user id are still applied to it
                            // below.
                            if (!File.Exists(brainSettingsPath))
                            {
                                _xxx____xx_x__xx_x_x__x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("\u0089¿±\u0081Ë\u0096\u0096d{/xrP\u000BWA)4:u=\u0017J", "") + brainSettingsPath), 499);
                                brainSettings = new BrainSettings();
                            }
                            else if (!WelreLio._xx__xx__x_x_x___x__xxx_._x__xx__xx_xx_x___xx_._x________xxx__xxxxx__x_(File.ReadAllText(brainSettingsPath), ref brainSettings))
                            {
                                _xxx____xx_x__xx_x_x__x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("", "\u000E£³}âi§ÁáDìÒ") + brainSettingsPath), 502);
                                brainSettings = new BrainSettings();
                            }
                            int brainNumber = int.Parse(brainMatch.Groups[____xxx__xxx__x_xxx_xx__("öÐ§®º¦", "")].Value);
                            brainSettings._x_xx____x__x_xx___x_xx(brainNumber);
                            // The conflict is recorded before the BrainId check below, so a brain
                            // that is later skipped can still claim a number or count as a
                            // conflict.
                            if (usedBrainNumbers.Contains(brainNumber))
                            {
                                conflicts.Add(new Tuple<int, int>(userNumber, brainNumber));
                            }
                            else
                            {
                                usedBrainNumbers.Add(brainNumber);
                            }
                            brainSettings.__xxx_x_xx___x__xx__x_(userId);
                            // Brains without an id are logged and left out of the result list.
                            if (brainSettings.BrainId == Guid.Empty)
                            {
                                _xxx____xx_x__xx_x_x__x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("Z{~nUE]]a-\"&)\u001DK\u0010\u000BáîàµõÇ\u008AÐÌ\u009F", "") + brainSettingsPath), 519);
                                continue;
                            }
                            brainSettingsList.Add(brainSettings);
                        }
                    }
                }
            }
            if (conflicts.Count != 0)
            {
                // Each conflict gets the smallest positive number not yet used, and that number is
                // reserved at once so later conflicts get different ones. With used {1,2,4} and
                // two conflicts, the proposals are 3 and then 5.
                List<int> freeBrainNumbers = new List<int>();
                for (int index = 0; index < conflicts.Count; index++)
                {
                    int candidate = 1;
                    while (true)
                    {
                        if (!usedBrainNumbers.Contains(candidate))
                        {
                            freeBrainNumbers.Add(candidate);
                            usedBrainNumbers.Add(candidate);
                            break;
                        }
                        candidate++;
                    }
                }
                // The exception carries both lists in matching order, with conflict i paired with
                // free number i.
                throw new ClientLogic._x_xxx__xx_xxxx_x_x_xxx(conflicts, freeBrainNumbers);
            }
            return true;
        }
    }
}
