/*
 * Static helpers for the Ixlerio editor model, images, regexes and downloads. Text helpers such as
 * ToMarkdown, Truncate and CreateOrganizer (through WithOrganizer and GetCodeBlocks) load a string
 * into an organizer's document, act on it, then read the text back; ToMarkdown reuses one lazily
 * created wrapper, while the others build a new one per call. Images are encoded with SkiaSharp,
 * and the URL, file and data-URI checks share the ImageExtensions list and the paired
 * MimeTypeExtensions table. Downloads go through two shared HttpClient instances, and their
 * failures are logged rather than rethrown. Most literal text is produced by passing a pair of
 * strings through Cs.
 */
using SkiaSharp;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Ixlerio.Views;

using TB = WelreLio;

namespace Ixlerio
{
	public static class IxlerioUtilities
	{
		private static readonly WelreLio.ILogger log = WelreLio.Logger.For(Cs("'\u0016\0à¦ÄóçÅþÆÐ¬®º¼¹\u0090", ""));

		/// <summary>
		/// Shared client for ordinary downloads; it is used when the caller does not ask to bypass
		/// caches.
		/// </summary>
		public static HttpClient httpClient = new HttpClient();
		/// <summary>
		/// Shared client whose default headers are given Cache-Control: no-cache in the static
		/// constructor, so every request it sends asks caches to revalidate.
		/// </summary>
		public static HttpClient nocacheHttpClient = new HttpClient();

		/// <summary>
		/// Created on the first ToMarkdown call and reused by every later one, so all conversions
		/// run through the same document, which is cleared after each use.
		/// </summary>
		private static IIxlerioWrapperView wrapper = null;

		private static char[] spaceChars = new char[] { ' ' };

		public static readonly string UrlBodyPattern = Cs("", "");
		public static readonly string UrlPattern = Cs("»¥\u009BöÓêÎí", "") + UrlBodyPattern;
		/// <summary>
		/// Built from the fixed prefix plus UrlBodyPattern, and compiled once for IsUrl, IsImageUrl
		/// and TryGetRemoteImageType.
		/// </summary>
		public static readonly Regex UrlRegex = new Regex(UrlPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string ExtraPattern = Cs("", "yö{è\u0016ª[\u00ADÛÉ¿|½\u0008\u0086");
		public static readonly Regex ExtraRegex = new Regex(ExtraPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string MarkupPattern = Cs("IWSK#ø×Å°\u0088\u0098\u0094éàü\u0096úç÷º\u0089\u008FÊ/9l16\u0019qh\u0004\u0019d~wv8F[&åó¼ë´ø÷\u008Dâíéîü\u0081ÉÂ\u00AD\u009C{4s<@\u007F\u0015j\u0015\u0011f\u0010~s>\r\u000BC\u0003¬¤¬\u00A0\u0081\u0082×\u009Eá\u00A0àûðßÏÑÈØxWE0", "i\u000E\u0012×ô°A");
		public static readonly Regex MarkupRegex = new Regex(MarkupPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string[] ImageExtensions = new string[]
		{
			Cs("\u00ADúÿÿ", "utµãåí'dÝ\u0013é·"),
			Cs("m !?", "öXà\u0013,W\u009A"),
			Cs("»öÓÏÖ", "éhº\u0088ÛúP`ÌtåË(v"),
			Cs("\u0014&!)", "°tÌHü¬I"),
			Cs("\u0018J!)\"", "\u0004\u00016ú¤"),
			Cs("5Q_W", "Ýê·\u009AÏæ®\u0090Ó·")
		};

		/// <summary>
		/// Read as pairs: each even index holds a MIME type to compare against, and the following
		/// odd index holds the extension returned for it. The ten entries form five pairs.
		/// </summary>
		private static readonly string[] MimeTypeExtensions = new string[]
		{
			Cs("?0\u0005\u000C\u0017Vðéé", ""),
			Cs("»ìÍÍ", "\u007FEÕúÑÃ\u0002"),
			Cs("ÿðÅÌ×\u0096ª·«²", "J={\u0093º\u001E"),
			Cs("", "\u0010`i\u008EÞÅø!\u001BÎz´,Å{ºü7®"),
			Cs("", "ýÉ\"é\u0005¶Dz"),
			Cs("ÿ¿¶\u0080", "ü\u001B\r¬\u00186H"),
			Cs("\u0093ohwr1RIQJ", ""),
			Cs("", ""),
			Cs("ª§°¿ºÉ\u009E\u0082\u009C(r|t", ""),
			Cs("", "ê÷u\u008DÕÅ<\u009CÌ®°")
		};

		/// <summary>
		/// Runs once before first use of the class and configures only the no-cache client;
		/// httpClient keeps its default headers.
		/// </summary>
		static IxlerioUtilities()
		{
			nocacheHttpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
		}

		/// <summary>
		/// Gets its result by loading data_ into the shared wrapper's root, refreshing the
		/// organizer (createHidden_ is passed through), reading the root text back and then
		/// emptying the root again. Every occurrence of Whitespace.Special is then replaced.
		/// </summary>
		public static string ToMarkdown(string data_, bool keepBlankLines_, bool createHidden_ = false)
		{
			if (wrapper == null)
			{
				wrapper = new IxlerioWrapperView();
			}
			IxlerioFile.Document document = wrapper.Organizer.Document;
			document.SetText(document.Root, data_);
			wrapper.Organizer.Refresh(createHidden_);
			string result = document.GetText(document.Root);
			document.SetText(document.Root, "");
			// Runs whether or not blank lines are kept, so the special whitespace marker never
			// reaches the caller.
			result = result.Replace(IxlerioFile.Whitespace.Special, Cs("°", "\u009F_TgÄ£x"));
			if (keepBlankLines_)
			{
				string[] lines = result.Split('\n');
				StringBuilder res = new StringBuilder();
				// Despite its name, this flag is true only while the previous line was blank. A
				// second blank line in a row therefore gets the extra separator appended before
				// its own content.
				bool first = false;
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i];
					// Blank lines are rebuilt from their whitespace runs instead of being copied.
					// Only the inner tokens (index 1 to Length-2) are kept, each with
					// Whitespace.Character replaced and a suffix added. A line that splits into
					// two or fewer tokens contributes nothing beyond the separator.
					if (IxlerioFile.Whitespace.IsBlankLine(line, out _))
					{
						if (first)
						{
							res.Append(Cs("E", "[¦RúÔÏ\u0096/ö"));
						}
						string[] tokens = IxlerioFile.Whitespace.SplitRuns(line, false);
						for (int j = 1; j < tokens.Length - 1; j++)
						{
							res.Append(tokens[j].Replace(IxlerioFile.Whitespace.Character, Cs("\u008B", "qÒe×\u0084#Å\u0001§G\r")) + Cs("\u008E", "ÑtôI^±"));
						}
						first = true;
						continue;
					}
					res.Append(line);
					// A separator is added after every non-blank line except the last one, so no
					// trailing separator is created.
					if (i < lines.Length - 1)
					{
						res.Append(Cs("8", "ß)sµ-\u00078"));
					}
					first = false;
				}
				result = res.ToString();
			}
			return result;
		}

		/// <summary>
		/// Performs three fixed replacements in order: the second removes its match entirely, and
		/// the third runs on the output of the first two.
		/// </summary>
		public static string CleanText(string text_)
		{
			text_ = text_.Replace(Cs("[$", ""), Cs("ÞéàùÀØÊÒî°ª\u00A0\u0084", ""));
			text_ = text_.Replace(Cs("NA", ""), "");
			return text_.Replace(Cs(")\u001CóäïåùÇùÅÙÍ\u009B", "JtÀò\u0087Ðüc\u0017<$ñ"), Cs("`i", "\u0008¾é\u008BÇ³. "));
		}

		/// <summary>
		/// Gives each call a fresh wrapper and organizer, unlike ToMarkdown's shared one. With
		/// pluginOnly_ set, the text between the start and end markers is selected and both markers
		/// are removed. Otherwise the whole root is selected.
		/// </summary>
		private static IIxlerioOrganizer CreateOrganizer(string text_, bool pluginOnly_)
		{
			IIxlerioOrganizer organizer_ = ((IIxlerioWrapperView)new IxlerioWrapperView()).Organizer;
			IxlerioFile.Document document = organizer_.Document;
			document.SetText(document.Root, text_);
			IxlerioFile.Position start;
			IxlerioFile.Position end;
			// Bounds are taken before any marker is deleted. They serve as fallbacks when a marker
			// is absent.
			document.GetBounds(document.Root, false, out start, out end);
			if (pluginOnly_)
			{
				IxlerioFile.Position first = document.Find(IxlerioFile.Document.StartMarker, document.StartOf(document.Root), document.EndOf(document.Root));
				IxlerioFile.Position second;
				IxlerioFile.Range range;
				bool removed;
				if (first != IxlerioFile.Position.None)
				{
					// Deleting the start marker first means the end-marker search below sees the
					// shortened document. The end position is therefore already correct for text
					// that no longer contains the start marker.
					document.DeleteAt(first, IxlerioFile.Document.StartMarker.Length, organizer_.Content, out removed);
				}
				else
				{
					first = start;
				}
				second = document.Find(IxlerioFile.Document.EndMarker, document.StartOf(document.Root), document.EndOf(document.Root));
				if (second != IxlerioFile.Position.None)
				{
					document.DeleteAt(second, IxlerioFile.Document.EndMarker.Length, organizer_.Content, out removed);
				}
				else
				{
					second = end;
				}
				// Throws only when neither end can be resolved, even after falling back to the
				// root bounds.
				if (first == IxlerioFile.Position.None && second == IxlerioFile.Position.None)
				{
					throw new Exception(Cs("Do{rL^\u0011^V()t8\u0017\u001B\u0003\u0018\u000C¥üÿûÂÍÇÙÑ\u00A0®\u00A0ªÀ\u008E\u0080Õ\u0088asf7\0r@T^//q,0F\u001E\u0011\u000F¢êååíÊÞ\u0093Éµ©»³ý\u008D\u0085Ò\u008Atj/rrG^_\\.3`", "´ìÓ\u0091`ÃJ"));
				}
				// The caret is put at the end of the range, so the selection reads as made
				// forwards.
				range = new IxlerioFile.Range
				{
					Start = first,
					End = second,
					Caret = second
				};
				organizer_.Select(new IxlerioFile.Selection(range), false);
			}
			else
			{
				organizer_.SelectRange(start, end, false);
			}
			return organizer_;
		}

		/// <summary>
		/// For each character, the result is that character XOR ((seed + i*7) % 255). Since % binds
		/// tighter than ^, the modulo applies to the mask and not to the character. The seed is the
		/// 16-bit sum of the first four key characters. For example, if that sum were 300, index 0
		/// would use mask 45 and index 1 would use mask 52.
		/// </summary>
		private static string Cs(string s_, string key_)
		{
			char seed_ = (char)(key_[0] + key_[1] + key_[2] + key_[3]);
			char[] array = s_.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed_ + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Runs action_ synchronously on the new organizer and then returns that organizer, so the
		/// caller can still read its state after the action.
		/// </summary>
		internal static IIxlerioOrganizer WithOrganizer(string text_, bool pluginOnly_, Action<IIxlerioOrganizer> action_)
		{
			IIxlerioOrganizer ixlerioOrganizer = CreateOrganizer(text_, pluginOnly_);
			action_(ixlerioOrganizer);
			return ixlerioOrganizer;
		}

		/// <summary>
		/// result is filled inside the delegate, which WithOrganizer invokes before returning. The
		/// value returned is the filtered list of fenced code blocks found across the whole
		/// content.
		/// </summary>
		internal static List<IxlerioFile.CodeBlock> GetCodeBlocks(string text_)
		{
			List<IxlerioFile.CodeBlock> result = null;
			WithOrganizer(text_, false, delegate (IIxlerioOrganizer organizer_)
			{
				List<IxlerioFile.CodeBlock> item = organizer_.Code.GetFencedCode(organizer_.Content, false, false, false);
				result = organizer_.Code.Filter(item, false);
			});
			return result;
		}

		/// <summary>
		/// The end marker is searched for after the start marker has been removed, so both columns
		/// refer to the stripped text. For example, a 3-character start marker at index 2 and an
		/// end marker at original index 8 give columns 2 and 5. Both positions are placed on line_,
		/// so the selection is assumed to lie on one line.
		/// </summary>
		internal static IxlerioFile.Selection ExtractSelection(string text_, int line_, out string stripped_)
		{
			int num = text_.IndexOf(IxlerioFile.Document.StartMarker);
			if (num == -1)
			{
				throw new Exception(Cs("", "sn Å¿"));
			}
			text_ = text_.Remove(num, IxlerioFile.Document.StartMarker.Length);
			int num2 = text_.IndexOf(IxlerioFile.Document.EndMarker);
			if (num2 == -1)
			{
				throw new Exception(Cs("", "rÒ8[\u000F\u0012elâ"));
			}
			stripped_ = text_.Remove(num2, IxlerioFile.Document.EndMarker.Length);
			return new IxlerioFile.Selection(new IxlerioFile.Range
			{
				Start = new IxlerioFile.Position(line_, num),
				End = new IxlerioFile.Position(line_, num2),
				Caret = new IxlerioFile.Position(line_, num2)
			});
		}

		/// <summary>
		/// Renders a new standalone Standard document rather than an organizer, covering every line
		/// from the root's first line to its last.
		/// </summary>
		public static string RenderHtml(string text_, bool flag_, IxlerioFile.Selection selection_, Dictionary<string, string> replacements_ = null, string baseUrl_ = null, string cssClass_ = null)
		{
			IxlerioFile.Document document = new IxlerioFile.Document(IxlerioFile.DocumentKind.Standard, false);
			document.SetText(document.Root, text_);

			if (selection_ != null)
			{
				// Every line of the selection is shifted down by one before rendering; columns
				// stay as given. The caller's selection object is not modified, because a new one
				// is built.
				selection_ = new IxlerioFile.Selection(new IxlerioFile.Range
				{
					Start = new IxlerioFile.Position(selection_.Start.Line + 1, selection_.Start.Column),
					End = new IxlerioFile.Position(selection_.End.Line + 1, selection_.End.Column),
					Caret = new IxlerioFile.Position(selection_.Caret.Line + 1, selection_.Caret.Column)
				});
			}

			return document.ToHtml(document.StartOf(document.Root).Line, document.EndOf(document.Root).Line, flag_, false, selection_, replacements_, false, null, baseUrl_, cssClass_, null, default(int?));
		}

		/// <summary>
		/// Returns the text unchanged only when length_ is greater than its length; an equal length
		/// still goes through the organizer. Otherwise the cut point at length_ is snapped by word,
		/// and everything from there to the end is deleted.
		/// </summary>
		public static string Truncate(string text_, int length_)
		{
			if (length_ > text_.Length)
				return text_;

			// A null host and Silent mode keep this throwaway organizer from reporting its edits
			// anywhere.
			IxlerioOrganizer organizer = new IxlerioOrganizer(new IxlerioWrapperView()) { Host = null };
			organizer.Silent = true;
			organizer.Document.SetText(organizer.Document.Root, text_);
			IxlerioFile.Position start = organizer.Document.PositionAt(length_);
			start = organizer.Document.Snap(start, SnapMode.Word, true, true, false, false);
			IxlerioFile.Position end = organizer.Document.EndOf(organizer.Document.Root);
			organizer.SelectRange(start, end, false);
			organizer.DeleteSelection(true, false, false);

			return organizer.Document.GetText(organizer.Document.Root);
		}

		/// <summary>
		/// Returns false and logs the error only for failures inside the try block, such as
		/// directory creation or file writing. Encoding happens before the try, so an exception
		/// thrown by encoding reaches the caller.
		/// </summary>
		public static bool SaveBitmap(SKBitmap bitmap_, string path_, SKEncodedImageFormat format_, int quality_)
		{
			SKData data = SKImage.FromBitmap(bitmap_).Encode(format_, quality_);
			try
			{
				// Missing parent directories are created first, so the target may be in a folder
				// that does not exist yet.
				Directory.CreateDirectory(Path.GetDirectoryName(path_));
				using FileStream fileStream = File.Create(path_);
				byte[] array = data.ToArray();
				fileStream.Write(array, 0, array.Length);
			}
			catch (Exception ex)
			{
				log.Error(WelreLio.LogMessage.Format(Cs(".\0\u000Bïõ®æýÕÃßß\u009F¯\u00A0µ¼\u0087É", "") + ex, Array.Empty<object>()), 229);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks that text_ ends with name_ placed twice inside three fixed pieces: a prefix, then
		/// the name, a middle piece, the name again and a suffix.
		/// </summary>
		public static bool EndsWithWrapped(string text_, string name_)
		{
			return text_.EndsWith(Cs("W\u0013Yèõëó¡\u0081", "³T\u0085Ý±\u0005\u000Eú¹¦k?ß") + name_ + Cs("Y¼", "") + name_ + Cs("!\u000BJ\u000C", "£§lez!º"));
		}

		public static void RunAfter(int milliseconds_, Action action_)
		{
			// An interval of zero or less is raised to 1 ms, because System.Timers.Timer rejects
			// non-positive intervals. The handler stops the timer only after action_ returns.
			var timer = new System.Timers.Timer(milliseconds_ <= 0 ? 1 : milliseconds_);
			timer.Start();
			timer.Elapsed += delegate (object sender_, System.Timers.ElapsedEventArgs args_)
			{
				action_();
				timer.Stop();
			};
		}

		/// <summary>
		/// Replaces each occurrence of one fixed character with IxlerioSymbols.EscapedHash.
		/// </summary>
		public static string EscapeHash(this string text_)
		{
			return text_.Replace(Cs("#", ""), IxlerioSymbols.EscapedHash);
		}

		/// <summary>
		/// Only the plain space character is trimmed, so tabs and other whitespace remain.
		/// </summary>
		public static string TrimSpaces(this string text_)
		{
			return text_.Trim(spaceChars);
		}

		public static string TrimEndSpaces(this string text_)
		{
			return text_.TrimEnd(spaceChars);
		}

		/// <summary>
		/// Splits text_ on the span of group group_ in each match, so text matched outside that
		/// group stays inside the pieces. For example, the pattern a(-)b on 1a-b2a-b3 with group 1
		/// gives 1a, b2a and b3. With limit_ set, matching stops after limit_ matches and the rest
		/// is appended, giving at most limit_+1 pieces: limit_ 1 gives 1a and b2a-b3.
		/// </summary>
		public static string[] SplitOnGroup(this Regex regex_, string text_, int group_, int limit_ = -1)
		{
			MatchCollection matchCollection = regex_.Matches(text_);
			List<string> list = new List<string>();
			int	num = 0;
			int	num2 = 0;
			foreach (Match match in matchCollection)
			{
				int index = match.Groups[group_].Index;
				int num3 = num;
				list.Add(text_.Substring(num3, index - num3));
				num = index + match.Groups[group_].Length;
				num2++;
				if (limit_ != -1 && num2 > limit_ - 1)
				{
					break;
				}
			}
			if (limit_ != -1 && num2 > limit_ - 1)
			{
				list.Add(text_.Substring(num));
			}
			else
			{
				list.Add(text_.Substring(num));
			}
			return list.ToArray();
		}

		/// <summary>
		/// Replaces only each match's group group_ span and keeps the surrounding text. For
		/// example, a(b)c on abcabc with group 1 and replacement X copies a, then appends X, then
		/// copies ca, then appends X, then appends the tail c, giving aXcaXc.
		/// </summary>
		public static string ReplaceGroup(this Regex regex_, string text_, string replacement_, int group_)
		{
			MatchCollection matchCollection = regex_.Matches(text_);
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			foreach (Match item in matchCollection)
			{
				int index = item.Groups[group_].Index;
				int length = num;
				stringBuilder.Append(text_.Substring(length, index - length));
				num = index + item.Groups[group_].Length;
				stringBuilder.Append(replacement_);
			}
			stringBuilder.Append(text_.Substring(num));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Only the first match is examined. It must start at 0 and cover the whole text, so a
		/// shorter first match returns false even when a full-length match exists.
		/// </summary>
		public static bool IsFullMatch(this Regex regex_, string text_)
		{
			Match match = regex_.Match(text_);
			return match.Success && match.Index == 0 && match.Length == text_.Length;
		}

		/// <summary>
		/// Takes the text from index 5 up to the first semicolon and looks it up among the even
		/// entries of MimeTypeExtensions. It returns the paired extension for the first entry that
		/// matches, ignoring case.
		/// </summary>
		public static bool TryGetDataUriExtension(string uri_, out string extension_)
		{
			extension_ = null;
			if (!uri_.StartsWith(Cs("", "ø\r\u0087[\u0002`"), StringComparison.InvariantCultureIgnoreCase))
			{
				return false;
			}
			int num = uri_.IndexOf(';');
			if (num == -1)
			{
				return false;
			}
			string value = uri_.Substring(5, num - 5);
			for (int i = 0; i < MimeTypeExtensions.Length; i += 2)
			{
				if (value.Equals(MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
				{
					extension_ = MimeTypeExtensions[i + 1];
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The URL must first pass IsUrl; then the extension found is the first of ImageExtensions
		/// that ends the URL, ignoring case.
		/// </summary>
		public static bool IsImageUrl(string url_, out string extension_)
		{
			if (!IsUrl(url_))
			{
				extension_ = null;
				return false;
			}
			foreach (string text in ImageExtensions)
			{
				if (url_.EndsWith(text, StringComparison.OrdinalIgnoreCase))
				{
					extension_ = text;
					return true;
				}
			}
			extension_ = null;
			return false;
		}

		/// <summary>
		/// Blocks the calling thread until the asynchronous request finishes, by running it on the
		/// thread pool and waiting for the result.
		/// </summary>
		public static bool TryGetRemoteImageType(string url_, int timeout_, out string extension_)
		{
			if (!IsUrl(url_))
			{
				extension_ = null;
				return false;
			}
			HttpWebResponse httpWebResponse = null;
			Task.Run(async () => {
				httpWebResponse = await TB.WebRequests.GetResponseAsync(url_, timeout_);
			}).GetAwaiter().GetResult();
			if (httpWebResponse != null)
			{
				// The response is closed as soon as the header has been read, before the
				// comparison. The header is then compared against the even entries of the MIME
				// table.
				string responseHeader = httpWebResponse.GetResponseHeader(Cs("", "ý\u009A\n\u0002wY¾Ë"));
				httpWebResponse.Close();
				for (int i = 0; i < MimeTypeExtensions.Length; i += 2)
				{
					if (responseHeader.Equals(MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
					{
						extension_ = MimeTypeExtensions[i + 1];
						return true;
					}
				}
			}
			extension_ = null;
			return false;
		}

		/// <summary>
		/// Requires the file to exist, and then matches the path's ending against ImageExtensions
		/// in the same way IsImageUrl does.
		/// </summary>
		public static bool IsImageFile(string path_, out string extension_)
		{
			if (!File.Exists(path_))
			{
				extension_ = null;
				return false;
			}
			foreach (string text in ImageExtensions)
			{
				if (path_.EndsWith(text, StringComparison.OrdinalIgnoreCase))
				{
					extension_ = text;
					return true;
				}
			}
			extension_ = null;
			return false;
		}

		/// <summary>
		/// Decodes the source file and re-encodes it as PNG at quality 100. FileMode.Create
		/// overwrites any file already at the target.
		/// </summary>
		public static void ConvertToPng(string sourcePath_, string targetPath_)
		{
			using SKData sKData = SKImage.FromEncodedData(sourcePath_).Encode(SKEncodedImageFormat.Png, 100);
			using FileStream destination = new FileStream(targetPath_, FileMode.Create);
			using Stream source = sKData.AsStream();
			source.CopyTo(destination);
		}

		/// <summary>
		/// The caller owns the returned stream and must dispose it.
		/// </summary>
		public static Stream ConvertToPngStream(Stream source_)
		{
			return SKImage.FromEncodedData(source_).Encode(SKEncodedImageFormat.Png, 100).AsStream();
		}

		/// <summary>
		/// Rejects text with leading or trailing whitespace. Otherwise it needs exactly one
		/// UrlRegex match, and that match must span the whole text.
		/// </summary>
		public static bool IsUrl(string text_)
		{
			if (text_.Trim() != text_)
			{
				return false;
			}
			MatchCollection matchCollection = UrlRegex.Matches(text_);
			if (matchCollection.Count != 1)
			{
				return false;
			}
			if (matchCollection[0].Index != 0 || matchCollection[0].Length != text_.Length)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends a fixed suffix to the target path; DownloadAsync uses the result as a marker
		/// file while a download is in progress.
		/// </summary>
		public static string PartialPath(string path_)
		{
			return path_ + Cs("", "¥\u00A0OÇÜ\u0082wò");
		}

		/// <summary>
		/// The marker file from PartialPath exists only while a remote copy runs, and the finally
		/// block always deletes it. On any failure the target file is deleted and the error is
		/// logged. done_ is called only after a successful write, and nothing is rethrown.
		/// </summary>
		internal static async Task DownloadAsync(string url_, bool noCache_, string path_, Action done_)
		{
			string path = PartialPath(path_);
			try
			{
				Directory.CreateDirectory(Directory.GetParent(path_).FullName);
				if (TryGetDataUriExtension(url_, out string type_))
				{
					// Everything after the first comma is Base64-decoded and written directly to
					// the target. No network request is made on this path.
					int num = url_.IndexOf(',');
					byte[] bytes = Convert.FromBase64String(url_.Substring(num + 1));
					File.WriteAllBytes(path_, bytes);
				}
				else
				{
					File.Create(path).Dispose();
					using FileStream stream = File.Create(path_);
					// The using declaration keeps the target stream open until the method ends,
					// which includes the done_ callback.
					await CopyUrlToAsync(url_, noCache_, stream);
				}
				done_();
			}
			catch (Exception ex)
			{
				if (File.Exists(path_))
				{
					File.Delete(path_);
				}
				log.Error(WelreLio.LogMessage.Format(Cs("°\u0084gnbmIH@\u0015X,=?40\u0007\t\u001D\u0015å©", "ÝE¼\u0016P\u000FxX") + url_ + Cs("z\u0015\u0007O", "") + path_ + Cs("ðñ", "Å\u0014g\u00898Ó") + ex, Array.Empty<object>()), 481);
			}
			finally
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
		}

		/// <summary>
		/// Buffers the whole response in memory and decodes it as UTF-8. On failure it logs the
		/// error and returns null instead of throwing.
		/// </summary>
		internal static async Task<string> DownloadStringAsync(string url_, bool noCache_)
		{
			try
			{
				using MemoryStream memoryStream = new MemoryStream(10000);
				await CopyUrlToAsync(url_, noCache_, memoryStream);
				return Encoding.UTF8.GetString(memoryStream.ToArray());
			}
			catch (Exception ex)
			{
				log.Error(WelreLio.LogMessage.Format(Cs("y;)4(+\u000F\u0002\u001A[ææçùòÊÍ×Ó¯¯ï", "aH¤í\u0086u@É") + url_ + Cs("IZ", "") + ex, Array.Empty<object>()), 497);
			}
			return null;
		}

		/// <summary>
		/// noCache_ selects the client whose default headers contain no-cache.
		/// </summary>
		private static async Task CopyUrlToAsync(string url_, bool noCache_, Stream target_)
		{
			using Stream source = await (noCache_ ? nocacheHttpClient : httpClient).GetStreamAsync(url_);
			await source.CopyToAsync(target_);
		}

		/// <summary>
		/// FileMode.CreateNew makes an existing target an error. That error is caught and logged
		/// like any other failure, and done_ is not called. Both streams use 100000-byte buffers
		/// and asynchronous sequential I/O.
		/// </summary>
		internal static async Task CopyFileAsync(string sourcePath_, string targetPath_, Action done_)
		{
			try
			{
				Directory.CreateDirectory(Directory.GetParent(targetPath_).FullName);
				using (FileStream source = new FileStream(sourcePath_, FileMode.Open, FileAccess.Read, FileShare.Read, 100000, FileOptions.SequentialScan | FileOptions.Asynchronous))
				{
					using FileStream target = new FileStream(targetPath_, FileMode.CreateNew, FileAccess.Write, FileShare.None, 100000, FileOptions.SequentialScan | FileOptions.Asynchronous);
					await source.CopyToAsync(target);
				}
				done_();
			}
			catch (Exception ex)
			{
				log.Error(WelreLio.LogMessage.Format(Cs("", "\u0015Zsð©Ô") + sourcePath_ + Cs("*ew?", "") + targetPath_ + Cs("ÜÍ", "£\u009C;k¡'ú") + ex, Array.Empty<object>()), 519);
			}
		}

		/// <summary>
		/// Builds a candidate URL around name_ and sends a HEAD request to it, blocking until it
		/// completes. The candidate is returned for any status except 404. On 404 or an exception,
		/// a second URL built from different fixed pieces is returned.
		/// </summary>
		public static string ResolveRemoteUrl(string name_)
		{
			string text = "";
			try
			{
				text = Cs("$'.\u0011\u001BUYRíæõ·ÙÈÛÁÉ¡¯ÿ»°\u008BÂ\u0082\u0092,", "") + name_ + Cs("*arbSM\\RX\"*'5\u0014I\u0004\u0005\u001B", "h*'K\u0097\u001FÆ\u000B");
				HttpClient httpClient = new HttpClient();
				if (httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, text)).Result.StatusCode != HttpStatusCode.NotFound)
				{
					return text;
				}
			}
			catch (Exception ex)
			{
				log.Warn(WelreLio.LogMessage.Format(Cs("ïÉÛÚ¶¹½´\u008CÉ\u0097\u0092\u008Ardz|\u0002@]VY l&(\rH\u001D\u0013\u000EôäüêÅ\u0087ÝÁÝ·¿¢âÿ", "wË9.å\u0016") + text + Cs("", "") + ex, Array.Empty<object>()), 533);
			}
			return Cs("{nUX\\\u000C\u0012k\"?>N\u001E\u0001\0\u0008öèô¶üÉÀ\u009BÍ«æ", "÷ÅWýs)\u0013\u0001Ö") + name_ + Cs("¿ÿïÁÉÕÛ´¤»ø·\u0094\u008C", "TJ[\u0096´ÜGå`");
		}

		public static bool IsServiceUrl(string url_)
		{
			// A case-insensitive ordinal prefix check against a single fixed string.
			return url_.StartsWith(Cs("FAH39kwp\u000F\0\u0013UûæåãëÇÉ\u009DÙ®¥à\u00A0´Ë", "\r\u0099ü\u008A±\u00AD;"), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Unlike TryGetDataUriExtension, this scan does not stop at the first match, so a later
		/// matching pair would overwrite the extension. The payload is Base64-decoded from 8
		/// characters past the found index. It returns false, with data_ still null, when there is
		/// no prefix, no separator or no known type.
		/// </summary>
		internal static bool TryDecodeDataUri(string uri_, out string extension_, out byte[] data_)
		{
			data_ = null;
			extension_ = null;
			if (!uri_.StartsWith(Cs("°º\u0096\u0088Ê", "u\u0008lê^¥\u0085T@"), StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			uri_ = uri_.Substring(5);
			int num = uri_.IndexOf(Cs("", ""), StringComparison.OrdinalIgnoreCase);
			if (num == -1)
			{
				return false;
			}
			string text = uri_.Substring(0, num);
			for (int i = 0; i < MimeTypeExtensions.Length; i += 2)
			{
				if (text.Equals(MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
				{
					extension_ = MimeTypeExtensions[i + 1];
				}
			}
			if (extension_ == null)
			{
				return false;
			}
			data_ = Convert.FromBase64String(uri_.Substring(num + 8));
			return true;
		}

		/// <summary>
		/// Collects one entry for each active style flag and one for any of the listed colors. When
		/// there is no color and no flag, it returns a fixed text. A single entry is returned as it
		/// is. Two or more entries return one fixed text, and the list contents are not used.
		/// </summary>
		public static string DescribeFormat(IxlerioFile.TextFormat format_)
		{
			List<string> list = new List<string>();
			if (format_.Bold)
			{
				list.Add(Cs("ÂÒÂÙÙ·¹", ""));
			}
			if (format_.Italic)
			{
				list.Add(Cs("", ""));
			}
			if (format_.Underline)
			{
				list.Add(Cs("", ""));
			}
			if (format_.Strikethrough)
			{
				list.Add(Cs("5>6", ""));
			}
			if (format_.Color == IxlerioFile.TextColor.None && list.Count == 0)
			{
				return Cs("", "[[µNVãÃ^");
			}
			switch (format_.Color)
			{
				case IxlerioFile.TextColor.Red:
					list.Add(Cs(" ~", "ÒLÔT¼ñH±\u0010$T0"));
					break;
				case IxlerioFile.TextColor.Orange:
					list.Add(Cs("\u0082Ã", "¼à¡«`\u0017×xI²¯ê\u0087oÏ\u008D"));
					break;
				case IxlerioFile.TextColor.Yellow:
					list.Add(Cs("©û", "Ó¾³{"));
					break;
				case IxlerioFile.TextColor.Green:
					list.Add(Cs("\u009BÎ", "A\u001C·Þa=â¼\u0017"));
					break;
				case IxlerioFile.TextColor.Blue:
					list.Add(Cs("\u0013·", "ó¡B£b\u0011 5Uåk"));
					break;
				case IxlerioFile.TextColor.Purple:
					list.Add(Cs("ó\u0094", ""));
					break;
				case IxlerioFile.TextColor.Gray:
					list.Add(Cs("1", "ñ\u0015Æs["));
					break;
			}
			// Reached only when a color other than None has no case in the switch and no flags
			// were set.
			if (list.Count == 0)
			{
				return "";
			}
			if (list.Count == 1)
			{
				return list[0];
			}
			return Cs("ôÕËÚÜÌ¯¯¢¬¦\u008A\u0088\u0087", "\u001Bñ)cá«=");
		}

		/// <summary>
		/// Maps each listed style to a fixed label. Styles without a case give an empty string.
		/// </summary>
		public static string DescribeLineStyle(LineStyle style_)
		{
			string text = "";
			switch (style_)
			{
				case LineStyle.H1:
					text = Cs("\u000F_", "FäÞ]");
					break;
				case LineStyle.H2:
					text = Cs("í¾", "");
					break;
				case LineStyle.H3:
					text = Cs("ì¸", "`¡§Ú\u009Eéøõ*z");
					break;
				case LineStyle.H4:
					text = Cs("û®", "");
					break;
				case LineStyle.H5:
					text = Cs("ù\u00AD", "Å\u001C£\u000C\u008B");
					break;
				case LineStyle.H6:
					text = Cs("f#", "ÇÑç\u008Csð");
					break;
				case LineStyle.BulletUnordered:
					text = Cs("UK) 6.\u0012", "");
					break;
				case LineStyle.BulletOrdered:
					text = Cs("", "P¨øé\u0017M\u0016ï4\u00AD");
					break;
				case LineStyle.BulletTodo:
					text = Cs("cokvwAEI]L", "G\reFó÷\nD¹.Ì");
					break;
				case LineStyle.BulletDone:
					text = Cs("", "\u0015\u009FÇ<°");
					break;
				case LineStyle.Code:
					text = Cs("_DX", "®Fý<:V²\u0097Íiû");
					break;
				case LineStyle.Normal:
					text = Cs("ù", "");
					break;
			}
			return text;
		}
	}
}
