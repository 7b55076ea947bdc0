/*
 * Loads typefaces from the assembly's manifest resources and from per-family subfolders of
 * AppPaths.FontsFolder into one shared instance. It answers lookups by scoring every loaded
 * typeface against the requested family, weight, width and slant, and caches each answer under a
 * string key. Families that are not loaded are fetched as zip archives, extracted into their
 * folder and rescanned. Fallback fonts are fetched as single files and read lazily on a later
 * lookup. Each finished download calls LayoutCache.Instance.Invalidate and raises FontDownloaded,
 * and the recorded source of each typeface tells callers whether a match came from a resource or a
 * file path.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Sys.Logging;
using WelreLio.Sys;

namespace Ixlerio.Typography;

public class Fonts 
{
    /// <summary>
    /// Static initializers run in textual order, and the constructor run by Instance uses Log, and
    /// ResourcePrefix through LoadEmbeddedFonts, so both must stay declared above Instance.
    /// </summary>
    private static readonly ILogger Log = LogManager.GetLogger(Decode("íÈÎÚì\u009D©§»Ë¸\u008A\u008Agoqt{vX\\H /*", "Ã´¦\u0087À\u0091Æ"));
    private static readonly string ResourcePrefix = Decode("ÑÏÂ\u0082", "");
    internal static readonly Fonts Instance = new();

/// <summary>
/// The argument is false after a full family download and true after a fallback download.
/// </summary>
public EventHandler<FontDownloadedEventArgs> FontDownloaded;

private SKTypeface defaultTypeface;
private List<SKTypeface> typefaces = new();
/// <summary>
/// Embedded fonts add their own internal family name here, while installed fonts add the name
/// derived from their folder.
/// </summary>
private HashSet<string> familyNames = new();
private HashSet<string> embeddedFamilyNames = new();

/// <summary>
/// Keyed by the family name exactly as requested, not by its folder form.
/// </summary>
private Dictionary<string, SKTypeface> fallbackTypefaces = new();

/// <summary>
/// Keyed by family name, whereas downloadingFallbacks is keyed by ToFolderName of the family.
/// </summary>
private HashSet<string> downloadingFonts = new();
private HashSet<string> downloadingFallbacks = new();

/// <summary>
/// Resource entries carry ResourcePrefix in front of the resource name, so GetTypefaceSource can
/// tell them apart from file paths.
/// </summary>
private Dictionary<SKTypeface, string> typefaceSources = new();

private object loadLock = new();
private object fallbackLock = new();

/// <summary>
/// Guarded by locking the dictionary itself rather than loadLock or fallbackLock.
/// </summary>
private Dictionary<string, SKTypeface> matchCache = new();

private Fonts()
{
    // Returned for null or empty family names, and as the match when no typefaces are loaded.
    defaultTypeface = SKTypeface.CreateDefault();

    var stopwatch = new System.Diagnostics.Stopwatch();
    stopwatch.Start();

    // Embedded fonts must load first: LoadInstalledFonts skips any folder matching a family
    // already in familyNames, so an installed copy of an embedded family is ignored.
    LoadEmbeddedFonts();
    LoadInstalledFonts();
    Log.Info(LogMessage.Format(Decode("7`V{p>§Ø\u00031Èò\u000C", "7`V{p>§Ø\u00031Èò\u000C") + typefaces.Count + Decode("t©¢\u0002÷", "t©¢\u0002÷") + stopwatch.ElapsedMilliseconds));
}

private void LoadEmbeddedFonts() 
{
    var assembly = System.Reflection.Assembly.GetExecutingAssembly();
        
    var resourceNames   = assembly.GetManifestResourceNames();

    lock (loadLock)
    {
        foreach (string resourceName in resourceNames) {
            // Only resources ending in one of two suffixes are read, and each is read as the face
            // at index 0 of its stream.
            if (resourceName.EndsWith(Decode("4U\\I", "ÓúWóÇ\u0011yOz"), StringComparison.InvariantCultureIgnoreCase) || resourceName.EndsWith(Decode("^\u0018\nã", "\u009Fùy]h×&\u000BºÄ"), StringComparison.InvariantCultureIgnoreCase)) {
                var typeface = SKTypeface.FromStream(assembly.GetManifestResourceStream(resourceName), 0);
                typefaces.Add(typeface);
                familyNames.Add(typeface.FamilyName);
                embeddedFamilyNames.Add(typeface.FamilyName);

                typefaceSources.Add(typeface, ResourcePrefix + resourceName);

                Log.Info(LogMessage.Format(Decode("¸¸\u0098ÛûÈÅt", "¸¸\u0098ÛûÈÅt") + resourceName + Decode("\u0008¥Ö'¿)w\u0086´\t²", "\u0008¥Ö'¿)w\u0086´\t²") + typeface.FamilyName + Decode("Ðæ#ZH¾m\u0085¼V@", "Ðæ#ZH¾m\u0085¼V@") + typeface.FontWeight + Decode("", "") + typeface.FontSlant + Decode("à\u0090§±¨\u008BÐ", "!ÜüÅÂR\u009CéÜ") + typeface.FontWidth));
            }
        }
    }
}

public static System.Reflection.Assembly GetAssembly() 
{
    return System.Reflection.Assembly.GetExecutingAssembly();
}

private void LoadInstalledFonts()
{
    // A missing fonts folder leaves only embedded fonts, with no error.
    if (!System.IO.Directory.Exists(AppPaths.FontsFolder)) return;
    lock (loadLock)
    {
        foreach (string directory in System.IO.Directory.EnumerateDirectories(AppPaths.FontsFolder))
        {
            var folderName = System.IO.Path.GetFileName(directory);

            if (folderName == Decode("", "__ØEX*óÑ")) continue;

            // Folders already loaded are skipped, which lets DownloadFont call this method again
            // without loading a family twice, since FromFolderName and ToFolderName round-trip
            // folder names made of letters, digits and underscores.
            if (KnownFamilies.Any(family => ToFolderName(family) == folderName)) continue;
                    
            foreach (string filename in System.IO.Directory.EnumerateFiles(directory)) {
                if (filename.EndsWith(Decode("k8'<", ""), StringComparison.InvariantCultureIgnoreCase) || filename.EndsWith(Decode("Y\u0011ñê", "]\"\u0007ð¯\u008D³"), StringComparison.InvariantCultureIgnoreCase)) {
                    // The family name comes from the folder, not from the font file, so every file
                    // in one folder joins the same family.
                    var familyName = FromFolderName(folderName);
                    var typeface = SKTypeface.FromStream(System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read), 0);
                    typefaces.Add(typeface);
                    familyNames.Add(familyName);
                    typefaceSources.Add(typeface, System.IO.Path.GetFullPath(filename));

                    Log.Info(LogMessage.Format(Decode("½\u0097ackq<", "\t\u0090Ú}Ã") + System.IO.Path.GetFullPath(filename) + Decode("ñõÿÄ", "w\\1Ì\u009B_") + familyName + Decode("", "\u009BqUfúddd¸\u001A") + typeface.FontWeight + Decode("", "ê\u008C¸\u000E±¶!×") + typeface.FontSlant + Decode("\u0092î©£º½æ", "2ÁC{¯ò®YÇmEoø½") + typeface.FontWidth));

                    // Warns when the folder name does not round-trip: "Fira-Code" becomes family
                    // "Fira-Code", whose ToFolderName is "Fira_Code", and the skip check above
                    // then never matches that folder.
                    if (ToFolderName(familyName) != folderName) {
                        Log.Warn(LogMessage.Format(Decode("Ggab=BJ_P,>n;=\u000E\u000FQ\u0015\u0016õàõïÁÁ\u0090À×±¤ó©\u0080\u008E\u008A¸\u009Chi3|NZ\u000F", "\u009F3Gæ³FÂõ") + familyName + Decode("¢¤°", "®Z±Ç'\u0005\u0097d\u0095^#L£éG") + System.IO.Path.GetFullPath(filename) + Decode("v", "õ0¶{0»K°±x³á")));
                    }
                }
            }
        }
    }
}

/// <summary>
/// Keeps ASCII letters and digits and turns every other character into '_', so "Open Sans" becomes
/// "Open_Sans". Different names can collide, as "A B" and "A-B" both give "A_B".
/// </summary>
public static string ToFolderName(string familyName) 
{
    var builder = new StringBuilder();

    foreach (var c in familyName)
    {
        if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9')
        {
            builder.Append(c);
        }
        else builder.Append('_');
    }

    return builder.ToString();
}

/// <summary>
/// Reverses ToFolderName only for spaces: "Open_Sans" gives "Open Sans".
/// </summary>
public static string FromFolderName(string folderName) 
{
    return folderName.Replace('_', ' ');
}

private void DownloadFont(string familyName)
{
    // Marked first so that IsAvailableOrDownloading reports true and EnsureFont does not start a
    // second download while this one runs.
    downloadingFonts.Add(familyName);

    string folderName = ToFolderName(familyName);
    string zipName = folderName + Decode("8gM[", "");
    string url = AppPaths.FontsUrl + zipName;

    Log.Info(LogMessage.Format(Decode("ÃáâòÏÅÐÜÖ¨ªô", "") + familyName + Decode("%jauL\u0008", "&\u0084óf") + url));

    var targetFolder = System.IO.Path.Combine(AppPaths.FontsFolder, folderName); 
    // The zip is saved inside the family's own folder and extracted there.
    var zipPath = System.IO.Path.Combine(targetFolder, zipName);
    // The action handed to Downloader extracts the archive, deletes the zip, rescans the installed
    // fonts and only then clears the downloading flag, so the family is in familyNames before it
    // leaves downloadingFonts and EnsureFont sees no gap.
    Downloader.DownloadFile(url, false, zipPath, (() =>
    {
        Log.Info(LogMessage.Format(Decode("UwhHA[Z&i?1~", "") + familyName + Decode("H\u000C\u0019\u0010ôç÷íÅ", "")));
        WelreLio.Sys.ZipUtil.Extract(zipPath, targetFolder, false);
        Log.Info(LogMessage.Format(Decode("nJM2&-!9\u0007J", "") + familyName + Decode("B\u001D\u001FW", "\u008A¤ØZó'Ú¶\u0094") + System.IO.Path.GetFullPath(targetFolder)));
        System.IO.File.Delete(zipPath);

        LoadInstalledFonts();

        downloadingFonts.Remove(familyName);

        LayoutCache.Instance.Invalidate();

        FontDownloaded?.Invoke(this, new(false));
    }));
}

/// <summary>
/// Builds the fallback file path from ToFolderName, so every spelling that maps to the same folder
/// name shares one file.
/// </summary>
private static string GetFallbackPath(string familyName)
{
    string folderName = ToFolderName(familyName);
                
    return System.IO.Path.Combine(System.IO.Path.Combine(AppPaths.FontsFolder, Decode("", "\u008A¤l;z¨")), folderName + Decode("·ÔÓÈ", ""));
}

private void DownloadFallback(string familyName)
{
    string key = ToFolderName(familyName);
    // Keying by folder name makes "Open Sans" and "Open_Sans" share one pending download.
    downloadingFallbacks.Add(key);

    string url = AppPaths.FontsUrl + key + Decode("k", "Æ\u0018)<8?H\u0008") + FallbackFont.Extension;
    Log.Info(LogMessage.Format(Decode("?íþþûñÄÈÚÔ¦è¼·°\u0094\u0087\u0097Ùnn/", "") + familyName + Decode("\u0095Ú±¥¼ø", "\u00838y\u0080¨KõË") + url));

    string targetPath = GetFallbackPath(familyName);
    Downloader.DownloadFile(url, false, targetPath, (() =>
    {
        Log.Info(LogMessage.Format(Decode("\u001B\t\u001A\u001A\u0017íèô·íÄÁÃÖ¤è\u00A0°ý", "éè´×¨õm") + familyName + Decode("", "")));
        downloadingFallbacks.Remove(key);

        LayoutCache.Instance.Invalidate();

        FontDownloaded?.Invoke(this, new(true));
    }));
}

public static bool IsAvailableOrDownloading(string familyName) 
{
    // A null family counts as available, so EnsureFont(null) does nothing.
    return familyName == null || (Instance.familyNames.Contains(familyName) || Instance.downloadingFonts.Contains(familyName));
}

/// <summary>
/// Returns a sorted copy, so callers cannot change the internal set.
/// </summary>
public static string[] GetEmbeddedFamilyNames() 
{
    var names = Instance.embeddedFamilyNames.ToList();
    names.Sort();
    return names.ToArray();
}

public static string[] GetFamilyNames() 
{
    var names = Instance.familyNames.ToList();
    names.Sort();
    return names.ToArray();
}

private static bool IsFallbackDownloading(string familyName)
{
    var key = ToFolderName(familyName);
    return Instance.downloadingFallbacks.Contains(key);
}

private static bool HasFallbackFile(string familyName)
{
    var path = GetFallbackPath(familyName);
    // A zero-length file counts as absent, so FindTypeface downloads it again instead of reading
    // it.
    return System.IO.File.Exists(path) && new System.IO.FileInfo(path).Length > 0;
}

internal static void EnsureFont(string familyName)
{
    // Starts a download only for a family that is neither loaded nor already downloading.
    if (IsAvailableOrDownloading(familyName)) return;
    Instance.DownloadFont(familyName);
}

private SKTypeface FindTypeface(string familyName, int weight, int width, SKFontStyleSlant slant, bool useFallback)
{
    if (string.IsNullOrEmpty(familyName)) return defaultTypeface;

    // Every argument goes into the key, so each distinct request is cached separately.
    string cacheKey = familyName + Decode("v", "þý\u000B!pD´") + weight + Decode("\r", "]\r\u0012Õµ×\u00A0c") + width + Decode("³", "ÍiôÀ\u0015\u000F\n×>æè") + slant + Decode("\u0095", "\u009DcëÝ;+") + useFallback;

    SKTypeface best;
    float bestScore;

    lock (matchCache)
    {
        if (matchCache.ContainsKey(cacheKey)) {                
            return matchCache[cacheKey];
        }
    }

    // The fallback route applies only to families that are neither loaded nor downloading. A
    // fallback already held or read from disk is returned at once without entering matchCache, and
    // otherwise a download is started and the lookup falls through to scoring.
    if (useFallback) {
        lock (fallbackLock)
        {
            if (!IsAvailableOrDownloading(familyName)) {
                if (fallbackTypefaces.ContainsKey(familyName)) {
                    return fallbackTypefaces[familyName];
                }
                else if (HasFallbackFile(familyName)) {
                    string fallbackPath = GetFallbackPath(familyName); 

                    try
                    {
                        var loaded = SKTypeface.FromStream(System.IO.File.Open(fallbackPath, System.IO.FileMode.Open, System.IO.FileAccess.Read), 0);
                        if (loaded == null) {
                            Log.Error(LogMessage.Format(Decode("àÌÝ×§\u00ADð£±Å\u0080\u009C\u009Bf)dnn@JRY$h)$2\tK\u0014\u0010ìâ®", "eD\u0015çg9r") + fallbackPath + Decode("\u0083", "\u0096=À\u0019G²Ä<74")));
                        } else {
                            Log.Info(LogMessage.Format(Decode("", "W\u0011ý\u001D") + loaded.FamilyName + Decode("27I@ETR5r", "") + loaded.FontWeight + Decode("a\u001B#73\u0010Q", "") + loaded.FontSlant + Decode("¶ÊÍÏÆÑú", "") + loaded.FontWidth));
                            fallbackTypefaces[familyName] = loaded;
                            return loaded;
                        }
                    }
                    catch (System.IO.IOException) {
                        Log.Error(LogMessage.Format(Decode("]C@\\RZe8<z\u000E\u0018\n\u0018]ââþü\u0080", "²\u001C]î\u0011·ãÆl") + fallbackPath + Decode("NX\\çåæöóÉÌÐ\u009B¯¨©÷°\u008A\u0098Ó\u0098g)sxsU@VN$f", "z\u0091\u009BÆsCn")));
                    }
                }
                else {
                    if (!IsFallbackDownloading(familyName)) {
                        Instance.DownloadFallback(familyName);
                    }
                }
            }
        }
    }

    best = defaultTypeface;
    bestScore = -1;

    // Lower scores win. A family mismatch adds 100, while a same-family candidate adds at most 10
    // for weight (800/800×10), 20 for width (8/8×20) and 20 for slant, so for weights within
    // 100–900 and widths 1–9 the family always decides. Because of the strict comparison, the
    // earliest candidate wins ties, and embedded fonts come first.
    foreach (var candidate in typefaces)
    {
        float familyScore = candidate.FamilyName == familyName ? 0 : 1;

        float weightScore = Math.Abs(candidate.FontWeight - weight) / 800.0f;
        // At equal distance the heavier face wins: asking for 500 scores 400 at 1.25 and 600 at
        // 1.24.
        if (candidate.FontWeight > weight) weightScore -= 0.001f;

        float widthScore = Math.Abs(candidate.FontWidth - width) / 8.0f;

        float slantScore = 0;
        if (candidate.FontSlant != slant)
        {
            // Upright against italic or oblique adds 20, while italic against oblique adds only
            // 0.2.
            if (slant == SKFontStyleSlant.Upright || candidate.FontSlant == SKFontStyleSlant.Upright)
            {
                slantScore = 1;
            } else slantScore = 0.01f;
        }

        float score = familyScore * 100 + weightScore * 10 + widthScore * 20 + slantScore * 20;
        if (bestScore == -1 || bestScore > score)
        {
            bestScore = score;
            best = candidate;
        }
    }

    lock (matchCache)
    {
        matchCache[cacheKey] = best;
    }
    return best;
}

/// <summary>
/// Returns a snapshot array, so LoadInstalledFonts can test it while the loop adds to familyNames.
/// </summary>
internal string[] KnownFamilies
{
    get
    {
        return familyNames.ToArray();
    }
}

/// <summary>
/// Unlike IsAvailableOrDownloading, this ignores pending downloads, and a null family gives false.
/// </summary>
public static bool HasFamily(string familyName) 
{
    return Instance.familyNames.Contains(familyName);
}

internal static SKTypeface GetTypeface(string familyName, int weight, int width, SKFontStyleSlant slant, bool useFallback)  
{
    return Instance.FindTypeface(familyName, weight, width, slant, useFallback);
}

/// <summary>
/// Returns the resource name with ResourcePrefix removed and isResource set to true, or the full
/// file path. It returns null with false for typefaces that have no recorded source, such as
/// defaultTypeface and the fallback typefaces.
/// </summary>
public static string GetTypefaceSource(string familyName, int weight, int width, SKFontStyleSlant slant, bool useFallback, out bool isResource) 
{
    var typeface = Instance.FindTypeface(familyName, weight, width, slant, useFallback);

    if (Instance.typefaceSources.ContainsKey(typeface)) {
        string source = Instance.typefaceSources[typeface];
        if(source.StartsWith(ResourcePrefix)) {
            isResource = true;
            return source.Substring(ResourcePrefix.Length);
        }
        else {
            isResource = false;
            return source;
        }
    }
    isResource = false;
    return null;
}
/// <summary>
/// The seed is the sum of the key's first four characters. Each character is XORed with (seed + 7i)
/// mod 255, since % binds tighter than ^, so applying the method twice with the same key restores
/// the input.
/// </summary>
private static string Decode(string text, string key)
{
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    }
    return new string(chars);
}
}
