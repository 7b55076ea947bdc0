/*
 * Registers a command under the key "Notes.Expand" that sends either the current selection or a
 * note's whole text to a chat model and streams the reply back into the editor. The availability
 * check needs the base check to pass and a non-blank note text. The two text getters each choose a
 * string by whether a selection exists. The async override collects the source text, builds a
 * system prompt and a user prompt, and posts each streamed chunk to the captured synchronization
 * context. Every literal string goes through the local Decode helper first.
 */
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	[__x__x___xxx__xxxx_xx___("Notes.Expand")]
	public class __xxx_xx__xxx_x_xx__xx : _x___x___xx_x_x___x_xxx
	{
		/// <summary>
		/// The command is enabled only when the base check passes and the text stored for that key
		/// is not null, empty or whitespace, so an empty note leaves it off.
		/// </summary>
		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
		{
			return base._x_xx_x__xx_x__xxx___x_(context) && !string.IsNullOrWhiteSpace(____xxx__x__x_xx__x_._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___.__xxxx____x__xx__xxx__));
		}

		/// <summary>
		/// Both branches use the same lookup at index 0 and differ only in the string they pass,
		/// chosen by whether a selection exists.
		/// </summary>
		public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx context)
		{
			if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x)
			{
				return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ìÙÐ©ª¼½Î©\u0081\u0081\u0099w%WaPF@Qr,>4", ""), 0, false);
			}
			return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode(">ëæÿøÎÃ\u0080ûÓ·¯¢ö\u009A\u009E\u009D\u0095\u0095gYttzEY]T,", "âúi6"), 0, false);
		}

		/// <summary>
		/// This uses the same selection test as the getter above, but looks up index 1.
		/// </summary>
		public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx context)
		{
			if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x)
			{
				return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "]^GHW#GïÀ\r"), 1, false);
			}
			return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("^KF_X.#`\u001B3\u0017\u000F\u0002V:þýõõÆúÕÛÛ¦¸ºµ\u008F", ""), 1, false);
		}

		public override string _x___xx_xxxxxxxxx_xx____ => Decode("", "ÁFb\rI©");

		/// <summary>
		/// The context is handed, with null and a member of this class, to an inherited helper;
		/// nothing is generated here directly.
		/// </summary>
		public override void _x_xx_x_xxxx_x_xxxx(_xxx_xxx_x_x_xx_x context)
		{
			____xxxxxxx____xx_x_x_xx(context, null, _x__x_____xx_x__x_xx_x_);
		}
		
		protected override async Task _x_x_x______x_x_xxx_x_x_(_xxx_xxx_x_x_xx_x context, string text, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x progress = null)
		{
			// The selection is read before any edit, so its bounds reflect the editor as it was
			// when the command started.
			Ixlerio.____x_x_xxxxxx___x_x.ContainerBox selection = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx;
			bool hasSelection = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x;
			// The text between the selection bounds is read even when hasSelection is false; the
			// conditional below then discards it.
			string selectedText = context.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx._x_x__x__xxx_xx_x___xx__(selection.__xxx_x_xxxxx_x__x___xx_, selection.___x____x_xx__xxx__xx__, false);
			string noteText = context._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(context.__xxxx____x__xx__xxx__);
			string sourceText = hasSelection ? selectedText : noteText;
			// The source info is awaited before any edit, so it describes the text that has not
			// yet been changed.
			string sourceInfo = await _x__xxx_______xx__xx____(sourceText);
			// With no selection the whole note is the source, and this call on the context runs
			// before the request is sent.
			if (!hasSelection)
			{
				context.__x_x__x__x_x_x_x__xxx_x();
			}
			// When this check on the selection start holds, the enum value is applied before any
			// chunk is inserted.
			if (_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.____x_xx___x____xxx_x_xx.__xx_x_x_x_xx_x_x__xxxx_(_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x))
			{
				_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.__x__x_x_x_xxxxxxx_x____(Ixlerio.__xx__x_x_xxxx__x__x_xx_.x__x_xx_x_x__x__x_xx_x);
			}
			// The system prompt joins decoded fragments in a fixed order with sourceInfo spliced
			// into the middle, so reordering the fragments changes the prompt.
			string systemPrompt = Decode("ÿÂÁ\u009B£»µ÷¿\u008BÌ\u0092\u0089q`cc\u007FKX\u0013N));v5\u0001\u0007\u0002\n\u00A0òýðîÐ\u008AÔÀÏ§£°û\u0097\u0099\u009F\u0099ÞreqrP\t]VL.(<-\u000FH\u0001\u0019\táø¼¹åËÏ×Ó±«¥½ÿ\u0089\u0083Ô\u0098ldrqlC\r@^:=|w*\u0017\r\u001D\tççýûôÊÌ\u0092Ð´ç§»¨\u008CÊ\u0095\u009DtfgyyG\nT@O*,::\u0016\0\u001F\u0019\r«¬×Õ\u0081æàâ\u009D¨®³²À\u0093\u0086\u0090Üty}tPS\u000EZNc-$1;\u0003\u0001\u001D\u0015çú°ãöÄØ\u0093Ã®½è\u00A0¸Ä\u0089\u0097\u009Co(\u007FdrRBV\\$g9<(\u000BJ\u0005\u0017_òåñ»×ÚÕÅ\u0090Ï", "") + Decode("«\u00A0¹\u0091", "") + Decode("", "-3\u0006KìG") + Decode("ÍÊÃÿ", "") + Decode("", "6\u0082Áuµ") + Decode("", "4÷\"\u007Fµ\u008Es") + sourceInfo + Decode("m4wCGWB_\")}P", "ò\u0004b³æ\u000BB\u0016") + Decode("ßÔ,\u0002", "") + Decode("", "\u00A0n½\u008Cz]Üwa#") + Decode("`t\u000E\u0011\u000CP\u0003\u0016à¬°ºÂÀÎÄÜ§¿·«À\u0081\u0081\u0099\u0090k|w}\0EW\u0015]c9!9<\u0003M\0\u0014¢íõùñÑÉ\u0093Ûá\u0080ª·¹\u008D\u0085\u0095Õ!\u007FgsoA\u000B\u0011\u00197(;98C\u0018\u0014\u0008\rãþñõÖ\u0089ÑÙ\u009Eù¤âäÍÈÌÕÝrcfvE\u0008]SM6.!<\u000E\u0013N\u0014\u0012£¶ùª¡\u0086ÌÚßâº¿÷±\u008BÂù", "") + Decode("¾ºôÛÊ\u0096É¬®òóÀ\u0084\u0086\u0094\u008Eehf|R\u0007HZP/%&=;F\u000F\r[ã©ãçÿÆÉ\u0093Ü®ºï£³\u008B\u0099\u0096\u009Csmk6qMXFJnM", "à\u00ADÎ6ßuùÔ") + Decode("Ð%Y`\u007F\u0001\\GS\u001Dik11\u0001\u0015\u000F\u0016\u0008æø±þðÊÁÛÌ§\u00ADðµ§Å\u008DÓ\u0089rhsr>CCA\u001A\" *56\u0006\u0004\nYìîýáï\u008D\u00A0", "") + Decode("èì\u0086©\u0084È\u008EÖ\u0093paq\u007FS\u0008IYQ($%<\u0004G\u000C\u000C\\âªâèþÅÈ\u0094Ý\u00AD»ð¸¬\u0081\u0089\u0081\u009Ff)|~mQ_\u001D0", "WHÐU³\u0084~oÁ") + Decode("º¾ðßÖ\u009Aµ\u00A0½³¸Ä\u0083\u008B\u0089imae=\t\u0006\u001F\u0019&(<u=C\u0002\u001E\n\u0016üâúïÃÅ\u0090ÅË©©ýÐ", "Çæß\tj") + Decode("àô\u008E\u0091\u008CÐ\u0083\u0096c-*;AAQE_&86(A\u000E\0\u001A\u0011ëü÷ý\u0080Å×\u0095Ýã¹¡¹¼\u0083Í\u0092\u0094q*stpEFEN-=5$po", "") + Decode("`t\u0008\u0017\u001B\u0002\u0018\u000Bëè³û\u0081ßÀÄÙä¼»\u00AD\u0088Ç\u008FÕ\u008Ceb`9OA\u000E\u001F\u001C \"0*>\u0005\u0019\u0011\tñ©öøì\u0085ÅÇÛ\u00AD¡¬ö©\u0081\u0093\u0086Õ!{zuu\u0004JA\u0019j.:40\n\t[Vu", "´y¸foH1") + Decode("\"6NQY@V5)*u=C\u001D\u001E\n\u001B¦úýïÊ\u0089Ñ\u0097Î¤¥¡ú\u008E\u008EÏ\u0082\u008Aj,9:B@ND\\'?7+\u0013G\u0008\u001A\u000E£èþôû\u0086ÙÑÃ¶åð¤«\u0086\u0084Ó\u009Bq):=|J@W\u0010kfE", "") + Decode("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g({~oAN\u0012\u0013`$&4.\u0002\t\u0005\u001D\rõ\u00ADòôÐ\u0089ÙÃß©¥°³\u009B\u008D\u008BÖ\u009Fj`w:UMWB\u0011d8':\u0008G\u000F\u0006\\©\u00A0»ñëÇÁÝØâ¨¾³þ\u0087\u0083\u009F\u009E(#:9\u0014", "²àl'\u0083ì\u0083É") + Decode("%/EhVY]L.#n4|\u0014\u0005\u0003\u001C_ñäàó\u0082È\u0090Çß¬¾óµ\u0087È\u008FÖ\u009FdoxnHKD\u0016^,* 8\u0003\u0013\u000B\u0007\u000F£ìþê¿ÏÃØÒ¬¬ð´±\u0081\u0089ßÚq|s\u007F>D_\u0013Z5 &%}\r\u0018R\u0010îëçûù\u0083ÉÞÜÚ¦ãÞ", "}<láQ½") + Decode("Ö#L~j?EBP^b+<8=\u000E\u001F_Zñýû¶éÌÙ×Üà§î·½\u0080\u0081\u0085\u0091cl.vtBXP[K#?'{\r\u0007P\u0003\u0016àåáºÎßÁ\u0096Ñ\u00AD¥·ù\u0081\u0085\u0081\u0083\u0099$\u007Fz|\0WOG]$80(7JM\0\u0013ç©óøðÑÉÝÎá¼\u00A0ö®\u0091\u0099\u0080\u0096tfk6tJ\u000BS\u0019#(*0|\u0001\u0006\u001E\u001B\u0014¦âú»ÖÁÕ\u0097Ò¬¢¶ú\u0083\u008D\u0083\u0099\u008A),grDF\u000FBU6.7y\r\u0008\u001C\u0010\\ãªóùüÍÙÝØ©é³¿¿\u0097\u008D\u0090\u008Eg{c7qK\u000CGR$!=v2\u0013\u0005R\u0015ééëµþÆÆÞÏ\u009F²¥±û\u0081\u0086\u009E\u0083\u009Bhy4oM\tCBL7#&4\u0005H\u0006\u0018]å«ñöÄÂ\u008E×Ð¬©ºöÕ", "");
			string userPrompt = Decode("g_9<o02\u0016K7\u0015áåáçý×ÃÞÖ\u0085ÌÇ", "") + sourceText;
			float temperature = 0.7f;
			// When the setting equals circleci, the model is pinned to Gpt_4o; otherwise the same
			// client class that streams the reply chooses it.
			string model = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_ == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__.circleci ? OpenAI.ObjectModels.Models.Gpt_4o 
				: _xx_x_x__x_xxxx_x____x__._xxx_x_x__xxxx_xxx_x_x__(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_);
			// Streaming runs on the thread pool so the caller is not blocked, and awaiting
			// Task.Run means the method finishes only when the stream ends or throws.
			await Task.Run(async () =>
			{
				await foreach (string current in _xx_x_x__x_xxxx_x____x__._x_xxx_x___x__x_x_xx_xx_(systemPrompt, userPrompt, temperature, model))
				{
					// Cancellation is checked once per received chunk. Throwing ends the loop and
					// the awaited task with OperationCanceledException, and chunks already posted
					// stay in the text.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues work without waiting, so each chunk is inserted on the context's
					// thread in the order it arrived. Each delegate captures that iteration's own
					// current.
					syncContext.Post(delegate(object _)
					{
						context.__xxx____x_x_xxxx_xx._xxxx___xxxx__xx___xx___(current, out _, true);
					}, null);
				}
			});
		}

		/// <summary>
		/// The first four key characters are summed into one seed c, and each character is XORed
		/// with a mask that moves by 7 per position. For example, with c = 100 the mask at i = 2 is
		/// (100 + 14) % 255 = 114.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// % binds tighter than ^, so the mask is reduced below 255 before the XOR;
				// applying Decode twice with the same key gives back the input.
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
