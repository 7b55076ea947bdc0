/*
 * Static helpers that turn byte counts and dates into localized display text, parse app links into
 * brain and thought ids, pull notes out of HTML, build system and empty-root nodes with derived
 * ids, check whether files or folders can be opened, swap a word between singular and plural, and
 * parse strings with fallbacks. Most string literals go through Unscramble before use, so a
 * literal and its key only work as a pair. The only shared state is the static Log, LinkScheme and
 * SpecialLinks fields, which ParseLink reads. GetFolderState recurses through GetFileState, and
 * GetOtherNumberForm relies on CommonPrefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Humanizer;

namespace WelreLio.Core;

public static partial class Utils
{
	/// <summary>
	/// Uses decimal steps of 1000, divides by the matching power as a double, and appends the
	/// localized unit text to an unscrambled format string; for example, 1,500,000 is not below
	/// 1,000,000, so it takes the third branch with the value 1.5.
	/// </summary>
	public static string FormatSize(long byteCount)
	{
		string result;
		// Negative counts are also below 1000, so they land in this branch unscaled.
		if (byteCount < 1000)
		{
			var a = Localizer.GetText(Unscramble("T|fzn\nxFK))){\u001E\u001A\u001E\u0014\u000B", "½m\u009F6\u0006;"),
				0, false);
			result = string.Format(Unscramble("¯ë\u009FÉ", "j0\n0YjË\u0080(") + a, byteCount);
		}
		else if (byteCount < 1000000)
		{
			var text = Localizer.GetText(Unscramble("ÇíÉËÝ\u009Bï·¸¸¶¸È¦¶", "\u0019\u008AF¨ uÙ-çZT"),
				0, false);
			result = string.Format(Unscramble("\u009AØÕ¸\u0080%", "ÇÈP\u0001ð¦R+") + text, byteCount / 1000.0);
		}
		else if (byteCount < 1000000000)
		{
			var a2 = Localizer.GetText(Unscramble("\u001C$>2\u0016B \u000Eóááñ³éé", ""),
				0, false);
			result = string.Format(Unscramble(":xu\u0018l\u0019K", "") + a2, byteCount / 1000000.0);
		}
		else
		{
			var a3 = Localizer.GetText(Unscramble("GB", "åëÑºÖ´á|% "),
				0, false);
			result = string.Format(Unscramble("h*\u001Bf\u001DK\u001D", "^´i\u0096èî\u0015íÏÒ") + a3, byteCount / 1000000000.0);
		}

		return result;
	}

	/// <summary>
	/// Same shape as FormatSize but with powers of 1024; for example, 1536 is at least 1024 and
	/// below 1048576, so it takes the second branch with the value 1.5.
	/// </summary>
	public static string FormatSizeBinary(long byteCount)
	{
		string result;
		if (byteCount < 1024)
		{
			var a = Localizer.GetText(Unscramble("Bytes", "s|Ú3´h\u0014°"),
				0, false);
			result = string.Format(Unscramble("¡Ñ\u0095Ï", "NÇ\u0095/ø\u0005%ák") + a, byteCount);
		}
		else if (byteCount < 1048576)
		{
			var text = Localizer.GetText(Unscramble("¤\u008Cik};OWXXVXh\u0006=\u0019", ""),
				0, false);
			result = string.Format(Unscramble("¼þï\u0092\u009EÊ", "çIî§\u00ADä\n") + text, byteCount / 1024.0);
		}
		else if (byteCount < 1073741824)
		{
			var a2 = Localizer.GetText(Unscramble("MiB", "y¸=Ôc\u001D\"Ú"),
				0, false);
			result = string.Format(Unscramble("\u00A0ÒÓ¾Æ\u0083&", "RQ6\u0002r") + a2, byteCount / 1048576.0);
		}
		else
		{
			var a3 = Localizer.GetText(Unscramble("\u009A¢´\u0088\u0098Üªuzfxz\nl[{", "väÐ£m\u009Eî\u0083Ü"),
				0, false);
			result = string.Format(Unscramble("\u008EÌ>E d\0", "4ÃÝ ê\u001D=ÐÈ¸ÓÉ\u0083L") + a3, byteCount / 1073741824.0);
		}

		return result;
	}

	/// <summary>
	/// Compares against midnight of the current day using strict bounds on both sides, so a date
	/// exactly at a midnight matches none of the three relative branches; for example, Today at
	/// 00:00 is not greater than Today and falls through to the formatted date.
	/// </summary>
	public static string ToRelativeDateString(this DateTime date, bool longFormat = false)
	{
		var dateTime = DateTime.Today;
		string result;
		// The window is from midnight after next-day midnight up to the midnight after that.
		if (date > dateTime.AddDays(1.0) && date < dateTime.AddDays(2.0))
		{
			result = Localizer.GetText(Unscramble("Demain", ""),
				0, false);
		}
		else if (date > dateTime && date < dateTime.AddDays(1.0))
		{
			result = Localizer.GetText(Unscramble("InajA@K\u001Bh,.0!", ""),
				0, false);
		}
		else if (date > dateTime.AddDays(-1.0) && date < dateTime)
		{
			result = Localizer.GetText(Unscramble("7äûü÷úÁ\u0085ëÜ³³«§¸\u0082\u0093", "ÎÜ%©W·]Q¥6¸"),
				0, false);
		}
		else if (longFormat)
		{
			result = Localizer.FormatLongDate(date, false,
				true, true, false, false);
		}
		else
		{
			result = Localizer.FormatDate(date, true, true,
				false, false);
		}

		return result;
	}

	/// <summary>
	/// Joins the relative date, the localizer's separator and a time part; withSeconds only changes
	/// the last flag passed to FormatDate.
	/// </summary>
	public static string ToRelativeDateTimeString(this DateTime date, bool withSeconds = true)
	{
		return ToRelativeDateString(date, false) +
		       Localizer.DateTimeSeparator +
		       (withSeconds ?
			       Localizer.FormatDate(date, false, false, true,
				       true) :
			       Localizer.FormatDate(date, false, false, true,
				       false));
	}

	/// <summary>
	/// Zero or negative percentages give the fixed factor 1.5, and anything else is scaled down by
	/// 100, so 50 becomes 0.5 and 250 becomes 2.5.
	/// </summary>
	public static double PercentToFactor(int percent)
	{
		if (percent <= 0)
		{
			return 1.5;
		}

		return (1.0 * percent) / 100.0;
	}

	/// <summary>
	/// XORs each character with a mask built from the key, so applying it twice with the same key
	/// gives back the input, and output length always equals input length.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		// Sums only the first four key characters, so the key needs at least four, and later
		// characters have no effect; the char cast wraps the sum at 65536.
		char b = (char)(((key[0] + key[1]) +
		                key[2]) + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			// The % binds tighter than ^, so the mask is (b + 7i) mod 255; with b = 300, the masks
			// are 45 at index 0 and 52 at index 1.
			array[i] = (char)((int)array[i] ^ (b + i * 7) % 255);
		}

		return new string(array);
	}

	private static readonly WelreLio.Common.Logging.ILogger Log =
		WelreLio.Common.Logging.LogManager.GetLogger(
			Unscramble("WelreLio._xx__x_x__xx_x___x_xx_", "î\u0011lçÝñ"));

	/// <summary>
	/// Prefix that ParseLink must find at the start of a link before it parses anything further.
	/// </summary>
	public static readonly string
		LinkScheme = Unscramble("welrelio://", "fjÁâ\u0091\u000F½");

	/// <summary>
	/// Flat table of pairs: each even index holds a path string and the odd index after it holds
	/// its LinkType, so entries must be added two at a time.
	/// </summary>
	private static object[] SpecialLinks = new object[]
	{
		Unscramble("ÅßÐ×«", "Xêµ°w<\u00A0\u000Eþ'"),
		WelreLio.Core.Model.LinkType.Home,
		Unscramble("õÏÀÇÛ\u0091¡¸°±±\u0095À\u0098\u0092p~", "å\u0013d<Ât\u0016Å"),
		WelreLio.Core.Model.LinkType.Chat,
		Unscramble("/invite", "\u0010\u0019\u0010\u001F\u0014\u0011pt\u0004g"),
		WelreLio.Core.Model.LinkType.Invite
	};

	/// <summary>
	/// Returns NotALink unless the link starts with LinkScheme; otherwise it strips the scheme and
	/// one trailing character, checks the special paths, then reads ids from the '/'-separated
	/// segments.
	/// </summary>
	public static WelreLio.Core.Model.LinkType
		ParseLink(string link, out Guid brainId,
			out Guid thoughtId)
	{
		brainId = default;
		thoughtId = default;
		if (link.StartsWith(LinkScheme))
		{
			link = link.Substring(LinkScheme.Length);
			// Remove drops exactly one character, which matches the one-character suffix being
			// tested.
			if (link.EndsWith(Unscramble("d", "G\u0010p\u0083¿-ø")))
			{
				link =
					link.Remove(link.Length - 1);
			}

			// Steps by 2 so that i always points at a path string and i + 1 at its LinkType.
			for (int i = 0; i < SpecialLinks.Length; i += 2)
			{
				if (link == (string)SpecialLinks[i])
				{
					brainId = Guid.Empty;
					thoughtId = Guid.Empty;
					return (WelreLio.Core.Model.LinkType)
						SpecialLinks[i + 1];
				}
			}

			string[] array =
				link.Split(new char[] { '/' });
			// With three or more segments, segment 0 is skipped and segments 1 and 2 are the brain
			// and thought ids; if the brain id parses but the thought id fails, brainId keeps its
			// value even though Invalid is returned.
			if (array.Length >= 3)
			{
				try
				{
					brainId =
						WelreLio.Common.GuidUtils.ParseId(
							array[1]);
					thoughtId =
						WelreLio.Common.GuidUtils.ParseId(
							array[2]);
				}
				catch (FormatException ex)
				{
					Log.Error(WelreLio.Common.Logging.LogFormat.Format(Unscramble("Analyse du lien: ",
						"¼ê\u0014\u008F¨") + ex.Message, Array.Empty<object>()), 129);
					return WelreLio.Core.Model.LinkType
						.Invalid;
				}

				return WelreLio.Core.Model.LinkType.BrainAndThought;
			}

			// string.Split always returns at least one element, so every link with one or two
			// segments reaches here and only segment 0 is read; for "a/b", only "a" is parsed as
			// the thought id.
			if (array.Length >= 1)
			{
				try
				{
					thoughtId =
						WelreLio.Common.GuidUtils.ParseId(
							array[0]);
				}
				catch (FormatException ex2)
				{
					Log.Error(WelreLio.Common.Logging.LogFormat.Format(Unscramble("´kzrvHL\u000Fqh\r\u000Fr0\u000EG\u000C\u0007\u001Dêä«·°òåûî\u0085\u0081\u0084ú\u0099°¥·ÕJ|}vpwIR^ *#3}^K",
						"»V7´ël\u0004\u0018Û°") + ex2.Message, Array.Empty<object>()), 138);
					return WelreLio.Core.Model.LinkType
						.Invalid;
				}

				return WelreLio.Core.Model.LinkType
					.Thought;
			}
		}

		return WelreLio.Core.Model.LinkType.NotALink;
	}

	/// <summary>
	/// If the text already starts with NotesHeader, it is returned unchanged, so running this twice
	/// does not wrap the notes again.
	/// </summary>
	public static string ExtractNotesFromHtml(string html)
	{
		try
		{
			if (string.IsNullOrEmpty(html))
			{
				return "";
			}

			if (html.IndexOf(
				    WelreLio.Core.Model.NoteConstants.NotesHeader) ==
			    0)
			{
				return html;
			}

			int num = html.IndexOf(Unscramble("®ûÏÃ×\u008B", "ÃíÃ$f"));
			if (num == -1)
			{
				return html;
			}

			// Skips past the six characters of the start marker, so content begins right after it.
			num += 6;
			// The last occurrence is taken, so nested closing markers stay inside the extracted
			// text.
			int num2 = html.LastIndexOf(Unscramble("ûá·³\u0087\u0093Ï", "\u0017\u0090uªþ"));
			if (num2 == -1)
			{
				return html;
			}

			// If the end marker comes before the skipped start, Substring throws; the catch then
			// returns html unchanged, because the reassignment has not happened yet.
			html = WelreLio.Core.Model.NoteConstants
				.NotesHeader + "\n" + html.Substring(num, num2 - num).Trim();
			html = html.Replace(
				Unscramble("Ä!*#atL_VPK\u0004,'>7;<ZS»ÜöèÒÇÁ×Ñ\u0086¹³°\u008EÇ\u00A0\u009A\u0088ax=", "ýÝ.îO"),
				WelreLio.Core.Model.NoteConstants
					.LinkPrefix + Unscramble("\u009B", "Ý«¢å" + '\''));
			return html;
		}
		catch (Exception)
		{
			Log.Error(WelreLio.Common.Logging.LogFormat.Format(Unscramble("ôÊÍ©¿ô®\u0092\u008D\u0091\u0083\u0097hj4uM]UD\u001E##!7\0\u001CCV\u000FáÿçëÎÎÀÒ\u009C¦²¸««\u008F\u0083\u0093Ûmee}l\u0006K[I/($",
				"ç·¡pn}\""), Array.Empty<object>()), 180);
			return html;
		}
	}

	/// <summary>
	/// Derived from brainId plus a fixed string, so no stored mapping is needed to find a brain's
	/// system node.
	/// </summary>
	public static Guid GetSystemNodeId(Guid brainId)
	{
		return WelreLio.Common.GuidUtils.DeriveGuid(
			brainId, Unscramble("ÝýõöÁßÂÙ\u00AD¸\u009A¾", "¶ëÝ\r"));
	}

	/// <summary>
	/// Node.Create's id is overwritten with the derived one, so callers can find this node again
	/// from brainId alone.
	/// </summary>
	public static WelreLio.Core.Model.Node
		CreateSystemNode(Guid brainId)
	{
		WelreLio.Core.Model.Node
			self = WelreLio.Core.Model.Node.Create(
				Unscramble("1", "ø\u000EpOÖ»"));
		self.Id = GetSystemNodeId(brainId);
		self.BrainId = brainId;
		self.Kind = WelreLio.Core.Model.NodeKind.System;
		return self;
	}

	public static Guid GetEmptyRootId(Guid brainId)
	{
		return WelreLio.Common.GuidUtils.DeriveGuid(
			brainId,
			Unscramble("ÖÒ×ÆÔÒ¦®\u0090¬«\u0087\u008E\u009C\u0096fdekKNBA\\*=\u00193", ">ÂÉÎNë\u009D\u001Fä4ð"));
	}

	/// <summary>
	/// Same pattern as CreateSystemNode, but the name comes from Localizer and the kind is Normal.
	/// </summary>
	public static WelreLio.Core.Model.Node
		CreateEmptyRoot(Guid brainId)
	{
		WelreLio.Core.Model.Node
			self = WelreLio.Core.Model.Node
				.Create(Localizer.GetText(
					Unscramble("O`dtP]\u001ExL5$24\u0004\u000C.\u0002\tåèúôÅÉÚÆè«¥¤¿·\u0092£\u0095\u0096f", "¶ëÝ\r"), 0, false));
		self.Id = GetEmptyRootId(brainId);
		self.BrainId = brainId;
		self.Kind = WelreLio.Core.Model.NodeKind.Normal;
		return self;
	}

	/// <summary>
	/// Opens the file for read and write and closes it at once; only a failure to open decides a
	/// state other than Ready.
	/// </summary>
	public static WelreLio.Core.Model.FileState
		GetFileState(string path)
	{
		try
		{
			using (File.Open(path, FileMode.Open, FileAccess.ReadWrite))
			{
			}
		}
		catch (IOException ex)
		{
			// The low 16 bits of HResult hold the Win32 error code; 32 and 33 are the
			// sharing-violation and lock-violation codes.
			int num = ex.HResult & 65535;
			if (num == 32 || num == 33)
			{
				return WelreLio.Core.Model.FileState.Locked;
			}
		}
		catch (UnauthorizedAccessException)
		{
			return WelreLio.Core.Model.FileState.ReadOnly;
		}
		catch (Exception)
		{
			return WelreLio.Core.Model.FileState.UnknownNotReady;
		}

		return WelreLio.Core.Model.FileState.Ready;
	}

	/// <summary>
	/// Checks the folder's own files first, returning the first non-Ready one in enumeration order
	/// together with its path.
	/// </summary>
	public static WelreLio.Core.Model.FileState
		GetFolderState(string folder, out string blockingPath)
	{
		List<string> list = Directory.GetFiles(folder).ToList<string>();
		List<string> list2 = Directory.GetDirectories(folder).ToList<string>();
		foreach (string text in list)
		{
			WelreLio.Core.Model.FileState state =
				GetFileState(text);
			if (state != WelreLio.Core.Model.FileState.Ready)
			{
				blockingPath = text;
				return state;
			}
		}

		// Recurses depth-first, and the recursive call has already set blockingPath to the deeper
		// file that blocked.
		foreach (string text2 in list2)
		{
			WelreLio.Core.Model.FileState state2 =
				GetFolderState(text2, out blockingPath);
			if (state2 != WelreLio.Core.Model.FileState.Ready)
			{
				return state2;
			}
		}

		blockingPath = null;
		return WelreLio.Core.Model.FileState.Ready;
	}

	/// <summary>
	/// Words under two characters are returned as they are; otherwise, if Humanizer's singular form
	/// equals the word, the word counts as singular and the plural is returned; for example, "cat"
	/// gives "cats" with prefix "cat".
	/// </summary>
	public static string GetOtherNumberForm(string word, out string commonPrefix)
	{
		if (word.Length < 2)
		{
			commonPrefix = word;
			return word;
		}

		try
		{
			string text = word.Singularize(false, false);
			string text2 = word.Pluralize(false);
			string text3;
			if (text == word)
			{
				text3 = text2;
			}
			else
			{
				text3 = text;
			}

			commonPrefix = CommonPrefix(word, text3);
			return text3;
		}
		catch (Exception ex)
		{
			Log.Error(WelreLio.Common.Logging.LogFormat.Format(Unscramble("µ\u008F\u009Dc}`rMG\u0010VJ1)>*\u0015\u0001\u0001\u0011]ðä²þÅÓ\u008EÅÐ¶¸°´ð\u0095\u0084\u009A\u009Cvfpj?PHFH+&>w8\n\u001ES]", "") + word + Unscramble("q}IK",
				"ö7`Ç\u0096ÏX¿¶Ô\u0017H") + ex.Message, Array.Empty<object>()), 277);
			commonPrefix = word;
			return word;
		}
	}

	/// <summary>
	/// Compares characters ordinally and case-sensitively up to the shorter length; "mouse" and
	/// "mice" give "m", and an empty input gives "".
	/// </summary>
	public static string CommonPrefix(string first, string second)
	{
		int num = Math.Min(first.Length, second.Length);
		int num2 = 0;
		for (int i = 0; i < num; i++)
		{
			if (first[i] != second[i])
			{
				break;
			}

			num2++;
		}

		return first.Substring(0, num2);
	}


	/// <summary>
	/// Null, empty or unrecognized text gives defaultValue.
	/// </summary>
	public static bool ParseBool(string value, bool defaultValue = false)
	{
		bool result;
		if (bool.TryParse(value, out result))
		{
			return result;
		}

		return defaultValue;
	}

	/// <summary>
	/// Values out of int range also fail TryParse, so "3000000000" returns defaultValue.
	/// </summary>
	public static int ParseInt(string value, int defaultValue = 0)
	{
		int result;
		if (int.TryParse(value, out result))
		{
			return result;
		}

		return defaultValue;
	}

	public static long ParseLong(string value, long defaultValue = 0L)
	{
		long result;
		if (long.TryParse(value, out result))
		{
			return result;
		}

		return defaultValue;
	}

	/// <summary>
	/// Unboxing a boxed int 0 to T works only when T's underlying type is int.
	/// </summary>
	public static T ParseEnum<T>(string value) where T : struct, Enum
	{
		return ParseEnum<T>(value, (T)((object)0));
	}

	/// <summary>
	/// Enum.TryParse is case-sensitive here and also accepts numeric strings such as "42", even
	/// when no member has that value.
	/// </summary>
	public static T ParseEnum<T>(string value, T defaultValue) where T : struct, Enum
	{
		T result;
		if (Enum.TryParse<T>(value, out result))
		{
			return result;
		}

		return defaultValue;
	}
}

/// <summary>
/// Event data that carries one StatusInfo; Status is set only in the constructor and cannot be
/// replaced afterwards.
/// </summary>
public class StatusEventArgs : EventArgs
{
	public StatusInfo Status
	{
		get;
	}

	public StatusEventArgs(StatusInfo status)
	{
		Status = status;
	}
}
