/*
 * Reads, access-checks and "forgets" thought records, and merges comma-separated lists. The
 * single-record reader loads a thought from the context and wraps it in a result. The batch forget
 * method checks a flag on the operation's context and resolves the requested ids through a lookup.
 * It skips thoughts already forgotten, then stamps, saves and logs each remaining one inside the
 * operation's change tracking. Both public-facing paths log exceptions and return an error result,
 * rethrowing only when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
namespace WelreLio._x_xx__xx_____xxx___x__x {
    public partial class ____xxxxx_xx_xx___x_x_x_ {
            /// <summary>
            /// Returns the thought wrapped in a success result; a missing id gives an error result
            /// carrying one message.
            /// </summary>
            private _xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_ _xx__xxx___x__xxxxx_xxx_(________x__xxx_x____x_ session, __xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx context, System.Guid thoughtId) {
              try {
                ____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought = context.__x_xx__xxx_xx_x__x_xxx_<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(thoughtId);
                if (thought == null) {
                  return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_>._x__x______xxxxx_xx__x__(new string[]{__x_____x__xx_x__xx_xx("\u001A=3\u0016\r\u0019\u000C_èâà»ÄÆÅÙÚ", "¤Mãx÷?uoÞ\u009AÑ")});
                }
                // A PublicReader session may not read a thought whose ACType is 1, and gets the
                // denial-style result instead of the record.
                if (session._x_xx_x__xx_x_x__xxx__x_ == ____xx__xxxx__x__x_xx_x._xxx_x__xxxxx____x_x.PublicReader && thought.ACType == 1) {
                  return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_>._xxx_xx__xxxxxx_x_x___xx();
                }
                return _xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_.__x_xxx___x___x__x___x__(thought);
              } catch (Exception exception) {
                // The exception is logged and, without a debugger, control falls through to the
                // final return, an error result with a null message list.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("m-Y", ""), (object)exception));
                if (global::System.Diagnostics.Debugger.IsAttached) {
                  throw;
                }
              }
              return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
            public _xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ _x_xxx____xx___x__xxxxx_(__xxxxx__x_xxxx_____x___ operation, List<System.Guid> thoughtIds) {
              // When this context flag is false, the method returns before any lookup or change.
              if (!operation.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx) {
                return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___>._xxx_xx__xxxxxx_x_x___xx();
              }
              // The HashSet collapses duplicate ids before the lookup, so each thought is resolved
              // once.
              _xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x lookup = ______x_xx_xxx_xxxx__(operation.__xxx_xx_xxxxxx_xx_x__x_, new HashSet<Guid>(thoughtIds), false);
              if (!lookup.___xxx_xxxxx___x_xxx_xxx()) {
                return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___>._x__x______xxxxx_xx__x__(lookup.Errors);
              }
              // The query is lazy: Count, ElementAt and the foreach below each evaluate the filter
              // again over lookup.Thoughts.
              IEnumerable<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> thoughts = lookup.Thoughts.Where(candidate => !candidate.ForgottenDateTime.HasValue);
              {
                int count = thoughts.Count();
                // Zero live thoughts returns success without setting a status; one sets a status
                // that includes its Name; two or more set a status without a name.
                switch (count) {
                  case 0:
                    return _xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___.__x______x_xx__xx_x_xxx(null);
                  case 1:
                    operation.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", "¡\u0095òe\u009D®×Ã"), thoughts.ElementAt(0).Name);
                    break;
                  default:
                    operation.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", "°Þð¶\u0012\u001AÜ"));
                    break;
                }
try {
                    foreach (var thought in thoughts) {
                        // The thought's id entry and the thought itself are recorded on the
                        // operation before any field is changed.
                        operation._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(_x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(thought.Id)._xxx_xxx_x_x_xx_x_xx_xx());
                        operation._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(_x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_._____xxxxxx_x_xxxxxxxxx_(thought).__x__x_x______xx____x_x_());
                        // Related synced ids each get their own record; if fetching them fails,
                        // only a warning naming the thought id is logged and the thought is still
                        // forgotten.
                        _xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<HashSet<Guid>> synced = _xxx_x__xxx__xxxxx_x_x(operation.__xxx_xx_xxxxxx_xx_x__x_, thought.Id, true, true, true);
                        if (synced.___xxx_xxxxx___x_xxx_xxx()) {
                            foreach (var syncedId in synced.Item) {
                                operation._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(_x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(syncedId).__x__x_x______xx____x_x_());
                            }
                        } else {
                            _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("£\u008D\u009A\u0096gm0cq\u0005KVNa:*:<\u0010\u000E\u0016YôïáàûËÞ\u0091ÑÛµíùû·\u0087\u0094\u0098Þik4}M[WRJe", "Ù÷Ø;V") + thought.Id + __x_____x__xx_x__xx_xx("×\u0089oax;LFD\u0017K5(2.\u0004H\u001B\u001E\u0018¤ïûêÐËÏÌÌ±¥¡½\u00AD\u008A\u0094", "zêÝ´6É\u001Cm@¥¤\u0082é")));
                        }
                        // This call and the matching one after saving bracket the field changes
                        // and the save for the Update kind.
                        operation._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(thought, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                        // UtcNow is read twice, so the two stamps can differ by a few ticks.
                        thought.ForgottenDateTime = System.DateTime.UtcNow;
                        thought.SyncUpdateDateTime = System.DateTime.UtcNow;
                        // Clearing both sync ids detaches the thought from earlier sync exchanges.
                        thought.SyncReceivedId = null;
                        thought.SyncSentId = null;
                        operation._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(thought, false, false);
                        // A Forgot event is written for every thought processed, with both
                        // optional arguments null.
                        _x_xx____xxxx________xx_(operation, (____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)thought, ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Forgot, null, null);
                        operation._x___xx___x__xx_x___xx_x.___xx____xx_xx________<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(thought, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                    }
                    // Receives the caller's original list, including duplicates and ids that were
                    // already forgotten or not found.
                    operation._xxxxx___xx_x__x__xx___._x_x_x_xx____x__x_x___x(thoughtIds.ToArray());
                    return _xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___.__x______x_xx__xx_x_xxx(null);
                } catch (Exception exception) {
                  _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("¯ë\u009F", ""), (object)exception));
                  if (global::System.Diagnostics.Debugger.IsAttached) {
                    throw;
                  }
                }
                return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___>._x__x______xxxxx_xx__x__((List<string>)null);
              }
            }
            /// <summary>
            /// Appends each comma-separated addition not already present, comparing lowercased and
            /// trimmed; the existing text keeps its own casing and spacing. Example: existing "a,
            /// B" with additions "b,c" skips "b" and appends the separator followed by "c". Either
            /// argument null returns the other unchanged.
            /// </summary>
            private static string __x__x_x_x_x_x__xxx__x__(string existing, string additions) {
              if (null == existing) return additions;
              if (null == additions) return existing;
              var list = existing.ToLower().Split(',').ToList();
              for (int i = 0; i < list.Count; i++) {
                list[i] = list[i].Trim();
              }
              var listToAdd = additions.Split(',').ToArray();
              for (int i = 0; i < listToAdd.Length; i++) {
                listToAdd[i] = listToAdd[i].Trim();
              }
              foreach (var s in listToAdd) {
                // Added entries go into list too, so repeats within additions are appended only
                // once.
                if (!list.Contains(s.ToLower())) {
                  existing += __x_____x__xx_x__xx_xx("\u0081\u0094", "Os|nG") + s;
                  list.Add(s.ToLower());
                }
              }
              return existing;
            }
    }
}
