/*
 * Turns queued link items into stored link data and per-host site icons. The constructor
 * subscribes OnQueueItem to the queue. For each item, OnQueueItem sets up a context that uses
 * FindBestLink, derives a host, and, unless the item kind is None, waits with retries for
 * attachment data before fetching the link content into a session. It then fetches the host's icon
 * when neither icon file exists. FetchIcon finds a candidate icon URL by downloading a page and
 * scanning a section cut out by ExtractSection, falls back to fixed URL forms, and retries once
 * through the root host. TryStoreIcon downloads the icon, optionally rescales it, and writes it to
 * the blob store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using SkiaSharp;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___x___x_x__xxx_x_xx_xx;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public class LinkIconProcessor
    {
        private readonly IDependencyResolver _resolver;
        private readonly ICoreBlobStore _blobStore;
        /// <summary>
        /// Used here for attachment polling, for fetching link content and for looking up a thought
        /// or link by id.
        /// </summary>
        private readonly _x_xxxxxx______xx_x____x _brainService;
        private readonly ICoreQueue _queue;
        /// <summary>
        /// Supplies two file paths per host; an icon counts as present if either file exists.
        /// </summary>
        private readonly _x_x__x__x_xxx__xx_x____ _iconPaths;
        private readonly IClientDataConnectionManager _connectionManager;

        public LinkIconProcessor(IDependencyResolver resolver, ICoreBlobStore blobStore, _x_xxxxxx______xx_x____x brainService, ICoreQueue queue, _x_x__x__x_xxx__xx_x____ iconPaths, IClientDataConnectionManager connectionManager)
        {
            _resolver = resolver;
            _blobStore = blobStore;
            _brainService = brainService;
            _queue = queue;
            _iconPaths = iconPaths;
            _connectionManager = connectionManager;

            // Subscribing in the constructor means items can be handled as soon as the instance
            // exists; each queued item is passed to OnQueueItem.
            queue.___x_x__x__xxxx__x___x(OnQueueItem);
        }

        private void OnQueueItem(___xx____xx___xxx_xxxxxx item)
        {
            // A fresh context is resolved for every item. It is configured with the item's brain
            // values, a lambda that ignores its argument and returns a fixed item value, and
            // FindBestLink as the link chooser.
            _xxxx__x__x_x_x____x_ context = _resolver.___xxxxxx_x__x__x_x_x__x<_xxxx__x__x_x_x____x_>();
            context._x_xxxx_xx_xxxxx_xxxx__x(new List<Guid>(item._x__x__xx_xxxxx___x_xx._xxx____x_x_xxx___x_x_x), item._x__x__xx_xxxxx___x_xx.__xxxx___xx_x_xx__x_x__x, ___x_x_xx__x_x__xxx_x_x_.ProcessedAndLinked, item._x__x__xx_xxxxx___x_xx.__xx___xxx_xxx__x__x___,
                _ => item._x__x__xx_xxxxx___x_xx._______x_x_x_x______x_x_, FindBestLink);

            // An empty host ends handling at once, so neither the link content nor the icon is
            // fetched for that item.
            string host = __x__xxx_xxxxxx_x__xx__x.__x____xx_xxxx___xxx_x(item.__xx______x______x____);
            if (host == "")
            {
                return;
            }

            // Items with kind None, such as those queued by RequestIcon, skip to the icon step.
            if (item.__xx_____x_x___x_x_xx_x != _x___xxxxx_xx_x_xx_xxx_.None)
            {
                using (_x_xxx_xxxxxx__x_x_xxx session = context.__x__xxxxx_x___x_x_____(item._x__x__xx_xxxxx___x_xx._xx_xx___xxx_____x_x_x_))
                {
                    // The URL is chosen in priority order: the name resolved from a share link,
                    // then the helper result with a 2000 timeout, then the bare host.
                    var url = ResolveLinkUrl(item.__xx______x______x____, item._x__x__xx_xxxxx___x_xx) ??
                              _x___xx_xx_x__x__x__xx_.______x_xxx__x_x_xxx_(item.__xx______x______x____, 2000);
                    url = url ?? host;
                    // url is null only if all three sources gave null, which requires a null host,
                    // because an empty host already returned.
                    if (url != null)
                    {
                        _x_xx______x_xx_xx_x_x__ result;
                        _x_xx______x_xx_xx_x_x__ attachment;

                        // Polls for the attachment at most five times, sleeping 50 ms before each
                        // retry, so the worst case is five calls and 200 ms of sleep. The loop
                        // stops early once the call succeeds and the first attachment is non-null.
                        var attempt = 0;
                        do
                        {
                            if (attempt > 0)
                            {
                                Thread.Sleep(50);
                            }

                            attachment = _brainService._xxxxxx_xx_______xx_x_(session.___x__x_xx__xxx______xxx, item._xx_xxxx_xxx_x_xxx__x__x);
                            attempt++;
                            if (attachment._x_x__xx_____x__x__x_x__() && attachment.Data.Attachments[0] is object)
                            {
                                break;
                            }
                        } while (attempt < 5);

                        // Checked again because the loop also ends after the fifth failed attempt.
                        if (attachment._x_x__xx_____x__x__x_x__() && attachment.Data.Attachments[0] is object)
                        {
                            // File items use a synchronous call; other kinds block on the task's
                            // Result.
                            if (item.__xx_____x_x___x_x_xx_x == _x___xxxxx_xx_x_xx_xxx_.File)
                            {
                                result = _brainService._____x__xxx__xx__xx____x(session, item._xx_xxxx_xxx_x_xxx__x__x, url);
                            }
                            else
                            {
                                result = _brainService._x__x_____xx__xxx__xx_x_(session, item._xx_xxxx_xxx_x_xxx__x__x, url).Result;
                            }

                            // The session method runs only when the fetch returned a non-null
                            // result that reports success.
                            if (!(result is null) && result._x_x__xx_____x__x__x_x__())
                            {
                                session._x_______x_x_x_xxxx__x_x();
                            }
                        }
                        else
                        {
                            // Reached when every polling attempt failed; the message includes the
                            // entry id and nothing is fetched.
                            Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ÄèùûûÁ\u008CÀßµè®¢©\u0085\u0088\u009A\u0094df{6sEFW\u0019&(<u", "Òxª\u008C| ã¦Ï") + string.Format("{0}", item._xx_xxxx_xxx_x_xxx__x__x) + Decode("", "\u0014lª¨§»À\u00AD¬Ñgk§")), 93);
                        }
                    }
                }
            }

            string iconPath = _iconPaths.____x_xxxx_xxx_xx_x_x_xx(host);
            var altIconPath = _iconPaths.____xx_x_x___xxx___xx(host);
            // Both paths are checked, so an existing file at either one suppresses the download.
            if (!File.Exists(iconPath) && !File.Exists(altIconPath))
            {
                // This session is opened separately from the link-content session and is used even
                // for items of kind None.
                using (_x_xxx_xxxxxx__x_x_xxx session = context.__x__xxxxx_x___x_x_____(item._x__x__xx_xxxxx___x_xx._xx_xx___xxx_____x_x_x_))
                {
                    FetchIcon(host);
                    // The entry id is passed to the session after FetchIcon returns, whether or
                    // not an icon was stored.
                    session.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(new Guid[] { item._xx_xxxx_xxx_x_xxx__x__x });
                    session._x_______x_x_x_xxxx__x_x();
                }
            }
        }

        /// <summary>
        /// Queues an item of kind None, so OnQueueItem does only the icon step for it. Only the
        /// alternate path is checked here; the queued handler checks both paths.
        /// </summary>
        public void RequestIcon(_x___x__xxxx___xx__x___x brain, Guid entryId, string host)
        {
            if (!File.Exists(_iconPaths.____xx_x_x___xxx___xx(host)))
            {
                var request = new ___xx____xx___xxx_xxxxxx(brain, Decode("\u000E\u0019\0\u000B¸¦¿", "") + host, entryId, _x___xxxxx_xx_x_xx_xxx_.None);
                _queue._xx____xxxxx_x_x_xxx__x(request, false);
            }
        }

        /// <summary>
        /// Passed as a selector when ResolveLinkUrl configures its context.
        /// </summary>
        private string GuidToString(Guid id)
        {
            return id.ToString();
        }
        
        private static readonly ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(Decode("åÐÚ\u0084¿µ²\u008CÇ³\u009B\u0097cc`5d@\\Rz*;=6\u000E\t\u000B\u0013\u000F", "ø·Ò.ÉÍ"));
        /// <summary>
        /// Scans every link of the brain whose matched field equals thoughtId or any related id. A
        /// BrainLinked match wins at once. Otherwise the first match is kept, and a
        /// ProcessedRemovedLink best is replaced by a later Link. Example: the matches
        /// ProcessedRemovedLink, Link, BrainLinked give ProcessedRemovedLink, then Link, then
        /// BrainLinked. With no matches the result is null. The connection is disposed by using.
        /// </summary>
        private _xx_xx____x_xx__x__x_x_ FindBestLink(Guid brainId, Guid thoughtId, List<Guid> relatedIds)
        {
            _x_x____x_xxxx__xxxx_x__ best = null;
            using (__xx_x_x____x__xxx_x___x connection = _connectionManager._x_x_x_______x__x___x_xx())
            {
                foreach (_x_x____x_xxxx__xxxx_x__ link in connection._x__x_x_____x___xx___x(brainId))
                {
                    if (link._x_x__xxxx__x____xx_xx_ == thoughtId || relatedIds.Contains(link._x_x__xxxx__x____xx_xx_))
                    {
                        if (link.____x___x__xxxxxx___xxx_ == ____xxxx_x__xx__x__x___.BrainLinked)
                        {
                            best = link;
                            break;
                        }

                        if (best == null)
                        {
                            best = link;
                        }
                        else if (best.____x___x__xxxxxx___xxx_ == ____xxxx_x__xx__x__x___.ProcessedRemovedLink && link.____x___x__xxxxxx___xxx_ == ____xxxx_x__xx__x__x___.Link)
                        {
                            best = link;
                        }
                    }
                }
            }

            return best;
        }

        /// <summary>
        /// Handles only URLs that start with WebLinks.SharePrefix; for any other URL it returns
        /// null, and the caller falls back to other sources.
        /// </summary>
        public string ResolveLinkUrl(string url, _x___x__xxxx___xx__x___x brain)
        {
            if (url.StartsWith(WebLinks.SharePrefix))
            {
                // Drops the first eight characters and splits on '/'. For example, a remainder of
                // "a/b/c" gives three parts and a default name of "c". With fewer than three parts
                // the name stays null.
                var parts = url.Substring(8).Split('/');
                string name = null;
                if (parts.Length >= 3)
                {
                    name = parts[parts.Length - 1];
                    Guid brainId = Guid.Empty, thoughtId = Guid.Empty;
                    // The name is looked up only when the URL parses as a thought reference;
                    // otherwise the last path segment is returned.
                    if (WebLinks._x_x_x__xx____xx_x__xxxx(url, ref brainId, ref thoughtId) == _xx_x__xxxxxxx_xxxxxx_x_.Thought)
                    {
                        _xxxx__x__x_x_x____x_ context = _resolver.___xxxxxx_x__x__x_x_x__x<_xxxx__x__x_x_x____x_>();
                        // Sets up a separate context from the given brain so that the target brain
                        // named in the URL can be resolved.
                        context._x_xxxx_xx_xxxxx_xxxx__x(new List<Guid>(brain._xxx____x_x_xxx___x_x_x), brain.__xxxx___xx_x_xx__x_x__x, ___x_x_xx__x_x__xxx_x_x_.ProcessedAndLinked, brain.__xx___xxx_xxx__x__x___, GuidToString,
                            FindBestLink);
                        _x___x__xxxx___xx__x___x target = context._x___xx____x__xx_x_x____(brainId);
                        // If the target's field is None, the last path segment stays as the name.
                        if (target._x____xx__xxxx_xx__xxxx != ____xxxx_x__xx__x__x___.None)
                        {
                            // The thought's field is preferred; the link lookup with the same id
                            // is tried only when no thought is returned.
                            ____xx__xx_x___x_xxxx_x_ thought = _brainService._x____xx_xx_____xxxx_(target, thoughtId).Thought;
                            if (thought is object)
                            {
                                name = thought._xx_____x_xxxxx_x_x_xxxx;
                            }
                            else
                            {
                                _x___________x_x__x__xxx link = _brainService.___x_____xx__xx_x__x_x_(target, thoughtId).Link;
                                if (link is object)
                                {
                                    name = link._xx_____x_xxxxx_x_x_xxxx;
                                }
                            }
                        }
                    }
                }

                return name;
            }

            return null;
        }

        /// <summary>
        /// Reverses a symmetric XOR, so applying it twice restores the input. The seed is the sum
        /// of the first four key characters, held as a char. Each character is XORed with (seed +
        /// 7·i) % 255, so only its low eight bits change. Example: with a seed of 10, index 0 is
        /// XORed with 10 and index 1 with 17.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }


        /// <summary>
        /// These markers are matched against lowercased text, except at the inline-marker lookup,
        /// which uses the line's original case.
        /// </summary>
        private readonly static string StartMarker = Decode("CD4OE", "\u000Bí$ÊQ");
        private readonly static string InlineStartMarker = Decode("®ñÅÆÊ\u008B", "Nàwë\u0005Ã\u0002| ");
        private readonly static string EndMarker = Decode("¸¤úüÁÃ\u0090", "¥ò\u0005æþí3>Ê");

        /// <summary>
        /// Returns the text between the first line that contains StartMarker and the next
        /// EndMarker, or null if no line has StartMarker. Only the first start line is used,
        /// because the loop breaks after handling it.
        /// </summary>
        private string ExtractSection(string html)
        {
            var lines = html.Split(Decode("£", "").ToCharArray());
            string section = null;
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                if (line.ToLower().IndexOf(StartMarker) != -1)
                {
                    int endIndex;
                    // Without the inline marker, the section starts after the first occurrence of
                    // a delimiter character on the line.
                    if (line.ToLower().IndexOf(InlineStartMarker) == -1)
                    {
                        var markerIndex = line.ToLower().IndexOf(StartMarker);
                        var closeIndex = line.ToLower().IndexOf(Decode("\u0091", "B|`\u0090`Â¶nw"));
                        // A delimiter before the marker, or no delimiter at all (index -1), gives
                        // null, because markerIndex is never negative here.
                        if (closeIndex < markerIndex)
                        {
                            return null;
                        }

                        section = line.Substring(closeIndex + 1);
                    }
                    else
                    {
                        // With the inline marker, the section is everything after that marker,
                        // trimmed.
                        var inlineIndex = line.IndexOf(InlineStartMarker);
                        section = line.Substring(inlineIndex + InlineStartMarker.Length);
                        section = section.Trim();
                    }

                    endIndex = section.ToLower().IndexOf(EndMarker);
                    // When the end marker is on the same line, the trimmed text before it is
                    // returned straight away.
                    if (endIndex != -1)
                    {
                        section = section.Substring(0, endIndex);
                        section = section.Trim();
                        return section;
                    }

                    // Otherwise the following lines are trimmed and appended with a one-character
                    // separator. The line that contains the end marker adds only its text before
                    // the marker. If no end marker is found, the rest of the document is included.
                    for (var next = i + 1; next < lines.Length; next++)
                    {
                        line = lines[next];
                        var lineEnd = line.ToLower().IndexOf(EndMarker);
                        if (lineEnd != -1)
                        {
                            line = line.Substring(0, lineEnd);
                            section = section + Decode("¸", "") + line.Trim();
                            break;
                        }
                        else
                        {
                            section = section + Decode("ª", "Ëµ_©`*") + line.Trim();
                        }
                    }

                    break;
                }
            }

            return section;
        }

        /// <summary>
        /// name sets the blob name and defaults to host. The recursive call below passes the
        /// original host, so an icon found on the root host is stored under the subdomain's name.
        /// </summary>
        public void FetchIcon(string host, string name = null)
        {
            Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("f^WT/#3{\u0004\u0006\u0002W\u001F¥êòìÈËÀØ\u009D¢¤\u00A0ù\u009B×\u0093", "Y\u00089\u008F>¡"), host), 253);
            var rootHost = __x__xxx_xxxxxx_x__xx__x._xx_xx__xx_x_xx_xxx_x___(host);
            
            if (name == null)
            {
                name = host;
            }

            var stored = false;
            // The first page URL is built from a fixed prefix and the host. The second page form
            // is tried only when the host is its own root host.
            string iconUrl = FindIconUrl(Decode("2;/7", "") + host);

            if (iconUrl == null && host == rootHost)
            {
                iconUrl = FindIconUrl(Decode("(,\"#/r-.)", "@\u0093_`") + host);
            }

            if (iconUrl != null)
            {
                stored = TryStoreIcon(iconUrl, name);
            }

            // Falls back to a fixed URL shape around the host when no icon URL was found or the
            // found one could not be stored.
            if (!stored)
            {
                stored = TryStoreIcon(Decode("R5<?lrK", "") + host + Decode("", "üØ,äGÏ®¯\u0016"), name);
            }

            if (!stored)
            {
                // This extra URL form is tried only for a root host.
                if (host == rootHost)
                {
                    stored = TryStoreIcon(Decode("4,0\"5!", "\u0093\\\u0013ñ£") + host + Decode("#\'$; )", "£Ê\u00021ª\u008B"), name);
                }
            }

            if (stored)
            {
                Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "FÛ¢\u0096ö¯\u001Eá/ú"), host), 284);
                return;
            }

            // For a subdomain with nothing stored, the whole search is repeated on the root host.
            if (rootHost != host)
            {
                FetchIcon(rootHost, host);
                return;
            }

            // When every attempt fails, the failure is logged and name is handed to the blob
            // store.
            Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\t=?\u000CN\u0004W\u0018ìâ÷ºÇÉÙßÞ«¥ò¿\u008F\u0095Î\u008EÌy", "\u0012Æzù}\u008B¥\u0008²\u00ADäÄê\u001B"), host), 291);
            _blobStore.___x____x_x______x_x_xxx(name);
        }

        /// <summary>
        /// Counts as stored only for a 200 response whose content type does not start with one
        /// rejected prefix, and whose store result is non-null, reports success, and has a positive
        /// numeric field.
        /// </summary>
        private bool TryStoreIcon(string url, string name)
        {
            HttpWebResponse response = _x___xx_xx_x__x__x__xx_._x_x__x_x__xx_xx____xx__(url, 2000);

            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                if (!response.ContentType.StartsWith(Decode("7/),", ""), StringComparison.InvariantCultureIgnoreCase))
                {
                    ___x_x__xxxxxxxxx_x_x__ stored = null;

                    if (response.ContentType.StartsWith(Decode("uNKV]\u00105;3", "F5s-\u0001\u0097"), StringComparison.OrdinalIgnoreCase))
                    {
                        // Content of one type is decoded at 128 by 128 and re-encoded as PNG at
                        // quality 100; any other accepted content is stored as the raw response
                        // stream.
                        using (SKBitmap bitmap = ScaledImageDecoder._xx_x___xx_x__xx_xx_xx_(response.GetResponseStream(), 128, 128, out Exception error))
                        using (var buffer = new MemoryStream())
                        {
                            if (bitmap != null && bitmap.Encode(buffer, SKEncodedImageFormat.Png, 100))
                            {
                                // Encode leaves the buffer position at the end, so the stream is
                                // rewound here; without this the store would read from the end and
                                // get no data.
                                buffer.Position = 0;
                                stored = _blobStore._x_x__xx__xx____xx______(buffer, name);
                            }
                        }
                    }
                    else
                    {
                        stored = _blobStore._x_x__xx__xx____xx______(response.GetResponseStream(), name);
                    }

                    if (stored is object && stored._x_x__xx_____x__x__x_x__() && stored._____x_x___x_x_x_x_x__x > 0L)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Downloads the page with a 2000 timeout, reads the whole body as UTF-8, and searches only
        /// the section returned by ExtractSection. A failed request or a missing section gives
        /// null.
        /// </summary>
        private string FindIconUrl(string pageUrl)
        {
            HttpWebResponse response = _x___xx_xx_x__x__x__xx_._x_x__x_x__xx_xx____xx__(pageUrl, 2000);
            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            var reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
            var section = ExtractSection(reader.ReadToEnd());
            reader.Close();
            response.Close();
            if (section == null)
            {
                return null;
            }

            // baseUrl defaults to the page URL and is replaced only when the tag found first, held
            // in baseTag, yields a delimited attribute value.
            string baseUrl = pageUrl;
            var start = section.ToLower().IndexOf(Decode("¡ÆÊÁÜ", "I}tbÐüªü\u0090Ü;F"));
            int tagStart;
            if (start != -1)
            {
                var end = section.IndexOf(Decode("c", ""), start);
                if (end != -1)
                {
                    var baseTag = section.Substring(start, end - start);
                    var baseTagLower = baseTag.ToLower();
                    start = baseTagLower.IndexOf(Decode("+84>", "^{Â¦å§"));

                    if (start != -1)
                    {
                        start = baseTagLower.IndexOf(Decode("\u0080", "áAUE\u008C¦JÁ2\u008D»"), start);
                        var valueStart = start;
                        if (start != -1)
                        {
                            // The opening delimiter is searched from the attribute's position. If
                            // that fails, a second delimiter character is tried from valueStart.
                            start = baseTagLower.IndexOf(Decode("\u0097", "U´hC\u00A0\u0082iC"), start);
                        }

                        if (start == -1)
                        {
                            start = baseTagLower.IndexOf(Decode("k", "³i¬\u0082\u009E"), valueStart);
                        }

                        if (start != -1)
                        {
                            // Steps past the opening delimiter. The value ends at the first of two
                            // closing characters found, and if neither is present baseUrl is left
                            // unchanged.
                            start++;
                            end = baseTagLower.IndexOf(Decode("K", "´\u0006èÅs"), start);
                            if (end == -1)
                            {
                                end = baseTagLower.IndexOf(Decode("Ç", "ü÷[\u0090]\u008FbvLÌ"), start);
                            }

                            if (end != -1)
                            {
                                baseUrl = baseTag.Substring(start, end - start);
                                Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("·\u0097uij5~BYT\u0018J4!n{\u0019Y\r", "\u009FÖØ¢7>(\u009A"), baseUrl), 364);
                            }
                        }
                    }
                }
            }

            tagStart = section.ToLower().IndexOf(Decode("t", "\u008Es\u001CÂ@KX"));
            // A match at index 0 stops the loop just as no match does.
            while (tagStart > 0)
            {
                section = section.Substring(tagStart + 5);
                // tagStart is reused: here it marks the end of the current tag, and the next
                // iteration cuts the section from that point, so the scan moves from one closing
                // occurrence to the next.
                tagStart = section.ToLower().IndexOf(Decode("/vHFD", "U¢ô&"));
                string tag = tagStart > 0 ? section.Substring(0, tagStart) : section;
                var tagLower = tag.ToLower();
                // A tag is used only if its lowercased text contains one of several substrings;
                // tags that match none are skipped.
                if (tagLower.IndexOf(Decode("0-;)%", "")) != -1 || tagLower.IndexOf(Decode("'$$4\"", "µL\u001CÈø;b<:3\u0003mÚ\u009EÌµ")) != -1 ||
                        tagLower.IndexOf(Decode("{0!>", "")) != -1 ||
                        tagLower.IndexOf(Decode("-,$$", "\"\u009EB¼ÍÇ\u000Fn½T")) != -1 ||
                        tagLower.IndexOf(Decode("ñïý¥½ÕÅÛÉ¶ª¥£þ\u008C\u008F\u009C\u0094 ", "}c_Cj¦ß\u009B*X'i\u0013\u0014")) != -1 ||
                        tagLower.IndexOf(Decode("", "")) != -1 ||
                        tagLower.IndexOf(Decode("\u0093\u008D\u0083ÖÀ%.`rNZ[UH0k;:\u000F\tL", "\u000F<y\u001DàË")) != -1 ||
                        tagLower.IndexOf(Decode("Áß\u00ADèòöú\u0097\u0083\u009D\u008Bukzb=MH]Wg", "")) != -1)
                {
                    var hrefIndex = tagLower.IndexOf(Decode("êûõñ", ""));
                    // A matching tag without the attribute ends the whole search with null instead
                    // of moving on to later tags.
                    if (hrefIndex == -1)
                    {
                        return null;
                    }

                    // Skips past the four-character match, splits on one character, takes the
                    // first piece longer than seven characters, splits that on a second character,
                    // and again takes the first piece longer than seven. Example: pieces of
                    // lengths 3 and 12 choose the second. If no piece is long enough, the raw text
                    // after the match is kept.
                    var candidate = tag.Substring(hrefIndex + 4);
                    var parts = candidate.Split(Decode("ì", "").ToCharArray());
                    for (var i = 0; i < parts.Length; i++)
                    {
                        if (parts[i].Length > 7)
                        {
                            parts = parts[i].Split(Decode(";", "VQÖ\u009Dü1úÒ©Á").ToCharArray());
                            for (var j = 0; j < parts.Length; j++)
                            {
                                if (parts[j].Length > 7)
                                {
                                    candidate = parts[j];
                                    // Normalizes the candidate: one prefix gets a fixed
                                    // scheme-like prefix added, another gets a prefix plus
                                    // baseUrl's host, and anything not already absolute is joined
                                    // to baseUrl with exactly one '/'.
                                    if (candidate.StartsWith(Decode("\u0001\u001A", "A1\"\u0099\u0016ÕÆ3H")))
                                    {
                                        candidate = Decode("\u0090ts~/", "") + candidate;
                                    }
                                    else if (candidate.StartsWith(Decode("\u0017", "\u008AÊíôÎ¬ÓÛ\u0096Çû")))
                                    {
                                        candidate = Decode("OZALye~", "ïB½7\u0017ÉqÉ\u000C®") + __x__xxx_xxxxxx_x__xx__x.__x____xx_xxxx___xxx_x(baseUrl) + candidate;
                                    }
                                    else if (!candidate.StartsWith(Decode("'\")\u0014", "¢:d\u000EÓ~6")))
                                    {
                                        candidate = baseUrl + (baseUrl.EndsWith("/") ? "" : "/") + candidate;
                                    }

                                    break;
                                }
                            }
                            break;
                        }
                    }

                    // The first matching tag decides the result; the candidate is logged and
                    // returned without checking that it can be downloaded.
                    Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "Ï27\u000CçS¶%Aõ") + candidate), 423);
                    return candidate;
                }
            }

            return null;
        }
    }
}
