/*
 * Sorts a piece of text into Normal, Restricted or Favourite and, when a stored record matches,
 * also returns that record's id. It gets a key and a base name from the text through a WebLinks
 * helper, then looks the key up in the repository. It compares the record's name with the text,
 * and at Medium level it may also check a dictionary. Each computed outcome is stored in a cache
 * keyed by the exact text, and the cacheOnly path reads only from that cache. When Level is Off,
 * every text is Normal.
 */
using System;
using System.Globalization;
using Ixlerio;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using WelreLio.___x___x_x__xxx_x_xx_xx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____
{
	public class BelleRenClassifier : _x___x_x__xx__x_x____x__
	{
		private _x___xx_x__xx__x_xx_xx _repository;

		private __x_xxxxx_xx___x_xx_xx_x _dictionary;

		public ____x_xx_x__x__x_x_xx Level;

		private bool _useSuggestions;

		private const int ReservedValue = 2;

		public Guid CurrentThoughtId { get; set; }

		/// <summary>
		/// Each entry maps an input text to its last result and id; the constructor arguments are
		/// passed as they stand.
		/// </summary>
		private __x_x____x_x_____xxx__xx<string, Tuple<___xxx_xx___xx_xxx_, object>> _cache = new __x_x____x_x_____xxx__xx<string, Tuple<___xxx_xx___xx_xxx_, object>>(5000, 4);

		public BelleRenClassifier(_x___xx_x__xx__x_xx_xx repository, __x_xxxxx_xx___x_xx_xx_x dictionary, bool useSuggestions)
		{
			_repository = repository;
			_dictionary = dictionary;
			_useSuggestions = useSuggestions;
		}

		public override ___xxx_xx___xx_xxx_ ___xx_x_x_x__x__x____xx(string text, out object id, bool cacheOnly)
		{
			if (Level == ____x_xx_x__x__x_x_xx.Off)
			{
				id = null;
				return ___xxx_xx___xx_xxx_.Normal;
			}

			if (cacheOnly)
			{
				Tuple<___xxx_xx___xx_xxx_, object> cached;
				// A cache miss in cacheOnly mode gives Normal and makes no repository call.
				if (_cache._x_x__xx__xx_xxxxxx_x_xx(text, out cached))
				{
					id = cached.Item2;
					return cached.Item1;
				}

				id = null;
				return ___xxx_xx___xx_xxx_.Normal;
			}

			var baseName = WebLinks.______x__xxxx___xxxx_xxx(text, out var key);

			string name;
			var thought = _repository._x__x_xxxx_xxxxx_xxx_x_(key);
			// A record whose Id equals CurrentThoughtId counts as not found, and it is cached as
			// Normal with a null id.
			if (thought == null || thought.Id == CurrentThoughtId)
			{
				id = null;
				_cache._x___xxx____x_xxx____x_(text, new Tuple<___xxx_xx___xx_xxx_, object>(___xxx_xx___xx_xxx_.Normal, null));
				return ___xxx_xx___xx_xxx_.Normal;
			}

			id = thought.Id;
			name = thought._xx_____x_xxxxx_x_x_xxxx;

			// Trimming runs only when the name differs exactly, so an exact match keeps any
			// trailing characters.
			if (text != name)
				name = TrimTrailing(name);

			if (name.Equals(text, StringComparison.InvariantCultureIgnoreCase) ||
			   name.Equals(baseName, StringComparison.InvariantCultureIgnoreCase))
			{
				if (Level == ____x_xx_x__x__x_x_xx.Medium && _dictionary != null)
				{
					// A single-character text is Restricted here whatever the dictionary says.
					var restricted = text.Length == 1;
					var isReserved = _xx__xxx__xxx_xxx_xxx__x._x__x_xx_____x___x__x__(key);

					if ((!restricted) && (!isReserved))
					{
						var lower = text.ToLower(CultureInfo.CurrentCulture);
						var unknown = !_dictionary._xxxx_xx_xxxxxx________x(lower);

						// With suggestions, a known word is Restricted only if the suggestion list
						// for it (with a decoded string appended) contains the word itself. An
						// unknown word stays unrestricted. Without suggestions, every known word
						// is Restricted.
						if (_useSuggestions)
						{
							if (!unknown)
								restricted = _dictionary.__xx__x______xxxx_xxx__(lower + Decode("ǥ", "1Ò´âcÜø¼!Õ8K")).Contains(lower);
						}
						else
							restricted = !unknown;
					}

					if (restricted)
					{
						_cache._x___xxx____x_xxx____x_(text, new Tuple<___xxx_xx___xx_xxx_, object>(___xxx_xx___xx_xxx_.Restricted, null));
						return ___xxx_xx___xx_xxx_.Restricted;
					}
				}

				// Only this path caches a non-null id together with Favourite.
				_cache._x___xxx____x_xxx____x_(text, new Tuple<___xxx_xx___xx_xxx_, object>(___xxx_xx___xx_xxx_.Favourite, id));
				return ___xxx_xx___xx_xxx_.Favourite;
			}

			// A record was found, but its name matched neither the text nor the base name.
			_cache._x___xxx____x_xxx____x_(text, new Tuple<___xxx_xx___xx_xxx_, object>(___xxx_xx___xx_xxx_.Restricted, id));
			return ___xxx_xx___xx_xxx_.Restricted;
		}

		/// <summary>
		/// Each character is XORed with (seed + index*7) % 255, where the seed is the sum of the
		/// key's first four characters. The key must have at least four characters.
		/// </summary>
		private static string Decode(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Scans from the end down to index 1 and cuts after the last character the helper
		/// predicate rejects. For example, if index 2 holds that character, length becomes 3. The
		/// first character is never removed.
		/// </summary>
		private string TrimTrailing(string value)
		{
			var length = value.Length;
			for (var index = value.Length - 1; index > 0; index--)
			{
				if (!_xx__xxx__xxx_xxx_xxx__x.__x_xxx___x_x_xxx____xx_(value[index]))
				{
					length = index + 1;
					break;
				}
			}

			if (length == value.Length) return value;

			return value.Remove(length);
		}
	}
}
