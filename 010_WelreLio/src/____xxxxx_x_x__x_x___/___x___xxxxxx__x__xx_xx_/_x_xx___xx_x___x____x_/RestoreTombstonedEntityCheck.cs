/*
 * Restores entities that the repository does not count as deleted but that still have a Tombstone
 * stored under their Id. Each such entity is re-saved with a fresh UTC sync time, its tombstone is
 * removed, and an integrity issue is recorded. Subclasses only supply the display name used in
 * that issue's description.
 */
using System;
using WelreLio.Client.Integrity.Checks;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_
{
    /// <summary>
    /// Generic over any SyncEntityBase, so the same restore logic serves each entity type, and
    /// subclasses differ only in GetItemName.
    /// </summary>
    abstract class RestoreTombstonedEntityCheck<T> : IntegrityCheck<T> where T : WelreLio.Core.Model.SyncEntityBase
    {
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("2\u0005\u00119ðèùù°æÃÁßï\u008C®¢¼\u00AD\u0085\u0086\u009Cfzfbd\n\u007FSJ+4`\u001C2\u0015\u000B\u001D\u0011\u001BÒâùùÑÝßÙÛ\u0081\u00AD§»¨\u0086\u009B\u0093\u009AwegcuI\\]", "ÂÎN\u0086\u0095ø§l~V"));
        /// <summary>
        /// Supplies the item's name for the issue description, where it appears next to the type
        /// name.
        /// </summary>
        protected abstract string GetItemName(IntegrityCheckContext context, T item);
        public override void Check(IntegrityCheckContext context, T item)
        {
            // Items the repository already counts as deleted are left alone, so only live items
            // with a leftover tombstone are touched.
            if (context.Repository.IsDeleted<T>(((WelreLio.Core.Model.SyncEntityBase)(object)item).Id)) return;
            // The tombstone is looked up by the entity's own Id, and no match means there is
            // nothing to restore.
            WelreLio.Core.Model.Tombstone entry = context.Repository.Find<WelreLio.Core.Model.Tombstone>(((WelreLio.Core.Model.SyncEntityBase)(object)item).Id);
            if (entry == null) return;
            Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x($"{typeof(T).Name}{DecodeString("\u0099", "\nÛ\u00AD&üÃ8@_ö[\u0004:\u0099Q\n")}{((WelreLio.Core.Model.SyncEntityBase)(object)item).Id}{DecodeString("", "\u0019¼lîðÂ")}"), 31);
            // The current UTC time is stamped before the save, so the saved copy carries the
            // restore time as its sync time.
            item.SyncUpdateDateTime = DateTime.UtcNow;
            context.Repository.Save<T>(item, false, false);
            context.Repository.Delete<WelreLio.Core.Model.Tombstone>(entry);
            // The issue keeps a reference to the restored item. Both texts get the type name, and
            // only the description also gets the subclass-provided item name.
            context.Issues.Add(new IntegrityIssue() { Description = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), typeof(T).Name, GetItemName(context, item)), Resolution = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("Hrn@aABX#9;-\u0019I'\u001B\nâæøüËÉÀÖÈ¶¦¾²\u0092\u008A\u0082\u0094¾gzsewUXZU/", "\u008E2vÔ"), typeof(T).Name), Entity = item });
        }
        /// <summary>
        /// Applies a character-wise XOR. The seed is the sum of the key's first four characters,
        /// and character i is XORed with (seed + 7i) mod 255, because % binds tighter than ^. For
        /// example, with a seed of 100, index 3 is XORed with 121. Applying it twice with the same
        /// key returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Char addition yields an int, and the cast back to char wraps the sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
