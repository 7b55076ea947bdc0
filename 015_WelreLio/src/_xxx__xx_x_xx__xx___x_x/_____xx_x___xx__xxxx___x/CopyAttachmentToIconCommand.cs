/*
 * Checks whether one selected Image or File attachment can become the current target's icon and,
 * when run, applies that file as the icon. The check is where _iconPath gets computed, so
 * execution relies on a check having run just before it. If the check leaves _iconPath empty,
 * execution uses the first selected entry's own path instead. The path is applied through the
 * object in ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x when that is set, and otherwise
 * through the base class's id-based setter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio;
using WelreLio.____x_x_xxx___x_x__xx___;
using WelreLio.___x_xx__xx_xxxx__xxxx;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio.__xxx__x______xx_xx_xx_x;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    [_x_xx_xxx____x__xxxx_xxx("Attachment.CopyToIcon")]
    public class CopyAttachmentToIconCommand : _x_xx_xx__xx_x_x__x___
    {
        /// <summary>
        /// Defines Attachment Icon type names that this class can handle
        /// </summary>
        private static readonly EAttachmentKind[] SupportedKinds =
            new[]
            {
                EAttachmentKind.Image,
                EAttachmentKind.File,
            };

        /// <summary>
        /// Holds the path chosen by the latest check on this instance; empty means execution reads
        /// the first selected entry's path instead.
        /// </summary>
        private string _iconPath;

        /// <summary>
        /// Determines whether this instance can handle the action on mentioned target
        /// </summary>
        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x target)
        {

            // Reset first so that a rejected target never leaves behind a path from an earlier
            // check.
            _iconPath = "";
            if (!_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                || !_______xxxx____x_xxx____._xx__xx_x_x__xxx_x__xx_
                || !_______xxxx____x_xxx____._x__x__xx_xxxxx__xx_
            )
                return false;

            // Only a single selected entry is accepted; with two or more the command is refused
            // even when the kind matches.
            if (!SupportedKinds
                .Contains(((__x_x__xx_x__xxx_x_x____)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx).Kind)
                ||
                __xxx_x_x__x__x__x____xx.Count > 1)
                return false;

            string copyIconFullPath;
            // When the flag is set and the Ixlerio lookup succeeds on the first selected entry's
            // path, that entry is used as it is, and _iconPath stays empty so execution reads the
            // path from the selection again.
            if (_x___xx__x__xxxxx__xxx
                && Ixlerio._xxxxx_xx__xxx_x___xxx_x.___xx________x__xx_xx___(__xxx_x_x__x__x__x____xx[0]._xx_xx_x__x___xxx_xx_x_x, out copyIconFullPath))
            {
                _iconPath = "";
                return true;
            }
            string iconPath;
            // When the flag is clear and the current object's nested state passes its boolean
            // test, a path is built from two of that state's values and handed to the second
            // Ixlerio lookup, which yields iconPath on success.
            if (!_x___xx__x__xxxxx__xxx && _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx != null
                && _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx
                && Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_._xx_x_xxx______xxx_xxxx(
                    _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_xxx_x_____xx___xx__.__x___xx_xxxxxxx____x_(
                        _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_
                        .____xxx_x___xxx__xx_x_,
                        _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_
                        ._xx_x__x_x_x_xxxxxxxx_x,
                        false),
                    out iconPath))
            {
                string extension = Path.GetExtension(iconPath);
                // If the extension contains the first decoded marker, everything from the first
                // occurrence of the second decoded marker onward is cut off, and the file name is
                // rebuilt in the same directory with the shorter extension.
                if (extension.Contains(Decode("®", "âXêg¿³¬\u0094çØ.<")))
                {
                    extension = extension.Remove(extension.IndexOf(Decode("¿", "¬\u008DÀ¡eÚ")));
                    iconPath = Path.Combine(Path.GetDirectoryName(iconPath),
                                            Path.GetFileNameWithoutExtension(iconPath) + extension);
                }
                // The relative icon path is rooted in a directory that the service returns for the
                // attachment's id.
                _iconPath = Path.Combine(
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___.____xxxxxx_____x___x_xxx._x_xxx_x_xxx_x___x_xx__(
                        ((_x___x___xx_xxxxx__x__x_)(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx as __x_x__xx_x__xxx_x_x____)).Id),
                    iconPath);
                return true;
            }
            // Reached when the flag is set but its lookup failed, or when the second branch's
            // conditions or lookup fail.
            return false;
        }
        /// <summary>
        /// Sums the first four key characters into a seed, then XORs character i with (seed + 7 *
        /// i) % 255; for example, a seed of 300 gives masks 45, 52 and 59 for i = 0, 1 and 2.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Determines whether this instance can handle the action on mentioned target
        /// </summary>
        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x target)
        {
            // The enabled state follows the same check, which also refreshes _iconPath as a side
            // effect.
            return ___x_x_x_xxx_xx_x_x__xx_(target);
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            // Prefers the path computed by the check; otherwise it uses the first selected entry's
            // path.
            string masterIcon = !string.IsNullOrEmpty(_iconPath)
                                    ? _iconPath
                                    : __xxx_x_x__x__x__x____xx[0]._xx_xx_x__x___xxx_xx_x_x;
            if (masterIcon == null)
                return;
            // A path that is missing on disk is reported through a call with two localized texts,
            // and the icon is left unchanged.
            if (!File.Exists(masterIcon))
            {
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("+\u0008\u0007\u0008ãîõ¹ßÑØÒÙ©¥ª¸©Ê\u00AD\u009B\u0095dF`b[K^\\]", ""), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("r#>':\u0005\u000C^6\nñíðòÌÍÁÂ\u0093\u0087ª¼·\u008F\u0093¡\u0085\u0099jF{jSN@Rz*&4",
                               ""), 1, false));
                return;
            }
            // The held object takes the path when it is present; otherwise the icon is set by the
            // current object's id.
            if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x.______xx_x__xx_x__x_x_x(masterIcon);
            else
                _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___xxx_xx_xxx__xx__xx___(
                    _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id, masterIcon);
        }

    }
}
