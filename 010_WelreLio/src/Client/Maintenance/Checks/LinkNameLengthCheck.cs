/*
 * Truncates link names longer than 1024 characters to their first 1024 and reports what was done.
 * Unlike a check that only queues a fix, this one writes the shortened link to the store and marks
 * it updated during Check itself. The repair action added afterwards is informational and carries
 * no Fix.
 */
using System;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;

namespace WelreLio.Client.Maintenance.Checks
{
    internal sealed class LinkNameLengthCheck : IntegrityCheck<Link>
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("VauUlDE]\u0014\u0002'=3s \n\u0006\u0018ÉéúðûÑÃÅÁ\u0091\u0092¬§°\u0091Ç¼\u009E\u0090mCuvGmQC_\u000C\"'?\u0006\u001A\u0006\u0002\u0004Ðêáò", "÷\u0099\u008Dâ_ù"));

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where the seed is the sum of the key's
        /// first four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = value.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(charArray);
        }

        /// <summary>
        /// mustSave is set only by the length branch, so the save and the report happen together or
        /// not at all.
        /// </summary>
        public override void Check(IntegrityCheckContext context, Link original)
        {
            var mustSave = false;

            // Keeps the untruncated string so the description can state how many characters were
            // dropped. For example, a 1500-character name reports 476.
            var name = original.Name;
            // Null or whitespace-only names are skipped whatever their length. A name of exactly
            // 1024 characters passes unchanged.
            if (!string.IsNullOrWhiteSpace(original.Name) && original.Name.Length > 1024)
            {
                Log.Warn(LogFormat.Format(Decode("ùÕ\u00AD¡ñ¶¾\u008B\u0088Ô\u009E{it}{U\r", "\u00019.Mtº÷8°Z") + string.Format("{0}", 1024) + Decode("#iyymGN@^0:~w\n\u0017\u0005\u001E\u0017èæè¸½èÂÜÒ\u0089£ôõ", "") + string.Format("{0}", original.Id) + Decode("7", ""), Array.Empty<object>()), 22);
                // Remove(1024) drops everything from index 1024 onward, leaving exactly 1024
                // characters.
                original.Name = original.Name.Remove(1024);
                mustSave = true;
            }

            // The link is saved before its id is marked updated, so the change tracker refers to
            // the stored version.
            if (mustSave)
            {
                context.Store.Save(original, true, true, false);
                context.ChangeTracker.MarkUpdated(new[] { original.Id });
            }

            // The action records the change that has already been made; its description argument
            // is the count of removed characters.
            if (mustSave)
            {
                var actions = context.PendingActions;
                var action = new RepairAction
                {
                    Title = Localizer.Translate(Decode("ª\u0094\u0088eB|mE@\\\\H:d\u0005*6\u000B\0\u0011\u001FÎàþüÐÄÁÖé©§½¢\u0099\u0081\u0098\u0091\u008Bhx{\u007FrJ", "Ñ÷\u0084\u00A0®\u000BÕí"), 0, false),
                    Description = Localizer.Translate(Decode("8âþðÑñÒÈÓÉ«½©ù\u008A\u0097\u0085\u009E\u0097gm\\~pNbRW$\u0004 8: \u000E\u0001\u001AòîþáõÌÄ", ""), new string[] { (name.Length - 1024).ToString() }),
                    Item = original
                };
                actions.Add(action);
            }
        }
    }
}
