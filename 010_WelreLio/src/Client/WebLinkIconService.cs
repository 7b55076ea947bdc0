/*
 * Fetches link titles and image files for queued items and stores the images in a blob store. The
 * constructor hands ProcessQueueItem to the queue, and QueueIconDownload enqueues items of that
 * same type when an icon file is missing. ProcessQueueItem may first resolve a title
 * (GetLinkTitle, then a static helper given the URL, then the host) and write it through
 * _brainService with retries. It then calls DownloadIcon when neither icon file exists.
 * DownloadIcon looks for an icon link through FindIconUrl and ExtractHead, tries fixed locations,
 * stores results through TryStoreIcon, and recurses onto parentDomain when every attempt fails.
 * String constants are kept XOR-encoded and passed through Decrypt where they are used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using SkiaSharp;

namespace WelreLio.Client
{
    /// <summary>
    /// All instance fields are set once in the constructor. Per-item work uses only locals and
    /// contexts resolved during the call.
    /// </summary>
    public class WebLinkIconService
    {
        /// <summary>
        /// Resolved from on each ProcessQueueItem and GetLinkTitle call rather than held in a
        /// field.
        /// </summary>
        private readonly WelreLio.Core.IDependencyResolver _dependencyResolver;
        /// <summary>
        /// Receives image streams in TryStoreIcon. When every lookup in DownloadIcon fails, it also
        /// receives the blob key through its ____xx_x_xxxxxxx___x_xx_ method.
        /// </summary>
        private readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.ICoreBlobStore _blobStore;
        private readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x _brainService;
        private readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.ICoreQueue _queue;
        /// <summary>
        /// Maps a host to two file paths. ProcessQueueItem downloads only when neither file exists,
        /// while QueueIconDownload checks only the ____xxxx_xxx_x__x_x_x__ path.
        /// </summary>
        private readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx _iconPaths;
        /// <summary>
        /// Opened per FindBestEntry call and disposed by that method's using block.
        /// </summary>
        private readonly WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_.IClientDataConnectionManager _connectionManager;

        public WebLinkIconService(WelreLio.Core.IDependencyResolver dependencyResolver, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.ICoreBlobStore blobStore, WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x brainService, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.ICoreQueue queue, WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx iconPaths, WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_.IClientDataConnectionManager connectionManager)
        {
            _dependencyResolver = dependencyResolver;
            _blobStore = blobStore;
            _brainService = brainService;
            _queue = queue;
            _iconPaths = iconPaths;
            _connectionManager = connectionManager;
            // Hands ProcessQueueItem to the queue as an Action over the same item type that
            // QueueIconDownload enqueues, which links the enqueue side to the processing side.
            queue._x_xxxxx__xxxx_x_x_x___(new Action<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_xx_x__xxx_xx__x__>(this.ProcessQueueItem));
        }

        /// <summary>
        /// Each character is XORed with (seed + 7*i) % 255, because % binds tighter than ^. The
        /// seed is the sum of the first four key characters, truncated to 16 bits by the char cast.
        /// The mask stays in 0..254, so only the low eight bits change, and the same call both
        /// encodes and decodes. Example: key characters summing to 400 give masks 145, 152 and 159
        /// at positions 0, 1 and 2. The key needs at least four characters; no others are read.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Handles one item synchronously on the calling thread: network fetches, up to five polls
        /// with sleeps, a blocking .Result wait and DownloadIcon all run before it returns.
        /// </summary>
        private void ProcessQueueItem(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_xx_x__xxx_xx__x__ item)
        {
            WelreLio._x_____x_xxxxxx__xx___x.__x_x_xxxx_x_x_xxx___xx context = this._dependencyResolver.___xxxx_xxxx__x__x_xx<WelreLio._x_____x_xxxxxx__xx___x.__x_x_xxxx_x_x_xxx___xx>();
            // GetLinkTitle passes GuidToString here. This call instead passes a callback that
            // ignores its Guid and returns the item's __x__x__xxx_xxx_xxxxxx__ value for every id.
            // FindBestEntry is the entry chooser in both places.
            context._x__x_xxxxx_x_xx_x___x_x(new System.Collections.Generic.List<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)item.__x____xx_xxx_____x___xx._x__xxx__xxx__xxx_____xx), item.__x____xx_xxx_____x___xx._x____xx__xxx_xx__xxxx_, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x)5, item.__x____xx_xxx_____x___xx.____x__xx_x__xxxxxx___x, (System.Guid _) => item.__x____xx_xxx_____x___xx.__x__x__xxx_xxx_xxxxxx__, this.FindBestEntry);
            string host = WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.___xxx_x____x_x_x__xx_x(item.__xx___xxxx__xx_xxx_x__x);
            // An empty host ends processing before any title or icon work.
            if (host == "")
            {
                return;
            }
            // Zero skips the title step and goes straight to the icon check. QueueIconDownload
            // always enqueues zero, so its items reach only the icon step. Value 1 selects the
            // synchronous update below; any other non-zero value selects the task-based one.
            if (item._x__xxxxxxxx__x__xx_x___ != (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_)0)
            {
                // This brain is disposed when the block ends, after the update and the follow-up
                // _xx___xx__x_xxxxxxx_x_x call.
                using (WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x____x___xxx_xxx__xx_ brain = context.___x_xx_x_xxxx_x__x____(item.__x____xx_xxx_____x___xx.__x___x_xx_xxxxxxx______))
                {
                    // Title fallbacks, in order: GetLinkTitle, which is non-null only for URLs
                    // starting with the ___xxx__xx__x_x__x_ prefix; then the static helper given
                    // the URL and 2000; then the host itself.
                    string title = this.GetLinkTitle(item.__xx___xxxx__xx_xxx_x__x, item.__x____xx_xxx_____x___xx);
                    if (title == null)
                    {
                        title = WelreLio._xxx______xxxxx_xx__xxx_._xxx_xxxx__x__xxx___x_x_._______x_x__xxxxx__xxxx(item.__xx___xxxx__xx_xxx_x__x, 2000);
                    }
                    if (title == null)
                    {
                        title = host;
                    }
                    if (title != null)
                    {
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx updateResult;
                        int attempts = 0;
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx attachments;
                        // Polls the attachment lookup until it succeeds and its first attachment
                        // is non-null. It makes at most five calls, with a 50 ms sleep before each
                        // retry, so the worst case adds 200 ms of sleeping. Example: success on
                        // the third call means two sleeps and attempts = 3.
                        do
                        {
                            if (attempts > 0)
                            {
                                System.Threading.Thread.Sleep(50);
                            }
                            attachments = this._brainService._xxxxx_xxx_____xx__xxxx_(brain.__x_x_x_xxxxxx__x_x_, item.__x_xx___x____xxx__x__xx);
                            attempts++;
                        }
                        while (!(attachments._x_xx__x_x__x_xx____x() && (object)attachments.Data.Attachments[0] != null) && attempts < 5);
                        // The condition is tested again because the loop also ends after five
                        // attempts without success.
                        if (attachments._x_xx__x_x__x_xx____x() && (object)attachments.Data.Attachments[0] != null)
                        {
                            if (item._x__xxxxxxxx__x__xx_x___ == (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_)1)
                            {
                                updateResult = this._brainService._x_xx_x_x___x___x__xx___(brain, item.__x_xx___x____xxx__x__xx, title);
                            }
                            else
                            {
                                // Blocks on the task's Result, so this thread waits until the
                                // update finishes.
                                updateResult = this._brainService.__xx_xx_xx_xx__x___xx_(brain, item.__x_xx___x____xxx__x__xx, title).Result;
                            }
                            // _xx___xx__x_xxxxxxx_x_x runs only after a successful update. A null
                            // or failed result skips it.
                            if ((object)updateResult != null && updateResult._x_xx__x_x__x_xx____x())
                            {
                                brain._xx___xx__x_xxxxxxx_x_x();
                            }
                        }
                        else
                        {
                            // Reached when all five polls fail. It logs the item id between two
                            // Decrypt fragments with code 103, and the icon step below still runs.
                            _logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decrypt("ø¤¥¿¿\u0085È\u009C\u0093\u0089%mgn@KG[X*?r7\u0001\n\u000BU\u001Aìø±", "ŽÙïlpëù«ôØ«ª«ŽØê°ÜÜÛï«ÞÚãëÛæÞÓ¹ÕÓêïîðÅëž«½½÷ÙÒÕ×ÑÝ«¬ñ¯¨ê¯­ÀÏÈãÈÜ×Ý") + string.Format("{0}", item.__x_xx___x____xxx__x__xx) + Decrypt("ú\u0083\u008D\u008C\u0097\u0088vi3nIM\u000FWI0*11\r\u0002\0\u0001\\çåôë¿ÈÂÀ\u009B§±¹¤ª", "åîýõïçèÑÉÜÞëà˳"), Array.Empty<object>()), 103);
                        }
                    }
                }
            }
            // Both paths derive from the same host, and an existing file at either path suppresses
            // the download.
            string iconPath = _iconPaths.___xxxx_x_____xxx___x_(host);
            string altIconPath = _iconPaths.____xxxx_xxx_x__x_x_x__(host);
            if (!File.Exists(iconPath) && !File.Exists(altIconPath))
            {
                // The icon step opens its own brain; the title block's brain has already been
                // disposed by this point.
                using (WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x____x___xxx_xxx__xx_ iconBrain = context.___x_xx_x_xxxx_x__x____(item.__x____xx_xxx_____x___xx.__x___x_xx_xxxxxxx______))
                {
                    // A null blobKey makes DownloadIcon store under host. DownloadIcon returns
                    // nothing, so the two calls below run whether or not an image was stored.
                    this.DownloadIcon(host, null);
                    // Passes a one-element array holding this item's id, followed by the same
                    // follow-up call used after a title update.
                    iconBrain._xxxxx_x_x__x_xxx_x_xx_.__x___x__x__x_x_xxx_x__(new System.Guid[]
                    {
                        item.__x_xx___x____xxx__x__xx
                    });
                    iconBrain._xx___xx__x_xxxxxxx_x_x();
                }
            }
        }

        /// <summary>
        /// Enqueues only when the second icon path for host is missing. The item carries a Decrypt
        /// prefix joined to host as its URL, plus thoughtId and kind zero, so ProcessQueueItem goes
        /// straight to the icon step. Example: if only the first path exists, an item is still
        /// enqueued, but ProcessQueueItem then finds that file and skips the download.
        /// </summary>
        public void QueueIconDownload(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xx_xxxxx__xx_x__xx_x_ brainInfo, Guid thoughtId, string host)
        {
            string text = _iconPaths.____xxxx_xxx_x__x_x_x__(host);
            if (!File.Exists(text))
            {
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_xx_x__xxx_xx__x__ item = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_xx_x__xxx_xx__x__(brainInfo, Decrypt("", "'ªcÚ,8íJ\u0004\u0001³6") + host, thoughtId, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_)0);
                this._queue._x___x_xxx___xxxx_x_(item, false);
            }
        }

        /// <summary>
        /// Serves as the Func&lt;Guid, string&gt; callback in GetLinkTitle and returns the default
        /// "D" format of the id.
        /// </summary>
        private string GuidToString(Guid id)
        {
            return id.ToString();
        }

        /// <summary>
        /// Scans every entry of brainId and considers only those whose id equals preferredId or
        /// appears in candidateIds. candidateIds.Contains is linear, so the cost grows with entries
        /// times candidates. Returns null when nothing matches.
        /// </summary>
        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xx_______x____x__x____ FindBestEntry(Guid brainId, Guid preferredId, System.Collections.Generic.List<Guid> candidateIds)
        {
            WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._x_xx__xxxxxx___x_xx best = null;
            using (WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_._xxx__xxxx_x_xxx__x__xxx connection = this._connectionManager.__xxxx__x___xx_x___xxx())
            {
                foreach (WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._x_xx__xxxxxx___x_xx entry in connection._x_x_x________x__xx__x_(brainId))
                {
                    if (entry.__x__xx_xx____xxx_x_xxx == preferredId || candidateIds.Contains(entry.__x__xx_xx____xxx_x_xxx))
                    {
                        // Kind 3 is taken at once and stops the scan, even if an earlier match was
                        // kept.
                        if (entry.___xx_xx_xx_xx___xx___xx == (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x)3)
                        {
                            best = entry;
                            break;
                        }
                        // Otherwise the first match is kept, and it is replaced only when it is
                        // kind 1 and a later match is kind 2. Example: matches of kinds 1, 2, 0
                        // yield the kind-2 entry; kinds 0, 2 yield the kind-0 entry; kinds 1, 3
                        // yield the kind-3 entry.
                        if (best == null)
                        {
                            best = entry;
                        }
                        else if (best.___xx_xx_xx_xx___xx___xx == (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x)1 && entry.___xx_xx_xx_xx___xx___xx == (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x)2)
                        {
                            best = entry;
                        }
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// Returns null for any URL not starting with the ___xxx__xx__x_x__x_ prefix, which sends
        /// ProcessQueueItem to its other title sources.
        /// </summary>
        public string GetLinkTitle(string url, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xx_xxxxx__xx_x__xx_x_ brainInfo)
        {
            string result;
            if (url.StartsWith(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xx____x_x_x_xxxxx_xxxx))
            {
                // Drops the first eight characters and splits the rest on '/'. Example: a
                // remainder "a/b/c" gives parts a, b, c and the default title "c"; "a/b" gives two
                // parts and a null title.
                string[] parts = url.Substring(8).Split(new char[]
                {
                    '/'
                });
                string title = null;
                if (parts.Length >= 3)
                {
                    title = parts[parts.Length - 1];
                    Guid brainId = Guid.Empty;
                    Guid itemId = Guid.Empty;
                    // Only parse result 2 leads to a lookup, with brainId and itemId filled by
                    // reference. Any other result keeps the path-segment title.
                    if (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xxx______xxxxxx_______(url, ref brainId, ref itemId) == (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__)2)
                    {
                        // Sets up the resolved context as ProcessQueueItem does, except that the
                        // name callback is GuidToString.
                        WelreLio._x_____x_xxxxxx__xx___x.__x_x_xxxx_x_x_xxx___xx context = this._dependencyResolver.___xxxx_xxxx__x__x_xx<WelreLio._x_____x_xxxxxx__xx___x.__x_x_xxxx_x_x_xxx___xx>();
                        context._x__x_xxxxx_x_xx_x___x_x(new System.Collections.Generic.List<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)brainInfo._x__xxx__xxx__xxx_____xx), brainInfo._x____xx__xxx_xx__xxxx_, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x)5, brainInfo.____x__xx_x__xxxxxx___x, new Func<Guid, string>(this.GuidToString), new Func<Guid, Guid, List<Guid>, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xx_______x____x__x____>(this.FindBestEntry));
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xx_xxxxx__xx_x__xx_x_ linkedBrain = context._x___xx_xx_x__x___xx(brainId);
                        // If the linked brain's __xxx_xxxx_x___x__xx____ is zero, the segment
                        // title stays. Otherwise a thought with itemId supplies the title, then a
                        // link with itemId, and if neither exists the segment title stays.
                        if (linkedBrain.__xxx_xxxx_x___x__xx____ != (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x)0)
                        {
                            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought = this._brainService._xxxxxx__x___xx_x___x_x_(linkedBrain, itemId).Thought;
                            if ((object)thought != null)
                            {
                                title = thought.___x_xxx_x_xx__x__x_x;
                            }
                            else
                            {
                                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ link = this._brainService._xx_x_xx_____xxxxxxx_x__(linkedBrain, itemId).Link;
                                if ((object)link != null)
                                {
                                    title = link.___x_xxx_x_xx__x__x_x;
                                }
                            }
                        }
                    }
                }
                result = title;
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Splits html on the characters of a Decrypt string and works on the first line that
        /// contains HeadStart, matched without regard to case. It returns the text after the
        /// opening tag up to HeadEnd, joining later lines when HeadEnd is not on that line.
        /// </summary>
        private string ExtractHead(string html)
        {
            string[] lines = html.Split(Decrypt("¼", "¬»ª¨«®®þ¿´³è®¶½¸áÕÓÔо·º¹½¥¯¡ÜÌåÏÕÂÁÂÁ¯Î¸Ç®Ò×àäèÛÇ\u008Fì¬\u0083¦Å¿Ã¼¹¿¶­Å®¬ÃøýëÕإԹÃÜ͵¶¾Å³á»·ú³º¶Üþ÷ó¯¾Ä¿·Í̶¶³¶ÀÕ±ÐÃĹ­±³²êìáÜ­¹¾Á¶º¿¶¢åôôê¿¾È¼­­¾¹°¼¾¶×Ò´ÛÝð×Îüɰ̱·¹®Ê¯ÓÜÍÙÐÓ²ÙáÄ˼ÀÆÆÀ\u009Dß¿ÑÞÐØ񥻷°¿½Ë®±Ãº¯ƸÎÀÓ·¹®¸À¹û¶³¹³áÔ¹ÕÅðÜÝ¶»½»³ÒÏ®¬½ªÙ«Ï»·áØ­À¾ÆÙ©¾º½ÈÙÇ̃©Å¶¼ÃÏËǵïá¼±»ï·ÆÂÐÐÏÅÍâáí̿½·Ï·¿Ã­¹«À¨¿³¾¿¹³ÛÛïÖÛÃÙ³·²¯¶²À»Ôǻ͸¹·²Èɲ°¡ÌÆëÌÍÓÃùáêðåÍï̱ô¯½»â×²°½Ô·±Çîë×þÊÁ½½¸ãîèÞÅÊñϲèöë¬×͸çǸÖÃɼ¿§ß¯·¸º·¼¥±óòñÓïýù¶»¸­î»·¯³¸").ToCharArray());
            // Stays null when no line contains HeadStart, because head is assigned only on a
            // match.
            string head = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.ToLower().IndexOf(HeadStart) != -1)
                {
                    // Without HeadTag on the line, head starts after the first occurrence of a
                    // one-character marker anywhere in the line. Example: HeadStart at index 4 and
                    // the marker at 10 give head from index 11. A marker at 2, or a missing one
                    // (-1), is below 4 and returns null.
                    if (line.ToLower().IndexOf(HeadTag) == -1)
                    {
                        int start = line.ToLower().IndexOf(HeadStart);
                        int close = line.ToLower().IndexOf(Decrypt("M", "§¦ÍÌÅÁÇÆ"));
                        if (close < start)
                        {
                            return null;
                        }
                        head = line.Substring(close + 1);
                    }
                    else
                    {
                        // With HeadTag present, head starts just past the tag's length and is
                        // trimmed.
                        int tagIndex = line.IndexOf(HeadTag);
                        head = line.Substring(tagIndex + HeadTag.Length);
                        head = head.Trim();
                    }
                    // When HeadEnd is on the same line, head is cut there, trimmed and returned at
                    // once.
                    int end = head.ToLower().IndexOf(HeadEnd);
                    if (end != -1)
                    {
                        head = head.Substring(0, end);
                        head = head.Trim();
                        return head;
                    }
                    // Each later line is trimmed and appended after a Decrypt separator. The line
                    // holding HeadEnd contributes only the text before it and ends the loop.
                    // Without any HeadEnd, every remaining line is appended.
                    for (int j = i + 1; j < lines.Length; j++)
                    {
                        line = lines[j];
                        int lineEnd = line.ToLower().IndexOf(HeadEnd);
                        if (lineEnd != -1)
                        {
                            line = line.Substring(0, lineEnd);
                            head = head + Decrypt("*", "^\u009EAË\u0083f{") + line.Trim();
                            break;
                        }
                        head = head + Decrypt("\u0017", "g3 |óá\u0011ÍPx\u009Av)\u001C©%") + line.Trim();
                    }
                    // Only the first line containing HeadStart is processed; later lines are
                    // ignored.
                    break;
                }
            }
            return head;
        }

        /// <summary>
        /// Tries four sources in order. First, an icon link in the page at a Decrypt prefix plus
        /// host. Second, the same with another prefix, only when host equals parentDomain. Third, a
        /// fixed location built around host. Fourth, another fixed location, again only when host
        /// equals parentDomain. The first stored image ends the method.
        /// </summary>
        public void DownloadIcon(string host, string blobKey = null)
        {
            _logger._xx_xx___x__xx_x_xx_xx__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decrypt("ŠÓ©¼®©»ÛËÞÚÒÈÄÕ", "ͧλ«®¯æñ̳˲æåêëìê¯¸§¬"), new object[]
            {
                host
            }), 253);
            string parentDomain = WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__._____x_x___x_x__xx_x_x__(host);
            // The recursive call below passes the current host as blobKey. Example: host H with
            // parentDomain P ≠ H calls DownloadIcon(P, H). A success there stores under H. If P is
            // its own parentDomain and also fails, the final blob-store call also receives H.
            if (blobKey == null)
            {
                blobKey = host;
            }
            bool found = false;
            string iconUrl = this.FindIconUrl(Decrypt("Ú±Þ¶ß", "ÞPéy\u0084Z\u00AD\u00950") + host);
            if (iconUrl == null && host == parentDomain)
            {
                iconUrl = this.FindIconUrl(Decrypt("DGN1r`y*\u0013\u001C\\", "<f(aï)\u008A1") + host);
            }
            if (iconUrl != null)
            {
                // A found link is only a candidate: if TryStoreIcon rejects it, the fixed
                // locations are still tried.
                found = this.TryStoreIcon(iconUrl, blobKey);
            }
            if (!found)
            {
                found = this.TryStoreIcon(Decrypt("belo\u001C\u0002\u001B", "R<Ñ©óÒê\u0085") + host + Decrypt("Y\u001BåýûúÏÉ\u0080Üß¬", "§ºÏºÚÕÏ«Ñ¼û÷ªÂ§²ºÖÙèÑðÍÎÜÒ·‡š£œ~™¤Œ›¨ª‡ñ¸ƒƒ“ÊÓÌÆ»¼½Êú“™¢ÏÓÞ«üôûúõ‡™œ¥›³ýìúìֲђ­ÊáÆáèÐӬʎ¤ºðù’³‹Ÿ³§²§žŸ«ã"), blobKey);
            }
            if (!found && host == parentDomain)
            {
                found = this.TryStoreIcon(Decrypt("¿ª\u0091\u009CÉÕ-~g`0", "’ËÄͼéþé̾×ñù€Á½®¯ÞÏÓ°ÆÉÕÍ´ÀÌú¦¶²¶¹®·˜Ö«••¥º«²½©ò¡ñĿ˴¼°¸áÿè¯ß÷·¾µ¶ö¿¥ó¨¨º­þ˜’£²²¾·Ô¼·É") + host + Decrypt("°®¿¾¾º¿Á¸óðüäúÓÞɨÊÍÐ\u009Bš¦–›±ÁÉÅ´·°¿¯Ø×ÆÐË©«¹«¤ úÚÛãç¡\u0094ì)++2-,%%/+-#æøõñ\u008B¼³²¼Í´¼œàúÈÛРÓÓÂÓÕ£¨£¤¼Ï¦Ì", "ÀÃÇ{HÍÇ"), blobKey);
            }
            if (found)
            {
                _logger._xx_xx___x__xx_x_xx_xx__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decrypt("\u0096¸«\u008B\u0088Ó\u009Cc\u007FytqK\u000CUU3h4f ", "_b·WåÆÇ"), new object[]
                {
                    host
                }), 284);
                return;
            }
            // Recursion stops at a host that is its own parentDomain, or at the first success.
            if (parentDomain != host)
            {
                this.DownloadIcon(parentDomain, host);
                return;
            }
            // Reached only when host is its own parentDomain and every attempt failed. blobKey is
            // passed to the blob store after logging with code 291.
            _logger._xx_xx___x__xx_x_xx_xx__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decrypt("¶\u0090ef(b=BB\\]`!/#5\0\u0005\u001FX\u0019éÿ´à\u0092Ô", "¼/\nü*Açg"), new object[]
            {
                host
            }), 291);
            this._blobStore.____xx_x_xxxxxxx___x_xx_(blobKey);
        }

        /// <summary>
        /// Accepts only a non-null 200 OK response whose ContentType does not begin with one
        /// Decrypt prefix (invariant culture, ignoring case). Success needs a non-null store
        /// result, its success flag and a positive __x_x_xx_x__xxx_xxxxxx_, so a zero-length store
        /// counts as failure.
        /// </summary>
        private bool TryStoreIcon(string url, string blobKey)
        {
            HttpWebResponse response = WelreLio._xxx______xxxxx_xx__xxx_._xxx_xxxx__x__xxx___x_x_._xx____x_x_x___xxxxx__x_(url, 2000);
            bool result;
            if (response != null && response.StatusCode == HttpStatusCode.OK && !response.ContentType.StartsWith(Decrypt("LZ>9", "Ów\u0012ÚO?6s"), StringComparison.InvariantCultureIgnoreCase))
            {
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx stored = null;
                // ContentTypes beginning with a second prefix are decoded by a helper given 128
                // and 128 and re-encoded as PNG at quality 100. All other ContentTypes are stored
                // as the raw response stream.
                if (response.ContentType.StartsWith(Decrypt("\u0090lihs2W]U", "¿>®M£\u0003®8OÔ2\u001Bõ"), StringComparison.OrdinalIgnoreCase))
                {
                    using (SKBitmap bitmap = WelreLio.____x_x_xxx___x_x__xx___._x___x_xxxxx_____x___x_.__x___x_xxxxxxx__x___xxx(response.GetResponseStream(), 128, 128, out _))
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // A null bitmap or a failed Encode leaves stored null, so the method
                            // returns false.
                            if (bitmap != null && bitmap.Encode(stream, SKEncodedImageFormat.Png, 100))
                            {
                                // Encode leaves the stream positioned at its end. Rewinding to
                                // zero lets the blob store read the PNG from its first byte
                                // instead of seeing no bytes.
                                stream.Position = 0L;
                                stored = this._blobStore._xx_x__xxx__xx__x_x__x(stream, blobKey);
                            }
                        }
                    }
                }
                else
                {
                    stored = this._blobStore._xx_x__xxx__xx__x_x__x(response.GetResponseStream(), blobKey);
                }
                result = (stored != null && stored._x_xx__x_x__x_xx____x() && stored.__x_x_xx_x__xxx_xxxxxx_ > 0L);
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns null on a failed fetch, a missing head, no qualifying link segment, or a
        /// qualifying segment without the attribute. Otherwise it returns that segment's href,
        /// resolved against baseUrl.
        /// </summary>
        private string FindIconUrl(string url)
        {
            HttpWebResponse response = WelreLio._xxx______xxxxx_xx__xxx_._xxx_xxxx__x__xxx___x_x_._xx____x_x_x___xxxxx__x_(url, 2000);
            string result;
            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                result = null;
            }
            else
            {
                // The whole body is read into memory, and the reader and response are closed
                // before any parsing.
                StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                string head = this.ExtractHead(reader.ReadToEnd());
                reader.Close();
                response.Close();
                if (head == null)
                {
                    result = null;
                }
                else
                {
                    // baseUrl starts as the requested url. It is replaced only when the tag, its
                    // attribute and both delimiters are all found in head.
                    string baseUrl = url;
                    int pos = head.ToLower().IndexOf(Decrypt("¡ÆÊÁÜ", "²µgÍ®c\u008EAtH"));
                    if (pos != -1)
                    {
                        int end = head.IndexOf(Decrypt("V", "z½ÛT}s4¼"), pos);
                        if (end != -1)
                        {
                            string tag = head.Substring(pos, end - pos);
                            string tagLower = tag.ToLower();
                            pos = tagLower.IndexOf(Decrypt("ef~D", "¸Ñ\u0016lÃ©-ò"));
                            if (pos != -1)
                            {
                                pos = tagLower.IndexOf(Decrypt("B", "À5^+å\tú$"), pos);
                                int attributePos = pos;
                                if (pos != -1)
                                {
                                    // Looks for one delimiter after the attribute and, failing
                                    // that, a second one from the attribute's position. pos then
                                    // moves past the delimiter, and the value runs to the next
                                    // closing delimiter of either kind.
                                    pos = tagLower.IndexOf(Decrypt("ú", "EFDN\u0010ù\fý"), pos);
                                }
                                if (pos == -1)
                                {
                                    pos = tagLower.IndexOf(Decrypt("\u0086", "\u009DnKJ\u001B±ëç"), attributePos);
                                }
                                if (pos != -1)
                                {
                                    pos++;
                                    end = tagLower.IndexOf(Decrypt("*", ""), pos);
                                    if (end == -1)
                                    {
                                        end = tagLower.IndexOf(Decrypt("Ó", "óYl;¡ú9-SZ"), pos);
                                    }
                                    if (end != -1)
                                    {
                                        // tag and tagLower have equal lengths, so the search
                                        // ignores case while the value keeps its original case.
                                        baseUrl = tag.Substring(pos, end - pos);
                                        _logger._xx_xx___x__xx_x_xx_xx__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decrypt("ý¯³Ç³´¸ÐÒÌÏÖÙÜß®ûú¾³ÆÄÓÓŒ’òðê\u007F¶¯¸º¸ÉÏÊØ¬¯«ú»ìÛÔ", "Kl1y¶9"), new object[]
                                        {
                                            baseUrl
                                        }), 364);
                                    }
                                }
                            }
                        }
                    }
                    int linkPos = head.ToLower().IndexOf(Decrypt("p?3\u000F\u0003",
                        "³ÑÅçËÉÏÑàê·¥¶­³°á³µ·®º©"));
                    // The loop runs only while the marker is found past index 0. A match at index
                    // 0, or none at all, skips it and the method returns null.
                    while (linkPos > 0)
                    {
                        // Skips five characters past the marker and takes the text up to the next
                        // marker, or to the end, as one link segment.
                        head = head.Substring(linkPos + 5);
                        linkPos = head.ToLower().IndexOf(Decrypt("\u0098ÇÛ×«", "´Ï¯¼¸·¥²ÏÓö­«ãÉÒàÚÄßÝÛàÈÿĢΩÀümý­èéåâãóêêìðèê"));
                        string linkTag;
                        if (linkPos > 0)
                        {
                            linkTag = head.Substring(0, linkPos);
                        }
                        else
                        {
                            linkTag = head;
                        }
                        string linkTagLower = linkTag.ToLower();
                        // Any of the eight substrings qualifies the segment. The first qualifying
                        // segment decides the result, because both branches inside it return.
                        if (linkTagLower.IndexOf(Decrypt("²§¡½ÿÓð¬¥¤°½ÉÞ¼»®¥ûþ§«¼½¿\u008BŠ‚z¤ù", "£ÙJ÷D<Ò+Ís#")) != -1 || linkTagLower.IndexOf(Decrypt("ÆÙØÇÑÔ××Ú¿ÁÇÈÀÃÈÏÂÇÈÐÞÍÑÑÑÜËÏÛ¿", "§²±ª¬´¬««¡ý¬«¬¾¢««­®¬¼î­«º¢")) != -1 || linkTagLower.IndexOf(Decrypt("¥»\u0089ÌÎÚ `sxp\u0007", "M\u001Fyñ1\u0014'±Qö")) != -1 || linkTagLower.IndexOf(Decrypt("", "¡ž™¡ü£¤¢šøèÒÒÈÃÑÐÛðõæÁèãÏÊɱƽí¾ÙÇÆÐ×ÑÅñ¤…§¨æÙ¬©¹¥¼©§øŽ§Œ†•ÿù÷öøåíøïÐù")) != -1 || linkTagLower.IndexOf(Decrypt("ø«Ìôù÷êðóìò«½ý¯¦²ªýÄ´ºØ´¥³À·¶·Å", "ÃÎ·A'®\u00A0¼u~÷\u0088")) != -1 || linkTagLower.IndexOf(Decrypt("®\u0086\u0086Ìßsoagh@_E\u0018V%\":|", "fÑø«CÆ/NÛ")) != -1 || linkTagLower.IndexOf(Decrypt("˜‰½Ñެ«Š¡¤§«¡ù½«©†…Š¾·«¿¿°Šœª­¡·¼", "áÜÀ\u00856¨é_Ç\u008D\"")) != -1 || linkTagLower.IndexOf(Decrypt("¥¬ÎÍËÏÄÈËÞÕΧ´Ø¹Ž¦ÙÿÑ襉§»¸Í×ÑÇÃËÐÔÒÕÜ·¨¼·² Ú", "Rü\u0096§þ\\®")) != -1)
                        {
                            int hrefPos = linkTagLower.IndexOf(Decrypt("J[UQ", "¼»ª¨´°³°"));
                            // A qualifying segment without the attribute returns null for the
                            // whole page rather than trying later segments.
                            if (hrefPos == -1)
                            {
                                result = null;
                                return result;
                            }
                            // Skips four characters past the attribute's start, then splits twice
                            // on Decrypt delimiter sets, keeping the first fragment longer than
                            // seven characters at each level. Example: fragments of lengths 3 and
                            // 12 pick the 12-character one. If none exceeds seven, href stays as
                            // the raw text after the attribute.
                            string href = linkTag.Substring(hrefPos + 4);
                            string[] parts = href.Split(Decrypt("Ò", "\u009Câxø4ü").ToCharArray());
                            for (int i = 0; i < parts.Length; i++)
                            {
                                if (parts[i].Length > 7)
                                {
                                    parts = parts[i].Split(Decrypt("U", "NåuÈà\u009D\u0014\u0016úÛËÈ\u000C").ToCharArray());
                                    for (int j = 0; j < parts.Length; j++)
                                    {
                                        if (parts[j].Length > 7)
                                        {
                                            href = parts[j];
                                            // Resolution depends on how href starts. One prefix
                                            // gets a Decrypt string prepended. Another gets a
                                            // Decrypt string plus the ___xxx_x____x_x_x__xx_x
                                            // value of baseUrl prepended. A third is kept as is.
                                            // Anything else is appended to baseUrl.
                                            if (href.StartsWith(Decrypt("²\u008B", "y2²?hu6ñ³~")))
                                            {
                                                href = Decrypt("\u001E\tðû¨", "üºÐÑüÕÐÒ") + href;
                                                break;
                                            }
                                            if (href.StartsWith(Decrypt("À", "ʃ­¬®ˆ°Ÿ™")))
                                            {
                                                href = Decrypt("\u001B\u000Eõøµ¹²", "FGwn~á\u0012v") + WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.___xxx_x____x_x_x__xx_x(baseUrl) + href;
                                                break;
                                            }
                                            if (href.StartsWith(Decrypt("¦¡¨\u0093", "\u0091°ñ\u009A¬-¾PXÛbÒ")))
                                            {
                                                break;
                                            }
                                            href = baseUrl + href;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            // Logs the resolved href with code 423 before returning it.
                            _logger._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decrypt("ãÍÅÓ¢§¡ö±\u008B\u0088\u0093\u008Ddl/`tE\u000Bzm\r\u000Bn95\r\u0001Q\u0019\u000B¼\u00AD", "ÝíitjôÔ±Éàì×ÝÇï²îîÞÎÙÔ¶Éï×þïÖí×åů") + href, Array.Empty<object>()), 423);
                            result = href;
                            return result;
                        }
                    }
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Static readonly fields initialize in textual order when the type is first used, and
        /// Decrypt, being static, can run here. One logger is shared by all instances.
        /// </summary>
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger _logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decrypt("«±š²¶¾©¯", "¡h#\u0008"));

        /// <summary>
        /// HeadStart, HeadTag and HeadEnd are the markers ExtractHead searches for. HeadStart and
        /// HeadEnd are always matched against lowercased text.
        /// </summary>
        private static readonly string HeadStart = Decrypt("¿âôùû", "®¨û«¤¸¡ª");

        private static readonly string HeadTag = Decrypt("žý´ÙËßßÕ¡", "\u0082Ëo,<Ä\u0090");

        private static readonly string HeadEnd = Decrypt("\u0092\u009AÔ¦«µæ", "Á5åÑ,\u008F");
    }
}
