/*
 * Handles incoming attachment messages for one owner id. Each message is routed by its type, and
 * most types lead to a notification, a callback or nothing at all. The downloadable kind runs a
 * background flow. That flow asks the server for the attachment's timestamp and downloads the file
 * when the local copy is missing or older. It then writes the file, stamps it with the server time
 * and passes its path to the onFileReady callback. A progress notice appears only when a server
 * call takes longer than 500 ms, and the finally block closes any notice still open. The nested
 * factory holds the shared services and builds one instance per owner id. Every literal shown to
 * the user or logged goes through DecodeString first.
 */
namespace WelreLio.___xxxx____x___x___xx_x_
{
	using global::System;
	using global::System.Threading.Tasks;


	/// <summary>
	/// Instances are built only through the nested factory, because the constructor is private;
	/// each instance is bound to a single owner id.
	/// </summary>
	public sealed class _xxx___x_x_____xxx_____x
	{
		/// <summary>
		/// Resolved once in the constructor from the owner id; used both for the timestamp query
		/// and for the download.
		/// </summary>
		private readonly WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__._xx___x_x_x_x__x_xxx__xx _brainSource;

		private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction _userInterface;

		private readonly IClientLogic _clientLogic;

		private readonly WelreLio.___x_x____xxx_x_____xx__.IGraphicsManager _graphicsManager;

		private readonly global::System.Guid _ownerId;

		/// <summary>
		/// Receives the local file path when the file is current, has just been downloaded, or the
		/// user chooses to keep a stale local copy.
		/// </summary>
		private readonly global::System.Action<string> _onFileReady;

		/// <summary>
		/// Receives message.Location for one message type; no other processing happens for that
		/// type.
		/// </summary>
		private readonly global::System.Action<string> _onMessage;

		private _xxx___x_x_____xxx_____x(WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction userInterface, IClientLogic clientLogic, WelreLio.___x_x____xxx_x_____xx__.IGraphicsManager graphicsManager, global::System.Guid ownerId, global::System.Action<string> onFileReady, global::System.Action<string> onMessage)
		{
			_userInterface = userInterface;
			_clientLogic = clientLogic;
			_graphicsManager = graphicsManager;
			_ownerId = ownerId;
			_onFileReady = onFileReady;
			_onMessage = onMessage;
			// Runs last, after every field is set, so a different owner needs a new instance
			// rather than a changed field.
			_brainSource = clientLogic.___x__xx_x_x_xxx______x_(ownerId);
		}

		/// <summary>
		/// Runs the blocking prompt on the thread pool so the awaiting download flow does not block
		/// while the user decides. The caller compares the returned string with confirmButton by
		/// ordinary string equality.
		/// </summary>
		private Task<string> AskAsync(string title, string text, params string[] buttons)
		{
			return global::System.Threading.Tasks.Task.Run(new global::System.Func<string>(()=>_userInterface._x___xx_xx____x____x_(title, text, buttons)));
		}

		/// <summary>
		/// Returns without waiting for any download; the default case and the last group of types
		/// do nothing.
		/// </summary>
		public void _xx_xx_xxxx_____x_xxxx_x(WelreLio._xxxxxx__x_xxxxx__xxx__.AttachmentFileInfo message)
		{
			switch (message.Type)
			{
				default:
					{
						return;
					}
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__xx_x_xxx_x_x_xx__xx_:
					{
						// The download task is not awaited here; the wrapper receives the task
						// itself, so the switch returns at once.
						WelreLio._x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.EnableExceptionLogging(DownloadBrainAsync(message));
						return;
					}
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___x_x_xxx___x_xx__x:
				// These two types share one notification.
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.________xx__xx___x_x__:
					{
						_userInterface.ShowNotification(WelreLio._xxxxxx__x_xxxxx__xxx__.Notice._xxx__xx____xxx_x__x_x__(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("v':#69\0B6\u0002õíýøüÈêÆÍ¡¤¦¸¹\u008D\u009E²\u0094idepx", "\u0010ùjÆ"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___xx__xx_xxx___x__x___xx__, WelreLio._xxxxxx__x_xxxxx__xxx__.NoticeOptions.Default));
						return;
					}
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._xxxx___xxxxxxx__:
					{
						_userInterface.ShowNotification(WelreLio._xxxxxx__x_xxxxx__xxx__.Notice._xxx__xx____xxx_x__x_x__(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("3àÿàûÆÍ\u0081ÿÓ°®\u00A0·\u0081\u008Bª\u009C\u008EahfvR^oAH\")95:\u0008\u00197\u0017ëêûòú", "¡ ;\u0081s{\u008A"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___xx__xx_xxx___x__x___xx__, WelreLio._xxxxxx__x_xxxxx__xxx__.NoticeOptions.Default));
						return;
					}
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__xx____xx_x__x:
					{
						_onMessage.Invoke(message.Location);
						return;
					}
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___x_x__:
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x_xx_x_x__:
				case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._xx_x__x_x___:
					{
						return;
					}
			}
		}

		/// <summary>
		/// Rules of the flow: one progress notice at most, reused across both server calls; each
		/// exit closes that notice; and onFileReady is called only with a usable file.
		/// </summary>
		private async Task DownloadBrainAsync(WelreLio._xxxxxx__x_xxxxx__xxx__.AttachmentFileInfo message)
		{
			// Used as the first button in both prompts; a prompt counts as confirmed only when the
			// answer equals this exact string.
			string confirmButton = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 0, false);
			WelreLio._xxxxxx__x_xxxxx__xxx__.Notice notification = null;
			try
			{
				global::System.IO.FileInfo localFile = new global::System.IO.FileInfo(message.FilePath);
				// Single throws when no entry, or more than one, matches both the brain id and
				// this owner. The outer catch turns that into a logged error and an error prompt.
				WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_ brainEntry = global::System.Linq.Enumerable.Single<WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_>(_clientLogic.____x_xx_x___xxx____xx__, (WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_ entry) => entry._xx___xx_xx_xxxx__x__xx_ == ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity)message._x_xx_x_xx_x_xxxx_xxxx).BrainId && entry.__xx_x__x__xxx__xxxxx__x == _ownerId
				);
				// The server is contacted only when the file is missing or the message was created
				// earlier than the matching entry's time. Otherwise control skips straight to
				// onFileReady with the existing path.
				if (( !localFile.Exists ) || ( ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity)message._x_xx_x_xx_x_xxxx_xxxx).CreationDateTime < brainEntry._xx____xx__x_x_x___xxxx ))
				{
					// Created once and shared by both races below, so its 500 ms count from here;
					// the download race gets no fresh grace period.
					global::System.Threading.Tasks.Task delayTask = global::System.Threading.Tasks.Task.Delay(500);
					global::System.Threading.Tasks.Task<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<global::System.DateTime>> dateTask = _brainSource.__xxx__xx___xx__x_xx_xx(((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity)message._x_xx_x_xx_x_xxxx_xxxx).BrainId, message.AttachmentId);
					global::System.Threading.Tasks.Task firstDone = await global::System.Threading.Tasks.Task.WhenAny(dateTask, delayTask);
					// Reached only when the timestamp query is still running after 500 ms.
					if (dateTask != firstDone)
					{
						notification = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice._xxx__xx____xxx_x__x_x__(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("°jnzvDi[B\\'#?<\u000E\u0013&\u0010\u0010óïã¶ÜÎÈ×Ð«§·\u0091±\u0097\u00A0\u0092\u008EgzdA{W_ZU/", "Bm¢«#À}ÙÑ\u0089\u0013"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___x__xxxxxxx_____x_xx, WelreLio._xxxxxx__x_xxxxx__xxx__.NoticeOptions.Progress);
						_userInterface.ShowNotification(notification);
					}
					WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<global::System.DateTime> dateResult = await dateTask;
					// On a failed query, a confirmed prompt hands over the existing copy; a
					// declined prompt, or a missing file after the error prompt, ends without any
					// callback.
					if (((WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<global::System.DateTime>>)dateResult).____x___x_____xxxx__x__x())
					{
						if (notification != null)
						{
							notification._x_xx____x_x__xxxx___ = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___xxx_____xxxx__x___;
							_userInterface.ShowNotification(notification);
							notification = null;
						}
						if (localFile.Exists)
						{
							if (await AskAsync(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u008C§\u00AD¿±\u0081ª\u0086\u008D`kg{xJ_z\\,7+'r+\u000F\u0010\u001C\u000CÓý", "¦.å\u0007."), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("▐┴╨╦╞╛╩│ ┴╨┼▐ъ┼]▐ф┴╨▀ф▐┴ф╨╨▒▀┬▒▀╞▒▐┼", "┴╛ф┌┬¤"), 0, false), new string[]
							{
								confirmButton,
								WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", "Ê6§Ä/Ñ"), 0, false)
							}) == confirmButton)
							{
								_onFileReady.Invoke(message.FilePath);
								return;
							}
						}
						else
						{
							_userInterface.__x__xxx_xx___xx___x____(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("реюмт▐▀┌▄┘▀▀▀▌#(╨╨╜▐┴╨▌▐▀┌▀ь▐▀▀▒соы·╨╨▀┴▀ь▀Ё▐                                                     ", "\u0008V\u00194ø¬"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("ýØÜ¬\u00A0¶\u009B\u0095\u009C\u008E\u0095\u0095hi}niMCFX6e\u00116\u0015\u000B\n;\u0013÷ÎþïñÊÂÕß", "ª-\u001F¹"), 0, false));
						}
						return;
					}
					global::System.DateTime serverTime = dateResult.Item;
					bool needsDownload;
					// A missing file always triggers a download, whatever the server time.
					if (!localFile.Exists)
					{
						needsDownload = true;
					}
					else
					{
						// Both timestamps pass through the same helper before comparison, and only
						// a strictly greater server value triggers a download. Example: server
						// 10:05 against local 10:00 downloads, while equal values skip straight to
						// onFileReady.
						needsDownload = WelreLio._x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.___x_x_x__xxx_x_x___x__(serverTime) > WelreLio._x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.___x_x_x__xxx_x_x___x__(localFile.LastWriteTimeUtc);
					}
					if (needsDownload)
					{
						global::System.Threading.Tasks.Task<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx____xx_x__x> downloadTask = _brainSource._xxx_____x_x_x_x__x_xx_(((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity)message._x_xx_x_xx_x_xxxx_xxxx).BrainId, message.AttachmentId);
						firstDone = await global::System.Threading.Tasks.Task.WhenAny(downloadTask, delayTask);
						if (downloadTask != firstDone)
						{
							// A notice may already exist from the timestamp race; it is reused and
							// only its text is replaced.
							if (notification == null)
							{
								// Created with empty text because the next statement sets the real
								// text.
								notification = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice._xxx__xx____xxx_x__x_x__("", WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___x__xxxxxxx_____x_xx, WelreLio._xxxxxx__x_xxxxx__xxx__.NoticeOptions.Progress);
							}
							notification.__x___xxxxxxxx___x_xx__x = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("юяшд%м4м┠Епря┌╙╥▐┌╙╥▐ф┌", "\u0001Ú¶\"Ký^<Ï\u008FÓ"), 0, false);
							_userInterface.ShowNotification(notification);
						}
						WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx____xx_x__x download = await downloadTask;
						// Failure is handled the same way as a failed timestamp query: offer the
						// old copy if present, otherwise report an error, and end without a
						// download.
						if (((WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx____xx_x__x>)download).____x___x_____xxxx__x__x())
						{
							if (notification != null)
							{
								notification._x_xx____x_x__xxxx___ = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___xxx_____xxxx__x___;
								_userInterface.ShowNotification(notification);
								notification = null;
							}
							if (localFile.Exists)
							{
								if (await AskAsync(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("─▐▐▒▐▐▐▓ ▐▐▓▐▐─▐▐в▐▐▐▐│▐▀├▐т▐▀▐▀├▐▀┤▐▀┼▐▀У▐▀┤▐▀▀▀▐▐▐▐▐▀│▐▀▐▀╗▐▐▐▐▐▒▐▀Х▐▀┤▐▄у▐▐▀▌▐▀─▐├└▐▀┤▐▀┌▐▀Щ▐▀⌠▐▀╜▐▐▐▐▐▌▐▀╦▐▀▄▐▀┼▐▐▐▐▐▀▐▒▐▒▄▐▐`", "ÉÖ\u007F\u00AD\u0016ö"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u0095°\u0084\u0084\u0098\u009EB~ey|N@QU6\u00015;.\0\u001E]?óúàäÙËÜÜÕ¯¦ª¼²\u0084", "ºgqEFÅJ"), 0, false), new string[]
								{
									confirmButton,
									WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("▐▀а▄▄▐▀──▀╥▐▀▀▒▄▐▀▀▀▧▐▀V▄▐▀▀▀▀▀▐▀в▐▀▀▀▀▀▐▀▀  ▐▐▐▀▀▀▀▐▀▀   ▌▌▄", "▐▀▐▀▀в▐▀▒"), 0, false)
								}) == confirmButton)
								{
									_onFileReady.Invoke(message.FilePath);
									return;
								}
							}
							else
							{
								_userInterface.__x__xxx_xx___xx___x____(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÍèìüðÆëÅÌÞ¥¥¹¾\u008C\u009D¸\u0092\u0092vhf5jLQSM\u0010<", "·7¯áæ¡¹ëÇ-§;"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("  ▓  ▄    ▓-   /  `xt╝╜╛#`!!~».--▌#--%❶»?╗?╛?▒┼_  ▐__ _МX_ ▌WXW,_■▐_▀_о_и_▌_X_ (ш _    |▐_,[▐_• 8#▌_o| X▐_▐_▐_:▐_▀_▐_C/▐#▐>€е▐U1▐▐_m▐_▀_▐_O▐_│_ ▐!~\"臅\"▐C▐__▐#3P╕%EВЖ►▄#▐\"▐\"▐\"▐▀▐Ы▐X▐▐▐_8NQ▐_qh▄8", "Oôo5(,I"), 0, false));
							}
							return;
						}
						// The target folder may not exist yet on the first download.
						global::System.IO.Directory.CreateDirectory(global::System.IO.Path.GetDirectoryName(message.FilePath));
						// Disposes the response stream after copying, whether the copy succeeds or
						// throws.
						using (download.Stream)
						{
							try
							{
								// File.Create truncates any existing copy before the copy starts,
								// so the old file is gone from this point on.
								using (global::System.IO.Stream fileStream = global::System.IO.File.Create(message.FilePath))
								{
									await download.Stream.CopyToAsync(fileStream);
								}
							}
							catch
							{
								// Removes the partial file so no truncated file is left behind,
								// then rethrows to the outer catch for logging and the error
								// prompt.
								global::System.IO.File.Delete(message.FilePath);
								throw;
							}
						}
						_graphicsManager._xx__x__xxx_xx_xx_xxxxx_.ShowFile(message.FilePath);
						Ixlerio._x_x__xxx_x_xx_xx_x_x_x.FileManagerShell.____x___xx_x__xx____xx_.Reveal(message.FilePath, (string)null);
						// Stamping the file with the server time makes the next comparison at the
						// date check see equal values and skip the download. This runs after the
						// stream is closed, so the write does not overwrite the stamp.
						global::System.IO.File.SetLastWriteTimeUtc(message.FilePath, serverTime);
					}
				}
				// Reached when no server check was needed, when the file was already current, or
				// after a successful download.
				_onFileReady.Invoke(message.FilePath);
				return;
			}
			catch ( global::System.Exception ex)
			{
				// The log entry includes the attachment id and the full exception text.
				Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(DecodeString("▄▐▐▒▌▀▀▌▀▌▀▀▐▀▌▐▒ь▀▀▀▒▐▌▀▀▐▀▌▀▀▀▄▐▐▀▀X▀▐▐▌▐▐▀_╛y▄▒▄  สั་ " + '|' + "? ▀▌`▐▐▀▌?▐╕", "&b\u0010®wvO"), $"{message.AttachmentId}", DecodeString("\t\u001A", "FR5e¿EÝÏ\u0097"), $"{ex}"), global::System.Array.Empty<object>()), 216);
				if (notification != null)
				{
					notification._x_xx____x_x__xxxx___ = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___xxx_____xxxx__x___;
					_userInterface.ShowNotification(notification);
					notification = null;
				}
				// An error prompt with a single button; its result is ignored.
				_userInterface.__x__xxx_xx___xx___x____(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("¦\u009D\u009BhdjWiPJQQ-\" !\u0014\u0006\u0006\u0001\u001D\r¨ÅñúÆÚåÇ", "Ä²l\u0008À"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("xx¾ń:ă: ļ+-ĝ3Ń(E=I u╣Бф╧╫┌╥Т┬╨▐▀▀▌▀▌▐▀  ", "Mþ3!{e[\u008C\u008C"), 0, false), new string[]
				{
					WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("`\\DCQ+b\u001C\u0011", "~6\u0018Uv)"), 0, false)
				});
				return;
			}
			finally
			{
				// Catches any notice the other branches did not close. Those branches null the
				// field after closing it, so a notice is never closed twice.
				if (notification != null)
				{
					notification._x_xx____x_x__xxxx___ = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.___xxx_____xxxx__x___;
					_userInterface.ShowNotification(notification);
					notification = null;
				}
			}
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the first
		/// four key characters truncated to a char. Since % binds tighter than ^, the mask is 0 to
		/// 254 and only the low eight bits change. Example: with seed 100, index 0 is XORed with
		/// 100, index 1 with 107 and index 2 with 114. Applying the function twice with the same
		/// key returns the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for ( int index = 0; index < chars.Length; index++ )
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Static, so every instance shares one logger.
		/// </summary>
		private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString("ÀóÇëÂÖ×«â\u0090¶\u0088\u008D\u0081\u0082ÓHcqsMMnBI%(:4\u0005\t\u001A=\u0019ïúôê", "ìÂf~\u0017"));

		/// <summary>
		/// Holds the services shared by all instances and builds one handler per owner.
		/// </summary>
		public sealed class _xx___xxxx__xx__x_xx__xx
		{
			private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction _userInterface;

			private readonly IClientLogic _clientLogic;

			private readonly WelreLio.___x_x____xxx_x_____xx__.IGraphicsManager _graphicsManager;

			public _xx___xxxx__xx__x_xx__xx(WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction userInterface, IClientLogic clientLogic, WelreLio.___x_x____xxx_x_____xx__.IGraphicsManager graphicsManager)
			{
				_userInterface = userInterface;
				_clientLogic = clientLogic;
				_graphicsManager = graphicsManager;
			}

			/// <summary>
			/// Each call returns a new instance, whose constructor looks up that owner's brain
			/// source again.
			/// </summary>
			public _xxx___x_x_____xxx_____x ___xxxxx___x__x_xxxx_xxx(global::System.Guid ownerId, global::System.Action<string> onFileReady, global::System.Action<string> onMessage)
				=> new _xxx___x_x_____xxx_____x(
					_userInterface,
					_clientLogic,
					_graphicsManager,
					ownerId,
					onFileReady,
					onMessage
				);
		}
	}
}
