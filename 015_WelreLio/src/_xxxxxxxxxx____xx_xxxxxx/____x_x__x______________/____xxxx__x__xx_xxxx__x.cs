/*
 * Exposes a command that sends text to a chat model along with a target language, and streams the
 * replies back into the editing context. Whether the command is available, and which two display
 * texts it shows, depend on a stored language value and a settings flag. Running the command opens
 * an input dialog whose callback forwards non-blank input. The async override builds a prompt and
 * a system message, picks a model, and streams the replies. Every literal passes through D before
 * use, and replies reach the context only through the supplied SynchronizationContext.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ____x___x_xxxxxx____xxx_x;
using WelreLio;
using WelreLio.____x_xx___x____xxx_x_xx;
using WelreLio.______x_xxxxxxx_x____x___;
using WelreLio.____xx__x__x__x__x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using Ixlerio;
using Xwt;


namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________ {
	[__x__x___xxx__xxxx_xx___("Notes.Translate")]
	public class ____xxxx__x__xx_xxxx__x : _x___x___xx_x_x___x_xxx {
		/// <summary>
		/// The command is available only when the base check passes and the language lookup returns
		/// a non-blank value. The translate override uses that same lookup to get the note
		/// language.
		/// </summary>
		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context) {
			return base._x_xx_x__xx_x__xxx___x_(context) && !string.IsNullOrWhiteSpace(____xxx__x__x_xx__x_._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___.__xxxx____x__xx__xxx__));
		}

		/// <summary>
		/// Picks one of two localized texts, keyed on the same flag that the translate override
		/// reads as useSettingsLanguage.
		/// </summary>
		public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx context) {
			if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x) {
				return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(D("RwrKLZ_l\u0007?#;\u0016B'\u0008àæüúüÐÎüÖ´¢", "^#\u0016yÅV%\u000CÜM@1"), 0, false);
			}
			return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(D("ÙÎÅÂ×Ó\u00A0å\u009C¶\u0094\u0082\u009DÛ¨vj|jLFZPo&&4;+\u000F\u0002\u001A", "L*WÌ'(\u0096\u0016"), 0, false);
		}
		/// <summary>
		/// Builds each output character by XORing the input character with a mask. The mask depends
		/// only on the key and the character's position, so running D twice with the same key
		/// returns the original string.
		/// </summary>
		string D(string str, string dblue = "") {
			// Only the first four key characters are read. Their sum is truncated to a 16-bit
			// char.
			char seed = (char)(dblue[0] + dblue[1] + dblue[2] + dblue[3]);
			char[] d = str.ToCharArray();

			// Worked example: if the four key characters sum to 300, index 2 is XORed with (300 +
			// 14) % 255 = 59. The modulus keeps every mask in the range 0 to 254.
			for (int i = 0; i < d.Length; i++) d[i] = (char)(d[i] ^ ((seed + i * 7) % 255));
			return new string(d);
		}

		/// <summary>
		/// Chooses between two texts on the same flag as the label, but passes 1 rather than 0 as
		/// GetText's second argument.
		/// </summary>
		public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx context) {
			if (!_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x) {
				return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(D("", "\u0099W¹»\u0080+Ù½"), 1, false);
			}
			return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(D("", "ÐµrÓÒ×)"), 1, false);
		}

		public override string _x___xx_xxxxxxxxx_xx____ {
			get {
				return D("");
			}
		}

		/// <summary>
		/// Opens the dialog with its callback, then centres it on the pointer. For a 400×200 dialog
		/// with the mouse at (1000, 500), the top-left corner lands at (800, 400). The size is read
		/// before Show is called.
		/// </summary>
		public override void _x_xx_x_xxxx_x_xxxx(_xxx_xxx_x_x_xx_x context) {
			_xxx_xxxx__xxx_xx_x__xx_ dialog = new _xxx_xxxx__xxx_xx_x__xx_((Xwt.Widget)__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______, new Action<string>(____xxxxx_x_xx__xxx_xx), (Ixlerio._xxxx_x____xxx___xx)3, 16d, "", WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(D("\t=:\u000E\u0006\u0017Y*÷íýéÍÉÛÓó«¿·÷°\u008B\u008F\u0096\u0099ld~}EU", ""), 0, false), 1024);
			((WindowFrame)dialog).Location = Desktop.MouseLocation - new Size(((WindowFrame)dialog).Width / 2, ((WindowFrame)dialog).Height / 2);
			((WindowFrame)dialog).Show();
		}

		/// <summary>
		/// Blank or whitespace input is dropped here, so the forwarding call only ever receives
		/// real text.
		/// </summary>
		public void ____xxxxx_x_xx__xxx_xx(string input) {
			if (string.IsNullOrWhiteSpace(input)) return;
			____xxxxxxx____xx_x_x_xx(____xxx__x__x_xx__x_, input, _x__x_____xx_x__x_xx_x_);
		}

		/// <summary>
		/// Resolves the language, builds the messages and the model choice, then streams replies on
		/// a worker thread. Cancellation surfaces as an exception through the awaited Task.Run.
		/// </summary>
		protected override async Task _x_x_x______x_x_xxx_x_x_(_xxx_xxx_x_x_xx_x context, string text, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, _xx__xxx__x__x_x____x__x handler = null) {
			Ixlerio.____x_x_xxxxxx___x_x.ContainerBox translationSettings = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx;
			bool useSettingsLanguage = context.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x;
			string settingsLanguage = context.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx._x_x__x__xxx_xx_x___xx__(translationSettings.__xxx_x_xxxxx_x__x___xx_, translationSettings.___x____x_xx__xxx__xx__, false);
			string noteLanguage = context._xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(context.__xxxx____x__xx__xxx__);
			// When the flag is set, the language comes from the settings lookup. Otherwise it
			// comes from the language stored for the note.
			string targetLanguage = useSettingsLanguage ? settingsLanguage : noteLanguage;

			string prompt = D("\u0018':v<\u0016\u000ER\u0018î§ïæïÊÙÅÙÑ²í\u00A0³\u0083\u009DÐ\u009F\u009Bj}g;WZUEMe8!;\u000F\u001B\u0003\u0017\tá«æñÅÎÜ\u0095Ñ¢¸º¼°\u0091\u0083Ô\u0095l~tk?OC@Tb(>8*\r\t\u0001ZíéáñèÅÌ×\u0099·¯§¹¹Ã\u009A\u0083\u009Dsb|cuMM\u0011U^4&04\u0015\u0007P\u0011\u0011÷áòîÕÁÁÑ\u0093ä\u008F\u009Dù®¨ºÕ\u0090ajy9TOK\u0015L1%<(+F\u0002\u0006[åüùóûÉÅÝß²è»¾¼\u0090Ë\u008B\u0096t/ys=FNWW`7<:*\n\u000E\u0014\u001C_ñäàó\u0082Ýß\u0097Ê\u00AD©ó¯\u0092\u008D\u009DØ÷", "¸Öõ»a_©Ï\u0018h\u0013÷\u001F")
				+ D("äýúÔ", "ønûf|\u0012\u009D")
				+ D("Sofw\u0019\nePZf8'>\u0010I\u0007\u001E\u0012é¬ãèÎÞÆÒØä²½¬À\u0090\u0087\u0081\u0094$x}tE\u0007ZPD7j06;F\u0014\u001B\u000E¢þùûò\u0085ØÁÛ¯»£·©\u0081Ë\u009B\u008D!aabr\u0004_Z\\`", "}¼ciÊÇÉ")
				+ text
				+ D("", "sF¸Ö@gYE")
				+ D("leb\\", "Nö^\u009D\u009D&\\")
				+ D("", "\rI§r\u0018")
				+ D("©«ÀüÓ×ÁÛØã¥¿´¦Æ\u009A\u009D\u008Fk*epz\u0006YFZ,:<6*\0\u0008S\u000Eäðû¶ôÐØ×Õ¦éÄ", "")
				+ D("\u0086\u0092ý¯ç\u00A0º¨Ã\u0083\u009F\u009Blrjp<B\nY]^\"$:<B\u0005\u0019\u001C\u001B¥ìÛÿÓÍ\u008FßÎä¿º¼À\u0093\u009C\u0094\u0092wgsmEC\u000EAY;>k8\u007F\u000F\u0003T\u0002íüâ·ìÀßÃÕ¯»ªø×", "")
				+ D("¬¥¢\u009C", "")
				+ D("ÎáèÖÆÝ\u0097Ó¤¾¸¾\u008E\u009F\u0081Ö\u008Fp`vi\u001B\"", "Äq$3ó")
				+ D(":>p_V\u001A5 *v~D\u0008\u001A\u0018òæíáùÑ\u008A××Óª¢£¾\u0086É\u0092\u008EÞg-gkCJU\u0017J*l7?\u000F\u0007\u001B\u0013]å«ÚüÁÃÇÛÛïê¦°º\u0094\u0088ÔØ#}~msB\rF^2;5$;\u000B\u0018S\u001Bï¨³þ¬\u009A\u0087\u0092\u009Aãç¹º©\u008F\u008EÑ\u008Aew|poFDE\u0018^(mh3PWP\u0016\u0010á¬àõ\u0081ÇÁ\u0098·", "&\u001C\u0011Ãkª\u00ADi÷µÙrm")
				+ D("ÀÔ®po1lwC\r\u001E\u001B!!1%?\u0006\u0018\u0016\u0008¡îàúñËÜ×Ýà¥·õ½Ã\u0099\u0081\u0099cb.ssQ\nDVP4)1)\u0007\rP\u001B\u0017öøà´«", "")
				+ D("\u008E\u008AäËÚæ¹¼¾ÂÄÐ\u0094\u0096g\u007FuxVLB\u0017X* ?5\u0016\r\u000BV\u001Fý«ó¹Ó×ÏÖÙã¬¾ªÿ\u0085\u0085\u0091\u0098hh~`?JDGO1gZ", "É}\u001D?Ö«©")
				+ D("", "")
				+ D("º¾ðßÖ\u009Aµ\u00A0½³¸Ä\u0083\u008B\u0089imae=\t\u0006\u001F\u0019&(<u=C\u0002\u001E\n\u0016üâúïÃÅ\u0090ÅË©©ýÐ", "ô\u0002¶éób\u008A7")
				+ D("fr\u000C\u0013\u0002N\u0001\u0014æª¯¸üÎÌÆÚ¡½µ¥þ\u0083\u0083\u009F\u0096m~us>GU\u0013[a;?7>\u0001K\u0014\u0016ò§ìùóÀÁÀÍÐ²¨§õè", "âC=çd\u009A\u001B«;C")
				+ D("+-GnP[_BP!l2z\u0016\u0007\u001D\u0012]óâæñ\u0080Æ\u008EÅÝª¸ñ·¹ÆÇÔ\u0098kkcy|RHFHb/?%~\u000C\u0018\u0012\u0016èë¯âøÜß\u009E\u0099³²\u00AD½ü\u0082\u0099ÑÒisoyu@\0\u001F2", "\u001AË$ûv\u0098¤w")
				+ D("ÙÛP\u007FcjpSCP\u001B#i'8,\u0001L\u0004\u0013õà¯÷½ÔÊÛËà¨¨õ¨\u0094\u0085ÑÒ dftnBIE]M5m24\u0010I\u0012\u0018\u0012á¬çÿÙÜ\u0083\u0096Î±¨ºù\u0081\u0094ÎßÖfd~}\n\r\0?", "W]¦\u0099åºÒ¡")
				+ D("¾ºòÝÝÄÒ±¥¶ù\u0081Ç\u0099\u009A\u008E`+epTO\u000ET\u001C3+8*\u007F\t\u000BT\u000Fêûõò¾\u008F\u008CÐÒ\u00A0º®µ©\u0081\u0099\u0081Ùgg}6tPJ^P#.408C\u0008\u001E\u0014\u001B¦ùñãÖ\u0085\u0090ÄË¦¤ó»\u0092ÈÅÜ×lxrvHK\u000FWS k06\u000C\u0003D_V\u00AD\u0080", "")
				+ D("Y[ÑüâåñÐÂ×\u009A\u00A0è¸¹¯\u0080Ë\u0085\u0090u`/w=TJ[K`((u<C\u0008\u0010\u001B\u0014òä÷ð\u0082ÊØÖÌ¤¯§¿\u0093\u009BÏ\u0090\u0092w,ztMAAS\u001D'$6<LG\u001D\0\u001Fëªðë¿ÆÙÜÒ±é¹¤þ\u008C\u0082\u009F\u0093ll0tqAIS\u0014K", "")
				+ D("\u009E\u009A\u0087§½ö¾\u008B\u008F\u0097Ùcd`uvW\u0007\u0012I53n!4\u0011\u000F\u0014X\u001F¦ïõøÉÝÙÔÕå¯»»\u0093\u0089\u008C\u0082\u0098w\u007F3uO\u0008[^X-9r6\u0017\tN\u0019\u0015íï±ùýÉÛÑ\u009B¶¡µ÷®\u0084\u009E\u0092\u009Dph`\u007F2\u0005X[_a+ 8)\u0001\u0005\u0006Yôè®æéÑØÞÍÑ¢í½µÂ\u0088Ð\u0094\u0091bh4yNFS\\\u001E*\"s.\t\rO\u001A\u0014êî²ûÅËÁÂ\u0090ã¾¹½±Æ\u0099\u009C\u0089fo1upTH\u0014[b+145\u0011\u0005\u0010\u0011¡ëç÷ïÅÈÆÜ²´îº²Ã\u009E\u0099\u009Diu.zkM\n]QQ#m6>\u000E\u0006\u0007W\níé³ùÎÆÛÓÓ°ë¦¶À\u0094\u009B\u0087\u008Ek~|}\0N@\u0015]c)><:F\u000F\u0018\u0014áâ¾\u009D", "&Sû>(°VàX\u0093\r\u0001Î.#");
			// The resolved target language is placed between two decoded fragments, so the system
			// message changes with the flag chosen above.
			string systemMessage = D("àÞº½ð±±\u0097Ì§\u0088cgc{\u007FQE\\T{BE", "{í¡©·b\u0015Òñ") + targetLanguage + D("¯¦", "\u0003Ált\u0018S");

			// This fixed sampling temperature is passed with every request.
			float temperature = 0.7f;

			// The ChatPro setting forces the library's GPT-4o model id. Any other setting value is
			// mapped to a model name by the helper.
			string model = (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_
				== WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__.ChatPro)
				? OpenAI.ObjectModels.Models.Gpt_4o
				: _xx_x_x__x_xxxx_x____x__._xxx_x_x__xxxx_xxx_x_x__(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_)
				;
			// This context call runs only when the note's own language is in use.
			if (!useSettingsLanguage) {
				context.__x_x__x__x_x_x_x__xxx_x();
			}
			// Only when this check on the settings member passes is state 1 set before streaming
			// begins.
			if (_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.____x_xx___x____xxx_x_xx.__xx_x_x_x_xx_x_x__xxxx_(_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x)) {
				_xx__x_x__xxx__xxx_x_xxx._x_xx_xx_x_xxxxx_x_x_x_.__x__x_x_x_xxxxxxx_x____((Ixlerio.__xx__x_x_xxxx__x__x_xx_)1);
			}
			// Task.Run moves enumeration of the reply stream off the caller's thread. UI work
			// returns to it through Post.
			await Task.Run(async () => {
				await foreach (var reply in _xx_x_x__x_xxxx_x____x__._x_xxx_x___x__x_x_xx_xx_(prompt, systemMessage, temperature, model)) {
					// Cancellation is checked once per received reply, so a request in progress
					// finishes its current chunk before it stops.
					cancellationToken.ThrowIfCancellationRequested();
					// Post only queues the update. Each lambda captures its own reply, so updates
					// are applied in arrival order, and some may still be pending when the task
					// completes.
					synchronizationContext.Post((_) => {
						context.__xxx____x_x_xxxx_xx._xxxx___xxxx__xx___xx___(reply, out bool _, true);
					}, null);
				}
			});
		}

	}

}
