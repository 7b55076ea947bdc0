// Gap: what the thumbnail provider (ThumbnailProvider.cs, registered by the client's registration
// ___xxxx____x___x___xx_x_/BrainClientRegistration.cs) names and no file declares, and the members it calls on classes built
// under other names (its join lines name them). Worked out from the provider, its scrambled twin
// (___xxxx____x___x___xx_x_/_x__x__xxx_xxxxxx_xxx__x.cs) and its unbuilt readable versions (WebIconFetcher.cs,
// IconDownloader.cs):
// - the request it takes from the core queue (a brain, an address, an attachment, a kind) is a queue item of the registered
//   core queue, which hands its items to the one handler it is started with;
// - the favicon files are the path resolver's cached image (the icon) and cached file (the mark that none was found) under the
//   host's key, which the registered blob store writes (WriteCachedImage: an icon under 100 bytes is refused; CreateCachedFile);
// - the brain is opened through the client's brain transactions (BrainTransactionProvider.cs): Initialize sets up its access
//   context (the user's groups, the account key its folder is named by, the user, the brain-key and access-entry lookups),
//   OpenBrain is a transaction on the brain, Save its commit;
// - the title found for a web attachment becomes the attachment's name (its address stays its location): WebIconFetcher sets
//   it as the name of its item, IconDownloader as the label of the attachment;
// - the page and icon requests are plain HTTP requests with the provider's timeout; a page's title is its <title> text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using SkiaSharp;
using WelreLio.Client;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Thumbnails;
using WelreLio.Data.Sqlite;
using AttachmentResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
using ThoughtRecord = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ThoughtRecord;
using LinkResponse = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.LinkResponse;

namespace WelreLio.Core.Model.Thumbnails
{
    // What a thumbnail request fetches: the favicon only, or also the title of a web attachment.
    public enum ThumbnailKind
    {
        Favicon,
        UrlAttachment,
    }

    public class ThumbnailRequest : WelreLio.Synchronization.Model.Entities.QueueItem
    {
        public ThumbnailRequest(ExtendedBrainInfo brain, string location, Guid attachmentId, ThumbnailKind kind)
        {
            Brain = brain;
            Location = location;
            AttachmentId = attachmentId;
            Kind = kind;
        }

        public ExtendedBrainInfo Brain { get; }

        public string Location { get; }

        public Guid AttachmentId { get; }

        public ThumbnailKind Kind { get; }
    }
}

namespace WelreLio.Client
{
    // How the provider opens a brain: in the background.
    public enum BrainOpenMode
    {
        Background,
    }

    public static class ThumbnailProviderJoins
    {
        extension(WelreLio.Synchronization.Interfaces.ICoreQueue queue)
        {
            public void Subscribe(Action<ThumbnailRequest> handler)
            {
                queue.Start(item =>
                {
                    if (item is ThumbnailRequest request)
                    {
                        handler(request);
                    }
                });
            }
        }

        extension(WelreLio.Core.Paths.IBrainPathResolver paths)
        {
            public string GetFaviconPath(string host) => paths.GetImageCachePath(host);

            public string GetFaviconMissingPath(string host) => paths.GetFileCachePath(host);
        }

        extension(WelreLio.Core.Services.ICoreBlobStore blobStore)
        {
            public WelreLio._x_xxx__xx_xxx___.ServiceResults.NumberResult StoreFavicon(Stream data, string location)
            {
                return ((WelreLio.Core.Storage.Local.CoreBlobStore)blobStore).WriteCachedImage(data, location);
            }

            public void MarkFaviconMissing(string location)
            {
                ((WelreLio.Core.Storage.Local.CoreBlobStore)blobStore).CreateCachedFile(location);
            }
        }

        extension(WelreLio._x_xxx__xx_xxx___.ServiceResults.NumberResult result)
        {
            // the length the blob store wrote
            public long Id => result.Value;
        }

        extension(CoreSettings settings)
        {
            // No setting of the tree takes the client offline (the desktop's offline mode, 015 Desktop/Globals.cs, is not
            // built and nothing sets it): online.
            public bool IsOffline => false;
        }

        extension(IBrainAccessEntryProvider provider)
        {
            public CoreBrainAccessEntry GetAccessEntry(Guid brainId, Guid userId, List<Guid> groupIds)
            {
                var entry = provider.GetBrainAccessEntry(userId, brainId, groupIds);
                return entry == null ? null : (CoreBrainAccessEntry)entry;
            }
        }

        extension(ExtendedBrainInfo brain)
        {
            public Guid BrainId => brain.Id;

            public IEnumerable<Guid> BrainIds => brain.AccessContext.GroupIds ?? new List<Guid>();

            public string StoragePath => brain.AccessContext.AccountKey;

            public BrainAccessLevel AccessLevel
            {
                get
                {
                    switch (brain.AccessContext.AccessType)
                    {
                        case AccessType.Read:
                        case AccessType.Snapshot:
                            return BrainAccessLevel.Read;
                        case AccessType.Write:
                            return BrainAccessLevel.Write;
                        case AccessType.Admin:
                            return BrainAccessLevel.Owner;
                        default:
                            return BrainAccessLevel.None;
                    }
                }
            }
        }

        extension(BrainTransactionProvider brainManager)
        {
            public void Initialize(List<Guid> groupIds, string storagePath, BrainOpenMode mode, Guid userId, Func<Guid, string> brainKey, Func<Guid, Guid, List<Guid>, CoreBrainAccessEntry> accessEntry)
            {
                brainManager.SetupAccessContext(groupIds, userId, AccountType.None, storagePath, brainKey, accessEntry);
            }

            public BrainTransaction OpenBrain(Guid brainId) => brainManager.Create(brainId);

            public ExtendedBrainInfo GetBrainInfo(Guid brainId)
            {
                var accessContext = brainManager.GetAccessContext(brainId);
                return new ExtendedBrainInfo(new WelreLio.Core.Brains.BrainHeader { Id = brainId }, accessContext.UserId, null, null, accessContext, null, default, true, null, null);
            }
        }

        extension(BrainTransaction container)
        {
            public Guid Id => container.AccessContext.BrainId;

            public BrainAttachments Attachments => new BrainAttachments(container.Connection);

            public void Save() => container.Commit();
        }
    }

    // The attachments of an open brain: invalidated ones are marked changed, so the next save hands them on anew.
    public sealed class BrainAttachments
    {
        private readonly BrainDataContext connection;

        public BrainAttachments(BrainDataContext connection)
        {
            this.connection = connection;
        }

        public void Invalidate(IEnumerable<Guid> attachmentIds)
        {
            foreach (var attachmentId in attachmentIds)
            {
                var attachment = connection.Get<Attachment>(attachmentId);
                if (attachment != null)
                {
                    attachment.ModificationDateTime = DateTime.UtcNow;
                }
            }
        }
    }
}

namespace WelreLio.Core
{
    // The brain data service of 014 Core/BrainDataService.cs (not built), with the members the thumbnail provider calls, on the
    // registered brain data connection manager.
    public partial class BrainDataService
    {
        private readonly IBrainDataConnectionManager brainDataConnectionManager;

        public BrainDataService(IBrainDataConnectionManager brainDataConnectionManager)
        {
            this.brainDataConnectionManager = brainDataConnectionManager;
        }

        public AttachmentResult GetAttachment(Guid brainId, Guid attachmentId)
        {
            using (var connection = brainDataConnectionManager.CreateContext(new BrainDescriptor { Id = brainId }))
            {
                var attachment = connection.Set<Attachment>().AsNoTracking().SingleOrDefault(a => a.Id == attachmentId);
                return AttachmentResult.FromAttachments(new List<Attachment> { attachment });
            }
        }

        // its last argument (the provider passes false) is named by no file of the tree and read by nothing here
        public AttachmentResult SetAttachmentLocation(BrainTransaction container, Guid attachmentId, string name, bool undoable)
        {
            var attachment = container.Connection.Get<Attachment>(attachmentId);
            if (attachment == null)
            {
                return AttachmentResult.Failure("attachment not found");
            }
            attachment.Name = name;
            attachment.ModificationDateTime = DateTime.UtcNow;
            return AttachmentResult.FromAttachments(new List<Attachment> { attachment });
        }

        public Task<AttachmentResult> SetAttachmentLocationAsync(BrainTransaction container, Guid attachmentId, string name)
        {
            return Task.Run(() => SetAttachmentLocation(container, attachmentId, name, false));
        }

        public ThoughtRecord GetThought(ExtendedBrainInfo brain, Guid thoughtId)
        {
            using (var connection = brainDataConnectionManager.CreateContext(new BrainDescriptor { Id = brain.Id }))
            {
                var thought = connection.Thoughts.AsNoTracking().SingleOrDefault(t => t.Id == thoughtId);
                return new ThoughtRecord { Thought = thought == null ? null : new Thought { Id = thought.Id, Name = thought.Name } };
            }
        }

        public LinkResponse GetLink(ExtendedBrainInfo brain, Guid linkId)
        {
            using (var connection = brainDataConnectionManager.CreateContext(new BrainDescriptor { Id = brain.Id }))
            {
                return LinkResponse.Create(connection.Set<Link>().AsNoTracking().SingleOrDefault(l => l.Id == linkId));
            }
        }
    }
}

namespace WelreLio.Client.Connections
{
    public enum BrainLinkKind
    {
        None,
        Item,
    }

    public static class BrainLinkAddress
    {
        extension(BrainLink)
        {
            // The scheme of a link to an item of a brain, brain://<brain id>/<item id>/<name>: eight characters, as the
            // provider cuts it off (value chosen here; no file of the tree gives it).
            public static string Prefix => "brain://";

            public static BrainLinkKind Parse(string location, out Guid instanceId, out Guid parentId)
            {
                instanceId = Guid.Empty;
                parentId = Guid.Empty;
                var parts = location.Substring(BrainLink.Prefix.Length).Split('/');
                if (parts.Length >= 2 && Guid.TryParse(parts[0], out instanceId) && Guid.TryParse(parts[1], out parentId))
                {
                    return BrainLinkKind.Item;
                }
                return BrainLinkKind.None;
            }
        }
    }
}

namespace WelreLio.Common
{
    public static class UrlHelperHosts
    {
        extension(UrlHelper)
        {
            // the host an address names, as the core's UrlHelper reads it; empty when it names none
            public static string GetHost(string url) => WelreLio.Utilities.UrlHelper.GetHost(url) ?? "";

            // the domain one level up (news.example.com: example.com); a domain of two labels, or an IP address, is its own
            public static string GetParentDomain(string host)
            {
                if (IPAddress.TryParse(host, out _))
                {
                    return host;
                }
                var labels = host.Split('.');
                return labels.Length > 2 ? string.Join(".", labels.Skip(1)) : host;
            }
        }
    }
}

namespace WelreLio.Client
{
    public static class WebHelperRequests
    {
        extension(WelreLio.Utilities.WebHelper)
        {
            // the response to a GET of the address (an error status as it came), or null when none came within the timeout
            public static async Task<HttpWebResponse> GetResponseAsync(string url, int timeout)
            {
                try
                {
#pragma warning disable SYSLIB0014 // the provider reads the response as an HttpWebResponse
                    var request = (HttpWebRequest)WebRequest.Create(url);
#pragma warning restore SYSLIB0014
                    request.Timeout = timeout;
                    return (HttpWebResponse)await request.GetResponseAsync().WaitAsync(TimeSpan.FromMilliseconds(timeout));
                }
                catch (WebException e) when (e.Response is HttpWebResponse response)
                {
                    return response;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // the text of the page's <title>, or null when the page cannot be had or has none
            public static async Task<string> GetPageTitleAsync(string url, int timeout)
            {
                using (var response = await GetResponseAsync(url, timeout))
                {
                    if (response == null || response.StatusCode != HttpStatusCode.OK)
                    {
                        return null;
                    }
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        var match = Regex.Match(reader.ReadToEnd(), "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        var title = match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value).Trim() : "";
                        return title.Length > 0 ? title : null;
                    }
                }
            }
        }
    }
}

namespace WelreLio.Imaging
{
    public static class ImageLoader
    {
        // the image in the stream, scaled down to fit the given size (never up); null, with the error, when it cannot be read
        public static SKBitmap LoadScaled(Stream stream, int maxWidth, int maxHeight, out Exception error)
        {
            error = null;
            try
            {
                var bitmap = SKBitmap.Decode(stream);
                if (bitmap == null)
                {
                    error = new InvalidDataException("not an image");
                    return null;
                }
                var scale = Math.Min(1f, Math.Min((float)maxWidth / bitmap.Width, (float)maxHeight / bitmap.Height));
                if (scale >= 1f)
                {
                    return bitmap;
                }
                using (bitmap)
                {
                    var info = new SKImageInfo(Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)));
                    return bitmap.Resize(info, SKFilterQuality.Medium);
                }
            }
            catch (Exception e)
            {
                error = e;
                return null;
            }
        }
    }
}
