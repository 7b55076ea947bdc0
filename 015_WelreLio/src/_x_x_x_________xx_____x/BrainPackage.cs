/*
 * Keeps saved brain packages as files in a packages folder, each named after the package, a
 * separator and a hash of its content. Update gathers the current font, notes style, colors,
 * wallpaper alignment and wallpaper into a hash and repacks the package under a new file name only
 * when that hash changes. Activate goes the other way: it unpacks a package, reads its one-line
 * JSON and applies it to the current settings. Import copies a zip that holds a required entry
 * into the packages folder. GetAll lists that folder, removes packages that share a name, and
 * drops the default package when another package has the same hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;

namespace WelreLio._x_x_x_________xx_____x
{
    /// <summary>
    /// Describes one package file; two instances are equal when their file paths match, so a
    /// freshly built instance can stand for a listed one.
    /// </summary>
    public class BrainPackage
    {
        private string _name;
        /// <summary>
        /// Text after the last Separator in the file name; GetAll compares it to spot equal
        /// content, and GetHashCode parses it as base 16.
        /// </summary>
        private string _hash;
        private string _filePath;
        /// <summary>
        /// Set only by GetAll to mark which listed package matches the caller's selection.
        /// </summary>
        public bool IsSelected;
        /// <summary>
        /// Set only by GetAll on the package whose name equals DefaultName.
        /// </summary>
        public bool IsOriginal;
        public string FilePath => _filePath;
        public string Name => _name;

        /// <summary>
        /// The name is passed in rather than parsed, while the hash comes from the file name, e.g.
        /// "work" + Separator + "1A2B" + extension gives hash "1A2B".
        /// </summary>
        private BrainPackage(string name, string filePath)
        {
            _name = name;
            _filePath = filePath;

            var noE = Path.GetFileNameWithoutExtension(filePath);
            var ind2 = noE.LastIndexOf(Separator, StringComparison.Ordinal);
            // A file name without the separator yields an empty hash.
            _hash = ind2 == -1 ? "" : noE.Substring(ind2 + Separator.Length);
        }

        /// <summary>
        /// Builds a mask from the sum of the key's first four chars, then XORs each char with (mask
        /// + index * 7) % 255; for example, key chars summing to 394 give 139 at index 0 and 146 at
        /// index 1.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char xor = (char)(key[0] +
                              key[1] +
                              key[2] +
                              key[3]);
            char[] chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // The % binds tighter than ^, so only the offset is reduced modulo 255 before the
                // XOR.
                chars[index] = (char)(chars[index] ^ (xor + index * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger
            Log
                = _x__xx_xx_x_xx___x_x_x_.GetLogger(Unscramble(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¿\u009A\u009Clm",
                    ""));

        /// <summary>
        /// Package name that GetAll treats as the original, built-in package.
        /// </summary>
        private static readonly string DefaultName = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("üÖ§¡»¼Ì«\u0082\u0096\u0097hY|~OL\u001EtK68<72\r\u001B\u0002\u0014êìá", ""), 0, false);

        public static BrainPackage LoadDefault() => Load(DefaultName);

        /// <summary>
        /// Splits the package name from the content hash in file names; the constructor,
        /// GetPackageName and Update all depend on it.
        /// </summary>
        private static readonly string Separator = Unscramble("óØÑÞ", "\u0019gjóÁ\r@&xN");

        /// <summary>
        /// The path is derived from the bare name, so Update usually finds it differs from the
        /// hash-named path and writes the package.
        /// </summary>
        public static BrainPackage Load(string name)
        {
            var newERow
                = new BrainPackage(name, __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.___x_x____x__x____xx_x_(name));

            // store the current settings in this package
            newERow.Update();

            return newERow;
        }

        /// <summary>
        /// Captures the current settings and wallpaper, hashes them and, when the hash-named path
        /// differs from the stored one, rewrites the package and makes it current.
        /// </summary>
        public void Update()
        {
            #region set basic values

            // With no name, no file name can be derived, so nothing is captured.
            if (string.IsNullOrEmpty(_name)) return;

            // Only these four settings are stored; anything else in the current settings is not
            // part of the package.
            var s = new WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x_xxx_xx_x_x__xx();
            var settings = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_._xxx_xxx_____x___xxxx_._x_x_x_____xxx____x_xx__;
            s.FontName = settings.___x__x______x___xxx_xx;
            s.MarkdownNotesStyle = settings._x_xxx_xx_x___xx___xxx_x;
            s.ColorDict = settings.____x_x___x__xx_xxx_.____x_xx__x__xxx_x__x_;
            s.WallpaperAlignment = settings._x_xx__xxx_x_x_xxx__x_xx;

            #endregion

            var bg = "";

            // The wallpaper counts only when a path is set and the file exists; a set path with a
            // missing file is logged and then left out of the hash.
            var wallPath = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_.__x__xx_xxx___x_xx____xx(false);
            if (!string.IsNullOrEmpty(wallPath))
            {
                if (File.Exists(wallPath))
                {
                    var wallTarget = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx._xxx____xx__x______xx__(_name);
                    try
                    {
                        // A failed copy is only logged, so the hash below still covers the source
                        // wallpaper even if the package copy is stale.
                        File.Copy(wallPath, wallTarget, true);
                    }
                    catch (Exception
                             xcp)
                    {
                        Log.__xxx_x_xx__xxxxxx_(
                            _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                Unscramble("Éq¶Þ\tÂ¦±\u000B\u0082æ_ï¡½", "Éq¶Þ\tÂ¦±\u000B\u0082æ_ï¡½") +
                                wallTarget +
                                Unscramble("ôöÂ", "9íÅç¨î") +
                                xcp));
                    }

                    var fInfo = new FileInfo(wallPath);
                    // The hash input begins with the file size followed by the signature, e.g. a
                    // 3000-byte file gives "3000" and then 512 decimal integers.
                    bg = fInfo.Length + ReadFileSignature(wallPath, 512);
                }
                else
                    Log._x_______xx_____x___xx(
                        _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                            Unscramble("", "\u001C¼Á³fÕ¾60") +
                            _name +
                            Unscramble("ÂÌ\u0087\u0092gdu7wV\u000C^S2;&8:E", " \u0080¿\u0085;q")));
            }

            var json = JsonConvert.SerializeObject(s);
            bg += json;
            // Equal settings and an equal wallpaper size and signature give the same hash, and so
            // the same file name.
            var jsonHash = ___x_xx___xxxxxxx__x_x_._x__xx_xx_xx__xxxxx__xxx(bg).ToString(Unscramble("Q", "IUq\u0019\u0085"));

            // this is the current filename based on what's inside
            var filename = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.___x_x____x__x____xx_x_(_name + Separator + jsonHash);

            // An unchanged hash means the package on disk already matches, so no file is touched.
            if (_filePath == filename)
            {
                return;
            }


            // The same call Delete makes on the old package file; the package is rewritten only
            // when it returns true.
            if (WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.__x_x_xx____x__x_____x_x(_filePath))
            {
                // The new path is stored before writing, so a failing write leaves the instance
                // pointing at a file that may not exist.
                _filePath = filename;

                // The JSON must be written before the next call, which receives the new file name
                // and the package folder.
                using (var writer = new StreamWriter(__x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx._x_xx_xx_xx____x____xx(_name), false))
                {
                    writer.Write(
                        json); //an exception could be thrown here if there is a problem with acccess to this file.
                }

                var folder = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx._xx_xx__xxxxx_xx_xxxxxxx(_name);
                WelreLio.__x__x_xx_xx_xx___x__x_._x___xxxx______xx_x_xx__._xxxxxxxx__x__x__xx_x__(filename, folder);
                Log.__xx_xx_x___xxxxxx____x(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        Unscramble("üÇÓ\u009D°£·´\u0085ÇÉ", "") +
                        _name +
                        Unscramble("", "åFÕ#.S\u0090Ú\u0086ý")));
                // The same call Activate ends with, so a saved package also becomes the current
                // one.
                WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.___xx_x_x_x_x__x_x_x_x__(__x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.____xxx_____xx___x_xxx_(), true);
            }
            else
            {
                // The old file and the stored path stay as they were.
                Log.__xxx_x_xx__xxxxxx_(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        Unscramble("", "Ë\u0099ÑfJ`\\") +
                        _name +
                        Unscramble("mq::\u0005\u000C\u0001\u0008ç©äÿû\u0085ÃßÞá®¦º¸Ä\u0088\u009D\u008Cml/xrP\u000BP\\`#+99\u0017\u000F\u0015V", "NÛ\u0007\u0019s")));
            }
        }

        /// <summary>
        /// Returns null for a missing file, an unreadable archive or an archive without the
        /// required entry; otherwise it copies the file and returns a package for the copy.
        /// </summary>
        public static BrainPackage Import(string path)
        {
            if (!File.Exists(path)) return null;

            try
            {
                var hasJson = false;

                using (var fs = File.OpenRead(path))
                {
                    using (var zipFile = new ZipFile(fs))
                    {
                        foreach (var o in zipFile)
                        {
                            var zipEntry = (ZipEntry)o;
                            // The entry name must match exactly, case and path included.
                            if (zipEntry.Name == Unscramble("ÀÊÆØî\u00AD½º²", "ê?\u0081ø"))
                            {
                                hasJson = true;
                                break;
                            }
                        }

                        if (!hasJson)
                        {
                            Log.__xxx_x_xx__xxxxxx_(
                                _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                    Unscramble("\u0096\u0088\u009B\u0095\u0097jn1ZmGDZo*,=2pE\"\u001CZåéû÷³ÎØÝ×à¡§¹¹Ã\u008C\u009E\u008Dnc.|r\u0003", "ç\u000C¹2\u001DA®") +
                                    path));
                            // Returning from inside the using blocks still disposes the zip and
                            // the stream.
                            return null;
                        }
                    }
                }
            }
            catch (Exception
                       xcp)
            {
                // Any error while opening or scanning the archive is logged and turned into null.
                Log.__xxx_x_xx__xxxxxx_(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        Unscramble("", "") +
                        path +
                        Unscramble("Ó%IkyDX[_R*qr", "") +
                        xcp));
                return null;
            }

            #region save in packages folder

            // The name is taken from the source file name, with the hash part removed.
            var oName = GetPackageName(path);
            var target
                = Path.Combine(__x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.__xxx_x__x_x___x_xx_(), Path.GetFileName(path));

            // Overwrites a package of the same file name; this copy sits outside the try, so its
            // errors reach the caller.
            File.Copy(path, target, true);
            Log.__xx_xx_x___xxxxxx____x(
                _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                    Unscramble("øÛßá¼§³°\u0081ËÕ", "ù\u0083`Î*") +
                    oName +
                    Unscramble("\u0017\u0017I$?s;\u0005\u000CO\u0010\u000Fëæ²üØÓËÇÒ¢¦ñ¾¶\u008A\u0088Ô\u008Fl*EpzKHG\u001B$&<3;\u0017B", "")));

            #endregion

            // The package is not activated here; ImportDropped does that.
            return new BrainPackage(oName, target);
        }

        /// <summary>
        /// Uses only the first URI; IsPackageDrop is the check that there is exactly one.
        /// </summary>
        public static void ImportDropped(Xwt.ITransferData data) => Import(data.Uris[0].AbsolutePath)?.Activate();

        /// <summary>
        /// Accepts exactly one URI whose extension equals the one GetAll uses to list packages.
        /// </summary>
        public static bool IsPackageDrop(Xwt.ITransferData data)
            => data != null && data.Uris != null && data.Uris.Count() == 1 && Path.GetExtension(data.Uris[0].AbsolutePath) == WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.__xx__xxxxxx___x_x_x_x__;

        /// <summary>
        /// Appends count Int32 values (4 * count bytes) as decimal text with no separators; a file
        /// shorter than that hits end of stream, and the catch then returns an empty string.
        /// </summary>
        private static string ReadFileSignature(string path, int count)
        {
            try
            {
                using (BinaryReader binaryReader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();

                    for (int i = 0; i < count; i++)
                    {
                        builder.Append(binaryReader.ReadInt32().ToString());
                    }

                    binaryReader.Close();

                    return builder.ToString();
                }
            }
            catch
            {
                Log.__xx_xx_x___xxxxxx____x(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        Unscramble("\u0002)!q)D\u0019\u0017\u0018ä§ìüòÂØÈ\u0098Ù¯¡±û", "") +
                        path +
                        Unscramble("u", "þsÝ\u000Bï{Ñ¨\u009A²l")));
                // An empty signature leaves only the file size and the JSON in Update's hash
                // input.
                return "";
            }
        }

        /// <summary>
        /// Strips the extension and then everything from the last Separator on, e.g. "work" +
        /// Separator + "1A2B" + extension gives "work"; a name without the separator is returned
        /// whole.
        /// </summary>
        public static string GetPackageName(
            string path)
        {
            //first remove the extension
            var lastDot = Path.GetFileNameWithoutExtension(path);

            var ind1 = lastDot.LastIndexOf(Separator, StringComparison.Ordinal);
            if (ind1 != -1) lastDot = lastDot.Substring(0, ind1);
            return lastDot;
        }

        /// <summary>
        /// Unpacks the package into its folder, applies its stored settings and wallpaper to the
        /// current settings, saves them, refreshes the graphs and makes the package current.
        /// </summary>
        public void Activate()
        {
            // 1st bring the package contents into its folder
            var folder = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx._xx_xx__xxxxx_xx_xxxxxxx(_name);
            // This must run first, because the JSON and wallpaper read below come from the package
            // folder.
            WelreLio.__x__x_xx_xx_xx___x__x_._x___xxxx______xx_x_xx__.__x_xx__x___xx_____xx_x_(_filePath, folder, false);

            // 2nd read the json file
            var jsonSource = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx._x_xx_xx_xx____x____xx(_name);

            // A package without its JSON file stops activation before any setting is changed.
            if (!File.Exists(jsonSource))
                throw new Exception(
                    Unscramble(
                        "ôÏËØÙí\u0086¾¹»²\u0085\u0091\u0096f01vp\u0006GGT,i6>2\0L\u001A\u0014òáëó½ÐÃ×\u0099º®¾¥¹\u0087Ê\u0085\u0090ejk5zJFT\u0016",
                        "âveá=½«ô"));

            var sr = "";
            using (var reader = new StreamReader(jsonSource))
            {
                // Update writes the JSON in one line, so only the first line is read; an empty
                // file gives null and throws.
                sr = reader.ReadLine(); // only one line
                if (sr == null)
                    throw new Exception(
                        Unscramble(
                            "8\u001B\u001Fìí¡ÚòÅÏæÑ¥ª«ïü\u0080\u008B\u009FØnhz5nFKU\u0018K.(t1\u0011\u0006\u001EW\u0018ìàö",
                            "º[O\u0007YØgñ-\u0003Øòü\u0092Ý«"));
            }

            // The same settings type that Update serializes, so the same four fields come back.
            var basicSettings = JsonConvert.DeserializeObject<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x_xxx_xx_x_x__xx>(sr);

            // apply the settings, with the wallpaper if there is one
            var current = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
            var wallTarget = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx._xxx____xx__x______xx__(_name);

            // When the package has no wallpaper, null is passed, and the settings are applied
            // without one.
            if (File.Exists(wallTarget))
            {
                using (var fileStream = File.OpenRead(wallTarget))
                {
                    current._xxxxxxxxx___x___xx___(basicSettings, fileStream);
                }
            }
            else
            {
                current._xxxxxxxxx___x___xx___(basicSettings, null);
            }

            #region save

            // Saves the applied settings before the graphs are reloaded from them.
            current._xxx_xxx_____x___xxxx_.______xxx_xx_xx____xxx__();

            #endregion

            // reload the graphs
            RefreshGraphs(true, false);
                
            // makes it the current one
            WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.___xx_x_x_x_x__x_x_x_x__(__x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.____xxx_____xx___x_xxx_(), true);
            Log.__xx_xx_x___xxxxxx____x(
                _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                    Unscramble("Òåñ»ÖÁÕÚÛåë", "L\u001F[¿éÇ©[\u008C<") +
                    _name +
                    Unscramble("gg94/C\u000B\u0001\u0008\u0013ïèðµ", "r\u001BV\\É\u007F")));
        }

        /// <summary>
        /// Delete makes the same call on the package file that Update and GetAll treat as success
        /// or failure, but ignores its result here.
        /// </summary>
        public void Delete()
        {
            Log.__xx_xx_x___xxxxxx____x(
                _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                    Unscramble("", "0þd7µ\u001F\u0090M") +
                    _name +
                    Unscramble("ª", "\u0095\\7[OâÑM¦$AÂ\u009D\u001E\u0014cÜ")));
            WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.__x_x_xx____x__x_____x_x(_filePath);
        }

        /// <summary>
        /// Walks the graphs of the current brain; reset first runs an extra call on each, and
        /// closeSameBrainTabs also handles tabs across all windows.
        /// </summary>
        public static void RefreshGraphs(bool reset = false,
            bool closeSameBrainTabs = false)
        {
            // refresh all graphs of the current brain
            var current = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
            foreach (var graph in
                     __x_xxx_xx_x_xxxxxxxx_._xxx___x_x_xx___x____xx.____xxx__x_x__x_xxx__(current._xxx_xxx_____x___xxxx_._x__x__x_____xxxxx____x_))

            {
                // Activate passes true, so the graphs are reset after new settings are applied.
                if (reset)
                {
                    graph._xx_xx__xx___xxxxxx_xx_x._x_xx_x_x_xx______xx__x_(true);
                }

                graph._xx_xx__xx___xxxxxx_xx_x._xx_____x__xx___xx___();
            }

            // close tabs showing the same brain
            if (closeSameBrainTabs)
            {
                foreach (var window in __x_xx__xxxx_x___xxxx__.___x_x_x_xx_xxx__xx_x_x_)
                    foreach (var page in window._x__x_____x____xx_x___x_._xxx_____xx_x_xx_x_xxxxx
                                 ._x_xxxxx_____xx_xx_x___x)
                        if (page.____xx_x____x_x_xx_x____ is _x_xxxxx_xxx_xxx____xxxx view)
                        {
                            var panel = view._xx____x_xxx_xx_x______;
                            // The panel and its member are checked for null before the cast, and
                            // both comparisons with the current brain must hold before the tab is
                            // acted on.
                            if (panel != null && panel._xx_xxx_xx__xx_x______xx != null &&
                                ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)panel._xx_x_xxxxxx_xxx__x_x_xx).______xx_x_x_x_xxxx__x ==
                                current.______xx_x_x_x_xxxx__x)
                                if (((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)panel._xx_x_xxxxxx_xxx__x_x_xx)._xxx_xxx_____x___xxxx_._x__x__x_____xxxxx____x_
                                        .__xxx__xxx_x_x_xxxxx_x_ ==
                                    current._xxx_xxx_____x___xxxx_._x__x__x_____xxxxx____x_
                                        .__xxx__xxx_x_x_xxxxx_x_)
                                    panel._xx_xxx_xx__xx_x______xx._xx______x_xx___xxx__x_x(null, null);
                        }
            }
        }

        /// <summary>
        /// Lists the packages folder, deletes the older of two adjacent files with the same package
        /// name and rescans until none remain, then builds the list with the default package first
        /// unless another package has its hash.
        /// </summary>
        public static BrainPackage[] GetAll(BrainPackage selected)
        {
            Log.__xx_xx_x___xxxxxx____x(
                _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                    Unscramble("°\u009Bry}uE\tD_[() z\r\u0001\u001C\u0002Sª¥", "P¦M³û\u001EM\u009Dñ")));
            var brainDir = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.__xxx_x__x_x___x_xx_();
            List<string> files = null;
            var bOk = false;
            do
            {
                // The pattern ends in the package extension that IsPackageDrop also checks.
                files = Directory
                    .GetFiles(brainDir, Unscramble("n", "}vào\"I\u000Cn") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.__xx__xxxxxx___x_x_x_x__)
                    .ToList();
                files.Sort();
                bOk = true;
                // After sorting, only neighbours are compared, one duplicate per pass.
                for (var i = 0; i < files.Count - 1; i++)
                {
                    var p1 = GetPackageName(files[i]);
                    var p2 = GetPackageName(files[i + 1]);
                    if (p1 == p2)
                    {
                        Log._x_______xx_____x___xx(
                            _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                Unscramble("ÇïýýëÏÃÓ\u009B£é´¢®\u0089\u0085\u0090\u009Bvl0cv@AV\0a", "<9Î?\u0010dbí¾8") +
                                p1));
                        bOk = false;
                        var f1 = new FileInfo(files[i]);
                        var f2 = new FileInfo(files[i + 1]);

                        // Keeps the file written more recently; when both times are equal, the
                        // first one is deleted.
                        var del = f1.LastWriteTime > f2.LastWriteTime ? files[i + 1] : files[i];
                        // A successful delete breaks out so the folder is listed again.
                        if (WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.__x_x_xx____x__x_____x_x(del))
                            break;

                        Log.__xxx_x_xx__xxxxxx_(
                            _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                Unscramble("+\u000E\u0018Zð«öüÌÂÚÐ\u009C§¿¡´¶\u0085\u008C\u0080\u009E#^y}rC\r", "") +
                                p1));
                        // If a duplicate cannot be removed, the whole listing fails as an empty
                        // array.
                        return new BrainPackage[0];
                    }
                }
            } while (!bOk);

            var brains = new List<BrainPackage>();
            BrainPackage original = null;

            for (int i = 0; i < files.Count; i++)
            {
                var newERow = new BrainPackage(GetPackageName(files[i]), files[i]);
                if (selected == null &&
                    i == 0) //If selected is null it sets the first item in list as selected
                    newERow.IsSelected = true;

                // Equality follows the file path, so a caller's package matches the listed file
                // with the same path.
                if (newERow == selected) //if the current obj equals selected set it as selected
                    newERow.IsSelected = true;

                // The default package is held apart, so it can be dropped or placed first.
                if (newERow._name == DefaultName)
                {
                    original = newERow;
                    original.IsOriginal = true;
                }
                else
                    brains.Add(newERow);
            }

            // An equal hash means the same settings and wallpaper, so the default copy adds
            // nothing.
            if (original != null) // if the list holds a package with the same content as the original
                foreach (var eBrain in brains)
                {
                    if (eBrain._hash == original._hash)
                    {
                        if (selected == original)
                            eBrain.IsSelected = true;

                        // Deletes the default package's file and hands its selection to the
                        // matching package.
                        original.Delete();
                        original = null;
                        break;
                    }
                }

            // Otherwise the default package goes first, ahead of the folder's sort order.
            if (original !=
                null) //otherwise add the original at the top of the list
                brains.Insert(0, original);

            return brains.ToArray();
        }

        /// <summary>
        /// Compares only file paths; the name and hash play no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            var ref1 = obj as BrainPackage;
            if (ref1 == null) return false;

            return _filePath == ref1._filePath;
        }

        /// <summary>
        /// Casts to object so the null checks don't call this operator again; a null right side
        /// reaches Equals and gives false.
        /// </summary>
        public static bool operator ==(
            BrainPackage left,
            BrainPackage right)
        {
            if ((object)left == null && (object)right == null)
                return true;

            if ((object)left == null)
                return false;

            return left.Equals(right);
        }

        public static bool operator !=(
            BrainPackage left,
            BrainPackage right)
            => !(left == right);

        /// <summary>
        /// Parses the hash suffix as a base-16 integer, so packages with equal hashes share a hash
        /// code.
        /// </summary>
        public override int GetHashCode() => Convert.ToInt32(_hash, 16);
    }
}
