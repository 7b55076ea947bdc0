/*
 * Supplies avatar images for users: an image file on disk named from a hash of the user's email
 * when one exists, otherwise a generated initials badge or a stock image. UserAvatarProvider turns
 * a user id or user object into email and names, then serves images from one in-memory dictionary
 * keyed by email plus size. That dictionary is filled from disk, by a refresh helper that is given
 * the hash, path and doubled size, or by GetInitialsAvatar. refreshTimes limits how often each key
 * is refreshed, and InitialsAvatarImage draws the generated badge; ImageConstants holds shared
 * sizes, ratios and limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._xxx_x_xxx_xxxxxxxx_x_;
using WelreLio.Data._xx___x_____x_x__;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class ImageConstants
    {
        // Assets section
        public static int DefaultAvatarSize => _x___xx_x_x_xxxxx_x_x__.__x___xxxx_xx_x__xx_x_;

        // Constant section
        public const double Value01 = 5;
        public const double Value02 = 2;
        public const double Value03 = 5;
        public const double Value04 = 5;
        public const double Value05 = 10;
        public const double Value06 = 20;
        public const double Value07 = 15;
        public const double Value08 = 25;
        public const double Value09 = 5;
        public const double Value10 = 3;
        public const double Value11 = 0.5;
        public const double Value12 = 3;
        public const int Value13 = 24;
        public const int Value14 = 24;
        public const int Value15 = 150;
        public const int Value16 = 350;
        public const int Value17 = 300;
        public const int Value18 = 200;
        public const int Value19 = 200;
        public const int Value20 = 22;
        public const int Value21 = 40;
        public const int Value22 = 1;
        public const int Value23 = 1;

        public const double Value24 = 1;
        public const double Value25 = 0.6;
        public const double Value26 = 0.2;
        public const double Value27 = 0.3;
        public static readonly string DecodedText = DecodeString("©miQh@AA","");
        /// <summary>
        /// Quality is 100 when UI testing is enabled at runtime, otherwise 85; being static
        /// readonly, it is fixed when the class is first used.
        /// </summary>
        public static readonly int ImageQuality = global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 100 : 85;
        
        public const int Value28 = 34;
        public const int Value29 = 12;
        public const int Value30 = 325;
        public const int Value31 = 270;
        public const int Value32 = 400;
        public const int Value33 = 300;
        public const int Value34 = 300;
        public const int Value35 = 30;
        public const int Value36 = 130;
        public const int Value37 = 160;


        public const int Value38 = 4;

        public const int Value39 = 4;
        public const int Value40 = 1;

        public static readonly long LargeFileThreshold = 2000000;

        
        public const int Value41 = 24;
        public const int Value42 = 24;
        public const int Value43 = 24;
        public const int Value44 = 1;
        public const double Value45 = 0.8235294117647058;
        public const int Value46 = 14;
        public const int Value47 = 75;
        public const int Value48 = 55;
        public const int Value49 = 22;
        public const int Value50 = 13;
        public const int Value51 = 12;
        public const int Value52 = 16;
        public const int Value53 = 300;
        public const int Value54 = 0;
        public const int Value55 = 17;
        public const int Value56 = 150;
        public const int Value57 = 70;
        public const int Value58 = 65;
        public const int Value59 = 320;
        public const int Value60 = 38;
        public const int Value61 = 500;
        public const int Value62 = 4000;
        public const double Value63 = 0.33;
        public const double Value64 = 0.2;
        public const int Value65 = 250;
        public const int Value66 = 75;
        public const int Value67 = 0;
        public const int Value68 = 5;
        public const float Value69 = 5f;
        public const int Value70 = 180;
        public const int Value71 = 180;
        public const int Value72 = 165;
        public const int Value73 = 150;
        public const int Value74 = 250;
        public const int Value75 = 170;
        public const int Value76 = 250;
        public const int Value77 = 4;
        public const int Value78 = 20;
        public const int Value79 = 200;
        public const byte Value80 = 216;
        public const int Value81 = 10;
        public const float Value82 = 1.2f;

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters; with a seed of 100, index 3 uses mask 121. Applying the same key
        /// twice restores the input, so one routine both encodes and decodes.
        /// </summary>
        private static string DecodeString(string text, string key)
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

    public class UserAvatarProvider
    {
        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Logger = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(DecodeString("",""));
        private readonly Dictionary<string, Xwt.Drawing.Image> imageCache = new();
        /// <summary>
        /// Last time a background refresh was started for each cache key, used to allow at most one
        /// refresh per key every 30 minutes.
        /// </summary>
        private Dictionary<string, DateTime> refreshTimes = new();

        /// <summary>
        /// Produces the avatar image of welrelio user with the given id, scaled to the given size.
        /// </summary>
        public Xwt.Drawing.Image GetAvatar(Guid userId, int size, Action onChanged)
        {
            // Without any entries in this collection no lookup is attempted and an anonymous
            // initials avatar is returned.
            if (__x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.Count > 0)
            {
                // SingleOrDefault yields null when no user has this id and throws if more than one
                // does.
                var user = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.SingleOrDefault(candidate => candidate.__x__x___x_x_x__x_xxx_x_ == userId);

                // Casting to object compares the reference directly, bypassing any overloaded ==
                // on the user type.
                if ((object)user != null)
                {
                    return GetAvatarImage(user._xx_____xx_x_xxxxx_x, user._x__x__xxxx__x___xx_xx_, user._xxxxx_______x____xx__xx, size, onChanged);
                }
                else return GetAvatarImage(null, null, null, size, onChanged);
            }
            return GetAvatarImage(null, null, null, size, onChanged);
        }
        public Xwt.Drawing.Image GetAvatar(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_____x__x___x_xx_x user, Action onChanged)
        {
            // A null user still gets an image, at the default avatar size.
            if ((object)user == null)
            {
                return GetAvatarImage(null, null, null, ImageConstants.DefaultAvatarSize, onChanged);
            }
            return GetAvatarImage(user.EmailAddress, user.FirstName, user.LastName, ImageConstants.DefaultAvatarSize, onChanged);
        }

        private Xwt.Drawing.Image GetAvatarImage(string email, string firstName, string lastName, int size, Action onChanged)
        {
            Xwt.Drawing.Image avatar = null;

            // With no email there is no cache key or file name, so the code falls through to the
            // initials avatar.
            if (email != null)
            {
                if (imageCache.ContainsKey(email + size.ToString()))
                {
                    avatar = imageCache[email + size.ToString()];
                }
                else if (__x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.Count > 0)      
                {
                    try
                    {
                        var emailHash = WelreLio._x_xxx__xx_xxx___.__xx_xxx_xx____xxxx_x__.__x____xx_xx__x__x___(email);

                        var avatarFolder = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx.__xxxxxxxx__xx_x___x_();

                        // The folder must exist before the path is used; CreateDirectory does
                        // nothing if it is already there.
                        Directory.CreateDirectory(avatarFolder);

                        var avatarPath = System.IO.Path.Combine(avatarFolder, emailHash + DecodeString("=jOO", "\u0019Ö°ry·\u008D©AÚQ\u0092ª"));

                        // A zero-length file counts as absent and takes the refresh path instead
                        // of being loaded.
                        if (System.IO.File.Exists(avatarPath) && new FileInfo(avatarPath).Length > 0)
                        {

                            // Loaded with -1 for both dimensions, then scaled to the requested
                            // size before caching.
                            avatar = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xxx_xxxxxxxx_____xx_xx_(avatarPath, -1, -1).WithSize(size);
                            imageCache[email + size.ToString()] = avatar;


                            var wasRefreshed = refreshTimes.Keys.Contains(email + size.ToString());

                            // True when this key was never refreshed or was refreshed more than 30
                            // minutes ago; a refresh 10 minutes old skips this block.
                            if (wasRefreshed && DateTime.UtcNow.Subtract(refreshTimes[email + size.ToString()]).TotalMinutes > 30.0 || !wasRefreshed)
                            {
                                // Runs on the thread pool so returning the cached image is not
                                // delayed; the refresh time is written inside the task after the
                                // helper call.
                                WelreLio._x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x.EnableExceptionLogging(Task.Run(() =>
                                {
                                    // Asks for twice the display size, e.g. 64 for a 32-pixel
                                    // avatar; the last delegate replaces the cache entry with an
                                    // initials avatar.
                                    WelreLio._x_xxx__xx_xxx___.__xx_xxx_xx____xxxx_x__.__x_x_xx____xxx_xx_____x(emailHash, avatarPath, size * 2, onChanged,
                                     (() =>
                                     {
                                         imageCache[email + size.ToString()] = GetInitialsAvatar(size, email, firstName, lastName);
                                     })
                                    ); refreshTimes[email + size.ToString()] = DateTime.UtcNow;
                                }));
                            }
                        }
                        else
                        {
                            // The same refresh helper is called directly here. avatar stays null,
                            // so GetInitialsAvatar below stores an initials badge under this key
                            // until something replaces it.
                            WelreLio._x_xxx__xx_xxx___.__xx_xxx_xx____xxxx_x__.__x_x_xx____xxx_xx_____x(emailHash, avatarPath, size * 2, onChanged,
                                () =>
                                {
                                    imageCache[email + size.ToString()] = GetInitialsAvatar(size, email, firstName, lastName);
                                });
                            refreshTimes[email + size.ToString()] = DateTime.UtcNow;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in hashing, folder creation, loading or refresh is logged
                        // with the email and full exception and then swallowed, so the caller
                        // still gets an initials avatar.
                        Logger._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                            DecodeString("","¥ýmW\u009F") + email + DecodeString("µ±\u0083","\u000Ex(æ¡\u00930x") + ex.Message + DecodeString("/\u0002","") + $"{ex}"
                        ));
                    }
                }
            }

            // Reached on null email, cache miss with an empty collection, missing file, or a
            // caught exception.
            if (avatar == null)
            {
                avatar = GetInitialsAvatar(size, email, firstName, lastName);
            }
            return avatar;
        }

        public Xwt.Drawing.Image GetPlaceholderImage(int size)
        {
            Xwt.Drawing.Image image;
            // Placeholders have their own key prefix plus size, so each size is loaded once and
            // then reused.
            if (imageCache.ContainsKey(DecodeString("7\r\n\u0011\u001B","") + size.ToString()))
            {
                image = imageCache[DecodeString("ëáöýÏ","\u0012ù-NÙ\u0010®/v") + size.ToString()];
            }
            else image = imageCache[DecodeString("Ñ«¨³µ","á\u000EÎþeûÔ") + size.ToString()] = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(DecodeString("\u0010#7\u001B\u0012\u0006\u0007\u001BRÇïâóëÉÝ\u009Aò¯¨·²\u00ADË\u00A0\u009C\u0099ceQa\u007FQMA\u00141&(","ÌÖ\u0094\u000Có\u008A"), true).WithSize(size);

            return image;
        }
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Callable from outside as well; a cached entry for the key wins even if it is a loaded
        /// photo rather than initials.
        /// </summary>
        public Xwt.Drawing.Image GetInitialsAvatar(int size, string email, string firstName, string lastName)
        {
            if (string.IsNullOrEmpty(email))
            {
                // Empty and null emails share one substitute prefix, so all such users share a
                // cache entry per size.
                email = DecodeString("","");
            }
            Xwt.Drawing.Image image;
            // Needs both names: "ada" and "lovelace" give "AL", while a missing first or last name
            // gives an empty string.
            string initials = string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) ? "" : string.Concat(firstName.ToUpper()[0].ToString(), lastName.ToUpper()[0].ToString());
            if (imageCache.ContainsKey(email + size.ToString()))
            {
                image = imageCache[email + size.ToString()];
            }
            else if (initials == DecodeString("\u001F\u001AèèæòÁ","Wà(\u0018Ø"))
            {
                image = imageCache[email + size.ToString()] = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(DecodeString("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨ÊñõÇÛÙÔÿ³\u00AD§»\u0093Æ\u009F\u0098\u009A","pé£æ"), true).WithSize(size);
            }
            else
            {
                image = imageCache[email + size.ToString()] = new InitialsAvatarImage(initials, size);
            }
            return image;
        }
    }

#pragma warning disable MA0048, MA0051, S1192, S1109, S113
    /// <summary>
    /// Generated vector avatar with initials.
    /// </summary>
    internal class InitialsAvatarImage : Xwt.Drawing.DrawingImage
    {
        private string initials;
        Xwt.Size defaultSize;
        public InitialsAvatarImage(string initials, int size)
        {
            this.initials = initials;
            defaultSize = new Xwt.Size(size, size);
        }
        protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle bounds)
        {
            base.OnDraw(context, bounds);
            context.SetColor(Xwt.Drawing.Colors.Gray);
            // Bounds are truncated to whole units, e.g. a width of 32.7 becomes 32, before
            // drawing.
            var area = new Xwt.Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
            // A corner radius equal to the height rounds a square area into a circle.
            context.RoundRectangle(area, area.Height);
            context.Fill();
            context.SetColor(Xwt.Drawing.Colors.White);
            // Text is centered in white at half the height, e.g. 16 for a 32-unit area, over the
            // gray fill.
            __x__x___x_xx_x__xxx__x_.DrawCenteredText(context, null, area, initials, area.Height * 0.5);
        }
        protected override Xwt.Size GetDefaultSize()
        {
            // Both dimensions are the size passed to the constructor, so the badge is square
            // unless drawn into other bounds.
            return defaultSize;
        }
    }
#pragma warning restore MA0048, MA0051, S1192, S1109, S113
}
