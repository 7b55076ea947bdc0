/*
 * Implements the command registered as "Notes.Expand", which streams chat-model output into the
 * current note. Availability needs the base check plus a non-blank looked-up value, and both text
 * overrides pick a variant from the note's light-copy flag. A run picks a light-copy or regular
 * source id and loads that source's text. It embeds the text in a system prompt and streams the
 * reply, posting each chunk back to the caller's synchronization context. Every string literal
 * passes through DecodeString before use.
 */
using System;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI;
using WelreLio;
using WelreLio.___xx___xx_xx_xx_x_xxx_;
using WelreLio.Xxxxx___xx._x___x_x_x_x____x_x_xx;
using WelreLio.Xx_x_XXX___;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx;

[____xx___xx_xx_xx_x_xxx_("Notes.Expand")]
public class AIExpandNoteCommandHandler : __x__x___xxx_x_x_x_xxx_
{
    public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ contextProvider)
    {
        // The && short-circuits, so the lookup only runs once the base check passes; a null, empty
        // or whitespace-only result disables the command.
        return base._x____xxx_xx___x__xx___x(contextProvider) && !string.IsNullOrWhiteSpace(
            _xx__xxx___x__x____x___x.__xx______x_xxxx___x___.__x_xxxx_x_xx__x___x__xx(_xxxxxx______x_x_xxxxx__._x__x__xxxxxx_xx__xxx_xx._x____xx__x_x____xx_x__x));
    }

    public override string _x_x__xxx______x_x_xx__x(__x_xxx____xxx_xx_xx_xx_ contextProvider)
    {
        // The current note's light-copy flag picks the variant: not a light copy returns the
        // first, a light copy the second. Both calls pass 0 and false.
        if (!_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._xxx______xxxxxx___x_xxx)
        {
            return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("Impress with artificial intelligence", "(÷*«\u0097"), 0, false);
        }
        return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("Impress with artificial intelligence (local copy)", "v\n\u0019¹u\"\u008EÅ"), 0, false);
    }

    public override string _xx__xx_________xxx___x_(__x_xxx____xxx_xx_xx_xx_ contextProvider)
    {
        // Same flag test as the other text override, but both calls pass 1 as the second argument.
        if (!_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._xxx______xxxxxx___x_xxx)
        {
            return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("ÙÎÅÂ×Ó\u00A0å\u009C¶\u0094\u0082\u009DÛ¹|{swDiAAY", "\u0099Rî¿\u00A0PL~"), 1, false);
        }
        return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", ""), 1, false);
    }
	
	/// <summary>
	/// Reversible XOR transform: the mask depends only on the key's first four characters and the
	/// index, so applying it twice with the same key restores the input. Each call recomputes the
	/// result; nothing is cached.
	/// </summary>
	private static string DecodeString(string encoded, string key)
	{
	    // Needs a key of at least four characters, or the indexing throws
	    // IndexOutOfRangeException. The char cast keeps only the low 16 bits of the sum.
	    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
	    char[] array = encoded.ToCharArray();
	    for (int i = 0; i < array.Length; i++)
	    {
	        // The mask (seed + 7i) % 255 stays in 0–254. For example, with seed 100, index 2 is
	        // XORed with 114. Index 22 gives 254, and index 23 wraps to 6.
	        array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
	    }
	    return new string(array);
	}

	public override string _x_xx______x____xx_x___
	{
		get
		{
			return DecodeString("`E\\U^()z\u0015\r\u001D\u0015\u0004PÀôãûÏÌáÙÉ¡", "-|È°");
		}
	}

	public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ item)
	{
		_x____xx_xxx__xx_xxxx_x(item, null, _x_xxx_xx__x___xx_xx__xx);
	}

	protected override async Task ___x_x_xx_xxx___x_x_x_(__xx__xx_xxx__xx__ item, string operationName, System.Threading.CancellationToken parentToken, System.Threading.SynchronizationContext syncContext, WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__ context = null)
	{
		// The note, flag and light-copy id are read once at the start, so later changes to the
		// item do not affect this run.
		Ixlerio._x__xxxxxx__x__x_xxxx__.__x_x____x__x___xx_x__ note = item.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____;
		bool lightCopy = item.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____._xxx______xxxxxx___x_xxx;
		string srcLightId = item.____x___xx_xx_x_xxxx__._xxxxx_x__x__xxx__x___x_._xxx_xx____x_xx__x____(note.__xxxx_xxxxx__xx_xx___x, note._x_x_x__xx__x_x_x___x__x, false);
		string srcId = item.__xx______x_xxxx___x___.__x_xxxx_x_xx__x___x__xx(item._x____xx__x_x____xx_x__x);
		// A light copy reads from the id derived from the note's two fields. Otherwise the id
		// comes from the item's own key lookup.
		string effectiveSrcId = lightCopy ? srcLightId : srcId;
		// The source text is awaited before anything else, so a failed load stops the run before
		// the item or its format are touched.
		string sourceText = await ___x____xx_xx_______xx_x(effectiveSrcId);
		// This step runs only for regular notes, after the text is loaded and before any chunk is
		// streamed.
		if (!lightCopy)
		{
			item._xx_____x___x_xxxxx__x__();
		}
		// The switch to Html happens before the first chunk is posted, so every chunk is applied
		// after it.
		if (_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_.___x__x_xxxxx__x___x_xxx(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___))
		{
			_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.____x_x__xxxxx______xx_(Ixlerio.____xx__x__xx__xx_xxx_x_.Html);
		}
		// The system prompt is built fresh on each run, with the loaded source text placed between
		// the decoded pieces. The user prompt carries the effective source id.
		string systemPrompt = DecodeString("", "ÈÐPlL")
			+ DecodeString("~wLb", "p¥»\u0081\u0083üùoÄ¯ï\r")
			+ DecodeString("½\u0091\u0084\u0095<-@sG\tED[7l$3\r\u0004O\u0006\u000FëýûýÅ\u0087×ÚÉã½¸¬·Æ\u009E\u009B\u0096f*xvoSY\u0014O'1$w?\u000B\u0008S\u0003îý¯áôÈÇ\u0092Ü¸·¯»¸Ã\u009F\u0081\u0097n'ga0\u0003ZCWI/)=5\u0005I\u0011W\u0013êþöºÅÍÛ×Ô¨®¶ù\u0081\u0089\u008AÕ\u009FkfbkEOK[O*<4x)\u0003\u001F\u0007\u0012íç¾·ÉÍÉÇÒ¤ºï¿©Ã\u0098Ò\u0098!nja=WN\\M%)-0/OJ\u0010\u0016_óãûéÆÌÂÒÚå\u00A0º©\u0095ÄÏ\u0099\u008F%m}:DF[_O!k<6\u0014\u0002BU\u000Eæþðññ\u0086ÙÜÞâ¦¢¾¹\u008C\u0082\u0092\u0096\"lcd{KOV\u001A6 &:8D\u000E\u001E\u0018âèüôèÊÄÖ\u0096µ", "")
			+ DecodeString("îçüÒ", ":e¼gÇ½Kþ\u0007")
			+ DecodeString("", "å\u0006\u0097Ã¤è~áËþ!ú")
			+ DecodeString("ðÄ²\u009D\u008C!ezei\u0004YWJ0( 1|\u0006\u0012\u0012\u0014\nõäâþÎÐ\u0090ÞÐå¸»¿Á\u0088", "â¹©\u0097*\u0007\t")
			+ sourceText
			+ DecodeString("|\u0003FPVX3,3>Lc", "")
			+ DecodeString("UR«\u0087", "")
			+ DecodeString("/\u0006\tõçâ¶ðÅÙÙÝ¯°\u00A0õ®\u0096\u0086\u0094\u008B:\r", "¥\u0099Çe\u00A0~¡Ç¨2¨¥1Ê\u0089")
			+ DecodeString("\u001D\u0017k6)s.\t\rOU]çãóëÁÄÚÐÎã¬¾´³\u0089\u009A\u0091\u009F#hh8~\u0006^DZ!,p#1E\u0008\u0016\u0014îüê¶ü\u0084ã×Ø¤®\u00A0²ðÃ\u009D\u0099\u009Drb.6<TEDT[f?1+\u0010\u000C\u0003\u0012\u0010ñ¬òô\u0081\u0094Ç\u0087\u0083èëñúÀ\u0090\u0081\u0080\u0090`+`|PUKFY->q91FQ\u001CI¼©ñùú\u0085ßÜ\u009A®¦áÜ", "KP±â,LKà\u008AÎ´F")
			+ DecodeString("¥¯ÃîÁ\u008BÆÑ¥çäõ¿\u008B\u008B\u0083\u0099cskg<EE]TP1(0{\0\u0010P\u0016^öüòùÄ\u0088ÉÙÏä¾¼¶\u0092\u0083\u008B\u0087\u0099`+~pSS]\u001B6", "«$\u007F9")
			+ DecodeString("", "Ã[ùÑP")
			+ DecodeString("\u0091ã\u009F¢½ÿ\u0087Í\u009A\u008Enhtj?@BXW->53~\u0007\u0015S\u001B¡ûÿ÷þÁ\u008BÔÖ²ç¡§¸\u0086\u0098\u0094\u009C kgfhP\u0004;", "«\u0096þ{(Ç\u0007ä©*#p`\u0002")
			+ DecodeString("}w\u000B\u0016\tS\u000Eéúêó½ÌÒÂÑ¥©½õñÎÇÑ\u009Eou.t<KECQE)# :\u000EI\u0002\u0002\u0012à¢\u0099", "")
			+ DecodeString("ûý±\u0098\u0097Ùu`j6#\u0004HZX2&-!9\u0011J\u0017\u0017\u0013êâãþÆ\u0089ÒÎ\u009E¤ì\u00A0ª\u0080\u008B\u008AÖ\u009Bj~3xMGL]L1$&<\u0013Id", "")
			+ DecodeString("\u000F\tcBL7#&4\u0005H\u000EV\nëùö¹×ÎÚÝ\u009C¢ê¡¹¶\u0094Í\u009B\u009D# 1{wG_UX6,\"$~\u0003\u0003\u0001ZèüîúôÇ\u008BÆÜ¸³âõ¯\u0096\u0089\u0099Øat.?uWK]Q\\lc^", "")
			+ DecodeString("t@4\u001B\u0007\u000Eìÿÿü¿Ç\u008DÃÔ°\u00ADð\u00A0·\u0091\u0084Ó\u009B\"yq~l\u0005CU\u001A5? vwD\u0008\u001A\u0018òæíáùÑÙ\u0091ÞÐ´í¶´\u008E\u008DÐ\u0083\u009B~y8;Q\\S_\u001E$?spK\n\0\u001A\u0019®¡¼\u0093", "")
			+ DecodeString("", "")
			+ DecodeString("ñÃ¹\u0084\u008Arh{{x\u0003K\u0011OP4)t,\u000B\u001D\u0018W\u001F¥üòóÓ\u0088ÀÐ\u009D¤ë°¸\u0083\u008C\u009A\u009C\u009Fo+qqAUOVH&8\"x9\t\u001FT\u0012ìåùùû\u0085ÏÜÞ¤äï¥¨\u0087\u0083Ò\u0098r(obuMX\u0012P3g';0\n\u0004\u0014X\u001Cééñû\u008C£", "G(»±¸½\u008F¸\u00A0")
			+ DecodeString("§±ÞðÔ\u008D×Ô¦¬ðµ²\u008A\u008F\u0098\u0089.)`bj\u0005X[H$-o6}\u0006\n\u0011\u0012ôîíþ¼ÀÂÐÊÞ¥¹±©\u0091É\u009F\u0099ÞreqrP\t_@Pe :4\u0004H\u000E\u0014\u0012òî²íÈÂ\u008EÅÝ±«¶ª¾\u0096\u0085ØÛwbt8|IC@^,=p#1E\u001F\u0006\u0008óçúøù\u0084ÂÜ\u0099¡ç\u00ADº¸\u0086Ê\u0093\u0094ode5sM\nEPZf!=5\u0007I\u0012\u0012\u0012êû¿ºÕÀÊØ\u009D°£\u00A0¼\u0085Ç\u0083\u009A\u008Ea+r9BFM^H*):x<\u000E\u000C\u0006\u001Aáýõåí\u0085ÃÝ\u009Aµ\u00A0ª¿¯Ä\u0084\u0085\u0097!dfxx\u0004IWU/0n!4\u0006J\u0012\u0017\u0011òèúï\u0082Ýß\u0097Í°¾¡µ\u0094\u0086\u008BÖ\u0094k,r:BGKS\u001D&'=:\u000BId", "");
		string userPrompt = DecodeString("KCU@\u001B$&\"w\u001B\t\r\u0011\u0015óéûÿòÊ\u0091¸³", "Ö\"£\u0082TÊ\u0012pÈ]ßÖ") + effectiveSrcId;
		float temperature = 0.7f;
		// A Default setting selects the library's Gpt_4o model. Any other value goes through the
		// mapping call.
		string model = _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx__x_x_xxx_xxx_x_x__xx == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_xx_xx_x___x_.Default ? OpenAI.ObjectModels.Models.Gpt_4o : _x_xx___xxxx_x__x___xx_.__xx______xxx___x_xxx__x(_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx__x_x_xxx_xxx_x_x__xx);
		// Streaming runs on a thread-pool thread, so the caller's context stays free while chunks
		// arrive.
		await Task.Run(async delegate
		{
			await foreach (string chunk in _x_xx___xxxx_x__x___xx_._xx__xxxx_x___x___xxx_xx(systemPrompt, userPrompt, temperature, model))
			{
				// Cancellation is checked only as each chunk arrives. It throws
				// OperationCanceledException, which faults the awaited Task.Run, and chunks
				// already posted are still applied.
				parentToken.ThrowIfCancellationRequested();
				// Post queues the update without waiting, so chunks reach the item in arrival
				// order on the captured context, possibly after the loop ends. The out value is
				// ignored.
				syncContext.Post(delegate
				{
					item.____x___xx_xx_x_xxxx__._xx_x_x__xxxxxx_xx_x___x(chunk, out var _, true);
				}, null);
			}
		});
	}
}
