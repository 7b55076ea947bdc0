/*
 * Handles queued web-link messages by naming the linked item and caching an icon for the link's
 * host. The constructor subscribes ProcessLinkMessage to the queue, and EnqueueIconFetch posts
 * icon-only messages to the same queue. For each message the handler opens a brain. When the
 * message's type field is non-zero, it picks a title (an internal item's name, the page title, or
 * the bare host) and writes it to a thought or link inside a transaction. Unless web access is
 * turned off, it then calls FetchIcon, which tries icon URLs found in page markup, then fixed
 * paths, then parent hosts, and stores the result through DownloadIcon.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using WelreLio.___x_xx_x___xx__x__x;
using SkiaSharp;
namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public class WebLinkIconFetcher
	{
		readonly WelreLio.Core.IDependencyResolver _resolver;
		readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreBlobStore _blobStore;
		readonly WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx _brainOperations;
		readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreQueue _queue;
		readonly WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xx_xxx__xx_x_xxx_x_x_x _iconPaths;
		readonly IBrainAccessEntryProvider _accessEntryProvider;
		private readonly WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x _settings;
		/// <summary>
		/// The connectionManager argument is accepted but not stored. ProcessLinkMessage is
		/// registered only after every field is assigned, so a message delivered right away still
		/// finds all dependencies set.
		/// </summary>
		public WebLinkIconFetcher(WelreLio.Core.IDependencyResolver resolver,
			WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreBlobStore blobStore,
			WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx brainOperations,
			WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreQueue queue,
			WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xx_xxx__xx_x_xxx_x_x_x iconPaths,
			WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x.IClientDataConnectionManager connectionManager,
			IBrainAccessEntryProvider accessEntryProvider,
			WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x settings)
		{
			_resolver = resolver;
			_blobStore = blobStore;
			_brainOperations = brainOperations;
			_queue = queue;
			_iconPaths = iconPaths;
			_accessEntryProvider = accessEntryProvider;
			_settings = settings;
			queue._xxx___xx_x_xxx____(
					ProcessLinkMessage);
		}
		/// <summary>
		/// Read from settings on every access rather than cached, so a settings change applies at
		/// the next check in ProcessLinkMessage or FetchIcon.
		/// </summary>
		bool IsWebAccessDisabled
		{
			get
			{
				return
				_settings._x_xx_x_x_____x_______;
			}
		}
		/// <summary>
		/// Queue handler, run once per dequeued message. The brain is opened before the host check,
		/// so an empty host still opens the brain but then returns with nothing written. Title work
		/// runs only when the message's type field is non-zero, while the icon step runs for every
		/// message with a host.
		/// </summary>
		void ProcessLinkMessage(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_xx__x___x____xx__xxx message)
		{
			_x___xxx_____xxx_xx__x_ brain =
			_resolver.__x_xx_x___xxxxxx_x<_x___xxx_____xxx_xx__x_>();
			// Opens the brain with a copy of the message's id list, and the name callback returns
			// the same message value for any Guid it is given.
			brain._xxxxxxxxx__x____x__xxx_(
				new System.Collections.Generic.List<System.Guid>(message._x__xx_xxxx_x____x_xx_xx._xxx__x_x_x_xxxx___x_xx_),
				message._x__xx_xxxx_x____x_xx_xx.___xx_xxxxx__x_x__xxxx_,
				WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.ByPartitionRule,
				message._x__xx_xxxx_x____x_xx_xx.____xxx_x_xxxx_x__xx_x,
				new System.Func<System.Guid, string>(_ => message._x__xx_xxxx_x____x_xx_xx._xxxxx_x__xx_xx_x___xx),
				_accessEntryProvider.____x__x__xx_xxx___x_x_x);

			string host =
			___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x_xx_xx_xxxxx_xxxx_xxx_(message._x__xxx_x_xxx___xxxxx_xx);
			// An empty host means the URL gave nothing usable to name or fetch an icon for, so the
			// whole message is dropped.
			if (host == "")
			{
				return;
			}
			string iconPath;
			if (message._xx___x_x_x_x__x__xx_xx != 0)
			{
				using (WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx__xx___x_x_xx_
				transaction = brain._xx___xx__xx_x__xx_x_x_x
				(message._x__xx_xxxx_x____x_xx_xx.__x_xxx__x_x_x_____x___))
				{
					// Title precedence is: the name of an internal thought or link, then the
					// fetched page title, then the host itself. Because host is non-empty by this
					// point, title cannot still be null when it reaches the next block.
					string title = GetInternalLinkName(
						message._x__xxx_x_xxx___xxxxx_xx, message._x__xx_xxxx_x____x_xx_xx);
					if (title == null)
					{
						title = ___x_xx_x___xx__x__x.AsyncWebHelper._x____xxx_xx_xxxx___x_x(
							message._x__xxx_x_xxx___xxxxx_xx, 2000).Result;
					}
					if (title == null)
					{
						title = host;
					}
					if (title != null)
					{
						WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx result, attachmentResult;
						// The attachment lookup can run up to five times, with a 50 ms sleep
						// before each retry after the first. That adds at most four sleeps, about
						// 200 ms, before giving up.
						int attempts = 0;
						do
						{
							if (attempts > 0)
							{
								System.Threading.Thread.Sleep(50);
							}
							attachmentResult = _brainOperations._x_x___xxx_xxx_x_x___xxx(
							transaction._x_xxxx______________x, message.__x__xxxxxxxxxxx__xx__x);
							attempts++;
							if (attachmentResult._xxx__x_xxxx__xxxxxx_xx() && attachmentResult.Data.Attachments[0] != null)
							{
								break;
							}
						}
						while (attempts < 5);
						// This repeats the loop's exit test, because the loop also ends when
						// attempts reach 5 without success.
						if (attachmentResult._xxx__x_xxxx__xxxxxx_xx() && attachmentResult.Data.Attachments[0] != null)
						{
							// A ThoughtName message renames the thought synchronously. Any other
							// type goes through the other operation and blocks on its task result.
							if (message._xx___x_x_x_x__x__xx_xx == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xxx_xxxxxx_x_x__x___.ThoughtName)
							{
								result = _brainOperations._xxx_x___xx___x_xxx___(
						transaction, message.__x__xxxxxxxxxxx__xx__x, title, false);
							}
							else
							{
								result = _brainOperations._xx__x_xx_x____xxxx_x(
									transaction, message.__x__xxxxxxxxxxx__xx__x, title).Result;
							}
							// The commit happens only when the rename reports success. Otherwise
							// the using block disposes the transaction without committing it.
							if (result != null && result._xxx__x_xxxx__xxxxxx_xx())
							{
								transaction.______x__x_x__xxxxx();
							}
						}
						else
						{
							Log.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("ÿ¡®¢°¸Ã\u0099\u0094\u008C fza}@B\\]Q2m::\u000F\u000CP\u0011\u0011÷¬", "L\u0003+?ê\n"), message.__x__xxxxxxxxxxx__xx__x.ToString(), Decode("", "\u0092ê\u001CÓg"))));
						}
					}
				}
			}
			if (IsWebAccessDisabled)
			{
				return;
			}
			// A fetch is attempted only when neither the favicon file nor the icon file exists for
			// the host, so repeated messages for the same host do not download again.
			string faviconPath =
			_iconPaths.____xx_x______xxxxx_xx(host);
			iconPath = _iconPaths.__x_xx___xx_x_xx_xx__x__(host);
			if (!System.IO.File.Exists(faviconPath) && !System.IO.File.Exists(iconPath))
			{
				// A second, separate transaction is opened here, so the icon step commits on its
				// own whether or not the title step committed.
				using (WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx__xx___x_x_xx_
				iconTransaction = brain._xx___xx__xx_x__xx_x_x_x(
					message._x__xx_xxxx_x____x_xx_xx.__x_xxx__x_x_x_____x___))
				{
					FetchIcon(
							host);
					iconTransaction._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(
						message.__x__xxxxxxxxxxx__xx__x);
					iconTransaction.______x__x_x__xxxxx();
				}
			}
		}
		/// <summary>
		/// Queues an icon-only message for a host, but only while the host's icon file is missing.
		/// The message gets the text built from a fixed prefix plus the host, the thought id, and 0
		/// as its last argument.
		/// </summary>
		public void EnqueueIconFetch(
			WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brainData,
			System.Guid thoughtId,
			string host)
		{
			if (!System.IO.File.Exists(
				_iconPaths.__x_xx___xx_x_xx_xx__x__(host)))
			{
				WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_xx__x___x____xx__xxx
				message = new WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_xx__x___x____xx__xxx(
					brainData, Decode("ÍØÇÊûçà", "\n¿¶%:É#bÉ£ó") + host,
					thoughtId,
					0);
				_queue._xx___xxx__x_x__x_xx_xxx(
				message, false);
			}
		}
		/// <summary>
		/// Used as the name callback when opening the target brain in GetInternalLinkName, and
		/// gives each Guid's default string form.
		/// </summary>
		private string FormatId(System.Guid id)
		{ return id.ToString(); }
		/// <summary>
		/// Returns null for any URL without the internal prefix. Otherwise it takes the text after
		/// the first 8 characters and splits it on '/'. At least three segments are needed, and the
		/// last one is the fallback name: for remaining text "a/b/c" the parts are a, b, c and the
		/// name starts as "c". If the brain and item ids parse as Valid, the target brain is opened
		/// with the caller's brainData settings and the name is replaced by the matching thought's
		/// name, or else the matching link's name.
		/// </summary>
		public string GetInternalLinkName(string url,
			WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brainData)
		{
			if (!url.StartsWith(
				WelreLio._x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__._xxx___x__xx__xx_xxxxxx_))
			{
				return null;
			}
			string[] parts =
			url.Substring(8).Split('/');
			string name = null;
			if (parts.Length >= 3)
			{
				name = parts[parts.Length - 1];
				System.Guid brainId = default, itemId = default;
				if (WelreLio._x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__.__x__x_xx__xx___xx_x_xx(
						url, ref brainId, ref itemId) ==
					WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxxxxx_x__x_xxxxx_xx_xx.Valid)
				{
					_x___xxx_____xxx_xx__x_ targetBrain =
					_resolver.__x_xx_x___xxxxxx_x<_x___xxx_____xxx_xx__x_>();
					targetBrain._xxxxxxxxx__x____x__xxx_(
						new System.Collections.Generic.List<System.Guid>(brainData._xxx__x_x_x_xxxx___x_xx_),
						brainData.___xx_xxxxx__x_x__xxxx_,
						WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.ByPartitionRule,
						brainData.____xxx_x_xxxx_x__xx_x,
						FormatId,
						_accessEntryProvider.____x__x__xx_xxx___x_x_x);
					WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x
					targetData = targetBrain._____xx_xx_xxx_xx_xxxx_x(brainId);
					// The item lookup happens only when this field of the loaded target data is
					// non-zero. Otherwise the segment-based fallback name is kept.
					if (targetData._xx_x_xx__x___xx__xxxx_ != 0)
					{
						WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_
						thought =
						_brainOperations.__x_x_xxxxx_____x___x___(targetData, itemId).Thought;
						if (thought != null)
						{
							name = thought.__x_xx_x__x_x_xx__x___x;
						}
						else
						{
							WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x
							link =
							_brainOperations._x_xx_x_x__xxxxxxx___xxx(targetData, itemId).Link;
							if (link != null)
							{
								name = link.__x_xx_x__x_x_xx__x___x;
							}
						}
					}
				}
			}
			return name;
		}
		/// <summary>
		/// Splits the markup on the separator characters and scans for the first segment containing
		/// SectionStart. Matching is done on lowercased text, so the markers match
		/// case-insensitively only because they are compared against lowercase. Returns null when
		/// no segment matches, or when the close character comes before the start marker.
		/// </summary>
		private string ExtractSection(string html)
		{
			string[] segments = html.Split(Decode("g", "BO »\u0004").ToCharArray());
			string section = null;
			for (int i = 0; i < segments.Length; i++)
			{
				string segment = segments[i];
				if (segment.ToLower().IndexOf(
					SectionStart) != -1)
				{
					int endIndex;
					if (segment.ToLower().IndexOf(
						SectionStartTag) == -1)
					{
						int startIndex = segment.ToLower().IndexOf(
							SectionStart);
						int closeIndex = segment.ToLower().IndexOf(Decode("\u009D", ""));
						if (closeIndex < startIndex)
						{
							return null;
						}
						// The section starts just after the close character, skipping the rest of
						// the opening tag's attributes.
						section = segment.Substring(closeIndex + 1);
					}
					else
					{
						int tagIndex = segment.IndexOf(
							SectionStartTag);
						section = segment.Substring(
							tagIndex + SectionStartTag.Length);
						section = section.Trim();
					}
					endIndex = section.ToLower().IndexOf(
						SectionEnd);
					if (endIndex != -1)
					{
						section = section.Substring(0, endIndex);
						section = section.Trim();
						return section;
					}
					// When the end marker is not in the starting segment, later segments are
					// joined on until one contains it. If none does, the loop exits and break
					// returns whatever has been collected.
					for (int j = i + 1; j < segments.Length; j++)
					{
						segment = segments[j];
						int segmentEnd = segment.ToLower().IndexOf(
							SectionEnd);
						if (segmentEnd != -1)
						{
							segment = segment.Substring(0, segmentEnd);
							section = section + Decode("(", "fånM-\u0010") + segment.Trim();
							return section;
						}
						section = section + Decode("\u0089", "-iHÊÂ²N") + segment.Trim();
					}
					break;
				}
			}
			return section;
		}
		/// <summary>
		/// storageKey defaults to host. The recursive call passes the child host as the key, so a
		/// parent's icon is stored under the child's name. Recursion moves up one parent at a time
		/// and stops at a host whose parent is itself. When every attempt fails, the blob store is
		/// called with the key.
		/// </summary>
		public void FetchIcon(string host,
			string storageKey = null)
		{
			if (IsWebAccessDisabled)
			{
				return;
			}
			Log._xx_x__xxxx_xx___x____xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("ð¬¥º±±\u0081Í\u0092\u0094q*p8yG[]X-'p11\u0017L\u0008Jü", ""), host));
			string
			parentHost = ___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x__x_____xxxxxx__x_x_x_(host);
			if (storageKey == null)
			{
				storageKey = host;
			}
			bool stored = false;
			// The second page URL is tried only for a host that is its own parent, as is the
			// second fixed-path download below.
			string iconUrl = FindIconUrl(
									Decode("\r\u0018\u0007\n»§\u00A0", "") + host);
			if (iconUrl == null && host == parentHost)
			{
				iconUrl = FindIconUrl(
								Decode("I\\[F\u0007kd%.\u0017I", "jT£¾\u000EÍ\r") + host);
			}
			if (iconUrl != null)
			{
				stored = DownloadIcon(iconUrl, storageKey);
			}
			if (!stored)
			{
				stored = DownloadIcon(
									Decode("8#*\u0015V\\U", "&üçE¢\u001F\u0091I\u0011½!\u00A0º") + host + Decode("", ">s`\u009E\u008Cg5é"),
									storageKey);
			}
			if (!stored && host == parentHost)
			{
				stored = DownloadIcon(
									Decode("", "DÖ\u000CmØÕ\"\u0011`ºøi") + host + Decode(":zB\\X[P(c=8\r", ""),
									storageKey);
			}
			if (stored)
			{
				Log._xx_x__xxxx_xx___x____xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", ""), host));
				return;
			}
			if (parentHost != host)
			{
				FetchIcon(parentHost,
									host);
				return;
			}
			Log._xx_x__xxxx_xx___x____xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("Uq{H\n@\u001B$ >3~\u0003\r\u0005\u0013âçá¶ûËÙ\u0092Âðº", "úh`M"), host));
			_blobStore.____x_xx_xx_x__x_____(
				storageKey);
		}
		/// <summary>
		/// Success needs an OK status, a content type not starting with the excluded prefix, and a
		/// stored blob that passes its check with a size above zero. Content types matching the
		/// image prefix are decoded at 128 by 128 and re-encoded as PNG at quality 100. Any other
		/// accepted type is stored as the raw stream.
		/// </summary>
		private bool DownloadIcon(string iconUrl,
			string storageKey)
		{
			System.Net.HttpWebResponse response =
			___x_xx_x___xx__x__x.AsyncWebHelper.GetResponseAsync(
				iconUrl, 2000).Result;
			if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK &&
					!response.ContentType.StartsWith(Decode("f|XS", "ÂÉ9L\u0093V%\u0090p"),
						StringComparison.InvariantCultureIgnoreCase))
			{
				WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_xx__x__xx_xxx_xx_x blob = null;
				if (response.ContentType.StartsWith(Decode("tIJU\\o482", "\u0001ÜÀ~É(¶oXOù,\u009D\u008E"),
						StringComparison.OrdinalIgnoreCase))
				{
					SKBitmap bitmap;
					System.Exception error;
					bitmap =
						WelreLio._xxxxxxxxx_xx________x__._xxxxx__xx____xx___x__._x_x_xx_x__xx___x__(
							response.GetResponseStream(), 128, 128, out error);
					try
					{
						using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
						{
							if (bitmap != null && bitmap.Encode(stream, SKEncodedImageFormat.Png, 100))
							{
								// Encode leaves the stream at its end, so it is rewound before the
								// store reads it. Without this the stored blob would contain
								// nothing.
								stream.Position = 0;
								blob =
								_blobStore.___xx_xx_xxx___xxx_x__xx(
									stream, storageKey);
							}
						}
					}
					finally
					{
						// The bitmap is disposed in finally, so it is freed even if encoding or
						// storing throws.
						if (bitmap != null)
						{
							bitmap.Dispose();
						}
					}
				}
				else
				{
					blob =
					_blobStore.___xx_xx_xxx___xxx_x__xx(
						response.GetResponseStream(), storageKey);
				}
				if (blob != null && blob._xxx__x_xxxx__xxxxxx_xx() && blob.___x__xxxxxx_xx_xx_x_x_ > 0L)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of key[0] through
		/// key[3] cut to a char. For example, with a key sum of 300 the mask for index 1 is (300 +
		/// 7) % 255 = 52. Applying Decode twice with the same key gives back the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed =
				(char)(
					key[0] + key[1] + key[2] +
					key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		/// <summary>
		/// Returns null for a failed or non-OK response, when the section cannot be extracted, or
		/// when a matching tag has no attribute marker. The body is read as UTF-8 and closed before
		/// parsing. A base tag, if present, replaces pageUrl as the base for relative hrefs.
		/// </summary>
		private string FindIconUrl(
			string pageUrl)
		{
			System.Net.HttpWebResponse response =
			___x_xx_x___xx__x__x.AsyncWebHelper.GetResponseAsync(
				pageUrl, 2000).Result;
			if (response == null || response.StatusCode != System.Net.HttpStatusCode.OK)
			{
				return null;
			}
			System.IO.StreamReader reader =
				new System.IO.StreamReader(
				response.GetResponseStream(), System.Text.Encoding.UTF8);
			string head = ExtractSection(
					reader.ReadToEnd());
			reader.Close();
			response.Close();
			if (head == null)
			{
				return null;
			}
			string baseUrl = pageUrl;
			int index =
				head.ToLower().IndexOf(Decode("Bçíàÿ", "v®îjqf\u0019yKdw"));
			int linkIndex;
			if (index != -1)
			{
				int end = head.IndexOf(Decode("S", "<¤\u0090ûÏ4cf.K"),
					index);
				if (end != -1)
				{
					string baseTag = head.Substring(index,
						end - index);
					string baseTagLower = baseTag.ToLower();
					index = baseTagLower.IndexOf(Decode("ÚË¥¡", ""));
					if (index != -1)
					{
						index =
							baseTagLower.IndexOf(Decode("O", "'¢ì»l#~Øç\u009Fø"), index);
						int hrefIndex = index;
						if (index != -1)
						{
							// The first quote character is tried, and if it is missing the other
							// one is searched from the attribute position. The value runs from
							// just after the quote to the next closing character of either kind.
							index =
								baseTagLower.IndexOf(Decode("\u000B", "\u0080¢ï\u0016äA"), index);
						}
						if (index == -1)
						{
							index =
								baseTagLower.IndexOf(Decode("+", "\u001B\r Ãó¢Ù\u008D\u001Cè"),
									hrefIndex);
						}
						if (index != -1)
						{
							index++;
							end = baseTagLower.IndexOf(
								Decode("\u001E", "Ñ÷µ¼\u0011ÓîEÖ\u000FÎ"), index);
							if (end == -1)
							{
								end = baseTagLower.IndexOf(Decode("h", "©,µÃ\u001E"),
									index);
							}
							if (end != -1)
							{
								baseUrl = baseTag.Substring(index,
									end - index);
								Log._xx_x__xxxx_xx___x____xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", ""), baseUrl));
							}
						}
					}
				}
			}
			linkIndex =
				head.ToLower().IndexOf(
					Decode("þ¥¹¹µ", "G\u0093úì\u0010T"));
			// Each pass cuts head just past the marker (5 characters) and takes the text up to the
			// next marker as one tag. A match at index 0 does not count as a match here.
			while (linkIndex > 0)
			{
				head = head.Substring(linkIndex + 5);
				linkIndex =
					head.ToLower().IndexOf(
						Decode("", "=1q\u0008;'Öì3·tM"));
				string tag;
				if (linkIndex > 0)
				{
					tag = head.Substring(0, linkIndex);
				}
				else
				{
					tag = head;
				}
				string tagLower = tag.ToLower();
				if (tagLower.IndexOf(
					Decode("THX\u0006` 380G", "")) != -1 ||
							tagLower.IndexOf(
								Decode("", "µ$üuvØ/H")) != -1 ||
							tagLower.IndexOf(
								Decode("UKY\u001C~js1<\t\u0003V", "5²\u0097§Ú\u008Aq+h")) != -1 ||
							tagLower.IndexOf(
								Decode("", "Ñi\u0089\u0098")) != -1 ||
							tagLower.IndexOf(
								Decode("", "Ä\u0091ú]hªUPÙM")) != -1 ||
							tagLower.IndexOf(
								Decode("rbb(;PB^JK%8 {\u000B\n\u001F\u0019Y", "")) != -1 ||
							tagLower.IndexOf(
								Decode("", "°Zâ\u00ADP\u0087")) != -1 ||
							tagLower.IndexOf(
								Decode("\u0094\u0088\u0098Û>*6kwI_@X7=p>=\n\u0002T", "¤ÕÖ\u0095x&ËÜ")) != -1)
				{
					int hrefStart =
						tagLower.IndexOf(Decode("9*:\0", "L-À\u0017Q"));
					if (hrefStart == -1)
					{
						// This ends the whole search, not just this tag, so later candidate tags
						// are never looked at.
						return null;
					}
					string href =
						tag.Substring(
							hrefStart +
												4);
					string[]
					parts =
						href.Split(
							Decode("{", "Ü*rßwµ&bÉ\u0011\u0015").ToCharArray());
					// The first piece longer than 7 characters is split again, and its first
					// sub-piece longer than 7 becomes the href. Shorter pieces are skipped.
					for (int i = 0; i < parts.Length; i++)
					{
						if (parts[i].Length >
							7)
						{
							parts =
								parts[
									i].Split(
											Decode("Ò", "").ToCharArray());
							for (int j = 0; j < parts.Length; j++)
							{
								if (parts[j].Length >
									7)
								{
									href =
										parts[
											j];
									// There are three prefix cases: one gets a fixed prefix, one
									// gets a prefix plus the base URL's host, and anything not
									// already starting with the full prefix is appended to
									// baseUrl.
									if (href.StartsWith(
										Decode("ÃÜ", "ý±\u0018%")))
									{
										href =
									Decode("ÁÄÃÎÿ", "î\u0011¯ùYðÅ{rnV{w") + href;
									}
									else if (href.StartsWith(
										Decode("n", "ü\u008Cz=ü")))
									{
										href =
									Decode("W29$aMF", "^¯°\u0080\u0089") +
														___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x_xx_xx_xxxxx_xxxx_xxx_(baseUrl) + href;
									}
									else if (!href.StartsWith(
										Decode("½¨\u0097\u009A", "\u0083[Â45d«")))
									{
										href = baseUrl + href;
									}
									break;
								}
							}
							break;
						}
					}
					Log.__xxx_xxx_x_xxxxx_xx__xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("KumKJ_Y\u001E)#0;\u0015\r\u000BV\u000Bíê²Ñôêâ\u0095Ðª¤ºø¾\u0092×Ô", "³æÈ©âÐÝ\u009B") + href));
					return href;
				}
			}
			return null;
		}
		/// <summary>
		/// Created once when the type initializes, before any instance exists, from a name built
		/// with Decode.
		/// </summary>
		static readonly
			WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger
			Log =
		___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(
			Decode("ÆñÅåÜÔÕ\u00ADä\u0092´¶\u0083\u0083\u0080ÕEc}}[IZZW-(42,", ""));
		/// <summary>
		/// Compared against lowercased text in ExtractSection, as is SectionEnd.
		/// </summary>
		static readonly string
		SectionStart = Decode("\u0004W#,0", "");
		static readonly string
		SectionStartTag = Decode("", "");
		static readonly string
		SectionEnd = Decode("½§çóüÀ\u0095", "");
	}
}
