/*
 * Creates attachments and routes attachment-source requests to one abstract entry point. The
 * protected method checks the location against a regular expression and then hands every argument
 * to a static creation call. It branches on the data that comes back. A value in
 * _x_xx__x___x_x_xx____x_x is returned as the result. _xx__x_xx___x_x______ leads to a message
 * whose text depends on sourceType. __x___xx_x_xxxxxxxxxxxxx leads to a four-option choice whose
 * answer picks one of three follow-up paths. The two public overloads only repackage their
 * arguments before calling the abstract method.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_ {
	public abstract partial class _x_xx___xxxx__xx__xxxx_ {
		/// <summary>
		/// Implemented by derived classes; both public overloads below end up here, so any label,
		/// item wrapping or dictionary they build is what this method receives.
		/// </summary>
		public abstract __x_xxx_xx__x_xxx___x _x_x___xxx_xx_xx___xx__(string label, _x_x__xxxxxx___x_x___x item, Dictionary<string, _x_xx_xx_xx_x__xx_xx___x> dataLists, _x_xx_xxxxxxx_x_x_x___ context, bool flag, params string[] keys);
		
		protected __x_xxx_xx__x_xxx___x ___x_x__xxxxx__x__x_x__x(string name, string location, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x linkType, Guid thoughtId, _xxxxx___x_x_x__xx___xx sourceType, bool optionA, bool optionB, ___x__xx______x______x.___x_x_x__x_x__xx_x___ settings) {
			// The pattern string comes from _xxx__xx_x_xxx_xxx__x at run time, and the Regex is
			// built anew on each call rather than cached.
			var invalidPattern = new Regex(_xxx__xx_x_xxx_xxx__x("ÔÊÙ²üð\u008Eç\u009Eí", "JpT{ÕÐO\u0089ádÈêo"));
			
			// A match ends the method before the creation call is made, so nothing is created for
			// a location the pattern accepts.
			if (invalidPattern.IsMatch(location)) {
				// Passes two texts from GetText and a one-element array of texts.
				____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("Mgn@KG[X*?|\u000B\u000F\u0008\u001A:\u001AÇøøîúçÙÀÚ¡¡µ³", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "8SÎÞð\u009D\u0084;Å"), 1, false), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ÅûáèÌÄ\u009F÷ô", "\u0001Í\r«\u009Cº;"), 0, false) });
				
				// The factory wraps message strings into the return type; the same factory later
				// carries result.Errors and the navigation result.
				return ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xxx__xx_x_xxx_xxx__x("", ";ÜÐTÃÆ|") });
			}
			
			// The outcome flags in result.Data are tested in a fixed order: the new-attachment
			// value first, then _xx__x_xx___x_x______, then __x___xx_x_xxxxxxxxxxxxx, and
			// otherwise the errors.
			var result = _x_xxxxx____x_x_x_xxxx_x._x_xx_xxx_x___xx_xxxx(__x_xx__x_x_xxxxxxx_xxx_, linkType, thoughtId, name, location, sourceType, optionA, optionB, settings);
			
			if (result.Data._x_xx__x___x_x_xx____x_x is { } newAttachment) {
				// The follow-up call with the new SourceId runs only while this static flag is
				// true; the attachment is returned either way.
				if (_xx_x__xx__xxx__x___x___._xx___x_x_x___xxxxx_xx) {
					_xxx__xx_xx____x___xxxx(newAttachment.SourceId, true, null);
				}
				
				return __x_xxx_xx__x_xxx___x._xx_x______x_xx___xxx_x(newAttachment);
			}
			
			if (result.Data._xx__x_xx___x_x______) {
				// Two sourceType values get their own texts, each formatted with name; every other
				// type falls to the else branch.
				if (sourceType == _xxxxx___x_x_x__xx___xx._xx__xxx________xxxx____) {
					____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "ú\u0085æó \u0001"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "»\u008Cç¯]$« \u0007TV¯¹r"), 1, new[] { name }), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "¯d0©"), 0, false) });
				}
				else if (sourceType == _xxxxx___x_x_x__xx___xx._xx___xx__x____xxxx_x_x) {
					____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "T\r±Ò:#"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", ""), 1, new[] { name }), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "é\u00ADÛX\u008Dô]£"), 0, false) });
				}
				else {
					// Unlike the two branches above, this text is formatted with location instead
					// of name.
					____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", ""), 1, new[] { location }), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("~6>%71H\"?", "CI#\u008C\u0014"), 0, false) });
				}
				
				return ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xxx__xx_x_xxx_xxx__x("", "¶ñÀ?{rê\u009A") });
			}
			
			if (result.Data.__x___xx_x_xxxxxxxxxxxxx) {
				// choice holds whatever string the call returns; it is compared against three
				// GetText results in turn, and a value matching none of them reaches the final
				// factory call in this block.
				string choice;
				
				if (sourceType == _xxxxx___x_x_x__xx___xx._xx__xxx________xxxx____) {
					choice = ____x____x__x_x_x_x_x.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ÜØÎÝÁÕ\u00AD\u00AD\u0090¬«\u0087\u008E\u009C\u0096fde6YOAQz6=146\0\u0008'\u0015Ãúîÿó", "¶Á5ë¼DdI"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "\u000C^wÀ@â\u0014ÌóÅ."), 1, new[] { name }), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("¼sy`tL\u0007sVP&)?", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "\u0093Èv\r\u0095'×[Ë"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "Äps\u0008ö"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("¦\u0092\u0098\u008Btn`r]W^P[W+(:/L;\u0015\u0007\u0012äïö", "5-â\u009E(·`ú"), 0, false) });
				}
				else if (sourceType == _xxxxx___x_x_x__xx___xx._xx___xx__x____xxxx_x_x) {
					choice = ____x____x__x_x_x_x_x.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("¹|bamIIItH7+202\u0003\u0003\0UÄæüóû×íÇÎ\u00A0«§³¹°\u0084°\u008B`aa", "¦\u0091¬\u0018÷`¸Ad\u001B"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("Õï÷ÖØÚÔ¦\u0089»¢¼\u0087\u0083\u009F\u009Co|!PrHOWK\u00013:4?\u000B\u000F\u0015,\u0010ÄÿõòÌ", ""), 1, new[] { name }), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", "¥@ßâÖ4\u0091:ý/\u0012-\u0008×$"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x(".\n\u0010óóçûûâÞÅÙÜ®\u00A0±µ\u0096Ç±\u0093\u009A", "Ãh\u0093«Ì\u0086µh\u009Do\u00AD¬JÖ;®½"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("]gO^@R,.\u0011#*\u0004\u000F\u001B\u0017äæû¸ÓÅÝÛÞ¡³«", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ÑãËÚÄÞÐ¢\u008D§®\u0080\u008B\u0087\u009B\u0098kx=HDXCW^!", ""), 0, false) });
				}
				else {
					choice = ____x____x__x_x_x_x_x.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("©\u008B\u0093q}yyydXG[\" \"33\u0010E'\u000BìÆúáýÀÂÔÜë©\u008F¦º\u008B\u0087", "Ã\"ä\"n\u0087\n÷"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ÎêðÓÓÇÛÛ\u0082¾¥¹¼\u008E\u0080\u0091\u0095w$DjsgY@Z!!53\n\n.\u0001\u001Bèæ", "¼~cìø\u0014ø"), 1, new[] { location }), new[] { _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("0\u000Côóáû²àËßÛÚª", " \u0083éäë\u001Fî"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("¢\u0096\u009C\u008Fpb|~aSZT_+'46+H,\u0010\u001F", "ô\u0019\u0091H"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ôÀÖµ¹½µ\u0085¨\u0084\u0083\u009Feey~L]\u001Ey_3%4;\u0015\r", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("jNT7?;7\u0007&\u001A\u0001\u001DàâüýñÒ\u0083æÞ²¥±´»", "³\u0080\u000Fë\"óv6â"), 0, false) });
				}
				
				// First option: run __xxx_x_xxx_x__xx_xxx__x on the id in _xxx_x_x_xxx__x___xxxxx
				// and return that outcome as it is.
				if (choice == _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("X\\BAM)))\u0014(\u0017\u000B\u0012\u0010\u0012ããàµãÍÔ", "\n\u001EM§@ç¶6¢\u0083ÔÏ"), 0, false)) {
					var reused = _x_xxxxx____x_x_x_xxxx_x.__xxx_x_xxx_x__xx_xxx__x(__x_xx__x_x_xxxxxxx_xxx_, result.Data._xxx_x_x_xxx__x___xxxxx);
					
					// The follow-up uses the first attachment's SourceId only when the outcome
					// method returns true and the static flag is set.
					if (reused._x_x_xxxxx______xxxx____() && _xx_x__xx__xxx__x___x___._xx___x_x_x___xxxxx_xx) {
						_xxx__xx_xx____x___xxxx(reused.Data.Attachments.FirstOrDefault().SourceId, true, null);
					}
					
					return reused;
				}
				
				// Second option: open the existing item according to its link type, then return a
				// result marked as navigated.
				if (choice == _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("#\u0015\u001D\u0008öàþðßÑØÒÙ©¥ª¸©Ê¥\u0093\u008Fhonbx", "õ\u0017ïiÛm<q\u0081Ôº)3"), 0, false)) {
					var existingLinkType = result.Data.__xx_x_____xxxx____xxxx;
					
					// Both link-type branches read _xxx_____xxx__x_x_xx_ through .Value, so they
					// expect it to be set whenever this option is chosen.
					if (existingLinkType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x._xx_x_xxxx_____x__x___x) {
						_xxx__xx_xx____x___xxxx(result.Data._xxx_____xxx__x_x_xx_.Value, true, null);
					}
					else if (existingLinkType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x._x___xxx_xxx__x__x__x_xx) {
						// For this link type, the id is first resolved to a link; the follow-up
						// targets the link's ThoughtIdA, not the id itself.
						var link = _xx___x__xxxx____xxxx_(result.Data._xxx_____xxx__x_x_xx_.Value, true).Link;
						var item = new _x_x__xxxxxx___x_x___x(link.Id, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x._x___xxx_xxx__x__x__x_xx, _x_xxxx_____xx_xxx__x_x._x_x_xx__xx__x_xxxxxxxx_);
						
						// The item is handed to this static call before it is passed on to the
						// follow-up method.
						_xxxxxx_x__x_x__xxxxx___._xx___x____x____xxxxxx__(item);
						
						_xxx__xx_xx____x___xxxx(link.ThoughtIdA, true, item);
					}
					
					var navigated = ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xxx__xx_x_xxx_xxx__x(">òùõøÊÄÕÙÊå\u00AD¿¨\u0084\u0089\u008B\u008FÝ`tziU[\u000F_Sd) 8\t\t@U)ðïã¸þÕÆÑßâ½¿÷°\u0084\u009A\u009A\u009Dc}u7jJ\u000CGR(;o\"5\u000B\u001E\u0015\u0011ô©", "\rsò\u000CÒSò") });
					// Data is replaced outright, so DidNavigate = true is the only value this
					// result carries in Data.
					navigated.Data = new _xxx__xxxx____x__xx_x_x {
						DidNavigate = true
					};
					
					return navigated;
				}
				
				// Third option: _x____xxxxxxx_xxx_xxxxx runs with the first result, location and
				// linkType, and only then does the same call as the first option, so its changes
				// come first.
				if (choice == _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("¯\u0089\u0091ssg{{b^EY\\. 15\u0016G\"\u0012\u000Eéíðÿ", "Ëï\u0085©bè\u008Að3Kè"), 0, false)) {
					_x____xxxxxxx_xxx_xxxxx(result, location, linkType);
					
					var added = _x_xxxxx____x_x_x_xxxx_x.__xxx_x_xxx_x__xx_xxx__x(__x_xx__x_x_xxxxxxx_xxx_, result.Data._xxx_x_x_xxx__x___xxxxx);
					
					if (added._x_x_xxxxx______xxxx____() && _xx_x__xx__xxx__x___x___._xx___x_x_x___xxxxx_xx) {
						_xxx__xx_xx____x___xxxx(added.Data.Attachments.FirstOrDefault().SourceId, true, null);
					}
					
					return added;
				}
				
				return ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xxx__xx_x_xxx_xxx__x("", "\u009FÖéh)UëD") });
			}
			
			// None of the three flags was set, so the creation call's own errors are returned.
			return ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x(result.Errors);
		}
		
		public __x_xxx_xx__x_xxx___x _x_x___xxx_xx_xx___xx__(IAttachmentSource source, Dictionary<string, _x_xx_xx_xx_x__xx_xx___x> dataLists, _x_xx_xxxxxxx_x_x_x___ context, bool flag, params string[] keys)
		{
			// No label is given; the source is wrapped with the ______x_____xxxxx_xx kind, and
			// dataLists and keys go through unchanged.
			return _x_x___xxx_xx_xx___xx__(null, new _x_x__xxxxxx___x_x___x(source, _x_xxxx_____xx_xxx__x_x.______x_____xxxxx_xx), dataLists, context, flag, keys);
		}
		
		public __x_xxx_xx__x_xxx___x ___x_x__xx_x_x_____xxxx_(string label, IAttachmentSource source, _x_xx_xx_xx_x__xx_xx___x dataList, _x_xx_xxxxxxx_x_x_x___ context, bool flag, string key)
		{
			// The single list is turned into the dictionary form by _x_xxxxxx__xxxxxxx_xxx__ with
			// the one key, and that key is also passed as the only element of keys.
			return _x_x___xxx_xx_xx___xx__(label, new _x_x__xxxxxx___x_x___x(source, _x_xxxx_____xx_xxx__x_x.______x_____xxxxx_xx), _x_xxxxxx__xxxxxxx_xxx__(dataList, new[] { key }), context, flag, key);
		}
	}
}
