/*
 * Registers "Attachment.DecryptPermanently": for each item, a static helper returns a file path.
 * When that path differs from the stored one, the file is copied to the stored path minus a
 * trailing static suffix, the stored file is deleted and the connection is notified with two of
 * the item's values.
 */
using System.IO;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Attachment.DecryptPermanently")]
    public class DecryptPermanentlyCommand : _x_xxx___x___xxx____x_x
    {
        public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x context)
        {
            return _x____xx___xx_xx_x__x_x_;
        }

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            return _x____xx___xx_xx_x__x_x_ && _xx_x_xxxx_x_xx_______x;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context)
        {
            foreach (var attachment in _xx__x____x__x___x__xxx)
            {
                var file = _x__xxx__x___xxxxxxx___x._xx______xxx__xxxxx__x__(attachment.____x_x_x_xx_xxx__x___x_);

                // A null or unchanged path skips the item entirely, including the notification
                // below.
                if (file != null && file != attachment.____x_x_x_xx_xxx__x___x_)
                {
                    // Cuts as many trailing characters as the suffix constant has, without
                    // checking what they are; a 12-character path with a 4-character suffix keeps
                    // its first 8 characters.
                    var newFile = attachment.____x_x_x_xx_xxx__x___x_.Remove(
                        attachment.____x_x_x_xx_xxx__x___x_.Length -
                        _____xx__xx_xxxx__xxx._x_x_xx_x_xx__xx_xx_xx_x.Length);

                    // An existing target is never overwritten: a message is shown and nothing is
                    // copied or deleted.
                    if (File.Exists(newFile))
                    {
                        __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(
                            _xxxxx__xxxxxxx_xx____xx.GetText(
                                Unscramble("", ")\u0001T_!o·\u0018"), 0, false),
                            _xxxxx__xxxxxxx_xx____xx.GetText(
                                Unscramble("", "\u001D4}8g\u000C aè\u00A0\u0005á\u000C"), 1, false));
                    }
                    else
                    {
                        // The delete follows the copy, so if File.Copy throws, the stored file is
                        // kept.
                        File.Copy(file, newFile);
                        File.Delete(attachment.____x_x_x_xx_xxx__x___x_);
                    }

                    var connection = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx;
                    // Runs after either branch above, even when the target already existed.
                    connection._x__x_x_x_x_xxxx_xx_xx__(attachment.___x____xxx___x_x____xxx, attachment.__xxx_x__xxxxxx________x);
                }
            }
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four; each character is then XORed with (seed + 7·i) % 255, which never exceeds 254.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] letters = text.ToCharArray();
            for (int i = 0; i < letters.Length; i++)
            {
                letters[i] = (char)(letters[i] ^ (seed + i * 7) % 255);
            }

            return new string(letters);
        }
    }
}
