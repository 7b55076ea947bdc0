/*
 * Checks that the file belonging to an item is present on disk. When the file is missing, it logs
 * the item and its path and passes the brain id and item id to a file service. A settings flag
 * decides which of two boolean properties on the item turns the check on. The path comes from a
 * resolver that the injected factory builds from a context member, so the path depends on the
 * context given in each call. The three dependencies are supplied once through the constructor and
 * never replaced.
 */
namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal sealed class _xxx___xxx_xx_x__x__x__ : _xx__x__x__x_xx__xx_xx_x<global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>
    {
        private readonly global::WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly _xx__x_xx_xxxx_xx___xx _fileService;
        private readonly global::WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_ _settings;
        /// <summary>
        /// Created once for the class from a masked name that Decrypt unmasks when the type is
        /// initialized.
        /// </summary>
        private static readonly global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger _logger =
            global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decrypt("\u008A\u008D\u0089±\u0088c`~9]J^V\u0014\u0005);7\u0014\n\u001F\u0017\u001Eòîúì²÷ËÂÓÌè\u0080½¨\u0091\u0080\u009E\u0090¸oaqZV]QTV()=.%\t\u001B\u00174êÿ÷þÒÎÚÌè¢¹º", ""));
        public _xxx___xxx_xx_x__x__x__(global::WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.IBrainFilePathResolverFactory pathResolverFactory, _xx__x_xx_xxxx_xx___xx fileService, global::WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_ settings)
        {
            _pathResolverFactory = pathResolverFactory;
            _fileService = fileService;
            _settings = settings;
        }
        /// <summary>
        /// Each character is XORed with (seed + 7 × index) mod 255, with seed being the sum of the
        /// key's first four characters. With seed 10, index 0 uses mask 10 and index 1 uses mask
        /// 17.
        /// </summary>
        private static string Decrypt(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) { chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255); } return new string(chars); }
        public override void __xx____x_x_x_x___xx_xx_(_x_x_x__xx____xxxx_ context, global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x item)
        {
            // Starts false, but both branches below overwrite it, so the settings flag alone
            // decides which item property is used.
            bool shouldCheck = false;
            if (_settings._x_x__x_xx_x____xxxxxx)
            {
                shouldCheck = item.__xxx___xx__xx_xxx__xxx;
            }
            else
            {
                shouldCheck = item._xxx_______xx_x___x___x_;
            }
            if (shouldCheck)
            {
                // A new resolver is requested from the factory on each call, using the context
                // member, and is then asked for the path of this item.
                string filePath = _pathResolverFactory.__xxxxxx_xx_xxxx___x__x(context.____x_xxxx_xx_xx___x_xxx).___x_xx__xx_xx__xxx___(item);
                // Only a missing file leads to action. An existing file leaves the item untouched
                // and nothing is logged.
                if (!System.IO.File.Exists(filePath))
                {
                    _logger._x___x_x_xxx_xxx_xxx_x(global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decrypt("\u000C84:F\u000B\u001B\t¢ÈäãÿÆÄÞß¯¼ï", string.Empty) + string.Format(
                    "{0}",
                                       ((global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id) + Decrypt("`)!!|\u0005\u0005\u0004\u0016\u001B¦ìà»ÎÆÓÖÊ¬£½ú", ",R´\r") +
                                                filePath));
                    // The item is cast to two base types to read BrainId and Id, which are passed
                    // together with the context member to the file service.
                    _fileService.____xx_____xxxxxxxx_x_xx(context.____x_xxxx_xx_xx___x_xxx.__xxxx___xx_x_xx__x_x__x, ((global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)item).BrainId,
                                                            ((global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id);
                }
            }
        }
    }
}
