using System;
using System.Collections.Generic;

namespace WelreLio.___x___________xx_x_xx._xx__xxx_x_x_____xxx_x__.____x____xx___x_xx__x {
    internal sealed class NameLengthRepair : _x__x_x______xxx_x____xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx> {
        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x._xx_x___x_x__x_____xxx_(DecodeString("ÊÍÉñÈ\u00A0¡¡ø\u009E\u008B\u0099\u0097×Ei{wTJ_W^2.:,r7\u000B\u0002\u0013\u000C¨ÁýõÉçÑÚÛ\u0081\u00AD§»¨\u0086\u009B\u0093\u009AwegcuI\\]", ""));

        public override void _xxxx__xxx_x_xx__x__x__(_x_xx_x___xx_x__xx_xxx context, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx entity) {
            bool truncated = false;
            string originalName = entity.Name;
            if (!string.IsNullOrWhiteSpace(entity.Name) && entity.Name.Length > 1024) {
                Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(new string[]{DecodeString("°mey9NFCP\u001C&22=:\u0002\u001ET", ""), $"{1024}", DecodeString("\u00AD÷óÃÛÑÔÊ\u00A0¾\u00A0ôÁ¼\u009D\u009F\u0090he}}\u000F\u0008c_S/\u00026c@", ""), $"{((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)entity).Id}", DecodeString("+", "")}), Array.Empty<object>()), 22);
                entity.Name = entity.Name.Remove(1024);
                truncated = true;
            }
            if (truncated) {
                context.___xxx_xxx_x__xx____xx_.__xx___x________xxx__x<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx>(entity, true, false);
                context._x____xx_x_xx___xx__xxxx.__x_xxxxxx_xxx_xxx___xx(new Guid[]{((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)entity).Id});
            }
            if (truncated) {
                List<__x___xx_xxxx__x_x_xx_> issues = context._xxx__xxxx__x_xx_____;
                __x___xx_xxxx__x_x_xx_ issue = new __x___xx_xxxx__x_x_xx_();
                issue._____xx__x__xx____x_xxxx = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ñÝ·«\u0098¶«\u0083\u008A\u0086\u0092ws?LmO@Y^&\u0005995+\r\u001E\u001FÒààäéàÎÁÚ²®¾¡µ\u008C\u0084", "}à\u0099½8âËA]µLÌ|nz"), 0, false);
                issue.__xxxxxxx_x_x_x___ = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("eI[Wt*?7>\u0012\u000E\u001A\u000CR×øøõòÃÉøÒ¬¢\u009E¶³\u0080\u00A0\u009C\u0094eMud}WECN('!", ""), new string[]{(originalName.Length - 1024).ToString()});
                issue.__xx____xxx_xxx_xxx_xx_ = entity;
                issues.Add(issue);
            }
        }
        private static string DecodeString(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
