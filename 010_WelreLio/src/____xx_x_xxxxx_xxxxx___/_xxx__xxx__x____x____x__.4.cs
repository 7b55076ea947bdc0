/*
 * Part of a brain class: it runs text searches against the brain, keeps thought and link hits
 * according to forgotten and private rules, and manages brain-level attachments identified by
 * fixed location strings. Search calls the search service and passes its hits through the result
 * filter. The filter loads each hit's thought or link and attaches it to the result in place. The
 * attachment methods resolve a location to a stored attachment and then either replace that file's
 * contents or create a new copy request. The last two wrappers run storage calls inside a scope
 * opened with a null argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
	public abstract partial class _xxx__xxx__x____x____x__
	{
		/// <summary>
		/// Searches this brain for thoughts.
		/// </summary>
		public List<__x_xx_x_xx__x__x__xx___> ___x__xxx_x____xx__x_xx(string __xxxxxxxx_x__xx__x_____, bool _____x_x___xx__xxx_x____, bool _x____xx__xxx_x__xxx_x_x, int __xxxxx_xx___xxx__x___ = 100)
		{
			// The timer starts before the search, so each of the two logged values is the total
			// time elapsed since entry, not the time taken by that step alone.
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			// The search text is transformed only when the first flag is set; otherwise the
			// caller's text is sent unchanged.
			var searchText = _____x_x___xx__xxx_x____ ? _xx_xxx_xxxx_xx__xxxx_xx.___xx_x_x_x__xxxxxx_xxx_(__xxxxxxxx_x__xx__x_____) : __xxxxxxxx_x__xx__x_____;
			// The result cap passed here is the literal 100, and the brain itself is passed as the
			// search scope.
			var results = _xx_xxx_xxxx_xx__xxxx_xx.__xxx__xxxx_xx_xx_x_x__x(searchText, 100, this).Result.__x_x__xx_xxx_x_x_xx__;
			// Only hits of kind ResultThought survive this step, so the filter below only ever
			// receives thought-kind results from this path.
			results = results.Where(_x_x__xxx_xxxxx_x__x_xxx => _x_x__xxx_xxxxx_x__x_xxx._________x____xx___xx_ == __xxx_x__x__xx_xxxx_x__x.ResultThought).ToList();
			_xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("gY@Z!!=20\u0011?\u0016\u001Bóëç¶þÌÎÑÒ°¨§»¨ÃÛÑ¸ ", ")ô+Ü¬s\u0015únl") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()));
			// The second flag is passed through to the filter, where it decides whether hits whose
			// entity cannot be found are still returned.
			List<__x_xx_x_xx__x__x__xx___> filteredResults = _xxx_____x___x_x__x_xx(results, _x____xx__xxx_x__xxx_x_x);
			_xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("ø´³¯¶´\u008E\u008F\u009F\u008CSbog\u007FK\nRPZ%&$4\u000B\u0007\u0004WM¥Ì³", "\\8\u009B\u0089") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()));
			return filteredResults;
		}

		/// <summary>
		/// Counts the hits whose name exactly matches the given text, ignoring case, by searching
		/// names only.
		/// </summary>
		public int ___x__x____x__x__xx_x(string ___x__x__xx_x_xx_xx_x__x, int __x_xxxx____x_x____xx_ = 100)
		{
			int count = 0;
			var searchText = _xx_xxx_xxxx_xx__xxxx_xx.___xx_x_x_x__xxxxxx_xxx_(___x__x__xx_x_xx_xx_x__x);
			// NameOnly restricts matching to names, and the cap is again the literal 100.
			foreach (var result in _xx_xxx_xxxx_xx__xxxx_xx.__xxx__xxxx_xx_xx_x_x__x(searchText, 100, this, null, null, ____xx_x_x_x__xx_xxx___.NameOnly).Result.__x_x__xx_xxx_x_x_xx__)
			{
				// A hit counts only if all three hold: the service reports an Exact match, the
				// entity is a thought, and the lowercased names are equal. Exact hits on links are
				// not counted.
				if (result.___x___x__xx_xxx_xx_xxx == __xxx___x__xx__xxx___x.Exact
					&& result.___xx__x_____xxx_x__xxx is _xxxx_____xx____xxx thought
					&& thought.___x__xx____xxxxx_xxxx.ToLower() == ___x__x__xx_x_xx_xx_x__x.ToLower())
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Turns raw hits into displayable results, filling in each result's entity in place. The
		/// caller's result objects are therefore changed even when they are dropped from the
		/// output.
		/// </summary>
		public List<__x_xx_x_xx__x__x__xx___> _xxx_____x___x_x__x_xx(List<__x_xx_x_xx__x__x__xx___> ___x___xx_x____x___xx_x, bool _x_x_xxx_xx______xx___x)
		{
			var entities = new Dictionary<Guid, ISearchableEntity>();
			// Hits carrying the flag checked here are left out of loading; they can only come back
			// through the missing-entity branch below.
			List<Guid> thoughtIds = ___x___xx_x____x___xx_x
				.Where(_x_x__xxx_xxxxx_x__x_xxx => _x_x__xxx_xxxxx_x__x_xxx._________x____xx___xx_ == __xxx_x__x__xx_xxxx_x__x.ResultThought && !_x_x__xxx_xxxxx_x__x_xxx.___xx__x__xx______x____x)
				.Select(_x_x__xxx_xxxxx_x__x_xxx => _x_x__xxx_xxxxx_x__x_xxx.___x______xxxx_________)
				.Distinct()
				.ToList();
			// All thoughts are loaded in a single batch. If that load fails, the whole filter
			// returns an empty list instead of partial results.
			___x__xx__x________xx__x thoughtsResult = __x____x__x___x___xx___(thoughtIds, true);
			if (!thoughtsResult.Succeeded())
			{
				return new List<__x_xx_x_xx__x__x__xx___>();
			}

			// A dictionary keyed by id makes repeated ids resolve to one shared entity.
			foreach (_xxxx_____xx____xxx thought in thoughtsResult.Thoughts)
			{
				entities[thought.Id] = thought;
			}

			// Any id the thought batch did not return is assumed to be a link and is fetched one
			// at a time. The stored value may be null if that fetch finds nothing.
			foreach (Guid thoughtId in thoughtIds)
			{
				if (!entities.ContainsKey(thoughtId))
				{
					entities[thoughtId] = _xxxxxx__xxxx___x__x_xx(thoughtId, true).Link;
				}
			}

			var filtered = new List<__x_xx_x_xx__x__x__xx___>();
			foreach (__x_xx_x_xx__x__x__xx___ result in ___x___xx_x____x___xx_x)
			{
				// An entity the search already supplied is kept, and only empty results are filled
				// from the map.
				if (result.___xx__x_____xxx_x__xxx == null)
				{
					result.___xx__x_____xxx_x__xxx = entities.TryGetValue(result.___x______xxxx_________, out ISearchableEntity entity) ? entity : null;
				}

				if (result.___xx__x_____xxx_x__xxx != null)
				{
					if (result.___xx__x_____xxx_x__xxx is _xxxx_____xx____xxx thought)
					{
						// Forgotten thoughts are dropped unless the class-level flag that allows
						// them is set.
						if (!_xxx____x_xx_x___xx__xx_ && thought.ForgottenDateTime.HasValue)
						{
							continue;
						}
						// When the privacy flag is set, private thoughts are dropped. The check
						// compares ACType against the converted Private value.
						if (_____xxxxxx__xxx____x__ && thought.ACType == __________x__x__xx_x_xxx._xxxx_x_x_xx_x_xxx_x_x(__x_xx__xxxx____x__xx_.Private))
						{
							continue;
						}
					}
					else if (result.___xx__x_____xxx_x__xxx is ___xx_xxxx_xxxx___x_ link)
					{
						// A link inherits the forgotten and private rules of both of its
						// endpoints: if either endpoint fails a rule, the link is dropped.
						_xxxx_____xx____xxx thoughtA = _xx_xxxx_xx__x__x_xx_xx_(link.ThoughtIdA).Thought;
						_xxxx_____xx____xxx thoughtB = _xx_xxxx_xx__x__x_xx_xx_(link.ThoughtIdB).Thought;
						if (!_xxx____x_xx_x___xx__xx_ && (thoughtA.ForgottenDateTime.HasValue || thoughtB.ForgottenDateTime.HasValue))
						{
							continue;
						}
						if (_____xxxxxx__xxx____x__ && (thoughtA.ACType == __________x__x__xx_x_xxx._xxxx_x_x_xx_x_xxx_x_x(__x_xx__xxxx____x__xx_.Private) || thoughtB.ACType == __________x__x__xx_x_xxx._xxxx_x_x_xx_x_xxx_x_x(__x_xx__xxxx____x__xx_.Private)))
						{
							continue;
						}
						// A link with no name is shown as its two thought names joined by a
						// separator; otherwise its own name is used.
						if (string.IsNullOrEmpty(link.___x__xx____xxxxx_xxxx))
						{
							result._xxx__xxx_____x_x_x__xx = thoughtA.___x__xx____xxxxx_xxxx + _xx__x_xxxxx_x_x_____x_x("\u001A\u007Fh", "") + thoughtB.___x__xx____xxxxx_xxxx;
						}
						else
						{
							result._xxx__xxx_____x_x_x__xx = link.___x__xx____xxxxx_xxxx;
						}
					}
					filtered.Add(result);
				}
				else if (result.___xx__x__xx______x____x || _x_x_xxx_xx______xx___x)
				{
					// A hit with no entity is kept if it carries its own flag or if the caller
					// asked to include unresolved hits.
					filtered.Add(result);
				}
				else
				{
					// Any other unresolved hit is dropped, and its id is written to the log.
					_xxx___x___x____x_xx_x__.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("", "") + $"{result.___x______xxxx_________}" + _xx__x_xxxxx_x_x_____x_x("", ""), Array.Empty<object>()));
				}
			}
			return filtered;
		}

		/// <summary>
		/// Returns the cached attachment when the caller allows the cache and one is present, and
		/// reports through the out flag that the cached copy was used.
		/// </summary>
		public __xx___xxxx__xx__xxxxxx ___x_x_xx___xx__xx______(bool _xxx_xx__xx__x_x__, out bool __xxx__xx_xx__x__x_x___x)
		{
			__xxx__xx_xx__x__x_x___x = false;
			if(_xxx_xx__xx__x_x__ && _xx_xxx__xxx__x__x_xx_ != null)
			{
				__xxx__xx_xx__x__x_x___x = true;
				return _xx_xxx__xxx__x__x_xx_;
			}
			
			// Otherwise the attachment is looked up fresh at the first fixed location, and the out
			// flag stays false.
			return __xxxx_x_xxxx__x_xx_xx_(__xx___xxxx__xx__xxxxxx.__x____xx____xxx_x_x_x__);
		}

		public void _x_xxxx__xx_____x__xx_xx()
		{
			_x_x______x__xxx__xxxx_x(__xx___xxxx__xx__xxxxxx.__x____xx____xxx_x_x_x__);
		}
		
		public void __x___x__x____x____xxxx_(string _xxx_x___x_xx_x____x)
		{
			____x__xxxx__xx_xxx_x_(_xxx_x___x_xx_x____x, __xx___xxxx__xx__xxxxxx.__x____xx____xxx_x_x_x__);
		}
		
		/// <summary>
		/// The follow-up call runs only after the fetch succeeds. The returned string is handed on
		/// only when it is non-empty.
		/// </summary>
		public void ___x_xxx_x_x_x_x__xxxx_x(Guid _xx_____xx_x___x____x_xx, string __x________xxx____x_xxx_)
		{
			var files = ____x_x___x___xx___x____.____x___x_x_____xx_x_x_(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, _xx_____xx_x___x____x_xx, __x________xxx____x_xxx_);
			if(files.Succeeded())
			{
				if (!string.IsNullOrEmpty(files.String))
				{
					___x__x_x__x_x_x_x__x_._x___xx___x___xxxxx___.__xx_xxx__x_xx_xx__xx(files.String);
				}
				_x_____x_x___x_xxxx__x_(true);
			}
		}

		/// <summary>
		/// After the second location's attachment is handled, a message is posted carrying the
		/// brain's id with a false flag.
		/// </summary>
		public void _x_xx____x_x_x_x_____xxx()
		{
			_x_x______x__xxx__xxxx_x(__xx___xxxx__xx__xxxxxx._x_xx_xx_xxx___xxx_____);
			_x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xx________xx_xxxxxx_xxx(_xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__x_xx_xxxxxx__x__xxxxx_, __xx_xx_xxxxx___xx_xxx__, false));
		}
		
		public void _x______xx__________x__(string __xx__xxx_xx_x___x_xxxx)
		{
			____x__xxxx__xx_xxx_x_(__xx__xxx_xx_x___x_xxxx, __xx___xxxx__xx__xxxxxx._x_xx_xx_xxx___xxx_____);
			_x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xx________xx_xxxxxx_xxx(_xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__x_xx_xxxxxx__x__xxxxx_, __xx_xx_xxxxx___xx_xxx__, false));
		}

		/// <summary>
		/// Returns the brain-level attachment stored at the given location, or null when the class
		/// flag checked here is set, the fetch fails, or no attachment has that location.
		/// </summary>
		protected __xx___xxxx__xx__xxxxxx __xxxx_x_xxxx__x_xx_xx_(string _xxxx___x___x_x__xx_xx)
		{
			if (!_xxxxxx_x__xxxxxxxx_xxx_._x____x_x__x__xx_x_x__x)
			{
				// The brain id is passed as both the source and the target, with the attachment
				// type Brain.
				___xxx_xx_x__xxx_____x_ result = ____x_x___x___xx___x____.__xx__x_xx_x__xx__xx_(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Brain);
				if (result.Succeeded())
				{
					return result.Data.Attachments.FirstOrDefault(_____xx__x_xxxx_x_ => _____xx__x_xxxx_x_.Location == _xxxx___x___x_x__xx_xx);
				}
			}
			return null;
		}
		
		public string ___xx___x_x__x_x__x____x()
		{
			return _xx_xx_x__x_xx_x_xxx_x_x(__xx___xxxx__xx__xxxxxx._x_xx_xx_xxx___xxx_____);
		}

		/// <summary>
		/// Stores a file at one of the two fixed locations. If nothing exists there yet, it creates
		/// a copy request; otherwise it overwrites the existing attachment's contents from the
		/// file.
		/// </summary>
		private void ____x__xxxx__xx_xxx_x_(string _xxx___x___xx____xx___xx, string ______x__x_x_xx_x__xx_xx)
		{
			string location = _xx_xx_x__x_xx_x_xxx_x_x(______x__x_x_xx_x__xx_xx);
			// An empty lookup means no attachment exists yet, so a new file attachment is
			// requested in Copy mode instead of writing to a stream.
			if (string.IsNullOrEmpty(location))
			{
				var request = new __x__x_xx_xx__x_x____x_(new[] { _xxx___x___xx____xx___xx }, __x__xx_____x__x_x__(____xxxxxx____x___x__x_.File, new[] { _xxx___x___xx____xx___xx }), __xxxx__x_x_xx_x__xx_x.____xx___xx_xx_xx___xxx_, _xx__x_xxxxxxxxx__xxxx__, _x__xxx___xxx_x__x__x_,
					() => new _xxx_x___x_x_____xx_xx_(__xx_xx_xxxxx___xx_xxx__, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Brain),
					_xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x.Copy, null, false);
				// Both properties of the request's only item are set to the location string, so
				// the later lookup can find the new attachment by that location.
				request._x___x_x_x_xxxxxx_x_x_x.Single()._x__x_xxxxxx______xxx_ = ______x__x_x_xx_x__xx_xx;
				request._x___x_x_x_xxxxxx_x_x_x.Single().__x_xx_x___xx__xxxx_xx = ______x__x_x_xx_x__xx_xx;
				_x_xxxx__x__xxx____xxx_(request);
				return;
			}

			using FileStream fileStream = System.IO.File.OpenRead(_xxx___x___xx____xx___xx);
			// After the first location is replaced, the location value is passed on, which also
			// triggers a static call with null.
			if (______x__x_x_xx_x__xx_xx == __xx___xxxx__xx__xxxxxx.__x____xx____xxx_x_x_x__)
			{
				____x_x___x___xx___x____._x___xx_xxx__xx_____x_x(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, fileStream);
				_x_x_xx_xxx__x_xx__(location);
				return;
			}

			if (______x__x_x_xx_x__xx_xx == __xx___xxxx__xx__xxxxxx._x_xx_xx_xxx___xxx_____)
			{
				____x_x___x___xx___x____._xx__x__xx___x_x_xx___xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, fileStream);
				return;
			}

			// Any location other than the two handled above throws.
			throw new Exception(_xx__x_xxxxx_x_x_____x_x("ÚøøÜÛ×Ú´¢ªõº\u008A\u0086\u0094³e~", "Sßôg\u008B\u00A0"));
		}

		protected void _x_x_xx_xxx__x_xx__(string ____xxx_x___x____x__x_xx)
		{
			if (____xxx_x___x____x__x_xx != null)
			{
				___x__x_x__x_x_x_x__x_._x___xx___x___xxxxx___.__xx_xxx__x_xx_xx__xx(____xxx_x___x____x__x_xx);
				Ixlerio._x__xx__xx__x_x___xx_x_x._xx__x_xx_x__xxx__xx_x__._xx_xxx_x_xxxx__x_xx___._x_x___xx___x__x__xx__xx(____xxx_x___x____x__x_xx, null);
			}
		}

		/// <summary>
		/// Returns the storage call's result when it succeeds. On failure it returns a response
		/// built from an empty list rather than the failed one.
		/// </summary>
		protected _xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xxx________x_xxxxx_ _xxxxxxxxxxx_xx_x_x__xx_()
		{
			_xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xxx________x_xxxxx_ result = ____x_x___x___xx___x____.__x__x_xxx__x_x____xxx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx);
			if (!result.Succeeded())
			{
				return _xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xxx________x_xxxxx_.___xxxxx_xx__xx____x(new List<__x__xxxxx_xx__x__x_x___>());
			}
			return result;
		}

		public ___xxx_xx_x__xxx_____x_ _xxx____xx__xxxx_xx_x_x(Guid _xxxxx_xx__xx_x__xxxx_xx, bool _x______x________x______)
		{
			// The storage call runs inside the disposable scope, which is closed as soon as the
			// call returns.
			using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
			{
				return ____x_x___x___xx___x____.____x__x_x__xxx_xxx_____(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, _xxxxx_xx__xx_x__xxxx_xx, _x______x________x______);
			}
		}

		public ___xxx_xx_x__xxx_____x_ _x__x___x_x_x_x_xx__x(List<Guid> _______x____x__xx__x_, bool _x_x_xx__xxx_, Action<int> ___xx__xx_xx_x_x_xx_x___)
		{
			using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
			{
				return ____x_x___x___xx___x____.___xx__xxx___xx_x__x__(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, _______x____x__xx__x_, _x_x_xx__xxx_, ___xx__xx_xx_x_x_xx_x___);
			}
		}
	}
}
