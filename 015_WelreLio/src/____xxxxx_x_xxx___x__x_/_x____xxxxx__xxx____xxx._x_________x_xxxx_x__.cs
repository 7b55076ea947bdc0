/*
 * Part of a VBox-based notes editor that works out a vertical offset for a view, keeps a double
 * value limited to 0.5–1.5, and answers yes/no questions about the current selection. Most
 * selection properties read the start and end addresses of
 * __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_ and query _x_x______xx_x_xxx__xxx one
 * paragraph at a time. Address handling has two steps: _xx__xx_xxxxxxxxx_xxx___ sorts an address
 * into one of four cases, and _x_x_____xx___xxxxx_xxx switches on that case. The double value is
 * stored both in __x_x_x_xxxx_____x____x_ and in a global setting, and every write recomputes the
 * values derived from it.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using SkiaSharp;
using System;
using System.Text.RegularExpressions;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_ {
    public partial class _x____xxxxx__xxx____xxx : VBox, IIxlerioNotesEditor {
        /// <summary>
        /// Computes TOP and then, on the application thread, passes a rectangle that starts at TOP.
        /// The first branch applies when ___x_x_xx_____x___xx__x is set, or when the global flag is
        /// off and force is false; &amp;&amp; binds tighter than ||, so force has no effect once
        /// that field is non-null.
        /// </summary>
        public void _xxxxx___xx_xxxx___xxx_x(bool force = false){
            float TOP;
            // If the branch is taken, __xxxx__xxxxx_xx_x_____ runs and TOP stays 0.
            if(___x_x_xx_____x___xx__x != null || !___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____xxx___xx____xx && !force){
                __xxxx__xxxxx_xx_x_____();
                TOP = 0;
            }else{
                // The current rectangle's width is compared with the width recorded in the saved
                // state. If the widths match, the saved top can be reused without looking the note
                // up again.
                SKRect rect = _x___x_xx____x_x_xxx_x__.__xx___xx_xx__xxx_____x();
                // The saved state is only used when the dictionary has an entry for the current
                // key. Without an entry, TOP falls back to 0.
                if (_xx___xxxxxx_xxxxxx__x_x.ContainsKey(__xx____xx_xxx_xxxx__x_x)){
                    ___xx_xx___x__xxxx____x lastState = _xx___xxxxxx_xxxxxx__x_x[__xx____xx_xxx_xxxx__x_x];
                    if (rect.Width == lastState.________x_x___xx_xxxx_){
                        //then this is still the same last note over.
                        TOP = lastState.____x_x_xxx__xx_x__x_x_x;
                    }
                    else if (lastState.___x__xx____x_xx_x__x_x_ == 0){
                        //this is a corrupt buttonnote somehow. Never editing this as it will display an invalid note
                        TOP = 0;
                    }
                    else{
                        //the note is a proper note, we are here to display. Check that it still exists...
                        SKRect isStillThere = __xx__xxxxx_x__xx___xxx_._xx____xx__xxxxxx_xxx_xx(new __x_xx_x_xx___x__x____xx(lastState.___x__xx____x_xx_x__x_x_, 0));
                        // An empty rectangle from the lookup means the note at the saved paragraph
                        // no longer has a rectangle. In that case the offset resets to 0.
                        if (isStillThere == SKRect.Empty){
                            __xxxx__xxxxx_xx_x_____();
                            TOP = 0;
                        } else{
                            TOP = isStillThere.Top;
                        }
                    }

                    // This test uses the saved state's start and end addresses, not the live
                    // selection. It runs whichever way TOP was chosen above.
                    if (!_x_x______xx_x_xxx__xxx.__xx_xxxx_xx_x_xx______x(lastState.__x_x__xxxx_xx_xx_xx_xx_._____xx_xxxxx__x_xxx, lastState.__x_x__xxxx_xx_xx_xx_xx_._xxx_x______x_x__x_x__, false, false)){
                        //this isn't our note, give it to the owner. THIS behaviour corrects for a corrupted state if it somhow ended up here
                        __xx__xxxxx_x__xx___xxx_.__xxx_x___x_xx_x_x_____x(lastState.__x_x__xxxx_xx_xx_xx_xx_, false);
                    }
                    else{
                        __xxxx__xxxxx_xx_x_____();
                    }
                }
                else{
                    __xxxx__xxxxx_xx_x_____();
                    TOP = 0;
                }
            }
            // Both the flag assignment and the rectangle call happen inside this delegate, and
            // only when the check on _xx__xx__xx_xxxx__x_xxx passes. For example, TOP = 120 with a
            // screen height of 400 gives left 0, top 120, right 1, bottom 520.
            Xwt.Application.ExecuteOnApplicationThread(delegate ()
            {
                if (____xx____xx_x__xx_xxx_x.____x_xx__xx_x_x_xx__x(_xx__xx__xx_xxxx__x_xxx)){
                    __xx__xxxxx_x__xx___xxx_._xxx__xxx__x___xx_x_x = true;
                    _x___x_xx____x_x_xxx_x__._x__x_x__xx__xxxxx_x____(new SKRect(0, TOP, 1, TOP + (float)_xx__xx__xx_xxxx__x_xxx.ScreenBounds.Height));
                }
            }, true);
        }

        /// <summary>
        /// Forwards the value unchanged to __xx__xxxxx_x__xx___xxx_.
        /// </summary>
        internal void __xx_____x__xxx__x_x_x(int value) {
            __xx__xxxxx_x__xx___xxx_.__xxx___xxx_xx____xxx__(value);
        }

        /// <summary>
        /// Attaches a click handler to the button. The popup variable is captured by the closure,
        /// so each button keeps its own popup across clicks.
        /// </summary>
        public static void __xx_xxxx___xx__x__xx___(_xx___x__xxx_______x__ button) {
            _x_xxx___x_x_x_xx__x_xx popup = null;
            button.__________xx_____x_x__ += delegate (object sender, EventArgs e)
            {
                //we've clicked on this button.node twice. 
                if (popup != null && popup._x_x____x__xxx_x___x__){
                    // If the popup from an earlier click still reports this flag, that popup is
                    // left in place and no second one is opened.
                    return;
                }
                // Clicks on a button that does not sit inside this editor type are ignored.
                _x____xxxxx__xxx____xxx editor = ____xx_x__x_x_xxx__xx___(button);
                if (editor == null){
                    return;
                }

                // The popup works on the value shifted down by 0.5, and its callback adds the 0.5
                // back. For example, a stored 1.0 opens the popup at 0.5, and a popup result of
                // 0.8 stores 1.3, which the setter then keeps within 0.5–1.5.
                popup = new _x_xxx___x_x_x_xx__x_xx(editor, editor.______x_xxxxx_x___x_x_ - 0.5, delegate (double value) {
                    editor.______x_xxxxx_x___x_x_ = value + 0.5;
                });

                Point p = ___x__x___xxx__xxxx_____.WindowManager._x___xx_xxx___x__xxxx_(button);

                // Moves the popup's position down by the button's height, so it opens just below
                // the button.
                p.Y += button.ScreenBounds.Height;

                popup.Location = p;

                popup.Show();
            };
        }
        /// <summary>
        /// Expects the button to sit exactly three containers below the editor. The cast with as
        /// returns null when that ancestor is some other type.
        /// </summary>
        private static _x____xxxxx__xxx____xxx ____xx_x__x_x_xxx__xx___(_xx___x__xxx_______x__ widget) {
            return widget.Parent.Parent.Parent as _x____xxxxx__xxx____xxx;
        }

        /// <summary>
        /// Reads the per-note value when it exists and is non-zero. Otherwise it falls back to the
        /// global setting, so 0 on the note counts as unset.
        /// </summary>
        public double ______x_xxxxx_x___x_x_{
            get{
                if(__x_x_x_xxxx_____x____x_ != null){
                    if(__x_x_x_xxxx_____x____x_.___x____x____x_x_xx_x_ != 0){
                        return __x_x_x_xxxx_____x____x_.___x____x____x_x_xx_x_;
                    }
                    else{
                        return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._____xxx____x__xx_xx__;
                    }
                }else{
                    return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._____xxx____x__xx_xx__;
                }
            }
            // The value is clamped and stored only when __x_x_x_xxxx_____x____x_ exists; for
            // example, 2.0 becomes 1.5 and 0.2 becomes 0.5. The derived values are recomputed
            // either way.
            set{
                if(__x_x_x_xxxx_____x____x_ != null){
                    double offset = value;
                    if(offset < 0.5 ){ offset = 0.5;}
                    if(offset > 1.5){ offset = 1.5;}
                    __x_x_x_xxxx_____x____x_.___x____x____x_x_xx_x_ = offset;
                    // The global setting receives the same clamped value, so later editors that
                    // have no note value of their own start from it.
                    ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._____xxx____x__xx_xx__ = offset;
                }
                _x_x__x_xx_xxxx__x_____x();
            }
        }

        /// <summary>
        /// Checks every paragraph from the selection's start to its end, both ends included, and is
        /// true as soon as any one passes.
        /// </summary>
        public bool _x_x_x_x_xx_xxxxx__xxx{
            get{
                for (int WPCounter = __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___; WPCounter <= __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___; WPCounter++){
                    if(_x_x______xx_x_xxx__xxx._xxxxx_x__xx_x__xxxxx_xx(WPCounter)){
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True when the result for the selection start equals _x_x_xxxx__xx_____xx____. Only the
        /// start address is checked.
        /// </summary>
        public bool __x_x_x_x_xxxxxx__x_{
            get{
                return _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx) == _x_x_xxxx__xx_____xx____;
            }
        }

        /// <summary>
        /// Same test as the property above, but against _x______x_x_xxx_xx_x_x.
        /// </summary>
        public bool _xxxx___x_________x_xx_{
            get{
                return _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx) == _x______x_x_xxx_xx_x_x;
            }
        }
        /// <summary>
        /// Runs the same range check with two false flags that _xxxxx___xx_xxxx___xxx_x applies to
        /// its saved state, but here on the live selection.
        /// </summary>
        public bool __x_x_x_x_x_x__xx____xx_{
            get{
                return _x_x______xx_x_xxx__xxx.__xx_xxxx_xx_x_xx______x(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx
                 , __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, false, false);
            }
        }

        /// <summary>
        /// Only the first paragraph in the range that passes the test decides the result; later
        /// paragraphs are never looked at. Returns false when no paragraph passes.
        /// </summary>
        public bool _xx_xxxx___xxx_xx__x{
            get{
                for (int WPCounter = __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___; WPCounter <= __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___; WPCounter++){
                    if(_x_x______xx_x_xxx__xxx._x_____xxx_xx__x__x__xx(WPCounter)){
                        if (_x_x______xx_x_xxx__xxx._x_xx_xxx_____xx__xxx___(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__)){
                            return false;
                        }else{
                            // True when the selection's flag is off, or when the check on the
                            // whole selection fails.
                            return !__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x || !__xx__xxxxx_x__xx___xxx_._xxxxxxx___xx_x____xxxx(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_);
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Parses the text of the start paragraph and the end paragraph. It then tests positions on
        /// both sides of each selection edge.
        /// </summary>
        public bool _x_x___xxx___xxxx____x_x{
            get{
                string leftText = _x_x______xx_x_xxx__xxx._xx_xxx__x_xx_x_x___x_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___);
                string rightText = _x_x______xx_x_xxx__xxx._xx_xxx__x_xx_x_x___x_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___);

                _xx_x__xx_x_xxxxx__x_xx.___x__xx_xxxxxxx_xxx__xx left = _xx_x__xx_x_xxxxx__x_xx._xxxxx____x___xxx__xxx_(leftText);
                _xx_x__xx_x_xxxxx__x_xx.___x__xx_xxxxxxx_xxx__xx right = _xx_x__xx_x_xxxxx__x_xx._xxxxx____x___xxx__xxx_(rightText);

                // For a start offset of 5, positions 5 and 4 must both pass.
                bool leftValid = left._x___x_xxx__x_x__x__xxx_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx)
                 &&
                 left._x___x_xxx__x_x__x__xxx_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx - 1);

                // For an end offset of 9, positions 9 and 10 must both pass.
                bool rightValid = right._x___x_xxx__x_x__x__xxx_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__._xxxxx_x___x____x____xxx)
                &&
                right._x___x_xxx__x_x__x__xxx_(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__._xxxxx_x___x____x____xxx + 1);

                return leftValid||rightValid;
            }
        }

        /// <summary>
        /// The start and end addresses are checked directly first. Only if neither finds anything
        /// is the selected text scanned with the regex.
        /// </summary>
        public bool _xx_xx_xxx_xxx___x_x___x{
            get{
                _xx____xx_x_xxxxxxx_x__x found;
                if(_x_x______xx_x_xxx__xxx._xxxx_x_x_xx_xx_x__xx___(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, out found) ||
                    _x_x______xx_x_xxx__xxx._xxxx_x_x_xx_xx_x__xx___(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, out found)){
                    return true;
                }
                else{
                    string selectedText = _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, 
                    __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, false);
                    // The first match whose shifted position finds something returns true, for
                    // example a start offset of 10 plus a match index of 3 checks offset 13. If no
                    // match finds anything, the result is false.
                    foreach(Match match in _xx_x__xx_x_xxxxx__x_xx._x_____x_xxxxxx_xx___x_.Matches(selectedText)){
                        // Each match index is shifted by the selection's start offset within the start paragraph.
                        if(_x_x______xx_x_xxx__xxx._xxxx_x_x_xx_xx_x__xx___(new __x_xx_x_xx___x__x____xx(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___
                        , __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx + match.Index), out found)){
                            return true;
                        }
                    }
                    return false;
                }
            }
        }
             
        /// <summary>
        /// Maps the value linearly: 0.5 gives 50, 1.0 gives 150 and 1.5 gives 250.
        /// </summary>
        private void _x_x__x_xx_xxxx__x_____x() {
            __xx__xxxxx_x__xx___xxx_._xxxx___x__xx_xx___x_x__ = (int)((______x_xxxxx_x___x_x_ - 0.25) * 200);
            // The value times 40 is passed four times; for example, 1.0 gives 40 for each
            // argument.
            int whiteish = _xx_x__xx_xx__x___xxxx_;
            __xx__xxxxx_x__xx___xxx_._x_x__x_xx___x__x___(whiteish, whiteish, whiteish, whiteish);
        }
        private int _xx_x__xx_xx__x___xxxx_ {
            get {
                return (int)(______x_xxxxx_x___x_x_ * 40);
            }
        }


        /// <summary>
        /// Can be read publicly but is set only from within the assembly.
        /// </summary>
        public _xxx__x___x_x_x___xxx _x_x_xxx_x_xx___x_x_xxxx {
            get;
            internal set;
        }
        /// <summary>
        /// Sorts an address into one of four cases, checked in this order: the markdown result, in
        /// the editor, parent is an editor, and the default.
        /// </summary>
        internal _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x _xx__xx_xxxxxxxxx_xxx___(__x_xx_x_xx___x__x____xx address) {
            bool inEditor, isMarkdown, parentIsEditor, showUnderlying;
            __x_xx_x_xx___x__x____xx owner;
            inEditor = _xxxxxx_xx_____x_x(address, out owner);
            isMarkdown = _xxx_x__xx_xx_xx__x__x(address);
            parentIsEditor = __xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(address) != null;
            showUnderlying = false;
            int organizerLevel;
            ____xx_x_xxxx_x_xxx__x_ kind = default;
            string name = default;
            if (isMarkdown){
                // The organizer level comes from parsing the paragraph's text. An address whose
                // offset is at or below that level shows the underlying result, whether or not it
                // is in an editor.
                organizerLevel = _xx_x__xx_x_xxxxx__x_xx.____xx____x_xxxx__xxxxx(_x_x______xx_x_xxx__xxx._xx_xxx__x_xx_x_x___x_(address.____xx_x_x_x_x__x_xxx___), ref kind, ref name);
                //then always display the underlying result, we are out of our editor
                showUnderlying = address._xxxxx_x___x____x____xxx <= organizerLevel;
            }
            // && binds tighter than ||, so a markdown address outside both the editor and a parent
            // editor also takes this case.
            if (showUnderlying || isMarkdown && !inEditor && !parentIsEditor){
                //display the markdown result of our collection note
               return _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x.__xxxxxx__xxxxx_____x___;
            }
            if ( inEditor){
                return _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x.______xxx_xx___x___x_x__;
            }
            if ( parentIsEditor){
                return _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x._x_xx____xx__x__x__xx_;
            }
            return _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x.__x__x__xx_xxxx_x___xxx_;
           
        }

        /// <summary>
        /// Runs the shared lookup and returns true when it finds a parent text. The selection it
        /// finds is passed back through the out parameter.
        /// </summary>
        internal bool _xxxxxx_xx_____x_x(__x_xx_x_xx___x__x____xx address, out __x_xx_x_xx___x__x____xx selection){
            string text;
            string parent;
            __x_xx_x_xx___x__x____xx child;
            bool onkids;
            __xx__xxxxx_x__xx___xxx_.__x____xxx_xxx__x_x_____(address, out text, out parent, out selection, out child, out onkids);
            return parent != null;
        }
        /// <summary>
        /// Uses the same lookup as the method above, but only accepts a parent text that starts
        /// with the constant prefix, compared ordinally and ignoring case.
        /// </summary>
        internal bool _x__x__xx_x______xxx___(__x_xx_x_xx___x__x____xx address){
            string text;
            string parent;
            __x_xx_x_xx___x__x____xx bySelection;
            __x_xx_x_xx___x__x____xx hover;
            bool onkids;
            __xx__xxxxx_x__xx___xxx_.__x____xxx_xxx__x_x_____(
                address, out text, out parent, out bySelection, out hover, out onkids);

		    return parent != null && parent.StartsWith(WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._xxxxx__x__xxx_x__x____, StringComparison.OrdinalIgnoreCase);
        }
        internal bool _xxx_x__xx_xx_xx__x__x(__x_xx_x_xx___x__x____xx address){
		    // The same address fills all three fields, so the link lookup resolves this one
		    // position.
		    _xxx___xxxx__xx_xx_____ front = new _xxx___xxxx__xx_xx_____(new ___xx_____x_xxx____x____ {_______x_xxxxx___x_x__=address, _____xxx__x____x__x__xx_=address, __xxxx_x_x__________xx_x=address });
		    _xx__x_x___x_x___x_____ link;
		    __xxxxxx___x____xx_x_ mine;

            __xx__xxxxx_x__xx___xxx_.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(front, out link, out mine);
		    return link.____x__xxxxxxxx______x;
        }

        internal void _x__x_xx_x_x_x_xx__x_x() {
            _xx_x_x_x_xxx__x_x_xxx__(__xx____x____x_x_xx);
        }

        /// <summary>
        /// Acts on the case chosen by _xx__xx_xxxxxxxxx_xxx___. Each case calls a different
        /// handler.
        /// </summary>
        internal void _x_x_____xx___xxxxx_xxx(__x_xx_x_xx___x__x____xx address) {
            switch (_xx__xx_xxxxxxxxx_xxx___(address)) {
                case _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x.______xxx_xx___x___x_x__:
                    string text;
                    string parent;
                    __x_xx_x_xx___x__x____xx selection;
                    __x_xx_x_xx___x__x____xx child;
                    bool onkids;
                    __xx__xxxxx_x__xx___xxx_.__x____xxx_xxx__x_x_____(address, out text, out parent, out selection, out child, out onkids);
                    // Builds the object from the parent text found by the lookup, with zero floats
                    // and a fixed address, and passes it on together with this editor.
                    _xxx_x____xxxxxx___x_x_ noteBeta = new _xxx_x____xxxxxx___x_x_(parent, 0f, 0f, __x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x, false);
                    ____xx__x___xxx_xxxxx__x(this, noteBeta);
                    break;
                case _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x._x_xx____xx__x__x__xx_:
                    // The lookup's return value is discarded here. The callback then forwards each
                    // id it receives to __x_x_x_xxxx_____x____x_ with true and null.
                    __xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(address);

                    _x________xx_x_xxx__x___(delegate (Guid id)
                    {
                        __x_x_x_xxxx_____x____x_.__xxx_xx_x_x_xxx_xxx__x_(id, true, null);
                    });
                    break;
                case _x____xxxxx__xxx____xxx._x__xxx__xx__x_xx__xx_x.__xxxxxx__xxxxx_____x___:
                    _xxx___xxxx__xx_xx_____ otherfront = new _xxx___xxxx__xx_xx_____(new ___xx_____x_xxx____x____ { _______x_xxxxx___x_x__ = address, _____xxx__x____x__x__xx_ = address, __xxxx_x_x__________xx_x = address });
                    _xx__x_x___x_x___x_____ otherlink;
                    __xxxxxx___x____xx_x_ othermine;

                    // Resolves the link again so that its kind can choose which collection view to
                    // use.
                    __xx__xxxxx_x__xx___xxx_.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(otherfront, out otherlink, out othermine);
                    if (otherlink.__xxxxxx___x_xxxx__x_x_x == ___xxxx_xx_xx_xx_xxxxx_.Markdown)
                    {
                        //a valid markdown based collection view
                        __xx__xxxxx_x__xx___xxx_.__xxxxxx___x_xx__x_x(____xx_x_xxxx_x_xxx__x_.MarkdownCollection);
                        // return leaves the method, so the plain Collection view below is not
                        // applied for markdown links.
                        return;
                    }
                    __xx__xxxxx_x__xx___xxx_.__xxxxxx___x_xx__x_x(____xx_x_xxxx_x_xxx__x_.Collection);
                    break;
                default:
                    // Any other case builds a Warning-level, Tiny notification from the text
                    // returned by GetText and hands it to the shared notifier.
                    _xxxx______xxxxxx_x ball = _xxxx______xxxxxx_x._xxxx___xxx_x__xx__xx_xx(
                            _xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("µl~tkZBD@T0g\u001E8\u001F\u0006\u0018\u001A\u0015ïØàåîÍÉÞÜ", "ZàÓìÀ\u001C\u008B3"), 0, false), 
                            __x_x_x_xxxx_____x____x_.__________x_x_______x_, _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Warning, _x___xx_x_x_x_x___x_xxx.Tiny);
                    ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(ball);
                    break;
            }
        }
    }
}
