/*
 * Fetches and stores website icons for items that carry a URL, and resolves display titles for
 * them. Icon messages arrive through the queue handler registered in the constructor. The handler
 * first refreshes the item's title, unless the mode is ClientOnly. It then asks
 * ____xxx_x_x_xx__x_x__xxx to find an icon when neither local icon file exists for the host. That
 * method finds an icon URL by reading a page section (ExtractSection) and scanning its elements
 * (FindIconUrl), then downloads and stores it (TryStoreIcon), retrying on the root host. Every
 * network call is blocked on with .Result and given 2000 as its timeout argument, so the handler
 * thread waits for each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Tar;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

/// <summary>
/// Shares no mutable state across calls apart from what the injected services hold; all fields are
/// set once in the constructor.
/// </summary>
public class __x___xx___xx_x__x_xxxx_
{
    /// <summary>
    /// Logger for this class, named by a string decoded with Quote at type initialisation.
    /// </summary>
    private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger _log =
        WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(
            Quote("ÎÉÍíÄÜ\u00AD¥ü\u009A\u008C\u008E\u008B\u009B\u0088*M{uEcABR/%0<:\u0014", "ëäÒöª(\u0019Ð !\u008A%Û\u001E"));

    /// <summary>
    /// Start, value and end markers that ExtractSection matches against lowercased lines; each is
    /// decoded once by Quote.
    /// </summary>
    private static readonly string _startMarker = Quote("´çóüÀ", "T\x00898rµ");

    private static readonly string _valueMarker = Quote("-pzGI\n", "\u0096Ð'\u0082");

    private static readonly string _endMarker = Quote("¦¶¸¥­´v|mto", "©\u0016í¨a");

    private readonly IDependencyResolver _resolver;

    private readonly ICoreBlobStore _blobStore;

    private readonly _xxxx___x_x_x_x_xx__x _operations;

    private readonly ICoreQueue _queue;

    private readonly _xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x _iconPaths;

    private readonly IBrainAccessEntryProvider _accessEntryProvider;

    /// <summary>
    /// Holds the flag read by IsFetchDisabled, which turns off every icon download in this class.
    /// </summary>
    private readonly ______x_xx___x__xxxxx_xx _state;

    public __x___xx___xx_x__x_xxxx_(IDependencyResolver resolver,
        ICoreBlobStore blobStore, _xxxx___x_x_x_x_xx__x operations,
        ICoreQueue queue, _xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x iconPaths,
        __x__x__xx___x____xx_x_.IClientDataConnectionManager connectionManager, IBrainAccessEntryProvider accessEntryProvider,
        ______x_xx___x__xxxxx_xx state)
    {
        _resolver = resolver;
        _blobStore = blobStore;
        _operations = operations;
        _queue = queue;
        _iconPaths = iconPaths;
        _accessEntryProvider = accessEntryProvider;
        _state = state;
        // Registering the handler here means icon messages can be delivered as soon as
        // construction finishes, so every field above must already be assigned.
        queue._xxxxx_xxx_x____x_xxxx(HandleIconMessage);
    }

    /// <summary>
    /// True when the shared state flag is set; both the handler and ____xxx_x_x_xx__x_x__xxx check
    /// it before any download.
    /// </summary>
    private bool IsFetchDisabled
    {
        get
        {
            if (_state.__x_xx____xxx__x__xxxx__)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Handles one queued icon message in two phases: a title update inside one store context, then
    /// an icon fetch inside a second context if no icon file exists yet.
    /// </summary>
    private void HandleIconMessage(_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_._x_x__xxxx_____x__x_xx_x message)
    {
        // Loads the message's brain into the resolved store before any context is opened, since
        // both contexts below are created from this store.
        var store = _resolver.___xxx_x_x________x__xx_<_x_xxx________xx_xxx_xx>();
        store.___xxx_xx_x_x_x_xxx___x_(new List<Guid>(message._x__xx_x_x___xx_xxx____._x_xx_x_x___x_x_xxxx__x),
            message._x__xx_x_x___xx_xxx____._x_xxxxx___xxx_x__xx_x__, _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Full,
            message._x__xx_x_x___xx_xxx____._x__xxxx_xx__xxx_xx___, _ => message._x__xx_x_x___xx_xxx____.__xxxxxxx___x_x_x_xx___, _accessEntryProvider._x___x____x___x_xx_____x);
        // An empty host ends handling at once, skipping both the title update and the icon fetch.
        var host = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x.__xxxx_xxxxxxxx_x______(message.__xxxx_x_xxxx_xx__xx____);
        if (host == "")
        {
            return;
        }

        string iconPath;
        var mode = message.___x_xxxxx_xx_xxxxx__x_x;
        // ClientOnly messages, such as those queued by _x__xx___x___xx__x__, skip the title update
        // and go straight to the icon check.
        if (mode != _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___.ClientOnly)
        {
            using (var context = store.___x___x__xxx_xxxxx_xx__(message._x__xx_x_x___xx_xxx____.__xxx__xxx____x___x___xx))
            {
                // Title falls back in order: local name lookup, then a helper called with the URL
                // and 2000, then the host. The host is non-empty at this point, so the title is
                // non-null after the third step.
                var title = _x___xxxxx_xx__xxx__xx_x(message.__xxxx_x_xxxx_xx__xx____, message._x__xx_x_x___xx_xxx____);
                if (title == null)
                {
                    title = WelreLio._xx___x___xxxxxx_xxxxxx._xxxxx_x___x_xx_x___xxx._xxxx__xx___xx_____xxxx_(message.__xxxx_x_xxxx_xx__xx____, 2000).Result;
                }

                if (title == null)
                {
                    title = host;
                }

                if (title != null)
                {
                    WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ result, loaded;
                    // Tries up to 5 loads, sleeping 50 ms before each retry, until a load succeeds
                    // with a non-null first attachment. Example: failures on attempts 1 and 2 and
                    // success on 3 cost two sleeps, 100 ms.
                    var attempt = 0;
                    do
                    {
                        if (attempt > 0)
                        {
                            Thread.Sleep(50);
                        }

                        loaded = _operations._xx_x__xxx__xx___xx__xx(context._x_xx__xxx_x____xxxx_x_x,
                            message._xx_x__x_x_xxxx______xx_);
                        attempt++;
                        if (loaded._x__xxx__x__xxx___xxx__x() && loaded.Data.Attachments[0] != null)
                        {
                            break;
                        }
                    } while (attempt < 5);

                    // The condition is tested again because the loop can also end by running out
                    // of attempts.
                    if (loaded._x__xxx__x__xxx___xxx__x() && loaded.Data.Attachments[0] != null)
                    {
                        // Local mode uses the synchronous operation; every other mode uses the
                        // task-returning one and blocks on its result.
                        if (message.___x_xxxxx_xx_xxxxx__x_x ==
                            _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___
                                .Local)
                        {
                            result = _operations._x_x_xxx_x__x___xxxxx__(context,
                                message._xx_x__x_x_xxxx______xx_, title, false);
                        }
                        else
                        {
                            result = _operations.__x_xxx_x____xxx_______x(context,
                                message._xx_x__x_x_xxxx______xx_, title).Result;
                        }

                        // The context is finished only when the update succeeded; otherwise it is
                        // disposed without that call.
                        if (result != null && result._x__xxx__x__xxx___xxx__x())
                        {
                            context.__x__xx_x_xxx_xx_xx_x__x();
                        }
                    }
                    else
                    {
                        // Logs the attachment id when no usable attachment was loaded after all
                        // attempts.
                        _log.__x___x_xxxxx_xxx___xx__(
                            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                                Quote("TxIKKQ\u001C0/%x>\u0012\u0019\u0015\u0018êäõùê\u0085ÂÒ×¤è©¹¯Ä", "|ô\u009C\u0004}Õ") +
                                $"{message._xx_x__x_x_xxxx______xx_}"));
                    }
                }
            }
        }

        // Checked after the title phase, so a disabled fetch still lets titles be updated.
        if (IsFetchDisabled)
        {
            return;
        }

        var iconFile = _iconPaths._____x____xxxx__x_x___(host);
        iconPath = _iconPaths._xxxx_xxxxx__x__xxx____(host);
        // A fetch runs only when both candidate icon files are absent; either file existing counts
        // as already having an icon.
        if (!File.Exists(iconFile) && !File.Exists(iconPath))
        {
            using (var refreshContext = store.___x___x__xxx_xxxxx_xx__(message._x__xx_x_x___xx_xxx____.__xxx__xxx____x___x___xx))
            {
                // Runs the full icon lookup synchronously before the attachment is touched, so the
                // context call below happens after the blob store has been updated.
                ____xxx_x_x_xx__x_x__xxx(host);
                refreshContext._x___x_x__x___xxxx_xx__x._xx__x_x_x____x__xxx____(message._xx_x__x_x_xxxx______xx_);
                refreshContext.__x__xx_x_xxx_xx_xx_x__x();
            }
        }
    }

    /// <summary>
    /// Queues an icon fetch for a URL when its icon file does not exist yet; the message carries a
    /// decoded prefix joined to the URL, and ClientOnly mode.
    /// </summary>
    public void _x__xx___x___xx__x__(__x____xx__xxx_x____xxxx brain, Guid attachmentId,
        string url)
    {
        if (!File.Exists(_iconPaths._xxxx_xxxxx__x__xxx____(url)))
        {
            var message = new _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_._x_x__xxxx_____x__x_xx_x(brain,
                Quote("³­°¥¢\"ºÄùòõ§§ºú", "n_mO´!\u001C\u0087") + url,
                attachmentId, _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___.ClientOnly);
            // Enqueued messages later reach HandleIconMessage through the handler registered in
            // the constructor.
            _queue._x__x__x__x__x____x_(message, false);
        }
    }

    /// <summary>
    /// Decodes a string by XOR with a rolling mask. Applying it twice with the same key returns the
    /// original text. The key must have at least four characters, or indexing throws.
    /// </summary>
    private static string Quote(string text, string key)
    {
        // The seed is the sum of the first four key characters as a char, so it wraps at 65536.
        // Example: key characters summing to 300 give seed 300.
        var seed = (char) (key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255. With
            // seed 300, index 0 uses mask 45 and index 1 uses 307 mod 255 = 52.
            chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Passed as the id formatter when the brain is loaded in _x___xxxxx_xx__xxx__xx_x.
    /// </summary>
    private string FormatId(Guid id)
    {
        return id.ToString();
    }

    /// <summary>
    /// Returns an absolute icon URL found in the section of the page that ExtractSection returns,
    /// or null when the request fails, no section is found, or no element matches.
    /// </summary>
    private string FindIconUrl(string pageUrl)
    {
        // Anything other than a 200 response, including a null response, gives up at once.
        var response = WelreLio._xx___x___xxxxxx_xxxxxx._xxxxx_x___x_xx_x___xxx.___x_xxx_xx_xx_x_xx__xx(pageUrl, 2000).Result;
        if (response == null || response.StatusCode != HttpStatusCode.OK)
        {
            return null;
        }

        // The body is always read as UTF-8, whatever charset the response declares.
        var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
        var html = ExtractSection(reader.ReadToEnd());
        reader.Close();
        response.Close();
        if (html == null)
        {
            return null;
        }

        // Relative icon paths are resolved against the page URL, unless a matching tag below
        // supplies another base.
        var baseUrl = pageUrl;
        // Pattern positions are found in lowercased text, but substrings are cut from the original
        // text, so the case of extracted URLs is kept.
        var start = html.ToLower().IndexOf(Quote("{,4/\u0006", "`GJ\0j"));
        int tagStart;
        if (start != -1)
        {
            var end = html.IndexOf(Quote("U", "§ aB4B"), start);
            if (end != -1)
            {
                // The candidate tag spans from its start up to the first closing pattern after it.
                var tag = html.Substring(start, end - start);
                var lowerTag = tag.ToLower();
                start = lowerTag.IndexOf(Quote("\x0081", "jo¥æ#v_µ¼C¾\u00AD"));
                if (start != -1)
                {
                    start = lowerTag.IndexOf(Quote("\u0093", "YhI£ñ"), start);
                    var attributeStart = start;
                    if (start != -1)
                    {
                        start = lowerTag.IndexOf(Quote("\n", "yßwW"), start);
                    }

                    if (start == -1 && attributeStart != -1)
                    {
                        start = lowerTag.IndexOf(Quote("ö", "\u001C0\u0018mEw\tøô"), attributeStart);
                    }

                    // The value starts one character after the located delimiter and ends at the
                    // next delimiter of either kind, so the delimiters are excluded.
                    if (start != -1)
                    {
                        start++;
                        end = lowerTag.IndexOf(Quote("\u0012", "ÄÞl \u0087ª«Ã\u001A\u0096eM*"), start);
                        if (end == -1)
                        {
                            end = lowerTag.IndexOf(Quote(":", "wÍ\u0080WhbNôë"), start);
                        }

                        if (end != -1)
                        {
                            // Only the first such tag is used; the base is taken from the
                            // original-case tag.
                            baseUrl = tag.Substring(start, end - start);
                            _log._x__x_xx__x__xx_xx_xx___(
                                WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                                    Quote("", "§öï\"\u0007úAr'TDæ"),
                                    baseUrl));
                        }
                    }
                }
            }
        }

        // Tag scanning requires a match after index 0, because the loop condition is > 0; a match
        // at the very start of the section is never scanned.
        tagStart = html.ToLower().IndexOf(Quote("Y\0\u001A\u0014ê", "°¤\u009Ay¼Ç"));
        while (tagStart > 0)
        {
            // Skips the five-character opening pattern, so each element is the text between two
            // successive openings, or the remainder for the last one.
            html = html.Substring(tagStart + 5);
            tagStart = html.ToLower().IndexOf(Quote("\u001BB\\R(", "Ð®\u0088\u001F"));
            string element;
            if (tagStart > 0)
            {
                var part = html.Substring(0, tagStart);
                element = part;
            }
            else
            {
                element = html;
            }

            var lowerElement = element.ToLower();
            // Eight patterns qualify an element; the first element matching any of them decides
            // the result.
            if (lowerElement.IndexOf(Quote("L  nx\u0008\u000B\0\u0018_", "x{_,#~c\u0018")) !=
                -1 ||
                lowerElement.IndexOf(Quote("ôèø¦\u0085ÀÓØÐâ", "£¶¸s\u009A\u0081?+ví")) !=
                -1 ||
                lowerElement.IndexOf(Quote("½³±ÄÖÒÛhk`x?", "yMù\u000F\u009C")) !=
                -1 ||
                lowerElement.IndexOf(Quote("", "Ï£¢\u00933+åÄ")) !=
                -1 ||
                lowerElement.IndexOf(Quote("\x0013\r\u0003K_÷ãýëÔÄÛÁ\u009Cª©¾¶ý", "jgjöæ§Ñ¤Ä\x0018ßè×\x0013¨")) !=
                -1 ||
                lowerElement.IndexOf(Quote("", "jnÃ\u009F©\u0088{B")) !=
                -1 ||
                lowerElement.IndexOf(Quote("Î¦¦ñåÿÄ\u009E\u009C\u0094q~rmk\u0006DWT,k", "\u0004èuZ-\u0014")) !=
                -1 ||
                lowerElement.IndexOf(Quote("Ì\u00A0\u00A0óçÁÏ\u009C\u009E\u0092wxpoU\u0008FUR*l",
                    "¦ÕõL\"Ø]¯\u0019Óì\u0018Î")) != -1)
            {
                // A qualifying element without the attribute pattern returns null at once, without
                // scanning later elements.
                var hrefIndex = lowerElement.IndexOf(Quote("(5+3", "aÝ\u0018è0P\u008B$à"));
                if (hrefIndex == -1)
                {
                    return null;
                }

                // Cuts after the four-character attribute pattern, leaving the value and any
                // trailing text.
                var iconUrl = element.Substring(hrefIndex + 4);
                // Takes the first piece longer than 7 characters, then splits that piece on a
                // second separator and again keeps the first piece longer than 7. If no piece
                // qualifies, the unsplit remainder from above is returned as it is.
                string[] parts = iconUrl.Split(Quote("\u000E", "¨>\u0007>\u0006[").ToCharArray());
                for (var i = 0; i < parts.Length; i++)
                {
                    if (parts[i].Length > 7)
                    {
                        parts = parts[i].Split(Quote("ã", "®xIT3÷ÔaìÑFX±").ToCharArray());
                        for (var j = 0; j < parts.Length; j++)
                        {
                            if (parts[j].Length > 7)
                            {
                                iconUrl = parts[j];
                                // Chooses a prefix by how the value starts: one form gets a fixed
                                // prefix, one gets a prefix plus the host of the base URL, and
                                // anything else not already absolute gets the base URL prepended.
                                if (iconUrl.StartsWith(Quote("f\u007F", "³\u0093)ØåÀU")))
                                {
                                    iconUrl = Quote("", "¢tgmLÌ!\u000E\u0003¶ÞÁ") + iconUrl;
                                }
                                else if (iconUrl.StartsWith(Quote("t", "pwß\u0093V.ÕbX{\u001D\u0008îå")))
                                {
                                    iconUrl = Quote("º\u00AD\u0094\u0097ÔÚÓ", "\u001F\u0090ú(ð¤\u008Cò´d1B®ò") +
                                              WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x
                                                  .__xxxx_xxxxxxxx_x______(baseUrl) + iconUrl;
                                }
                                else if (!iconUrl.StartsWith(Quote("[N58", "¹U»hkB_ò«")))
                                {
                                    iconUrl = baseUrl + iconUrl;
                                }

                                break;
                            }
                        }

                        break;
                    }
                }

                _log.__x_x_x___x_x____x__x___(
                    WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        Quote("»dzzyNF\u000FZR'*&<\u0004G\u0018\u001C\u001D£ÂÅÕÓ\u0086ÁÝÕ©é±£äÅ", "·:É½\x0089Ãüå®Ö×°ò¢mjsl")
                        + iconUrl));
                // Returns after the first qualifying element; the logged message includes the
                // final URL.
                return iconUrl;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a display name for URLs that start with the internal link prefix, or null for any
    /// other URL.
    /// </summary>
    public string _x___xxxxx_xx__xxx__xx_x(string url,
        __x____xx__xxx_x____xxxx brain)
    {
        if (url.StartsWith(WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__xx___x_x__xx_x__xxx_xx))
        {
            // Skips the first 8 characters, then splits on '/'. Example: a remainder "a/b/c" gives
            // three parts, and "c" is the provisional name.
            var parts = url.Substring(8).Split('/');
            string name = null;
            Guid brainId = default, itemId = default;
            // Fewer than three parts leaves the name null.
            if (parts.Length >= 3)
            {
                name = parts[parts.Length - 1];
                // Only LocalOnly links are looked up in the store; for other links the last path
                // segment is the name.
                if (WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.___xxxx_xxx___xx___xx_x(url, ref brainId, ref itemId) ==
                    _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_.LocalOnly)
                {
                    var store = _resolver.___xxx_x_x________x__xx_<_x_xxx________xx_xxx_xx>();
                    store.___xxx_xx_x_x_x_xxx___x_(new List<Guid>(brain._x_xx_x_x___x_x_xxxx__x),
                        brain._x_xxxxx___xxx_x__xx_x__, _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Full, brain._x__xxxx_xx__xxx_xx___,
                        _ => FormatId(_), _accessEntryProvider._x___x____x___x_xx_____x);
                    var target = store._x______xxx__xxx__xx_xx(brainId);
                    var state = target.___xxx_x__xx_________x_x;
                    // A thought name is preferred; a link name is used only when no thought exists
                    // for the item id.
                    if (state != _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx
                            .NoThought)
                    {
                        var thought = _operations._xx__xxx_xx_x___x_xx___(target, itemId).Thought;
                        if (thought != null)
                        {
                            name = thought._x__x________x___x__x___;
                        }
                        else
                        {
                            var link = _operations._x_x__x_xxx_____xxxx_x(target, itemId).Link;
                            if (link != null)
                            {
                                name = link._x__x________x___x__x___;
                            }
                        }
                    }
                }
            }

            // Falls back to the last path segment when the lookup finds neither a thought nor a
            // link.
            return name;
        }

        return null;
    }

    /// <summary>
    /// Returns the text following the start marker on the first line that contains it, cut at the
    /// end marker and possibly spanning later lines. Returns null when no line has the start
    /// marker.
    /// </summary>
    private string ExtractSection(string html)
    {
        // Lines are split on a single decoded separator character.
        var lines = html.Split(Quote("¤", "£)\u001FÂHÊ\u0018U`ë").ToCharArray());
        string section = null;
        for (var i = 0; i < lines.Length; i++)
        {
            var line = lines[i];
            if (line.ToLower().IndexOf(_startMarker) != -1)
            {
                // Without the value marker, the section begins after a decoded character. If that
                // character comes before the start marker, or is absent (index -1), the method
                // returns null.
                if (line.ToLower().IndexOf(_valueMarker) == -1)
                {
                    var markerIndex = line.ToLower().IndexOf(_startMarker);
                    var valueIndex = line.ToLower().IndexOf(Quote("X", "áö­L*"));
                    if (valueIndex < markerIndex)
                    {
                        return null;
                    }

                    section = line.Substring(valueIndex + 1);
                }
                else
                {
                    // With the value marker, the section starts right after the marker and is
                    // trimmed.
                    var valueIndex = line.IndexOf(_valueMarker);
                    section = line.Substring(valueIndex + _valueMarker.Length);
                    section = section.Trim();
                }

                // An end marker on the same line finishes the section immediately.
                var endIndex = section.ToLower().IndexOf(_endMarker);
                if (endIndex != -1)
                {
                    section = section.Substring(0, endIndex);
                    section = section.Trim();
                    return section;
                }

                // Otherwise following lines are trimmed and appended with a decoded joiner until a
                // line holding the end marker. Without an end marker, every remaining line is
                // appended.
                for (var j = i + 1; j < lines.Length; j++)
                {
                    line = lines[j];
                    var lineEnd = line.ToLower().IndexOf(_endMarker);
                    if (lineEnd != -1)
                    {
                        line = line.Substring(0, lineEnd);
                        section = section + Quote("Õ", "\u0012cÊµ") + line.Trim();
                        break;
                    }

                    section = section + Quote("á", ">.ÚzÅ\u001B\u0093") + line.Trim();
                }

                // Only the first line holding the start marker is processed.
                break;
            }
        }

        return section;
    }

    /// <summary>
    /// Finds and stores an icon for the host under the given key, which defaults to the host. If
    /// nothing works, it retries once with the root host while keeping the original key.
    /// </summary>
    public void ____xxx_x_x_xx__x_x__xxx(string host, string key = null)
    {
        if (IsFetchDisabled)
        {
            return;
        }

        _log._x__x_xx__x__xx_xx_xx___(
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                Quote("ÜøñÎÅÝÝá®\u00A0¤ý\u0085Ë\u0094\u0098walys\u0004M]K`<~(", "\u0090\u0081$Zf"), host));
        // Root host is derived from the host; several fallbacks below run only when the two are
        // equal.
        var rootHost = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._xx_xxxxx_x__x__x__xx(host);
        key ??= host;
        var stored = false;
        var iconUrl = FindIconUrl(Quote("\u0099\u008Ctw4:3", "JºÔ\u0018Ì¨Ø`©\u0080\t") + host);
        // A second page URL is tried only for a root host, and only if the first page gave no icon
        // URL.
        if (iconUrl == null && host == rootHost)
        {
            iconUrl = FindIconUrl(Quote("\u0093w~a\"0\tZCLl", "=\"-o¡\u0002ÆjÇþ\u00018\u0097") + host);
        }

        if (iconUrl != null)
        {
            stored = TryStoreIcon(iconUrl, key);
        }

        // If page scanning yields nothing usable, a fixed URL built around the host is tried
        // directly.
        if (!stored)
        {
            stored = TryStoreIcon(Quote("", "Ô1\u000BÝ\u00A0\u0081O>&S") + host + Quote("", "í:\u001BeB¾J¦d\u0086ï\u001F|"), key);
        }

        // One more fixed URL is tried only for a root host.
        if (!stored && host == rootHost)
        {
            stored = TryStoreIcon(Quote("", "=vÞÇÖÛUN") + host +
                                  Quote("I\u000B\u0015\rëêÿù°ÌÏÜ", "eðPÎãÆôÜ\x0007¤u\x00ADÉÈÖÚô\x007F"), key);
        }

        if (stored)
        {
            _log._x__x_xx__x__xx_xx_xx___(
                WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                    Quote("<îýáò½ÂÊÄÐ£¨\u00A0õº\u008C\u0098Ñ\u00830z", "m\u007FÚ²o\"´"), host));
            return;
        }

        // For a subdomain, retries with the root host but passes the original host as key, so the
        // icon is stored under the subdomain. Recursion stops at a call where the host equals its
        // derived root.
        if (rootHost != host)
        {
            ____xxx_x_x_xx__x_x__xxx(rootHost, host);
            return;
        }

        _log._x__x_xx__x__xx_xx_xx___(
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                Quote("ÏûýÎ\u0080Ú\u0095Úª¤µø¹\u0087\u009B\u009D\u0098ld1~pT\rO\u000B?", "MëM\u0005ùZ)\u009F"), host));
        // Reached only for a root host after every attempt failed; the blob store is then called
        // with the key.
        _blobStore._xxxxxx__x_xx_xxxxxx_(key);
    }

    /// <summary>
    /// Downloads an icon and stores it under the key. Returns true only when the store reports
    /// success with a size above 0.
    /// </summary>
    private bool TryStoreIcon(string iconUrl, string key)
    {
        var response = _xxxxx_x___x_xx_x___xxx.___x_xxx_xx_xx_x_xx__xx(iconUrl, 2000).Result;
        // Requires a 200 response whose content type does not begin with one excluded prefix,
        // compared case-insensitively.
        if (response is {StatusCode: HttpStatusCode.OK} &&
            !response.ContentType.StartsWith(Quote("ÑÉËÎ", "cßÈ\u0099@3¸¬"), StringComparison.InvariantCultureIgnoreCase))
        {
            WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xx_x_x_xx_x_xxxxx__x_ stored = null;
            // Content types with this prefix are decoded and re-encoded; all others are stored as
            // raw bytes.
            if (response.ContentType.StartsWith(Quote("]M/", "\u000B²iÖ³\u0016"), StringComparison.OrdinalIgnoreCase))
            {
                // Decodes the stream at 128 by 128 and re-encodes it as PNG at quality 100; a
                // failed decode or encode stores nothing.
                var bitmap = WelreLio._xx_xx__xxxx_x____xx_xx.____x_x_xxxxx_xxxxxxxxxx.____xx___xx__xxx__x_x_(response.GetResponseStream(), 128, 128, out var error);
                try
                {
                    using (var png = new MemoryStream())
                    {
                        if (bitmap != null && bitmap.Encode(png, SKEncodedImageFormat.Png, 100))
                        {
                            // Rewinds the stream so the blob store reads the PNG from its first
                            // byte.
                            png.Position = 0L;
                            stored = _blobStore.___x__xx_x__xxxxx___x_(png, key);
                        }
                    }
                }
                finally
                {
                    // The bitmap is disposed even if encoding or storing throws.
                    if (bitmap != null)
                    {
                        ((IDisposable) bitmap).Dispose();
                    }
                }
            }
            else
            {
                stored = _blobStore.___x__xx_x__xxxxx___x_(response.GetResponseStream(), key);
            }

            // A null result, a failure flag, or a zero size all count as not stored, so the caller
            // tries the next source.
            if (stored != null && stored._x__xxx__x__xxx___xxx__x() && stored.__x_x___x__x____xxxxxxx_ > 0L)
            {
                return true;
            }
        }

        return false;
    }
}
