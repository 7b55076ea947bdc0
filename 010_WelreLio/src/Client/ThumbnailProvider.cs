/*
 * Queued thumbnail requests are processed here: the constructor subscribes ProcessThumbnailRequest
 * to the core queue, and RequestThumbnail feeds that queue. For non-favicon kinds, the processor
 * picks a display name for the attachment and writes it as the attachment's location. The name is
 * a linked item's name, otherwise a page title, otherwise the host. When online, it then fetches
 * the host's favicon once. DownloadFavicon, FindIconUrl, ExtractHead and TryStoreIcon do that
 * work: they read the page head for base and icon tags, try several candidate URLs, store the icon
 * in the blob store, and fall back to the parent domain before marking the icon missing. Every
 * literal string passes through DecodeString, and the static fields at the end hold decoded
 * markers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using SkiaSharp;
using WelreLio.Client.Connections;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Thumbnails;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Imaging;
// Join: the names this file takes under other names. The core queue the core registration registers; the favicon files as the
// registered path resolver keeps cached images and files by key (its two paths), the blob store writing them and its length
// result; the brain client's attachment result; the brain opened through the client's brain transactions (the access
// context set up with the user's groups, account key, user and key and entry lookups, a transaction committed); the
// core's WebHelper.
using ICoreQueue = WelreLio.Synchronization.Interfaces.ICoreQueue;
using FaviconFileStore = WelreLio.Core.Paths.IBrainPathResolver;
using BlobStoreResult = WelreLio._x_xxx__xx_xxx___.ServiceResults.NumberResult;
using AttachmentResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
using BrainManager = WelreLio.Client.BrainTransactionProvider;
using BrainContainer = WelreLio.Core.Data.BrainTransaction;
using WebHelper = WelreLio.Utilities.WebHelper;

namespace WelreLio.Client;
// Join: the brain a request names is the brain as the client lists it (user, access context, name).
using BrainInfo = WelreLio.Client.ExtendedBrainInfo;

public class ThumbnailProvider
{
	private readonly IDependencyResolver resolver;

	private readonly ICoreBlobStore blobStore;

	private readonly BrainDataService dataService;

	private readonly ICoreQueue queue;

	private readonly FaviconFileStore fileStore;

	private readonly IBrainAccessEntryProvider accessEntryProvider;

	private readonly CoreSettings settings;

	public ThumbnailProvider(IDependencyResolver resolver, ICoreBlobStore blobStore, BrainDataService dataService, ICoreQueue queue, FaviconFileStore fileStore, IClientDataConnectionManager connectionManager, IBrainAccessEntryProvider accessEntryProvider, CoreSettings settings)
	{
		this.resolver = resolver;
		this.blobStore = blobStore;
		this.dataService = dataService;
		this.queue = queue;
		this.fileStore = fileStore;
		this.accessEntryProvider = accessEntryProvider;
		this.settings = settings;
		// Each dequeued ThumbnailRequest runs on whatever thread the queue uses to deliver it, so
		// the blocking .Result calls below stall only that consumer.
		queue.Subscribe(new Action<ThumbnailRequest>(ProcessThumbnailRequest));
	}

	private bool IsOffline => settings.IsOffline;

	private void ProcessThumbnailRequest(ThumbnailRequest request)
	{
		BrainManager brainManager = resolver.Resolve<BrainManager>();
		// The name callback ignores its argument and always returns the request's brain name.
		brainManager.Initialize(new List<Guid>(request.Brain.BrainIds), request.Brain.StoragePath, BrainOpenMode.Background, request.Brain.UserId, _ => request.Brain.Name, accessEntryProvider.GetAccessEntry);
		string host = UrlHelper.GetHost(request.Location);
		// Without a host there is neither a name fallback nor a favicon key, so the request is
		// dropped.
		if (host == "")
		{
			return;
		}
		if (request.Kind != ThumbnailKind.Favicon)
		{
			using (BrainContainer container = brainManager.OpenBrain(request.Brain.BrainId))
			{
				// Name priority: the linked item's name for brain links, then a page title fetched
				// with a 2000 ms timeout, then the bare host.
				string location = GetLinkedName(request.Location, request.Brain);
				if (location == null)
				{
					location = WebHelper.GetPageTitleAsync(request.Location, 2000).Result;
				}
				if (location == null)
				{
					location = host;
				}
				if (location != null)
				{
					AttachmentResult attachment;
					int attempts = 0;
					// Up to five reads with 50 ms pauses between them (at most 200 ms of
					// sleeping), stopping as soon as the attachment exists.
					do
					{
						if (attempts > 0)
						{
							Thread.Sleep(50);
						}
						attachment = dataService.GetAttachment(container.Id, request.AttachmentId);
						attempts++;
						if (attachment.IsSuccess() && attachment.Data.Attachments[0] != null)
						{
							break;
						}
					}
					while (attempts < 5);
					if (attachment.IsSuccess() && attachment.Data.Attachments[0] != null)
					{
						AttachmentResult updated;
						// UrlAttachment uses the synchronous setter; every other non-favicon kind
						// blocks on the async one.
						if (request.Kind == ThumbnailKind.UrlAttachment)
						{
							updated = dataService.SetAttachmentLocation(container, request.AttachmentId, location, false);
						}
						else
						{
							updated = dataService.SetAttachmentLocationAsync(container, request.AttachmentId, location).Result;
						}
						// Only a successful update is saved, and a null result counts as failure.
						if (updated != null && updated.IsSuccess())
						{
							container.Save();
						}
					}
					else
					{
						Log.Warn(LogFormat.Format(DecodeString("Oq~r@H\u0013I$<o7)\u0010\n\u0011\u0011íâàá¼ÍËÜÝ\u009F\u00A0¢¦û", "") + request.AttachmentId + DecodeString("¹ÂÂÍÔÉ°¯ñ¬·\u0083Í\u0095\u008FwkrprCC@\u001B&&5$~\u000B\u0003\u0007Zäðæåé", "¸\u009APõ")));
					}
				}
			}
		}
		if (IsOffline)
		{
			return;
		}
		string iconPath = fileStore.GetFaviconPath(host);
		string missingPath = fileStore.GetFaviconMissingPath(host);
		// Either file marks the host as done, so a stored icon or a recorded miss stops repeated
		// downloads.
		if (!File.Exists(iconPath) && !File.Exists(missingPath))
		{
			using (BrainContainer container = brainManager.OpenBrain(request.Brain.BrainId))
			{
				DownloadFavicon(host, null);
				// The attachment is invalidated after the download so its cached state is
				// refreshed to match the new favicon files.
				container.Attachments.Invalidate(new Guid[1] { request.AttachmentId });
				container.Save();
			}
		}
	}

	public void RequestThumbnail(BrainInfo brain, Guid attachmentId, string url)
	{
		// The missing marker is looked up with the raw url argument, while ProcessThumbnailRequest
		// checks by host.
		if (!File.Exists(fileStore.GetFaviconMissingPath(url)))
		{
			ThumbnailRequest request = new ThumbnailRequest(brain, DecodeString("ñÔÓÞ\u008F\u0093ì", "ä]ço¾*õÜLëX\u009ED") + url, attachmentId, ThumbnailKind.Favicon);
			queue.Enqueue(request, false);
		}
	}

	private string GetIdString(Guid id)
	{
		return id.ToString();
	}

	/// <summary>
	/// Returns null unless the location carries the brain-link prefix. With three or more
	/// slash-separated segments after the first eight characters, the last segment is the default
	/// name. An Item link overrides it with the thought's name or, failing that, the link's name,
	/// but only if the brain resolved for instanceId grants some access. With fewer segments the
	/// result is null.
	/// </summary>
	public string GetLinkedName(string location, BrainInfo brain)
	{
		if (location.StartsWith(BrainLink.Prefix))
		{
			string[] array = location.Substring(8).Split(new char[1] { '/' });
			string text = null;
			if (array.Length >= 3)
			{
				text = array[array.Length - 1];
				Guid instanceId;
				Guid parentId;
				BrainLinkKind id = BrainLink.Parse(location, out instanceId, out parentId);
				if (id == BrainLinkKind.Item)
				{
					BrainManager brainManager = resolver.Resolve<BrainManager>();
					// A separate manager is initialised here, using GetIdString as its name
					// callback, because this method may run outside a request.
					brainManager.Initialize(new List<Guid>(brain.BrainIds), brain.StoragePath, BrainOpenMode.Background, brain.UserId, GetIdString, accessEntryProvider.GetAccessEntry);
					BrainInfo brainInfo = brainManager.GetBrainInfo(instanceId);
					if (brainInfo.AccessLevel != BrainAccessLevel.None)
					{
						Thought thought = dataService.GetThought(brainInfo, parentId).Thought;
						if (thought != null)
						{
							text = thought.Name;
						}
						else
						{
							Link link = dataService.GetLink(brainInfo, parentId).Link;
							if (link != null)
							{
								text = link.Name;
							}
						}
					}
				}
			}
			return text;
		}
		return null;
	}

	/// <summary>
	/// Each character is XORed with (c + 7i) % 255, where c is the sum of the key's first four
	/// characters. For example, a sum of 300 gives masks 45, 52, 59 for positions 0, 1, 2. XOR is
	/// its own inverse, so the same call also encodes. Keys shorter than four characters return the
	/// value unchanged.
	/// </summary>
	private static string DecodeString(string value, string key)
	{
		if (key.Length < 4) return value;
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = value.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + (i * 7)) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// Returns null when no line contains HeadOpenTag. Otherwise it returns the text after the
	/// opening tag up to HeadCloseTag, joining later lines with a separator. If the closing marker
	/// never appears, it returns everything collected to the end.
	/// </summary>
	private string ExtractHead(string html)
	{
		string[] lines = html.Split(DecodeString("¡", "Úô\u0003Ø¡Y").ToCharArray());
		string head = null;
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i];
			if (line.ToLower().IndexOf(HeadOpenTag) == -1)
			{
				continue;
			}
			if (line.ToLower().IndexOf(HeadStartTag) == -1)
			{
				int tagStart = line.ToLower().IndexOf(HeadOpenTag);
				int tagEnd = line.ToLower().IndexOf(DecodeString("y", "ý³IL\u0011ÌÙD"));
				// The character that ends the opening tag must come after its start; otherwise the
				// head is treated as unreadable.
				if (tagEnd < tagStart)
				{
					return null;
				}
				head = line.Substring(tagEnd + 1);
			}
			else
			{
				int tagStart = line.ToLower().IndexOf(HeadStartTag);
				head = line.Substring(tagStart + HeadStartTag.Length).Trim();
			}
			int closeIndex = head.ToLower().IndexOf(HeadCloseTag);
			if (closeIndex != -1)
			{
				return head.Substring(0, closeIndex).Trim();
			}
			for (int j = i + 1; j < lines.Length; j++)
			{
				string next = lines[j];
				int nextClose = next.ToLower().IndexOf(HeadCloseTag);
				if (nextClose != -1)
				{
					return head + DecodeString("\u0015", ":\u0099±¯+8d") + next.Substring(0, nextClose).Trim();
				}
				head = head + DecodeString(",", "¢\u0088·)±") + next.Trim();
			}
			break;
		}
		return head;
	}

	/// <summary>
	/// location is the key the icon is stored under, so it stays the original host when the search
	/// moves to the parent domain.
	/// </summary>
	public void DownloadFavicon(string host, string location = null)
	{
		if (IsOffline)
		{
			return;
		}
		Log.Debug(LogFormat.Format(DecodeString("", ""), host));
		string parentDomain = UrlHelper.GetParentDomain(host);
		if (location == null)
		{
			location = host;
		}
		bool stored = false;
		string iconUrl = FindIconUrl(DecodeString("L_FIzha", "") + host);
		// The second page is tried only when the host is already its own parent domain.
		if (iconUrl == null && host == parentDomain)
		{
			iconUrl = FindIconUrl(DecodeString("+>%(eIB\u0003\u000Cõ§", "") + host);
		}
		if (iconUrl != null)
		{
			stored = TryStoreIcon(iconUrl, location);
		}
		if (!stored)
		{
			// Fixed icon URLs built around the host are tried only after the icon URL taken from
			// the page fails to store.
			stored = TryStoreIcon(DecodeString("", ".\u0017¥ý¼Ù~\u009A/M4") + host + DecodeString("", ""), location);
		}
		if (!stored && host == parentDomain)
		{
			stored = TryStoreIcon(DecodeString("", "!\u008B\u000BO\u0082,") + host + DecodeString("", "Ó\u001A°¢-"), location);
		}
		if (stored)
		{
			Log.Debug(LogFormat.Format(DecodeString("×÷êÈÉ\u0094Ý£¿¹´±\u008BÌ\u0095\u0095p)k'c", ""), host));
			return;
		}
		// For example, if GetParentDomain("a.example.com") returns "example.com", the recursive
		// call DownloadFavicon("example.com", "a.example.com") stores any icon found under the
		// subdomain's key.
		if (parentDomain != host)
		{
			DownloadFavicon(parentDomain, host);
			return;
		}
		Log.Debug(LogFormat.Format(DecodeString("", ""), host));
		// The host is marked missing only when it equals its parent domain, so the whole chain
		// records one miss under the original location.
		blobStore.MarkFaviconMissing(location);
	}

	/// <summary>
	/// Returns true only when the response is 200, its content type does not start with the
	/// rejected prefix, and the store reports success with a positive id.
	/// </summary>
	private bool TryStoreIcon(string iconUrl, string location)
	{
		HttpWebResponse response = WebHelper.GetResponseAsync(iconUrl, 2000).Result;
		if (response == null || response.StatusCode != HttpStatusCode.OK || response.ContentType.StartsWith(DecodeString("&<\u0018\u0013", "h\u0099ýRû"), StringComparison.InvariantCultureIgnoreCase))
		{
			return false;
		}
		BlobStoreResult result = null;
		if (response.ContentType.StartsWith(DecodeString("", "q±Àa\u0010øFW"), StringComparison.OrdinalIgnoreCase))
		{
			// Images are scaled to fit 128 by 128 and re-encoded as PNG at quality 100; other
			// content is stored as the raw response stream.
			using (SKBitmap bitmap = ImageLoader.LoadScaled(response.GetResponseStream(), 128, 128, out Exception _))
			using (MemoryStream buffer = new MemoryStream())
			{
				if (bitmap != null && bitmap.Encode(buffer, SKEncodedImageFormat.Png, 100))
				{
					// Encoding leaves the position at the end, so the buffer is rewound or the
					// store would read nothing.
					buffer.Position = 0L;
					result = blobStore.StoreFavicon(buffer, location);
				}
			}
		}
		else
		{
			result = blobStore.StoreFavicon(response.GetResponseStream(), location);
		}
		return result != null && result.IsSuccess() && result.Id > 0L;
	}

	/// <summary>
	/// Returns null on a failed fetch, an unreadable head, or no matching link tag. The page is
	/// decoded as UTF-8 regardless of its declared charset.
	/// </summary>
	private string FindIconUrl(string pageUrl)
	{
		HttpWebResponse response = WebHelper.GetResponseAsync(pageUrl, 2000).Result;
		if (response == null || response.StatusCode != HttpStatusCode.OK)
		{
			return null;
		}
		StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
		string head = ExtractHead(reader.ReadToEnd());
		reader.Close();
		response.Close();
		if (head == null)
		{
			return null;
		}
		// Relative icon paths resolve against the page URL unless the head contains a base tag
		// with a quoted value.
		string baseUrl = pageUrl;
		int start = head.ToLower().IndexOf(DecodeString("\u001DJNEX", ""));
		if (start != -1)
		{
			int end = head.IndexOf(DecodeString("\u0093", "rM\u000Cál\u000E92¦("), start);
			if (end != -1)
			{
				string baseTag = head.Substring(start, end - start);
				string baseTagLower = baseTag.ToLower();
				start = baseTagLower.IndexOf(DecodeString("Õ¶®´", ""));
				if (start != -1)
				{
					start = baseTagLower.IndexOf(DecodeString("ò", "·¾F\u0013!¤ØÌI¼\u0007¢\n"), start);
					int equalsIndex = start;
					if (start != -1)
					{
						start = baseTagLower.IndexOf(DecodeString("8", ""), start);
					}
					// If the first quote character is not found after the equals sign, the other
					// quote character is searched from that same position.
					if (start == -1)
					{
						start = baseTagLower.IndexOf(DecodeString("ú", "cÇ\u009A\u0018â¹åáM®Ã'"), equalsIndex);
					}
					if (start != -1)
					{
						start++;
						end = baseTagLower.IndexOf(DecodeString("\u009E", "ªt³é\u0003"), start);
						if (end == -1)
						{
							end = baseTagLower.IndexOf(DecodeString("J", "b²Ú}Å\u008Feà"), start);
						}
						if (end != -1)
						{
							baseUrl = baseTag.Substring(start, end - start);
							Log.Debug(LogFormat.Format(DecodeString("", ""), baseUrl));
						}
					}
				}
			}
		}
		int linkIndex = head.ToLower().IndexOf(DecodeString("\\\u000B\u0007\u001B\u0017", "ÅmÙSßîk¶\u0096"));
		// Each pass moves head past the current match and locates the next one. The text between
		// two matches is one tag, and the last tag runs to the end of head.
		while (linkIndex > 0)
		{
			head = head.Substring(linkIndex + 5);
			linkIndex = head.ToLower().IndexOf(DecodeString("§ÎÀÞÜ", "rd\u0014°\u0001Ë Ö\u00A0"));
			string tag = linkIndex > 0 ? head.Substring(0, linkIndex) : head;
			string tagLower = tag.ToLower();
			// Only the first tag containing any of these markers is used; it decides the result
			// even when it has no usable value.
			if (tagLower.IndexOf(DecodeString("2\"\"h~\n\t\u001E\u0016]", ">qÈÇ¯\u009Eó")) != -1
				|| tagLower.IndexOf(DecodeString("!?\rUH\u001F\u001Eëåµ", "\u0006Ø=7Sd\u0099")) != -1
				|| tagLower.IndexOf(DecodeString("", "·\u0098£Å\u0010¤zeeÃ®¿²")) != -1
				|| tagLower.IndexOf(DecodeString("C]Sfpt|\u000B\n\u001F\u0019Y", "Ex'L)\u009738\u0082")) != -1
				|| tagLower.IndexOf(DecodeString("uky!\u0001YYWM2.!/B\0\u0013\u0018\u0010§", "")) != -1
				|| tagLower.IndexOf(DecodeString("I'%mp-\r\u0003\u0001\u000Eâýû¶ôÇÄÜ\u009E", "")) != -1
				|| tagLower.IndexOf(DecodeString("", "")) != -1
				|| tagLower.IndexOf(DecodeString("", "|/\u000CÌh\u001D~¢\u0096Þì")) != -1)
			{
				int hrefIndex = tagLower.IndexOf(DecodeString("", "D^¦¦½?fG*N\u00AD\u009E"));
				if (hrefIndex == -1)
				{
					return null;
				}
				// The attribute value is split twice; the first piece longer than seven characters
				// is taken as the URL candidate.
				string iconUrl = tag.Substring(hrefIndex + 4);
				string[] parts = iconUrl.Split(DecodeString("¤", "").ToCharArray());
				for (int i = 0; i < parts.Length; i++)
				{
					if (parts[i].Length <= 7)
					{
						continue;
					}
					string[] innerParts = parts[i].Split(DecodeString("Ü", "çÜLêFQ^&¡\u008B").ToCharArray());
					string candidate = innerParts.FirstOrDefault(part => part.Length > 7);
					if (candidate != null)
					{
						if (candidate.StartsWith(DecodeString("az", "cN¥öþÎ®\u001Bô-Pðr\\\u0018")))
						{
							iconUrl = DecodeString("\u007FjQ\\\t", "×\u0098$\u0082Ü+¬") + candidate;
						}
						else if (candidate.StartsWith(DecodeString("Ë", "IöÌ×¥ñÒ\u0005JQæ")))
						{
							iconUrl = DecodeString("ÎÙÀËøæÿ", "\u0081\n7ã1BÁÛo\u0088\u0093ã;") + UrlHelper.GetHost(baseUrl) + candidate;
						}
						else if (candidate.StartsWith(DecodeString("R5<?", "")))
						{
							iconUrl = candidate;
						}
						else
						{
							iconUrl = baseUrl + (baseUrl.EndsWith("/") ? "" : "/") + candidate;
						}
					}
					// Only the first part longer than seven characters is examined; if its inner
					// split yields no candidate, iconUrl keeps the raw text after the attribute.
					break;
				}
				Log.Info(LogFormat.Format(DecodeString("U{WALYSd'=:\u0001\u0013\u000B\u0011\\õãð¸×òàø\u009B®\u00A0¾¼þ\u0084\u0098ÉÚ", "") + iconUrl));
				return iconUrl;
			}
		}
		return null;
	}

	/// <summary>
	/// Static fields initialise in textual order, and DecodeString is a static method, so these
	/// decoded values are ready before any instance runs.
	/// </summary>
	private static readonly ILogger Log = LogManager.GetLogger(DecodeString("4\u000F\u000B7\u000Eâãÿ¶ÜÊÄÑÕ¶ç\u0096¾²\u0080¨\u009C\u008Dle\u007Fvz@^", "üL4â`DKoC"));

	/// <summary>
	/// HeadOpenTag, HeadStartTag and HeadCloseTag are the decoded markers ExtractHead searches for
	/// in lowercased lines.
	/// </summary>
	private static readonly string HeadOpenTag = DecodeString("\u001COKTX", "");

	private static readonly string HeadStartTag = DecodeString("\u0016Y]^\"s", "ë\u0084îÊB<Gqî¿1N");

	private static readonly string HeadCloseTag = DecodeString("Ç,bty{\u0018", "À;j\u0095Å\"Z(rè");
}
