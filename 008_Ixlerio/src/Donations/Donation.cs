/*
 * Downloads the text of five donation platform pages over HTTP, keeps each one in a static
 * per-platform cache and turns the cached lines into a filtered, paged, formatted result.
 * FindDonations loads every platform once and logs how long that took. FetchDonationData fetches a
 * platform on demand if it is not cached yet. It then filters the lines by search text and an
 * optional system-line check, skips the requested number of lines and appends at most MaxResults
 * entries. All fixed text comes from Decode, and DonationTabData carries the counts, the formatted
 * text and the raw lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Tools;

namespace Ixlerio.Donations;

public class Donation
{

    /// <summary>
    /// Caps the entries appended per FetchDonationData call, while lines past the cap are still
    /// counted in TotalCount.
    /// </summary>
    public const int MaxResults = 25;
    /// <summary>
    /// Set before the first await, so a second call made while loading is still running returns at
    /// once, before the data is there.
    /// </summary>
    private static bool isLoaded;
    public static async Task FindDonations()
    {
        if (isLoaded)
        {
            return;
        }

        isLoaded = true;
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        // The platforms load one after another, so the logged time is the sum of the five
        // requests.
        await LoadDonationData(DonationPlatform.NicoNico);
        await LoadDonationData(DonationPlatform.TwitterJp);
        await LoadDonationData(DonationPlatform.YouTube);
        await LoadDonationData(DonationPlatform.Booth);
        await LoadDonationData(DonationPlatform.Faq);

        logger.Info(ToolsByBrain.Localization.Get(string.Concat(Decode("ª\u009A\u008Bjg}xDBJ\u0015Z,$%x3\u000F\u001E\0\u0008¢àþ·", "],m26GtzcS\n%C\u0005:R\u0007\0^,\u00DB\u00BF\u00BC\u00A5\u009F\u009A\u00BB\u00C0\u00B3!"), $"{stopwatch.ElapsedMilliseconds}")));
    }
    public static async Task LoadDonationData(DonationPlatform placeParam)
    {
        // Each platform's path is appended to the base URL, and a value outside the five cases
        // requests the base URL alone.
        var placeUrlTail = DonationSettings.BaseUrl;
        var place = placeParam;
        switch (place)
        {
            case DonationPlatform.NicoNico:
                placeUrlTail += DonationUrls.NicoNicoPath;
                break;
            case DonationPlatform.TwitterJp:
                placeUrlTail += DonationUrls.TwitterPath;
                break;
            case DonationPlatform.Booth:
                placeUrlTail += DonationUrls.BoothPath;
                break;
            case DonationPlatform.YouTube:
                placeUrlTail += DonationUrls.YouTubePath;
                break;
            case DonationPlatform.Faq:
                placeUrlTail += DonationUrls.FaqPath;
                break;
        }
        var items = pageTexts;
        var key = placeParam;
        var content = await HttpHelper.GetStringAsync(placeUrlTail, true);
        // Assigning through the indexer replaces any text already cached for this platform.
        items[key] = content;
    }
    public static async Task<DonationTabData> FetchDonationData(
        DonationPlatform place,
        string searchSubString,
        bool filterBySystem,
        string url,
        string textFormat,
        int numberOfLinesToSkip)
    {
        if (url != null && url.Contains(Decode("\u0088", "\t\u001EK\u0010ap²")))
        {
            url = url.Substring(0, url.IndexOf(Decode("Ç", "")));
        }
        var result = new DonationTabData();
        var stringBuilder = new StringBuilder();
        result.TotalCount = 0;
        result.ValidCount = 0;
        result.Skipping = numberOfLinesToSkip;
        // Only a missing key triggers a load, so a platform cached with null text is not fetched
        // again.
        if (!pageTexts.ContainsKey(place))
        {
            await LoadDonationData(place);
        }
        string[] lines;
        var text = pageTexts[place];
        // Null text falls back to the helper's empty lines, and splitting on '\n' alone leaves any
        // '\r' at the end of each line.
        lines = text == null ? DonationTextHelper.EmptyLines() : text.Split(new[] { '\n', });

        // A null or empty url falls back to DefaultAnchor.
        var anchor = string.IsNullOrEmpty(url) ? DefaultAnchor : url;
        var skipped = 0;
        foreach (string line in lines)
        {
            // A search string that is null, empty or only whitespace applies no filter, and
            // matching ignores case using the invariant culture.
            if (searchSubString != null && !string.IsNullOrEmpty(searchSubString.Trim()) &&
                line.IndexOf(searchSubString, StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                continue;
            }
            if (filterBySystem)
            {
                if (!DonationTextHelper.IsSystemLine(line))
                {
                    continue;
                }
            }
            // Counts every line that passes the filters, including skipped ones and those past the
            // cap: with 60 matches and a skip of 25, TotalCount is 60 and ValidCount is 25.
            result.TotalCount++;
            if (skipped < result.Skipping)
            {
                skipped++;
                continue;
            }

            // Uses continue rather than break so that TotalCount keeps counting the remaining
            // matches.
            if (result.ValidCount >= MaxResults)
            {
                continue;
            }

            // Separators go between entries only, never before the first one.
            if (result.ValidCount > 0)
            {
                stringBuilder.Append(Decode("\u0003", "É\u0089¿õ\nLß3t"));
                stringBuilder.Append(Decode("", "\u0008lkHe¡.A\u0001"));
            }
            stringBuilder.Append(line + Decode("ÜÅ\u0087\u008Fzft%=EBXT0ss5<\u0007\u000E\u0011\u0018ºîàøé\u0089ØÛÃ¥ýþûëÖ\u008F\u009CÃ\".4\u001F", "AEqîfÂ\u0018qáz"));
            stringBuilder.Append(anchor);
            stringBuilder.Append(Decode("8!ccgII\u000E\u0018''!\"p\u0002\n\u001F\u0010ìþ´»", "") + line + Decode("+tqICA\0b", "¾RZ¤¡|\u008Boj'") + textFormat + Decode("JFL", "?2Ò$«"));
            // Lines keeps the raw text so that GetLine can map rows back to it.
            result.Lines.Add(line);
            result.ValidCount++;
        }
        result.TextFormated = stringBuilder.ToString();
        return result;
    }
    /// <summary>
    /// The seed is the sum of the key's first four characters cast to char, and each character is
    /// XORed with (seed + 7*i) % 255, so a seed of 100 gives a mask of 114 at i = 2. Characters
    /// after the fourth are ignored, a key shorter than four characters throws
    /// IndexOutOfRangeException, and applying the same key twice gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }
        return new string(chars);
    }
    private static readonly ToolsByBrain.ILogger logger = ToolsByBrain.LogManager.GetLogger(
        Decode("\u001C;\u001F\r].øøê¸ÛËÅÆê¥««¶¨\u008A\u0085\u009F°ek~pn", "NNdd.\t!<!\u0005E\r\u0003\u0006\u0006\tUPYhS_owsuM@JAaTa\u00002"));

    private static readonly string DefaultAnchor =
        Decode("D\u007F{\u0005]FS\"#o4/\u000B\u001C\u001CYæèöµöÖÇÁË\u009F©»±©Â\u0088Ð\u009B\u009F|t4\u007FMN\u001E", "®\u008Coe\u0092µ».;");
    private static Dictionary<DonationPlatform, string> pageTexts = new();

    public class DonationTabData
    {
        public string TextFormated;
        public int TotalCount;
        public int ValidCount;
        public int Skipping;
        /// <summary>
        /// Each line takes three rows, so row 7 returns Lines[2], and rows below 0 or at
        /// 3*Lines.Count or above return null.
        /// </summary>
        public string GetLine(int row)
        {
            if (row < 0 || row >= Lines.Count * 3)
            {
                return null;
            }
            return Lines[row / 3];
        }
        public List<string> Lines = new List<string>();
    }
}
