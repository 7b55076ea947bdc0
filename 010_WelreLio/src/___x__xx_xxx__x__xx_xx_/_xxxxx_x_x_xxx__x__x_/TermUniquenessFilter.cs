/*
 * Classifies a term by looking up an existing repository entry through the term's normalized key
 * and, on conflict, reports that entry's id. Results are cached by raw term, and cachedOnly calls
 * answer from the cache alone. Mode 0 disables the check, and the word index can turn a violation
 * into Included.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x_x_xx__x_xxx__x___x_;
namespace WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_ {
	public class TermUniquenessFilter : Ixlerio._x_xxx_xx_xx___xxx__x__ {
		private __xx__xxx__xx__xxx _repository;
		private Ixlerio.____x___x_____xxxx_____ _wordIndex;
		public __x_xx__x_xxx_x_x__xxxx_ Mode;
		public Guid OwnerId { get; set; }

		private Ixlerio._x____x_x_xx_xxxx__xxxx._____xxxxxx__xxx____<string, Tuple<__x_xxx_xxxx_x_xx_____, object>> _cache
			= new Ixlerio._x____x_x_xx_xxxx__xxxx._____xxxxxx__xxx____<string, Tuple<__x_xxx_xxxx_x_xx_____, object>>(5000, 4);

		private bool _exactWords;
		const int Level = 2;
		public TermUniquenessFilter(
			__xx__xxx__xx__xxx repository,
			Ixlerio.____x___x_____xxxx_____ wordIndex,
			bool exactWords) {
			_repository = repository;
			_wordIndex = wordIndex;
			_exactWords = exactWords;
		}
		public override __x_xxx_xxxx_x_xx_____ ___xx__xxxxx_xxx_x_xxxx_(string term, out object conflictId, bool cachedOnly)
		{
			// Returns the default result without reading or writing the cache.
			if (Mode == 0) { conflictId = null; return 0; }
			if (cachedOnly) {
				Tuple<__x_xxx_xxxx_x_xx_____, object> cached = null;

				if (_cache.___x_x_x_x_xxx__x_x___xx(term, out cached)) {
					conflictId = cached.Item2;
					return cached.Item1;
				}
				else {
					conflictId = null;
					return 0;
				}
			}
			string normalized = WelreLio._x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__.__xx_xxx_xxx_xx_x_xxx___(term, out var key);
			_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ existing = _repository._xx_xxxxx_____x___x_xxxx(key);
			// A missing entry or one owned by OwnerId is no conflict; the default result is
			// cached.
			if (existing == null || existing.Id == OwnerId) {
				conflictId = null;
				_cache.______xx__x___x___xx_xx_(term, Tuple.Create(default(__x_xxx_xxxx_x_xx_____), (object)null));
				return 0;
			}

			conflictId = existing.Id;
			var existingText = existing.__x_xx_x__x_x_xx__x___x;
			if (term != existingText) {
				existingText = TrimTrailing(existingText);
			}
			// Matching the raw or normalized term, ignoring case, is a collision; any other text
			// is Included but still reports the existing id.
			if (existingText.Equals(term, StringComparison.InvariantCultureIgnoreCase)
				|| existingText.Equals(normalized, StringComparison.InvariantCultureIgnoreCase)) {
				if (Mode == __x_xx__x_xxx_x_x__xxxx_._x_x___x___xxxxxx___x_x)
				if (_wordIndex != null)
				{
					// One-character terms pass outright; a special key skips the word check, so a
					// longer term with one ends as a violation.
					bool isAllowed = term.Length == 1;
					bool isSpecialKey = WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__.__xxxxxxx_x________xx_(key);
					if (!isAllowed && !isSpecialKey) {
						string lower = term.ToLower(CultureInfo.CurrentCulture);
						bool isUnknownWord = !_wordIndex._xxx_x_____x_xxx__xx_xx(lower);
						// With exact words, a known word passes only if the lookup of it plus
						// ExactWordPostfix contains the lowercase term.
						if (_exactWords) {
							if (!isUnknownWord) {
								string[] txtHashPath = _wordIndex.__xxxxxxx_x__xx_x__x_x__(lower + existing.ExactWordPostfix);
								isAllowed = txtHashPath.Contains(lower);
								
							}
						} else {
							isAllowed = !isUnknownWord;
						}
					}
					// The cache keeps a null conflict id, while conflictId still holds the
					// existing id.
					if (isAllowed) {
						_cache.______xx__x___x___xx_xx_(
							term, Tuple.Create(__x_xxx_xxxx_x_xx_____.Included, (object)null));
						return __x_xxx_xxxx_x_xx_____.Included;
					}
				}
				_cache.______xx__x___x___xx_xx_(term, Tuple.Create(__x_xxx_xxxx_x_xx_____.UniquenessViolation, conflictId));
				return __x_xxx_xxxx_x_xx_____.UniquenessViolation;
			}
			_cache.______xx__x___x___xx_xx_(term, Tuple.Create(__x_xxx_xxxx_x_xx_____.Included, conflictId));
			return __x_xxx_xxxx_x_xx_____.Included;
		}
		/// <summary>
		/// Cuts just after the last character, scanning down to index 1, that the predicate
		/// rejects. If '!' is accepted and 'c' is not, "abc!!" gives "abc", but "a!!" comes back
		/// unchanged since index 0 is never tested.
		/// </summary>
		private string TrimTrailing(string text) {
			int i = text.Length;
			for(int n = text.Length-1;n > 0;n--) {
				if (!WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxx__x___xx____xx_x_(text[n]))
				{
					i = n + 1;
					break;
				}
			}
			if (i == text.Length) return text;
			return text.Remove(i);
		}

		private static string Decode(string value, string seed) {
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = value.ToCharArray();

			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 0xFF);
			}

			return new string(chars);
		}
	}
}
