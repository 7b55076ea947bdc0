/*
 * Rewrites a note's text, or only the selected part of it, by streaming a chat model's reply back
 * into the editor view. The entry point opens a multiline prompt window centred on the mouse
 * pointer, and a non-blank instruction from it is passed to an inherited method along with the
 * view. The overridden async method picks the source text, builds a system prompt around a value
 * awaited from that text, chooses the model, and writes each streamed chunk back through the
 * supplied SynchronizationContext. Every fixed string in the class is produced at run time by
 * Decode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using CalsaVia;
using CalsaVia.AI;
using OpenAI;
using OpenAI.Managers;
using WelreLio._xx__x__x_x__xxxxxx_x_x;
using WelreLio.__x____xx__xxxx_x__x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__;

[_xxxxx__xx_x_xx__x_____("Notes.Rewrite")]
public class RewriteNotePlugin : _x_xxxx_xx_x_x_xx_x_xx
{
	public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
	{
		// Requires the base check to pass and the note text, read the same way the async method
		// reads it, to be non-blank, so an empty note never offers the action.
		return base.__x___xxxxxxx_xxx___(context) && !string.IsNullOrWhiteSpace(_____x____xx_x_xx__xxxx._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x._xx_x_xxx_x_xx____x____));
	}

	public override string ____xx___x_xxx_xx__x_(_xxxx_xx_xx_xx___x_x context)
	{
		// The same boolean decides the text in this member and the next, so both describe the same
		// case, with or without a selection.
		if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
		{
			return _xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "IØgÏv\u0099Ã%&"), 0, false);
		}
		return _xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "O\u0010\u0005yËb<$Æàì"), 0, false);
	}

	public override string _x___xxx____x_xx___xxx_x(_xxxx_xx_xx_xx___x_x context)
	{
		if (!_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
		{
			return _xxx__x__x__x_x_xx_x_x__.GetText(Decode("èÝÔ\u00AD¦\u00A0±ò\u00AD\u0085\u0085\u009Ds)\\pkQCE]q)91", "Gu:´ºmìxN§"), 1, false);
		}
		return _xxx__x__x__x_x_xx_x_x__.GetText(Decode("\\I@YZ,-~\u00191\u0011\t\0TÓíøäôÐÎáÜ¬¢\u00AD¡µ\u008C\u0084", ""), 1, false);
	}

	public override string _x_xxxx_x___x_x____x_xx
	{
		get
		{
			return Decode("ü©\u00A0¹º\u008C\u008DÞ¹\u0091rhg5pLGEW1)\u001D5\u0015\r", "}hkn\u000F»¯ö}É");
		}
	}

	public override void __xx_xxx__x_____xx_x___(_x____xxxxx__xxx____xxx view)
	{
		// OnPromptEntered is the window's callback, so the rest of the work starts only once the
		// user submits text in this window.
		_x__xxx_x_____________ promptWindow = new _x__xxx_x_____________(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_, OnPromptEntered, Ixlerio._x____xx__x__xx_xxx_xxx.Multiline, 16.0, "", _xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "Ís.Ü®ïCQ©L"), 0, false), 1024);
		// Shifting by half the window size puts its centre on the pointer; for example, a 400 by
		// 200 window with the pointer at (900, 500) is placed at (700, 400).
		Point mouseLocation = Desktop.MouseLocation;
		mouseLocation.X -= promptWindow.Width / 2.0;
		mouseLocation.Y -= promptWindow.Height / 2.0;
		promptWindow.Location = mouseLocation;
		promptWindow.Show();
	}

	public void OnPromptEntered(string instruction)
	{
		// Blank or whitespace-only input is dropped silently, so the inherited method never
		// receives an empty instruction.
		if (!string.IsNullOrWhiteSpace(instruction))
		{
			_xx_xx__x_x_x_xxxx_x__x(_____x____xx_x_xx__xxxx, instruction, __xxx_xxx___xxxx_x_x__x);
		}
	}

	protected override async Task _x__x_xxxx_xx____x___xx(_x____xxxxx__xxx____xxx view, string instruction, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x status = null)
	{
		// With a selection only its text is rewritten; without one the whole note is the source.
		var selection = view.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_;
		bool hasSelection = view.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
		string selectedText = view.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(selection._____xx_xxxxx__x_xxx, selection._xxx_x______x_x__x_x__, false);
		string noteText = view._x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(view._xx_x_xxx_x_xx____x____);
		string sourceText = (hasSelection ? selectedText : noteText);
		// The awaited value comes from the chosen source text and is spliced into the middle of
		// the system prompt, so it must finish before the prompt is built.
		string id = await __x_x_x_xx_x__xxx____xx_(sourceText);
		// Runs only when the whole note is the source, and before any chunk is written.
		if (!hasSelection)
		{
			view.___xxx___x__x___xxxx__();
		}
		if (_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx.____xx___xx_x_xxx___xx__.__xx_x___xxx_____x___xx(_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___))
		{
			_xx__x____xx____xxxxxx._x_xxx_____xx___xx__xx.__xxxxxx___x_xx__x_x(Ixlerio.____xx_x_xxxx_x_xxx__x_._xx____x_xxxxx__x_x__);
		}
		string systemPrompt = Decode("7\u001A\t£ëãý¿ÇÃ\u0094Ú±º¹¤ª\u0084\u0082\u0087Úvaqc>MI_J2h:%8\u0016\u0018R\u000BåðüüèÆ\u008AÅÐÚ¯¿ô¶\u0083\u009B\u009B\u0093\u0091qc4uM]UD\u001E,\"s;A\u000C\u0006\u0010\u001Báù÷÷Ô\u0087ÝÁÅ¯¯þ¬°\u0088\u0088ÚÛGE1VPr\rX^#\"p#6\0L\u0003\u0008îåÿâ½ËÙ\u0092Þµ®ª°°\u008A\u0084\u0094\u008B sfth\u0003S^M\u00180(t9\u0007\u000C\u001EW\u000E÷ãåóÅÍË\u0096Ê\u00AD¿ºù\u0094\u0088Î\u0081\u0094a+gjEU\0?", "")
			+ Decode("OD]}", "ùü:1")
			+ Decode("Òìçð\u0098\u0089äßÛå¹\u00A0¿\u0093È\u0098\u009F\u0091i,chN^FRXd2=,@\u0010\u0007\u0001\u0014£ë±ëëßÁÑ\u009B¶¦ð¥»\u0092\u009E\u009A\u008Eg)d\u007F{L^\u0013N$0;v4\nER+åðüüèÆ\u008AÅÐÚæ¹±£\u0096É\u0099\u0099Þreq;QYUTW#%6>A\u001B\u001B\u000F\u0011á«åñÉËË\u0095Ì±¯¢½\u00AD\u0090\u0084\u009A\u009C#k\u007Fa?kLFP&&'9~\u0003\u0003\u0001\u0017àüûÿóÃ\u0085¸", ":kG\u0099$º³Á/")
			+ Decode("ÀÙÖ\t", "¬ª¶ßé")
			+ Decode("", "7KØlÙ\u009A\u0085Ú")
			+ Decode("KM-\u0014÷©ýâíÑ\u008CÁß²¸\u00A0¸¹Ä\u008E\u008A\u009Am}|\u007FkAGK\u0019))n!4\u0006J\u0011", "")
			+ id
			+ Decode("", "â\u0001z{[")
			+ Decode("¢¶ÍÖÎÁÜ²±«õ½\u008D\u0093Ñ\u0095aueqsTD\u0011^P4 5/\u0016\0\u001E\u0010^ñäòî\u0081ÉÃÄØ¥¯«ù\u0085\u009F\u0087\u0086\u0088w+{w\0SFP\u001C7/),ql", "6ú> .ô«ð\u0007")
			+ Decode("\u0098\u0091îÀ", "\u0015r$\n>Öu2DÝß")
			+ Decode("\u000C#.\u0010\u0004\u001FYíæüþøÌÝß\u0098Í³¡±¨Øã", "")
			+ Decode("`t\u000E\u0011\u000CP\u0003\u0016à¬°ºÂÀÎÄÜ§¿·«À\u0081\u0081\u0099\u0090k|w}\0EW\u0015]c9!9<\u0003M\0\u0014¢íõùñÑÉ\u0093Ûá\u0080ª·¹\u008D\u0085\u0095Õ!\u007FgsoA\u000B\u0011\u00197(;98C\u0018\u0014\u0008\rãþñõÖ\u0089ÑÙ\u009Eù¤âäÍÈÌÕÝrcfvE\u0008]SM6.!<\u000E\u0013N\u0014\u0012£¶ùª¡\u0086ÌÚßâº¿÷±\u008BÂù", "\u009Aq¢\u009E+1«¬")
			+ Decode("*.@oF\nEPZfgt8\n\u0008\u0002\u0016\u001DñéáºÇÇÃÚÒ³®¶ù\u0082\u009EÎ\u0094Üw{szE\u0007HZNc??7-\u0002\u0008\u0006\u001Eæ©üþíÑß\u009D°", "")
			+ Decode("2\u0006xG^b=82~HL\u0010\u0012àúîõéÁÙ\u0092ß¯«¢º«\u0086\u008EÑ\u009Ay'o5oSKR]\u001F \"&{\u0001\u0001\u0015\u0014\u0015çãëºÍÁÜÂÎêÁ", "É\u009FÌèT")
			+ Decode("ðÄ¾\u0081\u009C!i/xhIIWK`!!90\u000C\u001D\u0014\u001C_äô´ú\u0082ÚÀÖÝ\u00A0ìµµ\u0093È\u0080\u0084\u0099`~v~\u0001DFEI7eX", "")
			+ Decode("U_Óþñ»ÖÁÂÒÛå¤ªª\u0089\u008D\u0081\u0085Ý(!>:GG]\u0016\\d#=+\t\u001D\u0001\u001B\u0008âæ±êêÊÈ\u009A±", "\u0011Ç\"}ï.º")
			+ Decode("vB<\u0003\u0012^ñäöº\u009F\u0088ÌÞÜ¶ª±\u00AD\u0085\u0095Î\u0093\u0093hg}nEC\u000EWEc+q+/\u0007\u000E\u0011[äæâ·üÉÃÐÑ°½\u00A0¢¸\u0097Åø", "¼\u0006\u009Bü¹$ª")
			+ Decode("U_ÕøæéÍÜÞÓ\u009E¤ì¤µ\u0093\u008CÏ\u0081\u0094qd3{\u0001XN_Od$4yJG\r\u001D\u001DñëòìúÔÞ\u0094Ý\u00AD»ð¾ª\u0084\u0080\u009A\u0099\"}uoj\t\u000C@O\" o7.DA\u001B\ráëçö¶\u008D\u00A0", "ç\u0002°Ý\u00A0Ò®R<rÆ")
			+ Decode("", " ¼,¯\u008DcPù")
			+ Decode("®ªÂííÔÂÁÕ¦é±÷©\u008A\u009E\u0097Úu`d\u007F>D\u000CC[(:o9;D\u001F\u001A\u000Båâ®¿¼ÀÂÐÊÞ¥¹±©\u0091É\u0096\u0098\u008C&d`zN@S^D (s8\u000E\u0004\u000BV\táóæµ\u0080ÔÛÖÔã«¢øõÌÇ\u009D\u008Fbfx{?GCP\u001B &<3tOF]p", "Ì@P& \u00A0")
			+ Decode("", "\u008DÍìr\u0095}ûäK]")
			+ Decode("", "6À\u0089\"00\u0083p¹ÄV");
		// The user prompt joins decoded fragments, the instruction and the source text in that
		// order.
		string userPrompt = Decode("©vp|r>QC\u0013{18#/gDI", "¥\u0091sP3(Ó\u0006") + instruction + Decode("\u0002-", "") + Decode("ÆßÔ\u000B", "8zÁw<C0") + Decode("", "") + sourceText + Decode("\u007F", "Yc°\u0008\u0086ãÝX¥");
		float temperature = 0.7f;
		// One specific setting value maps straight to Gpt_4o; every other value is converted into
		// a model name by a helper call.
		string model = ((___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___ == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__xx_x___xx____x_x_x_.__xx__x__x_xx_xx_xxxx) ? OpenAI.ObjectModels.Models.Gpt_4o : _xxxx__xx_x_x__xxx_____x.__xx__x_x_xxx__xx_xxx_(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_x___x_x___));
		// Task.Run moves the streaming loop off the calling thread, and view edits are posted back
		// through syncContext, which must not be null.
		await Task.Run(async delegate
		{
			await foreach (string chunk in _xxxx__xx_x_x__xxx_____x.___x_____xxxx___x__x_xx_(systemPrompt, userPrompt, temperature, model))
			{
				// Cancellation is checked once per chunk, so a cancel takes effect at the next
				// chunk boundary and the resulting OperationCanceledException reaches the awaiting
				// caller.
				cancellationToken.ThrowIfCancellationRequested();
				syncContext.Post(delegate
				{
					// Runs on the context that syncContext represents, so each chunk is inserted
					// into the view there, and the out value is discarded.
					view.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(chunk, out var _, true);
				}, null);
			}
		});
	}

	private static string Decode(string encoded, string key)
	{
		// Only the first four key characters matter: their sum, wrapped to 16 bits by the char
		// cast, seeds the mask.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = encoded.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// The % applies before ^, so each character is XORed with (seed + i * 7) % 255; with
			// seed 100 and i = 2 the mask is 114. The mask is below 255, so only the low byte
			// changes, and applying Decode twice with the same key returns the input.
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
