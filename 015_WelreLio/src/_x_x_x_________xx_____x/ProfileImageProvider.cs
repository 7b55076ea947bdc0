/*
 * Produces a profile image for a user looked up by id, or for an account, and sends both cases
 * through GetImage. GetImage returns a cached image keyed by email plus size, or else a non-empty
 * .jpg from disk, and otherwise falls back to GenerateImage. GenerateImage either draws initials
 * or loads a resource image. Disk loading, or finding no file, also calls
 * _xx_xx_xxxx___x_xx_x_x_x.__xxxxxx_____xxxx_x__xx with a callback that writes a generated image
 * into the cache. imageCache and lastRequestTimes are shared by every method and by those
 * callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x
{
    public class ProfileImageProvider
    {
        readonly Dictionary<string, Image> imageCache =
            new Dictionary<string, Image>();

        /// <summary>
        /// Uses the same keys as imageCache and holds the UTC time a call for that key was last
        /// made, used to space out repeat calls for images already on disk.
        /// </summary>
        Dictionary<string, System.DateTime> lastRequestTimes =
            new Dictionary<string, System.DateTime>();

        public Image GetProfileImage(System.Guid userId, int size,
            System.Action onUpdated)
        {
            // With an empty collection no lookup is tried and the all-null GetImage call is used;
            // SingleOrDefault throws if more than one entry has the same id.
            if (__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.Count > 0)
            {
                WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____ user =
                    __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.SingleOrDefault(
                        candidate => candidate.__x__xx__xx__xx_xxxx__xx == userId);

                // An unknown id gets the same result as an empty collection: GetImage with no
                // email, which ends in GenerateImage.
                if (user != null)
                {
                    return GetImage(user.__xx__xxxxx____x_xxx_x__, user._xx_x__xx_xx___x____, user.___xxxx______xxx__xx____,
                        size, onUpdated);
                }
                else
                {
                    return GetImage(null, null, null, size,
                        onUpdated);
                }
            }
            else
            {
                return GetImage(null, null, null, size,
                    onUpdated);
            }
        }

        public Image GetProfileImage(
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x account,
            System.Action onUpdated)
        {
            // A null account still gets an image at UIConstants.ProfileImageSize rather than null.
            if (account == null)
            {
                return GetImage(null, null, null, UIConstants.ProfileImageSize, onUpdated);
            }

            return GetImage(account.EmailAddress, account.FirstName,
                account.LastName, UIConstants.ProfileImageSize, onUpdated);
        }

        /// <summary>
        /// Sums the first four characters of key into one char, then XORs each text character with
        /// (sum + index * 7) % 255. Because % binds tighter than ^, the modulo is taken before the
        /// XOR. With a sum of 100, index 2 uses (100 + 14) % 255 = 114. Running it twice with the
        /// same key gives the text back.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (keyChar + index * 7) % 255);

            return new string(chars);
        }

        Image GetImage(string email, string firstName,
            string lastName, int size, System.Action onUpdated)
        {
            Image image = null;
            // A null email skips the cache and disk steps and goes straight to GenerateImage.
            if (email != null)
            {
                // A cache hit returns without touching disk or lastRequestTimes.
                if (imageCache.ContainsKey(email + size))
                {
                    image = imageCache[email + size];
                }
                else if (__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.Count > 0)
                {
                    try
                    {
                        // imageId is used both for the file name and as the first argument of the
                        // later call.
                        var imageId = WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx_xxxx___x_xx_x_x_x.__x__x_xx_x_x_xxx_xx_xx_(email);
                        string directory = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.__x_x_xxx_x__x_x_xx____x();
                        // CreateDirectory returns without error when the directory already exists,
                        // so it runs on every miss.
                        System.IO.Directory.CreateDirectory(directory);
                        string filePath = System.IO.Path.Combine(directory,
                            $"{imageId}.jpg");
                        // A zero-length file counts as missing and goes to the branch that calls
                        // the helper without loading from disk.
                        if (System.IO.File.Exists(filePath) && new System.IO.FileInfo(filePath).Length > 0)
                        {
                            image =
                                __x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_.____x___xx_x__x_x____x_x(
                                    filePath, -1, -1)
                                    .WithSize(size);
                            // The disk image is cached before any further call is scheduled, so
                            // the caller gets it now and later hits skip the disk.
                            imageCache[
                                email +
                                size] = image;

                            var hasRequested =
                                lastRequestTimes.Keys.Contains(email +
                                                               size);
                            //only retry every 30 min 
                            if ((hasRequested &&
                                 System.DateTime.UtcNow.Subtract(lastRequestTimes[
                                     email +
                                     size]).TotalMinutes > 30) ||
                                !hasRequested)
                            {
                                // Task.Run keeps the call off the caller's thread; the task is
                                // passed to EnableExceptionLogging rather than awaited.
                                WelreLio.__x__x_xx_xx_xx___x__x_.__xxxx___xxxx__xx_xxx__.
                                    EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                                    {
                                        // Asks for twice the display size, e.g. 96 for 48, and
                                        // passes onUpdated plus a callback that replaces this
                                        // key's cache entry with a GenerateImage result.
                                        WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx_xxxx___x_xx_x_x_x.
                                            __xxxxxx_____xxxx_x__xx(imageId, filePath, size * 2, onUpdated, () =>
                                            {
                                                imageCache[
                                                        email +
                                                        size] =
                                                    GenerateImage(
                                                        size,
                                                        email,
                                                        firstName,
                                                        lastName);
                                            });
                                        // The timestamp is written inside the task, after the call
                                        // returns.
                                        lastRequestTimes[
                                            email + size] =
                                            System.DateTime.UtcNow;
                                    }));
                            }
                        }
                        else
                        {
                            //do not wait on this
                            WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx_xxxx___x_xx_x_x_x.
                                __xxxxxx_____xxxx_x__xx(imageId, filePath, size * 2, onUpdated,
                                    () =>
                                    {
                                        // Same callback as in the branch above: it overwrites
                                        // whatever is cached for this key with a generated image.
                                        imageCache[
                                                email +
                                                size] =
                                            GenerateImage(
                                                size,
                                                email,
                                                firstName,
                                                lastName);
                                    });
                            // Records the time of this call for the key, in UTC like the check
                            // above.
                            lastRequestTimes[email + size] =
                                System.DateTime.UtcNow;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure in the block, from the id lookup to file loading, is logged
                        // with the email, message and full exception text. image stays null, so
                        // the generated fallback below is returned.
                        Logger.__xxx_x_xx__xxxxxx_(
                            WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                Decode("EkxtzB\r@Tb%?6:E\r\u0005\u001Bõéý¶ûËÙ\u0092", "í´001&<") + email +
                                Decode("ÏÛÝ", "") + ex.Message + Decode("Åø", "") + $"{ex}"),
                            74);
                    }
                }
            }

            // Reached with a null image when there is no email, the collection is empty, the file
            // is missing or an exception occurred. GenerateImage also caches under email plus
            // size, so the next call for that key returns the entry from the cache check until a
            // callback replaces it.
            if (image == null)
            {
                image = GenerateImage(size, email,
                    firstName,
                    lastName);
            }

            return image;
        }

        /// <summary>
        /// Returns a cached image or, on a miss, loads one with
        /// ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x passing true, resizes it and stores it;
        /// keys are Decode results with the size appended.
        /// </summary>
        public Image GetDefaultImage(int size)
        {
            Image image;
            if (imageCache.ContainsKey(Decode("ÌÈÍÔÐ", "") +
                                       size))
            {
                image = imageCache[Decode("", "ÏYoGþî´v") +
                                   size];
            }
            else
            {
                // The chained assignment stores the resized image in the cache and returns that
                // same instance.
                image = imageCache[Decode("", "") +
                                   size] =
                    ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(Decode("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u0087½º\u0081\u008B¯\u0083\u009Dpj`7PII", "\u0091õn-í"), true)
                        .WithSize(size);
            }

            return image;
        }

        //local generation
        public Image GenerateImage(int size, string email,
            string firstName, string lastName)
        {
            // A missing email is replaced by a Decode result so that a cache key can still be
            // formed.
            if (string.IsNullOrEmpty(email))
            {
                email = Decode("èóóÁÙÛÚ", "");
            }

            Image image;
            string initials;
            // Initials need both names: if either is null or empty they are "", otherwise they are
            // the upper-cased first letters, e.g. "ann" and "bell" give "AB".
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
            {
                initials = "";
            }
            else
            {
                initials = firstName.ToUpper()[0].ToString() +
                           lastName.ToUpper()[0];
            }

            // A cached entry wins even if the names differ from those used to create it.
            if (imageCache.ContainsKey(email + size))
            {
                image = imageCache[email + size];
            }
            else if (initials == Decode("\\''5%7\u0006", ""))
            {
                // When the initials equal that Decode result, a resource image is loaded with
                // true, resized and cached instead of drawing initials.
                image = imageCache[email + size] =
                    ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(Decode("\u00072\u0004*\u001D\u0017\u0014ê¥ÖüÓÌÚÚÌí\u0083¼¹¸\u0083\u009EÚ¼fdtjvElBZ6(\"y.\u000B\u000B", "{]Z /"), true)
                        .WithSize(size);
            }
            else
            {
                // Every other case, including empty initials, caches and returns a new
                // InitialsImage that draws itself when rendered.
                InitialsImage initialsImage =
                    new InitialsImage(initials, size);
                imageCache[email + size] =
                    initialsImage;
                image = initialsImage;
            }

            return image;
        }

        /// <summary>
        /// Created during type initialization with a name from Decode; only the catch in GetImage
        /// uses it.
        /// </summary>
        static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger =
            WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(
                Decode("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õ·\u009A\u0095\u0085¿pl`zPdQY_\")!", "\u0017>#òa"));
    }
}
