/*
 * Provides three parts of the class: looking up one entity by id, marking a batch of entities as
 * forgotten, and merging comma-separated lists. The batch method checks a flag on the context and
 * loads the ids through a helper. It skips entities that already have a ForgottenDateTime and
 * posts a message chosen by how many remain. For each remaining entity it stamps the forgotten
 * time, clears its sync ids, saves it, records history and handles its dependents. Exceptions in
 * the two entity methods are logged with a numeric code and rethrown only when a debugger is
 * attached; otherwise a failure result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx {
	public partial class __x_x__x_xx_______xxx_ {
		/// <summary>
		/// Has three outcomes: a failure with one message when the id is not found, a distinct
		/// result for a PublicReader caller on an entity with ACType equal to 1, and otherwise the
		/// entity wrapped in a success result.
		/// </summary>
		private WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_
		 _xx_xxxx_x_xx___x____(_xx_x___xx__xx___x__ access, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.__x_x___x__xx_x__x_xx_x_ repository, System.Guid thoughtId)
		{
			try {
				WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought = repository.__xxxxx_x_xx___x_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughtId);
				if (thought == null) {
					return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_>._____xx_xxx_xxxxx_xxx_x(new string[] {
						_____xx_____x_xx_x_x_xxx(":\u001D\u0013öíùì¿ÈÂÀ\u009B¤¦¥¹º", "£J\u0091îpÎr")
					});
				}
				if (access._x_x_x___xxx__xxx__xxx_x == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_.PublicReader && thought.ACType == 1) {
					return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_>.___xx_xxx__x__xx___xx___();
				}
				return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_.___xxx_xxxxx______x___(thought);
			} catch (System.Exception exception) {
				____x_x__x_xx__________x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("\u0002°ú", "B3Ù*"), new object[] { exception }), 2407);
				// The exception is rethrown only under a debugger, which keeps the original stack
				// while debugging; in normal runs control falls through to the failure return
				// below.
				if (System.Diagnostics.Debugger.IsAttached) {
					throw;
				}
			}
			// The null is cast so that the overload taking a List<string> is chosen.
			return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_>._____xx_xxx_xxxxx_xxx_x((System.Collections.Generic.List<string>)null);
		}
		public WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_
		 ___x___xx_x____xx__x__(__x_x__xxx_x_xxxxxxx context, System.Collections.Generic.List<System.Guid> thoughtIds)
		{
			// When the context flag is false it returns early, and nothing is loaded or changed.
			if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__) {
				return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>.___xx_xxx__x__xx___xx___();
			}
			// Building a HashSet drops duplicate ids before the lookup, so each entity is loaded
			// once.
			WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.____xx_xx_xx_x_xxxxx_x__ result = __x_xx_xxx__xxx_______x_(context._xx_xx_x___x_xx_x___xx__, new System.Collections.Generic.HashSet<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)thoughtIds), false);
			if (!result.___xxx___xxx__xx______x()) {
				return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(result.Errors);
			}
			// The query is lazy, so Count, ElementAt and the foreach each re-run this filter over
			// result.Thoughts. Each item passes the filter before the loop sets its
			// ForgottenDateTime, which is why it is not skipped mid-loop.
			System.Collections.Generic.IEnumerable<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_> thoughts = System.Linq.Enumerable.Where<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>((System.Collections.Generic.IEnumerable<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>)result.Thoughts, (System.Func<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_, bool>)((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ candidate)
		=>
			{
				return !candidate.ForgottenDateTime.HasValue;
			}
));
			{
				int count = System.Linq.Enumerable.Count<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts);
				// The count picks the message. For example, three remaining entities take the
				// default branch with no arguments, while exactly one passes its Name as the
				// single argument.
				switch (count)
				{
					case (0): {
						return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x((System.Collections.Generic.List<string>)null);
					}
					case (1): {
						context.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("\u00064\u0005\u0007A0\u0012öì÷íôÏÁÀÛ«¾", "MÜ¥\u0083s\u001B\u0002"), new string[] {
							 System.Linq.Enumerable.ElementAt<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts, 0).Name
						} );
						break;
					} default: {
						context.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("¯lm\u007F9XJ^T_5\u001B*:8\u0007\u001F\u001B\u0016î", ""), ((string[])(new System.String[0])));
						break;
					}
				}
				try {
					foreach(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought in thoughts) {
						context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.____x_x___x__x_xxxxx(WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx.___xx_xxxx_x__xx_x_x__._xx_xxx_xxx___x____x____(thought.Id)._x_xx_xx__x_x____x_x__xx());
						context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.____x_x___x__x_xxxxx(WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx.___xx_xxxx_x__xx_x_x__._x___xxxx__xx____x_xxxx_(thought).__x___xx__x__xxx_xxx___x());
						// Dependents are looked up per entity with all three flags true. A failed
						// lookup is logged with code 2451 and the entity id, and the loop still
						// continues to forget that entity.
						WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<System.Collections.Generic.HashSet<System.Guid>> dependents = __x_x_xxx_____x___x_x_x(context._xx_xx_x___x_xx_x___xx__, thought.Id, true, true, true);
						if (dependents.___xxx___xxx__xx______x()) {
							foreach(System.Guid dependentId in dependents.Item) {
								context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.____x_x___x__x_xxxxx(WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx.___xx_xxxx_x__xx_x_x__._xx_xxx_xxx___x____x____(dependentId).__x___xx__x__xxx_xxx___x());
							}
						} else {
							____x_x__x_xx__________x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(((System.String)(_____xx_____x_xx_x_x_xxx("XDE__%h;9}\u0003\u000E\u0006YòââôèÆÎ\u0091Ì×©¸³³\u0096É\u0099\u0093\u008D& 4NLM_\u0017Q#l55\u0013\u000F\n\u0002]", "")
	 + $"{thought.Id}" + _____xx_____x_xx_x_x_xxx("\u0081ßÆÚÑä¥½\u00ADÀ\u0092\u009E\u0091\u009Dpn2mHB\u000EQU0:=9&\u0016\u001F\u001B\u000Bçûüî", "LßÚ\u009A."))), ((object[])(new System.String[0]))), 2451);
						}
						context._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thought, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Update);
						// DateTime.UtcNow is read separately for each stamp, so the two times can
						// differ slightly.
						thought.ForgottenDateTime = new System.Nullable<System.DateTime>(System.DateTime.UtcNow);
						thought.SyncUpdateDateTime = new System.Nullable<System.DateTime>(System.DateTime.UtcNow);
						// Clearing both sync ids with the default value leaves them null for every
						// forgotten entity.
						thought.SyncReceivedId = default(System.Nullable<System.Guid>);
						thought.SyncSentId = default(System.Nullable<System.Guid>);
						context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thought, false, false);
						// History is recorded with the Forgot kind and two null strings.
						__x__xx_xxx_x___xx_xxx_x(context, (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)thought, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.Forgot, (string)null, (string)null);
						context._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thought, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Update);
					}
					// This passes the caller's original list, including duplicates and ids whose
					// entities were already forgotten or filtered out.
					context._xxx__xxxx___x_xx_x_x_.__x_x____x_____x_xxxxx_(thoughtIds.ToArray());
					return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x((System.Collections.Generic.List<string>)null);
				} catch (System.Exception exception) {
					// If an exception stops the loop, earlier entities are already changed and
					// saved; nothing here undoes that work.
					____x_x__x_xx__________x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(((System.String)_____xx_____x_xx_x_x_xxx("ô¦à", "")), new object[] { exception }), 2468);
					if (System.Diagnostics.Debugger.IsAttached) {
						throw;
					}
				}
				return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((System.Collections.Generic.List<string>)null);
			}
		}
		/// <summary>
		/// Appends each comma-separated addition that is not already in list, comparing trimmed
		/// values without regard to case, and keeps list's original text and casing. If either
		/// argument is null, the other is returned unchanged.
		/// </summary>
		private static string _x_x__xxxxxxx_x_xx___xxx(string list, string additions)
		{
			if (list == null) {
				return additions;
			}
			if (additions == null) {
				return list;
			}
			// Only this comparison copy is lowercased; the returned string keeps its original
			// form.
			System.Collections.Generic.List<string> items = System.Linq.Enumerable.ToList<string>((System.Collections.Generic.IEnumerable<string>)list.ToLower().Split(',', System.StringSplitOptions.None));
			string[] added;
			for (int i = 0; i < items.Count; i++) {
				items[i] = items[i].Trim();
			}
			added = additions.Split(',');
			for (int j = 0; j < added.Length; j++) {
				added[j] = added[j].Trim();
			}
			// Example: with list "A, b" and additions "B,c", the items are ["a","b"]. "B" is
			// skipped, and "c" is appended after the separator string.
			foreach(string item in added) {
				if (!items.Contains(item.ToLower())) {
					list = list + _____xx_____x_xx_x_x_xxx("]X", "áÓÖäóN\u0008ì:è") + item;
					// Adding the new item keeps a repeated addition, such as "c,C", from being
					// appended twice.
					items.Add(item.ToLower());
				}
			}
			return list;
		}
	}
}
