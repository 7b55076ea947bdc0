/*
 * Supplies per-person images at a requested size. It prefers a copy stored on disk under a name
 * derived from the email address and falls back to a generated placeholder. Both public lookups
 * lead into GetImage, which checks an in-memory cache keyed by email plus size, then the disk
 * file. It starts a refresh through another class when no fetch time is recorded for the key or
 * the last one is over 30 minutes old. When neither cache nor file gives an image, the generator
 * builds a rounded badge with the person's initials, or a bundled resource image, and caches it
 * under the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x;

#nullable enable
public class ________xx__xxx_xxx___x_
{
    /// <summary>
    /// Keyed by the email, or the generator's substitute value, with the size appended: email E at
    /// size 32 gives key E followed by "32". One person can therefore hold several entries, one per
    /// size.
    /// </summary>
    readonly Dictionary<string, Image> _imageCache = new Dictionary<string, Image>();
    /// <summary>
    /// Holds the UTC time recorded right after each fetch call for a cache key; GetImage compares
    /// it with the current time to decide whether a disk copy is stale.
    /// </summary>
    Dictionary<string, DateTime> _fetchTimes = new Dictionary<string, DateTime>();
    /// <summary>
    /// Created once for the type; its name string is decoded from the two literals when the type
    /// initializes.
    /// </summary>
    static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger
        Logger = WelreLio._x__x____xx___x__x_xx_x_
        .__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x
        .GetLogger(Decode("", "\u0035\u00bc\u000b\u001e\u001a\u006b\u00b9"));

    /// <summary>
    /// Looks up the member whose identifier matches userId in the shared collection and passes on
    /// its email and names. A miss or an empty collection yields the placeholder at the given size.
    /// </summary>
    public Image
        _x____xx_x_xx_xx__xx__(Guid userId, int size,
        System.Action onUpdated)
    {
        if (__x_x_____xx___x___xx_xx
                ._xxxxxxx_x___xxxxx____x_.__x_x_xxx____xx___x
                .Count > 0)
        {
            // SingleOrDefault throws InvalidOperationException if two members share an identifier,
            // so identifiers in this collection must be unique.
            var firstOrDefault = __x_x_____xx___x___xx_xx
                ._xxxxxxx_x___xxxxx____x_
                .__x_x_xxx____xx___x
                .SingleOrDefault(member =>
                    member.
                    _x__x__x_x__xx_____x__ ==
                    userId
                );
            if (firstOrDefault != null)
                return GetImage(firstOrDefault._xxx_x_x_____xxxxx___,
                    firstOrDefault.__x__xxxx_x__x_xx_______, firstOrDefault._x_x____x_x__xx_xx__xxxx,
                    size, onUpdated);
            return GetImage(null, null, null, size, onUpdated);
        }

        return GetImage(null, null, null, size, onUpdated);
    }

    /// <summary>
    /// Uses the shared default size from the constants class instead of a caller-supplied size. A
    /// null user gets a placeholder built with no email, which the generator replaces with a fixed
    /// substitute key.
    /// </summary>
    public Image
        _x____xx_x_xx_xx__xx__(WelreLio.garvabex._x____x___x__x__xx_xx__.___xx___xx_x_xxxx__x_x_ user,
        System.Action onUpdated)
    {
        if (user == null)
        {
            return GetImage(null, null, null, _x___x_x__xxx______x_x__.___xx___xx___xxxxx_xx_, onUpdated);
        }

        return GetImage(user.EmailAddress,
            user.FirstName, user.LastName,
            _x___x_x__xxx______x_x__.___xx___xx___xxxxx_xx_, onUpdated);
    }

    /// <summary>
    /// Returns a cached image, then a freshly loaded disk image, then a generated one, in that
    /// order of preference. onUpdated is handed to the fetch routine together with the file name
    /// and path. Disk and fetch are skipped when email is null or the shared member collection is
    /// empty.
    /// </summary>
    Image GetImage(string? email, 
        string? firstName, string? lastName, int size,
        System.Action? onUpdated)
    {
#pragma warning restore

        Image? firstOrDefault = null;
        if (email != null)
        {
            // A cache hit skips the disk and staleness checks, so once a key is cached, later
            // calls for it start no refresh.
            if (_imageCache.ContainsKey(email + size.ToString()))
            {
                firstOrDefault =  _imageCache[email + size.ToString()];
            }

            else if (__x_x_____xx___x___xx_xx
                    ._xxxxxxx_x___xxxxx____x_.__x_x_xxx____xx___x
                    .Count > 0)
            {
                try
                {
                    string fileName = WelreLio.garvabex
                        .___xx__x___x_x__xxx_x__x
                        .____x_xx__xxx_x_x_xxxx_x(email);
                    var directory = __x_x_____xx___x___xx_xx.__x_xx_xxxx_xxxxx__x__x_.__xxxxxxxx__x___x___xx_();
                    // CreateDirectory has no effect when the directory already exists, so it can
                    // run on every miss.
                    System.IO.Directory.CreateDirectory(directory);
                    var filePath = System.IO.Path.Combine(directory, fileName + Decode("b#4\u0006", "ë`\u009F`LG\u0083"));

                    // A zero-length file counts as missing and goes to the fetch branch below.
                    if (System.IO.File.Exists(filePath) && new System.IO.FileInfo(filePath).Length > 0)
                    {
                        var newFile = __x_x_____xx___x___xx_xx
                            .__xx__xx_____xxxx___xx_
                            .__xx___x_xx__x___xx___x(filePath, -1, -1)
                            .WithSize(size);
                        // The disk copy is cached and returned at once; the refresh started below
                        // may later overwrite this entry through its fallback callback.
                        firstOrDefault = _imageCache[email + size.ToString()] = newFile;

                        // Stale means more than 30 minutes since the last recorded fetch: a key
                        // fetched 31 minutes ago is refreshed, one fetched exactly 30 minutes ago
                        // is not.
                        var staleFile = _fetchTimes.ContainsKey(email + size.ToString()) && (DateTime.UtcNow.Subtract(_fetchTimes[email + size.ToString()])).TotalMinutes > 30;
                        if (staleFile || !_fetchTimes.ContainsKey(email + size.ToString()))
                        {
                            // The refresh runs on the thread pool, so this call returns the disk
                            // image without waiting. It requests twice the display size, e.g. 64
                            // for a 32-unit image, and its fallback stores a generated image under
                            // the same key.
                            WelreLio._x__x____xx___x__x_xx_x_
                                .__xx______x__xxx_xx_.EnableExceptionLogging(Task.Run(() =>
                                {
                                    WelreLio.garvabex
                                        .___xx__x___x_x__xxx_x__x
                                        .__xxx_x__xx__x_x__xxxxxx(
                                        fileName, filePath, size * 2, onUpdated,
                                        () =>
                                            _imageCache[email + size.ToString()] =
                                                _xxx_xx__x__xxx_xx___xx( size, email, firstName, lastName)
                                    );
                                    _fetchTimes[email + size.ToString()] = DateTime.UtcNow;
                                }));
                        }
                    }
                    else
                    {
                        // Without a usable file the fetch is called on this thread, and the time
                        // is recorded when the call returns. firstOrDefault stays null here, so
                        // the placeholder below is returned.
                        WelreLio.garvabex
                            .___xx__x___x_x__xxx_x__x
                            .__xxx_x__xx__x_x__xxxxxx(
                            fileName, filePath, size * 2, onUpdated,

                            () => _imageCache[email + size.ToString()] =
                                _xxx_xx__x__xxx_xx___xx(
                                    size, email, firstName, lastName)
                        );
                        _fetchTimes[email + size.ToString()] = DateTime.UtcNow;
                    }

                }
                catch (System.Exception exception)
                {
                    // Exceptions thrown on this thread while naming, creating the directory,
                    // loading or fetching are logged with the email and full exception text and do
                    // not propagate. The method then falls through to the placeholder.
                    Logger
                        .__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_
                            .__xxx__x____xxxx_x_x_xx
                            ._x_x_x_xxx_xxx__xx__x_xx
                            ._xx_x_xx_xxxxx_xxxxx___x(string.Concat(
                                Decode("cMZV$,o\"2D\u0007\u001D\u0018ä§ïãý×ËÃ\u0098Ù©¿ô", "¯Ñï½«ö"), 
                                email, 
                                Decode("Û.*", "{5tÖDªYp\"\tµ\r+J"),
                                exception.Message, 
                                Decode("àß", ""),
                                $"{exception}"), 
                            System.Array.Empty<object>()),
                        73);
                }
            }
        }

        // Reached on a cache miss with no disk image, on a null email, on an empty member
        // collection, or after a caught exception.
        if (firstOrDefault == null)
            firstOrDefault = _xxx_xx__x__xxx_xx___xx(size, email,
                firstName, lastName);
#pragma warning disable  
        return firstOrDefault;
    }

#nullable disable
    /// <summary>
    /// Returns one fixed resource image per size. It loads and resizes the image on first request
    /// and caches it under a decoded key followed by the size.
    /// </summary>
    public Image _____xxxxxx_xx_xxx__x_(int size)
    {
        Image image;
        if (_imageCache.ContainsKey(Decode("ZR'*>", "") + size.ToString()))
        {
            image = _imageCache[Decode("¡Ú½ÚÕÔ¬ËÈ", ":?D0æÏí") + size.ToString()];
        }
        else
        {
            image = _imageCache[Decode("¢º¿\u0082\u0086", "¢÷Çl¦ºöóT\u008CU~¹\u0017³§\u0089") + size.ToString()] = 
                __xxx__xxxxxx_xx_x_xxx._x_xx_x___x___x__xxx_xx_(Decode("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²ïÅÒÙÓ\u0087»µ¯\u0083\u009BÞ\u0087\u0090a", "Ù7Å$\u001B\u0090#y"), true).WithSize(size);
        }

        return image;
    }

    /// <summary>
    /// Builds the placeholder image. An empty email is replaced by a fixed decoded value, so all
    /// such callers share one cache entry per size.
    /// </summary>
    public Image _xxx_xx__x__xxx_xx___xx(int size, string email, string firstName, string lastName)
    {
        if (string.IsNullOrEmpty(email))
        {
            email = Decode("î\u001d\u009c×\u0097ýǪ", "Éæ\u0085\u001ExìX¼¢ó²\u008E÷");
        }

        Image firstOrDefault;
        string imageFilePrefix;
        if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
        {
            imageFilePrefix = "";
        }
        else
        {
            // Initials are the upper-cased first letters: first name "x" and last name "y" give
            // "XY". If either name is null or empty, the prefix stays empty.
            imageFilePrefix = firstName.ToUpper()[0].ToString() + lastName.ToUpper()[0].ToString();
        }

        if (_imageCache.ContainsKey(email + size.ToString()))
        {
            firstOrDefault = _imageCache[email + size.ToString()];
        }
        else if (imageFilePrefix == Decode("qxJN@P#", "Î4ÈJ\u001C"))
        {
            firstOrDefault = _imageCache[email + size.ToString()] =
                __xxx__xxxxxx_xx_x_xxx._x_xx_x___x___x__xxx_xx_(Decode("\u0098»¿£\u009A\u008E\u009F\u0093+HviJ\\@F\u0013\r&3>\u0005\u0014@2\u0019íïãñüçÛÕÏ£»þ§°\u0082", "°Ä 7=\u001D"), true).WithSize(size);
        }
        else
        {
            // Caches the badge under the same key GetImage uses, so a later GetImage call for this
            // email and size is served from the cache.
            firstOrDefault = _imageCache[email + size.ToString()] =
                new DrawingDonutText(imageFilePrefix, size);
        }
        return firstOrDefault;
    }

    /// <summary>
    /// Sums the first four key characters into k, wrapping as a char. It then XORs the character at
    /// position i with (k + 7i) mod 255, so a second pass with the same key restores the input. For
    /// k = 300, positions 0, 1 and 2 use masks 45, 52 and 59.
    /// </summary>
    static System.String Decode(System.String value, System.String key)
    {
        var k = (char)(key[0] + key[1]
            + key[2] + key[3]);
        var s = value.ToCharArray();
        for (var i = 0; i < s.Length; i++)
            s[i] = (char)(s[i] ^ ((k + i * 7) % 255));
        return new string(s);
    }
}

/// <summary>
/// Draws a gray filled rounded shape with white text over it. Its default size is a square whose
/// side is the requested size, while the bounds passed to OnDraw set the area actually drawn.
/// </summary>
class DrawingDonutText : DrawingImage
{
    private string _text;
    private Xwt.Size _size;

    public DrawingDonutText(string text, int size)
    {
        _text = text;
        _size = new Xwt.Size(size, size);
    }

    protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle bounds)
    {
        base.OnDraw(context, bounds);
        context.SetColor(Colors.Gray);
        // Bounds are truncated to whole units before the shape and the text are drawn.
        var rect = new Xwt.Rectangle((int)bounds.X, (int)bounds.Y,
            (int)bounds.Width, (int)bounds.Height);
        context.RoundRectangle(rect, rect.Height);
        context.Fill();
        context.SetColor(Colors.White);
        // Half the rectangle height is passed along with the text, so the text argument scales
        // with the drawn area.
        _________x__xxxx______x._____x____xx_________x_x(context, null,
            rect, _text, rect.Height * .5);
    }

    protected override Xwt.Size GetDefaultSize()
    {
        return _size;
    }
}
#nullable restore
