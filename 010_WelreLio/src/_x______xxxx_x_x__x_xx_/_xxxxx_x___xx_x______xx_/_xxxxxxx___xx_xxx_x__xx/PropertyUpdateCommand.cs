/*
 * Generic base for fixers that restore an entity that still exists but has a Tombstone under the
 * same Id. Fix leaves alone any entity marked deleted and any entity without a tombstone.
 * Otherwise it stamps the update time, saves the entity, deletes the tombstone and appends a
 * RepairLogEntry. Subclasses only supply GetDisplayName, which is called when that entry is built,
 * after the save and the delete.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Database.Repair;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal abstract class PropertyUpdateCommand<T> : EntityFixer<T> where T : WelreLio.Core.Model.SyncEntityBase
    {
        private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(
            Decrypt("¸Á¡½²ÈÌ»»\u00A0íçÅãñ×ÎÈÞÔÞÔÄÈÀØÚäé×ÉØÙà÷ÍÌÃÆæÁÃÃÇÄ»ÄùøëÅúøúÄöüùðÁÊÛØòøÙäòÁÕÌ¦¦ÒÁÀÑÌ÷¶¨£§Ä\u008A\u0085¿¹¹¿ÄÊÐÆÑÆÌËÆÇ°ç×Äøèúúñûðâäôôõ¯í×Ñà·àë·Ú¸Ø÷ÐüЭ¶·ä£¥Îü°··¼¶´°¸â¨ÿÍÖíÁÙÅÔÿééîõÍÒïÙöÉß¯íÄ¬¸ÓÈïèíîäæÍ³ìðþìºÕÚÝåðæøéÞÌóí¹ãïûì ·Ëúßæüäûêöëøæô\u0082¤§ë¾òÜ®ØÉØÏÓïîØº", "")
        );

        protected PropertyUpdateCommand() { }

        /// <summary>
        /// Called once per repaired entity, only after the save and the delete, to fill in the log
        /// entry's text.
        /// </summary>
        protected abstract string GetDisplayName(RepairContext context, T entity);

        public override void Fix(
            RepairContext context,
            T entity)
        {
            // Deleted entities are checked first, so any tombstone for them is left in place.
            if (context.Repository.IsDeleted<T>(((WelreLio.Core.Model.SyncEntityBase)(Object)entity).Id))
            {
                return;
            }

            // The tombstone is looked up by the entity's own Id; null means there is nothing to
            // repair.
            WelreLio.Core.Model.Tombstone placeholder = context.Repository.Find<WelreLio.Core.Model.Tombstone>(((WelreLio.Core.Model.SyncEntityBase)(Object)entity).Id);
            if (placeholder == null)
            {
                return;
            }

            Logger._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                typeof (T).Name +
                Decrypt("Ú", "") +
                ((WelreLio.Core.Model.SyncEntityBase)(Object)entity).Id +
                ", "));
            // A fresh UTC update time is set before saving, so the stored entity carries the time
            // of the repair.
            entity.SyncUpdateDateTime =
            new System.Nullable<System.DateTime>(System.DateTime.UtcNow);
            context.Repository.Save<T>(entity, false, false, false);
            // The tombstone is removed only after Save returns; if Save throws, the tombstone
            // remains and the next run finds the entity again.
            context.Repository.Delete<WelreLio.Core.Model.Tombstone>(placeholder);
            List<RepairLogEntry> notifications = context.RepairLog;
            RepairLogEntry notification = new RepairLogEntry();
            // The entry's text uses both the type name and the subclass's display name; the
            // Message below uses only the type name.
            notification.LogId = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt(":;9×¨ÂÆÀ«Íà·ÇÍÄ½ÃÌÐÀÊ×ÌÏÁá¨ÙÀàÔÝÕÏÖ¨Á¯ÓÏÇ·¯ëÄÆ±¶ÎÍë¡ÐÊáÙÚÛÞÌÎÐè ÍÕÛíÖç®¾øµ¨©ÓááÑÖ¤±ÿûÝã¥ÏÓáÛãÏá¿¨ÙþöÆöÓÔ¡¾´°È¦ýêëí¯È¨¥¹é®ÃÄßÂÊþ£§·°²°½××¨É²¾±²¿´õ´¸´ßÙÌÉÉæËÜØù¥ëÍöûð­íåîú¹³»~°×Òè¬¬³®º«¦ñÅÔÚºàÌáÈÓïÊÜúë¬²×°ÌÌêÉ·ôÞÒæ­¯´³°±£¼àéâüï³¥¥îëàíÀÁÕÈÂÅÞÆÃÎûôè¿ë·¾á¥Áò¢¤© Þ®¡¬áÞÞóÓ±Ö°ç£ÿÛοÉÀê¯½ûè\u0093", "fÙ|\u0082¹[,"),
                new string[] { typeof (T).Name, GetDisplayName(context, entity) });
            notification.Message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt("\u008F³\u00AD\u0081®\u0080\u0081\u0099cy{mY\tg[J\"&8<\u000B\t\0\u0016\u0008öæþòÒÊÂÔþ¤»¬¤´\u0094\u009F\u009B\u0096o", "e\u0084.³"),
                new string[] { typeof (T).Name });
            notification.Attachment = entity;
            notifications.Add(notification);
        }

        /// <summary>
        /// Uses the same XOR scheme: the seed is the sum of the first four key characters, and the
        /// mask at index i is (seed + 7i) % 255.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
