/*
 * Defines actions for a text-selection menu on notes. They fall into three groups: one driven by a
 * shared state value, ones that collect thought ids from link addresses in the selected text or in
 * the link at a position, and ones that check, create or remove a link between a source id held in
 * shared state and a target id parsed from a link address. NotesLinkAction holds the shared logic:
 * GetLinkThoughtIds resolves the two ids, IsLinkRelation inspects the source thought's links, and
 * ExecuteLink applies a relation. Each subclass only supplies the relation value.
 * NotesAddLinkedThoughtsToSelectionAction recomputes the linked ids on every call, so its texts
 * and its execution each repeat the text scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_ {
    /// <summary>
    /// Action whose availability, label and execution all depend on the value returned for one
    /// shared member; its label strings are stored encoded and rebuilt at run time by DecodeString.
    /// </summary>
    [__xxx_xx_x__x______x_("Notes.TakeAction")]
    public class NotesTakeAction : ____xx_xx____x__xx__x__x {
        public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context) {
            // Available only when that value, cast to int, is non-zero and a second shared member
            // is null, so a zero value hides the action.
            return (int)_x_xxxxx___xx_xxx_xx_._xxxx___xx______xxxxxxx(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x) != 0 && _x_xxxxx___xx_xxx_xx_.___xx_x_x_x_x_xx_x______ is null;
        }
        public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) {
            // For one particular value the override returns a shared flag instead of the base
            // result, but only after the base check has passed. Every other value keeps the base
            // result.
            if (base.__x_xxx_____xx__xx_xx(context) && _x_xxxxx___xx_xxx_xx_._xxxx___xx______xxxxxxx(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x) == _x_xxx__x_x_xx_x____x__x.___xx_xxx_xx___x_x____x._xxxxxxx_xx_xxxx_x_x_x)
                return _x_x_x__xx__xxx___x_xx__._x__xx__x____x_x_xx__xxx;
            return base.__x_xxx_____xx__xx_xx(context);
        }
        public override string ___xxx__xx__(_x_xxxx_xxxx_xx_xxxx__xx context) {
            // Three values map to fixed encoded labels, each decoded before being passed to
            // GetText with 0 and false. Any other value falls back to the base label.
            switch (_x_xxxxx___xx_xxx_xx_._xxxx___xx______xxxxxxx(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x)) {
                case _x_xxx__x_x_xx_x____x__x.___xx_xxx_xx___x_x____x.______xx__x___x__xx___:
                    return _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("³\u0098\u0093klz\u007F\u000C"+
                        "g_C[6b\u0007;\n\r.\u0015\tíäüÖÐÂÀùÕ\u00AD¡", "\u008D\u0088þÛX"), 0, false);
                case _x_xxx__x_x_xx_x____x__x.___xx_xxx_xx___x_x____x._x___x_xx_xx____xxxx__x:
                    return _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("\u0003("+
                        "#8=\r\u000E_6\u0010òèçµöÈÛÒÿ¦¸ºµ\u008F©\u008C\u0082\u0094smg\u007FlMABT+%7=4"+
                        "\u000F\u0001\0\u001Bëþ", "Q*ÉúÝ\u0095"), 0, false);
                case _x_xxx__x_x_xx_x____x__x.___xx_xxx_xx___x_x____x._xxxxxxx_xx_xxxx_x_x_x:
                    return _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("¦\u0083\u009E\u0097cgt9"+
                        "PJXVIo\u001C.=8%\u0008\u0006\u0010ïéÚúûÄÆÔû×£®¿¹\u008D\u0091", "#ô,¡\u0090À["), 0, false);
                default:
                    return base.___xxx__xx__(context);
            }
        }
        public override bool ___x________x_x_______x_ {
            get { return true; }
        }
        /// <summary>
        /// Execution passes the same shared member to the executor, so it acts on the member the
        /// availability and label checks read.
        /// </summary>
        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x executor) {
            executor.__x_xx_xx____x_xxx_____(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x);
        }
        /// <summary>
        /// The key must have at least four characters, or indexing throws. The seed is the sum of
        /// the first four key characters, truncated to 16 bits by the char cast. Each character is
        /// XORed with (seed + index*7) % 255. Because % binds tighter than ^, the mask is always in
        /// 0..254. For example, a seed of 10 gives a mask of 24 at index 2. Applying the same key
        /// twice restores the input.
        /// </summary>
        static string DecodeString(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index*7)%255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Base for actions that work on the thought ids found through GetLinkedThoughtIds.
    /// </summary>
    public class NotesGetLinkedAction :  ____xx_xx____x__xx__x__x {
        public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            // Availability recomputes the ids on each query, so it follows the current selection
            // or position without caching.
            GetLinkedThoughtIds(out var thoughtIds);
            return thoughtIds.Count>0;
        }
        public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            // The second override delegates to the first, so both report true exactly when at
            // least one id is found.
            return __x_xxx_____xx__xx_xx(context);
        }

        /// <summary>
        /// Always returns a new list, possibly empty. One path scans a text range for every link
        /// pattern match, and the other reads a single link at one position.
        /// </summary>
        public void GetLinkedThoughtIds(out List<Guid> thoughtIds)
        {
            thoughtIds = new List<Guid>();
            if (_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xxx_x_x__xxxxx___xx__)
            {
                // Reads the text between two positions; the false argument is passed through as
                // is.
                var selectedText = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx.__xxxx_xxx___x____xx_x(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, false);
                foreach (var match in Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x.__xxxx___x____xx_x___xxx.Matches(selectedText))
                {
                    // Surrounding parentheses are trimmed from each match before parsing. Only the
                    // thought id is kept and the brain id is discarded, so several matches naming
                    // the same thought add duplicate entries.
                    _x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx.____xx__xx___x___x_xxxxx(((System.Text.RegularExpressions.Match)match).Value.Trim('(', ')'), out var brainId, out var thoughtId);
                    thoughtIds.Add(thoughtId);
                }
            }
            else
            {
                _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x___xx___xx_xxx____xx(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, out var linkText, out var linkAddress, out var linkStart, out var linkEnd, out _);
                // With no link address at the position, the list stays empty and
                // NotesGetLinkedAction reports itself unavailable.
                if (linkAddress != null)
                {
                    _x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx.____xx__xx___x___x_xxxxx(linkAddress, out var _, out var linkedThoughtId);
                    thoughtIds.Add(linkedThoughtId);

                }
            }
        }
    }

    public class NotesLinkAction : ____xx_xx____x__xx__x__x
    {
        /// <summary>
        /// Requires the shared check to pass and both ids to be non-empty and different. A link
        /// pointing back at its own source therefore never enables the action.
        /// </summary>
        public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            if (_x_xxxxx___xx_xxx_xx_._xx__xx__x___xxx_x_x_(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x))
            {
                GetLinkThoughtIds(out var sourceId, out var targetId);
                return  sourceId!= targetId && sourceId != Guid.Empty && targetId != Guid.Empty;

            }
            return false;
        }

        /// <summary>
        /// The source id always comes from a shared member. The target is Guid.Empty unless the
        /// check passes and the link address carries the expected prefix.
        /// </summary>
        void  GetLinkThoughtIds(out Guid sourceId, out Guid targetId)
        {
            sourceId = _x_xxxxx___xx_xxx_xx_.___xxx_x_xxx_x_x___xxx__;
            if (_x_xxxxx___xx_xxx_xx_._xx__xx__x___xxx_x_x_(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x))
            {
                _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x___xx___xx_xxx____xx(_x_xxxxx___xx_xxx_xx_.____xx__x_x_____x__xx__x, out var linkText, out var linkAddress, out var linkStart, out _, out _);
                // The prefix is compared ordinally and ignoring case. Addresses without it give an
                // empty target, which IsLinkRelation and ExecuteLink treat as nothing to do.
                if (!linkAddress.StartsWith(_x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx.__xxxxx_xx__x_xx__x_xxxx, StringComparison.OrdinalIgnoreCase))
                {
                    targetId = Guid.Empty;
                    return;
                }
                // Only the thought part of the parsed address becomes the target.
                _x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx.____xx__xx___x___x_xxxxx(linkAddress, out  var _, out  targetId);
                return;
            }
            else targetId = Guid.Empty;
        }

        /// <summary>
        /// Answers whether the source thought already has the given relation to the target. It
        /// returns false when a shared value differs from NotesLink, when there is no target, or
        /// when the source thought lookup fails.
        /// </summary>
        public bool IsLinkRelation(_x_xxxx_xxxx_xx_xxxx__xx context, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ relation)
        {
            if (_x_xxxxx___xx_xxx_xx_._xxxx_x_x_xx_x__xxxxxx != _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.NotesLink)
                return false;
            GetLinkThoughtIds(out var sourceId, out var targetId);
            if (targetId == Guid.Empty) return false;
            var thoughtResult = _x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__.___xx__xxx____xx_x_x___(_x_xxxxx___xx_xxx_xx_.___xxx_x_xxx_x_x___xxx__);
            if (!thoughtResult.Succeeded()) return false;
            // A child link is stored with the source as A, the target as B and relation ACreateB.
            if (relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.ACreateB)
                return thoughtResult.Data.___x_x__xxxx___xxx__xx_x.Any(link => link.ThoughtIdA == sourceId && link.ThoughtIdB == targetId && link.Relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.ACreateB);
            // A parent relation has no relation value of its own. It is an ACreateB link stored
            // the other way round, with the target as A and the source as B.
            if (relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BCreateA)
                return thoughtResult.Data.___x_x__xxxx___xxx__xx_x.Any(link => link.ThoughtIdB == sourceId && link.ThoughtIdA == targetId && link.Relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.ACreateB);
            // Jump links count in either direction.
            if (relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump)
                return thoughtResult.Data.___x_x__xxxx___xxx__xx_x.Any(link => (
                    link.ThoughtIdA == sourceId &&
                    link.ThoughtIdB == targetId ||
                    link.ThoughtIdB == sourceId &&
                    link.ThoughtIdA == targetId) &&
                    link.Relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump);
            // NoMappedLink is true only when no link of any relation joins the two thoughts in
            // either direction.
            if (relation == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.NoMappedLink)
                return !thoughtResult.Data.___x_x__xxxx___xxx__xx_x.Any(link =>
                    (link.ThoughtIdA == sourceId
                     && link.ThoughtIdB == targetId) ||
                    (link.ThoughtIdB == sourceId
                     && link.ThoughtIdA == targetId) );
            // Any relation not handled above throws, with the relation as the message.
            throw new Exception("" + relation);
        }

        /// <summary>
        /// Does nothing when there is no target. Otherwise the relation chooses between creating a
        /// link and deleting one.
        /// </summary>
        public  void ExecuteLink(_x_xxx__x_x_xx_x____x__x executor, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ relation)
        {
            GetLinkThoughtIds(out var sourceId, out var targetId);
            if (targetId == Guid.Empty) return;
            if (relation != _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.NoMappedLink)
            {
                // Every relation except NoMappedLink goes straight to link creation with that
                // relation.
                _x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__._x__xx__x__xx_x__x_xx___(sourceId, targetId, relation);

                return;
            }
            var thoughtResult = _x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__.___xx__xxx____xx_x_x___(sourceId);
            if (thoughtResult.Succeeded()   )
            {
                // NoMappedLink removes the first link found between the two thoughts in either
                // direction, whatever its relation. If the lookup fails or no link exists, nothing
                // changes.
                var existingLink = thoughtResult.Data.___x_x__xxxx___xxx__xx_x.FirstOrDefault(link => link.ThoughtIdA == sourceId && link.ThoughtIdB == targetId || link.ThoughtIdB == sourceId && link.ThoughtIdA == targetId);
                if (existingLink is not null)
                {
                    _x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__.__x_xx_xxxxx_x_x__xxxxx_(existingLink.Id);
                }
            }
        }
    }

    /// <summary>
    /// Checked when the target is already a child of the source, and executing creates that child
    /// link.
    /// </summary>
    [__xxx_xx_x__x______x_("Notes.LinkAsChild")]
    public class NotesLinkAsChildAction : NotesLinkAction
    {
        public override bool __xxx__xxxx_xxxx_xx_x__(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            return IsLinkRelation(context, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.ACreateB);
        }

        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x executor)
        {
            ExecuteLink(executor, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.ACreateB);

        }
    }

    /// <summary>
    /// Checked when the target is already the parent of the source, and executing creates the
    /// parent link.
    /// </summary>
    [__xxx_xx_x__x______x_("Notes.LinkAsParent")]
    public class NotesLinkAsParentAction : NotesLinkAction
    {
        public override bool __xxx__xxxx_xxxx_xx_x__(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            return IsLinkRelation(context, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BCreateA);
        }

        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x executor)
        {
            ExecuteLink(executor, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BCreateA);

        }
    }

    /// <summary>
    /// Checked when a jump link already joins the two thoughts, and executing creates a jump link.
    /// </summary>
    [__xxx_xx_x__x______x_("Notes.LinkAsJump")]
    public class NotesLinkAsJumpAction : NotesLinkAction
    {
        public override bool __xxx__xxxx_xxxx_xx_x__(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            return IsLinkRelation(context, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump);
        }

        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x executor)
        {
            ExecuteLink(executor, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump);
        }
    }
 
    /// <summary>
    /// Checked when no link joins the two thoughts, and executing removes an existing link of any
    /// relation.
    /// </summary>
    [__xxx_xx_x__x______x_("Notes.NoMappedLink")]
    public class NotesNoMappedLinkAction : NotesLinkAction
    {
        public override bool __xxx__xxxx_xxxx_xx_x__(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            return IsLinkRelation(context, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.NoMappedLink);
        }

        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x executor)
        {
            ExecuteLink(executor, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.NoMappedLink);
        }
    }

    /// <summary>
    /// Adds the thoughts named by the linked ids to the selection. Its two texts differ only in the
    /// 0 or 1 passed to GetText with the same count-based key.
    /// </summary>
    [__xxx_xx_x__x______x_("Notes.AddLinkedThoughtsToSelection")]
    public class NotesAddLinkedThoughtsToSelectionAction : NotesGetLinkedAction
    {
        public override string ___xxx__xx__(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            GetLinkedThoughtIds(out var thoughtIds);
            // The count goes through a helper that builds the text key, so the label can reflect
            // how many ids were found.
            return _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__xxx_xx_______xxx_xx__x(thoughtIds.Count), 0, false);
        }

        public override string __xx_x__x__xxxx___xx___(_x_xxxx_xxxx_xx_xxxx__xx context)
        {
            GetLinkedThoughtIds(out var thoughtIds);
            return _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__xxx_xx_______xxx_xx__x(thoughtIds.Count), 1, false);
        }

        public override void _x_x_xx_xxx_xx_x__x__(_x_xxx__x_x_xx_x____x__x executor)
        {
            GetLinkedThoughtIds(out var thoughtIds);
            // Passes the full list, duplicates included, with true.
            _x_x_x__xx__xxx___x_xx__.___xx_x_x__xxxxxx_xxxx_._x__x__xxx____x_x__xx_xx(thoughtIds, true);
        }
    }
}
