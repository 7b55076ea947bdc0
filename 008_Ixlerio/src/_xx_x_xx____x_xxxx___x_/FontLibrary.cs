/*
 * Keeps one process-wide catalogue of SkiaSharp typefaces and picks the closest one for a
 * requested family, weight, width and slant. The private constructor fills the catalogue from font
 * resources built into the assembly, then from one subdirectory per family under
 * AppPaths.FontsFolder. FindTypeface answers lookups by scoring every loaded typeface and
 * memoising the winner. With loadMissing set, a family that is unknown may instead come from a
 * single cached font file or trigger a background download. Each download callback invalidates
 * LayoutCache and raises FontsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using SkiaSharp;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Text;
using static Ixlerio.utils.IxlerioUtils;
using Ixlerio.workspace;
using Ixlerio.Typography;
using Logging = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace Ixlerio._xx_x_xx____x_xxxx___x_
{
    /// <summary>
    /// All state is per instance but reached through the static Instance, so the static helpers
    /// below all read the same collections.
    /// </summary>
    public class FontLibrary
    {
        /// <summary>
        /// Raised from download callbacks: with false after a whole family archive is extracted and
        /// loaded, with true after a single font file is saved.
        /// </summary>
        public EventHandler<BooleanEventArgs> FontsChanged;

        private static readonly Logging.ILogger Logger = 
            Logging.___x__xxxxxx_x_x_xx_xx.GetLogger("CalsaVia");

        /// <summary>
        /// Prepended to manifest resource names stored in typefacePaths, so GetTypefacePath can
        /// tell embedded entries from file paths by this prefix alone.
        /// </summary>
        private static readonly string ResourcePrefix = Decode("K%4t", "ñK\u0006õP\u0019$");

        /// <summary>
        /// Created eagerly with the class's static state, so the first use of FontLibrary pays for
        /// loading every font.
        /// </summary>
        internal static readonly FontLibrary Instance = 
            new FontLibrary();
        
        /// <summary>
        /// Returned for empty or null family names and used as the starting result when scoring
        /// finds no candidate.
        /// </summary>
        private SKTypeface defaultTypeface;
        /// <summary>
        /// Every typeface FindTypeface can score, in load order: embedded first, then local
        /// folders, so on a tied score the earlier one wins.
        /// </summary>
        private List<SKTypeface> typefaces = new List<SKTypeface>();

        /// <summary>
        /// Known family names; for local fonts this holds the name rebuilt from the folder name,
        /// not the typeface's own FamilyName.
        /// </summary>
        private HashSet<string> familyNames = new HashSet<string>();
        private HashSet<string> embeddedFamilyNames = new HashSet<string>();
        private Dictionary<string, SKTypeface> cachedTypefaces = new Dictionary<string, SKTypeface>();
        /// <summary>
        /// Keyed by the requested family name, while pendingSingleDownloads is keyed by ToSafeName
        /// of it.
        /// </summary>
        private HashSet<string> pendingFamilyDownloads = new HashSet<string>();
        private HashSet<string> pendingSingleDownloads = new HashSet<string>();
        /// <summary>
        /// Maps a loaded typeface to its file path, or to ResourcePrefix plus the resource name for
        /// embedded ones; typefaces not in this map have no path.
        /// </summary>
        private Dictionary<SKTypeface, string> typefacePaths = new Dictionary<SKTypeface, string>();
        
        /// <summary>
        /// loadLock serialises the two loaders; downloadLock guards the missing-font branch of
        /// FindTypeface; matchCache is locked on itself.
        /// </summary>
        private object loadLock = new Object();
        private object downloadLock = new Object();
        private Dictionary<string, SKTypeface> matchCache = new Dictionary<string, SKTypeface>();
        
        private FontLibrary()
        {
            // Set before loading so FindTypeface has a fallback even if no fonts load.
            defaultTypeface = SKTypeface.CreateDefault();
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            
            // Embedded fonts must load first: LoadLocalFonts skips any folder whose name matches
            // an already-known family, so an embedded family wins over a folder of the same name.
            LoadEmbeddedFonts();
            LoadLocalFonts();

            Logger.__x_x_x___x_x____x__x___(
                Decode("f^Y[#)t", "\u0001îÉpÏ") + $"{typefaces.Count}" + 
                Decode("Ó\u009Cmgdd>LB\u0013", "") + $"{stopwatch.ElapsedMilliseconds}");
        }

        /// <summary>
        /// Reads every manifest resource with one of two suffixes, compared case-insensitively,
        /// into the catalogue, recording the family as both known and embedded.
        /// </summary>
        private void LoadEmbeddedFonts()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resourceNames = assembly.GetManifestResourceNames();
            
            lock (loadLock)
            {
                foreach (string fontFile in resourceNames)
                {
                    if (fontFile.EndsWith(Decode("¼íÔÁ", "ÏCü\u0082Å´æ\u001B¡"),
                            StringComparison.InvariantCultureIgnoreCase) ||
                        fontFile.EndsWith(Decode("\u0001YI\"", ""), StringComparison.InvariantCultureIgnoreCase))
                    {
                        Stream stream = assembly.GetManifestResourceStream(fontFile);
                        SKTypeface typeface = SKTypeface.FromStream(stream);
                        typefaces.Add(typeface);
                        familyNames.Add(typeface.FamilyName);
                        embeddedFamilyNames.Add(typeface.FamilyName);
                        // Dictionary.Add throws if the same typeface object is added twice; each
                        // call here creates a new one.
                        typefacePaths.Add(typeface, ResourcePrefix + fontFile);
                        Logger.__x_x_x___x_x____x__x___(
                            Decode("", "\u0088ózæ¯\u0008>ä") + fontFile 
                            + Decode("QU_¤", "\u000F¼ÇÝ6ÃÙ\\kÕ\u001D") + typeface.FamilyName
                            + Decode("º¿ñÈÝÜª½ê", "\u0096Î\u000E%]ã") + $"{typeface.FontWeight}"
                            + Decode("", "åÉ9z\u000EòqÁ\u008D|") + $"{typeface.FontSlant}"
                            + Decode("", "") + $"{typeface.FontWidth}");
                    }
                }
            }
        }

        /// <summary>
        /// Turns an encoded string literal back into text using a key string.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // Keys shorter than four characters leave the value unchanged, so any such pair is
            // already plain text.
            if (key.Length < 4) return value;
            // The seed is the sum of the first four key characters, wrapped to 16 bits by the char
            // cast; later key characters are ignored.
            char seed = (char) (
                key[0] + 
                key[1] + 
                key[2] + 
                key[3]);
            
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255, so position matters; for
                // example with seed 10 the third character (i = 2) is XORed with 24.
                chars[i] = (char) (chars[i] ^ ((int) (seed + i * 7) % 255));
            }
            
            return new string(chars);
        }

        public static Assembly GetAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }
        
        /// <summary>
        /// Loads fonts from AppPaths.FontsFolder, treating each subdirectory name as a family name
        /// written by ToSafeName; does nothing if the folder is absent.
        /// </summary>
        private void LoadLocalFonts()
        {
            if (!System.IO.Directory.Exists( AppPaths.FontsFolder))
                return;

            lock (loadLock)
            {
                foreach (var familyDirectory in System.IO.Directory.EnumerateDirectories(AppPaths.FontsFolder))
                {
                    string fontFamily = Path.GetFileName(familyDirectory);
                    // One reserved directory name is skipped so its contents are never loaded as a
                    // family.
                    if (fontFamily == Decode("`{LXCSN", "Ø^\u0008Ó"))
                        continue;

                    // Folders for families already known are skipped, which lets
                    // DownloadFontFamily rerun this method after extraction and load only the new
                    // folder.
                    if (FamilyNames.Any(familyName => ToSafeName(familyName) == fontFamily))
                        continue;
                    
                    foreach (string fontFile in Directory.EnumerateFiles(familyDirectory))
                    {
                        if (fontFile.EndsWith(Decode("Â\u0087\u008Ed", "jû!eP~<,_É\u009A="),
                                StringComparison.InvariantCultureIgnoreCase) ||
                            fontFile.EndsWith(Decode("ä¾¬¹", ""),
                                StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The family name is rebuilt by turning underscores back into spaces,
                            // so "Open_Sans" becomes "Open Sans".
                            string font = FromSafeName(fontFamily);

                            SKTypeface typeface =
                                SKTypeface.FromStream(File.Open(fontFile, FileMode.Open, FileAccess.Read));
                            typefaces.Add(typeface);
                            familyNames.Add(font);
                            typefacePaths.Add(typeface, Path.GetFullPath(fontFile));
                            Logger.__x_x_x___x_x____x__x___(
                                Decode("<\u0018\u001Fáé÷º", "") + Path.GetFullPath(fontFile) 
                                + Decode("0:>\u0007", ",5-\u0081\u00A09") + font
                                + Decode("7<tOX_W2w", "ð=\u001BËì¬g\u0095\u001Aä") + $"{typeface.FontWeight}"
                                + Decode("s\t\r\t\u0001\u0002G", "") + $"{typeface.FontSlant}"
                                + Decode("", "ê_\u008BîË\u0018´c") + $"{typeface.FontWidth}");

                            // A mismatch means the folder name isn't in ToSafeName form; for
                            // example "Foo-Bar" gives the family "Foo-Bar" but its safe name is
                            // "Foo_Bar", so a warning is logged while the font still loads under
                            // "Foo-Bar".
                            if (ToSafeName(font) != fontFamily)
                            {
                                Logger.__x___x_xxxxx_xxx___xx__(
                                    Decode("ZLDE\u0018Y' =7\u001BI\u001E\u0016\u0013à¬þóÒÅÎÂÞ¬ë¥°\u0094\u008FÎ\u0086\u009Dbn\\xMB\u000ESS1j", "÷Ö¼\u0090h?\u0097ù6ÎÌw") 
                                    + font + Decode("NX\\", "z½òC\u0003j") 
                                    + Path.GetFullPath(fontFile) + Decode("\0", "©ºàèø§ù9ÓrÙ×6\u0087$"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps ASCII letters and digits and maps every other character, including spaces and
        /// non-ASCII letters, to '_'; "Open Sans" becomes "Open_Sans". Different names can map to
        /// the same result.
        /// </summary>
        public static string ToSafeName(string name)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in name)
            {
                if (c >= 'a' && c <= 'z' || 
                    c >= 'A' && c <= 'Z' || 
                    c >= '0' && c <= '9')
                {
                    builder.Append(c);
                }
                else
                {
                    builder.Append('_');
                }
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// Only partly reverses ToSafeName: every '_' becomes a space, and characters that were
        /// replaced are not restored.
        /// </summary>
        public static string FromSafeName(string safeName)
        {
            return safeName.Replace('_', ' ');
        }

        /// <summary>
        /// Downloads a family archive into FontsFolder/&lt;safe name&gt;, then extracts it there,
        /// deletes the archive and reloads local fonts.
        /// </summary>
        private void DownloadFontFamily(string familyName)
        {
            // Marked pending before the request so IsAvailableOrPending, and with it
            // EnsureFontFamily, won't start a second download of the same family.
            pendingFamilyDownloads.Add(familyName);
            string safeName = ToSafeName(familyName);
            string archiveName = safeName + 
                                               Decode("b)3\u0011", "¥õeKÉ");  
            string url = AppPaths.FontsUrl + archiveName;
            
            Logger.__x_x_x___x_x____x__x___(
                Decode("", "Úã\u009ELGÀ") 
                + familyName + Decode("¤íàöÍ\u0087", "\u0091`\u0086\u000CÍà") 
                + url);
            
            string familyDirectory = Path.Combine(
                AppPaths.FontsFolder, 
                safeName);
            string archivePath = Path.Combine(
                familyDirectory, 
                archiveName);

            // The lambda runs when Downloader calls it back; the steps inside assume the archive
            // was written to archivePath.
            Downloader.DownloadFile(url, false, archivePath, () =>
            {
                Logger.__x_x_x___x_x____x__x___(
                    Decode("ÌàáóÈÄÓÝà¨¨õ", "jv\u001D\u008AÁ?¦Aï®ú#¥4") 
                    + familyName 
                    + Decode("\u0083ÉÞÕÏª¨\u00A0¾", ""));
                
                WelreLio.Sys.ZipUtil.
                    Extract(archivePath, familyDirectory, false);
                
                Logger.__x_x_x___x_x____x__x___(
                    Decode("", "") + 
                    familyName + 
                    Decode("Ë\u0086\u0096!", "µC-Å=ö") + 
                    Path.GetFullPath(familyDirectory));
                
                File.Delete(archivePath);
                // The reload picks up the extracted folder because its family isn't in familyNames
                // yet.
                LoadLocalFonts();
                
                // Cleared only after the fonts are loaded, so the family counts as available or
                // pending at every moment in between.
                pendingFamilyDownloads.Remove(familyName);
                LayoutCache.Instance.Invalidate();
                FontsChanged?.Invoke(this, new BooleanEventArgs(false));
            });  
        }

        
        /// <summary>
        /// Builds the path of a single cached font: a fixed subfolder of FontsFolder plus the safe
        /// family name and a suffix.
        /// </summary>
        private static string GetCachedFontPath(string familyName)
        {
            string safeName = ToSafeName(familyName);
            
            return Path.Combine(Path.Combine(
                    AppPaths.FontsFolder, 
                Decode("I %?:8\u0017", "l@\u0098ô%ü6\\n")), 
                safeName + Decode("", "´\tÑW\"\u0005\u000F"));
        }

        /// <summary>
        /// Downloads one font file for a family straight to GetCachedFontPath; unlike a family
        /// download it doesn't add anything to the catalogue.
        /// </summary>
        private void DownloadSingleFont(string familyName)
        {
            string safeName = ToSafeName(familyName);
            pendingSingleDownloads.Add(safeName);
            // The remote name is the safe family name, a separator and FallbackFont.Extension.
            string url = AppPaths.FontsUrl
                                          + safeName 
                                          + Decode("r", "") 
                                          + FallbackFont.Extension;
            
            Logger.__x_x_x___x_x____x__x___(
                Decode("", "þüT\u0013gb\u0014k¦\u009CÃqg") 
                + familyName
                + Decode("\u0008IDR)k", "ÀÉ|!)\u00AD\u001DÈ¤\u0002") 
                + url);
            
            string cachedFontPath =  
                GetCachedFontPath(familyName);

            Downloader.DownloadFile(url, false, cachedFontPath, () =>
            {
                Logger.__x_x_x___x_x____x__x___(
                    Decode("", "`Â°\u0088\u009B") 
                    + familyName 
                    + Decode("", "\u008AÉÑ\u0097º|^h")
                );
                   
                // After the pending mark is cleared, the next FindTypeface call that misses
                // matchCache can load the file through HasCachedFont.
                pendingSingleDownloads.Remove(safeName);
                LayoutCache.Instance.Invalidate();
                FontsChanged?.Invoke(this, new BooleanEventArgs(true));
            });
        }

        /// <summary>
        /// A null name counts as available, so EnsureFontFamily(null) never downloads; an empty
        /// name is not treated this way.
        /// </summary>
        public static bool IsAvailableOrPending(string familyName)
        {
            return familyName == null || 
                   Instance.familyNames.Contains(familyName) ||
                   Instance.pendingFamilyDownloads.Contains(familyName);
        }

        /// <summary>
        /// Both name lists are returned sorted with the default string comparer as new arrays, so
        /// callers can't change the sets.
        /// </summary>
        public static string[] GetEmbeddedFamilyNames()
        {
            List<string> names = 
                Instance.embeddedFamilyNames.ToList();
            names.Sort();
            
            return names.ToArray();
        }
        
        public static string[] GetFamilyNames()
        {
            List<string> names = 
                Instance.familyNames.ToList();
            names.Sort();
            
            return names.ToArray();
        }

        /// <summary>
        /// Unsorted copy used by LoadLocalFonts to match folder names against known families.
        /// </summary>
        internal string[] FamilyNames => familyNames.ToArray();

        private static bool IsSingleDownloadPending(string familyName)
        {
            string safeName = ToSafeName(familyName);
            return Instance.pendingSingleDownloads.Contains(safeName);
        }

        /// <summary>
        /// A file of zero bytes is ignored, so an empty or not yet written file isn't parsed.
        /// </summary>
        private static bool HasCachedFont(string familyName)
        {
            string cachedFontPath = GetCachedFontPath(familyName);
            return File.Exists(cachedFontPath) && 
                   new FileInfo(cachedFontPath).Length > 0;
        }

        public static bool HasFamily(string familyName)
        {
            return Instance.familyNames.Contains(familyName);
        }

        /// <summary>
        /// Starts a whole-family download only when the family is neither loaded nor already
        /// downloading.
        /// </summary>
        internal static void EnsureFontFamily(string familyName)
        {
            if (IsAvailableOrPending(familyName))
                return;

            Instance.DownloadFontFamily(familyName);
        }
        
        /// <summary>
        /// Returns the best loaded match, and with loadMissing may return a single cached font for
        /// an unknown family or start downloading it.
        /// </summary>
        private SKTypeface FindTypeface(string familyName, int weight, int width, 
            SKFontStyleSlant slant, bool loadMissing)
        {
            if (string.IsNullOrEmpty(familyName))
            {
                return defaultTypeface;
            }
            
            // The key includes every argument, loadMissing too, so results for the same style with
            // and without loading are cached separately.
            string cacheKey = 
                familyName + 
                Decode("Â", "ï\u0019 t\u0091¿") + 
                weight + 
                Decode("\u0091", "&\u0005|'\\\u0084'@\u0089!²@¤") + 
                width + 
                Decode("\u0001", ".sWe9ñÍ") +
                slant + 
                Decode("a", "CíO½`Ûg\u0018ÊDX") + 
                loadMissing;
            
            lock(matchCache)
            {
                if (matchCache.ContainsKey(cacheKey))
                    return matchCache[cacheKey];
            }
            
            // This branch runs only for families that are neither loaded nor downloading as a
            // whole family.
            if (loadMissing)
            {
                lock (downloadLock)
                {
                    if (!IsAvailableOrPending(familyName))
                    {
                        // A single font read from the cache earlier is returned as is, without
                        // scoring and without being stored in matchCache.
                        if (cachedTypefaces.ContainsKey(familyName))
                        {
                            return cachedTypefaces[familyName];
                        }

                        if (HasCachedFont(familyName))
                        {
                            string cachedFontPath = 
                                GetCachedFontPath(familyName);
                            
                            try
                            {
                                SKTypeface typeface = 
                                    SKTypeface.FromStream(File.Open(cachedFontPath, FileMode.Open, FileAccess.Read));

                                // If the file can't be parsed, or opening it throws IOException,
                                // the method logs and falls through to scoring loaded typefaces.
                                if (typeface == null)
                                {
                                    Logger.___xx__xx__xx__xx_x_x___(
                                        Decode("\"\n\u001B\u0015åã®áó\u0083ÆÞÙÛæ¹\u00AD«\u0087\u008F\u0091\u0094\u009B&kftO\tV^R l", "¤ýµ\u000C5") + cachedFontPath 
                                        + Decode("Ú", "\u008B+¨\u0095\n$\u00A0Â\\¨"));
                                }
                                else
                                {
                                    Logger.__x_x_x___x_x____x__x___(
                                        Decode("ÓÉÌÐÞ¦é£¶³\u0095\u0080\u0096Údf~c>\u0007", "E72ð\u0015ç¨[r]jt\u000Bö") 
                                        + typeface.FamilyName 
                                        + Decode("Z_ÑèýüÊÝ\u008A", "") + $"{typeface.FontWeight}"
                                        + Decode("8LJLZOx", "ù<!À\u0083") + $"{typeface.FontSlant}"
                                        + Decode("R.éãúý¦", "") + $"{typeface.FontWidth}");

                                    // Cached per family name, so weight, width and slant are
                                    // ignored for fonts loaded this way.
                                    cachedTypefaces[familyName] = typeface;
                                    return typeface;
                                }
                            }
                            catch (IOException)
                            {
                                Logger.___xx__xx__xx__xx_x_x___(
                                    Decode("\u008E®¿±\u0081\u008FÒ\u008Dn(`fxJ\u000BTP,\"n", "") + cachedFontPath 
                                    + Decode("³·\u0081ÌÀÁÓ¨¤³½À\u008A\u008F\u008CÜjdf9BB\u000EVS.:==+\u0003C", "7î»±\u009CöbÊó6"));
                            }
                        }
                        else if (!IsSingleDownloadPending(familyName))
                        {
                            // The download runs in the background; this call still returns a
                            // substitute picked by scoring.
                            Instance.DownloadSingleFont(familyName);
                        }
                    }
                }
            }
            
            // With an empty catalogue the loop never runs and the default typeface is returned.
            var retVal = defaultTypeface;
            float bestScore = -1f;
            
            foreach (var candidate in typefaces)
            {
                // A wrong family costs 100, more than any plausible style difference, so a
                // typeface of the requested family wins whenever one exists.
                float familyPenalty = candidate.FamilyName != familyName ? 1 : 0;
                // One weight step of 100 costs 0.125 before the ×10 factor; for a request of 400,
                // both 300 and 500 score 0.125, but 500 drops to 0.124 below, so the heavier one
                // wins the tie.
                float weightPenalty = Math.Abs(candidate.FontWeight - weight) / 800f;
                
                if (candidate.FontWeight > weight)
                {
                    weightPenalty -= 0.001f;
                }
                
                // Width is divided by 8 and later weighted ×20, so one width step costs 2.5.
                float widthPenalty =
                    Math.Abs(candidate.FontWidth - width) / 8f;
                float slantPenalty = 0;
                // Upright against italic or oblique costs 20 after weighting; italic against
                // oblique costs only 0.2.
                if (candidate.FontSlant != slant)
                {
                    if (slant == SKFontStyleSlant.Upright ||
                        candidate.FontSlant == SKFontStyleSlant.Upright)
                    {
                        slantPenalty = 1f;
                    }
                    else
                    {
                        slantPenalty = 0.01f;
                    }
                }


                float score = familyPenalty * 100f
                                              + weightPenalty * 10f
                                              + widthPenalty * 20f
                                              + slantPenalty * 20f;
                // The -1 check accepts the first candidate; the strict comparison keeps the
                // earlier typeface on equal scores.
                if (bestScore == -1f || bestScore > score)
                {
                    bestScore = score;
                    retVal = candidate;
                }
            }
            
            // Later calls with the same key return this result from the memo without scoring
            // again.
            lock (matchCache)
            {
                matchCache[cacheKey] = retVal;
            }
            
            return retVal;
        }

        internal static SKTypeface GetTypeface(string familyName, int weight, int width,
            SKFontStyleSlant slant, bool loadMissing)
        {
            return Instance.FindTypeface(familyName, weight,
                width, slant, loadMissing);
        }

        /// <summary>
        /// Resolves a typeface as FindTypeface does and reports where it came from; the default
        /// typeface and fonts from the single-font cache aren't in typefacePaths, so they give
        /// null.
        /// </summary>
        public static string GetTypefacePath(string familyName, int weight, int width,
            SKFontStyleSlant slant, bool loadMissing, out bool isEmbedded)
        {
            SKTypeface typeface = Instance.FindTypeface(familyName, weight,
                width, slant, loadMissing);

            if (Instance.typefacePaths.ContainsKey(typeface))
            {
                string path = Instance.typefacePaths[typeface];
                // Embedded entries return the bare manifest resource name with the prefix removed;
                // others return the full file path.
                if (path.StartsWith(ResourcePrefix))
                {
                    isEmbedded = true;
                    return path.Substring(ResourcePrefix.Length);
                }
                else
                {
                    isEmbedded = false;
                    return path;
                }
            }
            
            isEmbedded = false;
            return null;
        }
    }
}
