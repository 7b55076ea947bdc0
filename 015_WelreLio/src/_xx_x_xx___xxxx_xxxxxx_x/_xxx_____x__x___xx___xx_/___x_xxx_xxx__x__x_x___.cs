/*
 * Declares toolbar and menu commands, each bound to a "Notes.*" identifier by its attribute, in
 * three families. The three Show* commands share one pattern: they flip a boolean held on a shared
 * static object, then walk the items returned for Guid.Empty and call the same parameterless
 * method on each. The paragraph and heading commands pass one value of an enum to a method on the
 * target. The outline and inline-format commands act on the target in one or two steps. The check
 * overrides reread the same flag or format value that the matching execute path changes.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
    using System;

    using WelreLio.xx__x__xxx_xx_____x_xx_x;

    using WelreLio_xxx__xxx_x_____xx__xxx.xx_xx_xxxx___x_xxxx_xxx_;
    using WelreLio_xxx__xxx_x_____xx__xxx.x_xxxx_x__x___x_x_xx_x;

    using __x_x___x______xx__x____xx;

    /// <summary>
    /// Bound to "Notes.ShowMappedLinks"; it stores no state of its own, and its flag lives on the
    /// shared object, so every instance sees the same value.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.ShowMappedLinks")]
    public class ShowMappedLinksCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        /// <summary>
        /// Returns the flag that the execute override flips, so the reported state always matches
        /// the last toggle.
        /// </summary>
        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            return _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxx_x_x__xxxx______x__;
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // The flag is inverted before the loop runs, so each call made in the loop happens
            // after the change. Two executions in a row restore the starting value.
            _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxx_x_x__xxxx______x__ = !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxx_x_x__xxxx______x__;
            // The enumeration is requested with Guid.Empty. If it yields nothing, only the flag
            // changes and no refresh call is made.
            foreach (_xx_x_x_x_x_x_x__xxxxx__ x in ______xxxxx__x____xxxxxx.__x_xxxx__x______xxx__(Guid.Empty))
                x.__x___xx____xxxxxxxxxxxx._x___xx_xxxxx_xx___xx_();
        }
    }

    /// <summary>
    /// Same toggle-then-walk pattern as ShowMappedLinksCommand, but on a second flag of the same
    /// shared object.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.ShowBacklinks")]
    public class ShowBacklinksCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            return _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx__xx_x____xxx__xx;
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // Flip first, then call each item, as in the mapped-links command. Only the flag is
            // different.
            _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx__xx_x____xxx__xx = !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx__xx_x____xxx__xx;
            foreach (_xx_x_x_x_x_x_x__xxxxx__ x in ______xxxxx__x____xxxxxx.__x_xxxx__x______xxx__(Guid.Empty))
                x.__x___xx____xxxxxxxxxxxx._x___xx_xxxxx_xx___xx_();
        }
    }

    /// <summary>
    /// Third toggle in this file, following the same pattern on its own flag. The three flags are
    /// independent, so toggling one leaves the other two unchanged.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.ShowUnlinkedMentions")]
    public class ShowUnlinkedMentionsCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            return _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x_xxxx__x_x__x_x_xxx_;
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // Inverts this command's flag before refreshing the enumerated items. The loop below
            // matches the one in the other two toggles.
            _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x_xxxx__x_x__x_x_xxx_ = !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x_xxxx__x_x__x_x_xxx_;
            foreach (_xx_x_x_x_x_x_x__xxxxx__ x in ______xxxxx__x____xxxxxx.__x_xxxx__x______xxx__(Guid.Empty))
                x.__x___xx____xxxxxxxxxxxx._x___xx_xxxxx_xx___xx_();
        }
    }

    /// <summary>
    /// Ignores the target it is given and only calls a static method, so the result does not depend
    /// on which target is active.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.NotesStyle")]
    public class NotesStyleCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            __xxx____xx__xx__x_x_x__.__xxx_xxxxxxxxxxx____xxx();
        }
    }

    /// <summary>
    /// Execution does nothing. Both bool overrides return false unconditionally, whatever the
    /// state.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.ToplevelStyleLabel")]
    public class ToplevelStyleLabelCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
        }

        public override bool _xxx__xxxx_xxxx___xxxxx_ { get { return false; } }

        public override bool __x______xxxx__x_x_xxx_x { get { return false; } }
    }

    /// <summary>
    /// Same empty body and the same two false overrides as ToplevelStyleLabelCommand, under its own
    /// identifier.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.ToplevelStyleDropdownJustButton")]
    public class ToplevelStyleDropdownJustButtonCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
        }

        public override bool _xxx__xxxx_xxxx___xxxxx_ { get { return false; } }

        public override bool __x______xxxx__x_x_xxx_x { get { return false; } }
    }

    /// <summary>
    /// Same shape as the other two Toplevel* commands: no action and both bool overrides false.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.ToplevelStyleDropdown")]
    public class ToplevelStyleDropdownCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
        }

        public override bool _xxx__xxxx_xxxx___xxxxx_ { get { return false; } }

        public override bool __x______xxxx__x_x_xxx_x { get { return false; } }
    }

    /// <summary>
    /// Applies the Normal member of the paragraph enum through the target's member. The Heading,
    /// Subtitle, Title and CodeParagraph commands below use the same call with a different member.
    /// </summary>
    [______x_x__xxx___xxx__x_("Notes.NormalParagraph")]
    public class NormalParagraphCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Normal);
        }

        /// <summary>
        /// The string is produced at each read by running Decode on the two literals, not stored.
        /// An empty first literal always gives a result of length zero.
        /// </summary>
        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("", "ó\u0019oË\u00AD¿\u0016"); } }
        /// <summary>
        /// Adds the first four key characters into one char (the sum wraps modulo 65536), then XORs
        /// character i of value with (c0 + 7*i) % 255. Because % binds tighter than ^, the modulo
        /// applies before the XOR. For example, with c0 = 100, index 2 is XORed with 114. Only the
        /// first four key characters count, and a key shorter than four throws
        /// IndexOutOfRangeException. The output has the same length as value, and applying Decode
        /// again with the same key restores the input.
        /// </summary>
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.Heading4")]
    public class Heading4Command : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Same call as NormalParagraphCommand, with Heading4.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Heading4);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("ñÖ\u00ADª¯»¸Í¤\u009E\u008Cet ]yBNXVXr\u000F=5\u0006\0\u001E\u0010", "\u00A0öÔFÏU«Ü\u0017"); } }
        /// <summary>
        /// Identical copy of Decode. Each command class keeps its own private copy, so a change to
        /// one copy affects only that class.
        /// </summary>
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.Heading3")]
    public class Heading3Command : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Heading3. It differs from the other paragraph commands only in this enum
            // member and in its literals.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Heading3);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("¾ja~{OL\u0001xR0.!w(\u0002\u000F\u0011\u0015íí¢ÚöÈÉÝÕ¥", "mø~\u0019É"); } }
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.Heading2")]
    public class Heading2Command : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Heading2. The string property below also returns the result of Decode.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Heading2);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("", ":ñ|®"); } }
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.Heading1")]
    public class Heading1Command : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Heading1 through the same method as every other paragraph-level command.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Heading1);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("©\u009E\u0095mf`q2mEE]Lh\u00051:\u0006\0\u001E\u0010OÇåýþÈÆÈ", "\u00DB\u00FB\u00EB\u00FE\u00F5\u00F8\u00CA\u00DC\u00FD\u00CA\u00C4"); } }
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.Subtitle")]
    public class SubtitleCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Subtitle through the target's member.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Subtitle);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("", "(Ó1¦,!"); } }
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.Title")]
    public class TitleCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Title. This key is longer than four characters, but Decode reads only its
            // first four.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Title);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("åÂÙÖ£§´ù\u0090\u008A\u0098\u0096\u0089,]ycr@nZT%!!1", "UïÙ\u0087|È¹Z\u0085\u001E}I,"); } }
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.CodeParagraph")]
    public class CodeParagraphCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Uses the Code member of the paragraph enum. CodeCommand further down uses a Code
            // member of a different enum for inline formatting.
            target._x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__(Ixlerio.____xx_xx______xxx__x__x.Code);
        }

        public override string _xx_____xx__xxx_xxxx_x { get { return 
Decode("\u008A¿º³\u0084\u0082\u0097ÔLfdrm\u000Bo\\^$\u0018.$<\u0003\u0019\u0013\tèÅçûøÊÄÖ", "Ð )¯²½©Ü\u000FÅ4"); } }
        static string Decode(string value, string key) { char c0 = (char)(key[0] + key[1] + key[2] + key[3]); char[] c1 = value.ToCharArray(); for (int i = 0; i < c1.Length; ++i) c1[i] = (char)(c1[i] ^ (c0 + i * 7) % 255); return new string(c1); }
    }

    [______x_x__xxx___xxx__x_("Notes.ExpandCollapseToggle")]
    public class ExpandCollapseToggleCommand : _x__x_xx__x__x___x__x__x
    {
        /// <summary>
        /// The check reads its position through the shared static object rather than a target, then
        /// asks whether that position satisfies the test.
        /// </summary>
        public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ parameter)
        {
            return __x__xxxxxxxx_xx_xx____._x_xxxxxxxx_xxx_xx_.____x_x___x_x__.__xx___x_xx____xx_xx_(__x__xxxxxxxx_xx_xx____._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.____x___x__xx__xx_______._xxxx__x_x_____x____xx_);
        }

        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Passes the same kind of position, taken from the target, with true as the second
            // argument.
            target._x_xxxxxxxx_xxx_xx_._xx_xx_xxx___xxx__x(target._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.____x___x__xx__xx_______._xxxx__x_x_____x____xx_, true);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.ExpandAll")]
    public class ExpandAllCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Hands one of the target's own members to the target's method, so the scope comes
            // entirely from the target.
            target._x_xxxxxxxx_xxx_xx_._____x___xx_x_x_xx___xx_(target._xx__x_x__x_x___x_xx__xx);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.CollapseAll")]
    public class CollapseAllCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Counterpart of ExpandAllCommand. It passes the same target member to a different
            // method.
            target._x_xxxxxxxx_xxx_xx_.__xx____x_____x________x(target._xx__x_x__x_x___x_xx__xx);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.ExpandHere")]
    public class ExpandHereCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Passes the end of the same member chain that ExpandCollapseToggleCommand uses, so it
            // acts at that one position.
            target._x_xxxxxxxx_xxx_xx_._x__x__xx_x___________x(target._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.____x___x__xx__xx_______._xxxx__x_x_____x____xx_);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.CollapseHere")]
    public class CollapseHereCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Same chain as ExpandHereCommand, sent to a different method.
            target._x_xxxxxxxx_xxx_xx_._x_xxx_____xx___xx___x_x(target._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.____x___x__xx__xx_______._xxxx__x_x_____x____xx_);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.CollapseAllExceptHere")]
    public class CollapseAllExceptHereCommand : _x__x_xx__x__x___x__x__x
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Passes two positions read from two different members of the same object. Their order
            // in the call must stay as written.
            target._x_xxxxxxxx_xxx_xx_.___x_x___xxx__xx_x_x_x__(target._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_, target._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._xxxx__x_x_____x____xx_);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.Bold")]
    public class BoldCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Bold first, then makes a second parameterless call on another target member.
            // Both steps run on every execution.
            target._x_xxxxxxxx_xxx_xx_.___x__xxxxxxx___x_x_xx_x(Ixlerio.______xx____x_xxx____xx_.Bold);
            target.____xx_xx_xxx__xxx___xx_.____xx_x_x_x_xx__xx__x_x();
        }

        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // The cast to object makes the null test a reference comparison that no overloaded ==
            // can change. Evaluation stops there when the member is null, so the query never runs
            // on a missing value.
            return (object)__x__xxxxxxxx_xx_xx____ != null && __x__xxxxxxxx_xx_xx____.____xx_xx_xxx__xxx___xx_._x__xxxx_xxxxxx__xxx(Ixlerio.______xx____x_xxx____xx_.Bold);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.Italic")]
    public class ItalicCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Two-step apply, as in BoldCommand, with Italic.
            target._x_xxxxxxxx_xxx_xx_.___x__xxxxxxx___x_x_xx_x(Ixlerio.______xx____x_xxx____xx_.Italic);
            target.____xx_xx_xxx__xxx___xx_.____xx_x_x_x_xx__xx__x_x();
        }

        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // Null-guarded query for Italic, mirroring the Bold check.
            return (object)__x__xxxxxxxx_xx_xx____ != null && __x__xxxxxxxx_xx_xx____.____xx_xx_xxx__xxx___xx_._x__xxxx_xxxxxx__xxx(Ixlerio.______xx____x_xxx____xx_.Italic);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.Code")]
    public class CodeCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Inline Code format, applied with the same two steps as Bold.
            target._x_xxxxxxxx_xxx_xx_.___x__xxxxxxx___x_x_xx_x(Ixlerio.______xx____x_xxx____xx_.Code);
            target.____xx_xx_xxx__xxx___xx_.____xx_x_x_x_xx__xx__x_x();
        }

        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // Reports whether the inline Code value is present, using the same null guard.
            return (object)__x__xxxxxxxx_xx_xx____ != null && __x__xxxxxxxx_xx_xx____.____xx_xx_xxx__xxx___xx_._x__xxxx_xxxxxx__xxx(Ixlerio.______xx____x_xxx____xx_.Code);
        }
    }

    [______x_x__xxx___xxx__x_("Notes.Font")]
    public class FontCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Passes a static member and a handler. When the event fires, the handler forwards one
            // property of its event argument to a method on that same static member.
            target.____xx_xx_xxx__xxx___xx_._xxxxx_x_xxxx_x_xx_(_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_, new EventHandler<__x__x_x_x_x_xx___x_x>((sender, e) => _xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_.__xxx_xxx__xxx_x_xx__x(e.___xx__xx_x__xxx__xx_xx_)));
        }
        /// <summary>
        /// The parameterless execute path always routes through the target-taking method with the
        /// shared member as the target.
        /// </summary>
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter) { ___xx__xxxxx__x_x____x__(__x__xxxxxxxx_xx_xx____); }
    }

    [______x_x__xxx___xxx__x_("Notes.ColorFore")]
    public class ColorForeCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Single call on the target's member. Unlike the inline toggles, it makes no second
            // call.
            target.____xx_xx_xxx__xxx___xx_._xx_x_x__x_x_____x_x___x();
        }
        /// <summary>
        /// Routes execution through the target-taking method in the same way as FontCommand.
        /// </summary>
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter) { ___xx__xxxxx__x_x____x__(__x__xxxxxxxx_xx_xx____); }
    }

    [______x_x__xxx___xxx__x_("Notes.ColorBack")]
    public class ColorBackCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Background counterpart of ColorForeCommand, calling a different method on the same
            // member.
            target.____xx_xx_xxx__xxx___xx_._xx_x_xx_x_x___x___xx();
        }
        /// <summary>
        /// Same routing as the other color and font commands.
        /// </summary>
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter) { ___xx__xxxxx__x_x____x__(__x__xxxxxxxx_xx_xx____); }
    }

    [______x_x__xxx___xxx__x_("Notes.Underline")]
    public class UnderlineCommand : _x_xx_xxxxxx___x_x__xxxx
    {
        public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx target)
        {
            // Applies Underline, then makes the same follow-up call as the other inline toggles.
            target._x_xxxxxxxx_xxx_xx_.___x__xxxxxxx___x_x_xx_x(Ixlerio.______xx____x_xxx____xx_.Underline);
            target.____xx_xx_xxx__xxx___xx_.____xx_x_x_x_xx__xx__x_x();
        }

        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ parameter)
        {
            // Null-guarded query for Underline, the same check used by Bold, Italic and Code.
            return (object)__x__xxxxxxxx_xx_xx____ != null && __x__xxxxxxxx_xx_xx____.____xx_xx_xxx__xxx___xx_._x__xxxx_xxxxxx__xxx(Ixlerio.______xx____x_xxx____xx_.Underline);
        }
    }
}
