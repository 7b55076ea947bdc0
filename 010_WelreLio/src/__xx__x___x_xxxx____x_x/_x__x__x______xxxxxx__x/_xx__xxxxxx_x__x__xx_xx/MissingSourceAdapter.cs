/*
 * Runs the base handling for an entry. Only when the entry's SourceId is Guid.Empty does it then
 * query the injected source service for that entry. If the result's check returns false, it writes
 * a log message built from the entry's Id and the result's Errors. Message text and the logger
 * name are stored masked and restored through Unmask at run time.
 */
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.__xx__x___x_xxxx____x_x._x__x__x______xxxxxx__x._xx__xxxxxx_x__x__xx_xx
{
    internal sealed class MissingSourceAdapter : _x__xxx____x_x_xxx__x_x<_xx____xxx_x___x______x>
    {
        private readonly __x__x_x__x____xxx__xx _sourceService;

        public MissingSourceAdapter(__x__x_x__x____xxx__xx sourceService)
        {
            _sourceService = sourceService;
        }

        public override void _x___xx__xxxxx_x__x__x_(____x______xxxxxxxxxx__x context, _xx____xxx_x___x______x entry)
        {
            // Base handling runs first, whatever the SourceId is.
            base._x___xx__xxxxx_x__x__x_(context, entry);
            if (entry.SourceId == Guid.Empty)
            {
                // Passes a context member, the entry's Id and true; the result is only inspected
                // here, never kept.
                var result = _sourceService.___x__xx_xxx___x_xx_xx__(context.___x____xx__xxx__x_x, entry.Id, true);
                if (!result._x__xxxx___x_xxx__xxx__())
                {
                    Logger.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                        Unmask("ëÕÒ®¬´÷ª\u008AÌ\u0081\u009Foffr>DXG[\" \"33\u0010K", "") +
                        string.Format("{0}", entry.Id) +
                        Unmask("", "ÎÊìÔr\u001B52öW72Ç") +
                        string.Join(Unmask("^ù¬", ""), result.Errors)), 94);
                }
            }
        }

        private static string Unmask(string text, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            // The seed is the sum of the first four key characters, so the key needs at least
            // four. Each char is XORed with (seed + index*7) % 255: for example, seed 400 at index
            // 2 gives 414 % 255 = 159. XOR with the same key restores the input.
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        private static readonly ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(
            Unmask("òÅÑù°¨¹¹ð¦\u0083\u0081\u009F,Mqc\u007FlBG_&:&\"$J?\u0013\nëô\u00A0ÐñÓÞÈùË²¬·³\u008F\u008C\u009E\u0083·bIuoC`^C[\">:.\u0018<\u000E\u0005\u0016", ""));
    }
}
