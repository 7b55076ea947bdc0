/*
 * A command registered under "Notes.Expand" that sends text to a chat model and streams the reply
 * back into the context. The availability check needs non-blank text from the context's source.
 * The two text getters switch on whether the current item has a note. The run method picks either
 * the note text or the editor text and awaits a helper on it. It then builds prompts around that
 * result, selects a model and temperature, and posts each streamed chunk to the caller's
 * synchronization context. Prompt and key strings are stored encoded and pass through Decode where
 * they are used.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx;
using Ixlerio;
using static OpenAI.ObjectModels.Models;


namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Notes.Expand")]
	public class ___xxx_x_x__x_x_xx__ : __x_x_x_xxx__xxxx__xxx_
	{
		/// <summary>
		/// Available only when the base check passes and the text read for the given key is not
		/// null, empty or whitespace; the &amp;&amp; short-circuits, so the text is not read when
		/// the base check fails.
		/// </summary>
		public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ target)
		{
			return
				base.__x__xxxx__x_xx__xxxx_x(target)
				&&
				!string.IsNullOrWhiteSpace
				(
					_xx___xxxxxxx__xx_xx_xx_._x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___
					(
						__x_x_xx_x___x__xxxxxx.___xxx__x_x_x_x_x_x_xx
						.__x__xx__x____x_xx___x_x
					)
				);
		}

		public override string _xx__xxxxxxx_x_xxxx____(_x___xx____xxx_x___xxx__ target)
		{
			// Chooses between two decoded keys using the same note flag the run method reads, so
			// the returned text follows which source will be sent; the 0 argument separates this
			// text from the sibling getter, which passes 1.
			if (__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx)
			{
				return _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ÖóÎÇÐÖÛè\u0083»¯\u0087\u009AÞ²\u0086vlz\u007FqL\\R]1%<4", "¶XÖ¯\u009F\u001C"), 0, false);
			}
			else
			{
				return _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "áÉ\u001A%íßØ±F\u0011Ý)G"), 0, false);
			}
		}

		public override string _x_xxx__x__x____xxx_xx_(_x___xx____xxx_x___xxx__ target)
		{
			if (__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx)
			{
				return _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("LypIJ\\]n\t!!9\u0010D4\0\u000FçãðÈÇÅÕÔÊ¬£½", ""), 1, false);
			}
			else
			{
				return _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "#%$\u0011nõÍ¢Ù"), 1, false);
			}
		}

		public override string ___xxx_x____xx_xxxxxx__x
		{
			get
			{
				return
					Decode("ÂçâûüÊÏ\u009C÷¯³«¦ò¦\u0092\u0081\u0099nc@zhF", "");
			}
		}

		public override void ___x_xx_x_xx_x_x_x_x_
		(
			____x_xx__xx____x__xxxx_ context
		)
		{
			_x____x_xxx____x_xx_xx
			(
				context,
				null,
				_____x_x__x____x_xxx__x
			);
		}


		protected override async Task
		__x_x__xxx_x_xxx_xxxxx__
		(
			____x_xx__xx____x__xxxx_ context,
			string input,
			CancellationToken cancellationToken,
			SynchronizationContext synchronizationContext,
			_x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x state = null
		)
		{
			// The note object and its flag come from the same context property and are read once
			// at the start, so every later step sees one consistent choice.
			_xx_xxxxxxxx__xxxx___xx.__x__x_xxxx____xxx____ thought = context.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x;
			bool hasNote = context.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx;

			string noteText = context.__x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x.___xxx_x_x_x___x_xxxx___
				(
					thought.__x_xxxxx_xxxxx___xx_xx,
					thought._x_x_x______xx____xxxx__,
					false
				);
			// Editor text is read even when the note text will be used, because both values are
			// computed before the conditional below picks one.
			string editorText = context._x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(context.__x__xx__x____x_xx___x_x);
			string sourceText = hasNote ? noteText : editorText;

			// The helper's result, not sourceText itself, is what goes into the system prompt;
			// sourceText goes into the user prompt.
			string notesContent = await _x_x_x__xx____x_xx_x_xx_(sourceText);

			// This context method is called only in the editor-text case, and only after the
			// helper has finished.
			if (!hasNote)
			{
				context._x_x______xxxxxx_______();
			}

			// The item is flagged Modified only when the check on the note's property passes;
			// otherwise its state is left unchanged.
			if (__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx__xxx_____x_x__xxx__x._xxx_x____xxxx_xxxx_xx__
				(
					__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_
				))
			{
				__x_x_xx_x___x__xxxxxx._xx___xx_x_____x_x_xx__x._xxxxxx_xxxxxx___xx__x_(_x___x_xxxx__xxx_xx_.Modified);
			}

			// The system prompt is a plain concatenation of decoded fragments with notesContent
			// spliced in among them; every fragment is decoded again on each run.
			string systemPrompt =
				Decode("Ixk\u0005MA_a)!v<\u0017\u0018\u001B\nôæàá¼×ÂÐÌ\u009F®¨¸«\u0091É\u0085\u0084\u009Bt~4~ZYQYZe9#5\u000FH\u001B\u001E\u0018íù²ôÁÕÅÑÓ´¤ñ¶°\u0092\u0088\u0087Õ#O}y}I_UO'i?9~\u0006\u0003\u001D\u0019èûê¶éÁÓÆ\u0095à³¼´²\u0090\u008C\u009E\u008Amn`r<J^\u0011QQ2\"t?\u0007\u001D\u0011\u001E\u0012àè³ÿÙØÃ×Ó¥¿»¶\u008E\u0094ÀÕ¸K+\\Vt\u0007BP](j%0:F\u001D\u0006\u0014ïùä·ñ×\u008CÔÏ¨¬ªº´\u008A\u008E\u0081Ùu`nb=]DG\u001E6\"n79\u0006\u0004Q\u0008\réûýÿÇÍ\u0090À×±¤ó®\u008EÈ\u009B\u009E\u0098%y`\u007FS\u0006%", "$hç\u009By4") +
				Decode("", "åÖ{õ¦") +
				Decode("\u0094¦½¾æÃ¾\u0099\u009D r}pn\u0003]XTSf=&4\u0014\0\u0014\u0012^üãæºÖÁÛÞ\u009D·¤¿¼À\u008E\u0080\u0085\u0089p+f|XS\u000ETR'j(7*F\u001A\u001D\u0017î©õïîÄÂ×\u009A´¸\u00A0¸ý\u008D\u009FÞÙqz``t@B\\^`&n83\u0011\u000FQ\u001C\u001Aòìý÷ÇÍ\u0090ÖÐ¡ì°µ\u008C\u0098\u009D\u0093\u0095`b`sWM\u000F@X68;6\u000EIN\"\u0014æþùýí\u0086ÄÀ\u009C±é±÷¸\u0080\u009BÓ\u0089ggdrpFI@\u0016a)!v(\n\u0004\0\u001Dåõëñ¼ÏÃÂÌ\u0093æ¢¦û\u0083\u0087Ð\u0092\u0090rdf~\u0002G_C[il!?\u0015\t\u0006\u0018]ðã÷¹ÏÕÇÒÕ\u00AD«½øº\u0095\u009E\u0091\u0095`o1owOAQ\u001B'%151\u0017\r\u0007\u0013ïï¡\u009C", "") +
				Decode("", "") +
				Decode("i@U'/=11\u0003\u001ENq", "¡È´\u000FvmPh¨±") +
				Decode("dp\u000E1\u0010L\u001E\u000Fòü¯äø×ÛÝ×¤ç«\u00AD¿\u008F\u009F\u0082\u0091vbbl<JD\u0011LW#m4", "") +
				notesContent +
				Decode("", "ã\u0094º\u000Ev") +
				Decode("NG\\r", "Ê:bû^Ó\u000EálÖs\u0091sÙo-«") +
				Decode("", "") +
				Decode("\t\u000BgJ%g:=9CIQ\u001B\u0017çÿõøÖÌÂ\u0097Øª\u00A0¿µ\u0096\u008D\u008BÖ\u009F|,r:RXNUXd?=y\u0004\u0002\0\u001A\u0008æªð¸×ÃÌÐÒ¬®ü÷©\u008D\u0089\u0081\u009F\"*0`qP@W\u001A3-?$8\u0017\u000E\u001C\r\u00A0æàµ\u00A0Ë\u009B\u008F\u0094\u009Fåîô¬\u008D\u009C\u009C\u0093ÞthdiGZUYJe-=z]\0]H]ååö¹ÓÈ\u008EÚÒíÀ", "5ào\u009Ed¾@") +
				Decode("\r\u0007{FYc>9=\u007FLM\u0017\u0013ãûñôêÀÞ\u0093Ü®¤£¹ª\u0081\u008FÒ\u009Bx(n6nTJQ\\`!!'|\u0016\u0004\u001E\n\u001Bãÿñÿ\u0082ÅÙÄÊ¶âÙ", "ÝY\u009FI,\u00972") +
				Decode("", "©9;U÷Y\u0086Ý\u0088¾¦¼\u0082,A") +
				Decode("øü¶\u0099\u0094Øa'``qAOC\u0018Y)!84\u0015\u000C\u0014W\u001Cü¬òºÒØÎÕØä\u00AD½«À\u0088\u009C\u0091\u0099vnv9LN]AOm@", "ì\\\u0098ó45~s") +
				Decode("\u008A\u008EàÏ¦ê¥°\u00AD\u0083\u0088Ô\u0093zzy}qU\r\u0019\u0016oi68,E\rS\u0012îúæìòÊßÓÕàµ»¹¹Íà", "8Uì-pç\u000C\u0089Ò$") +
				Decode("¼¸ÊÕÈ\u0094Ïª¬ðéþ\u0086\u0084\u0092\u0088cjdrl\u0005J\\V-'839D\t\u000BYá§ýåýÀÏ\u0091ÞÐ´í¶·\u008D\u008A\u009B\u0086\u008Biyqh\u000C#", "îóiE\u0003AH.#\u001E") +
				Decode("´\u0080ôÛÇÎ¬¿¿¼ÿ\u0087Í\u0083\u0094qn1ovRE\u0014Zb91>,E\u0003\u0015Z«¨ìþüÖÊÑÍ¥µ½õº\u008C\u0098Ñ\u0091tfb|\u007F\u0003^T@Kjm'.\u0001\u0001P\u0016\r¥¦úîÀÄÆÕ\u0097êÁ", "É'gA\u0080Ý_ÇBíÛ\u009C1\u0014") +
				Decode("\u0002\u0016n19 6\u0015\t\nU\u001D£ýþêû\u0086ÚÝÏªé±÷®\u0084\u0085\u0081Úmo0ciJ\u000C\u0019\u001A\" .$<\u0007\u001F\u0017\u000Bó§èúî\u0083ÈÞÔÛæ¹±£\u0096ÅÐ\u0084\u008Bee4zQ\t\u001A\u001D\\* 7pKFe", "") +
				Decode("EO%\u0008öùýìÎÃ\u008EÔ\u009C´¥£¼ÿ\u0091\u0084\u0080\u0093#k1h~O_\u0014T$i$?,\0\tSP¡ëç÷ïÅÈÆÜ²´î³³\u0091Ê\u0098\u008CakgvuYOU\u0018])!0{\u0016\u000C\u0008\u0003R¥ÿæùÉ\u0088ÎÅ\u009Dîáø°\u0094\u0086\u0082\u009C\u009F$j|}\0EAYXi`{vU", "") +
				Decode("ª®ÆéÑØÞÍÑ¢íµû\u0095\u0086\u0082\u0093Þqd`s\u0002H\u0010G_,>s5\u0007H\u000FV\u001FåèùíÉÄÅ\u0095ß««£¹¼\u0092\u0088\u0086\u0088#l~j?OCXR,,p41\u0001\t_Zòýìþ½ÅØ\u0092Ù´¯§¦ü\u008A\u0099Ñ\u0091nkg{y\u0003I^\\Z&c^", "l ï\u000B") +
				Decode("ïé\u0096¸¬Å\u008F\u009C\u009Eg)r{qFG@\u0016a8:\"}\u0010\u0003\0\u001Cå§îµþÂÉÚÌÖ¥¦ô¸\u008A\u0088\u0082\u0096\u009Drhfh\u0002F^\u0017J-):(A\u0007\u0018\u0018]èâüü\u0080ÆÌÚÊ¦ê¥°ºÆ\u009D\u0095\u0089bmcyoN\u0001\u0014O*,p41\u000B\u0018\u0016\u0014õ¨ûù½×ÞÀË¯²\u00A0±ü\u008A\u0084Ñ\u0099 daqy\u0003H]W\\-m;5B\u001D\u0018\u0012^éåýÿ\u0081ÊÊÚÒ³çò\u00AD\u0088\u0082\u0080Õ\u0088lyw|\0JAGYc*q:>\u0005\u0006\0\u0012áâ°ôöÄÞÒÙµ\u00AD½¥ý\u008B\u0085Ò\u008Dimfd=K\\\\\u0019,. 0|\u0001\u000F\u001D\u0017\u0008¦ùüþ\u0082ÊßÙÊ\u00A0¢§ú\u0095\u0087Ï\u0085\u0088w~|oOL\u000F_Sd*r:\u000F\u0003\u000BU\u001Eïåòó±¬", "SZû\u0019\u008D");

			string userPrompt = Decode("ðÎÊÍà¡¡§ü¦\u0086\u0090\u009AouoauLD\u000B25", "") + sourceText;

			float temperature = 0.7f;
			// The Default setting maps to the Gpt_4o constant from the statically imported model
			// list; any other setting is converted by a method on the same class that streams the
			// reply.
			string model = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.____x_xxxx_xxxx___xx____ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx__x_x_x_x__x__xxx_x.Default ? Gpt_4o : _xxx__xx_x_xx__x__x._x__x_x___xx__xxxxxx(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.____x_xxxx_xxxx___xx____);

			// Task.Run moves consumption of the stream off the calling thread, and awaiting it
			// lets exceptions, including the cancellation below, reach the caller.
			await Task.Run(async delegate
			{
				await foreach (var chunk in _xxx__xx_x_xx__x__x.___xxxx__xxx_xx_____xxx_
				(
					systemPrompt,
					userPrompt,
					temperature,
					model
				))
				{
					// Cancellation is checked once per chunk, so a request made during a slow wait
					// takes effect only when the next chunk arrives; the throw ends the loop and
					// the awaited task.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues each update on the captured context without waiting for it, so
					// the loop keeps reading while the context applies chunks;
					// synchronizationContext must not be null here.
					synchronizationContext.Post(_ =>
					{
						context.__x____x____xx__x_xxx__._x___xxxx_xx___x_xxx__(chunk, out _, true);
					},
					null);
				}
			});
		}

		/// <summary>
		/// Reverses a per-character XOR. The seed is the sum of the key's first four chars, wrapped
		/// to 16 bits by the char cast. Character i is XORed with (seed + 7*i) mod 255, because %
		/// binds tighter than ^. For a seed of 300, index 2 uses (300 + 14) % 255 = 59. Applying
		/// the method twice with the same key returns the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] +
				 key[1] +
				 key[2] +
				 key[3]);

			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return
				new string(chars);
		}
	}
}
