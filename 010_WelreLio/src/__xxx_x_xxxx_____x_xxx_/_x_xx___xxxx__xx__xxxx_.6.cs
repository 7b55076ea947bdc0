/*
 * Gathers import, lookup and reset operations for one partial abstract class. Two import methods
 * build a `__x_x_x__xxx_xxx_xx____` request from paths, path kinds, a mode, a flag and an owner-id
 * factory, and hand it to the shared `_xxxxx_x__x_x_xx_xx__xx` call. The text-entry method either
 * runs that import on cleaned text or creates items directly from the text. It then applies type,
 * owner and relation links to the resulting items and activates them. The other methods look items
 * up by string or Guid, remove items, reset state and raise an event, or check a file or directory
 * path and report its status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio.__xxx_x_xxxx_____x_xxx_.___x_xx____xx___xx_xxx_;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_;

public abstract partial class _x_xx___xxxx__xx__xxxx_ {
	/// <summary>
	/// The owner id is computed once, before the request is built, so the factory lambda gives
	/// every created `__x_x_x__x___xx__x___x__` that same id even if the current owner changes
	/// later.
	/// </summary>
	public __x_xxx_xx__x_xxx___x __x_xx_x___xx__xx_x_x_x_(Dictionary<string, _x_xx_xx_xx_x__xx_xx___x> pathKinds, _x_xx_xxxxxxx_x_x_x___ mode, bool withoutOwner, bool flag, params string[] paths) {
		// When withoutOwner is true the id is Guid.Empty; otherwise the current object's Id is
		// used, falling back to `_x_xx_xx_xx______x_xxx_x` when that object is null.
		var ownerId = withoutOwner ? Guid.Empty : (_xxxxxx_x__x_x__xxxxx___._xx_x_xx_x__x__xxx_xx__x?.Id ?? _xxxxxx_x__x_x__xxxxx___._x_xx_xx_xx______x_xxx_x);
		return _xxxxx_x__x_x_xx_xx__xx(new __x_x_x__xxx_xxx_xx____(
		paths,
		pathKinds,
		mode,
		_x__xx_xx_xx____x,
		____x____x__x_x_x_x_x,
		() => new __x_x_x__x___xx__x___x__(ownerId),
		___x__xx______x______x.___x_x_x__x_x__xx_x___._xxx__x__xxxx__x___x__,
		null,
		flag));
	}
	/// <summary>
	/// Single-path form of the import: path kinds come from `_x_xxxxxx__xxxxxxx_xxx__` applied to
	/// kind and the one path, and name is passed on where the multi-path form passes null.
	/// </summary>
	public __x_xxx_xx__x_xxx___x __xx___xx_xx__xxx___x_xx(_x_xx_xx_xx_x__xx_xx___x kind, _x_xx_xxxxxxx_x_x_x___ mode, string name, string path, bool flag, Guid? ownerId = null) {
		// An explicit ownerId wins; otherwise this uses the same current-owner fallback as the
		// multi-path form.
		var resolvedOwnerId = ownerId ?? _xxxxxx_x__x_x__xxxxx___._xx_x_xx_x__x__xxx_xx__x?.Id ?? _xxxxxx_x__x_x__xxxxx___._x_xx_xx_xx______x_xxx_x;
		return _xxxxx_x__x_x_xx_xx__xx(new __x_x_x__xxx_xxx_xx____(new[] { path },
		_x_xxxxxx__xxxxxxx_xxx__(kind, new[] { path }),
		mode,
		_x__xx_xx_xx____x,
		____x____x__x_x_x_x_x,
		() => new __x_x_x__x___xx__x___x__(resolvedOwnerId),
		default(___x__xx______x______x.___x_x_x__x_x__xx_x___),
		name,
		flag));
	}
	public ___x_xxx____x_x_____x_xx _x_xx___xxxxx____xxx_(string input) {
		// Null or empty input never reaches the lookup; it yields a one-element result instead.
		return !string.IsNullOrEmpty(input)
		? _x_xxxxx____x_x_x_xxxx_x.__xx__xx_xx_xxxx_x_x__(__x_xx__x_x_xxxxxxx_xxx_, input)
		: ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xxx__xx_x_xxx_xxx__x("", "") });
	}
	public ___x_xxx____x_x_____x_xx ___xxxxx_xx_xx_x_x____xx(Guid id) {
		// The lookup runs first, and the id is then stored in two members whatever the lookup
		// returned.
		___x_xxx____x_x_____x_xx result = _x_xxxxx____x_x_x_xxxx_x.__x_____xxx____xxx_xx___(__x_xx__x_x_xxxxxxx_xxx_, id);
		_x__x_x__xx_____xxx_x._____x_x_x_xx__x__xx_xx_._x__x____xxxxxx__x_x_xxx = id;
		_x__x_x__xx_____xxx_x.____xxxx______xx___xxx.___x__xx____x_x__xx_x_x = id;
		return result;
	}
	public void __xxxxx__x_x_xxxxxxxxx_(Guid id) {
		_xxxxxx_x__x_x__xxxxx___._xx__x_xxxx__xxxxxxxx(id);
	}
	public void _x__xxx_xxx_xxxxxxxxx_x(bool flag) {
		// Logs a line built from two fields with code 2341, then runs the reset steps in order;
		// the owner-level call is skipped when that object is null, and the event is raised last,
		// after state is updated.
		_xx____x_x_xx___x___x__._xxxx____x_x_x___x__x_xx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(new[] { _xxx__xx_x_xxx_xxx__x("", "`é»Æ\u0094ú="), $"{__x__xx_xx_x__xx_x_x__xx}", _xxx__xx_x_xxx_xxx__x("", "wv³©\u0012¼"), $"{__x_xx__x_x_xxxxxxx_xxx_}", _xxx__xx_x_xxx_xxx__x("Ï", "") }), Array.Empty<object>()), 2341);
		_x__x_x__xx_____xxx_x._xxx___xxxxxx__x___x__x();
		_x_xxxx_x_____xxxxxx___x.__x_xxxx__xx__xxxxx_xxxx(this, flag);
		_xxxxxx_x__x_x__xxxxx___?._xxxxxx__xxxx__xxx__x_();
		_x________xx_x_x__x_xx_x(EventArgs.Empty);
	}
	public ___x__xxxx_xx______x____ __xxxx_x__x_xx_______xx_(Guid ownerId, ____xxx__xx_x____xxxx_xx relation, string text, __x_x_____xxx_xxx__xx__x kind, Guid? typeId, bool firstOption, bool secondOption, bool activateFirst) {
		___x__xxxx_xx______x____ result = new ___x__xxxx_xx______x____();
		// Every occurrence of the marker string is removed; only this cleaned text drives the
		// import branch, while the fallback below still receives the original text.
		string cleaned = text.Replace(_xxx__xx_x_xxx_xxx__x("Î", ""), "");
		if (!string.IsNullOrEmpty(cleaned) && _x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.__xxxx_x_xx__xx_xx__x__(cleaned, false)) {
			// Passing relation == default as withoutOwner means an import with no relation
			// requested gets Guid.Empty as its owner.
			var imported = __x_xx_x___xx__xx_x_x_x_(_x_xxxxxx__xxxxxxx_xxx__(default(_x_xx_xx_xx_x__xx_xx___x), new[] { cleaned }), _x_xx_xxxxxxx_x_x_x___._x_x___x_x___x___xxx___, relation == default(____xxx__xx_x____xxxx_xx), false, cleaned);
			if (imported.__x_xxx_xx_xxx__xxxx__x_()) {
				// On failure only the errors are copied; Thoughts is not filled.
				result.Errors.AddRange(imported.Errors);
			} else {
				var thoughts = new List<_xx__x_x_x_x___xx__>();
				foreach (var attachment in imported.Data.Attachments)
				{
					// Attachments whose lookup yields no Thought are skipped and do not appear in
					// the result.
					var thought = _x_x_xxx_xxxx__xxxxxx__(attachment.SourceId).Thought;
					if (thought is not null) {
						if (typeId.HasValue) {
							thought.TypeId = typeId;
							// Besides setting TypeId, a link from the type to the thought is added
							// with the `___x_x_xxx_xxxx___xx___` relation.
							_x__xxx__x__xx___xx_xx_(typeId.Value, thought.Id, ____xxx__xx_x____xxxx_xx.___x_x_xxx_xxxx___xx___);
						}
						// The current owner is read again for each attachment, so a change during
						// the loop affects later items.
						var currentOwnerId = _xxxxxx_x__x_x__xxxxx___._xx_x_xx_x__x__xxx_xx__x?.Id ?? _xxxxxx_x__x_x__xxxxx___._x_xx_xx_xx______x_xxx_x;
						if (currentOwnerId != ownerId) {
							__x__xxxx_xx___x__xxx_(thought.Id, ownerId);
						}
						if (relation != default(____xxx__xx_x____xxxx_xx)) {
							// The extra link is skipped only when relation is
							// `___x_x_xxx_xxxx___xx___` and the owner is the current one; for
							// example, that relation with a different owner still adds the link.
							if (relation != ____xxx__xx_x____xxxx_xx.___x_x_xxx_xxxx___xx___ || currentOwnerId != ownerId) {
								_x__xxx__x__xx___xx_xx_(ownerId, thought.Id, relation);
							}
						}
						thoughts.Add(thought);
					}
				}
				// Thoughts is replaced by a new list holding only the thoughts that were found.
				result.Thoughts = new List<_xx__x_x_x_x___xx__>();
				result.Thoughts.AddRange(thoughts);
			}
		} else {
			// Reached when the cleaned text is empty or fails the check; items are then created
			// from text with all the given options.
			result = _x_xxxxx____x_x_x_xxxx_x._xxx_x__xx___x___x___x_(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, text, relation, kind, ownerId, typeId, firstOption, secondOption);
		}
		if (!result.__x_xxx_xx_xxx__xxxx__x_()) {
			// With activateFirst and at least one thought, only the first thought is activated;
			// otherwise each thought goes through the three calls below.
			if (activateFirst && result.Thoughts.Any())
			_xxx__xx_xx____x___xxxx(result.Thoughts.First().Id, true, null);
			else {
				// Captured before the loop so that it can be passed to the same two calls again
				// after it, making it the last value those calls see.
				var previous = _x_x_x___xxx_xxxxxx_x_x_._x_xx_xx__xxx_xx___xx_xx();
				foreach (var thought in result.Thoughts)
				{
					_x__x_x__xx_____xxx_x.___xxx_________x_______x._xxx_x_x_x_____x_xx____(thought.Id);
					_x_x_x___xxx_xxxxxx_x_x_._xxx_x_x_x_____x_xx____(thought.Id);
					_xx_xx___xx_x_x_x_x_._xx__xx_xx_x_x__xx__xx_x(thought.Id);
				}
				if (previous.HasValue) {
					_x_x_x___xxx_xxxxxx_x_x_._xxx_x_x_x_____x_xx____(previous.Value);
					_xx_xx___xx_x_x_x_x_._xx__xx_xx_x_x__xx__xx_x(previous.Value);
				}
				_x__x_x__xx_____xxx_x._xxx___xxxxxx__x___x__x();
			}
		}
		return result;
	}
	public ___x_xxx____x_x_____x_xx _x_xxxx__x_____xx_x_x__x(List<Guid> ids) {
		// Removes the ids, runs `______x__xx_x__xxxx__x__`, and returns a result built from a null
		// Hashtable rather than from the removal.
		_x_xxxxx____x_x_x_xxxx_x._xxxx_xx_xx____x__x____(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, ids);
		______x__xx_x__xxxx__x__();
		return ___x_xxx____x_x_____x_xx._x_x__xx_xx__xxx_x_xx_x_((Hashtable)null);
	}
	protected _xx__xxx__x__xx_xx_x___x ___x__xx____x___x_x_xx__(string path, bool detailed, bool showMessages = true) {
		// A path that is neither a file nor a directory keeps this initial status, and no message
		// is shown for it.
		var status = _xx__xxx__x__xx_xx_x___x.___x_______xx_xx_xxxx__;
		var resolvedPath = "";
		if (File.Exists(path))
		status = _x_xx_x__x_xxx_x__x_xx.__xx______x_x_xxx______x(path);
		else if (Directory.Exists(path)) {
			// The directory check may fill resolvedPath, which is then used for the file name in
			// the message.
			status = _x_xx_x__x_xxx_x__x_xx.__xx__xx__x_x_x__x_xx_x(path, ref resolvedPath);
		}
		if (status != _xx__xxx__x__xx_xx_x___x.___x_______xx_xx_xxxx__) {
			if (showMessages) {
				path = string.IsNullOrEmpty(resolvedPath) ? path : resolvedPath;
				var fileName = Path.GetFileName(path);
				// Each branch shows one message whose title text is looked up with 1 and whose
				// body text, looked up with 0, is formatted with the file name; detailed selects a
				// separate set of texts for the same statuses.
				if (detailed) {
					if (status == _xx__xxx__x__xx_xx_x___x.__x__xx_x_xx__x_x__x)
					____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ÿÜ³´¯²¹Í«\u0085\u008CadfxyM^\u001FuP0(\u00122\u000E\u000C9\u00191ðøÑèÀÁÁ", ""), 1, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("9îæûóóÐýÛÜ·é\u0088¼°\u0086¦\u009E\u009Bkbj", ""), 0, false), fileName));
					else if (status == _xx__xxx__x__xx_xx_x___x.__xxxx_x__xx__x_xx__x)
					____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("dUDM$+6t \u001C\u001B\u0017\u001Eìæ÷÷Ô\u0089ãÚÊ¦\u008C¸´º¯\u0083»\u008EwHcyvH", "ÃÃVK@7¬\u0092"), 1, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("j_YJ \"'\u000C\u0008\r\u0018X/áêöÖÎË×óÕ¯¯", ""), 0, false), fileName));
					else
					____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("Z{V_R]$f\u000E\")\u0005\u0008\u001A\u0014åéú»ÑÌÜÔþÖª¨\u009Dµ\u00AD\u009C\u0084µ\u008Cgdz", ""), 1, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("+\0\u0018\táåæÏÉÂÙ\u009Bé\u00AD¡¿·¨\u0088«\u009D\u0097fYeykC", "*{úÇ\u0003\u009BE"), 0, false), fileName));
				} else if (status == _xx__xxx__x__xx_xx_x___x.__x__xx_x_xx__x_x__x)
				____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ú¯©º°²\u0097¼\u0098\u009Dw)JppF^T", "ð)ªô\u0081KM@Ñ"), 1, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("\0%?,:\u0008\u0019\"\u0012çþ¾Ñ÷ÉÉÿÕ¢£ª²", "0%Ñ\u001CéÍPh¬ß"), 0, false), fileName));
				else if (status == _xx__xxx__x__xx_xx_x___x.__xxxx_x__xx__x_xx__x)
				____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("7\u0014ìýõùêóÅÖÍï\u008Cªº¸\u0090\u008E", ">'\u0083\u008B6è_×ä¢NÅ"), 1, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("mZR7/?,\t\u000F\u0008\u0003UÐìñóÑËÀÊü¨¤ª", "\u0094NÞl%"), 0, false), fileName));
				else
				____x____x__x_x_x_x_x._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", ""), 1, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("dA[H&$%\u000E6\u0003\u001AZ.ìâþøéËêÚÖ¤\u009B»·©\u0081", "éã:\u001F\u001Câ/ç@Ë\u00A0"), 0, false), fileName));
			}
		}
		// The status is returned whether or not a message was shown.
		return status;
	}
	public ___x_xxx____x_x_____x_xx _xxx___x_xx_x_xxx__x_x_x(Guid id) {
		// The single id is wrapped in a list, and the scope opened with null is disposed only
		// after the lookup returns.
		using (_x___xx____x__x____x__xx.________x_xx_xx__xxx_xx_(null)) return _x_xxxxx____x_x_x_xxxx_x.___x___xxx_x__________xx(__x_xx__x_x_xxxxxxx_xxx_, new List<Guid> { id });
	}
}
