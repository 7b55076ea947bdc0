using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_
{
    abstract class ___xx_xx_x_xxx_x_xxx_x<T> : _x__x_x___xxxxxx_xxx__<T> where T : _xxx_____xxxx_xx_xx_____
    {
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.____x_x_xxx___x_x_x__x_(DecodeString("2\u0005\u00119ðèùù°æÃÁßï\u008C®¢¼\u00AD\u0085\u0086\u009Cfzfbd\n\u007FSJ+4`\u001C2\u0015\u000B\u001D\u0011\u001BÒâùùÑÝßÙÛ\u0081\u00AD§»¨\u0086\u009B\u0093\u009AwegcuI\\]", "ÂÎN\u0086\u0095ø§l~V"));
        protected abstract string GetItemName(_xx_xx_x_xx__x_xxxx__x_ context, T item);
        public override void _xx_x_xxx__xxxx_xx_xx___(_xx_xx_x_xx__x_xxxx__x_ context, T item)
        {
            if (context._x_x____x_xxxx____x___x_._xxx_x_x___x_______x_x__<T>(((___x___xxx__xx___x__xx_)(object)item).Id)) return;
            _xx__x_xxx_x_x_xx_xxx_x entry = context._x_x____x_xxxx____x___x_.__xxxxx_x_xx___x_xx<_xx__x_xxx_x_x_xx_xxx_x>(((___x___xxx__xx___x__xx_)(object)item).Id);
            if (entry == null) return;
            Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x($"{typeof(T).Name}{DecodeString("\u0099", "\nÛ\u00AD&üÃ8@_ö[\u0004:\u0099Q\n")}{((___x___xxx__xx___x__xx_)(object)item).Id}{DecodeString("", "\u0019¼lîðÂ")}"), 31);
            item.SyncUpdateDateTime = DateTime.UtcNow;
            context._x_x____x_xxxx____x___x_.__xxxx______xx_xx_x_xx_<T>(item, false, false);
            context._x_x____x_xxxx____x___x_.___xx_x_xx_xxxx__xx_xx<_xx__x_xxx_x_x_xx_xxx_x>(entry);
            context._xxx_x___xx___x_x__x__x_.Add(new __xxxx__x__x_xx_xx__x_() { _xxx_xxx_xx___xx_x__x_ = _xxxx_x_x__xx_x___x____.___xxx__xx____xx_xx_x(DecodeString("", ""), typeof(T).Name, GetItemName(context, item)), ____xx_xxxx_xxx_xxxx___ = _xxxx_x_x__xx_x___x____.___xxx__xx____xx_xx_x(DecodeString("Hrn@aABX#9;-\u0019I'\u001B\nâæøüËÉÀÖÈ¶¦¾²\u0092\u008A\u0082\u0094¾gzsewUXZU/", "\u008E2vÔ"), typeof(T).Name), _x____x___x__xxxxxxxx__ = item });
        }
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
