/*
 * Fetches favicon-style icons for hosts and names attachments that point at web or brain
 * addresses. RequestIcon puts a FetchIconRequest on the shared queue, and the constructor
 * subscribes OnFetchIconRequest to receive it. The handler can first name the attachment: from a
 * brain item, the page title or the host. Then, if neither icon file exists, it calls
 * DownloadIcon. DownloadIcon tries links found in a page head (FindIconUrl, ExtractHead), then
 * direct URLs (TryDownload). It falls back to the parent domain and marks the name unavailable in
 * the blob store. Literal strings are produced at run time by Unscramble, so the markers and URLs
 * never appear as plain text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

using SkiaSharp;

using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Queue;
using WelreLio.Core.Responses;
using WelreLio.Core.Services;
using WelreLio.SkiaCommon;

namespace WelreLio.Client
{
    /// <summary>
    /// Stateless between requests apart from its injected services; each queued request builds its
    /// own session manager and sessions.
    /// </summary>
    public class IconDownloader
    {
        /// <summary>
        /// Used to resolve a BrainSessionManager per call rather than holding one, so each request
        /// initializes its own manager with that request's brain.
        /// </summary>
        private readonly IDependencyResolver _resolver;
        private readonly ICoreBlobStore _blobStore;
        private readonly ServerApi _serverApi;
        private readonly ICoreQueue _queue;
        /// <summary>
        /// Gives the merged and unmerged icon file paths for a host; their existence decides
        /// whether a download is needed.
        /// </summary>
        private readonly AttachmentPathProvider _filePaths;
        private readonly IClientDataConnectionManager _connectionManager;

        public IconDownloader(IDependencyResolver resolver, ICoreBlobStore blobStore, ServerApi serverApi, ICoreQueue queue,
                              AttachmentPathProvider filePaths, IClientDataConnectionManager connectionManager)
        {
            _resolver = resolver;
            _blobStore = blobStore;
            _serverApi = serverApi;
            _queue = queue;
            _filePaths = filePaths;
            _connectionManager = connectionManager;
            // Subscribing here means requests on the queue reach this instance as soon as it is
            // constructed; RequestIcon relies on it.
            queue.Subscribe(new Action<FetchIconRequest>(OnFetchIconRequest));
        }

        /// <summary>
        /// Reverses a per-character XOR: the seed is the sum of the key's first four characters,
        /// and character i is XORed with (seed + 7i) mod 255, since % binds tighter than ^. For
        /// example, key "ABCD" gives seed 65+66+67+68=266, so index 1 is XORed with (266+7)%255=18.
        /// Applying it twice with the same key returns the input, and the output length always
        /// equals the input length.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void OnFetchIconRequest(FetchIconRequest request)
        {
            // The manager is initialized with the request's brain, subbrains and home thought, and
            // FindSubbrainLink picks access levels; sessions opened below depend on this setup.
            BrainSessionManager sessions = _resolver.Resolve<BrainSessionManager>();
            sessions.Initialize(new List<Guid>(request.Brain.SubbrainIds), request.Brain.Id, SessionMode.Background,
                                request.Brain.HomeThoughtId, _ => request.Brain.Name, FindSubbrainLink);

            // Requests whose address yields no host are dropped before any naming or download
            // work.
            string host = PathUtils.GetHost(request.FileName);
            if (host == "")
                return;

            // FetchMode.None, which RequestIcon uses, skips naming entirely and goes straight to
            // the icon file check.
            if (request.Mode != FetchMode.None)
            {
                using (BrainSession session = sessions.OpenSession(request.Brain.SessionKey))
                {
                    // Label priority: brain item name, then page title (fetched with a 2000 ms
                    // limit), then the bare host.
                    string label = ResolveItemName(request.FileName, request.Brain);

                    if (label == null)
                        label = WebUtils.GetPageTitle(request.FileName, 2000);

                    if (label == null)
                        label = host;

                    if (label != null)
                    {
                        AttachmentResponse response;

                        // Polls the server up to five times, sleeping 50 ms before each retry,
                        // until it reports success with a first attachment; with no success the
                        // last response is kept for the check below.
                        int attempts = 0;
                        do
                        {
                            if (attempts > 0)
                                Thread.Sleep(50);
                            response = _serverApi.GetAttachment(session.Token, request.AttachmentId);
                            attempts++;

                            if (response.IsSuccess() && response.Data.Attachments[0] != null)
                                break;
                        } while (attempts < 5);

                        if (response.IsSuccess() && response.Data.Attachments[0] != null)
                        {
                            AttachmentResponse result;
                            // Update renames an existing attachment; any other mode creates it,
                            // blocking on the async call. The session is committed only when that
                            // server call succeeds.
                            if (request.Mode == FetchMode.Update)
                            {
                                result = _serverApi.UpdateAttachment(session, request.AttachmentId, label);
                            }
                            else
                            {
                                result = _serverApi.CreateAttachmentAsync(session, request.AttachmentId, label).Result;
                            }

                            if (result != null && result.IsSuccess())
                                session.Commit();
                        }
                        else
                        {
                            // Logs the attachment id when five attempts did not produce the
                            // attachment; nothing is created or updated.
                            Log.Error(LogFormat.Create(Unscramble("É÷ôÈÎÖ\u0099³¢ºõ½\u0097\u009E\u0090\u009Bhjk{h\u0003DPUZf+;)B", "p\u009C\u0008zL5[¡")
                                                       + string.Format("{0}", request.AttachmentId)
                                                       + Unscramble("", "(\u0017QC ø["), Array.Empty<object>()));
                        }
                    }
                }
            }

            string mergedPath = _filePaths.GetMergedFilePath(host);
            string unmergedPath = _filePaths.GetUnmergedFilePath(host);
            // The download runs only when neither the merged nor the unmerged icon file exists for
            // the host, so existing icons are never refetched here.
            if (!File.Exists(mergedPath) && !File.Exists(unmergedPath))
            {
                using (BrainSession session = sessions.OpenSession(request.Brain.SessionKey))
                {
                    DownloadIcon(host, null);
                    // Invalidating the attachment after the download lets cached attachment data
                    // be rebuilt against the new icon.
                    session.Attachments.Invalidate(new Guid[] { request.AttachmentId });
                    session.Commit();
                }
            }
        }

        /// <summary>
        /// Only the unmerged file is checked here, while the handler checks both files; the request
        /// is queued with FetchMode.None, so only the download path runs.
        /// </summary>
        public void RequestIcon(BrainInfo brain, Guid attachmentId, string host)
        {
            if (!File.Exists(_filePaths.GetUnmergedFilePath(host)))
            {
                FetchIconRequest request = new FetchIconRequest(brain, Unscramble("¼¯\u0096\u0099ÊØÑ", "ÍÂÞep\u001Dj\u00126\u00ADð") + host,
                                                                attachmentId, FetchMode.None);
                _queue.Enqueue(request, false);
            }
        }

        private string GuidToString(Guid id)
        {
            return id.ToString();
        }

        /// <summary>
        /// Chooses among the brain's subbrain links that match subbrainId or any id in subbrainIds.
        /// An Owner link wins at once; otherwise the first match is kept unless a later ReadWrite
        /// link replaces a ReadOnly one. For matches ReadOnly, ReadWrite, ReadOnly, the result is
        /// the ReadWrite link. With no match it returns null cast to SubbrainModel.
        /// </summary>
        private SubbrainModel FindSubbrainLink(Guid brainId, Guid subbrainId, List<Guid> subbrainIds)
        {
            SubbrainLinkEntity best = null;
            using (ClientDataConnection connection = _connectionManager.OpenConnection())
            {
                foreach (SubbrainLinkEntity link in connection.GetSubbrainLinks(brainId))
                {
                    if (link.SubbrainId == subbrainId || subbrainIds.Contains(link.SubbrainId))
                    {
                        if (link.Level == AccessLevel.Owner)
                        {
                            best = link;
                            break;
                        }

                        if (best == null)
                        {
                            best = link;
                        }
                        else if (best.Level == AccessLevel.ReadOnly && link.Level == AccessLevel.ReadWrite)
                        {
                            best = link;
                        }
                    }
                }
            }

            return (SubbrainModel)best;
        }

        /// <summary>
        /// Returns null for any address that does not start with the brain URI prefix.
        /// </summary>
        public string ResolveItemName(string uri, BrainInfo brain)
        {
            Guid brainId = default, itemId = default;
            if (uri.StartsWith(BrainUri.Prefix))
            {
                // Splits what follows the first eight characters; addresses with fewer than three
                // segments return null.
                string[] segments = uri.Substring(8).Split(new char[] { '/' });
                string name = null;
                if (segments.Length >= 3)
                {
                    // The last segment is the fallback name, kept when the address is not an item,
                    // the target brain has no access, or neither a thought nor a link is found.
                    name = segments[segments.Length - 1];
                    if (BrainUri.Parse(uri, ref brainId, ref itemId) == UriTargetKind.Item)
                    {
                        BrainSessionManager sessions = _resolver.Resolve<BrainSessionManager>();
                        sessions.Initialize(new List<Guid>(brain.SubbrainIds), brain.Id, SessionMode.Background,
                                            brain.HomeThoughtId, GuidToString, FindSubbrainLink);

                        // Uses a fresh manager initialized from the caller's brain, so access to
                        // the target brain is judged through that brain's subbrain links.
                        BrainInfo target = sessions.GetBrain(brainId);
                        if (target.Access != AccessLevel.None)
                        {
                            // A thought is looked up first; the id is tried as a link only when no
                            // thought comes back.
                            ThoughtModel thought = _serverApi.GetThought(target, itemId).Thought;
                            if (thought != null)
                            {
                                name = thought.Name;
                            }
                            else
                            {
                                LinkModel link = _serverApi.GetLink(target, itemId).Link;
                                if (link != null)
                                    name = link.Name;
                            }
                        }
                    }
                }
                return name;
            }
            return null;
        }

        /// <summary>
        /// Splits the page at delimiter characters and returns the text between the head start and
        /// end markers. Pieces spanning several splits are joined with a separator. Returns null
        /// when no piece holds the start marker, or when the close character comes before the tag.
        /// If the end marker never appears, it returns everything gathered up to the last piece.
        /// </summary>
        private string ExtractHead(string html)
        {
            string[] parts = html.Split(Unscramble("Ë", "«\u0087a-éÖ").ToCharArray());
            string head = null;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];

                if (part.ToLower().IndexOf(HeadTagStart) != -1)
                {
                    int endAt;
                    // When the exact tag is absent, only the start marker is present, so the
                    // content begins after the next close character rather than after the tag.
                    if (part.ToLower().IndexOf(HeadTag) == -1)
                    {
                        int tagAt = part.ToLower().IndexOf(HeadTagStart);
                        int closeAt = part.ToLower().IndexOf(Unscramble("\u0003", "Q]!mWcÐÜî"));
                        if (closeAt < tagAt)
                            return null;
                        head = part.Substring(closeAt + 1);
                    }
                    else
                    {
                        int tagAt = part.IndexOf(HeadTag);
                        head = part.Substring(tagAt + HeadTag.Length);
                        head = head.Trim();
                    }

                    endAt = head.ToLower().IndexOf(HeadTagEnd);
                    if (endAt != -1)
                    {
                        head = head.Substring(0, endAt);
                        head = head.Trim();
                        return head;
                    }

                    // The end marker was not in the same piece, so later pieces are appended,
                    // trimmed, until one holds the end marker.
                    for (int j = i + 1; j < parts.Length; j++)
                    {
                        part = parts[j];
                        endAt = part.ToLower().IndexOf(HeadTagEnd);
                        if (endAt != -1)
                        {
                            part = part.Substring(0, endAt);
                            head = head + Unscramble("\u0091", "È\u001DM~È¹ë¸ìÍÐoX") + part.Trim();
                            return head;
                        }
                        head = head + Unscramble("Ä", "\u0090b³>") + part.Trim();
                    }

                    break;
                }
            }

            return head;
        }

        /// <summary>
        /// fileName is the blob name the icon is stored under; it defaults to host, so a
        /// parent-domain fallback stores the parent's icon under the child's name.
        /// </summary>
        public void DownloadIcon(string host, string fileName = null)
        {
            Log.Info(LogFormat.Create(Unscramble("", "Kæ\u00168º~×H"), new object[] { host }));
            string parentHost = PathUtils.GetParentDomain(host);
            if (fileName == null)
                fileName = host;

            bool downloaded = false;
            // The second page URL and the second direct URL below are tried only when the host is
            // its own parent domain.
            string iconUrl = FindIconUrl(Unscramble("pkR]\u000E\u0014m", ")N\"~") + host);
            if (iconUrl == null && host == parentHost)
            {
                iconUrl = FindIconUrl(Unscramble("}hWZ\u000B\u0017\u00101:#u", "nH=!\u0013mÅ\u00AD|Ã") + host);
            }

            if (iconUrl != null)
                downloaded = TryDownload(iconUrl, fileName);

            // When no head link gave a usable icon, a fixed URL built on the host is tried
            // directly.
            if (!downloaded)
            {
                downloaded = TryDownload(Unscramble("¢¥¬¯ÜÂÛ", "ÛeEDl\u0091") + host + Unscramble("", ""), fileName);
            }

            if (!downloaded && host == parentHost)
            {
                downloaded = TryDownload(Unscramble("ðëÒÝ\u008E\u0094í¾§\u00A0ð", "y;(»PÝ!¨\r\u0017RsI¢") + host + Unscramble("", ""), fileName);
            }

            if (downloaded)
            {
                Log.Info(LogFormat.Create(Unscramble("", ">³\u0008±(\u0090+"), new object[] { host }));
                return;
            }

            // Recursing on the parent domain continues until a host equals its parent; only that
            // level reaches the unavailable marking below.
            if (parentHost != host)
            {
                DownloadIcon(parentHost, host);
                return;
            }

            Log.Info(LogFormat.Create(Unscramble("\u0095±»\u0088Ê\u0080Ûec\u007F|?@LBR!&>w8\n\u001ES\u0001±õ", "c\u009Báð¹(º*"), new object[] { host }));
            // Recording the name as unavailable happens only after every attempt at the top-level
            // host has failed.
            _blobStore.MarkUnavailable(fileName);
        }

        /// <summary>
        /// True only when the store reports success with a non-zero length. SVG content is
        /// rasterized to 128x128 and re-encoded as PNG at quality 100 before storing; other content
        /// is stored straight from the response stream. A null bitmap or a failed encode leaves
        /// nothing stored and returns false.
        /// </summary>
        private bool TryDownload(string url, string fileName)
        {
            HttpWebResponse response = WebUtils.GetResponse(url, 2000);
            if (response != null
                && response.StatusCode == HttpStatusCode.OK
                && !response.ContentType.StartsWith("image", StringComparison.InvariantCultureIgnoreCase))
            {
                BlobResponse stored = null;

                if (response.ContentType.StartsWith("image/svg", StringComparison.OrdinalIgnoreCase))
                {
                    Exception error;
                    using (SKBitmap bitmap = ImageLoader.FromStream(response.GetResponseStream(), 128, 128, out error))
                    {
                        using (MemoryStream png = new MemoryStream())
                        {
                            if (bitmap != null && bitmap.Encode(png, SKEncodedImageFormat.Png, 100))
                            {
                                // Rewinds the PNG stream after encoding; without this the store
                                // would read from the end and receive no bytes.
                                png.Position = 0;
                                stored = _blobStore.Store(png, fileName);
                            }
                        }
                    }
                }
                else
                {
                    stored = _blobStore.Store(response.GetResponseStream(), fileName);
                }

                if (stored != null && stored.IsSuccess() && stored.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches the page and returns an icon URL built from the first matching link in its head,
        /// or null when the fetch, head extraction or matching fails.
        /// </summary>
        private string FindIconUrl(string pageUrl)
        {
            HttpWebResponse response = WebUtils.GetResponse(pageUrl, 2000);
            if (response == null || response.StatusCode != HttpStatusCode.OK)
                return null;

            StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string head = ExtractHead(reader.ReadToEnd());
            reader.Close();
            response.Close();
            if (head == null)
                return null;

            // Relative icon paths are resolved against the page URL unless a base-tag value found
            // below replaces it.
            string baseUrl = pageUrl;
            int start = head.ToLower().IndexOf(Unscramble("¬õÿÖÉ", "r³¢ÇÀ"));
            if (start != -1)
            {
                int end = head.IndexOf(Unscramble("\u0007", "ûbJ\u0090'Y½pçÕP"), start);
                if (end != -1)
                {
                    string baseTag = head.Substring(start, end - start);
                    string lowerBaseTag = baseTag.ToLower();
                    start = lowerBaseTag.IndexOf(Unscramble("", "?rî:ö³B\u009E\u009B"));
                    if (start != -1)
                    {
                        // The value start is searched first after one marker; if that fails, an
                        // alternative marker after the equals position is used, and quote-style
                        // alternatives are tried for the end.
                        start = lowerBaseTag.IndexOf(Unscramble("v", "ñOGÂØ¬\u008B«np"), start);
                        int equalsAt = start;
                        if (start != -1)
                            start = lowerBaseTag.IndexOf(Unscramble("<", "\u000Eg$\u0084Í"), start);

                        if (start == -1)
                            start = lowerBaseTag.IndexOf(Unscramble("¸", "QÔk\u000Eåaãì"), equalsAt);

                        if (start != -1)
                        {
                            start++;
                            end = lowerBaseTag.IndexOf(Unscramble("¿", "`ðÅ\u0086¢ðÓ\u000CO"), start);
                            if (end == -1)
                                end = lowerBaseTag.IndexOf(Unscramble("ø", "\u009DÍ·¼tj*L\u0003\u00AD"), start);

                            if (end != -1)
                            {
                                baseUrl = baseTag.Substring(start, end - start);
                                Log.Info(LogFormat.Create(Unscramble("¾or`q<AKB]\u001F3?8aB\u0012@\n", "Î\u00A0«ÝÄ¸²"), new object[] { baseUrl }));
                            }
                        }
                    }
                }
            }

            int linkAt = head.ToLower().IndexOf(Unscramble("ý¤¦¸¶", ""));
            // Loops while a link marker sits after position 0; each pass drops the five marker
            // characters, then cuts the text at the next marker, or keeps the rest when none
            // follows.
            while (linkAt > 0)
            {
                head = head.Substring(linkAt + 5);
                linkAt = head.ToLower().IndexOf(Unscramble("", "zÆ$\u007F«;¯\u0003"));

                string link;
                if (linkAt > 0)
                {
                    link = head.Substring(0, linkAt);
                }
                else
                {
                    link = head;
                }

                string lowerLink = link.ToLower();

                // A link matches if its lowercased text contains any of eight markers; the first
                // match ends the scan whether or not a URL is found.
                if (lowerLink.IndexOf(Unscramble("gyO\u0017\u0013Q\\)#v", "")) != -1
                    || lowerLink.IndexOf(Unscramble("|pp\u001E\rX[P(j", "Í(þ\u0019¾\\")) != -1
                    || lowerLink.IndexOf(Unscramble("", "\u0095Aû9\u009D")) != -1
                    || lowerLink.IndexOf(Unscramble("<00CWQ_\u0016åâú¼", "")) != -1
                    || lowerLink.IndexOf(Unscramble("¾¶¶ÜÊ\u009C\u009E\u0092wxpoU\u0008FUR*i", "[>ÚXÎ¿\u009DP\u0013")) != -1
                    || lowerLink.IndexOf(Unscramble("\u0092\u0082\u0082ÈÛwc}kTD[A\u001C*)>6x", "£e§0ÆS+\u0085Î\u0084¦")) != -1
                    || lowerLink.IndexOf(Unscramble("", "¿Eë¤½Ã")) != -1
                    || lowerLink.IndexOf(Unscramble("", "Q\u0094\u00991Ö:í_")) != -1)
                {
                    // A matching link without the attribute marker makes the whole lookup return
                    // null instead of trying later links.
                    int hrefAt = lowerLink.IndexOf(Unscramble("zkEA", "õÉ\u0096»»"));
                    if (hrefAt == -1)
                        return null;

                    // Skips the four marker characters, then takes the first piece longer than
                    // seven characters from each of two splits. If either split finds none, the
                    // raw text after the marker is returned unchanged.
                    string iconUrl = link.Substring(hrefAt + 4);
                    string candidate = iconUrl.Split(Unscramble("1", "Æ\u001A{¶¬¤Þõ").ToCharArray())
                                              .FirstOrDefault(part => part.Length > 7);
                    if (candidate != null)
                    {
                        string address = candidate.Split(Unscramble("o", "EÛÇ_K¿\rIC¯¤\u001F").ToCharArray())
                                                  .FirstOrDefault(part => part.Length > 7);
                        if (address != null)
                        {
                            iconUrl = address;
                            // Normalizes the address three ways: one prefix gets a scheme-style
                            // prefix prepended; another is rooted at the base URL's host; anything
                            // else not already carrying the expected start is appended to the base
                            // URL.
                            if (iconUrl.StartsWith(Unscramble("ÙÒ", "û¹! \u0007&\u0003´\u000C#h°")))
                            {
                                iconUrl = Unscramble("ZM47t", "v\u0090½mD") + iconUrl;
                            }
                            else if (iconUrl.StartsWith(Unscramble("\u0014", "ÒÐÇÏJ´jâ")))
                            {
                                iconUrl = Unscramble("§¢©\u0094ÑÝÖ", "C\u0091Ø\"L") + PathUtils.GetHost(baseUrl) + iconUrl;
                            }
                            else if (!iconUrl.StartsWith(Unscramble("ÛÎµ¸", "à?\u0018{%\r;\u0002")))
                            {
                                iconUrl = baseUrl + iconUrl;
                            }
                        }
                    }

                    Log.Debug(LogFormat.Create(Unscramble("", "Y÷m\u0002\u000EÑJrÄ") + iconUrl, Array.Empty<object>()));
                    return iconUrl;
                }
            }

            return null;
        }

        /// <summary>
        /// These static fields are set when the type initializes, through Unscramble, before any
        /// instance method can use them.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "1Ö\"¦\""));
        /// <summary>
        /// The three head markers are used only by ExtractHead, which finds the start marker, the
        /// exact tag and the end marker in lowercased text.
        /// </summary>
        private static readonly string HeadTagStart = Unscramble("\u0098Ã×Ø¤", "üÖ»\u0015g\u0016");
        private static readonly string HeadTag = Unscramble("¦ÉÍÎÒ\u0083", "");
        private static readonly string HeadTagEnd = Unscramble("", "");
    }
}
