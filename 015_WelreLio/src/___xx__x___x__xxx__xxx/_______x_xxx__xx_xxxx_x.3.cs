/*
 * A notes view, laid out as a vertical box, that imports source content into a block and writes
 * thoughts into the editor as links. ImportIntoBlock sets up a new block from the view and the
 * editor's settings. It publishes one progress item, updates that item as the import calls back,
 * and marks it completed at the end. The insert path builds text from a thought and a URL.
 * GetThoughtUrl picks between two URL calls by comparing brain ids.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
namespace WelreLio.___xx__x___x__xxx__xxx;

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ixlerio.___x_x__xx_x____xx_x_xx_.__xxx_x__x_xx__xxx_x;
using Ixlerio._x____x_x_xx_xxxx__xxxx;
using Ixlerio.__xxxx__xx__x_xxxxxx___;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x____x_x__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using Xwt;

/// <summary>
/// Notes View
/// </summary>
public partial class _______x_xxx__xx_xxxx_x : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Static, so one logger is shared by every instance of the view.
    /// </summary>
    private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(____xx_x____xx__x_x____("~Y]}4,=5L-\u0015\u0004\u0015ñãã´êÍÕ×ó«¿·ª¥\u0083\u0087\u0081\u0093v", ""));

    private static bool sharedFlag = false;

    private static readonly string FirstPattern = ____xx_x____xx__x_x____("ó\u0099\u0095\u0091\u0090âôÙºÅÜ\u00A0+#PB\u0010\n\u0017h\u0017j\u0016~p\u0004V@M:¯Ïñºøø×\u008BÇì\u0093ÿûä¥Æ´\u0098,nRm)Y\u0006i\tm~\u000Fx\u001A\u0002G\u0017%\u0004²ð¹À\u0092\u0084\u0089ö\u0093\u0083\u00ADþ¼¼\u0093Û\u008BÐ^<>#`\u0005iW\u0010\"\u0016)hR\u001AG)S\u00ADîðìþú\u0082Ùßï\u00A0½¶¹\u0080\u009F¯Õ*R :'d\u0001u[l.\u0012-e\u0019F)I\u00AD¾Ï¸ÚÂ\u0087×åÄò°ù\u0080ÒÄÉ¶Ó@l9}\u007FR\u0004J\u0013\u001E|~c E)\u0017PâÖé\u00ADÝ\u008Aõ\u0085\u0091ú\u008Bü\u009E¾Ë\u008B©\u008028l1C\u0008\u0005DU%5'2<\u0015\u0010\u0019\næôüàúØÌÛßé", "_\u0015ÙaaZÌ~À");

    /// <summary>
    /// Static field initializers in one file run in textual order, so FirstPattern is already set
    /// when this compiles. Moving this line above it would pass null to the Regex constructor,
    /// which throws.
    /// </summary>
    private static readonly Regex FirstRegex = new Regex(FirstPattern, RegexOptions.Compiled);

    /// <summary>
    /// Tuple keys compare by their items, so two separately built (Guid, int) pairs with equal
    /// values find the same entry.
    /// </summary>
    private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> recentCounts = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();

    private static readonly string SecondPattern = ____xx_x____xx__x_x____("w:L( Ù×ÌÊÃ\u008Fðîæé\u0094á²¼\u0090\u008A®Öll\"\u007FpELWJio\u0015eqZ\u000B\\\u001E>«ËÉà\u009AÔ\u009Dì\u008Eèõ²÷\u0087©Â°\u00A0~8n7z\u0018\u0002\u000F\\i-\u0013t&:\u0015A\u0001®Ñ¡µ¦Ç\u0080Òúï\u008F\u008D¬ê\u0098Á¨Ê/0q:xd\u0001ug:y}+\u0001J0BT¹æ£ïÝ\u008EðìÃ\u008C»ä", "d\u000F$Ç{\u0097à");

    /// <summary>
    /// Relies on SecondPattern being declared above it, for the same reason as FirstRegex.
    /// </summary>
    private static readonly Regex SecondRegex = new Regex(SecondPattern, RegexOptions.Compiled);

    /// <summary>
    /// Static, so every instance of the view reads and writes the same entries.
    /// </summary>
    private static Dictionary<Guid, _xx__x_xx_x___x___x_x_x_> cacheById = new Dictionary<Guid, _xx__x_xx_x___x___x_x_x_>();

    private static readonly string EmptyFormat = ____xx_x____xx__x_x____("", "ê\u001Fn_");

    /// <summary>
    /// Builds a block, imports source under name into it, and reports progress as it goes.
    /// onCompleted runs from the completion callback, not when this method returns.
    /// </summary>
    internal void ImportIntoBlock(string name, string source, bool flag, Action onCompleted)
    {
        var block = Ixlerio._x____x_x_xx_xxxx__xxxx.__xx__xxxxxxx__x____x_xx._xxx_xx_x_x___xxxxx(this._xx_x_xxxx___x___xxx__x_());
        // The editor's setting is copied onto the block before organizer settings are applied, so
        // the block is fully set up before the import starts.
        block._____xxxxxx_x__x_xxxx__ = this.__xxx_____xx__x_x___x._____xxxxxx_x__x_xxxx__;
        block._______xxxxx___xx_x_____(this.GetOrganizerSettings(), flag);

        // The progress item starts in Running under Notes and is published right away, so it shows
        // before the first callback arrives.
        var progress = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.__xx__xx_x__xx_______x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx_x____xx__x_x____("jDF\\3\u0002*<(\u000C\u0018_=\u0007öâæïËÇ×çÚ£", ""), 0, false), this.___xx_______xx___xx_x_.___x__xxxxxx____xx___x__, WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Running, WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_.Notes);
        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);

        var options = Ixlerio.__xxxx__xx__x_xxxxxx___._xx__x_xx_xx_x___xx__x_x.___xx_x_x_x__xx____x_(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x_xx_x__xx___xx____, _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xx______xxxxx____);
        // The first delegate reports progress per step, and the second runs once the import
        // finishes.
        block._xxx_xxxx__xxxxxxx_x___x(source, name, ____xxxxxx_xxxx______x_x.__x__xx__xx__x_____xxxx, options, 75, false, delegate (int index, float fraction)
        {
            // The fraction is scaled to a percent and truncated by the cast: 0.42 gives 42, and
            // 0.999 gives 99.
            progress.__x____xx_xx_xx_____x_xx = (int)(fraction * 100f);
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);
            Console.WriteLine(____xx_x____xx__x_x____("\u000C',Q\u001D\u0007öâæïÇÍ\u0090", "n\u008DW\tÄÆh'î«;") + index + ____xx_x____xx__x_x____("\u0010G_\") zI", "g'ÌÔ'l\u001AT") + (fraction * 100f).ToString(____xx_x____xx__x_x____("í\u009B", "ú°ß\u0018Õ[ä")) + ____xx_x____xx__x_x____("^«", "é@ÞrºFY"));
        }, delegate ()
        {
            // The same progress object is reused, so this republish replaces the Running state
            // shown earlier with Completed.
            progress.____xxxxxxx_xxx__x__x___ = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Completed;
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);
            // A null onCompleted is allowed; the ?. skips the call.
            onCompleted?.Invoke();
        });
    }

    /// <summary>
    /// Supplies the editor's organizer settings, which ImportIntoBlock applies to each new block.
    /// </summary>
    internal Ixlerio._x____x_x_xx_xxxx__xxxx.___x___xxxx_x_xxx__x__xx GetOrganizerSettings()
    {
        return this.__xxx_____xx__x_x___x._______x___x__xx____xx__;
    }

    /// <summary>
    /// A null thought is ignored. The format comes from the editor's settings only when its flag is
    /// on. Otherwise the default format stays, and an empty result falls back to plain text.
    /// </summary>
    public void __xxx__x_x_xxxx_x_x_xx_x(___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought, bool plainOnly)
    {
        if (thought is null)
        {
            return;
        }
        string format = EmptyFormat;
        if (this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
        {
            format = _x_x_xxx___x_x__.____xxx___x____x______xx(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, false);
        }
        bool handled;
        if (string.IsNullOrEmpty(format) || plainOnly)
        {
            // The plain path inserts the text that ______xx_x_x__xx_xxx__ builds for the thought.
            this.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(______xx_x_x__xx_xxx__(thought), out handled, false);
            return;
        }
        // The formatted path puts format and the thought's URL between fixed text pieces.
        this.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(____xx_x____xx__x_x____("\u000B", "Ë\u001E\u0099Ìó") + format + ____xx_x____xx__x_x____("\nv", "\u000F×¸·\u008EbßÀZ") + GetThoughtUrl(thought) + ____xx_x____xx__x_x____("\0", "ñpMyp&zL\u000Ed0²\u0013x"), out handled, false);
    }

    /// <summary>
    /// Joins a converted form of the thought's field with its URL, in that order.
    /// </summary>
    public string ______xx_x_x__xx_xxx__(___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought)
    {
        return ____xx_x____xx__x_x____("\t", "OÏ¼vê") + Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx__x____________x__x(thought.__x_xx_x__x_x_xx__x___x, true) + ____xx_x____xx__x_x____(")S", "Ú\u001F6DüºìÎ") + GetThoughtUrl(thought) + ____xx_x____xx__x_x____("\u001A", "(Â\u00162(í\u0097%");
    }

    public string _xx_xxx__x__x_xx_xxx_(long value)
    {
        // Resolves INativeClientUtilities from the service lookup on each call and hands value to
        // it.
        return _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.INativeClientUtilities>().___xxx____xx__x_xx____x_(value);
    }

    private string GetThoughtUrl(___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought)
    {
        string url;
        // When the thought's BrainId matches the id held by ___xx_______xx___xx_x_, the URL is
        // built with null and false. Any other brain gets a value derived from that object and
        // true.
        if (thought.BrainId == this.___xx_______xx___xx_x_.____x____x_xx_xx_x_xxx__)
        {
            url = this.___xx_______xx___xx_x_.__x__x_xxxxx_x__x_xxx__(thought, null, false);
        }
        else
        {
            url = this.___xx_______xx___xx_x_.__x__x_xxxxx_x__x_xxx__(thought, ___x_xx_xx_x__xx______xx.__xx_x_xxxxx_xxxx_x__x_x(this.___xx_______xx___xx_x_), true);
        }
        return url;
    }

    /// <summary>
    /// Holds an id, two floats and the UTC time it was made. All fields are readonly, so nothing
    /// changes after construction.
    /// </summary>
    private class ScoredItem
    {
        public readonly Guid Id;

        public readonly float ValueA;

        public readonly float ValueB;

        public readonly DateTime CreatedUtc;

        public ScoredItem(Guid id, float valueA, float valueB)
        {
            this.CreatedUtc = DateTime.UtcNow;
            this.Id = id;
            this.ValueA = valueA;
            this.ValueB = valueB;
        }
    }

    /// <summary>
    /// Six int-backed values, 0 for First through 5 for Sixth.
    /// </summary>
    private enum Step
    : int
    {
        First, Second, Third, Fourth, Fifth, Sixth
    }

    /// <summary>
    /// Four int-backed values, 0 through 3, visible across the assembly.
    /// </summary>
    internal enum Kind
    : int
    {
        First, Second, Third, Fourth
    }
}
