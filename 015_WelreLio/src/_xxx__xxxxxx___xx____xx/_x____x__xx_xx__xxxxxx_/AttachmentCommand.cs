/*
 * Provides shared logic for attachment commands: it selects the current attachment source from two
 * providers, preferring the first whenever it is non-null. It also checks whether that source
 * exists and is accessible, and maps an attachment's kind to a location and an action. Literal
 * text is stored encoded and rebuilt at run time by a private DecodeString helper. The concrete
 * command passes one such decoded string to a platform call when it executes.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;


using WelreLio.Date;
using WelreLio.Sys;
using WelreLio.Data;



using WelreLio.Data.Items;
using WelreLio.Client;


using WelreLio._x__xxxxxxx_xx_xx_xx__x__xxx_xx_;


using WelreLio._x__x_xx__xx_xxx___._x_x_xxx__xxxxxxx_xx_xx_xxx__xx__x.__x_x_xx___x_x_xx___x_;
    
using WelreLio.Media;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_ {
	public abstract class AttachmentCommand : _x_x_xxxxx___x___x__xxxx {
		/// <summary>
		/// Falls back to the second provider's value only when the first provider returns null.
		/// </summary>
		public static IAttachmentSource CurrentAttachmentSource => _xx_x_x_x_xx_____x______.__xxxx_x_x_x__xx__xx_xx ?? _x_x_x__xx__xxx___x_xx__.___x__x__xxxxx_xx______;

		public static bool HasAttachmentSource {
			get {
				// When this flag is set, the result is false no matter what either provider holds.
				if (_x__xx_xxx___x____xx__._x_xxx_xxxxx__xxxx__x_x) {
					return false;
				}
				if (_xx_x_x_x_xx_____x______.__xxxx_x_x_x__xx__xx_xx == null) {
					// With no primary source, the answer comes from a flag on the fallback
					// provider rather than from a null check.
					return _x_x_x__xx__xxx___x_xx__._____x_x_xxx___x___x_xxx;
				}
				return true;
			}
		}

		public static bool IsAttachmentSourceAccessible {
			get {
				if (HasAttachmentSource) {
					// Evaluated only after HasAttachmentSource passes, so CurrentAttachmentSource
					// is read only when a source is expected to exist; the cast throws if the
					// object is not of that type.
					return ((_x_x___xxxxx_x_x___x_xxx) _x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__)._____xx_xx_xxx______x_(CurrentAttachmentSource._x_x__x_xx_xxx_x__xxx_xx, CurrentAttachmentSource.Id);
				}
				return false;
			}
		}

		protected void GetAttachmentOpenInfo(_x__xx_x_x_xx_x_x____xxx attachment, bool preferPlayback, out string location, out ________x__x_x____x_x_x action) {
			// Both out parameters get defaults up front, and every branch except the throw
			// overwrites them.
			location = "";
			action = ________x__x_x____x_x_x.OpenNow;
			if (attachment._x_xx__xxxxxx_x_xxx_xxx_ == __x_xx_xxxx___x_x_____x_.DirectoryElement || attachment._x_xx__xxxxxx_x_xxx_xxx_ == __x_xx_xxxx___x_x_____x_.File) {
				location = attachment._x_xx_xx_x__xxxx__xxx___;
				// Directory elements and files read the same location member; preferPlayback picks
				// PlaySound over OpenNow.
				action = (preferPlayback ? ________x__x_x____x_x_x.PlaySound : ________x__x_x____x_x_x.OpenNow);
			} else if (attachment._x_xx__xxxxxx_x_xxx_xxx_ == __x_xx_xxxx___x_x_____x_.HtmlLink) {
				// Links use a different member and always get Open, so preferPlayback has no
				// effect here.
				location = attachment._xx_x____xxx_x_x_x_xxx_;
				action = ________x__x_x____x_x_x.Open;
			} else {
				// Any other kind throws, with the kind value appended to the decoded message.
				throw new Exception(DecodeString("}ASE4.1-\u0005\u0003N\u0014\u0008÷ëòðòÃÃÀ\u009B¶°\u00A0²äÅ", "\u008ARPú\u008CH;m²Ï6@÷") + attachment._x_xx__xxxxxx_x_xxx_xxx_);
			}
		}

		private static string DecodeString(string text, string key) {
			// Only the first four key characters matter, and a key shorter than four throws
			// IndexOutOfRangeException.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// The % operator binds before ^, so each mask is (seed + 7i) mod 255, from 0 to
				// 254; with a seed of 100, character 2 is XORed with 114.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	[__xxx_xx_x__x______x_("Attachment.LearnAboutBrainBox")]
	public class LearnAboutBrainBoxCommand : AttachmentCommand {
		protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context) {
			__x__x_xx__x_x_xx___x_x.Platform._x__xx____x_____xx_xx_x_(DecodeString("]H7:\"bpI\u001A\u0003\u000C¬ýøòü×ÍÚÔï«\u00A0»ò\u0080\u0084\u0091\u008A.j}wtJI]A", "Ë/Ú_µ$"));
		}

		/// <summary>
		/// Repeats the base helper because a private method is not visible to derived classes.
		/// </summary>
		private static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
