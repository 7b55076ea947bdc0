/*
 * Registers "Attachment.Encrypt": each item whose protection check returns the expected text gets
 * a file at its stored path plus a static suffix. A static helper produces that file using the
 * protection's two values. The original is deleted once the new file exists, and the connection is
 * notified. The permanent decrypt command strips this same suffix constant by length.
 */
using System;
using System.IO;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Attachment.Encrypt")]
    public class EncryptCommand : _x_xxx___x___xxx____x_x
    {
        public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x context)
        {
            // False when the first flag is off or the second is on; both predicates return false
            // while the second flag is set.
            if (!__x_x__xxxx__xxxx__xx_x || _x____xx_xx___x____x__)
            {
                return false;
            }

            return true;
        }

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            if (_x____xx_xx___x____x__ || !_xx_x_xxxx_x_xx_______x)
            {
                return false;
            }

            // Every item must have a nested Type of File or Crypt; a single other type makes the
            // whole predicate false.
            foreach (__x_x__xxxx__xx__xx___x_ attachment in _xx__x____x__x___x__xxx)
            {
                if (attachment.___x___x_xxx________x__.Type != __xxx_xx_x____x_xxxx__x_.
                                                                                ____x_x_xx_xx_xxx___x__x.File &&
                    attachment.___x___x_xxx________x__.Type != __xxx_xx_x____x_xxxx__x_.
                                                                                ____x_x_xx_xx_xxx___x__x.Crypt)
                {
                    return false;
                }
            }

            // Also reached with an empty collection, which then gives false because the count is
            // 0.
            return _xx__x____x__x___x__xxx.Count == 1;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context)
        {
            foreach (__x_x__xxxx__xx__xx___x_ attachment in _xx__x____x__x___x__xxx)
            {
                var fileProtection = new _xxx_x_x_xx_____x___x_xx(attachment.__x__xx_xx__x_x_xxx__xx);
                // Items whose check yields any other text are skipped without change or
                // notification.
                if (fileProtection._xxxx____xx___xxx_xx__xx(_xxx_xx___xxxx___x_x__x._xx__x_x_xx__xxx_x_xx_) ==
                    _xxxxx__xxxxxxx_xx____xx.GetText(
                        Unscramble("ÿ«¨¼¸¹Ë©\u009D\u0099pp`c0`BPH88;", "wJ\u0090iI~&"), 0, false))
                {
                    _xxx_xx___xxxx___x_x__x.__x___xx_x_x____xxxx____._xx_x_xxxx__xxxxxx_____();

                    string newFile = attachment.__x__xx_xx__x_x_xxx__xx + _____xx__xx_xxxx__xxx
                                                                          ._x_x_xx_x_xx__xx_xx_xx_x;

                    // This static call receives the target path before the new file is written.
                    _x__xxx__x___xxxxxxx___x.____xx_x_x__x__x___xx__(newFile);

                    _____xx__xx_xxxx__xxx
                            .__x_xx__xx_x__xxx_____x_(attachment.__x__xx_xx__x_x_xxx__xx, newFile,
                                fileProtection.__xx_x_x_____x_x_xxxx___,
                                fileProtection.___xx_xx__________x_xxx, 1048576);

                    // The original is deleted only if the target now exists; otherwise, it stays
                    // in place.
                    if (File.Exists(newFile))
                    {
                        File.Delete(attachment.__x__xx_xx__x_x_xxx__xx);
                    }

                    var connection = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx;
                    // Runs whenever the check above matched, whether or not the target file was
                    // produced.
                    connection._x__x_x_x_x_xxxx_xx_xx__(attachment.___x____xxx___x_x____xxx, attachment.__xxx_x__xxxxxx________x);
                }
            }
        }

        private static string Unscramble(string text, string key)
        {
            // Only the key's first four characters form the seed, so a shorter key throws
            // IndexOutOfRangeException; the mask (seed + 7·i) % 255 stays below 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] letters = text.ToCharArray();
            for (int i = 0; i < letters.Length; i++)
            {
                letters[i] = (char)(letters[i] ^ (seed + i * 7) % 255);
            }

            return new string(letters);
        }

        private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Log = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_
                                                                            .GetLogger(
                                                                                Unscramble("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÉþõòÇÃÐÈì\u008A¿§§¤\u0098\u0087\u009Baa}rpQx\\s\"'!\u00152\t\u0006\u0013\u0017ä",
                                                                                    "#\u008D<&O¡Æð"));
    }
}
