/*
 * Extension methods turn a path ending in a reference suffix into a cache location built from a
 * shortened folder name and the trimmed file name, and can test or delete that file.
 * CachedItemPool keeps items in a cache sized 15, keyed by two Guids read from a source object;
 * missing items are built through the dependency resolver, and removed items are notified through
 * a cache event. AppServices sends both license entry points through one routine that validates
 * the data, copies it into shared static state and may schedule a delayed platform call.
 * ImageLoader picks a decoder by file extension and uses icons for files that are missing or too
 * large.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public static class CachedFileExtensions
    {

        /// <summary>
        /// Uses string.EndsWith(string) without a comparison argument, so the current culture's
        /// rules apply, unlike the OrdinalIgnoreCase checks in ImageLoader.
        /// </summary>
        public static bool IsCachedFileReference(this string path)
        {
            return path.EndsWith(_x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__xxx_xxx____x___xx_xxx_);
        }

        /// <summary>
        /// Checks the resolved location, not the reference path; a plain path comes back unchanged
        /// and is checked as is, and a null result makes File.Exists return false.
        /// </summary>
        public static bool CachedFileExists(this string path)
        {
            return File.Exists(GetCachedFilePath(path));
        }

        /// <summary>
        /// Plain paths pass through unchanged. For a reference, the parent folder name is cut to
        /// its first 8 characters and joined with the file name up to the suffix, and the resolved
        /// service maps that relative name to the returned path. A folder named ProjectAssets
        /// becomes ProjectA.
        /// </summary>
        public static string GetCachedFilePath(this string path)
        {
            if (!path.IsCachedFileReference())
                return path;
            var fileName = Path.GetFileName(path);
            var folderName = Directory.GetParent(path).Name;
            if (folderName.Length > 8)
                folderName = folderName.Remove(8);
            // IndexOf finds the first occurrence, so a suffix that also appears earlier in the
            // name cuts the name there.
            var suffixIndex = fileName.IndexOf(_x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__xxx_xxx____x___xx_xxx_);
            if (suffixIndex == -1)
                return null;
            fileName = Path.Combine(folderName, fileName.Remove(suffixIndex));
            return __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x.Resolve<_x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___xx___xx________xx_x>().__xxx_xxx_x___x_____(fileName);
        }

        public static bool DeleteCachedFile(this string path)
        {
            // Returns false without deleting when the path is not a reference or the resolved file
            // is absent.
            if (!path.IsCachedFileReference() || !File.Exists(path.GetCachedFilePath()))
                return false;
            File.Delete(path.GetCachedFilePath());
            // The path is resolved again after the delete, and true is returned only if the file
            // is really gone.
            return !File.Exists(path.GetCachedFilePath());
        }


    }

    /// <summary>
    /// Reuses items built for a source, so repeated requests for the same pair of ids return the
    /// same instance while it stays cached.
    /// </summary>
    public class CachedItemPool
    {
        private const int CacheSize = 15;

        private readonly _x_xxx__xx_xxx___.IDependencyResolver _resolver;

        /// <summary>
        /// Keys are the (first id, second id) tuples built in GetOrCreate; Tuple compares its parts
        /// by value, so equal Guids find the same entry.
        /// </summary>
        private _x_x_xxx__xx__x_xxx_x___._xxx_xx__xx_____<Tuple<Guid, Guid>, _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_> _cache = new _x_x_xxx__xx__x_xxx_x___._xxx_xx__xx_____<Tuple<Guid, Guid>, _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_>(CachedItemPool.CacheSize, false);

        /// <summary>
        /// The subscription is made once here, so each item the cache reports as removed reaches
        /// OnItemRemoved.
        /// </summary>
        public CachedItemPool(_x_xxx__xx_xxx___.IDependencyResolver resolver) { _resolver = resolver; _cache.___xxx__xxxx__xxx__xx_x_ += OnItemRemoved; }

        public void Clear() { _cache._xx__xx__xxxxx_xxx_x_x_(); }

        /// <summary>
        /// Casts the removed item to the richer interface and calls its method with false; the cast
        /// throws if a foreign item type was ever added.
        /// </summary>
        private void OnItemRemoved(object sender, _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ item) => ((_xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)item)._x__x____xx_xx_____(false);

        /// <summary>
        /// Builds a fresh item through the resolver and initializes it with the source, null and
        /// false; a null source yields false and a null item.
        /// </summary>
        private bool TryCreate(_xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ source, out _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ item)
        {
            if (source is not null)
            {
                item = (_xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_)_resolver._x_xx_x_x_x_____xx______<_xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx>();
                ((_xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)item)._xxx_xx_xxxx_x_x_xx__xx(source, null, false);
                return true;
            }
            else { item = null; return false; }
        }

        /// <summary>
        /// Reads both key parts from source before any null check, then looks up the cache; a miss
        /// creates and stores the item so later calls with the same ids hit the cache.
        /// </summary>
        public _xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ GetOrCreate(_xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ source)
        {
            var secondId = source._x___x__x_xx_xxx_xxxxxx._x_x_x____xxx___xx__x__x;
            var key = Tuple.Create(source._x__x___x___x____xxxx___, secondId);
            var item = _cache._xxxx_xxx__x______xxx__(key);

            if (item is null)
            {
                if (TryCreate(source, out item))
                    _cache._____xxxxxxx__xx_x___x_(key, item);
                else
                    return null;
            }
            return item;
        }

        /// <summary>
        /// Null is ignored; any other item is passed to the cache's removal method.
        /// </summary>
        public void Remove(_xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ item)
        {
            if (item is null) return;
            _cache.__x_____x____x___xx___x_(item);
        }
    }

    public class AppServices : _xxxx__xxx_x___x__xx_xx.___xx_x__xxx__xxx__x_
    {
        private readonly _x_xxx__xx_xxx___.IDependencyResolver _resolver;

        public AppServices(_x_xxx__xx_xxx___.IDependencyResolver resolver) : base(resolver) => _resolver = resolver;

        /// <summary>
        /// Both public entry points call UpdateLicense; a null account selects the path for license
        /// data alone.
        /// </summary>
        public static void ApplyLicense(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_x_xxxxxx_______xxx_ licenseInfo, Guid userId, bool offerRestart) => UpdateLicense(null, licenseInfo, userId, null, offerRestart);

        public static void ApplyAccountLicense(_x_xxx__xx_xxx___.ServiceResults.__x_x___xxxxxxxx___x_xxx account, Guid userId, string accountToken, bool offerRestart) => UpdateLicense(account, account.AccountInfo, userId, accountToken, offerRestart);

        /// <summary>
        /// Does nothing unless the validation call accepts the four license fields.
        /// </summary>
        private static void UpdateLicense(_x_xxx__xx_xxx___.ServiceResults.__x_x___xxxxxxxx___x_xxx account, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_x_xxxxxx_______xxx_ licenseInfo, Guid userId, string accountToken, bool offerRestart)
        {
            if (__x__x_xx__x_x_xx___x_x.__xxxx____x___xxxxx_xx.___x_xxxxx_xxxxxx__xxxx(licenseInfo.LVUntil, licenseInfo.LVer, licenseInfo.AccountType, licenseInfo.LHCheck))
            {
                // The licensed state is captured before the fields are overwritten, so the later
                // check can detect a change from unlicensed to licensed.
                var wasLicensed = __x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_x_xx______xx_xxx_xxx_ = licenseInfo.LVer;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x___xx_xx_x_xxx_______ = licenseInfo.LVUntil;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxxxxx_x_____x__xx___ = licenseInfo.LHCheck;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___x__x__xxx_x_x_____ = licenseInfo.ServicesExpiration;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx_x_____xxx_xxx___x_ = licenseInfo.AccountType;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_xxx_x__xxx_x___x__ = licenseInfo.Message;
                if (account is not null)
                    __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x_x______x_xx_xxx_xx__x(account, userId, accountToken);
                else
                    __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._xxx_x_xx__xxx_x_xxx_x_x(licenseInfo, userId);

                // The follow-up runs only when the state has just become licensed, a second static
                // flag is set, offerRestart is true, and the call given the localized texts
                // returns the text matching the expected option.
                if ((!wasLicensed && __x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx && __x__x_xx__x_x_xx___x_x._x__x_xxx_x_xxxxx_xxx___) & offerRestart && __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("5\u0008äíÊòôÐÂÝ×î\u0092¾²®\u0082\u008E\u0094¼eskvhFN", "\u000E5ý2ú³ëFàá\u0011N\u008E"), 0, false), _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", ""), 1, false), new[] { _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", "Gþ,å"), 0, false), _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", ""), 0, false) }) == _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", ""), 0, false))
                {
                    // The platform call waits one second on a thread-pool thread, so the caller is
                    // not blocked, and EnableExceptionLogging receives the task.
                    _x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x.EnableExceptionLogging(Task.Run(() => { Thread.Sleep(1000); __x__x_xx__x_x_xx___x_x.Platform.___x_xx__xxxx_xx_x_x___(true); }));
                }
            }
        }

        public T Resolve<T>() where T : class => _resolver._x_xx_x_x_x_____xx______<T>();

        /// <summary>
        /// Reads the first four characters of key and adds them into a char seed. Each character i
        /// is XORed with (seed + 7i) % 255, since % binds tighter than ^. For key ABCD the seed is
        /// 266, giving masks 11, 18, 25.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    public class ImageLoader
    {
        /// <summary>
        /// Created once per type; the logger name is decoded at type initialization.
        /// </summary>
        private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(DecodeString("", "&\u009DíS\u00AD<"));

        /// <summary>
        /// Shared by all instances and filled on first use in LoadIcon.
        /// </summary>
        private static Xwt.Drawing.Image _cachedFileIcon;

        /// <summary>
        /// A width or height of -1 means no size was requested.
        /// </summary>
        public Xwt.Drawing.Image LoadImage(string path, int width = -1, int height = -1)
        {
            if (path.EndsWith(DecodeString("[\u000Fõí", ""), StringComparison.OrdinalIgnoreCase))
            {
                // This loader takes the requested size, and its bitmap is disposed once Platform
                // has converted it.
                var bitmap = _x__xx_________xxx___x_.____x__x_x__xx__xxxxx___.__xx_xx__x__xxx_______xx(path, width, height);
                var image = __x__x_xx__x_x_xx___x_x.Platform._x_x_____xxxxx_x__x__x(bitmap);
                bitmap.Dispose();
                return image;
            }
            else if (path.EndsWith(DecodeString("\u000F_JTM", "Äx2±Å»o"), StringComparison.OrdinalIgnoreCase))
            {
                // The decoded path goes through SkiaSharp and is re-encoded as PNG; width and
                // height are not used in this branch.
                Log.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("}\\_S#k!5\u000F\u0010N\u0005\u000Eìéôëì\u0086ÙÛ\u009B®¦±³þ\u0084ÌÝ\u008Dgk`7wHMT_o", "")), 27);

                using (var bitmap = SkiaSharp.SKBitmap.Decode(path))
                {
                    using var stream = new System.IO.MemoryStream();
                    bitmap.Encode(stream, SkiaSharp.SKEncodedImageFormat.Png, 100);
                    // Encode leaves the stream at its end, so it is rewound before Xwt reads it.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);

                    return Xwt.Drawing.Image.FromStream(stream);
                }
            }
            else
            {
                try
                {
                    var image = Xwt.Drawing.Image.FromFile(path);
                    // The image is resized with WithBoxSize only when both dimensions are given;
                    // otherwise its natural size is kept.
                    if (width != -1 && height != -1)
                        return image.WithBoxSize(width, height);
                    return image;
                }
                catch (NotSupportedException)
                {
                    // Runs when Xwt reports the format as unsupported; other exceptions reach the
                    // caller, and a null bitmap makes the method return null.
                    using (var bitmap = _x__xx_________xxx___x_.____x__x_x__xx__xxxxx___.__xx_xx__x__xxx_______xx(path, width, height))
                        if (bitmap is not null) return __x__x_xx__x_x_xx___x_x.Platform._x_x_____xxxxx_x__x__x(bitmap);
                }
            }
            return default;
        }

        public Xwt.Drawing.Image LoadResourceImage(string resourceName)
        {
            // Names with this prefix are loaded from the assembly holding the named type; others
            // use the single-argument FromResource.
            if (resourceName.StartsWith(DecodeString("m(\"\u000C'=\n\u0004_;\u0010ôèº", "v\u0091\u0086ªÞ8êú¦l")))
                return Xwt.Drawing.Image.FromResource(typeof(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_).Assembly, resourceName);
            else
                return Xwt.Drawing.Image.FromResource(resourceName);
        }

        public Xwt.Drawing.Image LoadResourceImage(Assembly assembly, string resourceName) => Xwt.Drawing.Image.FromResource(assembly, resourceName);
        
        /// <summary>
        /// A file of 150,000 bytes loads fully under the default 200,000-byte limit; a 300,000-byte
        /// file or a missing one gets an unsized icon.
        /// </summary>
        public Xwt.Drawing.Image LoadPreview(string path, long maxFileSize = 200000)
        {
            if (File.Exists(path))
            {
                if (new FileInfo(path).Length <= maxFileSize)
                    return LoadImage(path);
            }
            return LoadIcon(path, null);
        }

        /// <summary>
        /// Same algorithm as AppServices.DecodeString, repeated so the class can decode its own
        /// literals.
        /// </summary>
        private static string DecodeString(string encoded, string key) { var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); return new string(chars); }

        /// <summary>
        /// Paths with the reference extension share one cached resource icon; all others ask
        /// Platform for a path-specific icon.
        /// </summary>
        public Xwt.Drawing.Image LoadIcon(string path, int? size)
        {
            if (Path.GetExtension(path) == _x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__xxx_xxx____x___xx_xxx_)
            {
                if (_cachedFileIcon is null)
                    _cachedFileIcon = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x.LoadResourceImage(DecodeString("", ""));
                // WithSize is applied on each request, so the shared icon is never resized itself.
                return size.HasValue ? _cachedFileIcon.WithSize(size.Value) : _cachedFileIcon;
            }
            return __x__x_xx__x_x_xx___x_x.Platform._xxx_x__xxx_xx__x____xx_(path, size);
        }
    }
}
