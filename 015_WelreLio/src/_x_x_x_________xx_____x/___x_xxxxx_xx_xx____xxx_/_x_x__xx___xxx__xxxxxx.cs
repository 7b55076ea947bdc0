/*
 * Streams an AI-generated summary of a note, or of the current selection, into the editor. An
 * availability check requires non-blank note text, and two labels are chosen by whether a
 * selection is non-empty. On execution the source text is read and a language value derived from
 * it, then a system prompt is built from encoded fragments with that value inserted. The caret is
 * moved to an insertion point and an opening marker written. Each streamed chunk is posted back
 * through the supplied synchronization context, and a closing marker is written once the stream
 * ends.
 */
using Ixlerio;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.SharedModels;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.___xxxxx_x_x_x_xx_x__;
using SelectionRange = Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
	/// <summary>
	/// The attribute tags the class with the string identifier "Notes.Summarize".
	/// </summary>
	[__xx__x_xx__xx_xxxx_xxx_("Notes.Summarize")]
	public class _x_x__xx___xxx__xxxxxx:__xx_xxxx_____xxxxxx___x
	{
		/// <summary>
		/// Available only when the base check passes and the note text read through the static
		/// accessor contains a non-whitespace character; empty or whitespace-only notes disable the
		/// command.
		/// </summary>
		public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
		{
			return base.__x__x_xxxxx_x_x__x____x(context) && !string.IsNullOrWhiteSpace(__x__xx__xxx_x_____x__x.__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_x__xx__x__xx_x_x____x_.___xxxxx_x_x_x_xx_x__._x__x____xxxxxxx_xxxxxx));
		}

		/// <summary>
		/// Returns one of two decoded strings, chosen by whether the static selection flag is false
		/// or true, passed through the same helper with 0 and false.
		/// </summary>
		public override string _xxx____xx___x_xx_xxxx_x(___x_x_x__x____x__xxxx__ context)
		{
			if(!_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
			{
				return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("¿kf\u007Fx"+
					"NC\0{S7/\"v\u000c\u0013\0\u0019\u001a"+
					"ðàêòÐÊØÖ", ""), 0, false);
			}
			return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("" +
				"", ">Ø²"+
					"\u0080S%\u0005"+
					"à,Æò"), 0, false);
		}
		/// <summary>
		/// Reverses a per-character XOR: the mask seed is the sum of the key's first four
		/// characters, and character i is XORed with (seed + 7*i) % 255. Because % binds tighter
		/// than ^, a seed of 300 gives mask 45 at index 0 and 52 at index 1. Applying it twice with
		/// the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (c + (i * 7)) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Same selection-dependent choice as the method above, but the helper receives 1 instead
		/// of 0.
		/// </summary>
		public override string _x_xxxx__x__xxx_____xx(___x_x_x__x____x__xxxx__ context)
		{
			if(!_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
			{
				return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ýª¡¾»\u008f\u008c"+
					"Á¸\u0092qi`4r]B[\\6\"(<."+
					"\u0008\u001a\u0010", "W^Ä"+
					"D¨"), 1, false);
			}
			return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "E<º5Ï6\\ãN"+
					")í\u001aÑ\"g"), 1, false);
		}

		public override string _x_xxxxx__x___x___x___x {
			get{ return Decode("öÓ®§°¶»È£\u009B\u008Ffy?KjK@UI+35\u00191\u0011\t", ""); }
		}

		/// <summary>
		/// Delegates to the base helper with a null argument and this class's stored member.
		/// </summary>
		public override void __x__xxx__x______x_x__x(_xx__x_x_x__xx__xxx___xx context)
		{
			__x__xxxx__xx___x___xx_x(context, null, _x___x_xx_xxxxx_x_xxx);
		}
		/// <summary>
		/// The order of steps matters: the source text and insertion point are fixed before the
		/// caret moves, and the caret moves before any text is inserted.
		/// </summary>
		protected override async System.Threading.Tasks.Task ___xxx_x_x_xxx____xxx___(_xx__x_x_x__xx__xxx___xx context, string argument, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx state = null)
		{
			SelectionRange selection = context._xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_;
			
			bool hasSelection = context._xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____;
			
			// The selected text is read from the selection's two range ends even when there is no
			// selection; it is used only if hasSelection is true.
			string selectedText = context._xxxx__xxx__xxxx_xx___xx._xx_xxx__xx__x_x_______x._xxxx__x_xx_x_xxx___(selection._x______x___x_x__x_x___x, selection.__x___x___x_x_xx_x_x____, false);
			string noteText = context.__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(context._x__x____xxxxxxx_xxxxxx);
			string sourceText = (hasSelection ? selectedText : noteText);
			// The awaited language value is computed from whichever text was chosen, so it
			// reflects the selection when one exists.
			string language = await _xx_xxx_x___x____x__x__x(sourceText);
			Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx position;
			if(hasSelection)
			{
				position = selection.__x___x___x_x_xx_x_x____;
			}
			else
			{
				// Without a selection, this context call runs before the insertion point is taken
				// from the static selection, so that position reflects its effect.
				context._xx_x__x_x_xxx_xxx___x();
				position = _x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____;
			}
			// The system prompt is concatenated from decoded fragments, with the language value
			// inserted at two places in the middle.
			string systemPrompt = Decode("©\u0098\u008B&lf~\u0002H^\u0017_6?:)\u0015\t\u0001\u0002]ðãóí\u0080ÏËÙÌ°ê¤«º\u0094\u009EÔ\u0088vg|ymOWQ\u001B6!5>,E\u0001\u0012\u0008êìàáó\u0084ÅÝÍ¥´àõ\u0098¬Ê¿·T'bp}H\nEPZf=&4\u000F\u0019\u0004W\u0011÷¬ôïÈÌÊÚÔª®¡ù\u0094\u008F\u008F\u0081Ü}dg>VB\u000EWY&$q(-\t\u001B\u001D\u001Fçí°à÷ÑÄ\u0093Î®è»¾¸Ä\u009E\u0081\u009Cs&\u0005", "v!Q\u0008¾pòk\u0097âÐ\u001FF\u0015ý9Àoy")
				+ Decode("Ó+ \u001E", "")
				+ Decode("\u0082¼\u0097\u0080ÈÙSmnr=PCW\u00194\"6!|\u0017\u0002\u0010\u000C_òåñ»×ÚÕÅ\u009Eµ¾¼¬\u0088\u008C\u008A\u0085Ý|cf:VA[^\u0011d?:<\u000EG\u001E\u0007\u0013çÿòý¿Ç\u008D×Ô¬ª¹¤»Å\u009F\u0086\u0097ohbn>REGRa\u0005.$6\0\u0004\u0005\u0017\u00A0ááçñÂÞÅÑÑ¡í½µÂ\u009D\u0098\u0092Þ`bxwM^YYYe 24\u0006\u001D\u000E\u0011\u0018¾«", "")
				+ language
				+ Decode("\u0080¿", "\u0011Á>\u009DAó ")
				+ Decode("D]Zt", "")
				+ Decode("PkLHVV(&*%gn", "Â¬ÐÖ")
				+ Decode("¤°ÎñÐ\u008CÞÏ²¼ï¤¸\u0097\u009B\u009D\u0097e(jn~H^AP6\"\",|\n\u0004Q\u000C\u0017ã\u00ADô", "")
				+ language
				+ Decode("j1t~HJAZ%,~]", "E5\"mËq%ç\u0080Ì$ó\u007F")
				+ Decode("", "")
				+ Decode("¢»°®", "÷\u001DA9³U")
				+ Decode("", "6ÒÉ$ðYÝ")
				+ Decode("\u009A\u009E\u0090¿¶ú\u0095\u0080\u008AÖÞ%o{{SILBX6k46\u000C\u000B\u0001\u0002\u0019çªóá¿Ç\u008DÇË£ªµ÷ª\u008AÌ\u0097\u009Flfdr>D\u000C{_ ,&8:HK\u0005\u0011åõëµ¿\u0083ÝÞÍÓ¢í¦¾\u0092\u009B\u0095\u0084\u009Bhy4zL\t\u000C_\u000F{`syBH\u0018\u0019\u0008èï²ëÅ×ÜÐÏ¦¤¥ø¾\u0088ÍÈ\u0093141yqB\rGTb&>yT", "")
				+ Decode("\u008B\u008DáÈ§é¤¿»ÅÆÓ\u0099jhbv}QIA\u001A''#:2\u0013\u000E\u0016Yâþ®ô¼ÐÚÐÛÚæ«»©Â\u009C\u009E\u0098\u008Cbhf~F\t\\^M1?}P", "")
				+ Decode("P¤Þáü\u0080ÓÆÐ\u009Cîê²°¾\u0094\u008C\u0097\u008Ffx1~pJA[L'-p5'E\rS\tñéìó½ÂÄÀ\u0099£¯«¶·\u0081\u0085\u0089Øln}ao\r ", "\\0t|¨e")
				+ Decode("\u0017a\u001D<3}\u0005K\u001C\u000Cíåëç¼ÅÅÝÔÐ±¨°û\u0080\u0090Ð\u0096Þu}uxG\tVXLe#!>\u0004\u001A\n\u0012]èâáíÓ\u0089¤", "ä\u007F!´ëÏQþ37C")
				+ Decode("'1MlC\r@S0,5w6\u001C\u001C\u001B\u001Fïû¯»°\u0089\u008BÔÖ²ç¯õ´\u008C\u0098\u0098\u0082oiztp\u0003XDTZhG", "Nr+\u001E°\u0006ÌjÅT,4")
				+ Decode("\u0002\u0016h7.r-\u0008\u0002NK\\àâðêþÅÙÑÉâ¯¿»²\u008A\u009B\u0096\u009E\"ki7\u007F\u0005_C[\"-o02\u0016K\u0010\u0015ïäåäéÌÞÔË\u0091Ì", "")
				+ Decode("2\u0006~AI0&%9:E\rS\rîúë¶êÍßÚ\u0099¡ç¾´µ\u0091Ê\u009E\u009E -.vtBXP[K#?'{\u0004\u0006\u0002W\u0017ñíÿóÂ\u0088ÛÓÅ°çòª\u0095\u0084\u0086Õ\u009Dw+8pTFB\\_id[", "")
				+ Decode("\u0017a\u001B:$/\u000B\u001E\u001C\u001D\u00A0æ®âóÑÎ\u0091ÏÖ²¥ôºÂ\u0099\u0091\u009E\u008C&br;V^_\u0017\u0014e/;;\u0013\t\u000C\u0002\u0018öø²ÿÏÕ\u008E×Ó¯®ñ¬º\u009E\u0099ØÛp\u007Frp?G^\u0014\u0011h+?;:OF]p", "Qh¶É\u009ADÊ")
				+ Decode("5?uXFI-<>3~\u0004L\u0004\u0015óì¯áôÐÃ\u0092Øà·¯¼®Ã\u0085\u0097Øto|py\u0003\0\u0011[W'?58\u0016\u000C\u0002\u0004^ããáºÈÜÎÚÔ§¢¨¼\u0084Ç\u008C\u009A\u0090`+f|XS\u0002\u0015O6)9x>\u0015M^Q¨àäöòÌÏ\u0093Û¯¬ï´²\u0088\u008FØÓ+&\u0005", "Dý\u000FÆ")
				+ Decode("ÂÖ®p~auTFK\u0016\\d<=+\u0004G\u0019\u001C\u0008ëªð¸ïÇÄÆ\u009B\u00AD¯ð·þ\u0087\u008D\u0090\u0091v`s|>FDRH +;3/\u0017K\u0014\u0016ò§çûðÊÄÔ\u0098Ü©©±÷Â\u009A\u0085\u0094\u0096&lg;B]X^Me% z\u0008\u0006\u0003\u001F\u0013á«ñöÄÂÎ\u009B¶", "k¢\u008DTåùÀ gy")
				+ Decode(";=bD@\u0019#(*0|\u0001\u0006\u001E\u001B\u0014õ¡´ë×Ý\u0090ÃÖ·©¶ú\u0081È\u008D\u0097\u009EnxzyJ\u0008L^\\6*1-\u0005\u0015\u001DU\u0013íªåðúÏß\u0094Ôµ§ð»·\u008B\u0089Ó\u009B`ffr>QDV\u001A1)=7:\u0016\n\u0002\u0011¬§úýù\u0083ÉÞÖË££\u00A0û\u0096\u0086Ð\u0084\u008Bt\u007F{nLM\u0010^Pe-s9\u000E\u000C\nV\u001Fèäñò\u0080ÈÀ\u0095È«¯ñ´¶\u0088\u0088Ô\u0099ff~o3\u0006Y\\^,i$?,\0\tS\u0017îúê¶ý\u0084ÉÓÚ«³§¶·Ã\u0089\u0099\u0099rfmayQY\u0011WQf9<>\u000B\u001BP\u0018\të¬ÿóÏÍ\u008FÔØ¨¤¥ù\u0094\u008F\u008BÕ\u009Fkef|NS\u000EASc9$*-\t\u0018\u001A\u001F¢àþ·ÿ\u0085ÏÜÞ¤è\u00ADº²\u0087\u0080Üó", "\u001F3_dù¤\u0019");
			// The user prompt is a decoded prefix followed by the raw source text.
			string userPrompt = Decode("¿\u0097\u0081u({y=w^_T!5'/9Y`{", "\u009D9+é") + sourceText;
			float temperature = 0.7f;
			// When the configured model kind is Human, the fixed Gpt_4o model is used; otherwise
			// the setting is mapped to a model name by the helper.
			string model = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.AiModelKind.Human ? OpenAI.ObjectModels.Models.Gpt_4o : _____x__x___x__x_x_x_x_.__xx___x_x_xxx_____xxx_x(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__);
			// Passing the same position as both ends collapses the selection, so the following
			// insertions land at that point instead of replacing selected text.
			context._xxxx__xxx__xxxx_xx___xx.__x_x_x__x_x_xx_xx____(position, position, false);
			bool done;
			// Writes a decoded opening marker before any streamed output.
			context._xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(Decode("jmCXQ\u0089\u0080", "\u000E\u001BóC"), out done, true);
			// The stream is consumed on a thread-pool task so the calling context is not blocked
			// while waiting for chunks.
			await System.Threading.Tasks.Task.Run((System.Func<System.Threading.Tasks.Task>)(
				async () =>
				{
					await foreach(string chunk in _____x__x___x__x_x_x_x_.____xx_xx_xxxx______x(systemPrompt, userPrompt, temperature, model))
					{
						// Cancellation is checked once per received chunk; throwing here ends the
						// awaited task with an exception, so the closing marker below is not
						// written.
						cancellationToken.ThrowIfCancellationRequested();
						// Each chunk is posted to the synchronization context, so the editor
						// insertion runs there instead of on the pool thread; Post returns without
						// waiting for that insertion.
						synchronizationContext.Post(_ =>
							{
								bool inserted;
								
								context._xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(chunk, out inserted, true);
							}
							,null);
					}
				}));
			// Written only after the stream completes normally, as the counterpart to the opening
			// marker.
			context._xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(Decode("ÆÙ÷ÌÅå", "\u0007{\u0008Bº"), out done, true);
		}
	}
}
