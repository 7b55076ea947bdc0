/*
 * Handles application shutdown and per-account license lookups. Quit runs two optional hooks and
 * asks for confirmation, then calls PrepareExit, then logs and exits the Xwt application. On its
 * first run, PrepareExit can copy the matched account's license fields into shared static fields
 * and stop indexing before it hands off to CompleteExit. GetLicenseInfo and RefreshLicense fetch
 * license data through the same call chain and log any exception instead of rethrowing it.
 * CopyToFolderOnce copies a file into a folder and leaves an empty marker file there so that later
 * calls can skip the copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt;
namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class __xx_x___xx_xxx_x____x : IAllowProProvider
	{
		/// <summary>
		/// Returns Unknown both for a null account and when GetLicenseInfo gives null, which covers
		/// a failed lookup and a logged exception alike.
		/// </summary>
		public static _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx___x__xx____x____x GetAccountType(___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x account)
		{
			if (account != null)
			{
				_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x licenseInfo = GetLicenseInfo(account);
				if (licenseInfo != null)
				{
					return licenseInfo.AccountType;
				}
			}
			return _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx___x__xx____x____x.Unknown;
		}
		private static void CopyToFolderOnce(string targetFolder, string sourcePath)
		{
			// The folder is created before the null check, so it exists even when there is nothing
			// to copy.
			Directory.CreateDirectory(targetFolder);
			if (sourcePath == null)
			{
				_x_x__xxxxx_xxx__x___xx_._x_xxx_xx__x__x____x___x(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("·Ú½­íÆÌµñïü", "·PhB") + targetFolder, Array.Empty<object>()), 433);
				return;
			}
			// The marker name is the source's file name plus the suffix held in the field. For
			// example, a source named a.db gives the marker a.db followed by that suffix, inside
			// targetFolder.
			string path = Path.Combine(targetFolder, Path.GetFileName(sourcePath) + _xxxx_____xxx_xx___xx);
			if (File.Exists(path))
			{
				DateTime lastWriteTime = File.GetLastWriteTime(path);
				DateTime d = new DateTime(2024, 5, 25);
				// The copy is skipped only when the marker is newer than both the source and a
				// fixed cutoff. If the source is missing, GetLastWriteTime returns a placeholder
				// far in the past, so in that case only the cutoff decides.
				if (lastWriteTime > File.GetLastWriteTime(sourcePath) && lastWriteTime > d)
				{
					return;
				}
				// A stale marker is removed first, so a failed copy below leaves no marker and the
				// copy is retried on the next call.
				File.Delete(path);
			}
			if (File.Exists(sourcePath))
			{
				try
				{
					__x___x___xx__x_x_xxxxx._____x__x_xxx_xxx_xxxxx.__x___xx___x_x_x__x_x__(sourcePath, targetFolder, true);
					// The marker is written only after the copy returns without throwing. Dispose
					// releases the handle that File.Create opens.
					File.Create(path).Dispose();
					_x_x__xxxxx_xxx__x___xx_.__xxxx__x_x_x_xxx_x_x_x_(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("}@_ /\"+9\u0013\u0001\u0018\u0002¢ìèãìÄÏÇß¥è", "") + sourcePath + __x_xx_____xx__xx_xx_x("\u0088ÛÙ\u009D", "\u0007\u0092î îý") + targetFolder, Array.Empty<object>()), 454);
				}
				catch (Exception ex)
				{
					// A failed copy is logged with the source, the target and the exception
					// message, and it is not rethrown.
					_x_x__xxxxx_xxx__x___xx_._x_xxx_xx__x__x____x___x(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("f@\u0015y;)4(+\u000F\u0002\u001A[íêóâì×É×\u009A¶\u00A0¦º¸Ä\u0099\u0097\u008Aug}\u007FsC\u000BFQ%g5e!C\u001E\u001EX\u0004·ð®»Ù\u009BÍ", "ùùËgè3a¡Nx¡ "), new object[] { sourcePath, targetFolder, ex.Message }), 457);
				}
			}
			else
			{
				_x_x__xxxxx_xxx__x___xx_.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("ÿÞÎÚß", "©¼¹¼¾\u0086"), new object[] { sourcePath }), 461);
			}
		}
		private static void OnMessageRequested(object sender, _xxx_____xx_x_x_xx__x._x_____xx___x___x_xxxx_ e)
		{
			// The work is pushed through Xwt.Application.Invoke so that the dialog is built on the
			// UI toolkit's thread, whatever thread raised the event.
			Xwt.Application.Invoke(() =>
			{
				// When the event title equals this localized text, the message body goes to
				// another handler with false, and no dialog is shown.
				if (e.___x_xxxxxx_____xxxx_xxx == _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_xx_____xx__xx_xx_x("", ""), 0, false))
				{
					_____x__x___x_xx_xxxx__(e._xxxx__xx__x_xx_______xx, false);
					return;
				}
				using (_x__x_x__x__xxx_xx_x_x dialog = new _x__x_x__x__xxx_xx_x_x())
				{
					((WindowFrame)dialog).Title = e.___x_xxxxxx_____xxxx_xxx;
					dialog.Content = new _x___xx__x_xx_____(e._xxxx__xx__x_xx_______xx) { Margin = 10, Wrap = WrapMode.Word, WidthRequest = 500 };
					// The first entry in the button list becomes the default button and the rest
					// are passed as extra buttons. An empty list throws here.
					string defaultButton = e.__x_xxxxxx_x_xxx_xxxxx__[0];
					dialog._xx_x_xxxxx_x_x______xxx(defaultButton, e.__x_xxxxxx_x_xxx_xxxxx__.Skip(1).ToArray());
					// The dialog's result is written back into the event args, which is where the
					// raiser of the event can read the chosen answer.
					e._x__x_x_xx_____x_xx_xxxx = dialog._xxxx____xx___xxx_xx__xx(_x___x__x_xxx_xxx__x__xx.Current);
				}
			}, false);
		}
		public static void PrepareExit(bool stopIndexing, bool keepSignedIn, bool synchronize, bool updateAccount, bool notify)
		{
			// On a repeat call, when the guard flag is set and the other condition holds, the
			// account update and indexing stop are skipped and only CompleteExit runs.
			if (_x__xx_xxxx_x_xx_xxx__ && _x__x____x__x_x_xx_x__xx.___x__xx__x_xx_x_xxx_xx_)
			{
				CompleteExit(keepSignedIn, synchronize);
				return;
			}
			// The flag is set before any further work, so a later call in that state takes the
			// short path above.
			_x__xx_xxxx_x_xx_xxx__ = true;
			if (updateAccount && _x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x != null)
			{
				_xxx__x___xxx_xx_xx_x__.____xxxxxx__x______xx_x_ = ___xxx__x__xxxxxx__xxx_;
				// Picks the first account whose identifier equals the stored value and whose flag
				// is true. If none matches, nothing is copied.
				___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x account = _x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x.FirstOrDefault(candidate => candidate._xx_xxxx__xxxx__x___x == ___xxx__x__xxxxxx__xxx_ && candidate.__xxx_xx_xxxxx_x_x_xxxx_);
				if (account != null)
				{
					_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x licenseInfo = GetLicenseInfo(account);
					if (licenseInfo != null)
					{
						// Each license field is overwritten only when the lookup succeeds. On
						// failure the previously stored values stay as they were.
						_xxx__x___xxx_xx_xx_x__.__xx_xxx___x__xx_x_xx___ = licenseInfo.LVer;
						_xxx__x___xxx_xx_xx_x__.____xx___x_x___x__x___xx = licenseInfo.LVUntil;
						_xxx__x___xxx_xx_xx_x__._x___xxxxxxx_xx___xxxxxx = licenseInfo.LHCheck;
						_xxx__x___xxx_xx_xx_x__._xx__xx_xx___x_xx_x_x__ = licenseInfo.ServicesExpiration;
						_xxx__x___xxx_xx_xx_x__.__x_xxx___x__x_x_xxxxx__ = licenseInfo.AccountType;
						_xxx__x___xxx_xx_xx_x__.__xx_x__x_x____x________ = licenseInfo.Message;
					}
				}
			}
			if (stopIndexing)
			{
				__x_xx____xxxxx__xx_x_.___xxx_xxxxx___xx_();
			}
			// This call runs with true on every path that reaches it, whatever the flags passed
			// in.
			_x___x__x_xxx_xxx__x__xx.___x____x_x_xxx__x_x_(true);
			// The notification runs only when keepSignedIn, notify and the field are all true.
			if (keepSignedIn && notify && _xx_xxx_xxx_xxxx__xx_xx_)
			{
				_x__x____x__x_x_xx_x__xx.__xxxx_x____x_x_x__x_xxx();
			}
			CompleteExit(keepSignedIn, synchronize);
		}
		public static void CompleteExit(bool keepSignedIn, bool synchronize)
		{
			// This is always the first step, followed by clearing a flag and storing keepSignedIn.
			// Synchronization happens only when asked for.
			____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<___x_xx_xx_xx_xx_x___x__._x_xx_xxxx____xx_____xxx>().______xx_x_xx_xx_x_xxx_x();
			_xxx__x___xxx_xx_xx_x__._______x__x__xxxx_x____ = false;
			_xxx__x___xxx_xx_xx_x__._xxxx_xx_xx____x_x_xxxxx = keepSignedIn;
			if (synchronize)
			{
				_x_x_xx__xxx_x_x__xx_xx_.__x_xxxxxxx___x____x____();
			}
		}
		public static bool ConfirmQuit()
		{
			// The confirmation dialog is shown only when this check returns true. Otherwise
			// quitting goes ahead without a prompt.
			if (___xx_____xx__x__xxx_xxx._x___x____xx__xxx_______())
			{
				string quitLabel = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_xx_____xx__xx_xx_x("­®Ÿ±ª§¥¬³³«Ý¾³²£¤¬¿¦°¼·±»ÁÄ¹ÇÕÌÒÌÕë", "¯Ð4-Sh?·"), 0, false);
				string assemblyVersion = ___xx_____xx__x__xxx_xxx._x______xxxxx_x_xx__();
				// The assembly version is placed into the localized message with string.Format.
				// Any answer other than the quit label, including the second button, cancels the
				// quit.
				if (___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_xx_____xx__xx_xx_x("ºolxtE\u0007`EQ&) )-\u0001\t\u0013\u001Añêàý\u008EóÇÁÐ¦", "ÊàÙy<³²"), 0, false), string.Format(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_xx_____xx__xx_xx_x("\u0081¢§·Å³¨ÐÇÃÞÔÌÒÞÈÜ\u0098ÈÈÔÎìåÙåø", "Èê'\u0086üZÚD\"q"), 0, false), assemblyVersion), new string[]
				{
					quitLabel,
					_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__x_xx_____xx__xx_xx_x("\u0008$,+\t\u0003Z8ãçóòò", "tXÜ\u00A0àF\u008C"), 0, false)
				}) != quitLabel)
				{
					return false;
				}
			}
			return true;
		}
		public static bool Quit(bool stopIndexing, bool keepSignedIn, bool synchronize, bool updateAccount = true, bool notify = false)
		{
			// Both hooks run before confirmation, so they still run when the user declines to
			// quit.
			_xxx_x__xx_xxx_xxxxx_xxx?.__xxx_xx_x___xx______xxx();
			_x_x__xx____xxxxxxx_x_x_?.__x_xx___x__xx_x_x_xxx_();
			if (!ConfirmQuit())
			{
				return false;
			}
			// This step and everything after it run only once the quit has been confirmed.
			_xxx_xxxxx_x__x___xxx_x_.__xx_x_xxx_x__xxxx_xx_xx();
			PrepareExit(stopIndexing, keepSignedIn, synchronize, updateAccount, notify);
			___xx_x___x_x_xx__xx_xx?.Dispose();
			// When keepSignedIn is true, this part of the log line is empty.
			string app = keepSignedIn ? "" : __x_xx_____xx__xx_xx_x("9FFMPXc+?x:\u0014\u001F\u001B\t®©øöú\u0085ØÜ\u009A£\u00ADïµ±\u008B\u0098\u0097\u009D!iar", "\u000C3\u00A09ç\u0099ú3\u000E¾Tzâ");
			string str = __x_xx_____xx__xx_xx_x("ôÏË÷Î¢£¿ø÷\u0090", "È\u0097$\u001C") + $"{Assembly.GetEntryAssembly().GetName().Version}" + __x_xx_____xx__xx_xx_x("G", "³Ó\u0082\t<\u009A\u0099#") + app + __x_xx_____xx__xx_xx_x("a?.%}\u0017\u001E\u0011\u001AåôýóéÏÆÈ\u0098Üª¢§¾\u0086Ç", "âX·Nk");
			StringBuilder stringBuilder = new StringBuilder();
			// Appends one fixed piece for each character of str, so the second part of the log
			// line follows str's length. For example, a 12-character str gives 12 pieces.
			for (int i = 0; i < str.Length; i++)
			{
				stringBuilder.Append(__x_xx_____xx__xx_xx_x("Ë", "¦\rá±òÔ÷Øº«"));
			}
			_x_x__xxxxx_xxx__x___xx_.__xxxx__x_x_x_xxx_x_x_x_(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("å", "Ë¬.I\u001D/") + str + __x_xx_____xx__xx_xx_x("\u008D", "¿í¹ !\u0012¥\u0015") + stringBuilder.ToString() + __x_xx_____xx__xx_xx_x("êíä", "h\u0003\u009D×êkâ{P"), Array.Empty<object>()), 572);
			// Quit returns true only after the application exit has been requested. It returns
			// false only when confirmation is refused.
			Xwt.Application.Exit();
			return true;
		}
		public static bool IsClosing
		{
			get;
			private set;
		}
		private static _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x GetLicenseInfo(___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x account)
		{
			// Returns null for a null account, for an unsuccessful result, and after a logged
			// exception.
			if (account == null)
			{
				return null;
			}
			try
			{
				_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x> result = _x_x_xx__xxx_x_x__xx_xx_._xxx_xxx_x____xx_xx_xxx_(account._xx_xxxx__xxxx__x___x).____x___xx__x__xxxx_x_x(__xx_xx__x_xxx_x_x__._x_xxxx_x__xxx__x_x_xx_);
				// The result is cast to its generic base type so the success check can be called.
				// Item is read only when that check passes.
				if (((_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x>>)result)._xxx___x_x__x_x__x_x__x_())
				{
					return result.Item;
				}
			}
			catch (Exception ex)
			{
				// The log line includes the account identifier and the full exception text.
				_x_x__xxxxx_xxx__x___xx_._x_xxx_xx__x__x____x___x(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("Lht{UXZU/h,7(\u0003\u0003\u0006Y÷ïçùù\u0083ÞÃÁÖ¨ªô¯\u008DÉ\u0085\u0087\u009Agyq;CJSXK+8s3\u000F\u000E\0V\u001Bëù²ìÓÂÜ\u0095õ\u0087ê", "g\u008ANÈØ\u0097ÓwÐ") + $"{account._xx_xxxx__xxxx__x___x}" + __x_xx_____xx__xx_xx_x("½®", "") + $"{ex}", Array.Empty<object>()), 610);
			}
			return null;
		}
		public static void RefreshLicense(___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x account, bool force = false, bool apply = false)
		{
			try
			{
				// The fetch always runs, even when apply is false, so any failure is still logged.
				_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x> result = _x_x_xx__xxx_x_x__xx_xx_._xxx_xxx_x____xx_xx_xxx_(account._xx_xxxx__xxxx__x___x).____x___xx__x__xxxx_x_x(__xx_xx__x_xxx_x_x__._x_xxxx_x__xxx__x_x_xx_);
				if (apply && ((_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x>>)result)._xxx___x_x__x_x__x_x__x_())
				{
					// The license is applied only when apply is true and the result succeeded. The
					// account's field and force are passed through with it.
					___xx_x__xxxx_xxx___x__x.______x___x_x__x_x_x_xxx(result.Item, account.__x_xxx_xxxx__xx____x_xx, force);
				}
			}
			catch (Exception ex)
			{
				_x_x__xxxxx_xxx__x___xx_._x_xxx_xx__x__x____x___x(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_xx_____xx__xx_xx_x("åßÍÐÌ·£¾¶ÿ\u0085\u008C\u0081\u009Ck~1owOAQ\u001B6;)>0\u0002L\u0007\u0015¡ýÿòüÐÎ\u0092Ø£¤¡\u00A0²\u0097Ê\u0098\u0096fh.ssQ\nDKZ4m\u001D\u001FB", ">Yn\u009AM") + $"{account._xx_xxxx__xxxx__x___x}" + __x_xx_____xx__xx_xx_x("òï", "kºé¸.y") + $"{ex}", Array.Empty<object>()), 631);
			}
		}
	}
}
