/*
 * Creates an item from a name and a location and then works out what to do when the creation does
 * not simply succeed. The protected method first rejects any location that matches a pattern. It
 * then calls a create operation on a service held in a field and checks the returned data in a
 * fixed order: a ready value, a flag that leads to a message and an error result, and a flag that
 * leads to a four-option prompt. The prompt's branches are held in the variables openResult,
 * navigateResult and addResult. The two public overloads only repackage their arguments and
 * forward them to the abstract method, so the implementing class decides what that call does.
 */
namespace WelreLio._______x____xxxxx_x_xxxx
{
	public abstract partial class _xxx_xxxxxxxx____xx___x
	{
		/// <summary>
		/// Methods
		/// </summary>
		public abstract WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ _xx_xx_x__xx_x___xxxxxx(string _x____xxx__x__xx_xx_xx__, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____ _x_____xxxxx_x__xx__xx_, System.Collections.Generic.Dictionary<string, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx> _______xx__x_x_xxx_xx_, _x_x_x_xx_x_x__x_x__x_ __xxx___x__x_x___x_xxx, bool ___x_x___xx_xx_x___x_xx_, params string[] __x_xxx_x____x___xxx___x);

		/// <summary>
		/// Protected Methods
		/// </summary>
		protected WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ ___x_xx_xxx__x_x____x___(string name, string location, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ attachmentType, System.Guid thoughtId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx___xx___x_x__xx___ mode, bool firstOption, bool secondOption, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__x_xxx_x__xx__x___x extraOption)
		{
			// The pattern is rebuilt on every call to this method.
			System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(_xxxx____xx___xxx_xxx___("<21Z$Ø¶ÏÆ\u0085", "é\u00129-E)TgBû\u0094íeä8("));
			// A matching location stops the method before the service is called. A message with
			// one button text is shown and an error result built from a fixed message is returned,
			// so nothing is created for such locations.
			if (pattern.IsMatch(location))
			{
				___x_____x____x___x_x___.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("ÙëÒÌ×Ó¯¬¾£ð·\u0083\u009C\u008EMoTewSIrN5),>8\0", "WÅK0\u000FâegDÚ"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "©W\n.K"), 1, false), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("òÂÊ±£½ô®£", "2î\"mhÙÅ\u0097"), 0, false)});
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[]{_xxxx____xx___xxx_xxx___("[~HC[Ob($#?\u0006\u0004S\u000Eéí¯äòËß\u0092Ý©µ«¶¨\u008C\u0098\u0088Øoa.t<KKC\\\u001F\"?=-\u0007", "Äd\u0086h°7:ð9F")});
			}
			// Every later branch reads createResult.Data. The checks below run in order, so when
			// the first check succeeds the two flags after it are never looked at.
			WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxxxxxx__x_x_x__xx createResult = ___x_x_x_x__xx_xx___x___._____xxxxxx_x_xxx_xxx_x_(___x___xxxx___xx_xx____, attachmentType, thoughtId, name, location, mode, firstOption, secondOption, extraOption);
			if (createResult.Data._xxx_xx_xxx_xx_x_xx___ is not null)
			{
				// The follow-up call with the source id runs only when this static setting is on.
				// The same setting also gates the follow-ups in the first and third prompt
				// choices.
				if (__xxxxxxx_x__x_x_xxxxxx.___x___x______xx_x__x_x_)
				{
					__xxx_xx_x_x_xxx_xxx__x_(createResult.Data._xxx_xx_xxx_xx_x_xx___.SourceId, true, null);
				}
				// The success result wraps the ready value as it is, whether or not the follow-up
				// ran.
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__._xx_x_xx_____xx__xx_x_(createResult.Data._xxx_xx_xxx_xx_x_xx___);
			}
			if (createResult.Data._x____xxx__x__xx_xx_xxx_)
			{
				// Mode 0 and mode 1 each get their own title and message, with name as the
				// message's format argument. Any other mode value falls to the last branch, which
				// uses a third text and takes location as its argument instead.
				if (mode == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx___xx___x_x__xx___)0)
				{
					___x_____x____x___x_x___.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("4\0\u0016õùýõÅèÄÃß¦¤¾¿\u008F\u009CÁ°\u0094iiRnUIL^X \u001F=\r\u0008\u0008\u001B\u0012\u0014÷", "Û4²®}\u0083[\u0010ÜÞjv"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("PdJYEQQ!\u000C /\u0003\n\u0018\u001A\u001Bëø½ÜÈÄÊ÷É°ª±±\u0085\u0083º\u009A¨ldg~HS", "\u0099ËÐÞ\"p/\u008F"), 1, new string[]{name}), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("SmkRBZ\u0015\r\u0002", ""), 0, false)});
				}
				else
				{
					if (mode == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx___xx___x_x__xx___)1)
					{
						___x_____x____x___x_x___.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("ÃõýèÖÀÞÐÿ±¸²¹\u0089\u0085\u008A\u0098\u0089+J|vEM]wI0*11\u0005\u0003:\u001A(ëåäÿ÷Ò", "\u008E(\rÂî§ßõSBÝ"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("'\u0011\u0019\u0004\nìâôÛÕÜÎÕÕ©®¼\u00ADÎ¡\u0081\u0099\u0098aySmTFM]Y'\u001E>\u000C7\t\u0018\u0013\u0013ö", "!ÌÜ\u00970L¹ba·ð"), 1, new string[]{name}), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("ÆþæíÏÉ\u0080ú÷", "\\\u0011ÔBÓÐ\u0012*"), 0, false)});
					}
					else
					{
						___x_____x____x___x_x___.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("'\u0011\u0019\u0004\nìâôÛÕÜÎÕÕ©®¼\u00ADÎ²\u009C\u0099½p\u007FszHBJaS\u0017\">-8\u000E\u0019", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "\u0085Z\u001BÄ´Ê"), 1, new string[]{location}), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("\u0082²º¡³\u008DÄ¾³", ""), 0, false)});
					}
				}
				// Whatever the mode, this branch always ends with an error result built from a
				// fixed message. The create data is dropped.
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[]{_xxxx____xx___xxx_xxx___("\u008B·\u00A0Ó\u009Bn{uvz\\\u000CVB(;;%}\u000B\u0005R\nïòüöù", "")});
			}
			if (createResult.Data.__xxx_x______x___x____)
			{
				string choice;
				// The title and message are chosen by mode in the same way as the branch above:
				// name is the argument for modes 0 and 1, and location for any other value. The
				// same four option texts are offered in each case.
				if (mode == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx___xx___x_x__xx___)0)
				{
					choice = ___x_____x____x___x_x___.__xxx__x__xxxxxxx______x(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "ªF°<\u009E#a"), 1, new string[]{name}), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("\u0088¤¬«\u0089\u0083Ú¸bdr}s", "\u008E\u000EÊcîÁOÎ\u0003C³u×"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("E\u007FgfhJDVyK2,73\u000F\u000C\u001E\u0003PÄè÷", "×¤ÀÂ£5ºÒïy_"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("êÎÔ·¿»·\u0087¦\u009A\u0081\u009Dgc\u007F|NS\0{]5#69+\u0003", "ÑNj%;!ýh"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("àÔÚÉµ¡¡±\u009C\u0090\u009F\u0093\u009Aiejxi\nyWI,&-0", "#\u0012÷x*@ÍIó"), 0, false)});
				}
				else
				{
					if (mode == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx___xx___x_x__xx___)1)
					{
						choice = ___x_____x____x___x_x___.__xxx__x__xxxxxxx______x(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("5\u000F\u0017öøúôÆéÛÂÜ§£¿¼\u008E\u0093À³\u0093howkaSZT_+/5\u000C0$\u001F\u0015\u0012ì", "õ62\u0012\râô=["), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___(">úàãã÷ËËòÎµ©¬¾°\u0081\u0085\u0086×GgcrxVjFM!$&087\u00053\n\u001Eïã", ""), 1, new string[]{name}), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("¹v~ewq\u0008nUU!,<", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("VbH[[_S#\n&-\u0001\u0004\u0006\u0018\u0019íþ¿ÙûÂ", "\u008Bù¶Ö\u009E"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "wì¯©fn\u008Cd\u0014%É"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("¸}e`nHFHwI0*11\r\u0002\0\u0001RÑïáôþÅÈ", "\u0098âï\u0092Ç"), 0, false)});
					}
					else
					{
						choice = ___x_____x____x___x_x___.__xxx__x__xxxxxxx______x(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("ÎêðÓÓÇÛÛ\u0082¾¥¹¼\u008E\u0080\u0091\u0095w$DjsgY@Z!!53\n\n.\u0001\u001Bèæ", "\"Þ÷\u0092\u0016äø@kk¥{½"), 1, new string[]{location}), new string[]{WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("ÕëÑØÜÔï\u008B®¸¾\u0081\u0087", "\t«Ö\u000Cí?HXmýÜ\u0008Ä"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("<øîýáõÍÍðÌË§®¼¶\u0087\u0087\u0084Ù¿bi", "°ûbjd\u008B÷$"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___(" \u0014\u001A\tõááñÜÐßÓÚ¨ª«»¨Í¤\u0090\u008Ei`oay", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("»~dgoKGWvJ1-02\u000C\r\u0001\u0002SÖîâõÁÄË", "û¿ýES\u0005\"ÁÏú¯\u001A\u0097"), 0, false)});
					}
				}
				// Each comparison is ordinary string equality between the prompt's return value
				// and a text fetched again here. A value that matches none of the three tests ends
				// at the error return at the bottom of this block.
				if (choice == WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "õ[\u001FkõþËTH"), 0, false))
				{
					// Runs the same service operation as the third choice, on the identifier from
					// the create data, but without the helper that the third choice calls first.
					WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ openResult = ___x_x_x_x__xx_xx___x___._x_____xxxxxx_____x__(___x___xxxx___xx_xx____, createResult.Data.____xx_xx____x__x___x__x);
					// The follow-up runs only when the check method on the result returns true and
					// the static setting is on. Otherwise the result is returned unchanged.
					if (((WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>)openResult)._xxx__xx__x____x_x_() && __xxxxxxx_x__x_x_xxxxxx.___x___x______xx_x__x_x_)
					{
						// The follow-up uses the SourceId of the first entry in the returned
						// Attachments.
						__xxx_xx_x_x_xxx_xxx__x_(System.Linq.Enumerable.FirstOrDefault<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>((System.Collections.Generic.IEnumerable<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>)openResult.Data.Attachments).SourceId, true, null);
					}
					return openResult;
				}
				if (choice == WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "\\O¤RÌY;"), 0, false))
				{
					// The existing type picks the follow-up. Value 2 sends the existing id
					// straight to the follow-up, and value 3 resolves a link first. Any other
					// value, or no value, skips the follow-up but still returns the navigate
					// result below.
					System.Nullable<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_> existingType = createResult.Data._x_x_xxxxx_x_x__xxxx_x_x;
					WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ expectedType = (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_)2;
					// The HasValue test stops a null type from matching through GetValueOrDefault.
					// The non-short-circuit & evaluates both sides, and neither side has a side
					// effect.
					if (existingType.GetValueOrDefault() == expectedType & existingType.HasValue)
					{
						__xxx_xx_x_x_xxx_xxx__x_(createResult.Data.__xxxxxx_xxxx__x_x_x_xx.Value, true, null);
					}
					else
					{
						// The same nullable value is read again and compared with 3, using the
						// same null guard.
						existingType = createResult.Data._x_x_xxxxx_x_x__xxxx_x_x;
						expectedType = (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_)3;
						if (existingType.GetValueOrDefault() == expectedType & existingType.HasValue)
						{
							// Fetches the link for the existing id and builds a source wrapper
							// from the link's Id, type 3 and a fixed kind. It passes that wrapper
							// to another object's method, then runs the follow-up on the link's
							// ThoughtIdA with the wrapper as the third argument instead of null.
							WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx link = __xx_x_x_x_xx___xx_xx_x_(createResult.Data.__xxxxxx_xxxx__x_x_x_xx.Value, true).Link;
							WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____ linkSource = new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)link).Id, (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_)3, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx._x_xxxx_xxx_______xx_xx);
							__x__xx___x___x__x__x_x_._______xx_x_xx__xxx__xx(linkSource);
							__xxx_xx_x_x_xxx_xxx__x_(link.ThoughtIdA, true, linkSource);
						}
					}
					// The result comes from the same factory as the error returns, given a fixed
					// message. Its Data is then replaced with a new object whose DidNavigate is
					// true, so callers can tell this outcome apart by that flag.
					WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ navigateResult = WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[]{_xxxx____xx___xxx_xxx___("õÏ¶¨³¿³\u0080\u0082\u0087Úcebr\u007FAU\u0013_9!<\".D\u0002\u001CYâõïüò\u008D\u008AäËÚ´íµ¨\u0089\u008C\u0094×\u008Ai-zzT@WVJ l'5A\u001C\u0007\u001F\u000E¤ÿúöÕÀÆÁ\u0092", "")});
					navigateResult.Data = new WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_xx_xxxxxx_x___x__xxx_();
					navigateResult.Data.DidNavigate = true;
					return navigateResult;
				}
				if (choice == WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xxxx____xx___xxx_xxx___("", "v5È<ó\u000F\u0004e"), 0, false))
				{
					// The helper runs with the create result, location and type before the service
					// call. That step is the only difference from the first choice's path, and the
					// follow-up and return below are handled the same way.
					__x_x_xxxxx_xx__xx_xx_xx(createResult, location, attachmentType);
					WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ addResult = ___x_x_x_x__xx_xx___x___._x_____xxxxxx_____x__(___x___xxxx___xx_xx____, createResult.Data.____xx_xx____x__x___x__x);
					if (((WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>)addResult)._xxx__xx__x____x_x_() && __xxxxxxx_x__x_x_xxxxxx.___x___x______xx_x__x_x_)
					{
						__xxx_xx_x_x_xxx_xxx__x_(System.Linq.Enumerable.FirstOrDefault<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>((System.Collections.Generic.IEnumerable<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>)addResult.Data.Attachments).SourceId, true, null);
					}
					return addResult;
				}
				// No recognised choice: an error result is returned without a second service call.
				return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[]{_xxxx____xx___xxx_xxx___("", "")});
			}
			// Reached when the ready value is null and neither flag is set. The create result's
			// own Errors are passed on, cast to the generic result type first.
			return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(((WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxxxxxx__x_x_x__xx>)createResult).Errors);
		}

		/// <summary>
		/// Overload for a bare source. It passes a null name, wraps the source with a fixed kind
		/// and forwards the other arguments unchanged.
		/// </summary>
		public WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ _xx_xx_x__xx_x___xxxxxx(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource _x_____xxxxx_x__xx__xx_, System.Collections.Generic.Dictionary<string, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx> _______xx__x_x_xxx_xx_, _x_x_x_xx_x_x__x_x__x_ __xxx___x__x_x___x_xxx, bool ___x_x___xx_xx_x___x_xx_, params string[] __x_xxx_x____x___xxx___x)
		{
			return _xx_xx_x__xx_x___xxxxxx((string)null, new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(_x_____xxxxx_x__xx__xx_, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx._x_x___x____xxx_xxxx_xxx), _______xx__x_x_xxx_xx_, __xxx___x__x_x___x_xxx, ___x_x___xx_xx_x___x_xx_, __x_xxx_x____x___xxx___x);
		}
		/// <summary>
		/// Overload for a single value. The helper builds the dictionary from that value and a
		/// one-element array holding the last string, and the same string is also sent as the only
		/// params element. For example, passing "x" gives the helper the array {"x"} and the
		/// abstract method the params {"x"}.
		/// </summary>
		public WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ _____xx_____x___x_xx___x(string __xxx__x_x__x_xxxxxx____, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource ______x__xxxxx_xxx_xxxxx, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx ___x_xxxx_____x_xxxx_x, _x_x_x_xx_x_x__x_x__x_ ___x_xxx___x_x_x__xx__x, bool __xx_x___x_x__x_x___x___, string __xx___x____x__xx_x__x__)
		{
			return _xx_xx_x__xx_x___xxxxxx(__xxx__x_x__x_xxxxxx____, new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(______x__xxxxx_xxx_xxxxx, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx._x_x___x____xxx_xxxx_xxx), __xxx_xx_xxx____xxx(___x_xxxx_____x_xxxx_x, new string[]{__xx___x____x__xx_x__x__}), ___x_xxx___x_x_x__xx__x, __xx_x___x_x__x_x___x___, new string[]{__xx___x____x__xx_x__x__});
		}
	}
}
