/*
 * Generates text into the caller's context from a settings dialog the user fills in. The main
 * override starts with stored or default settings, shows the dialog centred on the mouse, and
 * waits on a TaskCompletionSource that either dialog event completes. If the second event fired,
 * it clears a flag on the context and stops; otherwise it builds instructions and a prompt from
 * the choice and optional notebook text. It then picks a model and streams chunks on a worker
 * thread, posting each chunk back through the captured SynchronizationContext.
 */
using OpenAI.ObjectModels;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio.___xxxx____x___x___xx_x_;
using Xwt;
using Tasks = System.Threading.Tasks.Task;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;

[______xx_x_xxxxx_x_x_x_("Notes.Generate")]
public class _x__xx_x____xxxxxxxx__x_ : _____x__xxx_xx_xx__ {
	public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context) {
		_x_x__x___xxx_x_x__xx_xx(context, null, __xx_x_x___x____xxx__x);
	}

	/// <summary>
	/// Awaits the dialog result, then the whole stream. An OperationCanceledException from the
	/// token escapes through the awaited Task.Run to the caller.
	/// </summary>
	protected override async Tasks _x_xx_x__x__xx__xx____xx(____xx__xx_____x_x___xxx context, string text, CancellationToken cancellationToken, SynchronizationContext syncContext, Notice? origin = null) {
		_x__x_xx_x___x__xxxxx_xx settings;
		// Picks one of three sources. With no stored settings it builds fresh ones from the
		// current object. With the flag set it reuses the stored settings unchanged. Otherwise it
		// reuses the stored object but refreshes its two current-object fields and clears the
		// other two.
		if (_x_xxx____x___x__x_____x._____xx_xxxx_xxxxx_x___x == null)
			settings = new _x__x_xx_x___x__xxxxx_xx() {
				_x_xx___x_xxxxxx___x__x = ((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).__x_____x__x__x__xxx_xx_.___xx_x__xxxxxx_xxxxxxx,
				__xx_xxxxxx______x_x__x_ = ((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).__x_____x__x__x__xxx_xx_,
			};
		else if (_x_xxx____x___x__x_____x.__x___x_x______xxxx_x__x)
			settings = _x_xxx____x___x__x_____x._____xx_xxxx_xxxxx_x___x;
		else {
			settings = _x_xxx____x___x__x_____x._____xx_xxxx_xxxxx_x___x;
			settings._x_xx___x_xxxxxx___x__x = ((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).__x_____x__x__x__xxx_xx_.___xx_x__xxxxxx_xxxxxxx;
			settings.__xx_xxxxxx______x_x__x_ = ((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).__x_____x__x__x__xxx_xx_;
			settings.__x__x__x_xxxxx__xx_xxx_ = null;
			settings._xx_xx_x_x__xx___xx___xx = false;
		}

		// Properties such as Width and Height are read just below, so the dialog must exist before
		// it is positioned.
		_x__x_xx_xx__x__x_xxx__x dialog = new(__xx____xx_x_xxxx__xx__x._xx___x_xx__xxx_xxxxxx_x.Screen,
			__xx____xx_x_xxxx__xx__x.__xx___xx_x_x__x____x_x_._x_x_xxx__x____x_x__x,
			__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx,
			__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx,
			settings);
		// Centres the dialog on the pointer. With the mouse at (800, 600) and a 400×300 dialog,
		// the location becomes (600, 450).
		Point point = Desktop.MouseLocation;
		point.X -= dialog.Width / 2.0;
		point.Y -= dialog.Height / 2.0;
		dialog.Location = point;
		dialog._x_x____xxx__xxxx_xxx(point);
		dialog.__xx___xx__xxx_xx_xx_x_(__xx____xx_x_xxxx__xx__x._xx___x_xx__xxx_xxxxxx_x.Screen);
		dialog.Show();
		TaskCompletionSource<_x__x_xx_x___x__xxxxx_xx> completion = new();
		dialog.__xx_____xxx_x_xxx____xx += (_, chosen) => {
			completion.SetResult(chosen);
			_x_xxx____x___x__x_____x.__x___x_x______xxxx_x__x = false;
		};
		dialog._x_xx__x_xxx_xxxx_xxxx += (_, chosen) => {
			completion.SetResult(chosen);
			_x_x_x__xxx_xx_x_x_x_xx = true;
			_x_xxx____x___x__x_____x.__x___x_x______xxxx_x__x = false;
		};
		// Reset before awaiting, so only this dialog's events decide the outcome.
		_x_x_x__xxx_xx_x_x_x_xx = false;
		_x__x_xx_x___x__xxxxx_xx choice = await completion.Task;
		if (_x_x_x__xxx_xx_x_x_x_xx) {
			// The abort path clears this context flag and generates nothing.
			context.___xxxxx_xxxxx_xxxx_xxx_._x___x_xx_x_x_x_x__xxxx = false;
			return;
		}

		_x_xxx____x___x__x_____x.Dialogs.ShowNotification(origin);

		string? notebook = null;
		// The boolean option takes precedence. It gathers example text via the chosen object's Id;
		// otherwise the other field's property is used when it is present. When neither applies,
		// notebook stays null.
		if (choice._xx_xx_x_x__xx___xx___xx || choice.__x__x__x_xxxxx__xx_xxx_ != null)
			notebook = choice._xx_xx_x_x__xx___xx___xx ? CollectExamples(((IIdEntity)choice.__xx_xxxxxx______x_x__x_).Id) : choice.__x__x__x_xxxxx__xx_xxx_.___xx_x__xxxxxx_xxxxxxx;

		// Unscrambled fragments are interleaved, in this order, with four values from the choice:
		// two strings, a value formatted through interpolation, and a field also used in the
		// prompt.
		string instructions = string.Concat(new string[] {
			Unscramble("\u001E! |\u0002\u0018\u0014X\u001Eè\u00ADõèÑÀÃÃß«¸ó®\u0089\u0089\u009BÖ\u009A`bvh@\\JE\u001D)* 2\u0004\u0008\u0019\u001B\\íååýì\u0086ËÛÉâ¼£²¬\u0096Ì\u009C\u0094\"h0dn@OZ\\(-+v)\u000B\u001B\u001B\u001A®§×úé\u0083ËÃÝ\u009F©£¸¢Â\u0088\u009C\u009B\u0091qhp;VF\u0010DN -8z\u0008\u0006O\u0002\u0015á«ò", ""),
			choice.__xxxx_xxx_x__xxxx__xx_x,
			Unscramble("Ø\u009Fª¬º¼\u0097\u0088\u0097\u0092Ð&I[;lfd\u0017R -8z\u0015\0\nV\röäÿéÔ\u0087ÁÇ\u009C¤¿¸¼º\u008A\u0084\u009A\u009Ep*ep~R\rMT7n&2~\u0007\t\u0016\u0014¡øýùëÍÏ×Ýà°§¡´Ã\u009E\u009EØtok5iPOC\u00165", "lxS\u0080¨Ó\u007Fz1"),
			Unscramble("\u001F\u0014mM", ""),
			Unscramble("A}PA\u000B\u0018|) $4\u0011\u000CP\u0016^ëãçÿ\u0081ÉÍÙÈ°ë¦±\u0085Ç\u009A\u009A\u008Cmh2mHFZ\u0015H+/q-,\u0003\u001FT\u000BðææþúÀß\u0093Î®è¶¹¨Êá", "Ä£Èã\u0090ÇE:¥"),
			Unscramble("mjc_", ""),
			Unscramble("", ":\u0088\u009DØ$¬n"),
			Unscramble("\u0002\u0016i,.r7\u000F\u0013\u000BU\u0008ëëå¸æÉØ\u0094Ü§§µ¥¿\u0091\u0089Ó\u0097wzd7|@\u000CRJ1: .4\t\n\u0006\u001Cìþ®", ""),
			$"{choice._x_____xx_x__x___xxxxxxx}",
			Unscramble("ÿ\u0091\u0082\u0086\u009Fp*xv?JHZ\\6!~]", ""),
			Unscramble("¸¼çÅ\u0091ÖÐ²í§²\u008F\u0099\u009C\u008EÞthd~C]\u0010CV l'5\u0011\u0001\u000CV\u0013åæ÷¹À", "£Br=U\u001Aã¦`\u008A"),
			choice._x_xx___x_xxxxxx___x__x,
			Unscramble("óºÀÛ\u008FÂÕ¡ë´°\u0092\u0094\u009AÕ\u0090mew9II\u000ELS68q+*\u000B\0\u0015\tû§°Þê\u0085ÁÆÉµè\u00AD³ý\u0080\u0082\u0094\u009Fdzjxi\n!", "K\"HÝT\u0095Ô9\u00A0&"),
			Unscramble("\u0093å\u0099\u00A0¿Á¥\u008E\u0084\u0096acdt\u0001N@DP%?&0\u000E\0N\u0013\u0013ñªùýþÂÄÚÜ±é¤¸þ\u008D\u0089\u009F\u008A\"{uvzDNZV(<6xW", ""),
			Unscramble("ÊÃØö", "nCOæ0\u0011nÈ\u001D"),
			Unscramble("", "Nû\u0008Hv\u0083"),
			Unscramble("¿¹õÔË\u0095È«¯ñûÿ\u0085\u0085\u0095\u0089bie}m\u0006K[W.&'2:E\u000E\nZà¨üæüÇÎ\u0092Í¯çª°²\u008C\u009E\u0094Øa'Fp}GC__\u0013f:<>\u0010\u000CPT^òãæöÅ\u0088ÝÓÍ¶®¡¼\u008E\u0093Î\u0094\u0092$7z(\u001E\u000B\u000E\u0016\u001Fc=>-3\u0002M\u0006\u001EòûõäûËØ\u0093Û¯èó¾ïÚË\u0093\u0097e(|y=KE\u001C3", "Bs_}M\u0005\u0006½Ýåý"),
			Unscramble("ÁÓ¯ql0cv@\u000C\u0019\u001A\" .$<\u0007\u001F\u0017\u000B\u00A0ááùðÌÝÔÜ\u009F¤´ôºÂ\u009A\u0080\u0096\u009Dc-rtP\tEYQ7(6(\u0004\u000CO\u001A\u0014÷ÿá·ª", "Q ¤ÖC"),
			Unscramble("", "o\u000CÑ\u0089#\u001B%\u0098^\u001Bì"),
			Unscramble("HL&\tä¨î¶óÑÆÐÜ²ç¨º°\u008F\u0085\u0086\u009Dd'll<B\nBH^%(t=\r\u001BP\u0018\u000CáéáÿÅ\u0088ÃßÎ°¸üÓ", ""),
			Unscramble("", ""),
			Unscramble("", "æ\u009Bµ¨\u009E"),
			Unscramble("\u009D\u0097í°¾¡µ\u0094\u0086\u008BÖ\u009C%{|hE\u0008X_I,k3y\u0010\u0006\u0007\u0007\\ìì±²¿ÅÅÕÉ£ª¤²¬\u0096Ì\u0095\u0095p)yc\u007FIEP\u001A5-7\"qD\u0018\u0007\u001Aè§ïæ¼\u0089ÃÅÙÓ¯®þõè", "àÚ/ÅK\u0098\u0093"),
			Unscramble("ßÙR}}drQEV\u0019!g9:.\u0007J\u0006\u0011\u000Bî\u00ADõ»ÒÈÙÅ\u009Eªªó®\u0096\u0087ÏÜÝfdrh@K[SO7k46\u0012G\u000C\u001A\u0010çªåýçÒ\u0081\u0094È·ª¸÷¿\u0096ÌÙÐ`f|s4\u000F\u00029", "@C\u001DRKW\u00AD6/\u0085©"),
			Unscramble("", "®6÷â¬5"),
			Unscramble("5?uXFI-<>3~\u0004L\u0004\u0015óì¯áôÐÃ\u0092Øà·¯¼®Ã\u0085\u0097Ø`'lt\u007FH^X[Tf.<:\u0010\u0008\u0013\u0003\u001B÷ÿ³üÎÚ\u008FßÓ¨¢¼¼À\u0084\u0081\u0091\u0099(+alCO\u000ETOc*%06\u0015M\u001D\u0008¢àþû÷ËÉ\u0093Ù®¬ª¶óî", ""),
			Unscramble(" 4]M[\u0010TQ!)s8\r\u0007\u000C\u001D\u000E¨«âìÔ\u0087ÚÝÎ¦¯ñ¸ÿ\u0084\u008C\u0097\u0090wcrs?EEUI#*$2,\u0016L\u001C\u0014¡üçóôÖ\u008BÝÎ®ç¢¼²\u0086Ê\u0090\u009Aoqk5hKO\u0011H^4,3)\u0003\u0019\u0018[^ñäöºÂÇÁÂØª¿ò\u00AD\u008FÇ\u009D\u0080\u008EvdgwD\u0007G[\u001C\"j27;\u0003M\u0016\u0017íêû·ñË\u008CÇÒ¤è£¿³\u0081Ë\u0090\u009Cmgx:=PCWW`3&'9\u0006J\u001C\u0017\rã\u00ADô»ÀÈÓÜÊ¬¯¸ú\u0082\u0080\u008E\u0084\u009CfxvhR\u0008@X\u001D0#70\u0012G\u0001\u0002\u0012£æøöú\u0086ÏÑ×\u00AD¾ð£¶\u0080Ì\u0090\u0095l}uyj\u0005X\\\u001A2==$2\u0011\u0005\u0016Yéé®ô¼ÀÅÕÝ\u009F¤¡»¸\u0089Çú", "¤Æõ«ÀVF\u0013·;"),
		});
		// The notebook section is added only when the notebook has non-whitespace content.
		string prompt = Unscramble("ôÈÞÜßùê±", "") + choice._x_xx___x_xxxxxx___x__x + Unscramble("±Ò", "\u000FÕk\u0081wÎú\r") +
			Unscramble("\u0005\u0002\u001B7", "") +
			(string.IsNullOrWhiteSpace(notebook) ? "" : Unscramble("", "") + notebook + Unscramble("\u0080í", "")) +
			Unscramble("", "\r\u008Ea°") + Unscramble("", "");
		float temperature = choice.________xxx___x_xx_x;
		// High_Reasoning maps directly to Models.Gpt_4o. Every other setting is resolved through
		// the lookup method.
		string model = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx == ____xx_xxx_x_xx__xx_xx.High_Reasoning ? Models.Gpt_4o :
			_x____x_xx__xx___xx_x__._xxxxx___x_x_x_xxxx____(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx);
		// The stream is consumed off the calling thread, so the UI stays responsive.
		await Tasks.Run(async () => {
			await foreach (string chunk in _x____x_xx__xx___xx_x__.__xx_x__x_x___xxxxx_x__(instructions, prompt, temperature, model))
			{
				// Checked before each chunk is posted. After cancellation no further chunk reaches
				// the context, though ones already posted still run.
				cancellationToken.ThrowIfCancellationRequested();
				syncContext.Post(_ => {
					// Runs on the captured context, so the context is touched only from that
					// thread.
					context.___xxxxx_xxxxx_xxxx_xxx_._x__xx_xx__x_x_xxx__xx_x(chunk, out _, true);
				}, null);
			}
		});
	}

	/// <summary>
	/// Looks up the record for brainId and throws, with the id in the message, when the check on
	/// the result fails. Otherwise it collects one string from each entry and joins them with a
	/// separator.
	/// </summary>
	private string CollectExamples(Guid brainId) {
		List<string> examples = [];
		PlexResult lookup = ((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).GetPlex(brainId, false, false);
		if (!((__x_______xxx___xx_xxx_<PlexResult>)lookup).__x_xxxx_xx_xx_x___xx__x()) throw new Exception(Unscramble("¯\u009C\u008Fnm0yqQ\u000CT_5h;>2\u0011\u000C\u001A\r\u00A0àüôìË\u008A××Íæ¹¼´\u0097\u008E\u0098\u0083Þ", "`\u008D\u0083{7") + $"{brainId}");
		foreach (__x___x_x_xxx_x_xx_x entry in lookup.Data.__x_xxx______xxxx______x) examples.Add(entry.___xx_x__xxxxxx_xxxxxxx);
		return string.Join(Unscramble("¬§", "ú[Åd\u0017Y`"), examples);
	}

	/// <summary>
	/// XORs each character of value with a rolling mask. The seed is the sum of the key's first
	/// four characters, so key must hold at least four characters.
	/// </summary>
	private static string Unscramble(string value, string key) {
		// The char additions produce an int, and the cast keeps its low 16 bits as the seed.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
}
