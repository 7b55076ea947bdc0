/*
 * Fills in a title and a site icon for link attachments, driven by requests taken from a queue.
 * The constructor registers OnIconRequest with that queue. For each request it opens brain access
 * from the request's settings, works out the host of the request URL, and unless the request is
 * IconOnly it names the attachment and saves it with retries. When web requests are allowed and
 * neither cached icon path exists for the host, it then fetches and stores the icon. Icon fetching
 * reads a page's head section for an icon reference, falls back to fixed URLs built from the host,
 * and repeats for the root host when a subdomain yields nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using SkiaSharp;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.__xxxxxxx______xx_xx__xx;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public class _xxxxxx_x_____x_x_x_x_xx
    {
        /// <summary>
        /// Resolves the brain access service that is set up and opened anew for every request and
        /// every name lookup.
        /// </summary>
        private readonly IDependencyResolver _resolver;
        private readonly ICoreBlobStore _blobStore;
        /// <summary>
        /// Loads attachments, thoughts and links and writes updated attachments; every call passes
        /// a connection or target brain explicitly.
        /// </summary>
        private readonly ___x____x_xxxxxx___xx__x _dataService;
        private readonly ICoreQueue _queue;
        /// <summary>
        /// Maps a host to the two file paths checked before any icon download.
        /// </summary>
        private readonly __xx_x__xxx_x_xx__x__xx_ _iconCache;
        private readonly IBrainAccessEntryProvider _accessEntryProvider;
        private readonly _x_______x________x___ _environment;

        public _xxxxxx_x_____x_x_x_x_xx(IDependencyResolver resolver, ICoreBlobStore blobStore, ___x____x_xxxxxx___xx__x dataService, ICoreQueue queue, __xx_x__xxx_x_xx__x__xx_ iconCache, IClientDataConnectionManager connectionManager, IBrainAccessEntryProvider accessEntryProvider, _x_______x________x___ environment)
        {
            _resolver = resolver;
            _blobStore = blobStore;
            _dataService = dataService;
            _queue = queue;
            _iconCache = iconCache;
            _accessEntryProvider = accessEntryProvider;
            _environment = environment;
            // Subscribing here means constructing the class starts request handling, so every
            // field OnIconRequest uses must already be assigned above this line.
            queue._x_x__xxx_x___xx_xx___x_(OnIconRequest);
        }

        /// <summary>
        /// For scramblint strings
        /// </summary>
        private static string Unscramble(string input, string salt)
        {
            // The key is the char sum of the first four salt characters, so later salt characters
            // have no effect. For salt "ABCD" it is 65+66+67+68 = 266.
            var key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            var chars = input.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // XOR with the same keystream undoes itself, so this one routine both scrambles
                // and unscrambles. With key 266, index 0 is XORed with 266 % 255 = 11 and index 1
                // with 273 % 255 = 18.
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Read from the environment on every access, so a change there takes effect on the next
        /// request or fetch.
        /// </summary>
        private bool SkipWebRequests
        {
            get
            {
                return _environment.__x_xxx_xxx__xx_x____xxx;
            }
        }

        private static readonly ILogger Log = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(Unscramble("<\u0007\u0013?öêû÷\u008EäÂÜÙ\u00AD¾ÿ\u009E¶\u008A\u0088°\u0094td}w~BHF", "ÉtzrZY\x90Ç\fÏÿ"));

        /// <summary>
        /// Handles one queued request, blocking throughout. Brain access comes first, then the
        /// optional title and attachment update, then the optional icon download with its own
        /// connection.
        /// </summary>
        private void OnIconRequest(__xxxxx_x_x_x_xxx_x___xx request)
        {
            var brainAccess = _resolver._xx____x_x____xx___xxxx_<_xx__x_xxx____x_____xxx_>();

            // Access must be set up with the request's brain ids and settings before any
            // connection is opened below. The lambda ignores its argument and returns the same
            // request value each time.
            brainAccess.__xx_____xx_____xxxx__x(new List<Guid>(request._xxxxxxxxx_x_x_xxxx__x._x_xxx__x_xxx___x_____x_), request._xxxxxxxxx_x_x_xxxx__x._x_xxx_xxxxxx_x_xx__, ______xx_xxxx__xx____x.Full, request._xxxxxxxxx_x_x_xxxx__x._x__x_xx__xxxxx_xx_x___x, _ => request._xxxxxxxxx_x_x_xxxx__x.__xxx__xx_x_xxxx_xx_xxx, _accessEntryProvider._xxxxx__x_x__xx____xx);

            var host = ______xx_xxxxx___x_x____._xxxxxx__xxx___x_xxx_(request._x__x_______x_x___xxxxx_);

            // An empty host ends the request before any title lookup, attachment update or icon
            // fetch.
            if (host == "")
            {
                return;
            }

            // IconOnly requests, as queued by the public method below, skip naming and go straight
            // to the icon step.
            if (request._x_x_x___x_____x___xx_x != ___xx_xx_________xxxx__.IconOnly)
            {
                using var connection = brainAccess._x_x_xx___xx__x_x__x__x(request._xxxxxxxxx_x_x_xxxx__x._xx_xxx________xxx___x_x);

                // Title sources are tried in order: the name of an internal link target, then the
                // static helper awaited synchronously through Result, then the bare host.
                string title = _xx_xx_x___xx____xxxx__(request._x__x_______x_x___xxxxx_, request._xxxxxxxxx_x_x_xxxx__x);

                if (title == null)
                    title = _xxx_xxx_x__x_x_x_xxx_x._x_x__xxx______xx_x_xx_x(request._x__x_______x_x___xxxxx_, 2000).Result;

                if (title == null)
                    title = host;

                if (title != null)
                {
                    __x___x_xx_x_xxx_xx_xxx attachmentResult = null;

                    int iAttempt = 0;
                    // Up to five load attempts with a 50 ms sleep before each retry after the
                    // first, so at most 200 ms is spent sleeping. The loop stops as soon as a load
                    // succeeds with a first attachment.
                    do
                    {
                        if (iAttempt > 0)
                            Thread.Sleep(50);

                        attachmentResult = _dataService._xxxxx__x__x_xxxx_xx__(connection._x_x_____xxx__x_________, request.__x___x_xx__xx__xx_x__x);
                        iAttempt++;
                        if (attachmentResult._x_xx_x__xx_xxx__xx_x() && attachmentResult.Data.Attachments[0] != null)
                        {
                            break;
                        }
                    } while (iAttempt < 5);

                    // Checked again because the loop also ends after the fifth failed attempt.
                    if (attachmentResult._x_xx_x__xx_xxx__xx_x() && attachmentResult.Data.Attachments[0] != null)
                    {
                        __x___x_xx_x_xxx_xx_xxx updateResult;

                        // NewAttachment requests go through one update method with a false flag.
                        // Other request types use a different method, awaited synchronously
                        // through Result.
                        if (request._x_x_x___x_____x___xx_x == ___xx_xx_________xxxx__.NewAttachment)
                            updateResult = _dataService.__x_____x__x__xxxxx_xx_x(connection, request.__x___x_xx__xx__xx_x__x, title, false);
                        else
                            updateResult = _dataService.___xxxxx______xx_xx_x__x(connection, request.__x___x_xx__xx__xx_x__x, title).Result;

                        // The connection is committed only when the update returned a successful
                        // result.
                        if (updateResult != null && updateResult._x_xx_x__xx_xxx__xx_x())
                            connection.__x__x___x_x__xxx_xxx__();
                    }
                    else
                    {
                        // When the attachment could not be loaded after the retries, the
                        // attachment id is logged and no update is made.
                        Log._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(Unscramble("", ">Ô\u0013S_\u0007?"), $"{request.__x___x_xx__xx__xx_x__x}", Unscramble("A\n\n\u0015\u001Cñø÷¹ÔÏË\u0095Ý·¾°»·\u008B\u0088\u009A\u008F#n~}l\u0006C[Ob,(>-\u0011", "\u0083%x@údû3)iW\u0004Õª")), Array.Empty<object>()), 98);
                    }
                }
            }

            // With web requests skipped, the method stops here, after any title work has been
            // saved.
            if (SkipWebRequests) return;

            var pngPath = _iconCache._xxxx_x____x_x____x_x_x(host);
            var iconPath = _iconCache._x__x__xx_xxx_xx____x__(host);
            // Either cached file counts as present, so a download happens only when both are
            // missing.
            if (!File.Exists(pngPath) && !File.Exists(iconPath))
            {
                // A separate connection is used because the one from the title step was disposed
                // at the end of its block.
                using var iconConnection = brainAccess._x_x_xx___xx__x_x__x__x(request._xxxxxxxxx_x_x_xxxx__x._xx_xxx________xxx___x_x);

                // Passing null makes the fetch store the icon under the host's own name.
                ____x_____x_xxx__xxxxxx(host, null);

                // The attachment id is handed to a member of the icon connection, and the change
                // is then committed.
                iconConnection.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(new Guid[] { request.__x___x_xx__xx__xx_x__x });
                iconConnection.__x__x___x_x__xxx_xxx__();
            }
        }

        private static readonly string SectionStartMarker = Unscramble("Bíéòþ", "ìôZBþï");

        /// <summary>
        /// Queues an IconOnly request for the given brain and id unless the icon path exists for
        /// the host. Unlike OnIconRequest, only the second cache path is checked here, not the png
        /// path.
        /// </summary>
        public void _x__xxxxx_x___xx__xx_xxx(_xx_xxx_xx_xx__xxxxx___ brain, Guid id, string host)
        {
            if (!File.Exists(_iconCache._x__x__xx_xxx_xx____x__(host)))
            {
                var request = new __xxxxx_x_x_x_xxx_x___xx(brain, Unscramble("", "") + host, id, ___xx_xx_________xxxx__.IconOnly);

                _queue._____xx____x_x____x___x_(request, false);
            }
        }

        /// <summary>
        /// Used as the formatting callback for brain access in the name lookup and gives the
        /// default hyphenated Guid text.
        /// </summary>
        private string FormatId(Guid id)
        {
            return id.ToString();
        }

        /// <summary>
        /// Returns the name of the thought or link that a brain link points to
        /// </summary>
        public string _xx_xx_x___xx____xxxx__(string text, _xx_xxx_xx_xx__xxxxx___ brain)
        {
            // Text without the prefix gives null. Text with it gives the last path segment, or the
            // target's real name when it can be resolved.
            if (text.StartsWith(__xx___x_x__xxxx__x_xxxx.____x_xx_x__xxxxxxxx__))
            {
                // Everything after the first eight characters is split on '/'. For example
                // "xxxxxxxxa/b/c" gives a, b and c, so name starts as "c".
                var parts = text.Substring(8).Split('/');
                string name = null;
                // Fewer than three segments leave name null, and that is what is returned.
                if (parts.Length >= 3)
                {
                    name = parts[^1];
                    Guid brainId = default;
                    Guid itemId = default;
                    // Ids are parsed from the full text. Only a Valid result leads to a lookup;
                    // otherwise the last segment is kept.
                    if (__xx___x_x__xxxx__x_xxxx.___xxxxxxx_x__x___xxx_x(text, ref brainId, ref itemId) == _x____x______x_x___x__xx.Valid)
                    {
                        var brainAccess = _resolver._xx____x_x____xx___xxxx_<_xx__x_xxx____x_____xxx_>();

                        brainAccess.__xx_____xx_____xxxx__x(new List<Guid>(brain._x_xxx__x_xxx___x_____x_), brain._x_xxx_xxxxxx_x_xx__, ______xx_xxxx__xx____x.Full, brain._x__x_xx__xxxxx_xx_x___x, FormatId, _accessEntryProvider._xxxxx__x_x__xx____xx);

                        var targetBrain = brainAccess._x_xxx_xx_xx_____x_xx_(brainId);

                        // With no access to the target brain, the last segment stays as the name.
                        if (targetBrain.__xx__xx_x____xx_xx_x != ___x___x____x___xx.None)
                        {
                            // A thought with this id takes precedence, and a link is looked up
                            // only when no thought is found.
                            var thought = _dataService.__x_xxx___x____x_x__x_xx(targetBrain, itemId).Thought;

                            if (thought != null)
                                name = thought.____xxxx____xx___x_xxx_x;
                            else
                            {
                                var link = _dataService.____x_xx_____xxx_x_xx__(targetBrain, itemId).Link;

                                if (link != null)
                                    name = link.____xxxx____xx___x_xxx_x;
                            }
                        }
                    }
                }

                return name;
            }

            return null;
        }


        private static readonly string SectionOpenMarker = Unscramble("®ñÅÆÊ\u008B", "_¤j$\u009A\u0081C");
        private static readonly string SectionEndMarker = Unscramble("$0NHU_|", "");


        /// <summary>
        /// Returns the text between the start marker and the end marker of the first line that
        /// contains the start marker. If no line contains it, null is returned.
        /// </summary>
        private string ExtractSection(string text)
        {
            // Each character of the unscrambled separator string acts as a split point.
            var lines = text.Split(Unscramble("v", "Ì¼b\u0090bl0").ToCharArray());
            string result = null;
            for (int iLine = 0; iLine < lines.Length; iLine++)
            {
                var line = lines[iLine];

                // Matching is done on the lowercased line, so the marker matches whatever the
                // letter case in the page.
                if (line.ToLower().IndexOf(SectionStartMarker) != -1)
                {
                    if (line.ToLower().IndexOf(SectionOpenMarker) == -1)
                    {
                        // Without the open marker, the section starts after the first closing
                        // character in the line. A close before the start marker, or no close at
                        // all (index -1), gives null.
                        int start = line.ToLower().IndexOf(SectionStartMarker);
                        int close = line.ToLower().IndexOf(Unscramble("ã", ""));
                        if (close < start)
                            return null;

                        result = line.Substring(close + 1);
                    }
                    else
                    {
                        // With the open marker present, the section starts right after it,
                        // trimmed.
                        int openIndex = line.IndexOf(SectionOpenMarker);
                        result = line.Substring(openIndex + SectionOpenMarker.Length);
                        result = result.Trim();
                    }

                    // When the end marker is on the same line, the text before it is returned.
                    int endIndex = result.ToLower().IndexOf(SectionEndMarker);
                    if (endIndex != -1)
                    {
                        result = result.Substring(0, endIndex);
                        result = result.Trim();

                        return result;
                    }
                    else
                    {
                        // Otherwise following lines are trimmed and joined with a separator until
                        // a line holding the end marker is reached. If none holds it, every
                        // remaining line is included.
                        for (int iLine2 = iLine + 1; iLine2 < lines.Length; iLine2++)
                        {
                            line = lines[iLine2];
                            int lineEndIndex = line.ToLower().IndexOf(SectionEndMarker);

                            if (lineEndIndex != -1)
                            {
                                line = line.Substring(0, lineEndIndex);
                                result = result + Unscramble("8", "\u0093\u0080Ë8\\6O/") + line.Trim();
                                break;
                            }
                            else
                                result = result + Unscramble("ç", "") + line.Trim();
                        }
                        // Only the first line with the start marker is used, even when the section
                        // never closes.
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Tries to store an icon for host under iconName, blocking on each download. A failed
        /// subdomain falls back to its root host while keeping the subdomain's name.
        /// </summary>
        public void ____x_____x_xxx__xxxxxx(string host, string iconName = null)
        {
            if (SkipWebRequests)
                return;

            Log._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("v.'$?3\u0003K\u0014\u0016ò§ïµúÂÜØÛÐ¨í²´\u0090É\u008BÇ\u0083", "¡³\u001EÆÙÇ\u0083"), new object[] { host }), 224);

            // rootHost decides which fallbacks apply and whether to recurse.
            var rootHost = ______xx_xxxxx___x_x____.________x__x__xx__x_x_x_(host);

            if (iconName == null)
                iconName = host;

            bool stored = false;

            // The page for the host is searched first. The second page variant is tried only when
            // the host is its own root.
            var iconUrl = FindIconUrl(Unscramble("", "öÊ\u0081O\\\u0095[õÞ\u009B'(î") + host);
            if (iconUrl == null && host == rootHost)
                iconUrl = FindIconUrl(Unscramble("", "PôÝ\u0097J\u001B") + host);

            if (iconUrl != null)
                stored = TryStoreIcon(iconUrl, iconName);

            // When no icon reference was found or storing it failed, fixed icon URLs built from
            // the host are tried. The second one applies only to root hosts.
            if (!stored)
                stored = TryStoreIcon(Unscramble("\\O69jxq", "S\u009CïTi\u000C\u000B") + host + Unscramble("·ùÇÛÝØ\u00AD§þ¾½\u008A", "l7Ö\u001E9î`~¤ºç\u0002c"), iconName);

            if (!stored && host == rootHost)
                stored = TryStoreIcon(Unscramble("", "\"\u0086üâú\u0091áP") + host + Unscramble("<|@^FUR*e;:\u000F", "½Z\u0006ôK\u0018ßy\u001Bè¶À\u00A0·\u000FË"), iconName);

            if (stored)
            {
                Log._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "\u000BEa'\u0018§<½\u008D^Ó)¡"), new object[] { host }), 255);

                return;
            }
            // For a subdomain, the whole sequence is repeated for the root host with iconName set
            // to the subdomain. In that call host equals rootHost, so the root-only fallbacks run
            // there.
            if (rootHost != host)
            {
                ____x_____x_xxx__xxxxxx(rootHost, host);
                return;
            }
            // When nothing could be stored for a root host, the failure is logged and the blob
            // store is called with the icon name.
            Log._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("{/):|\u0016I\u0016\u001E\u0010á¬õû×ÁÌÙÓä\u00AD½«À\u009CÞ\u0088", ""), new object[] { host }), 262);
            _blobStore.__x_x_xx___xx_xxxxx_x___(iconName);
        }

        /// <summary>
        /// Downloads iconUrl and stores it under iconName. Returns true only when the store reports
        /// success and a count above zero.
        /// </summary>
        private bool TryStoreIcon(string iconUrl, string iconName)
        {
            var response = _xxx_xxx_x__x_x_x_xxx_x.__x___xxx_xxx_x_xx__xx__(iconUrl, 2000).Result;

            // Requires a non-null response with status OK, and rejects content types starting with
            // the unscrambled prefix, compared case-insensitively.
            if (response != null && response.StatusCode == HttpStatusCode.OK && !response.ContentType.StartsWith(Unscramble("ÕÍ×Â", ""), StringComparison.InvariantCultureIgnoreCase))
            {
                ___x_x_x__xxxx___xx_x__ storeResult = null;

                if (response.ContentType.StartsWith(Unscramble("?0\u0005\u000C\u0017Vóñé", "´\u001FV,MØ6"), StringComparison.OrdinalIgnoreCase))
                {
                    // Matching content is decoded into a 128 by 128 bitmap and re-encoded as PNG
                    // at quality 100. A null bitmap or a failed encode leaves storeResult null.
                    using (var bitmap = __xxxxx____x_x_xxx__._x_xxxxxx_x_xxx_xx_xx(response.GetResponseStream(), 128, 128, out _))
                    using (var pngStream = new MemoryStream())
                    {
                        if (bitmap != null && bitmap.Encode(pngStream, SKEncodedImageFormat.Png, 100))
                        {
                            // The stream is rewound after encoding. Without this the store would
                            // start reading at the end and receive no bytes.
                            pngStream.Position = 0;

                            storeResult = _blobStore.__xxx___x_xxx__x___xxxxx(pngStream, iconName);
                        }
                    }
                }
                else
                    storeResult = _blobStore.__xxx___x_xxx__x___xxxxx(response.GetResponseStream(), iconName);

                if (storeResult != null && storeResult._x_xx_x__xx_xxx__xx_x() && storeResult.__x_xx_xxxxx____x_xx__x > 0)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Fetches pageUrl, pulls out its head section and returns the first icon reference as an
        /// absolute URL. It returns null on a failed fetch, no section, no matching tag, or a
        /// matching tag without the reference attribute.
        /// </summary>
        private string FindIconUrl(string pageUrl)
        {
            var response = _xxx_xxx_x__x_x_x_xxx_x.__x___xxx_xxx_x_xx__xx__(pageUrl, 2000).Result;
            if (response == null || response.StatusCode != HttpStatusCode.OK)
                return null;

            // The whole body is read as UTF-8 before parsing, and the reader and response are
            // closed before the string work starts.
            StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
            string head = ExtractSection(reader.ReadToEnd());
            reader.Close();
            response.Close();

            if (head == null)
                return null;

            // Relative references resolve against the page URL unless a base value is found in the
            // head below.
            string baseUrl = pageUrl;

            int index;
            // The base value is cut from a single line. Its start is found after the first and
            // then a second delimiter, with another delimiter tried if the second is missing, and
            // its end at a closing character, with a second closing character as fallback.
            if ((index = head.ToLower().IndexOf(Unscramble("", "#]H\n\u0006ÑdÊDl"))) != -1)
            {
                int endOfLine = head.IndexOf(Unscramble("¹", "z\u0006N¸"), index);
                if (endOfLine != -1)
                {
                    string titleLine = head.Substring(index, endOfLine - index);
                    string titleLineLower = titleLine.ToLower();
                    index = titleLineLower.IndexOf(Unscramble("\u0013ðìö", "Ï¦ä ¬«¯«"));
                    if (index != -1)
                    {
                        index = titleLineLower.IndexOf(Unscramble("\u008B", "DuÈ4|ø\u001C\u008CDë"), index);
                        int prevPipe = index;
                        if (index != -1)
                            index = titleLineLower.IndexOf(Unscramble("&", "e8üi\u0090"), index);
                        if (index == -1)
                            index = titleLineLower.IndexOf(Unscramble("©", "áw\u0098\u009C¯Ù45Dr®"), prevPipe);
                        if (index != -1)
                        {
                            index++;
                            endOfLine = titleLineLower.IndexOf(Unscramble("·", "ï&´ÊÁ\u0094A¿ô\u0087"), index);
                            if (endOfLine == -1)
                                endOfLine = titleLineLower.IndexOf(Unscramble("Î", "o\u0087}uÅ4Ù\u0008"), index);
                            if (endOfLine != -1)
                            {
                                baseUrl = titleLine.Substring(index, endOfLine - index);
                                Log._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "¢¬5Ð\u0002/¾×7\u001Eõ¥"), new object[] { baseUrl }), 335);
                            }
                        }
                    }
                }
            }

            // The loop runs only while the tag token is found past position 0. Each pass drops the
            // text up to and including the five-character token.
            int iImg = head.ToLower().IndexOf(Unscramble("\tP*$:", "îtS~7<\u0089!"));
            while (iImg > 0)
            {
                head = head.Substring(iImg + 5);

                iImg = head.ToLower().IndexOf(Unscramble("", ""));
                // The tag text runs up to the next delimiter, or to the end of the head when none
                // follows.
                string tag = iImg > 0 ? head.Substring(0, iImg) : head;
                string tagLower = tag.ToLower();

                // A tag qualifies when it contains any of the listed attribute fragments. The
                // first qualifying tag ends the search.
                if (tagLower.IndexOf(Unscramble("", "")) != -1 ||
                    tagLower.IndexOf(Unscramble("", "")) != -1 ||
                    tagLower.IndexOf(Unscramble("»µ»þØÌÑ\u0093af~5", "\u0088ãbúÛ®Ú«ê")) != -1 ||
                    tagLower.IndexOf(Unscramble("", "")) != -1 ||
                    tagLower.IndexOf(Unscramble("", "1º$¶¿¼Z")) != -1 ||
                    tagLower.IndexOf(Unscramble("\u00AD\u0083\u0081ÉÜpb~jkEX@\u001B+*?9y", "Õ\u00991?\u0096dÚ")) != -1 ||
                    tagLower.IndexOf(Unscramble("¦¾\u008EÉÍ×Üue{iVJEC\u001E,/<4C", "")) != -1 ||
                    tagLower.IndexOf(Unscramble("»µ»þØÌÔ\u0089jfbc}PX\u0013S\"'!q", " XG\no¥ÔAA\u0019\u0010j¸")) != -1
                )
                {
                    // Skipping the four-character attribute token leaves the raw reference text.
                    // If the attribute is missing, the search gives up rather than trying later
                    // tags.
                    int hrefIndex = tagLower.IndexOf(Unscramble("->6<", "{Fâ\u00A0"));
                    if (hrefIndex == -1)
                        return null;
                    string iconUrl = tag.Substring(hrefIndex + 4);

                    var parts = iconUrl.Split(Unscramble("\u000E", "").ToCharArray());

                    // The first piece longer than seven characters is split again, and its first
                    // piece longer than seven becomes the reference. When no piece is that long,
                    // the raw text after the attribute is kept.
                    for (int ul = 0; ul < parts.Length; ul++)
                    {
                        if (parts[ul].Length > 7)
                        {
                            parts = parts[ul].Split(Unscramble("\u0092", "Ê\u001FH\u00831pªz").ToCharArray());
                            for (int u2 = 0; u2 < parts.Length; u2++)
                            {
                                if (parts[u2].Length > 7)
                                {
                                    iconUrl = parts[u2];
                                    // The reference is completed according to its prefix. One
                                    // prefix gets a fixed scheme, one gets a scheme plus the host
                                    // of baseUrl, one is kept as is, and anything else is appended
                                    // to baseUrl.
                                    if (iconUrl.StartsWith(Unscramble("jc", "\u009B\u0081IÞ")))
                                        iconUrl = Unscramble("àûâí\u009E", "") + iconUrl;
                                    else if (iconUrl.StartsWith(Unscramble("\u0093", "&e#\u000EªFj\u008B")))
                                        iconUrl = Unscramble("êýäç¤\u008A\u0083", "\u0083Ò÷4Þd\u0091") + ______xx_xxxxx___x_x____._xxxxxx__xxx___x_xxx_(baseUrl) + iconUrl;
                                    else if (iconUrl.StartsWith(Unscramble("ÊÝÄÇ", "çrÇ\u0080ëþ\u008BG")))
                                    { }
                                    else
                                        iconUrl = baseUrl + iconUrl;
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    // The chosen reference is logged and returned without checking that it
                    // downloads.
                    Log._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "\tscM_Ý\u009B$o\u001Fó") + iconUrl), 394);
                    return iconUrl;
                }
            }
            return null;
        }
    }
}
