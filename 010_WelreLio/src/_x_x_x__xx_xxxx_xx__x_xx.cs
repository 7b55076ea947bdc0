/*
 * Mostly thin forwarding wrappers that pass arguments, often with a shared context value, to a
 * static request helper and return its response unchanged. A few methods add logic. One checks
 * thoughts and links through shared flags. One assembles a result from three streams read one
 * after another for the same source. One checks a shared collection of thought ids and may prompt
 * the user. The calendar methods put a cache in front of the helper: a range query first fills the
 * cache from a full load and a padded ranged fetch, then answers from the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;
namespace WelreLio {
	namespace ____xxxxx_x_x__x_x___ {
		public abstract partial class _x_x_x__xx_xxxx_xx__x_xx {
			/// <summary>
			/// Takes (number, id) but passes them to the helper as (id, number), after the shared
			/// context value.
			/// </summary>
			public _x_xx_x_xx_x_x___xx_xxx_ _xxxxxx__xxx________x__x(int number, Guid id) {
				return __x____x__xx_xxx__xxxx__.___x_xx__x___xx__xxxxx_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, id, number);
			}
			public _x_xx_x_xx_x_x___xx_xxx_ _x____xx___x_xxx__x_x__(int number, Guid id) {
				return __x____x__xx_xxx__xxxx__.__xxx_x_xxxxx_____x__(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, id, number);
			}
			public _x_xx_x_xx_x_x___xx_xxx_ _xxxxx_xxxx_x__xxx_x____(Guid firstId, Guid secondId) {
				return __x____x__xx_xxx__xxxx__.___xxx__x_xxx__xx_xxxxxx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, firstId, secondId);
			}
			public _x_xx_x_xx_x_x___xx_xxx_ __x_____xxxx_x____x_x__x(string text) {
				return __x____x__xx_xxx__xxxx__._x__x_x_xx_x____xxx__xxx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, text);
			}
			/// <summary>
			/// Unlike its neighbours, it passes no shared context value to the helper, only the
			/// four ids and the relation.
			/// </summary>
			public _x_xx_x_xx_x_x___xx_xxx_ _xx____xxxx__xx__xx__x__(Guid firstId, Guid secondId, Guid thirdId, Guid fourthId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx relation) {
				return __x____x__xx_xxx__xxxx__._x_xx______x_x_x___xxxx_(firstId, secondId, thirdId, fourthId, relation);
			}
			public __xxxxx_xxx_xxxx_xxxx_x_ _____x_xx_____xxx_xx_x__(Guid id, List<Guid> ids) {
				return __x____x__xx_xxx__xxxx__.___xxxx____x_____x___xx(id, ids);
			}
			/// <summary>
			/// Wraps the single id in a one-element list so it reaches the same list-based helper
			/// call as the overload below.
			/// </summary>
			public __xxxxx_xxx_xxxx_xxxx_x_ ____xx__x_xxxxx______x_x(Guid id) {
				return __x____x__xx_xxx__xxxx__.__x___xxx_xxx__x_x_x_x__(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, new List<Guid>() { id });
			}
			public __xxxxx_xxx_xxxx_xxxx_x_ _x__xx_xxxx_x__xx_x___xx(List<Guid> ids) {
				return __x____x__xx_xxx__xxxx__.__x___xxx_xxx__x_x_x_x__(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, ids);
			}
			/// <summary>
			/// Same single-id wrapping as above, sending one id with the target and relation to the
			/// list-based helper call.
			/// </summary>
			public _xxxx_xx_x_x__xx_xx__x<List<Guid>> _xx__x__x__x___xx_xxx___(Guid id, Guid targetId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx relation) {
				return __x____x__xx_xxx__xxxx__._x___x___xx___________xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, new List<Guid>() { id }, targetId, relation);
			}
			public _xxxx_xx_x_x__xx_xx__x<List<Guid>> __xxx_xxxx_x_x_x__x_x___(List<Guid> ids, Guid targetId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx relation) {
				return __x____x__xx_xxx__xxxx__._x___x___xx___________xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, ids, targetId, relation);
			}
			/// <summary>
			/// Reads the flag from the shared object on every call, so a change there shows up at
			/// once with no caching here.
			/// </summary>
			public bool _x__x________xx_xxx_xxxx() {
				return __x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._xxx____xx___xxx_x_xx__;
			}
			public bool __xx_____x_x_x__x_xxx_x() {
				return __x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_.____xx__x_x_x__x_xx_x_x;
			}
			/// <summary>
			/// Checks the current object's own Id as a thought, through the kind-based check below.
			/// </summary>
			public bool ____xx_x____x_xxxxx___x() {
				return _x_x__xxxx_____x____xx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.Thought, __xxx_x_xxxx_x_____x_x__.Id);
			}
			/// <summary>
			/// For a link, the check passes only when the link can be fetched and both of its
			/// endpoint thoughts pass the per-thought check. A failed fetch is logged with the id
			/// and code 3289, and the method returns false without checking endpoints. A thought is
			/// checked directly. Any other kind throws InvalidOperationException with the kind's
			/// name appended to the message.
			/// </summary>
			public bool _x_x__xxxx_____x____xx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_ kind, Guid id) {
				if (kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.Link) {
					_x_xx_x_xx_x_x___xx_xxx_ linkResult = _x_x_x__xx__xx___xxx__x_(id, true);
					if (!linkResult.___xxx___xxx__xx______x()) {
						_xxx___x_xxx_x__x_x_x_._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_x_x_xxxxxx_xxxxxx__xxx_("?âäÔüöÒèÚÏ«½©÷½\u0084\u0082\u009D\u0095v)brjWEVL$h#?3\u000FK\tIý", ""), new object[] { id }), 3289);
						return false;
					}
					// Short-circuit &&: if the first endpoint fails, the second is not checked.
					return ___xx__x__x_xx_x_xxxx(linkResult.Link.ThoughtIdA) && ___xx__x__x_xx_x_xxxx(linkResult.Link.ThoughtIdB);
				} else if (kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.Thought) {
					return ___xx__x__x_xx_x_xxxx(id);
				}
				throw new InvalidOperationException(_x_x_xxxxxx_xxxxxx__xxx_("áÈÞÙÑ±ì·¿\u0095\u008D\u009D\u009B\u0094ki3\u007FEA[W_-';-\u0019G\u0001\u0013\\æäåñëß\u008DÀÂ²¬ê÷", "\u0085<ß\u0001$5") + kind.ToString());
			}
			/// <summary>
			/// The result comes from the same shared flag as the first flag getter above, read on
			/// each call.
			/// </summary>
			bool ___xx__x__x_xx_x_xxxx(Guid thoughtId) {
				return __x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._xxx____xx___xxx_x_xx__;
			}
			/// <summary>
			/// Shows a message built from two localized texts only when the check fails, then
			/// returns false. It returns true with no UI otherwise.
			/// </summary>
			public bool __x____x___xx__x__xx_xxx(Guid thoughtId) {
				if (!_x_x__xxxx_____x____xx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.Thought, thoughtId)) {
					_x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("!\u0005\u0012\u0016îï¡×þÇÎÁÊ\u0084¢\u00A0¼¹\u0087Ä¥\u0091tkk", ""), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("ÝÉÆÂÚÛí\u008B²»º\u0095\u009E°\u009Emct|1eXFI''$\u00036\n\u0019\u0014\u0012õ", "]¾\u009Bá4M\u0089\")üb"), 0, false));
					return false;
				}
				return true;
			}
			/// <summary>
			/// Builds a result whose header is made from shared context values, with itemId used
			/// both as an id and as its string form and the scope set to All. It then reads three
			/// streams for sourceId under the Link kind, in a fixed order. The first stream is
			/// turned into a HashSet, so duplicate entries collapse before it is added as one
			/// element. Items and entries from the other two streams are appended one by one.
			/// Nested try/finally blocks dispose the readers in reverse order, even if a later open
			/// or read throws.
			/// </summary>
			public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ _xxxx__x_xxx_xxx_x_x_x_(Guid sourceId, Guid itemId) {
				var result = new WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ { _____x____x_x_xx_x_xxx_ = new WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x___xx__xx___x__(__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, __x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._xxxx___xx_xx_xx___xx, itemId, itemId.ToString(), WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_.All, true) };
				StreamReader setReader = _xxx_xxxxx_x____x____x_._x_x_x__x___xxxx_xxx_x_x(sourceId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx__x_x_xx_x_x___.Link, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__x__xxxx_____x_xxx__xxx._______xxxx_xx__xx_x____);
				StreamReader itemReader, entryReader;
				try {
					result.___x_x____xx_xxx__x_x_x.Add(WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._x_xxx__x_xxx____xx_x._xx_xxxx_x_x_x__xxxxx_x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(
					setReader).ToHashSet());
					itemReader = _xxx_xxxxx_x____x____x_._x_x_x__x___xxxx_xxx_x_x(sourceId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx__x_x_xx_x_x___.Link, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__x__xxxx_____x_xxx__xxx._x_x_x__x___xxxx_x___xx);
					try {
						foreach (var item in WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._x_xxx__x_xxx____xx_x._xx_xxxx_x_x_x__xxxxx_x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_>(itemReader)) {
							result.____x__xx__x_xxx_xxxxx_.Add(item);
						}
						entryReader = _xxx_xxxxx_x____x____x_._x_x_x__x___xxxx_xxx_x_x(sourceId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx__x_x_xx_x_x___.Link, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__x__xxxx_____x_xxx__xxx._xxxxxxx__xxx_xxxxxx_xxx);
						try {
							foreach (var entry in WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._x_xxx__x_xxx____xx_x._xx_xxxx_x_x_x__xxxxx_x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>(entryReader)) {
								result._xxx_____x___x_x_x__xx_.Add(entry);
							}
							// Runs just before returning, using the header field and a value
							// looked up for sourceId, so the result is only returned after this
							// step completes.
							_x_xx_x_xxx_xx_x_xxx_xx_.____x__xxx__xx__x__xxxxx(result._____x____x_x_xx_x_xxx_._xx_xx__xxx___xxxx_xxx_x, _xxx_xxxxx_x____x____x_._x__x__x_x__xxx_x___x___(sourceId));
							return result;
						} finally {
							// The null-conditional guards against the open call returning null.
							entryReader?.Dispose();
						}
					} finally {
						itemReader?.Dispose();
					}
				} finally {
					setReader?.Dispose();
				}
			}
			/// <summary>
			/// Overload that passes false as the third argument.
			/// </summary>
			public _x_xx____xxx__xx_xxxxxx _______x____xxxx_____x_x(string path, Guid id) {
				return _______x____xxxx_____x_x(path, id, false);
			}
			/// <summary>
			/// Collects every id in the shared collection whose thought check fails. In quiet mode
			/// the method only reports whether that list is empty.
			/// </summary>
			public bool ______xxxxx__xx__x__xxxx(bool quiet) {
				var pending = new List<Guid>();
				foreach (var thoughtId in ___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_) {
					if (!_x_x__xxxx_____x____xx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.Thought, thoughtId)) {
						pending.Add(thoughtId);
					}
				}
				// Non-quiet mode returns true only when nothing fails. If some but not all fail,
				// it asks a two-option question. If all fail, it shows a message.
				if (!quiet) {
					if (pending.Count == 0) {
						return true;
					}
					// Example: 5 ids with 2 failing takes the question path; 5 ids with all 5
					// failing skips it and shows the message instead.
					if (pending.Count < ___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.Count) {
						if (_x_xxx_x_xx___x_x__xxxx.____x_xx_x_x_xx_x__x__x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("\0\"35\u000F\0@4\u001FàïâëÛÃÃÝÞ¦ç\u0084¾ª\u0089\u0089", "\u001F\u008DTC"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("x*+=78H,\u0017\u0018çúãÓûËÅÖÞï\u009B\u00A0»¸·\u008E\u009E\u009Cb|jrILDG^(3=", ""), 0, false), new[] {
							WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("\u0005;!(\u000C\u0004_74", ""), 0, false),
							WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("", "V\u0097\u0004¼·"), 0, false)
						}) == WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("YW]DXPk\u0003\u0018", "mÛ}T\u0095Rx_%"), 0, false)) {
							// Runs only when the chosen option equals the expected text. The
							// method still returns false afterwards, whatever the answer.
							___xx_x_xx____xxxx__x__x._x______x_x____x__x_x_xx(pending, true, true);
						}
						return false;
					}
					_x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("rT%'=>N&\r\u0016\u0019ðùÕýñÏÈÐ\u0095\u0096\u00A0¤»»", "\"Ü¾x4e\u009D\u0004m\t"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("\"\u0004\u0015\u0017íî¾ÖýÆÉÀÉ\u0085\u00AD¡¿¸\u0080Å³\u0095m[jzxG_W]\u0014/! ;\u000B\u001E\u0002", "\u0095\u009EêGc"), 0, false));
					return false;
				}
				return pending.Count == 0;
			}
			/// <summary>
			/// Tries the cache first and wraps a hit in a response. On a miss it fetches and stores
			/// the event only if the response succeeded and carries a non-null event. Failed
			/// responses are returned as they are and are not cached.
			/// </summary>
			public ___x_xxx_xx___xx_x____x __x__xx_x__x_________xx_(Guid eventId) {
				WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_ cached = null;
				cached = _x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_.___xx_x__xxx____x_xx_x(eventId);
				if (cached != null) {
					return ___x_xxx_xx___xx_x____x._x__x_xxx__xxx_xx_xx_xx_(cached);
				}
				var response = __x____x__xx_xxx__xxxx__.__xxxx_x_x_x__xx__x_x_xx(_xxxx____x__xx____x_x_x, eventId);
				if (response.___xxx___xxx__xx______x() && response.CalendarEvent != null) {
					_x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_._xx_xxx___x__xx_xxx__(response.CalendarEvent);
				}
				return response;
			}
			public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_ ____x____xxx__xx__x_____(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_ calendarEvent) {
				// Resolves the event's recurring id through the cached lookup above and returns
				// only the event part of that response.
				return __x__xx_x__x_________xx_(calendarEvent.RecurringEventId.Value).CalendarEvent;
			}
			public ___xxxx_xxx__x_____x____ __xxx_xx__x___x___xx__xx(Guid id) {
				return __x____x__xx_xxx__xxxx__._x___x___xxx__x_x_xx_xx(_xxxx____x__xx____x_x_x, id);
			}
			public _xxxx_xx_x_x__xx_xx__x<List<Guid>> _xxx_x__x_xx_x_x___xxx_(Guid id) {
				return __x____x__xx_xxx__xxxx__._xx__xx______x_____xx_x_(_xxxx____x__xx____x_x_x, id);
			}
			public ___xxxx_xxx__x_____x____ __x_x_x_xxxxxx__x_xx_xxx() {
				return __x____x__xx_xxx__xxxx__.__xx____xx_____x___x__xx(_xxxx____x__xx____x_x_x);
			}
			/// <summary>
			/// The limit is 365 + 90 = 455 days. Because &amp;&amp; binds tighter than ||, a null
			/// cache returns an empty list even when ignoreLimit is true. Example: a 500-day span
			/// with ignoreLimit false returns empty, and the same span with ignoreLimit true goes
			/// on to the cache.
			/// </summary>
			public ___xxxx_xxx__x_____x____ _x__x__xx__xx_x_x__xxxx_(DateTime start, DateTime end, bool ignoreLimit = false) {
				TimeSpan span = end - start;
				if (!ignoreLimit && span.TotalDays > (365.0 + 90.0) || _x_x_xx_xx_x__x_____x_x_ == null) {
					return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____._x__xx_x__x___x_xx_xxx__(new List<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_>());
				}
				// The cache reports which part of start..end it still needs. fetchStart has no
				// value when nothing needs fetching.
				_x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_.__xxxx_x_x__x_x___x__xxx(start, end, out DateTime? fetchStart, out DateTime? fetchEnd);
				// When the cache flag is false, a full event load seeds the cache first, and only
				// if that load succeeded. The ranged fetch below runs independently of it.
				if (!_x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_.__xxx_____x_xx__xxxxx__) {
					WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____ allEvents = __x_x_xx_xxxx_____x_xx__.___xxxxxxxx__xx______x.__xx____xx_____x___x__xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___);
					if (allEvents.___xxx___xxx__xx______x()) {
						_x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_.__x_xxx__x__x_x__xx_xx_x(allEvents.CalendarEvents);
					}
				}
				if (fetchStart.HasValue) {
					// Pads the fetch 30 days past the needed end. fetchEnd is read with .Value
					// whenever fetchStart has a value.
					DateTime fetchUntil = fetchEnd.Value + TimeSpan.FromDays(30);
					WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____ rangeEvents = __x____x__xx_xxx__xxxx__._x__x_x_xx_x__x_xxxx__x_(_xxxx____x__xx____x_x_x, fetchStart.Value, fetchUntil);
					if (rangeEvents.___xxx___xxx__xx______x() && rangeEvents.CalendarEvents != null) {
						// The padded range is passed along with the events, so the cache records
						// the full span it was given.
						_x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_._xx_xxx__x_xxx_____x_xxx(rangeEvents.CalendarEvents, fetchStart.Value, fetchUntil);
					}
				}
				// Answers from the cache for the requested start..end, not the padded fetch range.
				return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____._x__xx_x__x___x_xx_xxx__(_x_x_xx_xx_x__x_____x_x_.__x_________xx_xxxxxx_x_._x__x_xx___xx___x_x_xxx(start, end));
			}
			public ___xxxx_xxx__x_____x____ _x_xx_x__x_xxx_x__xx___x(DateTime date) {
				// 40320 minutes is 28 days, so the window runs from 28 days before to 28 days
				// after date, 56 days in all. That is well under the 455-day limit, so the limit
				// never empties it here.
				WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.___xxxx_xxx__x_____x____ response = _x__x__xx__xx_x_x__xxxx_(date - TimeSpan.FromMinutes(40320), date + TimeSpan.FromMinutes(40320), false);
				if (!response.___xxx___xxx__xx______x()) {
					return response;
				}
				// Keeps events that match date under the predicate, and drops those whose id
				// passes the second check. A failed response was returned above without this
				// filtering.
				response.CalendarEvents = response.CalendarEvents.Where(calendarEvent => ____xx_____xxxxxx__xxx_x(calendarEvent, date) && !_xxxx_xx__x___xxx_x__x_x(calendarEvent.Id)).ToList();
				return response;
			}
		}
	}
}
