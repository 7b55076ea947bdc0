using System;
using System.Collections.Generic;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal abstract class PropertyUpdateCommand<T> : _xx__x__x__x_xx__xx_xx_x<T> where T : _x__x__xxxxxx_x__x_x
    {
        private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.____x_______xx___x_xx_x(
            Decrypt("¸Á¡½²ÈÌ»»\u00A0íçÅãñ×ÎÈÞÔÞÔÄÈÀØÚäé×ÉØÙà÷ÍÌÃÆæÁÃÃÇÄ»ÄùøëÅúøúÄöüùðÁÊÛØòøÙäòÁÕÌ¦¦ÒÁÀÑÌ÷¶¨£§Ä\u008A\u0085¿¹¹¿ÄÊÐÆÑÆÌËÆÇ°ç×Äøèúúñûðâäôôõ¯í×Ñà·àë·Ú¸Ø÷ÐüЭ¶·ä£¥Îü°··¼¶´°¸â¨ÿÍÖíÁÙÅÔÿééîõÍÒïÙöÉß¯íÄ¬¸ÓÈïèíîäæÍ³ìðþìºÕÚÝåðæøéÞÌóí¹ãïûì ·Ëúßæüäûêöëøæô\u0082¤§ë¾òÜ®ØÉØÏÓïîØº", "")
        );

        protected PropertyUpdateCommand() { }

        protected abstract string GetDisplayName(_x_x_x__xx____xxxx_ context, T entity);

        public override void __xx____x_x_x_x___xx_xx_(
            _x_x_x__xx____xxxx_ context,
            T entity)
        {
            if (context.____xx__x_x_____xx_x__x.__x__x_xx__xx___xx_xxx<T>(((_xx__xx_xxxxx___xxxx_x)(Object)entity).Id))
            {
                return;
            }

            _xxx_xxxxx_xx___x_xxxx_ placeholder = context.____xx__x_x_____xx_x__x.__x_xxxx_x_xx_xx___x_xx_<_xxx_xxxxx_xx___x_xxxx_>(((_xx__xx_xxxxx___xxxx_x)(Object)entity).Id);
            if (placeholder == null)
            {
                return;
            }

            Logger._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                typeof (T).Name +
                Decrypt("Ú", "") +
                ((_xx__xx_xxxxx___xxxx_x)(Object)entity).Id +
                ", "));
            entity.SyncUpdateDateTime =
            new System.Nullable<System.DateTime>(System.DateTime.UtcNow);
            context.____xx__x_x_____xx_x__x._xx_x____xxxxxxx__x__xx<T>(entity, false, false, false);
            context.____xx__x_x_____xx_x__x._xxxxx__xxxx___x__x__xxx<_xxx_xxxxx_xx___x_xxxx_>(placeholder);
            List<_x_x_xx__xx__xxxx_xx> notifications = context._x_xx_xxx_x_____xxx_x_xx;
            _x_x_xx__xx__xxxx_xx notification = new _x_x_xx__xx__xxxx_xx();
            notification.__x__x_x______x_xxxxx_x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt(":;9×¨ÂÆÀ«Íà·ÇÍÄ½ÃÌÐÀÊ×ÌÏÁá¨ÙÀàÔÝÕÏÖ¨Á¯ÓÏÇ·¯ëÄÆ±¶ÎÍë¡ÐÊáÙÚÛÞÌÎÐè ÍÕÛíÖç®¾øµ¨©ÓááÑÖ¤±ÿûÝã¥ÏÓáÛãÏá¿¨ÙþöÆöÓÔ¡¾´°È¦ýêëí¯È¨¥¹é®ÃÄßÂÊþ£§·°²°½××¨É²¾±²¿´õ´¸´ßÙÌÉÉæËÜØù¥ëÍöûð­íåîú¹³»~°×Òè¬¬³®º«¦ñÅÔÚºàÌáÈÓïÊÜúë¬²×°ÌÌêÉ·ôÞÒæ­¯´³°±£¼àéâüï³¥¥îëàíÀÁÕÈÂÅÞÆÃÎûôè¿ë·¾á¥Áò¢¤© Þ®¡¬áÞÞóÓ±Ö°ç£ÿÛοÉÀê¯½ûè\u0093", "fÙ|\u0082¹[,"),
                new string[] { typeof (T).Name, GetDisplayName(context, entity) });
            notification.__x_xx___xxx_xx_xxx__ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decrypt("\u008F³\u00AD\u0081®\u0080\u0081\u0099cy{mY\tg[J\"&8<\u000B\t\0\u0016\u0008öæþòÒÊÂÔþ¤»¬¤´\u0094\u009F\u009B\u0096o", "e\u0084.³"),
                new string[] { typeof (T).Name });
            notification._xxxxxx__xxx___xx_xxx = entity;
            notifications.Add(notification);
        }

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
