/*
 * Implements an action that sends a note's text, or only the selected part of it, to an OpenAI
 * chat model and streams the reply back into the editor. A can-run check requires both the base
 * rule and non-blank note text. The title and type strings depend on whether a selection exists.
 * The run method picks the source text, builds a prompt and a system message around it, and picks
 * a model from a setting. It then reads the streamed reply on a worker task and posts each chunk
 * to the caller's synchronization context for insertion. Fixed strings are stored XOR-encoded and
 * rebuilt by DecodeString when used.
 */
using WelreLio;
using Ixlerio;
using System;
using System.Threading.Tasks;
using Ixlerio.____x_x___x____xx____x__;
using System.Threading;
using OpenAI.ObjectModels;
using WelreLio.___xx_x_x_x____xxxxx_;
using _____x__x_______x_x_x_;
using ____x___x_x____xx___x____x;
using ___x___x_xx__x__x_xx;
using ____x___xx_x__x_____x__;
using ____x____xx_x_xx__xxxx;
using ___xx___xxx_x_;
using _xx_xxxx_xxx___xx__x;
using Xwt;
using WelreLio.SkiaCommon;
using __x_x_____xxx__xxxxx___;
using _x__xxxx__x_______x_;
using _x_x__x_x_x___xx_;
using ___x_x_x___xxxxx___;
using _x__x__________x;
using __x_x__xxxx_xx_xx__x__;
using ___x__x___xxx__xxxx_____;
using WelreLio._xxxxxx___x_x_x___x_;
using _x_x_xxx__xx___xx__x;
using ____x__xxx__x_x__x;
using _xxxxx__xx_x_xx__x_____;
using _x__xx__xx______xxx__;
using _x_x___x_x___xxx__xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using __x_x_x_x____x____x_x___;
using ___x___xx__xx___x_x____;
using ___x_xx_x_x_xxx__xxx__;
using ___x_xx_x_x__x__xx__xx;
using ___x_xx_xxxx__x_xxxx;
using ___x_xxxx_xxx_xxxx___;
using ___x___xx_xx__x_x__xxxx;
using ___xx_xxxxx__xx_xxx___x_;
using ___x_____xx__xx___x_xx;
using ___x__xxxx__xxx__x___;
using ___x___x_xx_x_____x__x;
using ___xxxx____xx____xx_;
using ____x____xxx__x___xxx;
using ___x____xx___xx_xx_xx___x;
using ___x___xx_xxx_x____x_x;
using ___x____x___x_x;
using ___xx___x_x__x__xxx_;
using ____xx__x___xxx____x_;
using ___x__x_x___x___x_x___x_;
using ____x___x_x___x__x_x_;
using ____x_x_x_xx__xx_xxx__;
using __x_x__x__x_xxxx___;
using __x_x__xx_______xx;
using __x_xx_x__x_x_x_xx_xxx__;
using __x_x_x_xxx_xxx_xx__xx_;
using __x_x__x__xxxx___x___;
using ____xx_x__xx___x_x___x;
using __x_xx___x___xx___x;
using ___xxx_xxx_x___x___x_x_;
using ___xx___x___x_xxxx__;
using __x_x_x_x___x__x___x__;
using _______x_x_x__x_x_xxxx_x;
using ____xxxx_x_x_xx_xx__;
using _______xx_xxx__x_____;
using __xx___x_xx_x_xx___xx_;
using __x__xxxx_x_x_____xxx_x_;
using _______xxxx__x_xxx_x_xx_;
using _______xxx___xxx_xx_xxxx__;
using _______xx_x__xxx_x_x_x____;
using ________xxx__x___x_x__x___;
using _______x_____x__x_xx_x___;
using ______xx_x__xx_x_x____;
using ______x____xxxx___xxx__;
using ____________x__xxx_x__ ;
using ________x_xxx__x_x__x___;
using __________x__________x__x;
using _x__________________x_;
using ________x_x____x___x_xx_;
using _______xx_x_x___xx__;
using _____xxxxx________xx;
using ___x____x______xx__;
using ___________x_x_______;
using __________________x_x_;
using ____x____x__x______xx_;
using _____x__x_x___x_x_x___;
using _____xxx___xx____x___x__;
using _______x_x_x______x_x_;
using __x____xx__x__x_xx____x_;
using _______x_x___x_______;
using ___x_____________x___x_;
using _______x___x__x_____x;
using _______x_x___x______x__;
using ______xxx_x__x___x_x;
using ___x_____x__x_x__;
using ____x_xx__x_xx_x_x_;
using ____x_________x_x__;
using ____x________x__x__;
using __x________x___x__;
using ______x_x_x___x__x___xx;
using _______x___x_xx______x;
using ______xx_x___x__xx_xx__;
using _____xx_xx_xxx___x__xx_x_;
using ___x_x___x___x__x___x_;
using ___x____xx__x_x___x__;
using __x___x____x__x_x_x__;
using ________x___x______x__;
using _x____xx_____x_xxxx_;
using ______x_x______xx___;
using ____x_____xxx_x_x_x_;
using ____x___xxx_x_x__x___x__;
using ____x______xxxxx_x_;
using _____x_xx_____x__x_;
using ____xxxx__x___xxx_x;
using ____x___x_x_x_____x_x___;
using ____x_x__x______x__;
using ___x_xx_x_x_____x_;
using ______xxx_xx___xx__;
using __________xx__xx____;
using __________x___xxx___;
using __x_x___x_xx_x___;
using __xx_____x______x___x;
using __x______xx_x_x____x_;
using __x_x_________x;
using __x_xxx_xx___x_x__;
using __x____x_____x_x____x_;
using __x______x____x____x;
using __x__________xx_x__;
using __x__x_x_x_xxx____xx_;
using __________x_x___x___;
using __________x_xx___x____;
using _________x___xxxx_xx_xx;
using ___x_x__x___xx___x________;
using __________xxx___xx__;
using _xx__x___xx__x_x__;
using _________xxxx___x____x;
using _____x___x______x_x__;
using ______x____xx__x_xx______;
using _____xx_x_____xxx_xx_xxx;
using _____x_x_xxx_x__x_xx_x_;
using _____x__xxx___xx__x_x_x;
using _____xxx_xx___xx____;
using ______xx__x_______x__;
using _________x___x__x_x_;
using ______xxx_x___x_xx__;
using _xxxxx___xx___x_x___;
using ______xx_xx__x__x_x__x;
using ______x__x__x___xxx_x__;
using __________x___xx___x__;
using _______xxxx_x__x_x_x____;
using ________xx__x___x_x_;
using ________________xxx_;
using _________x__x_x___xx_x_;
using ________x__x___x__xx______;
using ________x___xxx_x_x__x__;
using _______x____x_x__xx____;
using ________xx_______xx___;
using _e___________x__xxxxx;
using ______xx_x_x_x__x_x_;
using ______xx_x_x____xx___;
using ______x_xx______xx__;
using ___x___________x__x;
using _________x_x_x__;
using __________x__x___xx_;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	/// <summary>
	/// The action class is tagged with the identifier "Notes.Correct". All of its members are
	/// overrides except the private DecodeString helper.
	/// </summary>
	[_xxxxx__xx_x_xx__x_____("Notes.Correct")]
	public class CorrectNotesAction : _x_xxxx_xx_x_x_xx_x_xx
	{
		/// <summary>
		/// Returns true only when the base check passes and the note text read through the static
		/// lookup is not null, empty or whitespace. A blank note gives the request nothing to work
		/// on.
		/// </summary>
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x target)
		{
			var canRun = base.__x___xxxxxxx_xxx___(target);
			// Returning early skips the text lookup whenever the base rule already refuses the
			// target.
			if (!canRun) return false;
			return !string.IsNullOrWhiteSpace(_____x____xx_x_xx__xxxx._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xx_x_xxx_x_xx____x____));
		}

		/// <summary>
		/// Picks a translated title from the same selection flag that the run method reads as
		/// hasSelection, here taken from the static instance. With no selection the default title
		/// is used; otherwise the correct-text title is used.
		/// </summary>
		public override string ____xx___x_xxx_xx__x_(_xxxx_xx_xx_xx___x_x target)
		{
			if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Translations.AIAction_Correct_DefaultTitle(), 0, false);
			else
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Translations.AIAction_Title_CorrectText, 0, false);
		}

		/// <summary>
		/// Works like the title method with the same flag: without a selection it passes an encoded
		/// fallback string to GetText, and otherwise it passes the translated note type.
		/// </summary>
		public override string _x___xxx____x_xx___xxx_x(_xxxx_xx_xx_xx___x_x target)
		{
			if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("Fc~w@FK\u0018s+?7*N$\u0001\u0007\u000EæéåÖðÒÈ", "¡\u0016vÖKGò\u009EÕ{Þ\r£3E<."), 1, false);
			else
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Translations.AIAction_Correct_Type_Note, 1, false);
		}

		/// <summary>
		/// Rebuilt from its encoded form on every get, so each read allocates a new string.
		/// </summary>
		public override string _x_xxxx_x___x_x____x_xx
		{
			get
			{
				return DecodeString("ÿ¬§¼¹±\u0082Ãº\u0094wob6\\I_F^!=\u001E8*\0", "4Ný<#ÅÜ");
			}
		}

		/// <summary>
		/// Forwards two members of this action, with null between them, to the inherited helper.
		/// The arguments are passed in that fixed order.
		/// </summary>
		public override void __xx_xxx__x_____xx_x___(_x____xxxxx__xxx____xxx context)
		{
			_xx_xx__x_x_x_xxxx_x__x(_____x____xx_x_xx__xxxx, null, __xxx_xxx___xxxx_x_x__x);
		}

		/// <summary>
		/// Runs the request. The source text is the selection when one exists and the whole note
		/// otherwise. The returned task completes after the last streamed chunk has been posted,
		/// not necessarily after it has been applied. syncContext must not be null, because every
		/// chunk is handed to its Post method.
		/// </summary>
		protected async override System.Threading.Tasks.Task _x__x_xxxx_xx____x___xx(_x____xxxxx__xxx____xxx context, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x options = null)
		{
			// The selection's two range values are used below to cut the selected text out of the
			// editor content.
			Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____ selection = context.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_;
			var hasSelection = context.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
			// This is read even when nothing is selected; the ternary below then discards it in
			// favour of the note text.
			string selectedText = context.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(selection._____xx_xxxxx__x_xxx, selection._xxx_x______x_x__x_x__, false);
			string noteText = context._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(context._xx_x_xxx_x_xx____x____);
			string sourceText = hasSelection ? selectedText : noteText;
			// Derived from the chosen source text and awaited before any context change, so it
			// reflects the text as it was when the action started.
			string textInfo = await __x_x_x_xx_x__xxx____xx_(sourceText);
			// Runs only in the whole-note case. It is called after both texts have been read, so
			// changing this order would alter what the prompt is built from.
			if (!hasSelection)
				context.___xxx___x__x___xxxx__();
			// When the check on the static instance's selection data passes, Notes is passed to a
			// method on that same instance before any text is streamed.
			if (_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx.____xx___xx_x_xxx___xx__.__xx_x___xxx_____x___xx(_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___))
				_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx.__xxxxxx___x_xx__x_x(Ixlerio.____xx_x_xxxx_x_xxx__x_.Notes);
			// The prompt is a fixed sequence of translated and encoded pieces, with textInfo
			// placed in the middle. Reordering the pieces changes the request sent to the model.
			string prompt = Translations.AIAction_Correct_Prompt_1()
				+ DecodeString("K@Yq", "Ó\u0092\u0092màª\\\u00A0Ó")
				+ DecodeString("Õéüý§\u0084ÿÚÜà²½°®Ã\u009D\u0098\u0094l'~gsUCU]\u001F?\"!{\u0015\0\u0004\u001F^öãþÿ\u0081ÜÊÎÉèë³·\u0084Ç\u0097\u009A\u0089$|{uL\u0007MZN1/2,p\u000F\0\u0004\tíÿõ·êÍÉ\u0093É±\u00AD£º´\u008A\u008CÒ\u0098ol/qoEF_X2g';|\n\u001E_r", "o Ó\u001EÆ)")
				+ DecodeString("¯¤½\u009D", "-ø\u0092É~[LF\u001C")
				+ Translations.AIAction_Correct_Prompt_5()
				+ DecodeString("\u008D\u0087÷ÚÉã§¤««Æ\u009F\u0091\u0088se\u007F|?CUWW7:9!;\t\u0015S\u0013ï¨ûþø\u0084Ë", "m\u0012kµopYsS\u00A0Ï")
				+ textInfo
				+ DecodeString("\tP\u001B\u001FëëæûÆÍ\u0081¼", "Ê©d\u0090\u00084\"ms\"Iá")
				+ DecodeString("GQ*\u001AõýûõÆ\u0089ßÙÒ¼ì¤³\u0095\u0080Ï\u0082\u0095`,puSZJUI!/r-\u0005\u001F\u001A[\\Çå±öðÒ\u008DÙÞ¬½¹¸°Å\u009F\u009C\u0097g}x~pB\u000C_S*-o6\u001E\u000B\u0019\0\u001Cãóëñ¼×ÏÉÌ\u0085¦í½µÂ\u0090\u009F\u0082\u008C&\u007FqhRF^D[kF", "n\u008C\u0098Ö")
				+ Translations.AIAction_Correct_Prompt_18()
				+ Translations.AIAction_Correct_Prompt_19()
				+ DecodeString("km\u0001(\u0007I\u0004\u001F\u001B¥¯³ùÉÉÝ×Þ°®\u00A0ù\u0086\u0088\u0082\u0099\u0093snv9B^\u000ET\u001C0:0;:F\u0019\u001B[æìþøêÀ\u008CÒ\u009A\u0089\u00AD®²´\u008A\u008CÞÙv`jdx\u0004\u0008\u0012N/2\"1|\u0011\u000F\u0001\n\u001Aõèúï\u0082ÈÞ\u0097\u0082\u00ADýíöÁËÌÖ\u008Ajy\u007F~\u0001ZJFO!877\u0014G\u000F\u001B\\¿â£¦¿ÇÃÐ\u009B±¦ð¸°Ëæ", "iòM\u009CÚj\u00A0")
				+ DecodeString("Z^ÐÿöºÕÀÊ\u0096\u0097ä¨º¸\u0092\u0086\u008D\u0081\u0099v+tvLKABY'j3!\u007F\u0007M\u0007\u000Bãêõ·øÊÞ\u0093Ï¯§½²¸\u0096\u008E\u0096Ùma|bn\n!", "Ø7;,\u0017WÅ")
				+ DecodeString("\u001B\u001D\u001187y\u0014\u000F\u000BUQ£éùùíÇÎÀÞ°é¶¸²\u0089\u0083\u0084\u009Ff)rn>D\u000C@J +*v;\u000B\u0019R\u001AèâíþþÌÒ\u0091ÔÖµ¹§õè", "8Ør²3EJ\u0092÷¼Æ")
				+ DecodeString("[]Ñø÷¹Á\u0087ÀÀÑ¡¯£ø¹\u0089\u0081\u0098\u0094tou8}_\rU\u001B1914;E\n\u001C\u0008¡çýòøÖÎÖ\u0099¬®½¡¯Íà", "¡Ïá#±Ó\u008E·O")
				+ DecodeString("Ö#_b}?REF^'i8..\r\t\u001D\t¡¥¢»½ÂÄÀ\u0099¡ç¦º®\u008A\u0090\u009E\u0096tfb5nVFT\u00165", "tö4\\ý")
				+ DecodeString("~z4\u001B\nV\tìî²§\u0080ÄÆÔÎ¢©¥½\u00ADÆ\u008B\u009B\u0097oef}{\u0006OM\u001B#i#'?\u0006\tS\u001Cîú¯ôñËÈÙÈµ¨º°¯Íà", "\u0012Ã\u0019dwi2ù¯")
				+ DecodeString("AS)ôúýùèÊÏ\u0092Øà°¡§¸Ã\u009D\u0098\u008Ch'o5lBCC\u0018P m~{\u0001\u0001\u0011\u0005\u001FæøöèÒ\u0088ÉÙÏä¢¦¸\u008C\u008E\u008DÕ\u0088asf5\0T[VTc+\"xu\u000F\u0019\u0015\u0017ëêº¹\u0094", "\\Ä¿\u008B×A\u0084É\tþ")
				+ DecodeString("BV.ñùàöÕÉÊ\u0095Ýã½¾ª»Æ\u009A\u009D\u008Fk*p8oGDF\u001B-/p#)\nLYZâàîäüÇß×Ë³ç¨º®Ã\u0088\u009E\u0094d'zpdW\u0006\u0011KJ%%t:\u0011IZ]\u001Cêà÷°\u008B\u0086¥", "À\u008B/óÓ5þ,o")
				+ DecodeString("ÇÑ«uu|ziMN\u0011Y\u001F1\"&?B\u001E\u0019\u0003\u0016¥í³êÀÁÝ\u0096Ò¢ë¦±\u0092\u0082\u008BÕÖ$hzxRFMAY19q>0\u0014M\u001D\u000Fãåùô÷ßÉ×\u009A£§£²ý\u0090\u008E\u008A\u008D-(|c~L\u000BSJ`md\u007F5\u0017\u000B\u001D\u0011\u001C¦ìúÿ\u0082ËßÛÚïæùôë", ",\u0010\u0004ª")
				+ DecodeString("«\u00ADÇîÐÛßÂÐ¡ì²ú\u0096\u0087\u009D\u0092Ýregr\u0001I\u000FF\\-9r6\u0006G\u000EU\u001EâéúìöÅÆ\u0094Øª¨¢¶½\u0091\u0089\u0081\u0089\"o\u007Fe>LB_S/-o52\0\u000E^Yóòíý¼ÂÙ\u0091ØË®¤§û\u008B\u009AÐ\u009E\u0090jdz~\u0002J_S[%bY", "EÁþ\u0080\u0088s¨ÂB©")
				+ DecodeString("ÀÔ½lx1{pBH\u0014Y.&3<-IL\u0003\u000Fõ¨ûþïÁÎ\u0092Ùà¥¯¶·\u0097\u0083\u0092\u0093 dftnBIE]M5m;5B\u001D\u0018\u0012\u0017÷¬üíÏ\u0088ÃßÓ¡ë³»\u008F\u0091\u008BÕ\u0088ln2iAUORN\":9t\u007F\u0012\u0005\u0011[áæþãûËØ\u0093Î®è¼£¯\u0096\u0084\u0087\u0097e(fx=E\u000BQV$\"n70\u000C\t\u001AX\u0010è\u00ADàóÇ\u0089ÜÞÐ\u00A0ì±¿\u008D\u0087\u0098ÚÝqdvt\u0001\\GDX!k?6\u0012\u0002N\u0015\\áëòóëÏÎß\u009B¡¡±¥¿\u0086\u0098\u0096\u0088q)\u007Fy>QDVS3h !3D\u0007\u001B\u0017å§ìððÌÝ\u0091Ì×£í·´\u008C\u009D\u0095\u0099\u008A&y{;Q\\BEQ0\"7z\u0008\u0006O\u0017]çäöü\u0080ÅÂÚß¨äÛ", "äf¾ãÃ3\u009D«}q\u000Bé");
			// The full source text goes into the system message between two translated pieces,
			// while the prompt carries only the derived textInfo.
			string systemMessage = Translations.AIAction_Correct_SysMsg() + sourceText + Translations.AIAction_Correct_SysMsg_1();
			// The same sampling temperature is used for every model choice.
			float temperature = 0.7f;
			// The Expert setting always maps to Gpt_4o. Every other setting value is passed to the
			// helper that maps it to a model name.
			string model = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___ == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__xx_x___xx____x_x_x_.Expert ? OpenAI.ObjectModels.Models.Gpt_4o : _xxxx__xx_x_x__xxx_____x.__xx__x_x_xxx__xx_xxx_(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___);
			// The streaming loop runs on a thread-pool task so that waiting for chunks does not
			// block the caller's context.
			await Task.Run(async () =>
			{
				await foreach (var chunk in _xxxx__xx_x_x__xxx_____x.___x_____xxxx___x__x_xx_(prompt, systemMessage, temperature, model))
				{
					// Cancellation is checked only after a chunk arrives, so a cancel takes effect
					// on the next chunk. Chunks already posted are still inserted, and the
					// exception surfaces through the awaited Task.Run.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues the insert on the captured context without waiting for it,
					// because the editor is updated from there and not from the worker thread.
					syncContext.Post((state) =>
					{
						// Each chunk is inserted as it arrives. The out result is discarded, so
						// the loop never checks whether an insert succeeded.
						context.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(chunk, out _, true);
					}, null);
				}
			});
		}

		/// <summary>
		/// XORs each character of text with a key stream. Applying it again with the same key
		/// restores the input, since XOR is its own inverse. Only the first four characters of key
		/// are used, and a key shorter than four characters throws IndexOutOfRangeException.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			// The sum of four character codes is cast to char, so it wraps modulo 65536.
			// Characters beyond the fourth do not affect the seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				// % binds tighter than ^, so each character is XORed with (seed + index*7) % 255.
				// For example, with seed 100, index 0 uses 100, index 1 uses 107, and index 30
				// uses 310 % 255 = 55.
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

	}
}
