/*
 * Implements item operations for the enclosing class, mostly by forwarding to a static helper
 * together with the shared field that appears in most of its calls. Creation methods return a
 * result object; after a successful creation, the large creation method either activates the first
 * new item or walks every created item and then refreshes a static state object. Removal-style
 * calls run inside a using scope obtained from a static method with a null argument. The refresh
 * method and the path check report outcomes through static messaging members, and the refresh ends
 * by raising this class's event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx;

public abstract partial class _x____x_xx_____xx_xx_x_
{
    /// <summary>
    /// Builds a single-item request around itemId and hands it to the shared creation routine,
    /// returning that routine's result unchanged.
    /// </summary>
    public __x__xxx_x_x_x_xx_xxxx_x __xxxxx_x__x__xxxxxx___x(
                        _xx_xxx_xxx____xx_x__xxx linkKind,
                        ________x_xx_x_x_x__x__x origin,
                        string label,
                        string itemId,
                        bool openAfterCreate,
                        Guid? thoughtTypeId = null)
    {
        // The type id falls back in order: the explicit argument, then the Id of a nullable static
        // member, then a static default. For example, a null argument with that member null yields
        // the default.
        var thingId = thoughtTypeId
                      ?? ______xxxxxx_x_xx_x_x_x_.______x_x_xxx__xxxx_xxxx?.Id
                      ?? ______xxxxxx_x_xx_x_x_x_.___xxx__xx____xxxx__x_x_;

        // itemId is wrapped in an array twice: once as the item list and once, with linkKind, for
        // the helper that builds the link part. The type id is captured in a factory lambda, so
        // the callee decides when the object is built.
        return __xxx_xx_xx___x___xx____(new __x__x_xxx____x_x_x_(
                                            new[] { itemId },
                                            ___x___xxxx___x_x_x_x___(linkKind,
                                                                     new[] { itemId }),
                                            origin,
                                            __x_xxxx___x__x__x_x_xx,
                                            _____x__xxx_xx_______,
                                            () => new _xx__xx_xx____xx_xxxx_(thingId),
                                            _xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx._x_x__x___x_xx,
                                            label,
                                            openAfterCreate));
    }

    /// <summary>
    /// A non-empty link is forwarded with the shared field. Null or empty input never reaches the
    /// helper and gets a result built by the generic factory from one message string.
    /// </summary>
    public __x_x_x_xxxxxxx_x_xxx_xx _xxxxxx___x_x_________x(string? link)
    {
        if (!string.IsNullOrEmpty(link))
        {
            return _xxx_xx_x_____x_xx____.___xxx___xx______xxx(__x__xxx__xx_x_xx____, link);
        }

        return __xxx_xxxx_____xxx_xxxx_<__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new[]
                                         { __xx_x_xxx__x_x__xx__x_("\u0015,\u0004\u0005\u001DZïéâó½ÁÆÂÍ¹æ", "") });
    }

    /// <summary>
    /// thingId is written to two properties of a static object only after the helper call returns,
    /// and the result is returned whatever it holds.
    /// </summary>
    public __x_x_x_xxxxxxx_x_xxx_xx ___xx_x_x____xx______x__(Guid thingId)
    {
        var thoughtCreatext = _xxx_xx_x_____x_xx____._xxx___xxxxx_xx_xx__xx_(__x__xxx__xx_x_xx____, thingId);
        __xx_xx_x__xxx_x___x._xxxx_xxxx__xx_xxx__x___.__xxxx___x__x_xx_x__xxxx = thingId;
        __xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_.__xx_x_x_xx_x__xx_x_ = thingId;
        return thoughtCreatext;
    }

    /// <summary>
    /// Forwards the id to the static member unchanged.
    /// </summary>
    public void _x_x_xx________xxx_x___x(Guid fileId)
    {
        ______xxxxxx_x_xx_x_x_x_._xxx_x_x___x_x__x__x_xxx(fileId);
    }

    /// <summary>
    /// Steps run in a fixed order: send a composed message carrying two field values and the number
    /// 2341, reset the static state, pass this and fullRefresh on, run the null-conditional call
    /// (skipped when that member is null), then raise the event with EventArgs.Empty.
    /// </summary>
    public void ___xx_xx__xxx__x_x_xx_x(bool fullRefresh)
    {
        __xxxxx_xx_xx_xx__x_xxxx._x__xx_x_xx__xxx_x___(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                                    __xx_x_xxx__x_x__xx__x_("£\u0093lbznHIC_G-%5y\"\u0015\u000F\u001C\u0012ÀåÿìúÞÙ\u009C", "hÒxCÇ\u0002ïÃÛïï\u0081G£")
                                    + $"{___x_______x__x__xxxx___}" + __xx_x_xxx__x_x__xx__x_("GU>ñëøöÖÂ\u0085", "") + $"{__x__xxx__xx_x_xx____}" + __xx_x_xxx__x_x__xx__x_("Õ", "\u008CO<äo"),
                                    Array.Empty<object>()), 2341);
        __xx_xx_x__xxx_x___x._x_x_xx_x_x_x_x____xxxx_();
        __xxxxxxx__xx._x_xxx__xxxx_x_xxxx_x_(this, fullRefresh);
        ______xxxxxx_x_xx_x_x_x_?._x_xxx_xxxx________xxx__();
        _xx______x__x__x__x_xxxx(EventArgs.Empty);
    }

    /// <summary>
    /// Text that is still non-empty after stripping and passes validation is treated as an item id
    /// and turned into attachments whose thoughts are retyped and linked. Any other text goes to a
    /// static creator. A result with no error then either activates its first thought or registers
    /// every thought.
    /// </summary>
    public _____xxx____xx___x__xx_ __x__xx__xx___xx_x___x_(
                        Guid linkTypeId,
                        ___x_xx__xxxxxxx_x__x linkMode,
                        string itemText,
                        _x__x__x_x__x__xxx__x itemKind,
                        Guid? thoughtTypeId,
                        bool firstOption,
                        bool secondOption,
                        bool activateFirst)
    {
        // This empty result is returned as is only on the first branch; the else branch replaces
        // it entirely.
        var thingCreatext = new _____xxx____xx___x__xx_();
        // Removes every occurrence of a fixed decoded string, so text made only of that string
        // becomes empty and takes the else branch.
        var itemId = itemText.Replace(__xx_x_xxx__x_x__xx__x_("£", "\u0099\t\u0099\\¤"), string.Empty);
        if (!string.IsNullOrEmpty(itemId) && _xx___x__x___x__x_x___xx._x__xxxx__x__x_x_____x(itemId, false))
        {
            var itemCreatext = _xx_x______xxx_xxxx_xxxx(___x___xxxx___x_x_x_x___(_xx_xxx_xxx____xx_x__xxx.__xx__x_xx____x__xxx_xx,
                                            new[] { itemId }), ________x_xx_x_x_x__x__x.__xx_x__x_x_xx_x_xx__xx,
                                            linkMode == ___x_xx__xxxxxxx_x__x.____x______xxx_x_xx_x, false,
                                            new[] { itemId });
            if (itemCreatext.____xxxx__xxxxxx_x_xxxx())
            {
                // On failure only the errors are copied; Thoughts keeps whatever the constructor
                // set.
                thingCreatext.Errors.AddRange(itemCreatext.Errors);
            }
            else
            {
                var theThoughts = new List<____x_xxx_x_xxxxxx_x_x_>();
                foreach (var attach in itemCreatext.Data.Attachments)
                {
                    // Attachments whose looked-up Thought is null are skipped and add nothing to
                    // the result.
                    var thought = ___xx_xxx___xx_______xxx(attach.SourceId).Thought;
                    if (thought != null)
                    {
                        // Ensure this Thought has the correct ThoughtType
                        if (thoughtTypeId.HasValue)
                        {
                            thought.TypeId = thoughtTypeId;
                            ___x_xx__xx___xx_xx_x__(thoughtTypeId.Value, thought.Id, ___x_xx__xxxxxxx_x__x.____xx_x_______xxx_);
                        }

                        Guid tempTypeId = ______xxxxxx_x_xx_x_x_x_.______x_x_xxx__xxxx_xxxx?.Id ?? ______xxxxxx_x_xx_x_x_x_.___xxx__xx____xxxx__x_x_;
                        if (tempTypeId != linkTypeId)
                        {
                            // Called only when linkTypeId differs from that default type.
                            ____x_xxx_xx___xx_xx___(thought.Id, linkTypeId);
                        }

                        if (linkMode != ___x_xx__xxxxxxx_x__x.____x______xxx_x_xx_x)
                        {
                            if (linkMode != ___x_xx__xxxxxxx_x__x.____xx_x_______xxx_ || tempTypeId != linkTypeId)
                            {
                                ___x_xx__xx___xx_xx_x__(linkTypeId, thought.Id, linkMode);
                            }
                        }

                        theThoughts.Add(thought);
                    }
                }

                // A new list holding the collected thoughts in attachment order replaces any
                // Thoughts set earlier.
                thingCreatext.Thoughts = new List<____x_xxx_x_xxxxxx_x_x_>();
                thingCreatext.Thoughts.AddRange(theThoughts); // use the merged thoughts instead
            }
        }
        else
        {
            thingCreatext = _xxx_xx_x_____x_xx____.__x_x_x_xxxxx____x_x_xxx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                                itemText,
                                linkMode,
                                itemKind,
                                linkTypeId,
                                thoughtTypeId,
                                firstOption,
                                secondOption);
        }

        if (!thingCreatext.____xxxx__xxxxxx_x_xxxx())
        {
            if (activateFirst)
            {
                // First() throws InvalidOperationException if Thoughts is empty, so this path
                // expects at least one thought.
                _xxx____x_x____xx___x__x(thingCreatext.Thoughts.First().Id, true, null);
            }
            else
            {
                // The current id is read before the loop because the loop calls the same member
                // for each thought. Re-applying it afterwards makes the initial id the last one
                // passed.
                var initialCampusId = _x_xxxxxxxx_xxxx_x_x___x._x_xxxxx_xxx___xxx__xxx_();
                foreach (var thought in thingCreatext.Thoughts)
                {
                    __xx_xx_x__xxx_x___x._xx_xx_x_x___x_____xx___.____x__x_x_x__x_xx__x_(thought.Id);
                    _x_xxxxxxxx_xxxx_x_x___x.____x__x_x_x__x_xx__x_(thought.Id);
                    _x_xxxx__x____xxx__xxx._xxxx__xxx__x_____xxx_xx(thought.Id);
                }

                if (initialCampusId.HasValue)
                {
                    _x_xxxxxxxx_xxxx_x_x___x.____x__x_x_x__x_xx__x_(initialCampusId.Value);
                    _x_xxxx__x____xxx__xxx._xxxx__xxx__x_____xxx_xx(initialCampusId.Value);
                }

                // Runs once after all thoughts, not once per thought.
                __xx_xx_x__xxx_x___x._x_x_xx_x_x_x_x____xxxx_();
            }
        }

        return thingCreatext;
    }

    public __x_x_x_xxxxxxx_x_xxx_xx _x____x_____x___xx__xxxx(List<Guid> ids)
    {
        // The static call gets the ids first; the parameterless call then runs before the result
        // is built from a null Hashtable.
        _xxx_xx_x_____x_xx____._xx_xx_xx___xxxxx__x_x_x(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, ids);
        _xxx___xxx_xxx__xx__xx_x();
        return __x_x_x_xxxxxxx_x_xxx_xx._x_______x_xxxx_xxxxxx__(default(Hashtable));
    }

    /// <summary>
    /// A file path is checked before a directory path. A path that is neither keeps the initial
    /// result, and no message is shown for it. A message appears only for any other result when
    /// showMessage is true, picked by fromImport and by which of two specific results came back.
    /// </summary>
    protected ___xx___xx____x__xx_x_ _x__x___x__xx__x_x______(string path,
                                                     bool fromImport,
                                                     bool showMessage = true)
    {
        var result = ___xx___xx____x__xx_x_.__xx_x_______x_____x__x_x;
        var location = "";
        if (File.Exists(path))
        {
            result = __xx__xx____xxxx_xx__x_.___xxx________x___xx__xx(path);
        }
        else if (Directory.Exists(path))
        {
            // Only the directory branch can fill location, through the ref argument.
            result = __xx__xx____xxxx_xx__x_._x__x__xxx_x_xxxxxxxxxxx(path, ref location);
        }

        if (result != ___xx___xx____x__xx_x_.__xx_x_______x_____x__x_x && showMessage)
        {
            // A non-empty location replaces path, so the name shown comes from what the directory
            // check reported.
            path = string.IsNullOrEmpty(location) ? path : location;
            // Path.GetFileName returns an empty string for a path ending in a separator, so name
            // can be empty.
            var name = Path.GetFileName(path);

            if (fromImport)
            {
                if (result == ___xx___xx____x__xx_x_.__xx_xx_x____xxxxx__xx__)
                {
                    // In every branch the first text is fetched with 1 and the second with 0, and
                    // name is formatted into the second text.
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("\u0091\u0086\u0099\u0082\u0099gb ThWKRPR## u/\u0006\u0006\u00128ìàöÓÏçÚÂÿ¶ª»·", "@Æª+\u0093'"),
                                                  1, false),
                                              string.Format(
                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("\u0084¡»¨\u0086\u0084\u0085®iby;ZJFTtP%&1?", ",ÞêÑìÆ¬''úhSF¨"),
                                                    0, false),
                                                  name));
                }
                else if (result == ___xx___xx____x__xx_x_.__xx___xx__xxx)
                {
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("\u0080±¨\u0091\u0088\u0097\u0092ÐGy`zAA]RP1b\u001E5\u0017\r)\u001F\u0011áÂüÖÕÓìÇÝª¤", ""),
                                                  1, false),
                                              string.Format(
                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("8íçäòðÑúÚß¶æ\u009D³¼\u0080¤\u009C\u0095xNfzx", "\u008A¥{Ï÷äÂNä=ªë"),
                                                    0, false),
                                                  name));
                }
                else
                {
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("s ? ;\u0006\rA7\tðêññÍÂÀÁ\u0092\u008E¥§½\u0099\u008F\u0081\u0091²mEdl]TL]U", "\u0001õ\u0094²ê"),
                                                  1, false),
                                              string.Format(
                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("íÚÒ·¯¿¬\u0089\u008F\u0088\u0083ÕVdzvpQCrR.,\u0003#?\u0011\t", "ló\u000F?)¨\u0086hÕ6"),
                                                  0, false),
                                              name));
                }
            }
            else
            {
                // The non-import branches mirror the import ones with a different set of texts.
                if (result == ___xx___xx____x__xx_x_.__xx_xx_x____xxxxx__xx__)
                {
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("", "Æ»=Æ§\u009D\u00828"),
                                                  1, false),
                                              string.Format(
                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("9îæûóóÐýÛÜ·é\u0088¼°\u0086¦\u009E\u009Bkbj", "\u0091ÈÇXCÐ³y0¼"), 0,
                                                  false),
                                              name));
                }
                else if (result == ___xx___xx____x__xx_x_.__xx___xx__xxx)
                {
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("8íçäòðÑúÚß¶æ\u008B³±\u0081\u009F\u0097", " *ÄllØr\u009C"),
                                                  1, false),
                                              string.Format(
                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("", "=\u0093\u0082tÅ"), 0,
                                                  false),
                                              name));
                }
                else
                {
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("wT,=59*3\u0005\u0016\r¯ÌêúøÐÎ", "¸K;ôÜXÕÁ\\"),
                                                  1, false),
                                              string.Format(
                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("", "¨ølNB\u008E\u0097Y^.Õ«\u009C"), 0,
                                                  false),
                                              name));
                }
            }
        }

        return result;
    }

    public __x_x_x_xxxxxxx_x_xxx_xx __x___xxxxxxxxx___x__x_(Guid linkId)
    {
        // The scope is disposed when the block exits, including when the helper throws.
        using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
        {
            return _xxx_xx_x_____x_xx____._xx__x_xxxxx____xxx__x__(__x__xxx__xx_x_xx____, new List<Guid> { linkId });
        }
    }

    /// <summary>
    /// Collects the ids of associations that run from this thing's thoughts, minus
    /// excludedThoughtId, to thingId, and removes them. For example, thoughts t1, t2 and t3 with t2
    /// excluded select an association t3→thingId but not t2→thingId or t1→other.
    /// </summary>
    public __x_x_x_xxxxxxx_x_xxx_xx ____x_xxx_xx___xx_xx___(Guid thingId, Guid excludedThoughtId)
    {
        var thing = _x_x_xx_________x___xxx(thingId, false, false);
        // When the loaded thing fails this check, nothing is removed and a factory result from a
        // null list is returned.
        if (!thing._x___x_x__x___xxxxx_x())
        {
            return __xxx_xxxx_____xxx_xxxx_<__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx((List<string>)null);
        }
        var thingThoughtIds = thing.Data.__x_x__x__x_xx___xxxx_.Select(thought => thought.Id)
            .Where(id => id != excludedThoughtId).ToList();
        var associations = thing.Data._xxx__x___x_____xx___x.Where(association =>
                thingThoughtIds.Contains(association.ThoughtIdA) && association.ThoughtIdB == thingId)
            .Select(association => association.Id)
            .ToList();
        using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
        {
            return _x__xxx__x_x_xx_x__x__x_(associations);
        }
    }

    /// <summary>
    /// Passes the whole id list to the helper in one call, inside the scope.
    /// </summary>
    public __x_x_x_xxxxxxx_x_xxx_xx _x__xxx__x_x_xx_x__x__x_(List<Guid> linkIds)
    {
        using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
        {
            return _xxx_xx_x_____x_xx____._xx__x_xxxxx____xxx__x__(__x__xxx__xx_x_xx____, linkIds);
        }
    }

    /// <summary>
    /// Uses the same scoped pattern for a single item id with a different helper method.
    /// </summary>
    public __x_x_x_xxxxxxx_x_xxx_xx _x______x_xx_x___x___x_x(Guid itemId)
    {
        using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
        {
            return _xxx_xx_x_____x_xx____.__x__x_x_xxx_xx__x(__x__xxx__xx_x_xx____, itemId);
        }
    }
}
