/*
 * Maps an address to a stored entry's Id and returns Fail, Success or the
 * ______________x__xxx_xxx_xxxx outcome, caching each computed outcome under the address. A full
 * call gets a host and a domain from the address, looks the domain up in the repository, and
 * compares the entry's path with the address or the host. In the _xx_xxx____xxxxx___x__x mode it
 * also checks the filter. Calls with cacheOnly set read only the cache, so they return Fail until
 * a full call has stored that address.
 */
using System;

namespace WelreLio.___xx__xxx____xx_xxx___._____x___xxx_x_x_x____x
{
    /// <summary>
    /// Resolves addresses to stored entries and caches the outcome.
    /// </summary>
    public class LinkTargetResolver : Ixlerio._xx_x_x___x_x
    {
        private _x____xx_x_xx_xx_xxx_xx_ _repository;
        private Ixlerio._x__xx_x__x_x__xxx_x___x _filter;
        public ______x_xx_x____xxxxxxx_ Mode;
        /// <summary>
        /// When set, a listed address only matches if the filter's lookup of the lowercased address
        /// plus a decoded suffix contains it. When clear, being listed is enough.
        /// </summary>
        private bool _strict;

        private const int DefaultLevel = 2;

		/// <summary>
		/// An entry whose Id equals this value is handled like a missing entry and resolves to
		/// Fail.
		/// </summary>
		public Guid SelfId { get; set; }

		/// <summary>
		/// Keyed by the exact address string, so addresses that differ only in case get separate
		/// entries even though the path comparison ignores case.
		/// </summary>
		private Ixlerio.______x__xx_xxxxx_xx_x.__x_x_xx____x____x_xx<string, Tuple<Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______, object>> _cache = new Ixlerio.______x__xx_xxxxx_xx_x.__x_x_xx____x____x_xx<string, Tuple<Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______, object>>(5000, 4);

        public LinkTargetResolver(_x____xx_x_xx_xx_xxx_xx_ repository, Ixlerio._x__xx_x__x_x__xxx_x___x filter, bool strict)
        {
			_repository = repository;
            _filter = filter;
			_strict = strict;
        }

		public override Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______ _x_x_xxx__x_x__x_xx_x_x_(string address, out object result, bool cacheOnly)
        {
			// In Mode None nothing is looked up or cached.
			if (Mode == ______x_xx_x____xxxxxxx_.None)
			{
				result = null;
				return Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.Fail;
			}

			// On a cache miss this returns Fail and null without touching the repository.
			if (cacheOnly)
			{
				if (_cache.__x_xx_x__xxx_____xx_xxx(address, out var cached))
				{
					result = cached.Item2;
					return cached.Item1;
				}

				result = null;
				return Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.Fail;
			}

			var host = WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_._xxxx_xx_x____x__x_x(address, out var domain);

			var entity = _repository._x____x_____x_xxx_xxxx(domain);
			if (entity is null || entity.Id == SelfId)
			{
				result = null;
				// Caching the negative outcome lets a later cacheOnly call return Fail from the
				// cache.
				_cache._x_x___xxx___x_xxxx_xx(address, new Tuple<Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______, object>(Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.Fail, null));
				return Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.Fail;
			}

			// The Id stays in result on the final mismatch path but not on the filter-match path.
			result = entity.Id;
			var path = entity.___xx_xxxxx_xx_x_xxxx_x_;
			// Only a path that differs from the address is trimmed of trailing characters accepted
			// by the character test, and then compared.
			if (address != path)
			{
				path = TrimTrailingSlashes(path);
			}

			if (path.Equals(address, System.StringComparison.InvariantCultureIgnoreCase) || path.Equals(host, System.StringComparison.InvariantCultureIgnoreCase))
			{
				if (Mode == ______x_xx_x____xxxxxxx_._xx_xxx____xxxxx___x__x && _filter is not null)
				{
					// A one-character address counts as matched without consulting the filter.
					bool matched = address.Length == 1;
					bool isLocal = WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._x__x_x_x_x______xxx_xxx(domain);
					// For a local domain the filter is skipped, so it matches only through the
					// one-character rule.
					if (!matched && !isLocal)
					{
						string lower = address.ToLower(System.Globalization.CultureInfo.CurrentCulture);
						bool notListed = !_filter._x_x_____xxx_____x______(lower);
						if (_strict)
						{
							if (!notListed)
							{
								matched = _filter._xxx_xxxx_x____xx_xxxxx(lower + Decode("ŭ", "")).Contains(lower);
							}
						}
						else
						{
							matched = !notListed;
						}
					}

					// A match returns the ______________x__xxx_xxx_xxxx outcome with a null result
					// instead of Success with the Id.
					if (matched)
					{
						_cache._x_x___xxx___x_xxxx_xx(address, new Tuple<Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______, object>(Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.______________x__xxx_xxx_xxxx, null));
						return Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.______________x__xxx_xxx_xxxx;
					}
				}

				_cache._x_x___xxx___x_xxxx_xx(address, new Tuple<Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______, object>(Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.Success, result));
				return Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.Success;
			}

			// Reached when the entry's path equals neither the address nor the host, ignoring
			// case.
			_cache._x_x___xxx___x_xxxx_xx(address, new Tuple<Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______, object>(Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.______________x__xxx_xxx_xxxx, result));
			return Ixlerio._xx_x_x___x_x.____xxx_xx____x__x______.______________x__xxx_xxx_xxxx;
		}

		/// <summary>
		/// Removes all trailing slashes from a path.
		/// </summary>
		/// <param name="path">The path to trim.</param>
		/// <returns>A trimmed directory path.</returns>
		private string TrimTrailingSlashes(string path)
		{
			// Scans from the end down to index 1, and length is set at the last character the test
			// rejects. For a four-character path whose last two characters are accepted, the loop
			// stops at i = 1 and Remove(2) keeps two characters. If every character after index 0
			// is accepted, length is never lowered and the path is returned unchanged.
			var length = path.Length;
			for (var i = path.Length - 1; i > 0; i--)
			{
				if (!WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._xxxxx_xxxxx___x_x_xxx_x(path[i]))
				{
					length = i + 1;
					break;
				}
			}

			if (length == path.Length)
			{
				return path;
            }

			return path.Remove(length);
		}

		/// <summary>
		/// XORs each character with (key + 7 * i) % 255, where key is the sum of the first four
		/// seed characters. The output has the input's length, and applying it again with the same
		/// seed restores the input.
		/// </summary>
		private static string Decode(string value, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var buffer = value.ToCharArray();
            for (var i = 0; i < buffer.Length; i++) buffer[i] = (char)(buffer[i] ^ ((key + (i * 7)) % 255));
            return new string(buffer);
        }
    }
}
