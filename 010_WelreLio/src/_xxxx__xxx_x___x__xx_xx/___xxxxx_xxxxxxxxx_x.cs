/*
 * Handles messages for one client by message kind, and for open-file requests makes sure a current
 * local copy exists before opening it. OpenFileAsync checks the remote modification time and
 * downloads the file when the local copy is missing or older. It shows a progress dialog only when
 * a remote call takes longer than a shared 500 ms window. Instances come from the nested factory,
 * which supplies the shared UI, client logic and graphics manager, while each call supplies the
 * client id and the open and show callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x__x_xxxxx__xxx_xx;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using static WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx;

/// <summary>
/// The constructor is private, so instances are built only through the nested factory class.
/// </summary>
public sealed class ___xxxxx_xxxxxxxxx_x
{
	/// <summary>
	/// Remote file service for this client, taken once from the client logic in the constructor;
	/// both the modification-time query and the download go through it.
	/// </summary>
	private readonly __xxxxx_x_x_x__x____xxxx.__xxx__x_xxxx_xx______ _remoteFiles;
	private readonly __x_xx__xxxx_x_x_x_x_x__ _ui;
	private readonly IClientLogic _clientLogic;
	private readonly IGraphicsManager _graphicsManager;
	private readonly Guid _clientId;
	private readonly Action<string> _openFile;
	private readonly Action<string> _showFiles;

	private ___xxxxx_xxxxxxxxx_x(
		__x_xx__xxxx_x_x_x_x_x__ ui,
		IClientLogic clientLogic,
		IGraphicsManager graphicsManager,
		Guid clientId,
		Action<string> openFile,
		Action<string> showFiles
	)
	{
		_ui = ui;
		_clientLogic = clientLogic;
		_graphicsManager = graphicsManager;
		_clientId = clientId;
		_openFile = openFile;
		_showFiles = showFiles;

		_remoteFiles = clientLogic
			._xxx_x___x_x_xxxx__x__x_(clientId);
	}

	/// <summary>
	/// Task.Run moves the blocking prompt onto a thread-pool thread so the open flow can await it.
	/// The result is the chosen option string, which callers compare with the option text they
	/// passed in.
	/// </summary>
	private Task<string> AskAsync(
		string title,
		string text,
		params string[] options
	)
	{
		return Task.Run(() => _ui
			._xxxxx__xx_xxx___xxx__(
				title,
				text,
				options
			)
		);
	}

	/// <summary>
	/// Kinds not listed return at once. OpenFile starts the open flow without awaiting it and hands
	/// the task to EnableExceptionLogging, so this method returns before the file is opened. Error
	/// and WriteLog show the same message dialog, and Info shows one with other text. The three
	/// Check kinds are accepted and do nothing.
	/// </summary>
	public void _x____xx_x___xxxx___x_xx(
		_x__xx_x_x_xx_x_x____xxx message
	)
	{
		switch(message._x_xx__xxxxxx_x_xxx_xxx_)
		{
			default: return;
			case __x_xx_xxxx___x_x_____x_.OpenFile:
				__x____xx___xxxxx__x___x
					.EnableExceptionLogging(
						OpenFileAsync(message)
					);
				break;
			case __x_xx_xxxx___x_x_____x_.Error:
			case __x_xx_xxxx___x_x_____x_.WriteLog:
				_ui
					.__xxxxx__xxxx____xx_x___(
						_xxx__x_x_x__x_xx__x_x_x.___xxxxxx_x_x__x_xxxx__(
							_xx___x_xx__x__xx_xxxxx_.GetText(
								Unscramble("", ""),
								0,
								false),
							_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Message,
							__x_______x__xxx_x__xxxx.None
						)
					);
				break;
			case __x_xx_xxxx___x_x_____x_.Info:
				_ui
					.__xxxxx__xxxx____xx_x___(
						_xxx__x_x_x__x_xx__x_x_x.___xxxxxx_x_x__x_xxxx__(
							_xx___x_xx__x__xx_xxxxx_.GetText(
								Unscramble("", ">ß6ý\u00AD\u0095¸À"),
								0,
								false),
							_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Message,
							__x_______x__xxx_x__xxxx.None
						)
					);
				break;
			case __x_xx_xxxx___x_x_____x_.ShowFiles:
				_showFiles
					.Invoke(
						message
							._xx_x____xxx_x_x_x_xxx_
					);
				break;
			case __x_xx_xxxx___x_x_____x_.CheckCommonApplicationData:
			case __x_xx_xxxx___x_x_____x_.CheckDownloadFolder:
			case __x_xx_xxxx___x_x_____x_.CheckUserProfileFolder:
				break;
		}
	}

	private async Task OpenFileAsync(
		_x__xx_x_x_xx_x_x____xxx message
	)
	{
		var openAnswer = _xx___x_xx__x__xx_xxxxx_.GetText(
			Unscramble("", "SÏ,\u009Añ#Ï\u009BÛC"),
			0,
			false);
		_xxx__x_x_x__x_xx__x_x_x progressDialog = null;
		try
		{
			var fileInfo = new FileInfo(
				message._x_xx_xx_x__xxxx__xxx___
			);
			// Single needs exactly one brain that matches both the message's BrainId and this
			// client id. Zero or several matches throw, which ends in the catch block and its
			// error dialog.
			var brain = _clientLogic.___xx__xx___x__x__xx__x_
				.Single(candidate =>
					candidate._x_xxx___xxxxx_xx__x_xx
						== ((__xxx_xx________xx_x__xx)message
							._x_xxx___x_x___xx_x_xx__).BrainId
					&& candidate.__x__xxxxxxx__x__x___x__
						== _clientId);
			// The remote check runs only when the local file is missing or the message's creation
			// time is earlier than the brain's value. Otherwise control skips straight to opening
			// the local file at the end.
			if (fileInfo.Exists is false
				|| ((__xxx_xx________xx_x__xx)message
					._x_xxx___x_x___xx_x_xx__).CreationDateTime
				< brain.__xx___x___x_____x_xx_x_)
			{
				// One 500 ms delay is started here and shared by both waits. If the time query
				// takes 300 ms, the download gets only about 200 ms more before its progress
				// dialog appears, and none at all once the delay has finished.
				var delay = Task.Delay(500);
				var modifiedTimeTask = _remoteFiles
					.____xx_xx____xxxx_x__xx_(
						((__xxx_xx________xx_x__xx)message
							._x_xxx___x_x___xx_x_xx__).BrainId,
						message._xx____x__x__x____x__x_);
				var firstDone = await Task.WhenAny(
					modifiedTimeTask,
					delay);
				// The progress dialog appears only when the time query is still running after the
				// delay.
				if (firstDone != modifiedTimeTask)
				{
					progressDialog = _xxx__x_x_x__x_xx__x_x_x.___xxxxxx_x_x__x_xxxx__(
						_xx___x_xx__x__xx_xxxxx_.GetText(
							Unscramble("", ""),
							0,
							false),
						_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Open,
						__x_______x__xxx_x__xxxx.Indeterminate);
					_ui
						.__xxxxx__xxxx____xx_x___(
							progressDialog);
				}
				var modifiedTime = await modifiedTimeTask;
				// When this check on the query result is true, no download is tried. Any open
				// dialog is closed, and the user may open an existing local copy or, if there is
				// none, is shown a message.
				if (modifiedTime.__x_x__x_xxxx__xxxx_____())
				{
					if (progressDialog is not null)
					{
						progressDialog
							._____xxxxx__xx_x_____xx =
								_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Close;
						_ui
							.__xxxxx__xxxx____xx_x___(
								progressDialog);
						progressDialog = null;
					}
					// Only choosing the openAnswer option opens the file; any other answer falls
					// through to the return below without opening.
					if (fileInfo.Exists is true)
					{
						var answer = await
							AskAsync(
								_xx___x_xx__x__xx_xxxxx_.GetText(
									Unscramble("", "!÷½ÕÏçlþ\u0096\u000B"),
									0,
									false),
								_xx___x_xx__x__xx_xxxxx_.GetText(
									Unscramble("", ""),
									0,
									false),
								openAnswer,
								_xx___x_xx__x__xx_xxxxx_.GetText(
									Unscramble("", "ð\u001DÔ75Ú(ð\u009A"),
									0,
									false)
							);
						if (answer == openAnswer)
						{
							_openFile
								.Invoke(
									message
										._x_xx_xx_x__xxxx__xxx___
								);
							return;
						}
					}
					else
					{
						_ui
							._x_x_x_xx_x__xxxxxxxx_xx(
								_xx___x_xx__x__xx_xxxxx_.GetText(
									Unscramble("", ""),
									0,
									false),
								_xx___x_xx__x__xx_xxxxx_.GetText(
									Unscramble("ãÚÞª¦´\u0099«\u0092\u008C\u0097\u0093no\u007FlWCAD^0g\u00138+\t\u0008=\u0015õÌàáóÈÄÓÝ", ""),
									0,
									false)
							);
					}
					return;
				}
				// Both timestamps pass through the same helper before they are compared. A
				// download happens only when the file is missing or the converted remote time is
				// strictly later, so equal values open the local copy as it is.
				var remoteTime = modifiedTime.Item;
				var needsDownload = fileInfo.Exists is false
					|| __x____xx___xxxxx__x___x._x_xxxxx__x__xxx___x____(remoteTime)
						> __x____xx___xxxxx__x___x._x_xxxxx__x__xxx___x____(fileInfo.LastWriteTimeUtc);
				if (needsDownload)
				{
					var downloadTask = _remoteFiles
						.___x_x___x__xxxxxx_xx__x(
							((__xxx_xx________xx_x__xx)message
								._x_xxx___x_x___xx_x_xx__).BrainId,
							message._xx____x__x__x____x__x_);
					var downloadFirstDone = await Task.WhenAny(
						downloadTask,
						delay
					);
					if (downloadFirstDone != downloadTask)
					{
						// ??= reuses the dialog left open from the time query, or else creates one
						// with an empty title. Its text is then set for the download phase.
						progressDialog ??=
							_xxx__x_x_x__x_xx__x_x_x.___xxxxxx_x_x__x_xxxx__(
								"",
								_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Open,
								__x_______x__xxx_x__xxxx.Indeterminate
							);
						progressDialog
							.____xxx__xx_x_xx__x_xxxx =
								_xx___x_xx__x__xx_xxxxx_.GetText(
									Unscramble("ÏæòþòÀíÇÎ\u00A0«§»¸\u008A\u009Fº\u009Cmxjd3`DEW,(/15\r\r=\u0019\u000BãþàÍÇÛÃÞÑ«", "&À*q¬"),
									0,
									false);
						_ui
							.__xxxxx__xxxx____xx_x___(
								progressDialog
							);
					}
					var download = await downloadTask;
					// Handled like a failed time query: close the dialog, then offer the existing
					// local copy or show a message. The method returns without writing anything.
					if (download.__x_x__x_xxxx__xxxx_____())
					{
						if (progressDialog is not null)
						{
							progressDialog
								._____xxxxx__xx_x_____xx =
									_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Close;
							_ui
								.__xxxxx__xxxx____xx_x___(
									progressDialog
								);
							progressDialog = null;
						}
						if (fileInfo.Exists is true)
						{
							var answer = await
								AskAsync(
									_xx___x_xx__x__xx_xxxxx_.GetText(
										Unscramble("\t$00\u000C\u0002/\u0001\u0008âéùõúÈÙüÞ®¹µ¥ð\u00AD\u0089\u0092\u009Eq\\`", "Ã;vÎcx"),
										0,
										false),
									_xx___x_xx__x__xx_xxxxx_.GetText(
										Unscramble("\u008B¢¶²\u008E\u008C±\u0083\u008Agn|vGGD\u007F[)<6(O-\u001D\u0004\u0012öÏýîÎËÁÔØª¤¶", "d¦\u0002¹åÙ"),
										0,
										false),
									openAnswer,
									_xx___x_xx__x__xx_xxxxx_.GetText(
										Unscramble("", "²K{¬B\u0015/Wª¹o5Ý"),
										0,
										false)
								);
							if (answer == openAnswer)
							{
								_openFile
									.Invoke(
										message
											._x_xx_xx_x__xxxx__xxx___
									);
								return;
							}
						}
						else
						{
							_ui
								._x_x_x_xx_x__xxxxxxxx_xx(
									_xx___x_xx__x__xx_xxxxx_.GetText(
										Unscramble("5\u0010ääøþãÝÄÖÝ\u00AD¡¶´\u0095\u00A0\u008A\u009A\u008D`~=RDIKEh4", "½ê^qú\u001B\"\u0091ýèE"),
										0,
										false),
									_xx___x_xx__x__xx_xxxxx_.GetText(
										Unscramble("\\w}OAQz6=146\u0008\t\u001D\u000EÉíãæøÖ\u0085ñÖµ«ª\u009B³\u0097®\u009E\u008Fnkatx", ""),
										0,
										false)
								);
						}
						return;
					}
					// The folder is created first because File.Create throws when the directory is
					// missing; the ! asserts that GetDirectoryName returned a path.
					Directory.CreateDirectory(
						Path.GetDirectoryName(
							message
								._x_xx_xx_x__xxxx__xxx___
						)!
					);
					// The using blocks dispose both streams before the timestamp is set further
					// down, so no later write changes it.
					using (var sourceStream = download._xx_x_xxx__xx____xxxxxx_)
					using (var targetStream =
						File.Create(
							message
								._x_xx_xx_x__xxxx__xxx___
						))
					{
						await sourceStream.CopyToAsync(
							targetStream);
					}
					// Both the graphics manager and the Ixlerio component are told about the path
					// only after the file is fully written and closed.
					_graphicsManager
						.__________x__x__x_____x.___xx______xxxx_x_x_x(
							message
								._x_xx_xx_x__xxxx__xxx___
						);
					Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_x___x_xxxx_x_x
						._xx_xxxxx_xxx__x__xx___x
						._xx_x_xxxx___x_x_(
							message
								._x_xx_xx_x__xxxx__xxx___,
							null
						);
					// Stamping the local file with the remote time makes the next comparison
					// equal, so the same version is not downloaded again.
					File.SetLastWriteTimeUtc(
						message
							._x_xx_xx_x__xxxx__xxx___,
						remoteTime);
				}
			}
			// Reached when no remote check was needed, when the remote copy is not newer, or after
			// a successful download.
			_openFile.Invoke(
				message._x_xx_xx_x__xxxx__xxx___
			);
		}
		catch(Exception exception)
		{
			// Logs the message's identifier field and the full exception with the value 216,
			// closes any progress dialog, and then shows an error dialog.
			_logger
				._x____xxx__xx_xxxx_x(
					__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
						string.Concat(
							Unscramble("ÿ¹«ª¦©\u008D\u0084\u009CÙnxjxtJL\u0012x43/64\u000E\u000F\u001F\u000C_", "\u0091ã_å#º"),
							$"{message._xx____x__x__x____x__x_}",
							Unscramble("¼\u00AD", "ÚÅwnZ·\u0018d\u0087k\u0019g§eY"),
							$"{exception}")),
					216);
			if (progressDialog is not null)
			{
				progressDialog._____xxxxx__xx_x_____xx =
					_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Close;
				_ui.__xxxxx__xxxx____xx_x___(
					progressDialog);
				progressDialog = null;
			}
			_ui
				._x_x_x_xx_x__xxxxxxxx_xx(
					_xx___x_xx__x__xx_xxxxx_.GetText(
						Unscramble("Yt@@\\R\u007F1829\t\u0005\n\u0018\tÌîþéÅÕ\u0080ýÙ¢®¢\u008D¯", ""),
						0,
						false),
					_xx___x_xx__x__xx_xxxxx_.GetText(
						Unscramble("", "d\u008C__¸~¿#Ì¦ä"),
						0,
						false),
					_xx___x_xx__x__xx_xxxxx_.GetText(
						Unscramble("°\u008Cu|`x3k`", "Ã\u0086¡\u0007J[xÂË"),
						0,
						false));
		}
		finally
		{
			// Runs on every exit, early returns included. The paths above set the variable to null
			// after closing, so each dialog is closed only once.
			if (progressDialog is not null)
			{
				progressDialog._____xxxxx__xx_x_____xx =
					_xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Close;
				_ui.__xxxxx__xxxx____xx_x___(
					progressDialog);
				progressDialog = null;
			}
		}
	}

	/// <summary>
	/// The seed is the sum of the first four key characters, cut to a char. Each character is XORed
	/// with (seed + index * 7) % 255; for a seed of 400 at index 2 that is 414 % 255 = 159. XOR
	/// undoes itself, so running the result through the same key gives back the input.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		var seed = (char)(
			key[0]
			+ key[1]
			+ key[2]
			+ key[3]);
		var characters = text.ToCharArray();
		for(var index = 0;
			index < characters.Length;
			index++)
		{
			characters[index] = (char)(
				characters[index]
				^ ((seed
					+ (index * 7)) % 255));
		}
		return new string(characters);
	}

	/// <summary>
	/// One static logger is shared by every instance of this class.
	/// </summary>
	private static readonly ILogger _logger =
		_x___x_xx___x____x_xxx__
			.GetLogger(
				Unscramble(
					"BuAi@X))`\u00160\n\u000F\u001F\u000CQËâöòÎÌñÃÊ¤¯»·\u0084\u0086\u009B¾\u0098i|vh",
					"rÄksÍl\"}dÂøìJ"
				)
			);

	/// <summary>
	/// Holds the shared dependencies. Each create call builds a new handler bound to one client id,
	/// and that handler's constructor then fetches the client's remote file service.
	/// </summary>
	public sealed class _x___xxx______xx__x_x_x
	{
		private readonly __x_xx__xxxx_x_x_x_x_x__ _ui;
		private readonly IClientLogic _clientLogic;
		private readonly IGraphicsManager _graphicsManager;

		public _x___xxx______xx__x_x_x(
			__x_xx__xxxx_x_x_x_x_x__ ui,
			IClientLogic clientLogic,
			IGraphicsManager graphicsManager
		)
		{
			_ui = ui;
			_clientLogic = clientLogic;
			_graphicsManager = graphicsManager;
		}

		public ___xxxxx_xxxxxxxxx_x ___xxx__xxx____xx_____xx(
			Guid clientId,
			Action<string> openFile,
			Action<string> showFiles
		)
		{
			return new ___xxxxx_xxxxxxxxx_x(
				_ui,
				_clientLogic,
				_graphicsManager,
				clientId,
				openFile,
				showFiles
			);
		}
	}
}
