/*
 * Part of a partial class for format painting and format sync, working on parsed paragraphs and
 * their spans. One method reports, for seven format keys, whether each format holds for a text:
 * either one forced value for all, the text's span format, or a check across every span. The
 * heading and indent methods share one pattern: hand the work to an organizer callback when a
 * static check on the source passes, otherwise parse the source into paragraphs, change their
 * format fields and rebuild the text. Literal strings pass through DecodeFormatText before use.
 */
using System; using System.Collections.Generic; using System.Linq; using Ixlerio._x______xx__xxxxxxx_xxx; namespace Ixlerio._x__xx__x_xxxxx_xx______ { public partial class ___xxx__xxx_xx_x_xxx_x__ {
		#region 格式刷&格式同步	
		#region 应用格式&格式刷		
		/// <summary>
		/// Builds a map with exactly seven keys, each added once, so Add never meets a duplicate
		/// key; when applyAll has a value, every key gets that value and no span is read.
		/// </summary>
		internal Dictionary<_xx_xxx_xx_x_xxxxxx_x_, bool> _xxxx_xxxxx__x_x_xx____(List<__x_____xx_x__x____x_xxx> paragraphs, _xxxxx_xx_____x__ text, bool? applyAll = null){
			var result = new Dictionary<_xx_xxx_xx_x_xxxxxx_x_, bool>();
			if(applyAll != null){
				// 全选
				result.Add(_xx_xxx_xx_x_xxxxxx_x_._x___x_x_xxxxx__x__x, applyAll.Value);
				result.Add(_xx_xxx_xx_x_xxxxxx_x_._____xxx_xx__x__x_x_x, applyAll.Value);
				result.Add(_xx_xxx_xx_x_xxxxxx_x_.__x_x___x_x_xxxxxxxx__x_, applyAll.Value);
				result.Add(_xx_xxx_xx_x_xxxxxx_x_._x____x_x_xxxxx_xx_x__x_, applyAll.Value);
				result.Add(_xx_xxx_xx_x_xxxxxx_x_.___x_______xxxx__x__x__x, applyAll.Value);
				result.Add(_xx_xxx_xx_x_xxxxxx_x_._x___x__x___x_x_x__xxx_, applyAll.Value);
				result.Add(_xx_xxx_xx_x_xxxxxx_x_.__xxx_xxxx_x__x_x___xxx_, applyAll.Value);
				return result;
			}
			__x_x_xxxx___x_xx___xx_x spanFormat;
			_xx_xxx__x_xxx__x_xx___ paragraphFormat;
			bool hasFormat1, hasFormat2, hasFormat3, hasFormat4, hasFormat5, hasFormat6, hasFormat7;
			// Only spanFormat is read below; it describes the text's own span format.
			_xx_x_x________x_x___x_x(text, out paragraphFormat, out spanFormat);
			// When the text's flag is false, the value is the span format's own flag. When it is
			// true, the value is true only if no span in any paragraph lacks the flag. For
			// example, three spans with one lacking it give false, and no spans at all give true.
			// The six assignments below repeat this for their own span flags.
			hasFormat1 = !text.___x__x___x____x__x_xxxx ? spanFormat.__x_x____x______xxxx__ : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span.__x_x____x______xxxx__))
			;
			hasFormat2 = !text.___x__x___x____x__x_xxxx ? spanFormat._x_xxx__x__xxxxxxx_____x : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span._x_xxx__x__xxxxxxx_____x))
			;
			hasFormat3 = !text.___x__x___x____x__x_xxxx ? spanFormat._x____x_x____x_x_xx_xx_x : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span._x____x_x____x_x_xx_xx_x))
			;
			hasFormat4 = !text.___x__x___x____x__x_xxxx ? spanFormat._x__xx__x__xxxx_xx_xxx_x : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span._x__xx__x__xxxx_xx_xxx_x))
			;
			hasFormat5 = !text.___x__x___x____x__x_xxxx ? spanFormat.___xxxx__xxx_xx______x_x : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span.___xxxx__xxx_xx______x_x))
			;
			hasFormat6 = !text.___x__x___x____x__x_xxxx ? spanFormat._xxx__x___x____x____x_xx : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span._xxx__x___x____x____x_xx))
			;
			hasFormat7 = !text.___x__x___x____x__x_xxxx ? spanFormat._xx_xxxxxxx__xxx_x_xxxxx : 
				!paragraphs.Any(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(span => !span._xx_xxxxxxx__xxx_x_xxxxx))
			;
			result.Add(_xx_xxx_xx_x_xxxxxx_x_._x___x_x_xxxxx__x__x, hasFormat1);
			result.Add(_xx_xxx_xx_x_xxxxxx_x_._____xxx_xx__x__x_x_x, hasFormat2);
			result.Add(_xx_xxx_xx_x_xxxxxx_x_.__x_x___x_x_xxxxxxxx__x_, hasFormat3);
			result.Add(_xx_xxx_xx_x_xxxxxx_x_._x____x_x_xxxxx_xx_x__x_, hasFormat4);
			result.Add(_xx_xxx_xx_x_xxxxxx_x_.___x_______xxxx__x__x__x, hasFormat5);
			result.Add(_xx_xxx_xx_x_xxxxxx_x_._x___x__x___x_x_x__xxx_, hasFormat6);
			result.Add(_xx_xxx_xx_x_xxxxxx_x_.__xxx_xxxx_x__x_x___xxx_, hasFormat7);
			return result;
		}
        /// <summary>提升或降低Heading级别</summary>
        /// <param name="source">原文本</param>
        /// <param name="result">执行后返回的格式化文本</param>
        /// <param name="direction">格式化的操作方式（1或-1）</param>
        /// <returns>格式化后的字符串</returns>
        internal string _xx_xxxx_xxx____x__x_x__(_xxxxx_xx_____x__ source, out _xxxxx_xx_____x__ result, int direction){
			// Only 1 or -1 is allowed; any other value throws, with the value appended to the
			// message.
			if(direction != 1 && direction != -1){
				throw new Exception(DecodeFormatText("XviGA]_b-5;*\u0004L\u0005\u001Bíýê¶", "ÚÒF\u001D9\u0015Ùê\u0013cJ°Ë") + direction);
			}
			// When this check on the source passes, the change runs through the organizer
			// callback. The callback runs this same method on the organizer's own object with the
			// same direction and wraps the joined string and formatted text in the private struct.
			if(____x___x_xxxx__x_xxx_x_._x_xx_xxxxxxx_x_x____x_(source.____xxx_x___xxx__xx_x_, source._xx_x__x_x_x_xxxxxxxx_x))
				return _xxx__x______x___x__x__x(source, out result,
					(_x______xx__xxxxxxx_xxx.IIxlerioOrganizer organizer) =>
					{
						var joined = organizer.___x__x_x_xxxxx___x_x._xx_xxxx_xxx____x__x_x__(organizer._xx_x_x__x_x_x__xxx___x_, out var formatted, direction);
						return new __x__xx___x_xxx__xxx_x_ {
							__x_xx__xx____x____xx_x = joined,
							____xx____x___xx__xxxx_ = formatted,
						};
					}, false
				);
			// Parses the source with all three options false; the paragraphs are changed in place
			// and rebuilt at the end.
			var paragraphs = _xx____xxxxx_xxx_x_xxx.___x__x_x_xxxxx___x_x._______xxxxx__xx_xx___x(source, false, false, false);
			// If every paragraph has one of these three flags set, the change becomes an indent
			// change: direction -1 outdents and 1 indents. All is true for an empty list, so no
			// paragraphs also takes this path.
			if(paragraphs.All(paragraph => paragraph._x_x__x_xxxx___x_xxx__xx.__xxxx____xxxxx_xx__xxx || paragraph._x_x__x_xxxx___x_xxx__xx._xxxx_xxx__xxxx__x____ || paragraph._x_x__x_xxxx___x_xxx__xx._x_x__x_x_xx_xx_____x_)){
				return __x_xxx_x____x_x_xxxxx_(source, out result, direction == -1);
            }
			foreach(var paragraph in paragraphs){
				// The level moves by direction and is clamped at zero: level 0 with direction -1
				// becomes -1 here, then is reset to 0. No upper clamp is applied.
				paragraph._x_x__x_xxxx___x_xxx__xx.__x_x_x_x___x_x__x_x___x += direction;
				if(paragraph._x_x__x_xxxx___x_xxx__xx.__x_x_x_x___x_x__x_x___x < 0){
					paragraph._x_x__x_xxxx___x_xxx__xx.__x_x_x_x___x_x__x_x___x = 0;
				}
			}
			// The rebuild returns the pieces and sets result; the pieces are joined with a decoded
			// separator.
			return string.Join(DecodeFormatText("(", "\u009DÌReÏ0"), _xx____xxxxx_xxx_x_xxx.___x__x_x_xxxxx___x_x._xx_x_____x_x__xxxx__xx_(paragraphs, out result));      
		}
        /// <summary>增加或减少缩进</summary>
        /// <param name="source">原文本</param>
        /// <param name="result">格式化后的文本</param>
        /// <param name="outdent">是否减少缩进</param>
        /// <returns></returns>
        internal string __x_xxx_x____x_x_xxxxx_(_xxxxx_xx_____x__ source, out _xxxxx_xx_____x__ result, bool outdent){
			// Same delegation as in the heading method, passing outdent through to the organizer's
			// method.
			if(____x___x_xxxx__x_xxx_x_._x_xx_xxxxxxx_x_x____x_(source.____xxx_x___xxx__xx_x_, source._xx_x__x_x_x_xxxxxxxx_x))
				return _xxx__x______x___x__x__x(source, out result,
					(_x______xx__xxxxxxx_xxx.IIxlerioOrganizer organizer) =>
					{
						var joined = organizer.___x__x_x_xxxxx___x_x.__x_xxx_x____x_x_xxxxx_(organizer._xx_x_x__x_x_x__xxx___x_, out var formatted, outdent);
						return new __x__xx___x_xxx__xxx_x_ {
							__x_xx__xx____x____xx_x = joined,
							____xx____x___xx__xxxx_ = formatted,
						};
					}, false
				);
			var paragraphs = _xx____xxxxx_xxx_x_xxx.___x__x_x_xxxxx___x_x._______xxxxx__xx_xx___x(source, false, false, false);
			foreach(var paragraph in paragraphs){
				var line = ____x___x_xxxx__x_xxx_x_.__xx____x_xxxxxx_x_xx_x_(paragraph.__xxxxxx_xxxx_xx_xxx__);
				// Paragraphs whose line text passes this check are left unchanged.
				if(!_x_____xxxx_xxx___x__xx_.___xx_x_xxx_x______xxx__(line))
				{
					// The offset is the level field times two plus the length of the derived
					// prefix string. For example, a value of 3 and a prefix of length 2 give an
					// offset of 8.
					int offset = paragraph._x_x__x_xxxx___x_xxx__xx.__x_x_x_x___x_x__x_x___x * 2;
					offset += _x_____xxxx_xxx___x__xx_._xx_x_x____xx_____xx_x_x(paragraph._x_x__x_xxxx___x_xxx__xx._x____xx_x_xx_xx___x___).Length;
					var position = new _xx_x________x___xxxxx_x(paragraph.__xxxxxx_xxxx_xx_xxx__, offset);
					// A positive enum value takes the list branch. There, the enum steps by one
					// only when the source flag is false, and it stops at the value checked for
					// each direction. When the flag is true, list paragraphs keep their value.
					if((int)paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____ > 0)
					{
						//肯定是有序列表（含无序）
						if(!source.___x__x___x____x__x_xxxx)
						{
							if(outdent)
							{
								if(paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____ != ____xxx_xxxx_x_x__x__x__._xx___xx_____x_xx__x__xx)
									paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____ -= 1;
							}
							else
							{
								if(paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____ != ____xxx_xxxx_x_x__x__x__._xx_x__xxxxxx_xx_xx___x)
									paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____ += 1;
							}
						}
					}
					else
					{
						if(outdent)
						{
							// Outdenting subtracts one only if the character at the computed
							// position is a tab. The length test comes first so that indexing past
							// the end of the line cannot throw.
							if(line.Length > position.______xxx___x__x__x__x_x && line[position.______xxx___x__x__x__x_x] == '\t'){
								paragraph._x_x__x_xxxx___x_xxx__xx._x__x____x___x_x_x__x__x -= 1;
							}
						}
                        else
						{
							// Indenting adds one to the same field on every branch, whichever flag
							// is set.
							if(paragraph._x_x__x_xxxx___x_xxx__xx._xxxx_xxx__xxxx__x____)
								paragraph._x_x__x_xxxx___x_xxx__xx._x__x____x___x_x_x__x__x += 1;
							else if(paragraph._x_x__x_xxxx___x_xxx__xx.___xxxxxxxx__xxx_xxx___x)
								paragraph._x_x__x_xxxx___x_xxx__xx._x__x____x___x_x_x__x__x += 1;
							else
								paragraph._x_x__x_xxxx___x_xxx__xx._x__x____x___x_x_x__x__x += 1;
						}
					}
				}				
			}
			// Joins the rebuilt pieces with a decoded separator and returns them; result comes
			// from the rebuild call.
			return string.Join(DecodeFormatText("[", "\x00f4y\x00fd\x00dc\x0097\x00e7E"), _xx____xxxxx_xxx_x_xxx.___x__x_x_xxxxx___x_x._xx_x_____x_x__xxxx__xx_(paragraphs, out result));      
		} 
		/// <summary>
		/// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
		/// key's first four characters cast to char. The key therefore needs at least four
		/// characters. With seed 400, index 0 uses 145 and index 1 uses 152. Applying it twice with
		/// the same key gives back the input.
		/// </summary>
		private static string DecodeFormatText(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        } 
		/// <summary>
		/// Carries the joined string and formatted text from the organizer callback back to
		/// _xxx__x______x___x__x__x.
		/// </summary>
		private struct __x__xx___x_xxx__xxx_x_ { 
			internal string __x_xx__xx____x____xx_x;
			internal _xxxxx_xx_____x__ ____xx____x___xx__xxxx_;
		}
		#endregion
		#endregion
	}
}
