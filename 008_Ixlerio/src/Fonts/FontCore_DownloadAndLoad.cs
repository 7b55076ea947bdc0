/*
 * Loads typefaces from the assembly's embedded font resources and from per-family subfolders of a
 * local font directory, records their family names and origins, and picks the closest match for a
 * requested family, weight, width and slant. The single Instance runs both scans in its
 * constructor, resources first, so a folder whose name matches an already loaded family is
 * skipped. Unknown families are fetched through DownloadFile in one of two ways. EnsureFont
 * downloads a package, extracts it and rescans the folders. LoadTypeface with tryLoad fetches a
 * single file and caches it once it is on disk. Both completion callbacks refresh FontManager and
 * raise OnFontMissingEvent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;
using SkiaSharp;
using System.Reflection;
using WelreLio.Sys.Logging;

namespace Ixlerio.Fonts
{
    public class FontCore_DownloadAndLoad
    {
        /// <summary>
        /// Raised when a download callback finishes: the argument is true after a single font file
        /// and false after an extracted package.
        /// </summary>
        public System.EventHandler< OnFontStateChangedEventArgs> OnFontMissingEvent;

        private SKTypeface _defaultTypeface;
        /// <summary>
        /// Holds resource typefaces first, then folder typefaces in scan order; ties in
        /// LoadTypeface scoring keep the earlier entry.
        /// </summary>
        private List<SKTypeface> _typefaces = new List<SKTypeface>();
        /// <summary>
        /// Holds resource family names plus names derived from folder names, which are not
        /// necessarily the typeface's own FamilyName.
        /// </summary>
        private HashSet<string> _familyNames = new HashSet<string>();
        private HashSet<string> _resFamilyNames = new HashSet<string>();
        /// <summary>
        /// Keyed by the requested family name; these single-file typefaces are not added to
        /// _typefaces, so they are returned only through this cache.
        /// </summary>
        private Dictionary<string, SKTypeface> _typefaceCache = new Dictionary<string, SKTypeface>();
        /// <summary>
        /// Names of packages being downloaded; IsKnownFont counts them as known so EnsureFont does
        /// not start a second download.
        /// </summary>
        private HashSet<string> _downloadingFonts = new HashSet<string>();
        /// <summary>
        /// Keyed by safe name, unlike _downloadingFonts, which is keyed by the raw font name.
        /// </summary>
        private HashSet<string> _downloadingFiles = new HashSet<string>();
        /// <summary>
        /// Maps a typeface to its full file path, or to ResourcePrefix plus the manifest resource
        /// name for embedded fonts.
        /// </summary>
        private Dictionary<SKTypeface, string> _typefacePaths = new Dictionary<SKTypeface, string>();
        private object _loadLock = new object();
        private object _typefaceLock = new object();
        /// <summary>
        /// Private so the static Instance is the only object; the resource scan must run before the
        /// folder scan, whose duplicate check reads the resource family names.
        /// </summary>
        private FontCore_DownloadAndLoad()
        {
            _defaultTypeface = SKTypeface.CreateDefault();
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            InitResFonts();
            InitPersonalFonts();
            Log.Info(LogText.Format(string.Format(Consts.LocaleKeys.Kf_s, _typefaces.Count, stopwatch.ElapsedMilliseconds)), 48);
        }

        /// <summary>
        /// 使用简单的XOR加密方法
        /// </summary>
        static string Crypto(string source, string key)
        {
            // Only the first four key characters are used, and their code sum seeds the mask.
            // Because XOR undoes itself, the same call both encodes and decodes.
            char[] karr = key.ToCharArray();
            int ksum = karr[0] + karr[1] + karr[2] + karr[3];
            char[] sarr = source.ToCharArray();
            for (int i = 0; i < sarr.Length; i++)
            {
                // The % binds tighter than ^, so each char is XORed with (ksum + 7i) mod 255. For
                // a key whose first four codes are 1, 2, 3 and 4, ksum is 10, giving masks of 10
                // at i = 0 and 17 at i = 1.
                sarr[i] = (char)(sarr[i] ^ (ksum + i * 7) % 255);
            }
            return new string(sarr);
        }

        private void InitResFonts()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resourceNames = assembly.GetManifestResourceNames();
            lock (_loadLock)
            {
                foreach (string resourceName in resourceNames)
                {
                    if (resourceName.EndsWith(Consts.Exts.Ttf, StringComparison.InvariantCultureIgnoreCase) ||
                        resourceName.EndsWith(Crypto("v0\u0012\u000B", "W/¿\u0012Ôkï\u0017¬"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Each embedded resource whose name has a matching extension is read as
                        // face index 0 and registered under its own FamilyName, in both name sets.
                        _typefaces.Add(SKTypeface.FromStream(assembly.GetManifestResourceStream(resourceName), 0));
                        _familyNames.Add(_typefaces[_typefaces.Count - 1].FamilyName);
                        _resFamilyNames.Add(_typefaces[_typefaces.Count - 1].FamilyName);
                        // The prefix marks this entry as embedded, so GetTypefacePath can strip it
                        // and report isResource.
                        _typefacePaths.Add(_typefaces[_typefaces.Count - 1], ResourcePrefix + resourceName);

                        Log.Info(LogText.Format(string.Format(Consts.LocaleKeys.EfPrt, resourceName, _typefaces[_typefaces.Count - 1].FamilyName, _typefaces[_typefaces.Count - 1].FontWeight,
                            _typefaces[_typefaces.Count - 1].FontSlant, _typefaces[_typefaces.Count - 1].FontWidth)), 73);
                    }
                }
            }
        }


        public static Assembly GetAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        private void InitPersonalFonts()
        {
            // A missing font directory just leaves only the embedded fonts loaded.
            if (!Directory.Exists(DataSavePath.FontDir)) return;

            lock (_loadLock)
            {
                foreach (string dir in Directory.EnumerateDirectories(DataSavePath.FontDir))
                {
                    string dirInfoName = System.IO.Path.GetFileName(dir);
                    if (dirInfoName == Crypto("òéâæñÁØ", "JDÝ\u0015\u0005\u000BÂ&VQ")) continue;
                    // Because InitResFonts runs first, this also skips folders named after
                    // embedded families. It lets the rescan after a package download add only new
                    // folders.
                    if (this.FamilyNames.Any(familyName => FontCore_DownloadAndLoad.ToSafeName(familyName) == dirInfoName)) continue; // 避免两次加载

                    foreach (string file in Directory.EnumerateFiles(dir))
                    {
                        if (file.EndsWith(Crypto("h9 =", "Ttd\u0019ö0Â'"), StringComparison.InvariantCultureIgnoreCase) ||
                            file.EndsWith(Consts.Exts.Otf, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The family is registered under the folder name with underscores
                            // turned into spaces, not under the typeface's own FamilyName.
                            string fontFamilies = ToFamilyName(dirInfoName);
                            SKTypeface typeface = SKTypeface.FromStream(File.Open(file, FileMode.Open, FileAccess.Read), 0);
                            _typefaces.Add(typeface);
                            _familyNames.Add(fontFamilies);
                            _typefacePaths.Add(typeface, Path.GetFullPath(file));

                            Log.Info(LogText.Format(Crypto("mGNRX k", "_1\u009Có\u000C") + Path.GetFullPath(file) + Crypto("<\u000E\n\u0013", "\u0093Ã)\u009Bô¹ô") + fontFamilies
                                + Crypto("38HCDSS6s", "ê\u0083\u0098\n!") + string.Format("{0}", typeface.FontWeight)
                                + Crypto("Ð¤\u0092gc`!", "8ì´\u0017\u00A0\u00A0IQ9e") + string.Format("{0}", typeface.FontSlant)
                                + Crypto("\u0083ýØÜË®÷", "I\u0095¬\u0018c\u001B") + string.Format("{0}", typeface.FontWidth)), 109);

                            // The warning fires when the typeface's declared family differs from
                            // the one inferred from its folder, for example a folder "My_Font"
                            // holding a file whose family is "Other".
                            if (FontCore_DownloadAndLoad.ToSafeName(fontFamilies) != dirInfoName)
                            {
                                Log.Warn(LogText.Format(string.Format(FontCoreLocaleKeysOld.Cnrptss_file221111,
                                    fontFamilies, Path.GetFullPath(file))), 111);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every char outside ASCII letters and digits becomes '_'. For example, "My Font-1" gives
        /// "My_Font_1", and ToFamilyName turns that back into "My Font 1", so the round trip can
        /// change the name.
        /// </summary>
        public static string ToSafeName(string name)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in name)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
                    builder.Append(c);
                else builder.Append('_');
            }
            return builder.ToString();
        }


        public static string ToFamilyName(string safeName)
        {
            return safeName.Replace('_', ' ');
        }

        /// <summary>
        /// The name is marked as downloading before the request, so IsKnownFont is true until the
        /// callback clears it.
        /// </summary>
        private void DownloadFontPackage(string fontName)
        {
            this._downloadingFonts.Add(fontName);

            string safeName = ToSafeName(fontName);
            string fileName = safeName + Consts.Exts.Ttf;
            string url = DataSavePath.FontUrl + fileName;
            Log.Info(LogText.Format(string.Format(Consts.LocaleKeys.Download_asfn4s, fontName, url)), 151);

            string fontDir = Path.Combine(DataSavePath.FontDir, safeName);
            string target = Path.Combine(fontDir, fileName);
            // On completion the archive is extracted into the family folder and then deleted. The
            // folders are rescanned so the new family joins _typefaces, and only then is the
            // downloading mark cleared.
            DownloadFile.Create(url, false, target, () =>
            {
                Log.Info(LogText.Format(fontName + Crypto("b*?:.\t\t\u0007\u001F", "¶\u0098·;âH")), 155);
                WelreLio.Sys.ZipHelper.Extract(target, fontDir, false);
                Log.Info(LogText.Format(fontName + Crypto("\r@Tb", "\u0093\u0015Q3!Z") + Path.GetFullPath(fontDir)), 158);

                File.Delete(target);
                InitPersonalFonts();
                this._downloadingFonts.Remove(fontName);

                FontManager.Instance.Refresh();

                if (OnFontMissingEvent != null) OnFontMissingEvent(this, new OnFontStateChangedEventArgs(false));
            });
        }

        // 字体文件路径    
        private static string GetFontFilePath(string fontName)
        {
            string safeName = ToSafeName(fontName);
            // Single-file downloads go into a fixed subfolder of the font directory, named by the
            // family's safe name.
            return Path.Combine(Path.Combine(DataSavePath.FontDir, Crypto("\u008Baj~yyP", "M¨c\u009F¯\u009Að")), safeName + Crypto("'dcx", "Í«¦èw\u009C\u0011"));
        }

        private void DownloadFontFile(string fontName)
        {
            string safeName = ToSafeName(fontName);
            this._downloadingFiles.Add(safeName);

            string url = DataSavePath.FontUrl + safeName + Crypto("z", "") + DownloadSettings.FileSuffix;
            Log.Info(LogText.Format(LocaleKeysOld.Dfreqf_s + fontName + Crypto("·ø×ÃÞ\u009A", "¶½þ$@÷\u000ErÍúÎxP") + url), 177);

            string target = GetFontFilePath(fontName);
            // The callback only clears the downloading mark; the file is loaded lazily by the next
            // LoadTypeface call with tryLoad.
            DownloadFile.Create(url, false, target, () =>
            {
                Log.Info(LogText.Format(Crypto("AcdtMGNR\u001D7*?)\u000C\u0002N\u001A\u001A£", "\u0019þ\u0082j}ÛAìã¢a²\u0008,") + fontName + Crypto("*rwrVAQO'", "\r%'°{z")), 181);
                this._downloadingFiles.Remove(safeName);

                FontManager.Instance.Refresh();

                if (OnFontMissingEvent != null) OnFontMissingEvent(this, new OnFontStateChangedEventArgs(true));
            });
        }

        /// <summary>
        /// Null counts as known, so EnsureFont does nothing for it; a package still downloading
        /// also counts as known.
        /// </summary>
        public static bool IsKnownFont(string fontName) => fontName == null || Instance._familyNames.Contains(fontName) || Instance._downloadingFonts.Contains(fontName);


        /// <summary>
        /// Returns a sorted copy, so callers cannot change the stored set.
        /// </summary>
        public static string[] GetResFamilyNames()
        {
            List<string> names = Instance._resFamilyNames.ToList();
            names.Sort();
            return names.ToArray();
        }

        public static string[] GetFamilyNames()
        {
            List<string> names = Instance._familyNames.ToList();
            names.Sort();
            return names.ToArray();
        }

        private static bool IsFileDownloading(string fontName)
        {
            string safeName = ToSafeName(fontName);
            return Instance._downloadingFiles.Contains(safeName);
        }
        
        private static bool FontFileExists(string fontName)
        {
            string path = GetFontFilePath(fontName);
            // A zero-length file counts as absent, so LoadTypeface does not try to open an empty
            // file and keeps waiting for the download instead.
            return File.Exists(path) && new FileInfo(path).Length > 0;
        }

        internal static void EnsureFont(string fontName)
        {
            if (IsKnownFont(fontName)) return;
            FontCore_DownloadAndLoad.Instance.DownloadFontPackage(fontName);
        }

        /**
        * 加载字体
        * 如果字体指定样式不存在则变换样式
        */
        SKTypeface LoadTypeface(string family, int weight, int width,
              SKFontStyleSlant slant, bool tryLoad)
        {
            // This path runs before any lookup or download for a null or empty family.
            if (string.IsNullOrEmpty(family)) return this._defaultTypeface;

            if (tryLoad)
            {
                lock (_typefaceLock)
                {
                    // Only families that are neither loaded nor being fetched as a package get the
                    // cache, then the disk file, then a single-file download, in that order.
                    if (IsKnownFont(family) == false)
                    {
                        if (this._typefaceCache.ContainsKey(family))
                        {
                            return this._typefaceCache[family];
                        }
                        else if (FontFileExists(family))
                        {
                            string path = GetFontFilePath(family);
                            try
                            {
                                SKTypeface typeface = SKTypeface.FromStream(File.Open(path, FileMode.Open, FileAccess.Read), 0);
                                // A null typeface or an IOException is only logged, and control
                                // falls through to the scoring below.
                                if (typeface == null)
                                {
                                    Log.Error(LogText.Format(LocaleKeysOld.Ueilf2_file223
                                        + path + Crypto("\u0006", "\u0088yñ4Õ\u0091$ïÍÄ")), 241);
                                }
                                else
                                {
                                    Log.Info(LogText.Format(string.Format(FontCoreLocaleKeys.Csrpts, typeface.FamilyName,
                                        typeface.FontWeight, typeface.FontSlant, typeface.FontWidth)), 244);

                                    _typefaceCache[family] = typeface;
                                    return typeface;
                                }
                            }
                            catch (IOException)
                            {
                                Log.Error(LogText.Format(LocaleKeysOld.Ksrpirc2_file + path), 249);
                            }
                        }
                        else if (IsFileDownloading(family) == false)
                        {
                            // The download is skipped if one is already running for this safe
                            // name; meanwhile the scoring below returns the nearest loaded face.
                            FontCore_DownloadAndLoad.Instance.DownloadFontFile(family);
                        }
                    }
                }
            }
            // 加载结束
            SKTypeface best = this._defaultTypeface; // 使用内置
            float bestScore = -1;
            foreach (SKTypeface x in _typefaces)
            {
                // A family mismatch costs 100, which outweighs the remaining terms for typical
                // weight and width ranges, so any face of the right family wins.
                float familyScore = (x.FamilyName == family ? 0 : 1);
                float weightScore = Math.Abs((int)x.FontWeight - weight) / 800f;
                // A heavier face wins a tie in distance. For a request of 500, faces of 400 and
                // 600 both score 0.125, but 600 drops to 0.124.
                if (x.FontWeight > weight)
                    weightScore -= 0.001f;
                float widthScore = Math.Abs((int)x.FontWidth - width) / 8f;
                float slantScore = 0;
                // Mixing upright with italic or oblique costs 1 (20 after weighting), while italic
                // against oblique costs only 0.01.
                if (x.FontSlant != slant)
                    if (slant == SKFontStyleSlant.Upright || x.FontSlant == SKFontStyleSlant.Upright)
                        slantScore = 1;
                    else slantScore = 0.01f;
                float score = familyScore * 100 + weightScore * 10 + widthScore * 20 + slantScore * 20;
                // Strict > keeps the first of equal scores, so embedded fonts win ties over folder
                // fonts.
                if (bestScore == -1 || bestScore > score)
                {
                    bestScore = score; best = x;
                }
            }
            return best;
        }

        /// <summary>
        /// Snapshot copy of every registered family name, used by the folder-scan duplicate check.
        /// </summary>
        internal string[] FamilyNames => _familyNames.ToArray();

        /// <summary>
        /// 判断字体是否内置 或 用户字体
        /// </summary>
        public static bool HasFamily(string familyName)
        {
            return FontCore_DownloadAndLoad.Instance._familyNames.Contains(familyName);
        }


        internal static SKTypeface GetTypeface(string family, int weight, int width, SKFontStyleSlant slant,
            bool tryLoad)
        {
            return FontCore_DownloadAndLoad.Instance.LoadTypeface
                (family, weight, width, slant, tryLoad);
        }

        public static string GetTypefacePath(string family, int weight, int width, SKFontStyleSlant slant, bool tryLoad, out bool isResource)
        {
            // Cached single-file typefaces and the default typeface have no entry in
            // _typefacePaths, so for them this returns null with isResource false.
            SKTypeface typeface = FontCore_DownloadAndLoad.Instance.LoadTypeface(family, weight, width, slant, tryLoad);
            if (FontCore_DownloadAndLoad.Instance._typefacePaths.ContainsKey(typeface))
            {
                string path = FontCore_DownloadAndLoad.Instance._typefacePaths[typeface];
                if (path.StartsWith(ResourcePrefix))
                {
                    isResource = true;
                    return path.Substring(ResourcePrefix.Length);
                }
                else
                {
                    isResource = false;
                    return path;
                }
            }
            else
            {
                isResource = false;
                return null;
            }
        }


        /// <summary>
        /// Static fields initialize in textual order, so Log and ResourcePrefix are set before
        /// Instance's constructor runs and uses them.
        /// </summary>
        static readonly ILogger
            Log = LogManager.GetLogger(Crypto("æÑÁ£ç\u0084®®\u0080Â§\u0083rlvv}@\u007FGU3)(3", "AY²`\rp\u0081j"));

        static readonly string ResourcePrefix = Crypto("\u0017\t\0@", "\u0081Ña° \u0015ÅÌÌHÙ«");

        internal static readonly FontCore_DownloadAndLoad Instance = new FontCore_DownloadAndLoad();

    }
}
