/*
 * Handles a queue of content items and restores backup images for brains. The constructor
 * registers OnQueueItem with the queue. Each item initializes a brain in Backup mode, resolves a
 * display name, retries reading attachments before saving content and committing, and then, unless
 * backups are disabled, runs the restore path when neither the backup file nor the archive file
 * exists. The restore path first tries image URLs scraped from fetched pages, then direct URLs,
 * then a related id, and finally a blob store call. Decode turns the embedded string constants
 * back into text at runtime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using SkiaSharp;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio.__x__x_xx____x______x_x_
{
	public class _x_x__xxx_____x_x_____x
	{
		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Log = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger("Start Client");
		/// <summary>
		/// Decoded once when the type is initialized. ExtractDescription uses SearchToken and
		/// SearchTokenFull to find where a description starts and EndToken to find where it stops.
		/// </summary>
		private static readonly string SearchToken = Decode("·úüÁÃ", "±\u009E\u008E¬âá²\u001F ø?ÈNÙ\u001B");
		private static readonly string SearchTokenFull = Decode("§ÊÌÑÓ\u0080", "¦¥§§Ì!\u0097ö");
		private static readonly string EndToken = Decode("", "Á\u0007\u001D|¤");
		private readonly IDependencyResolver _resolver;
		private readonly WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ICoreBlobStore _blobStore;
		private readonly __xxxx_x_x__xxxx__x_____ _contentService;
		private readonly WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ICoreQueue _queue;
		private readonly WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.___x_____x_xx__xx___x__x _paths;
		private readonly IBrainAccessEntryProvider _accessEntryProvider;
		private readonly _x_x___x_x_xx_xx_x_xx__x _settings;

		/// <summary>
		/// Checked at the start of the restore method and before the backup step in OnQueueItem, so
		/// a disabled setting skips every network fetch and blob write in this class.
		/// </summary>
		private bool IsBackupDisabled =>
			_settings.____x__x__x____x_xxx____;

		public _x_x__xxx_____x_x_____x(
			IDependencyResolver resolver,
			WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ICoreBlobStore blobStore,
			__xxxx_x_x__xxxx__x_____ contentService, WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ICoreQueue queue,
			WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.___x_____x_xx__xx___x__x paths,
			_x_xxx_x_xx_xx__xxxxx_xx.IClientDataConnectionManager connectionManager,
			IBrainAccessEntryProvider accessEntryProvider,
			_x_x___x_x_xx_xx_x_xx__x settings)
		{
			_resolver = resolver;
			_blobStore = blobStore;
			_contentService = contentService;
			_queue = queue;
			_paths = paths;
			_accessEntryProvider = accessEntryProvider;
			_settings = settings;
			// Registration is the constructor's last step, so every field is assigned before any
			// item can reach OnQueueItem.
			queue._x_xxx____xxx___x_x_xx_(OnQueueItem);
		}

		/// <summary>
		/// Runs once per queue item. Content import runs first, only for item types other than the
		/// one the public enqueue method creates. The backup check runs next and is shared by all
		/// item types.
		/// </summary>
		private void OnQueueItem(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xxx_x__x_xx_xx___xx_x__ item)
		{
			___xxx___xxxxx brain = _resolver._x_xxxxx_______xx__<___xxx___xxxxx>();
			// The name callback ignores its argument and always returns the same value from the
			// item's brain info.
			brain.__xxx__x_x____x_xxxx____(new List<Guid>(item.___xxxx__xxx__x_x_xx_x_x.__xxxx___xx_xx_x___x___),
				item.___xxxx__xxx__x_x_xx_x_x.__xxx__xxx_x_x_xxxxx_x_,
				WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Backup,
				item.___xxxx__xxx__x_x_xx_x_x.__xxx__x_x___x_xxxx_x___,
				_ => item.___xxxx__xxx__x_x_xx_x_x._x_xx_xxx____________, _accessEntryProvider._____x___xx_____x_xxxx__);
			string fileName = WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.____xxx__x_x____xx_x_xxx(item._x____xx_x___x__x__xx__);
			// An empty file name ends processing, so the item gets neither content import nor
			// backup restoration.
			if (fileName == "")
				return;
			if (item._x_x_x_xxxxx____x__xxxx != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx.____xx_xxxx_x__x______xx_)
			{
				using (WelreLio._xx__xx__x_x_x___x__xxx_.__x_xxx_x_x___xx_xxxx___ session = brain.___xxx_x__x_x_x____xxxx(item.___xxxx__xxx__x_x_xx_x_x._xx_xxx___xx_xx_x__xx__))
				{
					// A name is chosen in order: the item-URL resolver, then a remote lookup
					// (which blocks on .Result), then the file name. Name can still be null only
					// if the file name itself was null.
					string name = _xxxx__x_x_x_xxxxxx__xxx(item._x____xx_x___x__x__xx__, item.___xxxx__xxx__x_x_xx_x_x);
					if (name == null)
					{
						name = WelreLio.__x__x_xx_xx_xx___x__x_._xx_x_xx___xxxxx_xx_x___._x__x__xxx_xxxxxxxx__x(item._x____xx_x___x__x__xx__, 2000).Result;
					}
					if (name == null)
						name = fileName;
					if (name != null)
					{
						WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx result, attachments;
						var dup = 0;
						// Up to five attempts, with a 50 sleep before each retry but not before
						// the first try. Four failed retries add about 200 of waiting before
						// giving up. The loop stops early once the result succeeds and its first
						// attachment is non-null.
						do
						{
							if (dup > 0)
								Thread.Sleep(50);
							attachments = _contentService._x_xx__xx_x_x____xxxx_(session._x___x__x_x_xx___xxx, item._xxx___x_x___xx_xxxx__x);
							dup++;
							if (attachments.__xx_x__x____xx__x_x__xx() && attachments.Data.Attachments[0] != null)
								break;
						} while (dup < 5);

						// Re-checked because the loop also exits after five failed attempts.
						if (attachments.__xx_x__x____xx__x_x__xx() && attachments.Data.Attachments[0] != null)
						{
							// One item type uses the synchronous import with false. The others
							// block on the asynchronous import through .Result.
							if (item._x_x_x_xxxxx____x__xxxx ==
								WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx._____xxx__xx_x_xxxxxx)
								result = _contentService._xx_______xx____xxxx_xx(session, item._xxx___x_x___xx_xxxx__x, name, false);
							else
							{
								result = _contentService.__x_x_x__xx_____xxxx___(session, item._xxx___x_x___xx_xxxx__x, name).Result;
							}

							if (result != null && result.__xx_x__x____xx__x_x__xx())
								session._xx_x_x_x_xx_x_xxx___x_();
						}
						else
						{
							// Reached when all five attempts gave no usable attachment. The log
							// message includes the item id.
							Log.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("Öö÷ÉÉ×\u009A²\u00AD»ö¼\u0090\u009F\u0093\u009Aiejxi\u0004EST%g(:.C", "J\u0012?ôM\u0081¥") + item._xxx___x_x___xx_xxxx__x + Decode("\nS]\\'8'>B\u001D\u0018\u0012^äøçûÂÀÂÓÓ°ë¶¶\u0085\u0094Î\u009B\u0093p+waITZ", "î½\u008Bÿ£E"),
								System.Array.Empty<object>()), 97);
						}
					}
				}
			}

			if (IsBackupDisabled)
				return;
			string backupFile = _paths._x____x______x_x_x_xxx_(fileName);
			string archiveFile = _paths._x__x__x____x___x__xx_x(fileName);
			// Restoration runs only when both the backup and the archive file are missing. This
			// keeps items that are processed again from fetching images again.
			if (!File.Exists(backupFile) && !File.Exists(archiveFile))
			{
				using (WelreLio._xx__xx__x_x_x___x__xxx_.__x_xxx_x_x___xx_xxxx___ session = brain.___xxx_x__x_x_x____xxxx(item.___xxxx__xxx__x_x_xx_x_x._xx_xxx___xx_xx_x__xx__))
				{
					// The file name is passed as the brain id, so the restore logic below treats
					// it as that id.
					_xxx_xxxx_xxxxxx_x__x_x(fileName);

					session._x_xx__xxx___xx__x___x.____xxxxxx_xxxxxx__x__x_(new Guid[] { item._xxx___x_x___xx_xxxx__x });
					session._xx_x_x_x_xx_x_xxx___x_();
				}
			}
		}

		/// <summary>
		/// Enqueues a backup-only item, but only when the archive file for fileName is missing. The
		/// item's URL is a fixed prefix plus fileName, and its type makes OnQueueItem skip content
		/// import.
		/// </summary>
		public void __xxx_xx___xxxx_x_x_x__x(
			_xxx__xxxx_xx_x_xxx____x brainInfo,
			Guid thoughtId, string fileName)
		{
			if (!File.Exists(_paths._x__x__x____x___x__xx_x(fileName)))
			{
				WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xxx_x__x_xx_xx___xx_x__ queueItem = new WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xxx_x__x_xx_xx___xx_x__(
					brainInfo, Decode("24±ÏÑ¥¹h«Í\u001B9Jd¹h»ÇÑqeð\u0012bç.%\u0007TM/5AN", "'MªÖC\u0010}o¬)") + fileName,
					thoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx.____xx_xxxx_x__x______xx_);
				_queue.____xx___x__xx_______x__(queueItem, false);
			}
		}

		/// <summary>
		/// Used as the name callback when initializing a brain for lookups. It returns the id's
		/// default string form.
		/// </summary>
		private string GuidToName(Guid id)
		{
			return id.ToString();
		}

		/// <summary>
		/// Returns null unless the URL starts with the expected prefix. Otherwise it drops the
		/// first eight characters, splits on '/', and needs at least three segments. The last
		/// segment is the default name; for example, "x/y/z" gives "z". When the URL also parses
		/// into brain and item ids, the loaded brain's thought name wins, then the link name. If
		/// neither exists, the segment stays.
		/// </summary>
		public string _xxxx__x_x_x_xxxxxx__xxx(string url,
			_xxx__xxxx_xx_x_xxx____x brainInfo)
		{
			if (url.StartsWith(_x_xx__xxx__x__x___x__._x_xx__xx_xxxxx_xx____x_))
			{
				string[] parts = url.Substring(8)
					.Split(new char[] { '/' });
				string name = null;
				// With fewer than three segments the method returns null even though the prefix
				// matched.
				if (parts.Length >= 3)
				{
					name = parts[parts.Length - 1];
					Guid brainId = default, itemId = default;
					if (_x_xx__xxx__x__x___x__.___x___x_xx_xxx_xx__xx_x(url, ref brainId, ref itemId) ==
						WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_.___xx__xxx_x__x____x_xx)
					{
						___xxx___xxxxx brain = _resolver.
							_x_xxxxx_______xx__<___xxx___xxxxx>();
						brain.__xxx__x_x____x_xxxx____(new List<Guid>(brainInfo.__xxxx___xx_xx_x___x___),
							brainInfo.__xxx__xxx_x_x_xxxxx_x_,
							WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Backup,
							brainInfo.__xxx__x_x___x_xxxx_x___,
							GuidToName,
							_accessEntryProvider._____x___xx_____x_xxxx__);
						_xxx__xxxx_xx_x_xxx____x loaded =
							brain._x__xxxx___x___xxxx__x_x(brainId);
						// Thought and link lookups run only when the loaded brain is not in the
						// excluded state.
						if (loaded.__xxxx___xxx_xx_xx_ != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx____xx_xxx_xx_x__x_xx._x__x_x__xx_xxx_x)
						{
							WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought =
								_contentService.__x_xxxxx___x_xxxx__x__x(loaded, itemId).Thought;
							if (thought != null)
							{
								name = thought._______xx______xx_______;
							}
							else
							{
								WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x link =
									_contentService.__xxxx___xx____x_x__x___(loaded, itemId).Link;
								if (link != null)
								{
									name = link._______xx______xx_______;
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
		/// Scans lines for the first one containing SearchToken, ignoring case. Returns null when
		/// no line matches. The description starts after the full token or after a separator
		/// character. It ends at EndToken on the same line, or continues over later lines until one
		/// holds EndToken. Only the first matching line is processed.
		/// </summary>
		private string ExtractDescription(string text)
		{
			string[] lines = text.Split(Decode("±", "ËnO2èL").ToCharArray());
			string description = null;
			for (int i = 0; i < lines.Length; i++)
			{
				string s = lines[i];
				if (s.ToLower()
					.IndexOf(SearchToken) !=
					-1)
				{
					int ix;
					if (s.ToLower().IndexOf(SearchTokenFull) == -1)
					{
						int i1 = s.ToLower().IndexOf(SearchToken);
						int i2 = s.ToLower().IndexOf(Decode("v", "7¯\u001AG\u0083äÛ?"));
						// i1 is at least zero here, so a missing separator (-1) also returns null.
						if (i2 < i1)
						{
							return null;
						}

						description = s.Substring(i2 + 1);
					}
					else
					{
						int i1 = s.IndexOf(SearchTokenFull);
						description =
							s.Substring(i1 + SearchTokenFull.Length);
						description = description.Trim();
					}

					// EndToken found on the starting line ends the description there.
					ix = description.ToLower().IndexOf(EndToken);
					if (ix != -1)
					{
						description = description.Substring(0, ix);
						description = description.Trim();
						return description;
					}

					// Later lines are appended trimmed with a joining character. If no line holds
					// EndToken, everything to the end of the text is kept.
					for (int j = i + 1; j < lines.Length; j++)
					{
						s = lines[j];
						ix = s.ToLower().IndexOf(EndToken);
						if (ix != -1)
						{
							s = s.Substring(0, ix);
							description += Decode("\u001C", "") +
								s.Trim();
							return description;
						}

						description += Decode("ü", "º¦d\u0017>7Aj;yød") + s.Trim();
					}

					break;
				}
			}

			return description;
		}

		/// <summary>
		/// Restores an image for brainId into targetId, which defaults to brainId. Sources are
		/// tried in order, and the first success returns. First come URLs scraped from a page, with
		/// a second page only when the id equals its related id. Then come two direct URLs built
		/// from the id. When all fail and the related id differs, the method repeats with the
		/// related id as source but keeps the original target. Otherwise it logs and hands the
		/// target to the blob store.
		/// </summary>
		public void _xxx_xxxx_xxxxxx_x__x_x(string brainId,
			string targetId = null)
		{
			if (IsBackupDisabled)
				return;
			Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("yS,!868F\u000B\u001B\t¢è°ñÿÓÅÐÕ¯è©¹¯Ä\u0090Â\u0084", "©EYì<"),
				new object[] { brainId }), 223);
			string bibleId =
				WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x._x_xx___xx_xx_xx_x_xxx__(
					brainId);
			if (targetId == null)
				targetId = brainId;
			bool exists = false;
			string s;
			s = FindImageUrl(Decode("", "ÒæÁba_i@hk\u0081ÇA") +
				brainId);
			if (s == null && brainId == bibleId)
				s = FindImageUrl(Decode("hsze&\u000C\u0005FOHh", "û\u0013o\u0081") +
					brainId);
			if (s != null)
			{
				exists = TryRestoreBackup(s, targetId);
			}

			if (!exists)
				exists = TryRestoreBackup(Decode("ÆÁÈ³ðþ÷", "") + brainId + Decode("", ""), targetId);
			if (!exists && brainId == bibleId)
				exists = TryRestoreBackup(Decode("wRYD\u0001mf' )K", "") + brainId + Decode("", ""), targetId);
			if (exists)
			{
				Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("²\u0094vdu8yG[]X-'p11\u0017L\u0008Jü", ""),
					new object[] { brainId }), 254);
				return;
			}

			if (bibleId != brainId)
			{
				// Passing brainId as the target means the related source's image is stored under
				// the original id.
				_xxx_xxxx_xxxxxx_x__x_x(bibleId, brainId);
				return;
			}

			Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("¹lh}=U\u0008I_S k48\u0016\u000E\r\u001A\u0012£ìþê¿Ý\u009DÉ", "kð`A]\u0002"),
				new object[] { brainId }), 261);
			_blobStore.__x_xxx____xxx__xx__xxxx(targetId);
		}

		/// <summary>
		/// Returns true only when the response is OK, its content type lacks the excluded prefix,
		/// and the stored blob reports success with a positive value. Image-typed bodies are
		/// decoded through the helper with 128, 128 and re-encoded as PNG at quality 100 before
		/// storing. Other bodies are stored as received. A null response gives false.
		/// </summary>
		private bool TryRestoreBackup(string url,
			string targetId)
		{

			HttpWebResponse response;
			response = WelreLio.__x__x_xx_xx_xx___x__x_._xx_x_xx___xxxxx_xx_x___._xxxx______xxx___x_x____(url, 2000).Result;
			if (response != null)
			{
				if (response.StatusCode == HttpStatusCode.OK
					&&
					!response.ContentType.StartsWith(Decode("àþÚÝ", "ÉõB\u0092¹\u0006À¢ß?ðê"), StringComparison.InvariantCultureIgnoreCase))
				{
					WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxx_xx__x_x_xx_____x__ backup = null;
					if (response.ContentType.StartsWith(Decode("\u0005\u001E\u001Bæí\u00A0åëÃ", "ù¯\u0099)Ä"), StringComparison.OrdinalIgnoreCase))
					{
						Exception e;
						SKBitmap bitmap =
							WelreLio._x_x__xx__x_x__xxx_xx_x._xx_x_xx_xx_x_xx_____xx.__x_x_garvabexxx(
								response.GetResponseStream(),
								128, 128, out e);
						try
						{
							using (MemoryStream ms = new MemoryStream())
							{
								// A null bitmap or a failed encode leaves backup null, so the
								// method returns false.
								if (bitmap != null && bitmap.Encode(ms, SKEncodedImageFormat.Png, 100))
								{
									ms.Position = 0;
									backup = _blobStore.___xxx__xx______xx__x_xx(ms,
										targetId);
								}
							}
						}
						finally
						{
							// Disposed in finally so the bitmap is released even when the blob
							// store throws.
							bitmap?.Dispose();
						}
					}
					else
					{
						backup = _blobStore.___xxx__xx______xx__x_xx(response.GetResponseStream(),
							targetId);
					}
					if (backup != null && backup.__xx_x__x____xx__x_x__xx() && backup._x_xx___xxxx__xxx__x_xx_ > 0)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The key's first four characters are summed into c, so the key needs at least four
		/// characters or the indexing throws. Character i is XORed with (c + 7i) % 255, so the mask
		/// always lies in 0 to 254. For example, if c were 300, the masks for i = 0 and 1 would be
		/// 45 and 52. The output has the same length as text.
		/// </summary>
		private static string Decode(string text,
			string key)
		{
			char c =
				(char)(key[0] + key[1] +
				       key[2] +
				       key[3]);
			char[] charArray = text.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				charArray[i] = (char)(charArray[i] ^ ((c + i * 7) % 255));
			}

			return new string(charArray);
		}

		/// <summary>
		/// Fetches a page and extracts its description, returning null on a failed fetch or no
		/// description. A delimited fragment of the description may replace the URL as the base
		/// used to prefix relative names. The method then walks the description's segments and
		/// returns a name built from the first segment that matches any of several markers. It
		/// returns null when no segment matches.
		/// </summary>
		private string FindImageUrl(string url)
		{
			HttpWebResponse response =
				WelreLio.__x__x_xx_xx_xx___x__x_._xx_x_xx___xxxxx_xx_x___._xxxx______xxx___x_x____(url, 2000).
				Result;

			if (response == null || response.StatusCode != HttpStatusCode.OK)
				return null;

			// Both the reader and the response are closed before parsing continues, so the work
			// below uses only the string.
			StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
			string s = ExtractDescription(sr.ReadToEnd());
			sr.Close();
			response.Close();
			if (s == null)
				return null;

			string description = url;

			int a = s.ToLower()
				.IndexOf(Decode("3t|WN", "êÙ¼\u008D^Ñ\u0084j"));
			if (a != -1)
			{
				int b = s.IndexOf(Decode("\u0001", "\u0013\u001AÐA^àÅ%"), a);
				if (b != -1)
				{
					string ss = s.Substring(a, b - a);
					string sslower = ss.ToLower();
					a = sslower.IndexOf(Decode("\u009D\u008Eam", "ØÆ)-À"));

					if (a != -1)
					{
						a = sslower.IndexOf(Decode("º", "ÄñK\u0085~iC\u0083"), a);
						int start2 = a;
						if (a != -1)
							a = sslower.IndexOf(Decode("¦", "J]ewãdÄy"), a);
						// If the second delimiter is missing, the search restarts from start2 with
						// an alternative delimiter. When start2 is -1, that search runs from the
						// start.
						if (a == -1)
							a = sslower.IndexOf(Decode("k", "\u000CíTýh\u001DGè\u0098ß»SvÓnã@·¹"), start2);
						if (a != -1)
						{
							// Skips the delimiter itself so the base starts at the next character.
							a++;
							b = sslower.IndexOf(Decode("Æ", "êÓ{ªp·"), a);
							if (b == -1)
								b = sslower.IndexOf(Decode("Z", "Ô¯-¿Õ%\u0096/h"), a);
							if (b != -1)
							{
								description = ss.Substring(a, b - a);

								Log._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", ""),
									new object[] { description }), 335);

							}
						}
					}
				}
			}

			int ix;
			ix = s.ToLower().IndexOf(Decode("n5\t\t\u0005", ""));
			// The loop continues only while the token is found after position zero. A match at the
			// very start ends the scan. The token has five characters, which is why five are
			// skipped.
			while (ix > 0)
			{
				s = s.Substring(ix + 5);

				ix = s.ToLower().IndexOf(Decode("1xrLB", "MÒÓ\u00197[m\u009Cï¸?Î"));
				string part;
				// The last segment, with no further token, is checked in full.
				if (ix > 0)
					part = s.Substring(0, ix);
				else
					part = s;
				string chkStr = part.ToLower();
				if (chkStr.IndexOf(Decode("", "\u001EN\u009AD,·*ªÐj,Ùêr,3¿")) != -1 ||
				    chkStr.IndexOf(Decode("", "Ùà5úô\u0007\u0017~85")) != -1 ||
				    chkStr.IndexOf(Decode("\u0089ff1%?\u0004DWT,k",
					    "sõZ8ñ^\t\u0095è")) != -1 ||
				    chkStr.IndexOf(Decode("", "")) != -1 ||
				    chkStr.IndexOf(Decode("", "(©K\u00A0\u001B\u0016½Iàü\"")) != -1 ||
				    chkStr.IndexOf(Decode("", "Â}F\u000E\u009D¦]\r\rÝ\u001CùLN")) != -1 ||
				    chkStr.IndexOf(Decode("", "\u0080\u000B\u000BæÌ±ó")) != -1 ||
				    chkStr.IndexOf(Decode("", "BÝ@\u0010\u0016¹")) != -1)
				{
					int start = chkStr.IndexOf(Decode("", "ôm§d\u0092tóà¤ïê"));
					// A matching segment without the start marker ends the whole search with null
					// rather than moving on to the next segment.
					if (start == -1)
						return null;

					string imagename = part.Substring(start + 4);
					string[] chkArr =
						imagename.Split((Decode(",", "(\u0007òë\u008E")).ToCharArray());
					// Only the first piece longer than seven characters is split again, and only
					// the first sub-piece longer than seven is used. Three prefixes are possible:
					// a fixed one, a fixed one with the base's file name, or the base itself. The
					// choice depends on how the piece starts. Pieces with the remaining known
					// start keep their text unchanged.
					for (int ii = 0; ii < chkArr.Length; ii++)
					{
						if (chkArr[ii].Length > 7)
						{
							chkArr =
								chkArr[ii].Split((Decode("*", "cù\t¦´%Kãâ\u009EP")).ToCharArray());
							for (int iii = 0; iii < chkArr.Length; iii++)
							{
								if (chkArr[iii].Length > 7)
								{
									imagename = chkArr[iii];
									if (imagename.StartsWith(Decode("\u009B\u0094", "kÁ\u001Ei/")))
									{
										imagename = Decode("\u009F\u008Ar}.", "") + imagename;
									}
									else if (imagename.StartsWith(Decode("Þ", "t\u001Eêt;·üI\u0087xFÚBá")))
									{
										imagename = Decode("\u0018\u0003\nõ¶¼µ", "lìIÍ\u0089") +
										            WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.____xxx__x_x____xx_x_xxx(description) +
										            imagename;
									}
									else if (!imagename.StartsWith(Decode("\u009D\u0088p{", "UôeFvÜ\u0003ê4\u001D")))
									{
										imagename = description + imagename;
									}

									break;
								}
							}

							// If no sub-piece is longer than seven characters, imagename keeps the
							// whole text after the start marker.
							break;
						}
					}

					Log.__xx_xx_x___xxxxxx____x(
						WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "") + imagename,
							System.Array.Empty<object>()), 394);
					return imagename;
				}
			}

			return null;
		}
	}
}
