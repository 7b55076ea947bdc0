/*
 * Implements a "Notes.Rewrite" command that rewrites either the selected text or the whole text
 * from a typed instruction. The action method opens a text-entry dialog at the mouse pointer, and
 * its callback hands non-blank input to an inherited call. The async method builds two strings
 * around the instruction and the source text, then streams chunks from a model call on a worker
 * task. It posts each chunk back through the caller's synchronization context into the session.
 * Every literal string passes through the private XOR routine before use.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._x_x_x_________xx_____x.___x_x_xxx__x_x__x;
using WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx__x_xxx_x___;
using WelreLio.___xx__xxxx_xxx_x_x___;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
	[__xx__x_xx__xx_xxxx_xxx_("Notes.Rewrite")]
	public class ___xxx__xx_xx_x___x_x___ : __xx_xxxx_____xxxxxx___x
	{
		/// <summary>
		/// The command is available only when the base check passes and the text lookup, the same
		/// one the async method uses as its no-selection source, returns non-blank text.
		/// </summary>
		public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ target)
		{
			return base.__x__x_xxxxx_x_x__x____x(target) && !string.IsNullOrWhiteSpace(__x__xx__xxx_x_____x__x.__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_x__xx__x__xx_x_x____x_.___xxxxx_x_x_x_xx_x__._x__x____xxxxxxx_xxxxxx));
		}

		/// <summary>
		/// The label depends on whether there is a current selection: one decoded string goes to
		/// the lookup when there is none, another when there is one, always with argument 0.
		/// </summary>
		public override string _xxx____xx___x_xx_xxxx_x(___x_x_x__x____x__xxxx__ target)
		{
			if (!_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
			{
				return _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__key("ÀåüõþÈÉ\u009Aõ\u00AD½µ¤ð·\u0089\u0084\u0088k}uYqQI", ""), 0, false);
			}
			return _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__key("", "\u0096E¿%\u0082ÏKä"), 0, false);
		}

		/// <summary>
		/// Same selection test as the method above, but the decoded strings go to the lookup with
		/// argument 1.
		/// </summary>
		public override string _x_xxxx__x__xxx_____xx(___x_x_x__x____x__xxxx__ target)
		{
			if (!_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
			{
				return _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__key("=êáþûÏÌ\u0081øÒ°®¡÷²\u0082\u0099\u0087\u0095pn\\vTB", ""), 1, false);
			}
			return _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__key("PuLENXYj\u0005=-\u0005\u0014@'\u0019ôøøìúõÈØÞ¡½¹¸°", "\u0019¾\u000F,jaL"), 1, false);
		}

		public override string _x_xxxxx__x___x___x___x => __key("", "");

		public override void __x__xxx__x______x_x__x(_xx__x_x_x__xx__xxx___xx session)
		{
			// The delegate forwards the dialog's text to the handler below, so blank input is
			// filtered there and not here.
			__x_xx_xx___x_________ dialog = new __x_xx_xx___x_________(__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x, delegate(string text)
			{
				_x___x_xxxxx_x___x__x_xx(text);
			}, (Ixlerio._x__xxx_xxx_x__x_xxxxx_x)3, 16.0, "", _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__key("ÞÈÉÃÙÚê\u0099·®\u0092\u008E\u009A\u0090²k\u007Fw7pKOVY+%=<:\u0014", " \u009CM\u0090Ù+ó"), 0, false), 1024);
			Xwt.Point mouseLocation = Xwt.Desktop.MouseLocation;
			// Subtracting half the width and half the height centres the dialog on the pointer.
			// For example, a pointer at (500, 300) and a 400 by 200 dialog give a location of
			// (300, 200).
			mouseLocation.X -= (double)dialog.Width / 2.0;
			mouseLocation.Y -= (double)dialog.Height / 2.0;
			dialog.Location = mouseLocation;
			dialog.Show();
		}

		public void _x___x_xxxxx_x___x__x_xx(string text)
		{
			// Null, empty or whitespace-only text is dropped without any call.
			if (!string.IsNullOrWhiteSpace(text))
			{
				__x__xxxx__xx___x___xx_x(__x__xx__xxx_x_____x__x, text, _x___x_xx_xxxxx_x_xxx);
			}
		}

		/// <summary>
		/// XORs each character with a mask built from k. The base is the sum of the first four
		/// characters of k, so k needs at least four characters or indexing throws. The mask for
		/// position i is (base + 7i) % 255, so it stays in 0..254. For k = "ABCD" the base is 266,
		/// giving masks 11, 18 and 25 for i = 0, 1 and 2. XOR is its own inverse, so running the
		/// result through again with the same k returns s.
		/// </summary>
		private static string __key(string s, string k)
		{
			char b = (char)((int)k[0] + (int)k[1] + (int)k[2] + (int)k[3]);
			char[] array = s.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ (int)((b + (char)(i * 7)) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// The syncContext argument must be non-null, because every streamed chunk is posted
		/// through it. The options parameter is not read here.
		/// </summary>
		protected override async Task ___xxx_x_x_xxx____xxx___(_xx__x_x_x__xx__xxx___xx session, string instruction, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx options = null)
		{
			Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ selection = session._xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_;
			bool hasSelection = session._xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____;
			string text = session._xxxx__xxx__xxxx_xx___xx._xx_xxx__xx__x_x_______x._xxxx__x_xx_x_xxx___(selection._x______x___x_x__x_x___x, selection.__x___x___x_x_xx_x_x____, false);
			string text2 = session.__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(session._x__x____xxxxxxx_xxxxxx);
			// With no selection the whole text from the session lookup is used; otherwise only the
			// text between the selection's two positions.
			string source = ((!hasSelection) ? text2 : text);
			// text3 is awaited before anything in the session changes, and it is embedded in the
			// first combined string.
			string text3 = await _xx_xxx_x___x____x__x__x(source);
			if (!hasSelection)
			{
				// This session call runs only when there was no selection, before any output is
				// written.
				session._xx_x__x_x_xxx_xxx___x();
			}
			if (_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx._xx_xxx__xx__x_x_______x._xxx_xxx_x_x__x__xxxx___(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx))
			{
				_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx._xx__xx_xx__xxxxxxxxxxxx((Ixlerio.__xx_____x____xx_x_x_xxx)1);
			}
			// The first argument to the streaming call is joined from many decoded pieces, with
			// text3 spliced into the middle.
			string key = __key("ËöÕ\u0087ÏÇÙã«¿ø¾\u0095\u009E\u009D\u0088wk\u007Fl?REUOb!5;.\u0016L\u0006\täúü¶ïÁÜÀÐ´¢î¡´\u0086\u0083\u0083Ømf|~xL]_\u0018Q)91(B\0\u001EW\u001F¥èúüÇÍÝÓÓ°ë¡\u00AD\u0099\u008B\u008BÚ\u0088kew7\0ca\u0015r\u000C\u001Eq4:\u0007\u0006T\u000Fêì°çìÊÁÃÎá§½öº\u0091\u0082\u0096\u009Cmaasn\u0004_ZX4g7:)D\u001C\u0014X\u001Dãèú»ÒÛßÁ×¡©·ú\u0096\u0081\u009B\u009EÝqc3nIM\u000FCN!9|S", "ç«\u0014êBõ\u008Aò\u0091òØDp") + __key("", "") + __key("Ðêáò\u009A\u0087úÝÙã¿¢½\u00ADÆ\u009A\u009D\u0097o*ajpPDP^b0?\"~\u0012\u0005\u0007\u0012¡é¯åéÝÇ×\u0099´¨î§¹\u0094\u0098\u0098\u008Ce'z}yJX\u0011LZ>9t2\u000CGP%\u001BòþúîÄ\u0088ÛÞØä¿·¡\u0094Ç\u0087\u009BÜpcw9SWKVU%#4<\u007F\u0015\u0019\r\u0017ç©çÿ÷ÉÉ\u0093Ê³\u00AD¼³¯\u0092\u0082\u009C\u009E!iao=iJ@R$(9;|\u0005\u0005\u0003\u0015\u001EòùýõÅ\u0087º", "\u0096Êw«©Y@nz") + __key("ÈÁÞð", "") + __key("", "0\\ði²\u0089\u009CRs/§\u009F\u00A0") + __key("", "£9\u0099;qÓ$/ïy\u0091") + text3 + __key("", "2i±ë\u0081ïÌñ7\u0011") + __key("U_ÖÿñèÇÛÆÒ\u009E¤¢ªú\u008C\u0089\u009D\u009D\u0099j{}:GG][\\0?;7\u0007G\u001A\u001D\u001D÷ªðôíÃÌÐÂâ¬¨¾\u00AD\u0091\u009FÓ\u0093l)d\u007F{\u0005XVB5fE", "KËêv}'¾\u0008") + __key("EB[w", "") + __key("", "") + __key("äð\u0082\u00AD\u0080Ì\u0087\u0092g)37}MMA[\"<*$}\u0002\u0004\u001E\u0015ïðëñ¼ÁÓ\u0091Ù\u009Fµ½µ¸\u0087É\u0084\u0098ÞbhztVL\u0010V\u001E\r)2>\u0008\u0006\u0008Z]óã÷ëÅ\u0087\u008D\u0095Ë¬¿½¼ÿ\u0094\u0088\u0084\u0089fytvk\u0006LZ\u001B~!airEOPZöçúúù\u0084Ù×É²¢½°²\u0097Ê\u0090\u0096 ;f'\"\u0003K_\\\u001F5\"t4\u000CGz", "") + __key("\u0010d\u001E!<@\u0013\u0006\u0010\\©ªòðþÔÌ×Ï§»ð±±\u0089\u0080\u009C\u008Dgm0ug\u0005M\u0013I1),3}\u0002\u0004\0YõéáçøÆØÔÜ\u009Fª¤§¯\u0091Çú", " /Z\u0093[S\u001E") + __key("", "") + __key("\u0083\u0095é°¯ñ¹ÿ\u0088\u0098\u0099\u0099fx1~pJA[L'-p5'E\rS\tñéìó½ÂÄÀ\u0099¯µª°®\u0086\u008EÑ\u0094itzf2)", "»r\"^A\u0015") + __key("¡³ÏÒÍ\u008FÂÕ¶®·ù\u0088\u009E\u009E\u009D\u0099jx24\r\n\u000ESS1j0x7\t\u001F\u001D\u0001íçäöò\u0085ÞÆÖ¤æÅ", "\u0082Yr>À") + __key("", "ÑS\u008Aµ9\u0081") + __key(".*BmmTBAU&i1w)\n\u001E\u0017Zöáûþ½Å\u008BÂØ©µîººÃÀÑ\u009Bhf|t\u007FWOCK\u001F \"&{\u000B\u001D\u0011\u001B\u0017æ¬çÿÙÜ\u0083\u0096Î±¨ºù\u0081\u0094Îß\u0095pj~pC\r\0?", "\u009D\u0010Üx,R") + __key("", "±j(E\u001B×") + __key("CU/öøã÷êÈÉ\u0094Úâ¾¿¥ºÅ\u009B\u009A\u008Ej)q7nDEA\u001A..o\"5\u0016\u000E\u0017Yª§íýýÑËÒÌÚ´¾ô½\u008D\u009BÐ\u009E\u008Aga}xKSUS\u001E'#?>A\u001C\n\u000E\t¨«áìÃÏ\u008EÔÏãàûò¶\u0092\u008C\u0098\u0092`*pv{\u0006O[W&cz}po", "\u0096ß;¼¸6\u001E@") + __key("", "cZ\u008AüøÇyWí3\u0002") + __key("\u0094à\u0081¡§ü\u0080\u0085\u0095\u009D ebz\u007FHY\u001D\u0018O39t/\n\u001B\u0015\u0012^å¬ñûÂÃÛßÞ¯ë±±\u0081\u0095\u008F\u0096\u0088aya9OI\u000EAT&##x0\u0011\u0003T\u0017ëçõ·ÿÇÃÅßá¼§³ý\u0094\u008A\u0080\u0098fznfu\u0008\u000BFQ%g-:2\u0017\u000F\u001F\u000C_òâ´è×ÛÂØË«¨ó³\u008FÈ\u008EÖ\u009Ejhv:CD@UVd$<y\u0014\u000F\u000BU\u0010êäô¸ýÃÁÛÌîé¤¿»\u008BÌ\u0087\u0092plu7sJ^V\u001A!h-7>\u000F\u001F\u001B\u001Aë§íýýÑËÒÌÚ´¾ô´\u008CÉ\u0084\u009F\u009Bo\u007F4tUG\u0010[W+)s8\u0004\u0004\0\u0001]ðã÷¹ÃÈÀÁÙ\u00AD¾ñ¬°Æ\u009E\u0081\u0089qedv{\u0006DZ\u001B#i38:\0L\u0011\u0016îëä¸\u0097", "");
			// The second argument wraps the user's instruction and the chosen source text between
			// decoded fragments.
			string text4 = __key("n02><@\u0013\u0001U=óúýá¥\u0086\u008F", "åA¢sû,MZ\u008E\u009FO") + instruction + __key("Ny", "\u0093=ô¦¹V!ó÷¯") + __key("\u0090éæØ", "\u0010naÝÐ") + __key("j/2<69C>\u0014\0\u000B¼\u0087\u009E", "ÃÜ\u0011\u0087Y:Ð") + source + __key("ò", "Ô2º7\u0094õV4S");
			float num = 0.7f;
			// When the configured kind equals value 1, the model is fixed to Gpt_4o; any other
			// kind is mapped by a lookup on that setting.
			string model = ((__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__ == (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.AiModelKind)1) ? OpenAI.ObjectModels.Models.Gpt_4o : _____x__x___x__x_x_x_x_.__xx___x_x_xxx_____xxx_x(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__));
			// Task.Run moves the enumeration off the calling thread, so the session is touched
			// only through the posted delegates.
			await Task.Run(async delegate
			{
				IAsyncEnumerator<string> enumerator = _____x__x___x__x_x_x_x_.____xx_xx_xxxx______x(key, text4, num, model).GetAsyncEnumerator();
				try
				{
					while (await enumerator.MoveNextAsync())
					{
						string text5 = enumerator.Current;
						// Cancellation is checked after each chunk arrives and before it is
						// posted. When it throws, the loop ends and the finally block still runs.
						cancellationToken.ThrowIfCancellationRequested();
						syncContext.Post(delegate
						{
							// Each chunk goes to the session write call with true as its last
							// argument; the out flag is ignored.
							session._xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(text5, out bool _, true);
						}, (object)null);
					}
				}
				finally
				{
					// Disposing in finally releases the stream on normal end, on cancellation and
					// on any failure inside the loop.
					if (enumerator != null)
					{
						await enumerator.DisposeAsync();
					}
				}
			});
		}
	}
}
