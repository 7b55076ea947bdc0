/*
 * Declares an abstract contract for a large set of operations on Guid-identified items, with no
 * bodies, so a concrete subclass must supply every one. Every method except one takes the owner
 * Guid as its first argument; the exception takes a single object. The members fall into a few
 * groups by signature: calls on one item id, batch calls taking lists, sets or dictionaries of
 * ids, date-range queries with count and mode arguments, calls that read or write through a Stream
 * or FileStream, and void methods that hand results to a callback under a CancellationTokenSource.
 * The class declares no fields, so it holds no shared state and sets no call order of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx
{
    /// <summary>
    /// Has no declared constructor, so C# gives this abstract class an implicit protected
    /// parameterless one. A derived class stays abstract until it overrides every member below,
    /// including each overload that shares a name.
    /// </summary>
    public abstract class _xx_x__xx____x_x___xx__x
    {
        /// <summary>
        /// Shares its exact parameter list with the next method, so the method name alone decides
        /// which override runs.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx __x_x__xx_xxxxxxx_x__xx_(Guid ownerId, string text);
        public abstract __xx____x__xxxx_xx_xxxx __xxx_xx___x_x_xx_x_x_x_(Guid ownerId, string text);
        /// <summary>
        /// The simplest single-item shape: owner plus item id and nothing else.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx __x___x__x_xxxx______xx_(Guid ownerId, Guid itemId);
        /// <summary>
        /// All four flags are plain bools taken by position, so a call that passes them in the
        /// wrong order still compiles. Callers should use named arguments when changing this
        /// signature.
        /// </summary>
        public abstract __xxxxx_xxxxxxx_xx_xxx_ ___x___x_x__x____xx_x__x(Guid ownerId, Guid itemId, bool firstOption, bool secondOption, bool thirdOption, bool fourthOption);
        /// <summary>
        /// Takes only three of the flags that the previous method takes. It returns a set, so the
        /// ids it yields carry no duplicates and no order.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<HashSet<Guid>> __x_x_xx_x_x_x___x_xxxxx(Guid ownerId, Guid itemId, bool firstOption, bool secondOption, bool thirdOption);
        /// <summary>
        /// Mode is a type nested inside _x___x___x_xxxx__xxxx__, which is the same type the export
        /// method and one callback method take. This method and the four after it all accept that
        /// mode.
        /// </summary>
        public abstract _x_x__xx_x__xxx_x___x_ _x_____xxxxx______xx___(Guid ownerId, Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode);
        public abstract _xx_xx_______xx___xx_x__ _xx_____xxxx__xx__x__x(Guid ownerId, Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode);
        /// <summary>
        /// Returns a double wrapped in the generic result type, unlike the plain return types of
        /// its neighbours.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<double> __xx__x_xxx_____x___x_(Guid ownerId, Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode);
        public abstract _xx_xx_______xx___xx_x__ __xx___xxxxxxx___x_x__x_(Guid ownerId, Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode);
        /// <summary>
        /// Adds free text and an option value to the item-and-mode shape used by the methods above
        /// it.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx _xxxx_xx__xxx__xxx_xxxx(Guid ownerId, Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode, string text, __xxx_____xxx_xxx_x_x___ option);
        /// <summary>
        /// parentId and targetId are nullable Guids, so an override must handle callers that pass
        /// null for either one or for both.
        /// </summary>
        public abstract __x__xxx__xx_x___xx___xx _x_x_xx___xxx___x__x_xx_(Guid ownerId, string text, __x_xx____x_xx__x_xx_ firstType, __x_xx_____x___xx_x____x secondType, Guid? parentId, Guid? targetId, bool firstOption, bool secondOption);
        public abstract __xx____x__xxxx_xx_xxxx _____x_xxxxx___x___xxx(Guid ownerId, List<Guid> itemIds);
        /// <summary>
        /// itemIds and targetId identify the work. The override can look up ids in idMap and can
        /// call nameSelector to turn a Guid into text. A Dictionary holds at most one entry per
        /// key, so each source id maps to one target.
        /// </summary>
        public abstract __x__xxx__xx_x___xx___xx _xx__x__x__xx_x_xxxx_x(Guid ownerId, List<Guid> itemIds, Guid targetId, Dictionary<Guid, Guid> idMap, Func<Guid, string> nameSelector);
        public abstract _x_xxx_x_x__xxx_x_xx____<string> ___xx_xx____xxxx___(Guid ownerId, Guid itemId, DateTime time);
        /// <summary>
        /// The nullable DateTime result means a successful call may still carry no date.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<DateTime?> _xx_x___xxx_xxxx__xx_x_x(Guid ownerId, Guid itemId);
        public abstract __x_x_xx_x_x__x_xxxx_x_x __xx_xxx__xxx____xx___x(Guid ownerId, Guid itemId);
        /// <summary>
        /// The state argument is a nullable enum-like type, so null is a legal value distinct from
        /// every defined state.
        /// </summary>
        public abstract __x_x_xx_x_x__x_xxxx_x_x __xxx_xxxx_____x_x_x____(Guid ownerId, Guid itemId, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? state, bool flag);
        public abstract __xx____x__xxxx_xx_xxxx _xx_x_xx__x_x___x______(Guid ownerId, List<Guid> itemIds);
        /// <summary>
        /// Two separately nullable states let a caller supply either one, both, or neither.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx _x__x__x______xx__xx_xx_(Guid ownerId, List<Guid> itemIds, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? firstState, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? secondState);
        /// <summary>
        /// Applies a single int to every id in the list. List&lt;Guid&gt; keeps duplicates, so an
        /// override receives repeated ids as given.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx __xx_x____xx_x___xxx__xx(Guid ownerId, List<Guid> itemIds, int value);
        public abstract __x_x_xx_x_x__x_xxxx_x_x _xxxx_xxx__x____xx_xxx_(Guid ownerId, Guid itemId, string text);
        /// <summary>
        /// Keyed by Guid, so each item gets at most one text in a single call.
        /// </summary>
        public abstract __x_x_xx_x_x__x_xxxx_x_x _xx_x_x_x_x__xxx__xx__x(Guid ownerId, Dictionary<Guid, string> texts);
        /// <summary>
        /// Reuses the second enum type from the creation method that takes two types, this time for
        /// one existing item.
        /// </summary>
        public abstract __x_x_xx_x_x__x_xxxx_x_x __x__x___xx_____x___xxxx(Guid ownerId, Guid itemId, __x_xx_____x___xx_x____x type);
        public abstract __x_x_xx_x_x__x_xxxx_x_x _xxx_xxxx_x__x_x____x___(Guid ownerId, Guid itemId, string text);
        public abstract __x_x_xx_x_x__x_xxxx_x_x __xxx_xxx__x______xxxxx(Guid ownerId, Guid itemId, DateTime time);
        public abstract _xx___xxxx____x_xxx__xx_ _xx_xxx_x_xxxxxx_______x(Guid ownerId, Guid itemId, string text);
        /// <summary>
        /// Uses a HashSet, unlike the List-based batch calls, so duplicate ids are collapsed before
        /// the override sees them.
        /// </summary>
        public abstract __x__xxx__xx_x___xx___xx _xx___x_x__xx___xx___x__(Guid ownerId, HashSet<Guid> itemIds, bool flag);
        /// <summary>
        /// The widest of the range queries: three id lists on top of the shared from/to, firstMode,
        /// count, secondMode, thirdMode, text and excludedIds arguments that the next several
        /// methods repeat in the same order.
        /// </summary>
        public abstract __xxx_xx_xxxxx_x__xxxx _x_x_x__xxx_xx_x_______(Guid ownerId, Guid itemId, List<Guid> firstIds, List<Guid> secondIds, List<Guid> thirdIds, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text, HashSet<Guid> excludedIds);
        /// <summary>
        /// Same argument run as the wider query above, without the three id lists. The following
        /// three methods share this signature exactly, so only the name selects among them.
        /// </summary>
        public abstract __xxx_xx_xxxxx_x__xxxx ___x_xx_x_xxxxx_xxxx_xx(Guid ownerId, Guid itemId, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text, HashSet<Guid> excludedIds);
        public abstract __xxx_xx_xxxxx_x__xxxx ___x_xx__x_xxxx___x_(Guid ownerId, Guid itemId, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text, HashSet<Guid> excludedIds);
        public abstract __xxx_xx_xxxxx_x__xxxx __xx__xxx__xxxx____x__xx(Guid ownerId, Guid itemId, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text, HashSet<Guid> excludedIds);
        /// <summary>
        /// Prefixes the shared query arguments with kind, text and value, and also takes a separate
        /// query string. Two string parameters sit in this list, so the argument order matters.
        /// </summary>
        public abstract __xxx_xx_xxxxx_x__xxxx ______xxx_xx_xx______x__(Guid ownerId, Guid itemId, ___x_x_x_xxx_xx_xx_xx_x_ kind, string text, int value, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string query, HashSet<Guid> excludedIds);
        public abstract __xxx_xx_xxxxx_x__xxxx _x__xx_x_______x__xxx__x(Guid ownerId, Guid itemId, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text, HashSet<Guid> excludedIds);
        /// <summary>
        /// Drops the date range and the excluded-id set and keeps only count, the two later modes
        /// and text.
        /// </summary>
        public abstract __xxx_xx_xxxxx_x__xxxx _xxxxx_x_xxxxxx_x_x___x(Guid ownerId, Guid itemId, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text);
        /// <summary>
        /// Keeps the date range but has no excluded-id set, unlike the queries above it.
        /// </summary>
        public abstract __xxx_xx_xxxxx_x__xxxx __x_x____x_x__x____x__(Guid ownerId, Guid itemId, DateTime from, DateTime to, _xx_____x___xx_xxx___xx_ firstMode, int count, _x______xxx__xx_xxxx__x_ secondMode, __xx_____x_xx_____x___x thirdMode, string text);
        public abstract __xx____x__xxxx_xx_xxxx _xxxxx_x__x_xx_xxxx_x__(Guid ownerId, List<Guid> itemIds);
        public abstract __xx____x__xxxx_xx_xxxx _x__xx_xx____x_xx__x__xx(Guid ownerId, Guid itemId);
        /// <summary>
        /// Overloaded with the next method. Passing an item id with an int and a bool selects this
        /// one; passing two DateTimes with an int selects the other.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<List<_xxx_xx_xxxxx____x___x>> _x_x_x_x_x_x_x___x__x_(Guid ownerId, Guid itemId, int count, bool flag);
        public abstract _x_xxx_x_x__xxx_x_xx____<List<_xxx_xx_xxxxx____x___x>> _x_x_x_x_x_x_x___x__x_(Guid ownerId, DateTime from, DateTime to, int count);
        /// <summary>
        /// stream defaults to null and text to the empty string, so callers may omit both. Defaults
        /// bind at the call site from the declared type, so an override that declares other
        /// defaults is ignored when it is called through this base type.
        /// </summary>
        public abstract _xx_xx_______xx___xx_x__ _xx___xxxx_x_x__x__x____(Guid ownerId, _x___x___x_xxxx__xxxx__ item, bool flag, ________x__x_x____x_x_x option, Stream stream = null, string text = "");
        public abstract _xx_xx_______xx___xx_x__ __xx_x_xxxx_xx__x__xxx(Guid ownerId, Guid itemId, bool flag);
        /// <summary>
        /// Takes an Action&lt;int&gt; that the override can call to report progress during a batch.
        /// The callback runs on whatever thread the override uses.
        /// </summary>
        public abstract _xx_xx_______xx___xx_x__ _x____x__xx_xx_xx_____x_(Guid ownerId, List<Guid> itemIds, bool flag, Action<int> progress);
        public abstract __x_xx___x__x____x_x___ ___xx_x_xx__x_x__xx__xxx(Guid ownerId, Guid itemId);
        public abstract __xx____x__xxxx_xx_xxxx _xxxx___x_xxxx___x__x_x_(Guid ownerId, Guid itemId);
        public abstract _x_x_xxx___xxxxxxxxxxx __x_xx_x_x__x__x__x___(Guid ownerId);
        public abstract _x_xxxxx_x_xx_x_xx__xx_ ___xxxx_x___x_____xxx_x(Guid ownerId);
        /// <summary>
        /// Overloaded with the next method. A string text with a bool picks this form, and a single
        /// target Guid picks the other. The same pattern repeats with the pair of methods that
        /// follows.
        /// </summary>
        public abstract __x_xx___x__x____x_x___ ____xx_xx__xxx_xxxx_x_x_(Guid ownerId, List<Guid> itemIds, string text, bool flag);
        public abstract __x_xx___x__x____x_x___ ____xx_xx__xxx_xxxx_x_x_(Guid ownerId, List<Guid> itemIds, Guid targetId);
        public abstract __xx____x__xxxx_xx_xxxx __x_____x__x_xx_x___xx(Guid ownerId, List<Guid> itemIds, Guid targetId);
        public abstract __x_xx___x__x____x_x___ _xx____x_xx_xxxxx_x_xxx_(Guid ownerId, List<Guid> itemIds, string text, bool flag);
        public abstract __x_xx___x__x____x_x___ _xx____x_xx_xxxxx_x_xxx_(Guid ownerId, List<Guid> itemIds, Guid targetId);
        public abstract __xx____x__xxxx_xx_xxxx _xxx_xx_x_x_____x__xxx_(Guid ownerId, List<Guid> itemIds);
        public abstract __x__xxx__xx_x___xx___xx _x___xx__xx___xx__x___xx(Guid ownerId);
        public abstract __x__xxx__xx_x___xx___xx _______x___x_xx_xx_xxx__(Guid ownerId);
        /// <summary>
        /// Returns a two-argument generic type whose second type argument is Guid, the same
        /// container shape the next two methods use.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<_xxxx__x___x__x___x_x_x_<___xxxxx_x_xx___xx__xx_, Guid>> _x__x_xxxxx___xxx_x_(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<_xxxx__x___x__x___x_x_x_<___xxxxx_x_xx___xx__xx_, Guid>> _xx__x______x__xxx_x_xx_(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<_xxxx__x___x__x___x_x_x_<___xxx__xx_x_x_x_xxxx_x, Guid>> _xx____xxxx__xx_xxx___(Guid ownerId);
        /// <summary>
        /// Return types here are written with full namespace paths, which keeps them distinct from
        /// any same-named types the using directives bring in.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x._xxxx___x_xx_x_xxxx_xx_x> ___xx__xxxxx__x_xx_x__x_(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x._xx_____xxxxxxx__xxxx_x> __xxxxx__xx__xxxx_x_xx(Guid ownerId, int value);
        public abstract _xx____x_x__x_xxxx____xx __xx_xxxxxxxxxxxxx__x__x(Guid ownerId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode, Guid itemId, string firstText, string secondText, __xxx_x_xxxx_x_xx_xx_xx_ option, bool firstOption, bool secondOption, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x__xxxxxxx__x__xx_x__ format);
        public abstract _xx_xx_______xx___xx_x__ _____x___x___xx___x_xx(Guid ownerId, Guid itemId);
        public abstract __xx____x__xxxx_xx_xxxx ____x__xx_xxxxxx_x_xx_x(Guid ownerId, List<Guid> itemIds);
        /// <summary>
        /// Takes a concrete FileStream rather than Stream, so a caller cannot pass a memory or
        /// network stream here.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx ___x__xx___x_x___x_x_x_x(Guid ownerId, List<_x__xxx____xx________xx_> items, ___xxx_____xx__x__x__ option, FileStream stream);
        /// <summary>
        /// Pairs a key value with a string to apply across every item in the list.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx _______xxxxx__xxx____x__(Guid ownerId, List<_x__xxx____xx________xx_> items, BrainSettingKey key, string value);
        /// <summary>
        /// Returns nothing, so an override can report failure only by throwing. The same holds for
        /// the next method and for the stream method further down that also returns void.
        /// </summary>
        public abstract void _x__x___xx_x__x__x_x_x(Guid ownerId, FileStream stream);
        public abstract void ___xx__xxx_x__x_xxx__(Guid ownerId, FileStream stream);
        public abstract _x_xxx_x_x__xxx_x_xx____<_x__x_xxxxx_xxxxx_xxxxx_> _x_x___xx__x__xxxx_x_x(Guid ownerId, Guid itemId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__ entry, bool firstOption, bool secondOption);
        public abstract _x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__> ___xx__x_x_x_xx___x___(Guid ownerId, Guid itemId, Guid targetId, _x__xxx_xx_x_x_xx__xx_x_ option, bool flag);
        public abstract _x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__> ___xx___xxx_xxxxxx__x_xx(Guid ownerId, List<Guid> itemIds, bool flag);
        /// <summary>
        /// Two ints and no item id; the meaning of each int depends on the override.
        /// </summary>
        public abstract __x_x__xx_x_____x_x_xx _xx_xxxxxx_xxxxxxxxx(Guid ownerId, int firstValue, int secondValue);
        /// <summary>
        /// Accepts any Stream for one item and returns nothing.
        /// </summary>
        public abstract void __x_x_xx__xxxxxxxxxx___(Guid ownerId, Guid itemId, Stream stream);
        public abstract _x_xxx_x_x__xxx_x_xx____<List<Guid>> __xxx_x_x___xxx_x___xxx_(Guid ownerId);
        public abstract _xx__x___x__x_xx__xxxxxx __xxx_x_x_xx_____xx_(Guid ownerId, Guid itemId, string text);
        public abstract _xx__x___x__x_xx__xxxxxx ___xxx_x__x_x_xx____xxxx(Guid ownerId, Guid itemId, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? state);
        public abstract _xx__x___x__x_xx__xxxxxx _xx_x__x_x____x____x___x(Guid ownerId, Guid itemId, int value);
        public abstract _xx__x___x__x_xx__xxxxxx _x______xxx______xxxx_x(Guid ownerId, Guid itemId, int value);
        public abstract _xx__x___x__x_xx__xxxxxx ____x__x_____xxx___xxxx(Guid ownerId, Guid itemId, Guid targetId);
        public abstract _xx__x___x__x_xx__xxxxxx _x_xx__xxxxxxx__xxx__x__(Guid ownerId, string text);
        public abstract _xx__x___x__x_xx__xxxxxx _x___xxx__x_xx_xx____(Guid ownerId, Guid itemId);
        /// <summary>
        /// An IEnumerable may be a lazy sequence, so an override that enumerates it more than once
        /// can repeat the source's work.
        /// </summary>
        public abstract _x_xxxxxx_x__xx_x__x__x _xx__x_x___x__xx_____x__(Guid ownerId, IEnumerable<Guid> itemIds);
        /// <summary>
        /// The out bool must be assigned on every return path of any override, or that override
        /// will not compile.
        /// </summary>
        public abstract _xx__x___x__x_xx__xxxxxx _x_xxxxx_xx__xx___x_(Guid ownerId, Guid itemId, Guid targetId, out bool flag);
        /// <summary>
        /// Names a source and a target Guid in addition to the item id, plus the same enum type
        /// used when creating items with two types.
        /// </summary>
        public abstract _xx__x___x__x_xx__xxxxxx _x_xxxx_x___xxxxxx__xx_x(Guid ownerId, Guid itemId, Guid sourceId, Guid targetId, __x_xx____x_xx__x_xx_ type);
        /// <summary>
        /// flag defaults to false when omitted. As with the export method, the default comes from
        /// this declaration when the call goes through the base type.
        /// </summary>
        public abstract _xx_xx_______xx___xx_x__ _xx_x_x_xxx__xx_x_x_xx__(Guid ownerId, Guid itemId, string text, bool flag = false);
        public abstract _xx_xx_______xx___xx_x__ _xxxx___x_xx____x_x_x(Guid ownerId, Guid itemId, string text);
        public abstract _xx_xx_______xx___xx_x__ ___xxx_xx_x__xx_xx__xx(Guid ownerId, Guid itemId, string firstText, string secondText, _xx_xx_xxxxxxx_x____x_ option);
        /// <summary>
        /// Combines two per-id text dictionaries, a list of ids, an option, a flag and a progress
        /// callback. Ids in the list that are missing from a dictionary get no text from that
        /// dictionary.
        /// </summary>
        public abstract _xx_xx_______xx___xx_x__ __x__x__xx__xx_x_x_x_xx_(Guid ownerId, List<Guid> itemIds, Dictionary<Guid, string> firstTexts, Dictionary<Guid, string> secondTexts, _xx_xx_xxxxxxx_x____x_ option, bool flag, Action<int> progress);
        /// <summary>
        /// The only member that takes a double argument.
        /// </summary>
        public abstract _xx_xx_______xx___xx_x__ _x_xx_x___x__xxx_xxxxxx_(Guid ownerId, Guid itemId, double value);
        public abstract __xx____x__xxxx_xx_xxxx __x___x__xxxx_x_x_xxx___(Guid ownerId, List<Guid> itemIds);
        public abstract __xx____x__xxxx_xx_xxxx _xx_xx__x_x_x_xx__x_xx_x(Guid ownerId, List<Guid> itemIds);
        /// <summary>
        /// Returns a list of Guids wrapped in the generic result type, driven by a list of ids, a
        /// target and an enum type.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<List<Guid>> _xxx_xxxxxx_x_xx__x__x__(Guid ownerId, List<Guid> itemIds, Guid targetId, __x_xx____x_xx__x_xx_ type);
        public abstract __xx____x__xxxx_xx_xxxx __x__xxx__x__xx___xxx_x_(Guid ownerId, Guid itemId, __x_xx_xxxx___x_x_____x_ kind, string text);
        /// <summary>
        /// Pairs a DateTime with a long for one item.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx _xxx__x_x_xx__x_x_xx___x(Guid ownerId, Guid itemId, DateTime time, long value);
        /// <summary>
        /// Takes a FileStream for one item and returns a distinct result type.
        /// </summary>
        public abstract __x_x___x_____xx__xx___ __x__xxxxxxxx_x_x_x_x_x(Guid ownerId, Guid itemId, FileStream stream);
        public abstract ___x__xxx_x__xxx_xx__xx _xx_x______x___x__xx___(Guid ownerId, Guid itemId);
        public abstract _xx_xx_______xx___xx_x__ _x_xxx_x___x__xxxxxx___(Guid ownerId, Guid itemId);
        public abstract _xx_xx_______xx___xx_x__ _____x__xx_xx_x_xxx____x(Guid ownerId, __x_xx_xxxx___x_x_____x_ kind, string text);
        public abstract _xx_xx_______xx___xx_x__ _xxx_x___xx__x__xx_xxx(Guid ownerId, Guid itemId);
        public abstract _xx_xx_______xx___xx_x__ __x_x__x____xx___xx__xxx(Guid ownerId, Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ mode, string text, Guid targetId, __x_xx_xxxx___x_x_____x_ kind);
        /// <summary>
        /// A single bool toggles something on one item.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx __xx___x___x__x__xxxxxx_(Guid ownerId, Guid itemId, bool flag);
        public abstract _x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx> _xxxx_xx_xxx_x_x_xx____(Guid ownerId, Guid itemId);
        public abstract __xx____x__xxxx_xx_xxxx _____x_x__xx_x_xx_x___xx(Guid ownerId, Guid itemId, int value);
        /// <summary>
        /// This method and the counting methods after it return int or long wrapped in the generic
        /// result type and take only the owner.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<int> ___x__x__x_x_xx_x_xxx_x_(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<int> __x_xx___xx_xxxxx_x_x_xx(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<int> _x_x_x__x__xx____x(Guid ownerId);
        /// <summary>
        /// Three overloads share this name: the owner alone, the owner plus one kind, or the owner
        /// plus a set of kinds.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<int> ____x____xxxx_xxx____x_(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<int> ____x____xxxx_xxx____x_(Guid ownerId, __x_xx_xxxx___x_x_____x_ kind);
        public abstract _x_xxx_x_x__xxx_x_xx____<int> ____x____xxxx_xxx____x_(Guid ownerId, HashSet<__x_xx_xxxx___x_x_____x_> kinds);
        public abstract _x_xxx_x_x__xxx_x_xx____<int> _x___x__xx_x_x___x(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<int> _xx_x_x_xxx___x__xxxxxx(Guid ownerId);
        /// <summary>
        /// Returns a long rather than an int, as does the next method.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<long> _xx_x_xxxx__x___x_x_x__x(Guid ownerId);
        public abstract _x_xxx_x_x__xxx_x_xx____<long> ____x__x_xx__x__xx_x_x(Guid ownerId);
        public abstract __xx____x__xxxx_xx_xxxx __xxxxx__x_xx_x_xx_xx_(Guid ownerId);
        /// <summary>
        /// The only member without an owner Guid, so any scoping it needs must come from the item
        /// object itself.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx _x_x_x_x_xxxx__x_xxx(___x_____x__x___x_xx_x item);
        public abstract _x_xxx_x_x__xxx_x_xx____<___x_____x__x___x_xx_x> __xxxxxx__xx_xxx_x_x__x_(Guid ownerId, Guid itemId);
        public abstract _______x_x_xxxxxx_x_xxx __xxx_x__x__x__xxxx_x_xx(Guid ownerId, Guid itemId);
        public abstract __xxxxx__xx_x__x_xx_xxx _x__xx_x__x___xxx____x(Guid ownerId, DateTime from, DateTime to);
        public abstract __xxxxx__xx_x__x_xx_xxx ___xxxxx___x_x_x__xx_xxx(Guid ownerId, Guid itemId);
        public abstract _x_xxx_x_x__xxx_x_xx____<List<Guid>> ___xxx___x_xx___xx_x____(Guid ownerId, Guid itemId);
        public abstract __xxxxx__xx_x__x_xx_xxx _xxxxx_x_xx___xxxx_xxx(Guid ownerId);
        /// <summary>
        /// time is a nullable DateTime, so a null time must be handled. The two trailing arguments
        /// are different enum types.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx ____x__xx_x__x_x___x_xxx(Guid ownerId, Guid itemId, DateTime? time, ProcessSearch firstMode, _xxxxxxx_xxxxx_x__xxxx__ secondMode);
        /// <summary>
        /// Returns an int count wrapped in the generic result type and reports progress through the
        /// callback while it handles the list.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<int> _x__x_xx___xx___xxx__xx(Guid ownerId, List<_x___xx_x_xx_xx_x____x_x> items, Action<int> progress);
        public abstract _______x_x_xxxxxx_x_xxx __xx_xxx_x_x____x__xx_x_(Guid ownerId, _x___xx_x_xx_xx_x____x_x item);
        /// <summary>
        /// itemIds is an IEnumerable, so the same single-enumeration caution as above applies. The
        /// two bools follow two strings and must keep that order.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<List<_xxx___xx_xxx_x___xx_x_x>> _x___x__x_xxxx__xxx___(Guid ownerId, _xxx____xxx_xxx___xx__x request, string firstText, string secondText, bool firstOption, bool secondOption, IEnumerable<Guid> itemIds);
        public abstract __xx____x__xxxx_xx_xxxx __xx_xx____xx_x_xxxx__x(Guid ownerId, List<_xxx___xx_xxx_x___xx_x_x> items, Action<int> progress);
        /// <summary>
        /// Takes an interface-typed source, so any implementation of that interface can be passed.
        /// </summary>
        public abstract _x_xxx_x_x__xxx_x_xx____<string> _x___xxxx___xxxx__xx_xx_(Guid ownerId, IAttachmentSource source);
        public abstract _x_xxx_x_x__xxx_x_xx____<string> _xx_x_xx_x_x__xxx_xxxx__(Guid ownerId, Guid itemId, Guid targetId);
        /// <summary>
        /// Stores the link object, and the two methods that follow return the same type.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx _____xxx_xxx_xx_x___x_(Guid ownerId, __x_x_xxx_x__xxxxx_xx_xx link);
        public abstract _x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx> _xx__xxxxxxx__xxxxx_(Guid ownerId, Guid itemId);
        public abstract _x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx> ____xx_xxx______x_xxxx(Guid ownerId, Guid itemId, Guid targetId);
        public abstract __xx____x__xxxx_xx_xxxx _x___xx__x__xx__xxxxx(Guid ownerId, Guid itemId);
        /// <summary>
        /// Same pattern as the link methods: one call stores an object and the next fetches it by
        /// item id.
        /// </summary>
        public abstract __xx____x__xxxx_xx_xxxx ___x_x_xx__x_xx__x_xx__x(Guid ownerId, __x_____xx_xx_x__x_x_xx_ item);
        public abstract _x_xxx_x_x__xxx_x_xx____<__x_____xx_xx_x__x_x_xx_> _x__x__x_x_xx_x_xxxxxx(Guid ownerId, Guid itemId);
        public abstract __xx____x__xxxx_xx_xxxx __x_xxxx____xx_x_xx_x_xx(Guid ownerId, Guid itemId);
        /// <summary>
        /// Two positional bools after text, so argument order must be preserved.
        /// </summary>
        public abstract __x_x_xx_x_x__x_xxxx_x_x ___x_____x__x__x___x____(Guid ownerId, string text, bool firstOption, bool secondOption);
        /// <summary>
        /// This method and the four after it return a plain HashSet&lt;Guid&gt; without the generic
        /// wrapper, so they have no failure value to return and can report errors only by throwing.
        /// Each takes a since DateTime.
        /// </summary>
        public abstract HashSet<Guid> _xx__x_xx_x_xxxxx_xxx___(Guid ownerId, Guid itemId, DateTime since);
        public abstract HashSet<Guid> ___xx__x___x_x_xxx_xx_x(Guid ownerId, Guid itemId, DateTime since);
        public abstract HashSet<Guid> ___x_x_xx__x_x____xxxx_(Guid ownerId, Guid itemId, DateTime since);
        public abstract HashSet<Guid> ___xxx_x___xx_xxxxxxx__(Guid ownerId, Guid itemId, DateTime since);
        public abstract HashSet<Guid> __xx__x__xx_xx_x___x__xx(Guid ownerId, Guid itemId, DateTime since);
        /// <summary>
        /// Returns void and delivers each result through the callback. A CancellationTokenSource
        /// rather than a token is passed, so the override can both watch for cancellation and
        /// trigger it itself.
        /// </summary>
        public abstract void _x____xxxxxxx__x__xxxx_x(Guid ownerId, Action<___xxxxx_x_xx___xx__xx_> callback, CancellationTokenSource cancellation);
        public abstract void ___x_____x__x__xxxx_xxx_(Guid ownerId, Guid itemId, Action<___xxxxx_x_xx___xx__xx_> callback, CancellationTokenSource cancellation);
        /// <summary>
        /// The callback receives the same element type as the second type argument used in the
        /// method that returns a two-argument generic type over it.
        /// </summary>
        public abstract void _xx_x___xx_xx__xx_xxx__(Guid ownerId, Guid itemId, Action<___xxx__xx_x_x_x_xxxx_x> callback, CancellationTokenSource cancellation);
        /// <summary>
        /// The callback receives the type that holds the nested mode used by the item-and-mode
        /// methods above.
        /// </summary>
        public abstract void __x_x_xxx___xxxx___xxxx(Guid ownerId, Guid itemId, Action<_x___x___x_xxxx__xxxx__> callback, CancellationTokenSource cancellation);
        /// <summary>
        /// The callback receives the element type of the list taken by the batch method that also
        /// reports progress.
        /// </summary>
        public abstract void ___xxxx_xx________x___x(Guid ownerId, Guid itemId, Action<_x___xx_x_xx_xx_x____x_x> callback, CancellationTokenSource cancellation);
    }
}
