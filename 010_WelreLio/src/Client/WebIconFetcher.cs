/*
 * Listens on the queue for FetchIconMessage and, for each one, opens a brain connection, works out
 * a title for the item and renames it, then fetches a favicon-style image for the URL's host when
 * none is cached. A title comes from a brain item name, then the page title, then the bare host.
 * An icon URL is looked for in the page's head section before fixed URL candidates are tried. The
 * search falls back to the host's root domain and finally records an empty icon. RequestIcon
 * publishes a message that skips the renaming step, and every fixed string is stored encoded and
 * passed through DecodeString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using SkiaSharp;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Core;
using WelreLio.Core.Connectors;
using WelreLio.Core.Icons;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Messages;
using WelreLio.Core.Services;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public class WebIconFetcher
	{
		/// <summary>
		/// Decoded once, when the type is first initialized, like the three tag strings below.
		/// </summary>
		private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("2\u0005\u00119ðèùù°æÀÚß¯¼á\u0090´\u0088\u008E¶\u0096vfcy|@N@", ";\u0018ò \t<÷=©"));

		/// <summary>
		/// Compared against lowercased HTML in ExtractHead.
		/// </summary>
		private static readonly string HeadTag = DecodeString("\u0080«¯°¼", "Cå\u001EuÅ@È");

		/// <summary>
		/// Used both in a lowercased check and in a case-sensitive IndexOf in ExtractHead.
		/// </summary>
		private static readonly string HeadOpenTag = DecodeString("þ¡µ¶ºÛ", "");

		/// <summary>
		/// Compared against lowercased HTML in ExtractHead.
		/// </summary>
		private static readonly string HeadCloseTag = DecodeString("yc;?\0\u000CQ", "ª\u0088b¯\\Î=<\u001Dd");

		private readonly IDependencyResolver _dependencyResolver;

		private readonly ICoreBlobStore _blobStore;

		private readonly BrainDataService _brainService;

		/// <summary>
		/// Used both to subscribe in the constructor and to publish in RequestIcon.
		/// </summary>
		private readonly ICoreQueue _queue;

		/// <summary>
		/// Supplies the icon path and the missing-icon path; a file at either one stops another
		/// download.
		/// </summary>
		private readonly IconCache _iconCache;

		private readonly IClientDataConnectionManager _connectionManager;

		public WebIconFetcher(IDependencyResolver dependencyResolver, ICoreBlobStore blobStore, BrainDataService brainService, ICoreQueue queue, IconCache iconCache, IClientDataConnectionManager connectionManager)
		{
			_dependencyResolver = dependencyResolver;
			_blobStore = blobStore;
			_brainService = brainService;
			_queue = queue;
			_iconCache = iconCache;
			_connectionManager = connectionManager;
			// Subscribes at construction, so each instance handles every FetchIconMessage
			// published after it is created.
			_queue.Subscribe(new Action<FetchIconMessage>(OnFetchIcon));
		}

		/// <summary>
		/// Builds one base value from the sum of the first four key characters, which the cast
		/// wraps to 16 bits. Each character i is then XORed with (base + 7i) % 255. For a base of
		/// 100, positions 0, 1 and 36 use masks 100, 107 and (100+252)%255 = 97. The masks stay
		/// below 255, so only the low eight bits change, and applying the same key twice restores
		/// the input.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		private void OnFetchIcon(FetchIconMessage message)
		{
			BrainManager brainManager = _dependencyResolver.Resolve<BrainManager>();
			// The folder-name callback returns the message's folder name whatever id it is given;
			// GetPermission decides access.
			brainManager.Initialize(new List<Guid>(message.Brain.GroupIds), message.Brain.UserId, BrainHostKind.LocalClient, message.Brain.DataPath, (Guid _) => message.Brain.FolderName, GetPermission);
			string text = UrlUtils.GetHost(message.Url);
			// An empty host ends the handler before both the renaming and the icon fetch.
			if (text == "")
			{
				return;
			}
			// Mode None, which RequestIcon uses, skips the title and rename work and goes straight
			// to the icon check.
			if (message.Mode != FetchIconMode.None)
			{
				using (BrainConnection clientDataConnection = brainManager.OpenConnection(message.Brain.Id))
				{
					string url = GetBrainUrlTitle(message.Url, message.Brain);
					if (url == null)
					{
						url = WebUtils.GetPageTitle(message.Url, 2000);
					}
					if (url == null)
					{
						url = text;
					}
					if (url != null)
					{
						ConnectorResponse connectorResponse;
						int num = 0;
						// Polls up to five times, sleeping 50 ms before each retry (at most 200 ms
						// in all). It stops early once the call succeeds and the first attachment
						// is non-null.
						do
						{
							if (num > 0)
							{
								Thread.Sleep(50);
							}
							connectorResponse = _brainService.GetAttachments(clientDataConnection.SessionId, message.ItemId);
							num++;
						}
						while (!((connectorResponse as IConnectorResponse<ConnectorResponse>).IsSuccess() && connectorResponse.Data.Attachments[0] != null) && num < 5);
						// Repeats the loop test because the loop can also end after five
						// unsuccessful attempts.
						if ((connectorResponse as IConnectorResponse<ConnectorResponse>).IsSuccess() && connectorResponse.Data.Attachments[0] != null)
						{
							ConnectorResponse result;
							if (message.Mode == FetchIconMode.Thought)
							{
								result = _brainService.SetThoughtName(clientDataConnection, message.ItemId, url);
							}
							else
							{
								// Blocks on the task's Result so the commit below sees the rename
								// outcome.
								result = _brainService.SetLinkNameAsync(clientDataConnection, message.ItemId, url).Result;
							}
							// Changes are committed only on success; otherwise the connection is
							// disposed without a commit.
							if (result != null && result.IsSuccess())
							{
								clientDataConnection.Commit();
							}
						}
						else
						{
							_logger.Warn(LogFormatter.Format(DecodeString("FfgyyG\nB]Kf, /\u0003\n\u0018\u001A\u001Bëø³ôÀÅÊ\u0096Û«¹ò", "") + string.Format("{0}", (object)message.ItemId) + DecodeString("j3=<\u0007\u0018\u0007\u001E¢ýøò¾ÄØÇÛ¢\u00A0¢³³\u0090Ë\u0096\u0096d{/xrP\u000BWA)4:", "á\u009DËþðõÃ")), 103);
						}
					}
				}
			}
			// The fetch runs only when neither file exists, so a file at either path keeps a later
			// message from downloading again.
			string text2 = _iconCache.GetMissingIconPath(text);
			string text3 = _iconCache.GetIconPath(text);
			if (!File.Exists(text2) && !File.Exists(text3))
			{
				using (BrainConnection clientDataConnection2 = brainManager.OpenConnection(message.Brain.Id))
				{
					// Passing a null blob key makes FetchIcon store the result under the host
					// itself.
					FetchIcon(text, null);
					// The item is marked changed and committed whether or not the fetch found an
					// icon.
					clientDataConnection2.Items.MarkChanged(new Guid[] { message.ItemId });
					clientDataConnection2.Commit();
				}
			}
		}

		/// <summary>
		/// Checks only the icon path; the handler also checks the missing-icon path before
		/// fetching. It builds a URL from a fixed prefix plus the host.
		/// </summary>
		public void RequestIcon(BrainInfo brain, Guid itemId, string host)
		{
			if (!File.Exists(_iconCache.GetIconPath(host)))
			{
				FetchIconMessage fetchIconMessage = new FetchIconMessage(brain, DecodeString("DGN1r`y", "") + host, itemId, FetchIconMode.None);
				_queue.Publish(fetchIconMessage, false);
			}
		}

		/// <summary>
		/// Returns the Guid's default string form. GetBrainUrlTitle uses it as the folder resolver,
		/// unlike OnFetchIcon, which uses the message's folder name.
		/// </summary>
		private string GetBrainFolderName(Guid brainId)
		{
			return brainId.ToString();
		}

		/// <summary>
		/// Considers only entries whose principal is the user or one of the groups. An Owner entry
		/// wins at once. Otherwise the first match is kept and is replaced only when it is Read and
		/// a later match is Write, so [Read, Write, Read] yields Write. With no match the result is
		/// null.
		/// </summary>
		private IBrainPermission GetPermission(Guid brainId, Guid userId, List<Guid> groupIds)
		{
			BrainPermissionEntity permission = null;
			using (ClientDataSession session = _connectionManager.OpenSession())
			{
				foreach (BrainPermissionEntity item2 in session.GetBrainPermissions(brainId))
				{
					if (item2.PrincipalId != userId && !groupIds.Contains(item2.PrincipalId))
					{
						continue;
					}
					if (item2.AccessLevel == AccessLevel.Owner)
					{
						permission = item2;
						break;
					}
					if (permission == null)
					{
						permission = item2;
					}
					else if (permission.AccessLevel == AccessLevel.Read && item2.AccessLevel == AccessLevel.Write)
					{
						permission = item2;
					}
				}
			}
			return permission;
		}

		/// <summary>
		/// Returns null for URLs without BrainUrl.Prefix. For prefixed URLs it skips the first
		/// eight characters and splits on '/'. With at least three segments the default title is
		/// the last one, so "a/b/c" gives "c"; with fewer it is null. An Item URL in a brain the
		/// user can access swaps in the thought's name, or else the link's name.
		/// </summary>
		public string GetBrainUrlTitle(string url, BrainInfo brain)
		{
			if (url.StartsWith(BrainUrl.Prefix))
			{
				string[] array = url.Substring(8).Split('/');
				string text2 = null;
				if (array.Length >= 3)
				{
					text2 = array[array.Length - 1];
					Guid brainId = default(Guid);
					Guid itemId = default(Guid);
					if (BrainUrl.TryParse(url, ref brainId, ref itemId) == BrainUrlKind.Item)
					{
						BrainManager brainManager = _dependencyResolver.Resolve<BrainManager>();
						brainManager.Initialize(new List<Guid>(brain.GroupIds), brain.UserId, BrainHostKind.LocalClient, brain.DataPath, GetBrainFolderName, GetPermission);
						BrainInfo obj = brainManager.GetBrain(brainId);
						if (obj.AccessLevel != AccessLevel.None)
						{
							Thought thought = _brainService.GetThought(obj, itemId).Thought;
							if (thought != null)
							{
								text2 = thought.Name;
							}
							else
							{
								Link link = _brainService.GetLink(obj, itemId).Link;
								if (link != null)
								{
									text2 = link.Name;
								}
							}
						}
					}
				}
				return text2;
			}
			return null;
		}

		/// <summary>
		/// Splits the HTML on a decoded separator and works only on the first segment containing
		/// HeadTag. The head text starts after HeadOpenTag, or after a decoded character found at
		/// or beyond HeadTag; if that character is missing or comes earlier, the result is null.
		/// The text is cut at HeadCloseTag in the same segment or in a later one, with later
		/// segments rejoined by decoded separators. It returns null when no segment contains
		/// HeadTag, and runs to the end when no close tag is found.
		/// </summary>
		private string ExtractHead(string html)
		{
			string[] array = html.Split(DecodeString("Ü", "Úò>Ê\u0010").ToCharArray());
			string text = null;
			for (int i = 0; i < array.Length; i++)
			{
				string text2 = array[i];
				if (text2.ToLower().IndexOf(HeadTag) == -1)
				{
					continue;
				}
				if (text2.ToLower().IndexOf(HeadOpenTag) == -1)
				{
					int num = text2.ToLower().IndexOf(HeadTag);
					int num2 = text2.ToLower().IndexOf(DecodeString("È", ""));
					if (num2 < num)
					{
						return null;
					}
					text = text2.Substring(num2 + 1);
				}
				else
				{
					int num3 = text2.IndexOf(HeadOpenTag);
					text = text2.Substring(num3 + HeadOpenTag.Length);
					text = text.Trim();
				}
				int num4 = text.ToLower().IndexOf(HeadCloseTag);
				if (num4 != -1)
				{
					text = text.Substring(0, num4);
					text = text.Trim();
					return text;
				}
				// Appends whole following segments until one holds HeadCloseTag; the outer break
				// then ends the search after this first head segment.
				for (int j = i + 1; j < array.Length; j++)
				{
					text2 = array[j];
					int num5 = text2.ToLower().IndexOf(HeadCloseTag);
					if (num5 != -1)
					{
						text2 = text2.Substring(0, num5);
						text = text + DecodeString("b", "ìÀ÷\u009C\u0086") + text2.Trim();
						break;
					}
					text = text + DecodeString("©", "yc½îÇ3s\u009C\u001Aº") + text2.Trim();
				}
				break;
			}
			return text;
		}

		/// <summary>
		/// Tries the head of a page built from the host and, if the host is its own root domain, a
		/// second page URL. Without an icon URL, or when its download fails, fixed URLs built
		/// around the host are tried. A subdomain that still has no icon retries with its root
		/// domain but keeps the original key, so the icon is stored under the subdomain. Recursion
		/// ends once the host equals its root domain, and an empty icon is then saved under the
		/// key.
		/// </summary>
		public void FetchIcon(string host, string blobKey = null)
		{
			_logger.Debug(LogFormatter.Format(DecodeString("", ""), host), 253);
			string text = UrlUtils.GetRootDomain(host);
			if (blobKey == null)
			{
				blobKey = host;
			}
			bool flag = false;
			string text2 = GetIconUrlFromPage(DecodeString(";.\u0015\u0018UYR", "K%S\u008Faø¿îm\u00953Ê") + host);
			if (text2 == null && host == text)
			{
				text2 = GetIconUrlFromPage(DecodeString("", "éEg÷ËÖ\u009Eë") + host);
			}
			if (text2 != null)
			{
				flag = DownloadIcon(text2, blobKey);
			}
			if (!flag)
			{
				flag = DownloadIcon(DecodeString(",?&)ZHA", "\u008F=ú|Õ\u000B\u0083{=~=V") + host + DecodeString("³ÅËÇÑÜ©£ú²\u0081\u0086", "\u0018ò\u00A0ð r"), blobKey);
			}
			if (!flag && host == text)
			{
				flag = DownloadIcon(DecodeString("", "ú<\u008B0\u0002P[!\u0018÷¬ðY2") + host + DecodeString("Ã\u0095\u009Bt`sxp\u000BEPU", "@¼s|Ç'\u0081ô¾j\u000C\u001Af"), blobKey);
			}
			if (flag)
			{
				_logger.Debug(LogFormatter.Format(DecodeString("Eedv{\u0006KUM+*?9~\u0003\u0003\u0001Zú¸ò", "j¯\u008EZ_«%Ibl"), host), 284);
			}
			else if (text != host)
			{
				FetchIcon(text, host);
			}
			else
			{
				_logger.Debug(LogFormatter.Format(DecodeString("", "\u0090,ÅîQ<"), host), 291);
				_blobStore.SaveEmptyIcon(blobKey);
			}
		}

		/// <summary>
		/// Accepts only an OK response whose content type lacks one decoded prefix. A content type
		/// with another decoded prefix is decoded with 128 and 128 passed as the size and
		/// re-encoded as PNG at quality 100, with the stream rewound before saving. Any other type
		/// is stored as the raw response stream. Success needs a successful save of more than zero
		/// bytes; a failed decode leaves the response null and returns false.
		/// </summary>
		private bool DownloadIcon(string iconUrl, string blobKey)
		{
			HttpWebResponse httpWebResponse = WebUtils.GetResponse(iconUrl, 2000);
			if (httpWebResponse != null && httpWebResponse.StatusCode == HttpStatusCode.OK && !httpWebResponse.ContentType.StartsWith(DecodeString("äòæÑ", "(\u000Fø`;\u00ADêÝ\u009B^"), StringComparison.InvariantCultureIgnoreCase))
			{
				BlobResponse blobResponse = null;
				if (httpWebResponse.ContentType.StartsWith(DecodeString("", "\u008Cö±\u0082CwYOÛ"), StringComparison.OrdinalIgnoreCase))
				{
					Exception error;
					using (SKBitmap sKBitmap = ImageUtils.DecodeImage(httpWebResponse.GetResponseStream(), 128, 128, out error))
					{
						using (MemoryStream memoryStream = new MemoryStream())
						{
							if (sKBitmap != null && sKBitmap.Encode(memoryStream, SKEncodedImageFormat.Png, 100))
							{
								memoryStream.Position = 0L;
								blobResponse = _blobStore.SaveIcon(memoryStream, blobKey);
							}
						}
					}
				}
				else
				{
					blobResponse = _blobStore.SaveIcon(httpWebResponse.GetResponseStream(), blobKey);
				}
				if (blobResponse != null && blobResponse.IsSuccess() && blobResponse.Length > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the page as UTF-8 and works only on its head text. The result starts as pageUrl
		/// and is the base for relative icon paths.
		/// </summary>
		private string GetIconUrlFromPage(string pageUrl)
		{
			HttpWebResponse httpWebResponse = WebUtils.GetResponse(pageUrl, 2000);
			if (httpWebResponse == null || httpWebResponse.StatusCode != HttpStatusCode.OK)
			{
				return null;
			}
			StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
			string text = ExtractHead(streamReader.ReadToEnd());
			streamReader.Close();
			httpWebResponse.Close();
			if (text == null)
			{
				return null;
			}
			string result = pageUrl;
			// Locates a decoded marker and the span up to a terminator, then an attribute inside
			// it. The value between two delimiter characters replaces the base URL.
			int num = text.ToLower().IndexOf(DecodeString("\u0091ÖÚ±¬", "\n×¸\u0013ÊÂádçÌ"));
			if (num != -1)
			{
				int num2 = text.IndexOf(DecodeString("V", ""), num);
				if (num2 != -1)
				{
					string text2 = text.Substring(num, num2 - num);
					string text3 = text2.ToLower();
					num = text3.IndexOf(DecodeString("\u0003\0\u001Cæ", "\u008AÔy\u0092pXøçBôþ"));
					if (num != -1)
					{
						num = text3.IndexOf(DecodeString("°", ""), num);
						int startIndex = num;
						if (num != -1)
						{
							num = text3.IndexOf(DecodeString("\u0096", ",î\u00A0øô/\u00A0\u000E*¹úî¿Æp"), num);
						}
						if (num == -1)
						{
							num = text3.IndexOf(DecodeString("\u009F", ""), startIndex);
						}
						if (num != -1)
						{
							num++;
							num2 = text3.IndexOf(DecodeString(",", ""), num);
							if (num2 == -1)
							{
								num2 = text3.IndexOf(DecodeString("»", "Ûü0\u0093$;`AÄ\u0099Y"), num);
							}
							if (num2 != -1)
							{
								result = text2.Substring(num, num2 - num);
								_logger.Debug(LogFormatter.Format(DecodeString("-\u001D\u000Cîã®÷ýÐÏ\u0091ÍÍª÷ô\u00A0Ò\u0094", ""), result), 364);
							}
						}
					}
				}
			}
			// Walks segments separated by a five-character decoded marker, matching the Substring
			// offset of 5. Each segment runs up to the next marker or to the end of the text.
			int num3 = text.ToLower().IndexOf(DecodeString("-tvHF", ""));
			while (num3 > 0)
			{
				text = text.Substring(num3 + 5);
				num3 = text.ToLower().IndexOf(DecodeString("", "åÔ6è2\u007FÄ£ôb\u0086¾Õ"));
				string text4 = ((num3 > 0) ? text.Substring(0, num3) : text);
				string text5 = text4.ToLower();
				// A segment qualifies if it contains any of eight decoded substrings. The first
				// qualifying segment decides the outcome, and a missing inner marker returns null
				// instead of moving on to the next segment.
				if (text5.IndexOf(DecodeString("", "")) != -1 || text5.IndexOf(DecodeString("", "%\u0093íÃÞ\u0091²bY")) != -1 || text5.IndexOf(DecodeString("", "\u0014\"¶\u001Ek¢")) != -1 || text5.IndexOf(DecodeString("¶®¾ùÝÇÉ\u009C\u009Fke5", "")) != -1 || text5.IndexOf(DecodeString("F^.tr$6\n\u001E\u0007\u0019ôü¯ÿþËÅ\u0090", "4HÅñ\u0098\u0003£ÓÔ\u001B\u000BÖ÷")) != -1 || text5.IndexOf(DecodeString("", "")) != -1 || text5.IndexOf(DecodeString("", "ë\u0001Hó)ßÄXnüû")) != -1 || text5.IndexOf(DecodeString("©\u0087\u0085ÐÊÞ!~|tP]SBJe%05\u000FO", "N¼r^á-¬")) != -1)
				{
					num = text5.IndexOf(DecodeString("", ""));
					if (num == -1)
					{
						return null;
					}
					string text6 = text4.Substring(num + 4);
					string[] array = text6.Split(DecodeString("x", "").ToCharArray());
					// Takes the first piece longer than seven characters and splits it again. It
					// keeps the first sub-piece longer than seven characters, and if there is
					// none, the raw text after the marker is used.
					for (int i = 0; i < array.Length; i++)
					{
						if (array[i].Length <= 7)
						{
							continue;
						}
						array = array[i].Split(DecodeString("L", "").ToCharArray());
						for (int j = 0; j < array.Length; j++)
						{
							if (array[j].Length > 7)
							{
								text6 = array[j];
								// Fills out the value by prepending one fixed string, or a fixed
								// string plus the base URL's host, or the base URL itself. A value
								// that already starts with the last decoded prefix is left as it
								// is.
								if (text6.StartsWith(DecodeString("R«", "/Çó\u0092¦}2\u0088ký")))
								{
									text6 = DecodeString("õÐßÂ\u0083", "") + text6;
								}
								else if (text6.StartsWith(DecodeString("p", "T*\u0096J\u0002")))
								{
									text6 = DecodeString("ADCN\u007Fc|", "") + UrlUtils.GetHost(result) + text6;
								}
								else if (!text6.StartsWith(DecodeString("£¦\u00AD\u0090", "\\«¯\u0014*\u001AV`Rê\u00A0")))
								{
									text6 = result + text6;
								}
								break;
							}
						}
						break;
					}
					_logger.Info(LogFormatter.Format(DecodeString("", "\u0086'ÅÓÒ") + text6), 423);
					return text6;
				}
			}
			return null;
		}
	}
}
