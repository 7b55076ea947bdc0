/*
 * Adds a note command that opens a prompt dialog and streams an AI model's reply back into the
 * document. The execute override builds the dialog, centers it on the mouse pointer and passes the
 * accept method as the dialog's callback. The accept method drops blank input and forwards the
 * rest to an inherited routine. The protected async override builds the model's instruction text
 * and user text, picks a model and temperature, then streams reply chunks back through the
 * caller's synchronization context. Every fixed text goes through DecryptString before use.
 */
namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	[______xx_x_xxxxx_x_x_x_("Notes.CustomPrompt")]
	public class __xxxx____x_____x_xxx___ : _____x__xxx_xx_xx__
	{
		/// <summary>
		/// Adds nothing to the base check; it is kept as an explicit override point.
		/// </summary>
		public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context)
		{
			return base._xxx__x_____xxx__xxxx__(context);
		}

		/// <summary>
		/// Picks one of two localized texts through GetText, based on a settings flag with the same
		/// member names that the generation method reads as includeAllNotes.
		/// </summary>
		public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ context)
		{
			if (!__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
				return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecryptString("¹md}vpA\u0002}U5-<x\u001E\u0011\u0018\u0006\u0016í×üúñÓÞ", "-\u0005\u0080HÌóVß"), 0, false);
			else
				return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecryptString("÷Ô¯¤±¹ºË¢\u009C\u008Egz>TkVX\\W\u0011: ;-\u00108\u0017\u0015åäúüóÍ", "*ó®çO\u001B®V\u0092`P"), 0, false);
		}

		/// <summary>
		/// Returns a localized text from GetText with index 1; the settings flag is read the same
		/// way as in the method above.
		/// </summary>
		public override string __x_x____x__xx___xxx_xxx(_xx_xx___x_xxxxx_xx__x__ context)
		{
			if (!__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_)
				return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecryptString("1\u0016íêïûø\u008DäÞÌÚµã\u0097®\u0091\u009D\u009F\u009A®tbykVzU[[&8:5\u000F", ""), 1, false);
			else
				return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecryptString("1\u0016íêïûø\u008DäÞÌÚµã\u0097®\u0091\u009D\u009F\u009A®tbykVzU[[&8:5\u000F", ""), 1, false);
		}

		public override string _xx___xx_x___xx__x_x_xxx => DecryptString("\u00AE®:îb²â\u0080×Ù~o6Xb-VGGH\u00AEÜ`3.örlllàfbjådŽŒ\u008E%î\u0006¨\u00AA\u008C\u008E\u0081Áxx250\t\u0007\u0002\u00A4´Ä\u0087[_KGBOF½»³³M¿\\\\ÉXPKF\u008B§£ÙøàŠÏŕĐÏ¡¥¶×\u009Db\u00C5}c\u0094µÃW¯]'&8 /5<'\u009Bµ®±ÍÀ©4 -);424:O\u0010.s}c6>527\u0010”²®Ðä_\u009C‰e", "÷áG\u009F\u0005tºiIùR\u000B");

		/// <summary>
		/// Shows the prompt dialog without blocking; the typed text later arrives through the
		/// method group passed as the second constructor argument.
		/// </summary>
		public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context)
		{
			// The numeric arguments 16d and 1024 and the empty string are passed as they stand;
			// their meaning is set by the dialog's constructor.
			_x_xx_____x_x_x_x____xxx defaultPrompt = new _x_xx_____x_x_x_x____xxx(
				_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__,
				____x_x_xxx_xxxx__x__xxx,
				Ixlerio.__x__x__xxxxxx_xx___xxxx.__x_x__x_____x_,
				16d,
				"",
				_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecryptString("\u00AC°:Ôp²Å\u0080½Õ~1\u0012F'n1AB><:<Ýobb\f\nïÊúøè×\u008DÖÖáĂŐÉ°°Ãª•—±Ōÿ¤¶¸©Í\u0003!\u001D\u001D-)|zl5#.)\u000F", "äøàtsØ\u0017^!3_"), 0, false),
				1024
			);

			Xwt.Point point = Xwt.Desktop.MouseLocation;
			// Subtracting half the size centers the dialog on the cursor, e.g. mouse at (500, 400)
			// and a 300×200 dialog gives a location of (350, 300). The location must be set before
			// Show so the dialog first appears there.
			point.X -= defaultPrompt.Width / 2;
			point.Y -= defaultPrompt.Height / 2;
			defaultPrompt.Location = point;

			defaultPrompt.Show();
		}

		/// <summary>
		/// Dialog callback: returns early on null, empty or whitespace-only text, so nothing is
		/// forwarded in that case.
		/// </summary>
		public void ____x_x_xxx_xxxx__x__xxx(string prompt)
		{
			if (string.IsNullOrWhiteSpace(prompt))
				return;

			// Passes the prompt on with two inherited values; what happens next is decided by the
			// inherited routine.
			_x_x__x___xxx_x_x__xx_xx(___x____x_xxx__x_xxx_xxx, prompt, __xx_x_x___x____xxx__x);
		}

		/// <summary>
		/// Builds two texts, reminder for the model's instructions and textToAI for the request,
		/// then streams the reply. It returns once the stream ends, throws on cancellation, or
		/// fails if the stream throws.
		/// </summary>
		protected override async System.Threading.Tasks.Task _x_xx_x__x__xx__xx____xx(
			____xx__xx_____x_x___xxx context,
			string targetWords,
			System.Threading.CancellationToken cancellationToken,
			System.Threading.SynchronizationContext syncContext,
			WelreLio._xxxxxx__x_xxxxx__xxx__.Notice options = null)
		{
			string reminder;
			string textToAI;

			Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_ settings = context.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx;
			bool includeAllNotes =
				context.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_;
			// All notes are fetched before the branch, so the work is done even when the flag is
			// off and the result is then unused.
			string allNotes =
				context.___xxxxx_xxxxx_xxxx_xxx_._xx_xx_x_x___xx__x_._xxx__x___xxx__xx_x_x_(
					settings._x__x_x___xxx___x_x_x_x_,
					settings.__x__x_x__xxxx__xx__xx_,
					false);

			context._xxx__x_xxx________xx_x.__xxx_x__xxx_x__x_____(context.____xx_x_x__xxx____xx);

			string question;
			string fromClipboard;

			// With the flag on, the request carries both the target words and all notes, and the
			// instructions embed the awaited helper result.
			if (includeAllNotes)
			{
				question = allNotes;
				// The helper receives the full notes text; its awaited result is spliced into the
				// middle of reminder below.
				fromClipboard = await __x___x__x__x_xxx__x_xx_(question);

				reminder =
					DecryptString("\u0015</A\t\u001D\u0013]åå²øÓÔÇÆÈ¢¤¥ø«\u008E\u008C\u0080Ûko}hl\u0006XG^0:p:?\u000B\u0005\u0003\u000Fíéûó½ÐÃ×Ð²ç£´®\u0088\u008E\u009E\u008Fn'`zhFY\u001F\u0018{\tm\u001A\u00146I\u001C\u0012\u001Fî¬çòÄ\u0088ßÄÒ©»¦ù\u008F\u0095Î\u0092\u0089mowuIIKF\u001C7\"0,\u007F\u001F\u0002\u0001\\ôì°õûÀÂ\u0093Ê³§¹¿¹\u0081\u008FÒ\u008Eh|g6iK\u000BFQ%g;&9\u0011D{", "")
					+ DecryptString("¦¿´ª", "")
					+ DecryptString("\u0085¹¬\u008D×Ô¢l\u007F1ovJA\u0014Y'i %1\u0013\u0005\u0017\u001Få¨øÿéÌ\u008BÓ\u0099£²½¡³\u008EÊ\u0081\u008Aoj~a<EX^U\u001F'm!(\u0007\u001B^W'êù³íÈÄÃ\u0096Ð¥¥»©\u0095\u008B\u008F\u0081\u0099$\u007Fz|IU\u000EX]1!57(\u0008M\u001A\u0014öì°öýÆÃÁÞ¨¦¨ö©\u008BË\u0086\u0091da}6mVD_I4kn79\n\u0004\u0016X\u000Cóÿñ»ÖÆ\u0090ÇÌ\u00A0¿¶¨\u0097\u008DÏ\u0097\u0093|,^{SCKYJ*k46\u0012\n\u000F\u0001\u0008êäö¶¿¬", "-Î^w¥~\u0001")
					+ DecryptString("d}zT", "æ\u0008ënÏ")
					+ DecryptString("", "Æ¨\u0087¹¢\u001Fe")
					+ DecryptString("OI\"\u0012\rõãýþ\u0081ÇÁÚÄä¼»\u00AD\u0088Ç\u009A\u009D\u0099$fswIW[Y]7/5x+\u0003\u0015\0[ëýãòòÃ\u0082¹", "ð\u000B£ÂÃn»\u0092m\u0002Ò")
					+ DecryptString("fr\u001D\u000FG\0\u001A\u0008£ãÿûóÓÉÑ\u009B£§©£¶\u008C\u0082\u0094Úgecr>LB\u0013C.==v/\u0001\u0018\u0002\u0016îôë¹¼ÐßÒÐ\u009F§¾ô»ª\u008C\u0082\u0092Þo~4oJL\u0010Z_+%#/\r\t\u001B\u0013\u0019¤ÿ÷áÔ\u009DÎ\u0095Õ\u00ADê¨·ª\u0094Í\u0086\u009Epz~vlC\u0003>", "\rc¨2V\u001D«ôd")
					+ DecryptString("qC/\u001F\u000B\nôè´ïÊÈÄ\u0097Çª¹óª\u0093\u008D\u009C\u0093\u008Fsi3nIM\u000FXR0.u*@\u0008\u001C\u001C\u001Bêäðô¿ÊÌÚÜ·¨·²òÅË", "È`êH7J»Q\u0018I«9")
					+ fromClipboard
					+ DecryptString("ÂÂù", "")
					+ DecryptString("ÿôÍí", "&Ê\u0090Q`æc¡Î\u0085")
					+ DecryptString("", "Ê\u0017»L")
					+ DecryptString("º¾ðßÖ\u009Aµ\u00A0ªöþÄ\u0088\u009A\u0098silbxV\u000BTV,+!\"9\u0007J\u0013\u0001_ç\u00ADçëÃÊÕ\u0097Êªì·¿\u008F\u0087\u009B\u0093Ýd,[\u007F@LFXZhk%1\u0005\u0015\u000BU_£ýþíóÂ\u008DÆÞ²»µ¤»\u008B\u0098Ó\u009Bl),\u007F/\u001B\0\u0013\u0019bh89(\u0008\u000FR\u000Bå÷üðïÆÄÅ\u0098Þ¨íè³Ð×Ð\u0096\u0090b-gt\u0002F^\u00194", "")
					+ DecryptString("ik\u0007*\u0005G\u001A\u001D\u0019£\u00A0±û÷ÇßÕØ¶¬¢÷¸\u008A\u0080\u009F\u0095ult7|\\\u000CR\u001A28.58D\r\u001D\u000B\u00A0òàúîÇÏÃÝÛæ¡½¨\u0096\u009AÞý", "u\u00A0»r»äÁÝÝ")
					+ DecryptString("", "")
					+ DecryptString("", "Ôë\u0099;")
					+ DecryptString("", "Ý×Þ}\n\r\u0083")
					+ DecryptString("", "")
					+ DecryptString("", "")
					+ DecryptString("æò\u008A\u0095\u0095\u009C\u009A\u0089jo2x\0PAGXc=8,7F\u000CT\u000Bãàâ·ñÃ\u008CÇÍ®èåö¾\u008C\u008A\u0080\u0098b|jdn\u0004M]K`%!98C\u001E\u0014\0\u000Bª\u00ADçîÁÁ\u0090ÖÍåæù¸\u008E\u0084\u008BÜ×+\u0006", "")
					+ DecryptString("\u00AD§ÝàîÑÅÄÖÛæ¬ô¬\u008D\u009B\u0094×\u0089oy|;C\t@VW7l<<A\u001C\u0007\u0004\u0018á«¸¹ÃÏÏÇÝ\u00A0¾´ª¬Æ\u008B\u009B\u0089#ceysON]A'-p51\t\u0008S\u000Eäðûº½×ÞÑÑà¦½õöÉÀ\u0098\u008Cakgv<BDU\u0018])!0qHC^}", "")
					+ DecryptString("\n\u000EfI18>-1\u0002M\u0015[õæâó¾ÒÅÇÒá©ï¦¼\u008D\u0099Ò\u0096g(o6\u007FEHYM)$%u?\u000B\u000B\u0003\u0019\u001Còèæè\u0082ÏßÅ\u009E¬¢¿³\u008F\u008DÏ\u0095\u0092ai?:R]L^\u001D%8r9\u0014\u000F\u0007\u0006\\êù±ññÊÄÚÞâª¿³»\u0085Âù", "+tà¦þI")
					+ DecryptString("¬¨Éùï\u0084ÈÝÝ¥ç¬¹³\u0080\u0081\u0082Ô w{a<WBC]Zf-t9\u0003\n\u001B\u0003\u0017æç³ùÉÉÝ×Þ°®\u00A0ªÀ\u0088\u0080Õ\u0088ln{k\0HY[\u001C/#?=\u007F\u0007\u000F\u001B\rç©äÿû\u0085ÜÒÈ\u00A0¯½·\u00AD\u008CÇÒ\u008Dim/urJ_WW4g::|\u0010\u001F\u0003\n\u0010óãð»ËÇ\u0090Ö\u009E¦£·¿Á\u008A\u0083\u0099\u009En,|t\u0001\\GS\u001D(\"<<@\u0005\u000B\u0019\u0013ô¦±ì÷ÃÃ\u0094Ïª»µ²þ\u0088\u0083\u0081\u009F\"i0u\u007FFGGS\"#o55\u0005\u0019\u0013\u001Aôâüæ¼ÌÄ\u0091Ì×£¤¦û\u008D\u009E\u009E×\u0092ocq;@L\\XIe8;?A\u000B\0\u0018\táåæ¹ÔÈ\u008EÆÉ±¸¾\u00AD±\u0082Í\u009D\u0095#k1{pBH\u0014Y.&3<po", "");

				// targetWords comes first, between fixed pieces, and the notes text follows it
				// inside a second pair of fixed pieces.
				textToAI = DecryptString("", "!«Ï:2E\u0004") + targetWords + DecryptString("\u008C\u0087", "\u00809\u001C°I");
				textToAI +=
					DecryptString("\u001A\u0013hF", "") + DecryptString("", "c1ö\u0018") + question + DecryptString("%<", "¸?}¹s»Õnæ\u0085h");
			}
			else
			{
				// With the flag off, the instructions are fixed text only and the request holds
				// just a fixed prefix and targetWords; the notes are not sent.
				reminder =
					DecryptString("\u0003\u000E\u001DO\u0017\u000Fá«ó÷\u0080ÆÝÆÕ°¾°¶«Æ\u009A\u009C\u0094#bttoU\rAH';#w?\u0001\u0008S\u0019îæûóóÐ\u008BÆÖà³¦°µ\u0091Ê\u009C\u0099rljzkM\n_WK#>z{;\u0006\u0005W\tìàÿºÃÍ\u008FÆÏ«½»½\u0085\u0083Î\u0082\u0095pc2x\0D[FH,'q(-\t\0\u0004\u000F¢ïâøó\u0085Í\u0093Ï²\u00AD½øý\u00A0\u0084Ò\u0097n|/dxW[]W$g9<(\u000BJ\u0010\u0016\u0006òåýõÅ\u0089ÕÏÊ·\u00ADÿú\u0092\u0081\u0082\u0086\u0091|,uuMD@A\u001D0#70\u0012G\n\u001C\u000EæéåñðÈÞ\u009BË°¦½§ªËÌ·µ\"G_C>IIRQa<'3}\u0014\u0019\u001D\u0014ðó®úî\u0083ÍÄÑÛ£¡½µ\u0087\u009AÐ\u0083\u0096gy4bM\\\u0017A[e.6?\u000FH\u001F\u0004\u0012òâöüÄ\u0087ÙÜÈ«ê¥·ÿ\u0092\u0085\u0091Ûvytj1,", "*\u009CÍÅÏ\u000Cî==p")
					+ DecryptString("\u0012k`^", "")
					+ DecryptString("", "")
					+ DecryptString("ÁÓ¯ql0cv@\u000C\u0010\u001A\" .$<\u0007\u001F\u0017\u000B\u00A0ááùðÌÝÔÜ\u009F¤´ôºÂ\u009A\u0080\u0096\u009Dc-`t\u0002MUYQ1)s;A \n\u0017\u0019íåõµ\u0080ÐÆÐÎ¦êòø¨\u0089\u0098\u0098\u009F#xthmC^QU6i19~Y\u0004BD\u00AD¨¬µ½ÓÄÇÕ¤ç¼°¬\u0091\u008F\u0082\u009Dns.tr\u0003\u0016Y\n\u0001f,:?B\u001A\u001FW\u0011ë¢\u0099", "")
					+ DecryptString("", "\u001A\u001FÔ@ä")
					+ DecryptString("öÂ¼\u0083\u0092Þreq;\u000F\tS__7-0.\u0004\u001AO\u0010\u0012èçýîÅÃ\u008E×Åã«ñ«¯\u0087\u008E\u0091Ûeec8|NHWP &(w2\u000C\u001F\u0007\t¯\u0082", "")
					+ DecryptString("Ñ$^a|\0F\u000E[I.(4*\u007F\0\u0002\u0018\u0017íþõó¾ÇÕ\u0093Ûá»¿·¾\u0081Ë\u0094\u0096s(`dyAYW]`+'&(\u0010D{", "L\u007FjÆµ0y[")
					+ DecryptString("ÅÏ£\u008E`,grSMJ\u0016U=;:<\u000E\u0014NXQ®ª÷÷í\u0086Ì\u0094Ó\u00AD»¹\u00AD±\u008B\u0098\u0092\u0096\"{e{{\u000B&", "1Ë4·²\u0096¥Ò\u008ELÂ")
					+ DecryptString("-'[fy\u0003^Y]\u001Fxm73\u0003\u001B\u0011\u0014\nàþ³üÎÄÃÙÊ¡¯ò»\u0099Ç\u008FÕ\u008Ftjq|\0AAG\u001C!&>;4\u0017\u0018\u001B\u000Fçú¾\u009D", "")
					+ DecryptString("Ð%_fhSGZXYd*r.\u000F\u0015\nU\u000Bêþù¸þ\u0086ÝÕÒ°é¿±þÏÌ\u0090\u0092c{qtj@^@\u001A''=v4\u0010\n\u001E\u0010ã§úðä×\u0086\u0091ËÊ¥¥ôº\u0091ÉÚ\u009E\u008Aga}x\u0008\u0007:", "")
					+ DecryptString("", "\u0088]\tQ\u0019v")
					+ DecryptString("", "\u009CÝ÷V&¹%ú")
					+ DecryptString("y{1\u001C\u0002\u0005\u0011ðâ÷ºÀ\u0088ØÙÏ\u00A0ë¥°\u0094\u008FÎ\u0094Ütj{k\0HH\u0015\\c(0;4\u0012\u0004\u0017\u0010¢êøöìÄÏÇß³»ï°²\u0096Ë\u009B\u0097maas=GDV\\lg= ?\u000BJ\u0010\u000B_æùüòÑ\u0089ÙÄ\u009E¬¢¿³\u008F\u008DÏ\u0095\u0092ais4+", "\u00AD].\u001B\u0088í¶\u001F7þ?/ÚS")
					+ DecryptString("_YÆèüµÿÌÎÔ\u0098Ýª¢·°\u0091ÅÐ\u0087\u008Br-`sPLU\u0017^e.29\n\u001C\u0006\u0015\u0016¤èúøÒÆÍÁÙ±¹ñ·±Æ\u0099\u009C\u009Ejx1whH\rXR,,p6<\n\u001A\u0016Zõàê¶íÅÙÓÞ²¦¾½ðÃ\u009E\u0099\u009D da{hFDE\u0018K)m'.\u0010\u001B\u001F\u0002\u0010á¬úô\u0081É\u008FÕÒ\u00A0®ò»\u008C\u0088\u008D\u009EÜke2mHB\u000EYU-/q::\n\u0002\u0003W¢ýøòð\u0085ØÛÈ¤\u00ADï»²\u0096\u008EÒ\u0099!jnuvPBQR`$&4.\u0002\t\u0005\u001D\rõ\u00ADûõ\u0082ÝØÒ×·ì¼\u00AD\u008FÈ\u0083\u009F\u0093`,q\u007FMGX\u0016I,.r:\u000F\t\u001A\u0010\u0012÷ªå÷¿ÕØÆÉ\u00AD¼¾³þ\u008C\u0082Ó\u009B\"j\u007Fs{\u0005N_U\"#a\\", "H¾H#");

				textToAI = DecryptString("JSGBFI~kXS", "Íugo\rÚ\u0016é\u009C") + targetWords;
			}

			// A fixed sampling temperature, the same in both branches.
			float temperature = 0.7f;
			// One setting value selects the library's Gpt_4o model constant; any other value is
			// mapped to a model name by the helper.
			string model =
				_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx ==
					WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx.__xx______x__x_xx ?
					OpenAI.ObjectModels.Models.Gpt_4o :
					_x____x_xx__xx___xx_x__._xxxxx___x_x_x_xxxx____(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx);

			if (__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_._xx_xx_x_x____xx_______(__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_))
				__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._x__x__xxxxx_x__xx___x__(Ixlerio._xxx_x__xxx_____x_xx__.__x_xxx__x__x__x_xxxx_);

			// Task.Run keeps the enumeration off the calling thread, so the caller's context stays
			// free to run the posted updates.
			await System.Threading.Tasks.Task.Run(async () =>
			{
				// await using disposes the enumerator when the loop ends, including when
				// cancellation or a stream error leaves the loop early.
				await using System.Collections.Generic.IAsyncEnumerator<string> enumerator =
					_x____x_xx__xx___xx_x__.__xx_x__x_x___xxxxx_x__(
						reminder, textToAI, temperature, model).GetAsyncEnumerator();

				while (await enumerator.MoveNextAsync())
				{
					string answer = enumerator.Current;

					// Cancellation is checked after each chunk arrives and before it is posted, so
					// the chunk received when cancellation is seen is dropped. The exception then
					// surfaces through the awaited Task.Run.
					cancellationToken.ThrowIfCancellationRequested();
					// Post queues the update without waiting, and the chunks are applied on the
					// synchronization context in the order they are posted.
					syncContext.Post(_ =>
					{
						// Each chunk is passed to the document member with true as the last
						// argument; the out value is discarded.
						context.___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(answer, out var _, true);
					}, null);
				}
			});
		}

		/// <summary>
		/// Reverses the string encoding: each char is XORed with a mask taken from a seed, which is
		/// the sum of the key's first four chars, so the key must have at least four. XOR undoes
		/// itself, so the same call both encodes and decodes.
		/// </summary>
		private static string DecryptString(string encrypted, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encrypted.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so the mask is (seed + i * 7) % 255, always 0 to 254.
				// For example, seed 100 at index 2 gives (100 + 14) % 255 = 114, and the char is
				// XORed with 114.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

	}
}
