/*
 * Extracts archives into directories, handles server messages, and runs the startup, exit and
 * license steps for this class. ExtractArchive writes an empty marker file beside the extracted
 * content so that later calls can skip repeated extraction. Server messages are handled inside
 * Application.Invoke, either through a text path or through a modal dialog whose result is written
 * back onto the event args. Exit asks ConfirmExit first, then re-runs Initialize, which always
 * ends in FinishInitialization. License reads go through LoadLicenseInfo, which turns every
 * failure into null so that callers can fall back to defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using Xwt;
using LicenseInfo = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._______x__x__xx_x__x_x_;
using AccountType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public partial class ___xx__x_x__x_______x : IAllowProProvider
	{
		/// <summary>
		/// The marker path is the archive's file name plus a suffix field, joined to the target
		/// directory. For example, "/a/pack.zip" gives targetDirectory/"pack.zip"+suffix.
		/// </summary>
		private static void ExtractArchive(string targetDirectory, string archivePath)
		{
			// The directory is created before the null check, so it exists even when no archive is
			// given.
			Directory.CreateDirectory(targetDirectory);
			if (archivePath == null)
			{
				_x_x_x__x__xxxx___x__x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x_x_x__x_xxx__x__xxxxx("\tîýýõøæÞÜÝ¬¢\u009E´¨\u008BÊ\u0098\u008B i{yp\u0003L^J\u001F", "'@«gB,ª\u00897Y") + targetDirectory, Array.Empty<object>()), 424);
				return;
			}
			string fileName = Path.GetFileName(archivePath);
			string text = Path.Combine(targetDirectory, fileName + _xxxx_x____xx__xx___x__);
			if (File.Exists(text))
			{
				DateTime lastWriteTime = File.GetLastWriteTime(text);
				DateTime dateTime = new DateTime(2024, 5, 25);
				// Extraction is skipped only when the marker is newer than both the archive and a
				// fixed cutoff. Replacing the archive with a newer file therefore forces
				// extraction again.
				if (lastWriteTime > File.GetLastWriteTime(archivePath) && lastWriteTime > dateTime)
				{
					return;
				}
				// The stale marker is removed before extraction, so a failed extraction leaves no
				// marker and the next call retries.
				File.Delete(text);
			}
			if (File.Exists(archivePath))
			{
				try
				{
					_xx_x__x__x_x__x_x_xx._x_xxxxx___x__x_xx_xx_x.__x____xxx__xx_xx____xxx(archivePath, targetDirectory, true);
					// The marker is written only after the extract call returns without throwing.
					// Dispose closes the handle that File.Create opens.
					File.Create(text).Dispose();
					_x_x_x__x__xxxx___x__x_._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x_x_x__x_xxx__x__xxxxx("", "") + archivePath + _x_x_x__x_xxx__x__xxxxx("P\u0003\u0011¥", "") + targetDirectory, Array.Empty<object>()), 445);
					return;
				}
				catch (Exception ex)
				{
					// On failure the exception is caught here and no marker is written.
					_x_x_x__x__xxxx___x__x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x_x_x__x_xxx__x__xxxxx("/\u001B\\ÆòòýïÒÄÛÕâ¦³´«\u0097\u009E\u0096\u009E\"~x~r@\u000CA_2< $4\n\u000CR\rèâ®î¬Þ\u008AÅ×\u009F½ü©áÂ\u0092Â\u008A", "\"ü\u0092¼\u0090;Ô"), new object[]
					{
						archivePath,
						targetDirectory,
						ex.Message
					}), 448);
					return;
				}
			}
			// This is reached when archivePath is non-null but the file does not exist.
			_x_x_x__x__xxxx___x__x_.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x_x_x__x_xxx__x__xxxxx("_QEVU%g(<0\u0006J\u0015\u0017\u001Aõ\u00ADúôÖ\u0089ÕÏ×¶¸ýú¤\u0090\u009F\u0093\u009Eqiw:@\\\u000FM\r9", "ñ\u0004t²jf"), new object[]
			{
				archivePath
			}), 452);
		}

		private static void OnServerMessage(object sender, __xxx__xxxx_x_xx__xxxx__ args)
		{
			// The whole body runs inside Application.Invoke on the Xwt application loop, so the
			// dialog is created there.
			Application.Invoke(delegate()
			{
				// When the message field equals the localized text, the alternative path is taken
				// and no dialog is shown.
				if (args.__xx_xxx_x_x_xxx_____ == __x____x____x___xxx__x_x.GetText(_x_x_x__x_xxx__x__xxxxx("", ""), 0, false))
				{
					_xx_xxxxxx__x___x_xx_xx(args.______x__xxx_xxx__x__x_x, false);
					return;
				}
				using (_x_x___xxx____xxx_xxxx__ dialog = new _x_x___xxx____xxx_xxxx__())
				{
					(dialog as WindowFrame).Title = args.__xx_xxx_x_x_xxx_____;
					dialog.Content = new _x____xxx__x_x__x__x_xx(args.______x__xxx_xxx__x__x_x)
					{
						Margin = 10.0,
						Wrap = WrapMode.Word,
						WidthRequest = 500.0
					};
					// The first array element becomes the first argument and the remaining
					// elements become the second. An empty array throws IndexOutOfRangeException
					// here.
					string text = args.___xxxx___x___xx_x_xxx_x[0];
					dialog.___x_xxx__x_xxx___xx___x(text, args.___xxxx___x___xx_x_xxx_x.Skip(1).ToArray<string>());
					// The dialog's result is stored on args before the using block disposes the
					// dialog.
					args.__xx_x______x_x__xx_xx_x = dialog._xx_xxxxxxx_x__xxxxx__(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_);
				}
			}, false);
		}

		public static void Initialize(bool resetState, bool interactive, bool refreshAccounts, bool restoreLicense, bool showTutorial)
		{
			// When both flags are set, license restore, reset and tutorial are skipped and only
			// FinishInitialization runs.
			if (__xx_xxxx_xxxxx__x__xxx && ____xxxx_x_x_xx_xx._____x______x__x_x___x_x)
			{
				FinishInitialization(interactive, refreshAccounts);
				return;
			}
			// The flag is set before the work, so later calls can take the shortcut above.
			__xx_xxxx_xxxxx__x__xxx = true;
			if (restoreLicense && _x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx != null)
			{
				_x__xx__xx_xxx_____xx_x._xxx__xxx____xxx_xxx__xx = __x_x____xxxxxx__xx_xx_;
				// This picks the first account whose id matches the stored value and whose boolean
				// flag is true. If none matches, the license fields keep their previous values.
				__x__x_xxxx_x_xx___x__x_ account = _x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx.FirstOrDefault(delegate(__x__x_xxxx_x_xx___x__x_ candidate)
				{
					return candidate.__x_x_x_xx_xxx_x__xxxxx == __x_x____xxxxxx__xx_xx_ && candidate._x____xx_x_x__x_xx___x_;
				});
				if (account != null)
				{
					LicenseInfo licenseInfo = LoadLicenseInfo(account);
					// A null result, whether from failure or an exception, leaves every field
					// below unchanged.
					if (licenseInfo != null)
					{
						_x__xx__xx_xxx_____xx_x._xxx__xxx___x____xx_ = licenseInfo.LVer;
						_x__xx__xx_xxx_____xx_x.__x_x__xx_xx_x_xx__xxxx_ = licenseInfo.LVUntil;
						_x__xx__xx_xxx_____xx_x.___xx_xxx__x___xx_xx___x = licenseInfo.LHCheck;
						_x__xx__xx_xxx_____xx_x.____xx_x_x_x___xxxx_x_xx = licenseInfo.ServicesExpiration;
						_x__xx__xx_xxx_____xx_x._x___x_____x__x_x__xx__x = licenseInfo.AccountType;
						_x__xx__xx_xxx_____xx_x.__xx___xxx_xxx__xx_xxx__ = licenseInfo.Message;
					}
				}
			}
			if (resetState)
			{
				_xxx_xx__x__xxxxx_xx__._x_x____x_x__xx_______xx();
			}
			___xx____xxxxxx_xx_x__x.__xxx_xxx_xxxxx___xxx_x_(true);
			if (interactive && showTutorial && _x_x_xx__xxxx__x_x_x_xx_)
			{
				____xxxx_x_x_xx_xx._x___x____x__xxx_x_____x();
			}
			FinishInitialization(interactive, refreshAccounts);
		}

		public static void FinishInitialization(bool interactive, bool refreshAccounts)
		{
			__x__xx_x_x_x_xxxxx___.__x_xxxx_xxxx__xxx__x__<_xx__xx__x_x_xx_xx_x__>()._xx_x___xx___xx_xx_x_x_();
			_x__xx__xx_xxx_____xx_x.___xxxx__xxx_x_x_____xx_ = false;
			// The interactive flag is copied as given. The account refresh only runs on request.
			_x__xx__xx_xxx_____xx_x._x_xxxx_x__x_x_x_x_ = interactive;
			if (refreshAccounts)
			{
				_x_x__x__xxx_x__x_____xx.____x_____xx__x__xx_();
			}
		}

		public static bool ConfirmExit()
		{
			// When this check is false, exit is allowed without any prompt.
			if (_xx_xxxxx_xxx_xxxx_____x._x_xxx_x___x_xx_x_x__xxx())
			{
				string text = __x____x____x___xxx__x_x.GetText(_x_x_x__x_xxx__x__xxxxx("óØÓ¨\u00AD½¾Ï©\u009F\u0086\u0091lornHGA\u0018l1\"&", "!¢xts\u0086D'æÌm"), 0, false);
				string text2 = _xx_xxxxx_xxx_xxxx_____x._x___x_____x_____xxx_xx();
				string[] array = new string[]
				{
					text,
					__x____x____x___xxx__x_x.GetText(_x_x_x__x_xxx__x__xxxxx("~6>%71H.\u0015\u0015áìü", "Dì\u0097s\u0092¸t"), 0, false)
				};
				// The prompt offers two choices, and only an answer equal to the first choice's
				// text allows exit. Any other return value, including the second choice, cancels.
				if (__x____xx___xxxx__x___xx.__xxx_______xx_x_x___x_(__x____x____x___xxx__x_x.GetText(_x_x_x__x_xxx__x__xxxxx("\u008B¿¼\u0088\u0084\u0095×Qz`uxWX~P&\") =\u0011\u000E_,\u0016òáñ", "§c<\u0088CÔ\u0090Æ"), 0, false), string.Format(__x____x____x___xxx__x_x.GetText(_x_x_x__x_xxx__x__xxxxx("", "\u00AD¦JÂæ-\u000BÙ\u0080<S \u00A0"), 0, false), text2), array) != text)
				{
					return false;
				}
			}
			return true;
		}

		public static bool Exit(bool resetState, bool interactive, bool refreshAccounts, bool restoreLicense = true, bool showTutorial = false)
		{
			// These two null-conditional calls run before confirmation, so they still run if the
			// user cancels.
			__x__xxxxx_xxx__x_x__xx_?.__xx_xx_x__x_x__xx__xx_x();
			_x__x___xx_xxxxx__x___xx?._x____xx________xx_xx_();
			if (!ConfirmExit())
			{
				return false;
			}
			_xx____x__xx_xx__xx__x._xx_x_xxx_xx_____x_xx();
			// Initialize runs after confirmation and before Application.Exit.
			Initialize(resetState, interactive, refreshAccounts, restoreLicense, showTutorial);
			___xx_xxx_xx_x__xx_xxx_?.Dispose();
			// The piece is empty in interactive mode and a fixed string otherwise.
			string text = interactive ? "" : _x_x_x__x_xxx__x__xxxxx("\u001D\"*1<\u0004G\u000F\u001B\\æøã÷í\u008A\u008DÜÚ¦é¤¸þ\u0087\u0089Ó\u0099nfcrz\u0005M]^", "\u00AD \u0012]Èãí");
			string text2 = string.Concat(new string[]
			{
				_x_x_x__x_xxx__x__xxxxx("x[_\u0003:.?3DC\u0004", ""),
				string.Format("{0}", Assembly.GetEntryAssembly().GetName().Version),
				_x_x_x__x_xxx__x__xxxxx("\u001F", "\u009Cñz-\u000CP\u0091ò"),
				text,
				_x_x_x__x_xxx__x__xxxxx("O\u0001\u001C÷«áìÃÄËÆÏ¥¿½´¦Æ\u008E\u0098\u0094pou6", "\u0005Uï%%¨.x¨Î\u008D")
			});
			StringBuilder stringBuilder = new StringBuilder();
			// The helper's result is appended once per character of text2. For example, a
			// 30-character text2 gives 30 repeats.
			for (int i = 0; i < text2.Length; i++)
			{
				stringBuilder.Append(_x_x_x__x_xxx__x__xxxxx("î", "VT\u008E\u0094k"));
			}
			_x_x_x__x__xxxx___x__x_._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x_x_x__x_xxx__x__xxxxx("o", "") + text2 + _x_x_x__x_xxx__x__xxxxx("È", "") + stringBuilder.ToString() + _x_x_x__x_xxx__x__xxxxx("ÙÐë", ";\u0098¬SÅÄ9"), Array.Empty<object>()), 563);
			Application.Exit();
			return true;
		}

		public static bool IsShuttingDown { get; private set; }

		public static AccountType GetAccountType(__x__x_xxxx_x_xx___x__x_ account)
		{
			// A null account, or a failed load, falls through to the default enum member.
			if (account != null)
			{
				LicenseInfo licenseInfo = LoadLicenseInfo(account);
				if (licenseInfo != null)
				{
					return licenseInfo.AccountType;
				}
			}
			return AccountType._xxx__x__xx_x__x__xxx__;
		}

		/// <summary>
		/// Returns null for a null account, an unsuccessful response or any exception. An exception
		/// is reported with the account id and the full exception text.
		/// </summary>
		private static LicenseInfo LoadLicenseInfo(__x__x_xxxx_x_xx___x__x_ account)
		{
			if (account == null)
			{
				return null;
			}
			try
			{
				_____xx_xxx__x__x_xx_x<LicenseInfo> result = _x_x__x__xxx_x__x_____xx._x__x___x_xxx_x_x_x__x(account.__x_x_x_xx_xxx_x__xxxxx)._xxx______x__x_x_xx(____x__x_xx___x_x_______.____x_xx_x_x__xxxx_xx);
				// The cast exposes Succeeded from ResponseBase. Item is read only after success.
				if (((ResponseBase<_____xx_xxx__x__x_xx_x<LicenseInfo>>)result).Succeeded())
				{
					return result.Item;
				}
			}
			catch (Exception ex)
			{
				_x_x_x__x__xxxx___x__x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(new string[]
				{
					_x_x_x__x_xxx__x__xxxxx("ôÀÜ£½\u00A0²\u008D\u0087Ð\u0094\u009Fsj|o\u0002^X^R l'(\u0018\u0001\u0001\u0011]ðä²ìÐÃÏÁÙã«²»°\u0093\u0083\u0080Ûjdww?@BF\u001B7:5%~,(S", "ª[ª\u0001\u008F*Jbz"),
					string.Format("{0}", account.__x_x_x_xx_xxx_x__xxxxx),
					_x_x_x__x_xxx__x__xxxxx("\u009A\u0087", "CÙ\\'B&^"),
					string.Format("{0}", ex)
				}), Array.Empty<object>()), 601);
			}
			return null;
		}

		/// <summary>
		/// This performs the same fetch as LoadLicenseInfo, but applies the result only when apply
		/// is true and the response succeeded. With apply false, the fetched result is discarded.
		/// </summary>
		public static void RefreshLicense(__x__x_xxxx_x_xx___x__x_ account, bool silent = false, bool apply = false)
		{
			try
			{
				_____xx_xxx__x__x_xx_x<LicenseInfo> result = _x_x__x__xxx_x__x_____xx._x__x___x_xxx_x_x_x__x(account.__x_x_x_xx_xxx_x__xxxxx)._xxx______x__x_x_xx(____x__x_xx___x_x_______.____x_xx_x_x__xxxx_xx);
				if (apply && ((ResponseBase<_____xx_xxx__x__x_xx_x<LicenseInfo>>)result).Succeeded())
				{
					_xxxx____xxxxx_xxxxx_._xx__xxxx_x___x____xx(result.Item, account.___x__x_x_x_x__xxx_xx_, silent);
				}
			}
			catch (Exception ex)
			{
				// A null account fails at the field access above and ends up in this catch with
				// the other exceptions.
				_x_x_x__x__xxxx___x__x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(new string[]
				{
					_x_x_x__x_xxx__x__xxxxx("ÕïýÀÜÇÓ®¦ïµ¼\u0091\u008C\u009A\u008D!\u007Fg\u007FqA\u000BFK9. 2|\u0017\u0005Q\r\u000Fâìàþ\u0082ÈÓÔÑ°¢§ú\u0088\u0086\u0089\u0099Ýcca:T[JD\u001D\r\u000Fr", ""),
					string.Format("{0}", account.__x_x_x_xx_xxx_x__xxxxx),
					_x_x_x__x_xxx__x__xxxxx("¬½", ""),
					string.Format("{0}", ex)
				}), Array.Empty<object>()), 622);
			}
		}
	}
}
