/*
 * Fills in attachment names and favicons for URLs in the background. The constructor registers
 * FileDownloaderHandler with the core queue. Each queued request first gets a title for its
 * attachment, from a brain link, the page title or the domain. It then downloads a favicon, unless
 * a favicon or a no-favicon marker is already on disk for the domain. CheckFaviconStatus enqueues
 * favicon-only requests. The favicon search reads the page head for a base URL and an icon link,
 * falls back to /favicon.ico on the host and its www form, then moves up to the root domain, and
 * finally writes a no-favicon marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using AccessType = WelreLio.Core.Model.AccessType;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.SkiaCommon;

namespace WelreLio.Client
{
    public class FileDownloader
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.FileDownloader");

        private readonly IDependencyResolver dependencyResolver;
        private readonly ICoreBlobStore blobStore;
        private readonly BrainLogic brainLogic;
        private readonly ICoreQueue queue;
        private readonly CoreFilePathResolver coreFilePathResolver;
        private readonly IClientDataConnectionManager clientDataConnectionManager;

        /// <summary>
        /// These markers are compared against lower-cased text, so head tags match in any letter
        /// case.
        /// </summary>
        private const string HEADER = "<head";
        private const string HEADER_START = "<head>";
        private const string HEADER_END = "</head>";

        public FileDownloader(IDependencyResolver dependencyResolver, ICoreBlobStore blobStore, BrainLogic brainLogic,
            ICoreQueue queue, CoreFilePathResolver coreFilePathResolver, IClientDataConnectionManager clientDataConnectionManager)
        {
            this.dependencyResolver = dependencyResolver;
            this.blobStore = blobStore;
            this.brainLogic = brainLogic;
            this.queue = queue;
            this.coreFilePathResolver = coreFilePathResolver;
            this.clientDataConnectionManager = clientDataConnectionManager;
            // From here on the queue calls FileDownloaderHandler for each file-download request.
            queue.AddFileDownloaderHandler(FileDownloaderHandler);
        }

        /// <summary>
        /// Runs once for each queued request. The naming stage and the favicon stage each open
        /// their own transaction, so a commit in one does not depend on the other.
        /// </summary>
        private void FileDownloaderHandler(UrlInfoUpdateRequest request)
        {
            var brainTransactionProvider = dependencyResolver.Resolve<BrainTransactionProvider>();
            // Sets up a SysAdmin-level access context from the request. Welrelio key comes straight
            // from the request.
            brainTransactionProvider.SetupAccessContext(new List<Guid>(request.AccessContext.GroupIds), 
                request.AccessContext.UserId, 
                AccountType.SysAdmin, 
                request.AccessContext.AccountKey, _ => request.AccessContext.BrainKey, 
                GetBrainAccessEntry);

            // An empty domain ends the request before either stage, so neither naming nor favicon
            // work happens.
            string domain = Utils.GetDomain(request.Url);
            if (domain == "")
            {
                return;
            }

            // Favicon-only requests skip naming and go straight to the favicon check.
            if (request.UrlUpdateType != UrlUpdateType.AttachmentNameForFavicons)
            {
                using (var brainTransaction = brainTransactionProvider.Create(request.AccessContext.BrainId))
                {
                    //1. GetTitleFromBrainUrl
                    string title = this.GetTitleFromBrainUrl(request.Url, request.AccessContext);

                    //2. if it's still empty, try to getTitleFromHTML
                    if (title == null)
                    {
                        // The second source is the page's own title, fetched with the same 2000
                        // limit passed to the other downloads here.
                        title = WebUtilities.DownloadUrlTitle(request.Url, 2000);
                    }

                    //3. last turn is the domain
                    if (title == null)
                    {
                        title = domain;
                    }

                    if (title != null)
                    {
                        AttachmentsResponse attachmentResponse;
                        //NOTE: This can be the case where we set the attachment favicon request as part of the new attachment
                        //creation occurring as a result of loading a local brain into memory (so there can be some lag between
                        //trying to set the new name). So, we'll make a few attempts if we can't find the attachment on first try.
                        int tryCount = 0;
                        // Up to five attempts are made, with a 50 ms sleep before each attempt
                        // after the first, so a missing attachment costs about 200 ms of waiting
                        // before the method gives up.
                        do
                        {
                            if (tryCount > 0)
                            {
                                Thread.Sleep(50);
                            }

                            attachmentResponse = brainLogic.GetAttachment(brainTransaction.AccessContext, request.EntityId);
                            tryCount++;
                            if (attachmentResponse.IsSuccess() && attachmentResponse.Data.Attachments[0] != null)
                            {
                                break;
                            }

                        } while (tryCount < 5);

                        // Checked again because the loop also ends after its fifth miss.
                        if (attachmentResponse.IsSuccess() && attachmentResponse.Data.Attachments[0] != null)
                        {
                            // Thought-name requests set the attachment's name. Every other
                            // non-favicon type sets the thought name through the attachment and
                            // blocks on that task's result.
                            if (request.UrlUpdateType == UrlUpdateType.AttachmentNameForThought)
                            {
                                attachmentResponse = brainLogic.SetAttachmentName(brainTransaction, request.EntityId, title);
                            }
                            else
                            {
                                attachmentResponse = brainLogic.SetAttachmentThoughtName(brainTransaction, request.EntityId, title).Result;
                            }

                            // If the rename failed, the transaction is disposed without a commit.
                            if (attachmentResponse != null && attachmentResponse.IsSuccess())
                            {
                                brainTransaction.Commit();
                            }
                        }
                        else
                        {
                            logger.Error(LogMessage.Create($"Failed set attachment name for {request.EntityId} because the attachment does not exist"));
                        }
                    }
                }
            }

            string faviconPath = coreFilePathResolver.ResolveFaviconPath(domain);
            string noFaviconPath = coreFilePathResolver.ResolveNoFaviconPath(domain);
            // Either file on disk means the domain has already been handled, so a domain that
            // earlier got a no-favicon marker is not downloaded again here.
            if (!File.Exists(faviconPath) && !File.Exists(noFaviconPath))
            {
                using (var brainTransaction = brainTransactionProvider.Create(request.AccessContext.BrainId))
                {
                    DownloadFavicon(domain);
                    // The requesting thought id is handed to the transaction's evictor before the
                    // commit.
                    brainTransaction.Evictor.WithThoughts(request.EntityId);
                    brainTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Only the no-favicon marker is checked here, so a domain that already has a favicon is
        /// still enqueued, and the handler's own file check then skips the download. The URL is
        /// plain http plus the domain, and the favicon request type makes the handler skip naming.
        /// </summary>
        public void CheckFaviconStatus(AccessContext accessContext, Guid thoughtId, string domainName)
        {
            string noFaviconPath = coreFilePathResolver.ResolveNoFaviconPath(domainName);
            if (!File.Exists(noFaviconPath))
            {
                UrlInfoUpdateRequest urlInfoRequest = new UrlInfoUpdateRequest(accessContext, "http://" + domainName, thoughtId, UrlUpdateType.AttachmentNameForFavicons);
                queue.EnqueueFileDownloader(urlInfoRequest, false);
            }
        }

        private string BrainKeyDelegate(Guid brainId)
        {
            return brainId.ToString();
        }

        /// <summary>
        /// Picks the caller's entry for a brain from the entries that match the user or any of
        /// their groups. An Owner entry wins at once. Otherwise the first match is kept, unless it
        /// is Read and a later match is Write. For example, entries Read (group) and Write (user)
        /// give Write, and no match at all returns null.
        /// </summary>
        private CoreBrainAccessEntry GetBrainAccessEntry(Guid brainId, Guid userId, List<Guid> groupIds)
        {
            ClientBrainAccessEntry matchingAccessEntry = null;
            using (var connection = this.clientDataConnectionManager.GetConnection())
            {
                foreach (var accessEntry in connection.GetBrainAccessEntriesForBrain(brainId))
                {
                    if (accessEntry.AccessorId == userId || groupIds.Contains(accessEntry.AccessorId))
                    {
                        if (accessEntry.AccessType == AccessType.Owner)
                        {
                            matchingAccessEntry = accessEntry;
                            break;
                        }
                        if (matchingAccessEntry == null)
                        {
                            matchingAccessEntry = accessEntry;
                        }
                        else if (matchingAccessEntry.AccessType == AccessType.Read && accessEntry.AccessType == AccessType.Write)
                        {
                            matchingAccessEntry = accessEntry;
                        }
                    }
                }
            }

            return matchingAccessEntry;
        }

        public string GetTitleFromBrainUrl(string url, AccessContext currentAccessContext)
        {
            if (url.StartsWith("brain://"))
            {
                string[] urlParts = url.Substring(8).Split('/');
                string title = null;

                if (urlParts.Length >= 3)
                {
                    title = urlParts[urlParts.Length - 1];  //the last part is the thought name

                    // Only thought links are looked up; other link kinds keep the segment title.
                    if (CoreUtilities.ParseNotesLink(url, out Guid brainId, out Guid entityId) == NotesLinkType.Thought)
                    {
                        var brainTransactionProvider = dependencyResolver.Resolve<BrainTransactionProvider>();
                        brainTransactionProvider.SetupAccessContext(new List<Guid>(currentAccessContext.GroupIds),
                            currentAccessContext.UserId,
                            AccountType.SysAdmin,
                            currentAccessContext.AccountKey, BrainKeyDelegate,
                            GetBrainAccessEntry);
                        // Welrelio key here is welrelio id as a string, not the key from the
                        // request.
                        var accessContext = brainTransactionProvider.GetAccessContext(brainId);

                        // Without access the segment title is kept. The id is tried as a thought
                        // first and then as a link, and if neither exists the segment title stays.
                        if (accessContext.AccessType != AccessType.None)
                        {
                            Thought sourceThought = brainLogic.GetThought(accessContext, entityId).Thought;
                            if (sourceThought != null)
                            {
                                title = sourceThought.CleanedUpName;
                            }
                            else
                            {
                                Link link = brainLogic.GetLink(accessContext, entityId).Link;
                                if (link != null)
                                {
                                    title = link.CleanedUpName;
                                }
                            }
                        }
                    }
                }

                return title;
            }

            return null;
        }

        /// <summary>
        /// Returns the text inside the first head element joined onto one line, or null when no
        /// line contains "&lt;head".
        /// </summary>
        private string GetHtmlHeader(string htmlDocument)
        {
            string[] htmlLines = htmlDocument.Split("\n".ToCharArray());
            string header = null;
            for (int i = 0; i < htmlLines.Length; i++)
            {
                string htmlLine = htmlLines[i];
                if (htmlLine.ToLower().IndexOf(HEADER) != -1)
                {
                    // For a head tag with attributes, the content starts after the first '>' on
                    // the line. If that '>' comes before "<head", as when another tag precedes it
                    // on the same line, null is returned.
                    if (htmlLine.ToLower().IndexOf(HEADER_START) == -1)
                    {
                        int index = htmlLine.ToLower().IndexOf(HEADER);
                        int closeIndex = htmlLine.ToLower().IndexOf(">");
                        if (closeIndex < index)
                        {
                            return null;
                        }
                        header = htmlLine.Substring(closeIndex + 1);
                    }
                    else
                    {
                        int index = htmlLine.ToLower().IndexOf(HEADER_START);
                        header = htmlLine.Substring(index + HEADER_START.Length);
                        header = header.Trim();
                    }

                    // A closing tag on the same line ends the header right there.
                    int entIndex = header.ToLower().IndexOf(HEADER_END);
                    if (entIndex != -1)
                    {
                        header = header.Substring(0, entIndex);
                        header = header.Trim();
                        return header;
                    }

                    // Otherwise the following lines are appended, each trimmed and joined by a
                    // space, up to the text before "</head>". Without a closing tag, the rest of
                    // the document is taken.
                    for (int j = i + 1; j < htmlLines.Length; j++)
                    {
                        htmlLine = htmlLines[j];
                        entIndex = htmlLine.ToLower().IndexOf(HEADER_END);
                        if (entIndex != -1)
                        {
                            htmlLine = htmlLine.Substring(0, entIndex);
                            header += " " + htmlLine.Trim();
                            break;
                        }
                        else
                        {
                            header += " " + htmlLine.Trim();
                        }
                    }

                    break;
                }
            }

            return header;
        }

        /// <summary>
        /// originalDomain carries the requested domain through the recursion, so the favicon or the
        /// no-favicon marker is stored under the name that was asked for, not under the root
        /// domain.
        /// </summary>
        public void DownloadFavicon(string domain, string originalDomain = null)
        {
            logger.Debug(LogMessage.Create("Looking for a favicon for {0}", domain));
            string rootDomain = Utils.GetRootDomain(domain);
            if (originalDomain == null)
            {
                originalDomain = domain;
            }
            bool faviconFound = false;
            // The icon link in the page is tried first and /favicon.ico second, each also on the
            // www host when the domain is already its own root. For a.b.c with root b.c, the
            // subdomain is tried without www, and then the method calls itself for b.c while
            // storing the result under a.b.c.
            string faviconLocation = GetFavIconLocationFromSource("http://" + domain);
            if (faviconLocation == null && domain == rootDomain)
            {
                faviconLocation = GetFavIconLocationFromSource("http://www." + domain);
            }

            if (faviconLocation != null)
            {
                faviconFound = WriteFavicon(faviconLocation, originalDomain);
            }

            if (!faviconFound)
            {
                faviconFound = WriteFavicon("http://" + domain + "/favicon.ico", originalDomain);
            }

            if (!faviconFound && domain == rootDomain)
            {
                faviconFound = WriteFavicon("http://www." + domain + "/favicon.ico", originalDomain);
            }

            if (faviconFound)
            {
                logger.Debug(LogMessage.Create("Found favicon for {0}", domain));
            }
            else
            {
                if (rootDomain != domain)
                {
                    DownloadFavicon(rootDomain, domain);
                }
                else
                {
                    logger.Debug(LogMessage.Create("Didn't find favicon for {0}", domain));
                    // The no-favicon marker is written only after the root domain has also failed,
                    // and later checks test for this marker.
                    blobStore.WriteNoFavicon(originalDomain);
                }
            }
        }

        /// <summary>
        /// Returns true only for a 200 response with a non-text content type whose write to the
        /// blob store succeeds with a length above zero, and false otherwise.
        /// </summary>
        private bool WriteFavicon(string url, string domainName)
        {
            var httpResponse = WebUtilities.DownloadUrlResponse(url, 2000);
            //We check for 'text' header to highlight the 404.html pages that return 200 status
            if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK &&
                !httpResponse.ContentType.StartsWith("text", StringComparison.InvariantCultureIgnoreCase))
            {
                BlobWriteResponse response = null;
                // we handle svg favicons here as .net standard does not support SVGs. 
                // we use skiasharp to open svg and save the output as png.
                if (httpResponse.ContentType.StartsWith("image/svg", StringComparison.OrdinalIgnoreCase))
                {
                    // SVG icons are rasterized to 128 by 128 and encoded as PNG at quality 100
                    // before storing. The bitmap is disposed even when encoding fails.
                    var bitmap = SvgLoader.Load(httpResponse.GetResponseStream(), 128,128, out var _);
                    try
                    {
                        using (var stream = new MemoryStream())
                        {
                            if (bitmap != null &&
                                bitmap.Encode(stream, SkiaSharp.SKEncodedImageFormat.Png, 100))
                            {
                                stream.Position = 0;
                                response = blobStore.WriteFavicon(stream, domainName);
                            }
                        }
                    }
                    finally
                    {
                        bitmap?.Dispose();
                    }
                }
                else
                {
                    response =blobStore.WriteFavicon(httpResponse.GetResponseStream(), domainName);
                }
                if (response != null && response.IsSuccess() && response.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private string GetFavIconLocationFromSource(string url)
        {
            // Returns null when there is no response or the status is not 200. The body is read as
            // UTF-8 whatever charset the page declares.
            var httpResponse = WebUtilities.DownloadUrlResponse(url, 2000);
            if (httpResponse == null || httpResponse.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }
            var readers = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8);
            string htmlHeader = GetHtmlHeader(readers.ReadToEnd());
            readers.Close();
            httpResponse.Close();

            if (htmlHeader == null)
            {
                return null;
            }

            // Relative icon paths resolve against the page URL unless a base tag with a quoted
            // href replaces it.
            string baseUrl = url;

            // The base tag is scanned up to its first '>'. After "href" and "=", the value starts
            // after a double quote, or after a single quote if no double quote follows, and it
            // ends at the next double or single quote; for example, href='/x/' gives /x/.
            int baseIndex = htmlHeader.ToLower().IndexOf("<base");
            if (baseIndex != -1)
            {
                int baseEndIndex = htmlHeader.IndexOf(">", baseIndex);
                if (baseEndIndex != -1)
                {
                    string baseString = htmlHeader.Substring(baseIndex, baseEndIndex - baseIndex);
                    string baseStringLower = baseString.ToLower();
                    baseIndex = baseStringLower.IndexOf("href");
                    if (baseIndex != -1)
                    {
                        baseIndex = baseStringLower.IndexOf("=", baseIndex);
                        int linkIndex = baseIndex;
                        if (baseIndex != -1)
                        {
                            baseIndex = baseStringLower.IndexOf("\"", baseIndex);
                        }

                        if (baseIndex == -1)
                        {
                            baseIndex = baseStringLower.IndexOf("'", linkIndex);
                        }

                        if (baseIndex != -1)
                        {
                            baseIndex++;
                            baseEndIndex = baseStringLower.IndexOf("\"", baseIndex);
                            if (baseEndIndex == -1)
                            {
                                baseEndIndex = baseStringLower.IndexOf("'", baseIndex);
                            }

                            if (baseEndIndex != -1)
                            {
                                baseUrl = baseString.Substring(baseIndex, baseEndIndex - baseIndex);
                                logger.Debug(LogMessage.Create("Found base url: {0}", baseUrl));
                            }
                        }
                    }
                }
            }

            // Each pass cuts the header just past "<link" and treats the text up to the next
            // "<link", or the rest of the header, as one tag.
            int linkIndex0 = htmlHeader.ToLower().IndexOf("<link");
            while (linkIndex0 >= 0)
            {
                htmlHeader = htmlHeader.Substring(linkIndex0 + 5);
                linkIndex0 = htmlHeader.ToLower().IndexOf("<link");
                string currentHtmlHeaderLine;
                if (linkIndex0 > 0)
                {
                    currentHtmlHeaderLine = htmlHeader.Substring(0, linkIndex0);
                }
                else
                {
                    currentHtmlHeaderLine = htmlHeader;
                }

                string currentHtmlHeaderLineLower = currentHtmlHeaderLine.ToLower();
                // Eight spellings of rel icon and rel shortcut icon are accepted: double or single
                // quotes, each with or without spaces around '='.
                if ((currentHtmlHeaderLineLower.IndexOf("rel=\"icon\"") != -1) ||
                                    (currentHtmlHeaderLineLower.IndexOf("rel='icon'") != -1) ||
            (currentHtmlHeaderLineLower.IndexOf("rel = \"icon\"") != -1) ||
            (currentHtmlHeaderLineLower.IndexOf("rel = 'icon'") != -1) ||
            (currentHtmlHeaderLineLower.IndexOf("rel=\"shortcut icon\"") != -1) ||
            (currentHtmlHeaderLineLower.IndexOf("rel='shortcut icon'") != -1) ||
            (currentHtmlHeaderLineLower.IndexOf("rel = \"shortcut icon\"") != -1) ||
            (currentHtmlHeaderLineLower.IndexOf("rel = 'shortcut icon'") != -1))
                {
                    int refIndex = currentHtmlHeaderLineLower.IndexOf("href");
                    if (refIndex == -1)
                    {
                        // An icon link without an href stops the whole search instead of moving on
                        // to later links.
                        return null;
                    }

                    string favIconLocation = currentHtmlHeaderLine.Substring(refIndex + 4);
                    string[] parts = favIconLocation.Split("\"".ToCharArray());
                    for (int j = 0; j < parts.Length; j++)
                    {
                        if (parts[j].Length > 7)
                        {
                            parts = parts[j].Split("'".ToCharArray());
                            for (int i = 0; i < parts.Length; i++)
                            {
                                if (parts[i].Length > 7)
                                {
                                    favIconLocation = parts[i];
                                    // Protocol-relative values get http: put in front.
                                    if (favIconLocation.StartsWith("//"))
                                    {
                                        favIconLocation = "http:" + favIconLocation;
                                    }
                                    else if (favIconLocation.StartsWith("/"))
                                    {
                                        favIconLocation = "http://" + Utils.GetDomain(baseUrl) + favIconLocation;
                                    }
                                    else if (!favIconLocation.StartsWith("http"))
                                    {
                                        // Other relative paths are joined to the base URL with a
                                        // separating slash.
                                        favIconLocation = baseUrl + (baseUrl.EndsWith("/") ? "" : "/") + favIconLocation;
                                    }

                                    break;
                                }
                            }

                            break;
                        }
                    }

                    logger.Info(LogMessage.Create("Favicon located via HTML link at: " + favIconLocation));
                    return favIconLocation;
                }
            }

            // Null when no link carries an icon rel.
            return null;
        }
    }
}
