/*
 * Rewrites marked-up text and gives line-, range- and word-level access to the lines of a partial
 * class. The first method finds pairs of opening and closing markers, pattern by pattern. It
 * records each change as a position-based replacement against the unchanged input and applies them
 * all in one pass. Most other members read lines through the shared line accessor and line count.
 * Block lookups walk outward from a line until a boundary line, and the position predicates test
 * the characters on either side of a column.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Ixlerio.___xxx________xx_xxx___ {
	public partial class _xxx_xx__x_x_xx__x_ {

		/// <summary>
		/// Patterns are searched in array order. Each pattern is matched again and again until the
		/// search fails, then the next pattern starts from column 0. Matches are masked in working
		/// so they are not found twice, and the replacement positions still refer to text. A second
		/// pass then lifts labels out of the result and re-inserts the first one.
		/// </summary>
		string _x__x_x_xx___x__x__x__x_(string text) {
			// When this check holds, the input comes back untouched and none of the steps below
			// run.
			if (_xx__x____x__xxx____xxx_.________xxxx_x___xxxx___(text)) return text;
			text = _xx__x____x__xxx____xxx_._xx_x_xxxx_x_xxx_x___(text, _xxx_____x_xx_x_xx__x_("ºïæ¥", "h% Ø"+char.ConvertFromUtf32((int)0x0090)+"Ïím"));
			
			List<_xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x> replacements = new List<_xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x>();
			
			___xx_x_xx_____xxx__xx__[] patterns = new ___xx_x_xx_____xxx__xx__[]{
				_xx__x____x__xxx____xxx_._____xx__x__x_xxxxxx__xx, 
				_xx__x____x__xxx____xxx_._xxx_xxx_xx_xx_x__x_xx_x, 
				_xx__x____x__xxx____xxx_._x____x__xx__xxxx_x_x, 
				_xx__x____x__xxx____xxx_._xxxx_xxxxxxx__xxx_xx_, 
				_xx__x____x__xxx____xxx_._x___xx__x_x_x_xx__xx___};
			int patternIndex = 0;
			int initialStart = 0;
			int searchStart = initialStart;
			string working = text;
			// Only working is pre-processed here, so this rewrite steers where markers are found
			// but never reaches the output directly.
			working = _xx__xxx_xxxxxxx_xxxx__x(working);

			while(patternIndex < patterns.Length){
				___xx_x_xx_____xxx__xx__ pattern = patterns[patternIndex];
				string opener = pattern._xx____xx_x__x_x_x_x__x_;
				string closer = pattern._x_xxxxxx__x_xx___x_xxx_;

				int openPos = -1, closePos = -1;
				bool hasCloser = false;
				// The last three arguments come from the pattern itself, so each pattern controls
				// its own matching rules. When the search fails, the else branch advances to the
				// next pattern.
				if(_xx__x____x__xxx____xxx_._x_x_x_x__xxx___x_xx_(working, opener, closer, searchStart, pattern._xx__xxx__xxxx_xxx___xx_, pattern._x_xx__xxx_x____xxx__xx_, pattern._xx___xxxx_______x_x_x_x, out openPos, out closePos, out hasCloser)){
					// With no closer, closer becomes empty, so the closing replacement is a pure
					// insertion at closePos and the masking loop below writes nothing for it.
					if(!hasCloser){
						closer = "";
					}

					if(pattern == _xx__x____x__xxx____xxx_._x____x__xx__xxxx_x_x){
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(openPos, opener.Length, _xxx_____x_xx_x_xx__x_("y?m", "»\u008F Ùûä")));
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(closePos, closer.Length, _xxx_____x_xx_x_xx__x_("×Ý"+char.ConvertFromUtf32((int)0x008A)+"?", "\u009EL.Ò+÷\u0094")));
					}else if(pattern == _xx__x____x__xxx____xxx_._____xx__x__x_xxxxxx__xx){
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(openPos, opener.Length, _xxx_____x_xx_x_xx__x_("u#\"<[", "ü;GÉîÒD")));
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(closePos, closer.Length, _xxx_____x_xx_x_xx__x_("Â)~ay"+char.ConvertFromUtf32((int)0x001C)+"", "¿L"+char.ConvertFromUtf32((int)0x00AD)+"E+h"+char.ConvertFromUtf32((int)0x00F4)+")[+")));
					}else if(pattern == _xx__x____x__xxx____xxx_._xxx_xxx_xx_xx_x__x_xx_x){
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(openPos, opener.Length, _xxx_____x_xx_x_xx__x_(">zeg"+char.ConvertFromUtf32((int)0x0020)+"", "ÐÛòbÜÞ¥ÒZ¢")));
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(closePos, closer.Length, _xxx_____x_xx_x_xx__x_("Í×sr~+", " ý"+char.ConvertFromUtf32((int)0x0036)+char.ConvertFromUtf32((int)0x009D)+char.ConvertFromUtf32((int)0x008D)+"\u0027,)P")));
					}else if(pattern == _xx__x____x__xxx____xxx_._xxxx_xxxxxxx__xxx_xx_){
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(openPos, opener.Length, _xxx_____x_xx_x_xx__x_(""+char.ConvertFromUtf32((int)0x0016)+"D"+char.ConvertFromUtf32((int)0x0006)+"", "4"+char.ConvertFromUtf32((int)0x008E)+"´²a")));
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(closePos, closer.Length, _xxx_____x_xx_x_xx__x_(""+char.ConvertFromUtf32((int)0x000D)+""+char.ConvertFromUtf32((int)0x0017)+"Jx", "")));
					}else if(pattern == _xx__x____x__xxx____xxx_._x___xx__x_x_x_xx__xx___){
						int contentStart = openPos+opener.Length;
						int labelOffset, labelLength;
						// The label is looked up only in the content between opener and closer;
						// labelOffset is relative to contentStart.
						string label = _xx__x____x__xxx____xxx_.____x_xxxx_________x_x(working.Substring(contentStart, closePos-contentStart), out labelOffset, out labelLength);
						
						if(label != null){
							// The label keeps all but its first two and last two characters; for
							// example, a ten-character label keeps its middle six.
							label = _xxx_____x_xx_x_xx__x_("p", "c"+char.ConvertFromUtf32((int)0x0085)+"I"+char.ConvertFromUtf32((int)0x001E)+" ")+label.Substring(2, label.Length-4);
							// The label's span is deleted from the output and blanked in working
							// with the same number of filler characters, so later positions in
							// working keep their columns.
							replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(contentStart+labelOffset, labelLength, ""));
							string head = working.Substring(0, contentStart+labelOffset);
							string blanks = new string(_xx__x____x__xxx____xxx_._xxx_xxx_x___xx_xx_x___x[0], labelLength);
							string tail = working.Substring(contentStart+labelOffset+labelLength);
							working = head + blanks + tail;
						}
						
						// If no label was found, label is null, and C# string concatenation treats
						// it as empty.
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(openPos, opener.Length, _xxx_____x_xx_x_xx__x_("Çpzpv", "ðhr0Q"+char.ConvertFromUtf32((int)0x009B)+"")+label+_xxx_____x_xx_x_xx__x_("ß", "ÏÊãc"+char.ConvertFromUtf32((int)0x0099)+"Ô")));
						replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(closePos, closer.Length, _xxx_____x_xx_x_xx__x_(""+char.ConvertFromUtf32((int)0x00D9)+"Ã"+char.ConvertFromUtf32((int)0x0080)+""+char.ConvertFromUtf32((int)0x008A)+"cg.", "")));
					}

					// When the marker opens and closes alike, the search resumes after the closer.
					// Otherwise it resumes just past the opener, so pairs inside this one's
					// content are still searched.
					if(opener == closer){
						searchStart = closePos+1;
					}else{
						searchStart = openPos+opener.Length;
					}

					// Working is rebuilt with the opener and closer overwritten by the filler, so
					// the same pair cannot be matched again and the loop moves on. The text
					// between them is copied unchanged.
					var builder = new System.Text.StringBuilder();
					builder.Append(working.Substring(0, openPos));
					for(int i = 0; i < opener.Length; i++){
						builder.Append(_xx__x____x__xxx____xxx_._xxx_xxx_x___xx_xx_x___x);
					}
					int middleLength = closePos-(openPos+opener.Length);
					builder.Append(working.Substring(openPos+opener.Length, middleLength));
					for(int j = 0; j < closer.Length; j++){
						builder.Append(_xx__x____x__xxx____xxx_._xxx_xxx_x___xx_xx_x___x);
					}
					builder.Append(working.Substring(closePos+closer.Length));
					working = builder.ToString();
					
				}else{
					// Search start resets to column 0 because each pattern scans the whole (partly
					// masked) string from the beginning.
					patternIndex++;
					searchStart = initialStart;
				}

			}
			
			// All collected replacements are applied to the original text in one call, which is
			// why every recorded position refers to text rather than to a shifted intermediate
			// string.
			string result = _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x._____xxx__xx___x_x_x___(text, replacements);
			string remaining = result;
			replacements.Clear();
			string firstLabel = null;
			// Each found label is blanked in remaining before the next search, so the loop ends
			// once the finder returns null. Only the first label is kept; every label is scheduled
			// for deletion from result.
			while(true){
				string found = _xx__x____x__xxx____xxx_.____x_xxxx_________x_x(remaining, out int foundPos, out int foundLength);
				if(found == null) break;
				if(firstLabel == null){
					firstLabel = _xxx_____x_xx_x_xx__x_("ã", "")+found.Substring(2, found.Length-4);
				}
				replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(foundPos, foundLength, ""));
				remaining = remaining.Substring(0, foundPos) + new string(_xx__x____x__xxx____xxx_._xxx_xxx_x___xx_xx_x___x[0], foundLength) + remaining.Substring(foundPos+foundLength);
			}
			
			if(firstLabel != null){
				// Only the insertion point is used from this call. A replacement of length 0
				// inserts without removing anything.
				int insertPos = _xx__x____x__xxx____xxx_.__x_xx_xxx__xxx__x____(result, out __xxx__x___x_x_x_xxxxx_ kind, out string info);
				replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(insertPos, 0, _xxx_____x_xx_x_xx__x_(""+char.ConvertFromUtf32((int)0x0011)+"GK#'", "")+firstLabel+_xxx_____x_xx_x_xx__x_("Í", "")));
				// The second insertion sits at result.Length, which appends after the last
				// character.
				replacements.Add(new _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x(result.Length, 0, _xxx_____x_xx_x_xx__x_("ÿ"+char.ConvertFromUtf32((int)0x00E5)+char.ConvertFromUtf32((int)0x00A2)+char.ConvertFromUtf32((int)0x00A8)+char.ConvertFromUtf32((int)0x00BE)+char.ConvertFromUtf32((int)0x0088)+char.ConvertFromUtf32((int)0x00D3)+"", "")));
			}
			
			// This second batch is applied to result, the output of the first pass, so its
			// positions are measured against result.
			return _xx__xxx__xx___x_xx___xx._xx_____xxx____xx_x__x._____xxx__xx___x_x_x___(result, replacements);
		}

		/// <summary>
		/// Each regex match is rebuilt from group 1 and literal pieces. Group 2 becomes the same
		/// number of 'x' characters, so its original content is hidden from the marker search.
		/// </summary>
		string _xx__xxx_xxxxxxx_xxxx__x(string text)
			=> _xx______x_x___xxx____x_.Replace(text, match => {
				string target = match.Groups[2].Value;
				target = new string('x', target.Length);
				return _xxx_____x_xx_x_xx__x_("i", "")+$"{match.Groups[1]}"+_xxx_____x_xx_x_xx__x_("+U", "Èr²"+char.ConvertFromUtf32((int)0x0088)+"}"+char.ConvertFromUtf32((int)0x0014)+"4¦â2")+target+_xxx_____x_xx_x_xx__x_("¹", "`m\u001B§Ö\tT\u0096Þã");
			});

		/// <summary>
		/// True on the last line, or when the following line is empty; lineIndex plus one must then
		/// be a valid line.
		/// </summary>
		private bool __x_x_xx__x_xxxx_x__x___(int lineIndex) => lineIndex >= (___x____xxxx__xx_xx_-1) || _xxx_xx_x_xx_x_xx____x_x(lineIndex+1).Length == 0;

		/// <summary>
		/// True on the first line, or when the preceding line is empty.
		/// </summary>
		private bool _x_xxx_xx_xxx_x____xxxx_(int lineIndex) => lineIndex == 0 || _xxx_xx_x_xx_x_xx____x_x(lineIndex-1).Length == 0;

		/// <summary>
		/// Clamps start and the end to the string length instead of throwing; length -1 means to
		/// the end. Example: "hello", start 3, length 10 gives pEnd 5 and returns "lo"; start 9
		/// becomes 5 and returns "".
		/// </summary>
		private static string ___x____x_x____x_xx___x(string text, int start, int length = -1) {
			if(text == null) return "";
			start = Math.Min(start, text.Length);
			int pEnd;
			
			if(length == -1){
				pEnd = text.Length;
			}else{
				pEnd = Math.Min(start+length, text.Length);
			}
			return text.Substring(start, pEnd-start);
		}

		public string GetText(_xx_x_____xxxx_x_____xx_ from, _xx_x_____xxxx_x_____xx_ to, bool transform = false) {
			// A sentinel position at either end yields an empty string instead of a range.
			if(from == _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx || to == _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx) return "";
			
			string line;
			// On a single line the range is the columns from from up to but not including to.
			if(from._x_x__xxx___xx____xxx_x == to._x_x__xxx___xx____xxx_x){
				line = ___x____x_x____x_xx___x(_xxx_xx_x_xx_x_xx____x_x(from._x_x__xxx___xx____xxx_x), from.___xxx_xx_xx_____xxx___x, to.___xxx_xx_xx_____xxx___x - from.___xxx_xx_xx_____xxx___x);
				if(transform){
					line = __x___xxxx_xxxx_x__x_(line);
				}
				return line;
			}
			
			// For several lines, the first line is taken from its column to the end and the last
			// line up to its column. Every line but the last is followed by the separator literal.
			string firstPart = _xxx_xx_x_xx_x_xx____x_x(from._x_x__xxx___xx____xxx_x);
			firstPart = ___x____x_x____x_xx___x(firstPart, from.___xxx_xx_xx_____xxx___x, -1);
			
			string lastPart = _xxx_xx_x_xx_x_xx____x_x(to._x_x__xxx___xx____xxx_x);
			lastPart = ___x____x_x____x_xx___x(lastPart, 0, to.___xxx_xx_xx_____xxx___x);
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(firstPart+_xxx_____x_xx_x_xx__x_("£", "Æ7q:o"+char.ConvertFromUtf32((int)0x00EB)+""));
			for( int i=from._x_x__xxx___xx____xxx_x + 1; i < to._x_x__xxx___xx____xxx_x; ++i ){
				builder.Append(_xxx_xx_x_xx_x_xx____x_x(i) + _xxx_____x_xx_x_xx__x_(""+char.ConvertFromUtf32((int)0x0080)+"", ""+char.ConvertFromUtf32((int)0x00AE)+""+char.ConvertFromUtf32((int)0x0082)+""+char.ConvertFromUtf32((int)0x0085)+""+char.ConvertFromUtf32((int)0x00D3)+""+char.ConvertFromUtf32((int)0x00F2)+""+char.ConvertFromUtf32((int)0x00CD)+""+char.ConvertFromUtf32((int)0x00C1)+" =Eª"));
			}
			builder.Append(lastPart);
			string result = builder.ToString();
			// The transform runs once on the whole joined text, not per line.
			if(transform){
				result = __x___xxxx_xxxx_x__x_(result);
			}
			return result;
		}

		/// <summary>
		/// Characters reported by the external finder and those matching the predicate are replaced
		/// with spaces. The array keeps its length, so columns in line still match position.
		/// </summary>
		public string GetWordAt(_xx_x_____xxxx_x_____xx_ position, out _xx_x_____xxxx_x_____xx_ wordStart, out _xx_x_____xxxx_x_____xx_ wordEnd) {
			string line = _xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x);
			
			char[] chars = line.ToCharArray();
			
			bool changed = false;
			
			WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xx_xxx____x_x____xxx_.__xxx______________x_xx_(line, (int foundStart, int foundLength) => {
				changed = true;
				for(int pos = foundStart; pos < foundStart+foundLength; ++pos){
					chars[pos] = ' ';
				}
			});

			for(int i = 0; i < chars.Length; ++i){
				if(___x_xx_xx_xx__xxxx_xx_x._xxx___xxx___x___xx__xx_(chars[i])){
					chars[i] = ' ';
					changed = true;
				}
			}

			if(changed) line = new string(chars);
			
			// A position past the line end, or on a character the word predicate rejects, returns
			// "" with both outs set to position.
			if(position.___xxx_xx_xx_____xxx___x >= line.Length || !WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(line[position.___xxx_xx_xx_____xxx___x])){
				wordStart = wordEnd = position;
				return "";
			}
			
			int start=-1;
			// Scans left and right from the position while the predicate holds. Start is the
			// leftmost and stop the rightmost matching column; wordEnd is exclusive. Example: if
			// columns 3–4 match but 2 and 5 do not, position 4 gives start 3, stop 4 and wordEnd
			// column 5.
			for(int i = position.___xxx_xx_xx_____xxx___x; i >= 0 ; --i){
				if(!WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(line[i])) break;
				start = i;
			}
			int stop=-1;
			for(int i = position.___xxx_xx_xx_____xxx___x; i < line.Length; ++i){
				if(!WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(line[i])) break;
				stop = i;
			}
			wordStart = new _xx_x_____xxxx_x_____xx_(position._x_x__xxx___xx____xxx_x, start);
			wordEnd = new _xx_x_____xxxx_x_____xx_(position._x_x__xxx___xx____xxx_x, stop+1);
			return line.Substring(start, stop-start+1);
		}

		/// <summary>
		/// Only the character before the position is tested, against two predicates.
		/// </summary>
		public bool __xx____xx__xxxx___x_xxx(_xx_x_____xxxx_x_____xx_ position) {
			WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._x_x_x_______x__xx______(_xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x), position.___xxx_xx_xx_____xxx___x, out char before, out char after);
			return WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_.__xx_xxxxxxx__x_x_x_xx_x(before) || WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._x___xx_xx____xx_x_x_x_x(before);
		}

		/// <summary>
		/// True when the characters on both sides pass the predicate GetWordAt uses to bound a
		/// word.
		/// </summary>
		public bool _xxx_x_x_xx_______xxx_x(_xx_x_____xxxx_x_____xx_ position) {
			WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._x_x_x_______x__xx______(_xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x), position.___xxx_xx_xx_____xxx___x, out char before, out char after);
			return WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(before) && WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(after);
		}

		/// <summary>
		/// True when only the character after the position passes that predicate.
		/// </summary>
		public bool ___xxxx_x_x_xxxxxx__(_xx_x_____xxxx_x_____xx_ position) {
			WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._x_x_x_______x__xx______(_xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x), position.___xxx_xx_xx_____xxx___x, out char before, out char after);
			return !WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(before) && WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(after);
		}

		/// <summary>
		/// True when only the character before the position passes that predicate.
		/// </summary>
		public bool __x_x___x__x__xxx__x___(_xx_x_____xxxx_x_____xx_ position) {
			WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._x_x_x_______x__xx______(_xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x), position.___xxx_xx_xx_____xxx___x, out char before, out char after);
			return WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(before) && !WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_xx__xxxxx__xxx__(after);
		}

		/// <summary>
		/// lastLine is derived from the block size; when the line index is out of range the list is
		/// empty and lastLine is firstLine minus one.
		/// </summary>
		void _xx___xxx__x__x__x___x__(int lineIndex, out int firstLine, out int lastLine) {
			List<string> lines = _x_x_x_____xxx_x_x__xx_(lineIndex, out firstLine);
			lastLine = firstLine+lines.Count-1;
		}

		/// <summary>
		/// Gathers the block of lines around lineIndex, bounded by lines that satisfy the boundary
		/// predicate. When lineIndex is at or past the line count, the list is empty and firstLine
		/// stays lineIndex.
		/// </summary>
		public List<string> _x_x_x_____xxx_x_x__xx_(int lineIndex, out int firstLine) {
			List<string> lines = new List<string>();
			LinkedList<string> preceding = new LinkedList<string>();
			firstLine = lineIndex;

			if(lineIndex < ___x____xxxx__xx_xx_){
				
				string current = _xxx_xx_x_xx_x_xx____x_x(lineIndex);
				
				if(_xx_x_xx_xx_xx__xx_x_x_x(current)){
					current = ____xxx_xx_xxx_x___x_x(current, lineIndex);
				}
				
				// When the flag is off, or the line is itself a boundary, the block is just this
				// line.
				if(!_x__xxxxxx___x____x_x_x || _xx__x____x__xxx____xxx_._xxx_xxxx_x_xxxx_xxxx___(current)){
					lines.Add(current);
				}else{
					// Walking back, each line gets a suffix literal and is pushed to the front.
					// allPrefixed stays true only if every preceding line starts with the literal
					// (case-insensitive), and also when there are none.
					int index = lineIndex-1;
					bool allPrefixed = true;
					for(; index >= 0; --index){
						string line = _xxx_xx_x_xx_x_xx____x_x(index);
						if(_xx__x____x__xxx____xxx_._xxx_xxxx_x_xxxx_xxxx___(line)) break;
						
						if(!line.StartsWith(_xxx_____x_xx_x_xx__x_("àçîõ", "'ôe?,6¥4"+char.ConvertFromUtf32((int)0x0098)+"²"), StringComparison.OrdinalIgnoreCase)){
							allPrefixed = false;
						}
						
						firstLine = index;
						
						preceding.AddFirst(line + _xxx_____x_xx_x_xx__x_("Ï", ""));
					}
					
					// When every preceding line carries the prefix, those lines are dropped and
					// firstLine returns to lineIndex.
					if(allPrefixed){
						firstLine = lineIndex;
					}else{
						lines.AddRange(preceding);
					}
					
					lines.Add(current);
					
					// Following lines up to the next boundary are added unsuffixed. This is
					// skipped only when the preceding lines all had the prefix and the current
					// line starts with the second literal.
					if(!allPrefixed || !current.StartsWith(_xxx_____x_xx_x_xx__x_("²¹\u0080\u0087", "I)2í\u0084\u0092"), StringComparison.OrdinalIgnoreCase)){
						for(index = lineIndex+1; index < ___x____xxxx__xx_xx_; ++index){
							string line = _xxx_xx_x_xx_x_xx____x_x(index);
							if(_xx__x____x__xxx____xxx_._xxx_xxxx_x_xxxx_xxxx___(line)) break;
							lines.Add(line);
						}
					}
					
				}
			}

			return lines;
		}
		

		/// <summary>
		/// Splits the block from the gathering method into the lines before, the line itself, and
		/// the lines after. The list index is i minus firstLine, which relies on firstLine never
		/// exceeding lineIndex.
		/// </summary>
		public void ___x_xx_xx__xxxxxxx__x__(int lineIndex, out string current, out string before, out string after) {
			var lines = _x_x_x_____xxx_x_x__xx_(lineIndex, out int firstLine);
			if(lines.Count == 0){
				current = "";
				before = after = "";
				return;
			}
			
			System.Text.StringBuilder afterBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder beforeBuilder = new System.Text.StringBuilder();
			// Each earlier line is followed by the separator, and each later line is preceded by
			// one.
			for(int i =firstLine; i < lineIndex; ++i){
				beforeBuilder.Append(lines[i-firstLine] + _xxx_____x_xx_x_xx__x_("T", "96\u0018ìñE"+char.ConvertFromUtf32((int)0x0071)+"ý"));
			}
			
			current = lines[lineIndex-firstLine];
			
			for( int i = lineIndex+1; i-firstLine < lines.Count; ++i){
				afterBuilder.Append(_xxx_____x_xx_x_xx__x_("¬", "ô¦Ã-"+char.ConvertFromUtf32((int)0x00CA)+""+char.ConvertFromUtf32((int)0x000E)+""+char.ConvertFromUtf32((int)0x0019)+"éóð")+lines[i-firstLine]);
			}
			before = beforeBuilder.ToString();
			after = afterBuilder.ToString();
		}

		/// <summary>
		/// The mode and, in one case, a drawing setting pick the array; any other mode returns
		/// null.
		/// </summary>
		public ___xx_x_xx_____xxx__xx__[] __x_x_xxxx____xxx__x_x__ {
			get {
				switch(_xxxx_xxxx__x__x__x___xx){
					case	___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x:
						return _xx__x____x__xxx____xxx_._x_x__x_xxxx____xxxx_x_x;
					case	___xxxxxxx_x_x___x__xx._xxxx_________xxx_x_xxxx:
						if(EditorDrawingSettings._x__x_x__xxxxxx_x___x_xx){
							return _xx__x____x__xxx____xxx_._xx_____xx_xx_xx___x;
						}
						return _xx__x____x__xxx____xxx_.___xx__xxxx_______x___;
				}

				return null;
			}
		}

		public ___xx_x_xx_____xxx__xx__[] ___x_x__x_xx_x_xxxx___xx {
			get {
				return _xx__x____x__xxx____xxx_.__x__x__x_x_xx____xxx_x_;
			}
		}

		_xx_x_____xxxx_x_____xx_ __xxx_____xx_x___x_____x => new _xx_x_____xxxx_x_____xx_(0, 0);
		
		/// <summary>
		/// The end position is the last line at its full length, or (0,0) when there are no lines.
		/// </summary>
		_xx_x_____xxxx_x_____xx_ ___x__x__xx___x__xx_x_x {
			get {
				if(___x____xxxx__xx_xx_ == 0) return new _xx_x_____xxxx_x_____xx_(0, 0);
				return new _xx_x_____xxxx_x_____xx_(___x____xxxx__xx_xx_-1, _xxx_xx_x_xx_x_xx____x_x(___x____xxxx__xx_xx_-1).Length);
			}
		}

		/// <summary>
		/// The kind argument is ignored; the default value is always returned.
		/// </summary>
		_xxx___x_xxxx_xxxxx_ _xxxx_xxx____xxxx__x_x_x(__xxx__x___x_x_x_xxxxx_ kind)
			=> _xxx___x_xxxx_xxxxx_.Default;

	}
}
