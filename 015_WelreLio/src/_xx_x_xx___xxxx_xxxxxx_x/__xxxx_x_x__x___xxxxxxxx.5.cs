/*
 * Adds read-only checks, layout sizing, position classification and link editing to a VBox-based
 * notes editor that implements IIxlerioNotesEditor. Most members work through the editor control
 * held in _x_xxxxxxxx_xxx_xx_, and many of them read the start and end positions of its
 * _____x_xxx__x_x_x_xxx__x member. The boolean properties test the lines, columns and text between
 * those two positions. On a click, ___x__xxx_____xxx_xx__xx assigns the position one of four kinds
 * and _x__xxxx__xx_x__x___xx__ acts on that kind. For links, _x__x_xxxxx_xxxx_xxx___ opens a query
 * form placed under the link, and the form's handler writes the chosen, created or typed text back
 * at the original position.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using SkiaSharp;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class __xxxx_x_x__x___xxxxxxxx : VBox, IIxlerioNotesEditor
    {
        public _x_____xx_x_x__x_xxxx_ __x__xxx__xxxx___xxxxxxx { get; internal set; }

        /// <summary>
        /// True when at least one line from the start position's line through the end position's
        /// line, inclusive, satisfies ___x__x_x_xx_x_x_xxxxx. The loop stops at the first hit, and
        /// an end line before the start line yields false.
        /// </summary>
        public bool   _x____xxx___x_xxxx__x_xx 
        {
            get
            {
                for (Int32 line = _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_; line <= _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._xxxx__x_x_____x____xx_; line++)
                {
                    if (____xx___xx_x_____.___x__x_x_xx_x_x_xxxxx(line))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
                                                            /// <summary>
                                                            /// Only the start position is tested here and in the
                                                            /// next line; the end position is not consulted.
                                                            /// </summary>
                                                            public bool _xx__x_x_xxxx_x__x______  => ____xx___xx_x_____._x_xxx__xxx____x_x__xx__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx) == ____xx__x_xxx_xx____xx__;
                                                            public bool _xx_xxx_x_x_x____x______  => ____xx___xx_x_____._x_xxx__xxx____x_x__xx__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx) == _x__xx_x__xxx_xx_x__x_x;
                                                            /// <summary>
                                                            /// Passes both positions with two false flags and
                                                            /// returns the call's result unchanged.
                                                            /// </summary>
                                                            public bool __x_____xx_x_x__xx_x___x  => ____xx___xx_x_____.___x_xxx_xx_x__x_x__xx_x(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, false, false);
        
        public bool ___x_x__x__xx_x___x_x_x_
        {
            get
            {
                // Only the first line in the range that satisfies _xx__x_x__x____x_x_xxxx decides
                // the result; later lines are not examined, and with no such line the result is
                // false.
                for (Int32 line = _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_; line <= _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._xxxx__x_x_____x____xx_; line++)
                {
                    if (____xx___xx_x_____._xx__x_x__x____x_x_xxxx(line))
                    {
                        // The test != true lets a false result pass, and a null one too if the
                        // call returns a nullable bool. The second clause fails only when both
                        // flags are set; e.g. false from the call with both flags set gives false.
                        return ____xx___xx_x_____.___x_xx_xxx__x_xx_x___x(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___) != true && (!_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_ || !_x_xxxxxxxx_xxx_xx_.___x_xx__x_x__xx_xx_xx_);
                    }
                }
                return false;
            }
        }

        public bool _xxx_xxx___xxxxx___xxxx
        {
            get
            {
                string firstText = ____xx___xx_x_____._x_xxxx__xxx_x____xxxx__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_);
                string lastText = ____xx___xx_x_____._x_xxxx__xxx_x____xxxx__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._xxxx__x_x_____x____xx_);
                _____x__xx____x_x___xxxx._x_x___xxx_x_xxxx_x_x_xx firstInfo = _____x__xx____x_x___xxxx._xxx________xxxx_xxx(firstText);
                _____x__xx____x_x___xxxx._x_x___xxx_x_xxxx_x_x_xx lastInfo  = _____x__xx____x_x___xxxx._xxx________xxxx_xxx(lastText);

                // Each end is checked at its own column and at the neighbouring column outside the
                // range, and both checks must pass. A start at column 5 checks 5 and 4, and an end
                // at column 9 checks 9 and 10.
                bool atStart = firstInfo._xxxx__x__xxxx_x__xx_x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._____xxxx_x_xx_x____x_x) &&
                                         firstInfo._xxxx__x__xxxx_x__xx_x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._____xxxx_x_xx_x____x_x - 1);
                bool atEnd         = lastInfo._xxxx__x__xxxx_x__xx_x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._____xxxx_x_xx_x____x_x) &&
                                         lastInfo._xxxx__x__xxxx_x__xx_x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._____xxxx_x_xx_x____x_x + 1);

                // A non-short-circuit OR of two values that are already computed, so the result is
                // true if either end qualifies.
                return atStart | atEnd;
            }
        }

        public bool __x_xxxxxxx___xx___x____ 
        {
            get
            {
                _xx_xx__x_xxxx___xxx___x found;
                // Both end positions are looked up first, and a hit at either returns true without
                // scanning the text between them.
                if (____xx___xx_x_____.__x____x__x_______x_xxxx(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, out found) ||
                    ____xx___xx_x_____.__x____x__x_______x_xxxx(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, out found))
                {
                    return true;
                }
                else
                {
                    // Otherwise the text between the two positions is fetched and scanned with the
                    // shared regex from _____x__xx____x_x___xxxx.
                    string s = ____xx___xx_x_____._____x___x_x_x_x__x_x__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, false);
                    Regex pattern = _____x__xx____x_x___xxxx._xx__xx__x_x___xxxx__x_;
                    foreach (Match match in pattern.Matches(s))
                    {
                        // Each match index is added to the start column on the start line. A start
                        // column of 3 and a match at index 7 probe column 10; the out value found
                        // is not used.
                        if (____xx___xx_x_____.__x____x__x_______x_xxxx(new _x__x_xxx_x_x_x_xxxxxx(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._____xxxx_x_xx_x____x_x + match.Index), out found))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        private void __x__xxxxxx_xxx_x_x_xxx_()
        {
            // Both values come from _xx_x_x__x___xxxxx___x and are truncated by the int casts.
            // With 1.0 this gives 150 and a margin of 40, and with 1.5 it gives 250 and 60. Any
            // value below 0.25 makes the first result negative.
            _x_xxxxxxxx_xxx_xx_.__x__x_xxx__x_x__xx_x___ = (int)((_xx_x_x__x___xxxxx___x - 0.25) * 200d);
            int margin = ___x_xxxxxx___x_xx___x;
            // The same margin is applied to all four sides.
            _x_xxxxxxxx_xxx_xx_._xx____xxx__xxx_xx__x_x_(margin, margin, margin, margin);
        }

        /// <summary>
        /// Recomputed on every read, so it follows changes to the factor. The cast truncates, e.g.
        /// 0.33 * 40 = 13.2 gives 13.
        /// </summary>
        private int ___x_xxxxxx___x_xx___x => (int)(_xx_x_x__x___xxxxx___x * 40d);

        internal __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx ___x__xxx_____xxx_xx__xx(_x__x_xxx_x_x_x_xxxxxx position)
        {
            _x__x_xxx_x_x_x_xxxxxx linkPosition;
            // All three lookups run up front, whichever branch is later taken.
            bool isLink         = _xx__x__x_xx__x_xx_x_xx_(position, out linkPosition);
            bool isBlank = _xx_x_x_x__xxxx_xxxx__x_(position);
            bool isThought         = (object)_x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(position) != null;

            int textEnd;
            bool pastEnd = false;
            if (isBlank)
            {
                Ixlerio.____xx_xx______xxx__x__x kind = default;
                string rest = default;
                // The line text is parsed only for blank positions. The kind and rest outputs are
                // discarded and only the returned column is kept.
                textEnd                = _____x__xx____x_x___xxxx.___xx__x_xxxx___x_xx_(____xx___xx_x_____._x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_), ref kind, ref rest);
                // Set when the column is at or before the returned column, e.g. column 2 against
                // 4. Non-blank positions leave it false.
                pastEnd = position._____xxxx_x_xx_x____x_x <= textEnd;
            }

            // Since && binds tighter than ||, a blank position at or before that column takes the
            // first kind even when a link or thought is there. A blank position with neither also
            // takes it. Otherwise a link wins over a thought, and anything else gets the last
            // kind.
            if (pastEnd || isBlank && !isLink && !isThought)
            {
                return __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx.__xx_xx_xx_____x__x___;
            }
            else if (isLink)
            {
                return __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx._xx_xxxxxxx_xxxxx__x_x_x;
            }
            else if (isThought)
            {
                return __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx._x_x______x___x________;
            }
            else
            {
                return __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx._x__x_x_xx__x_x_x___xx_x;
            }
        }

        internal bool _xx__x__x_xx__x_xx_x_xx_(_x__x_xxx_x_x_x_xxxxxx position, out _x__x_xxx_x_x_x_xxxxxx linkPosition)
        {
            // A link is reported when the lookup's second output is non-null. linkPosition is
            // filled from the third output whether or not an id was found.
            _x_xxxxxxxx_xxx_xx_._____x___xxx___x__xx__x_(position, out _, out var tId, out linkPosition, out _);
            return tId != null;
        }

        internal bool _xx_xxxx___x_xx____x_x__(_x__x_xxx_x_x_x_xxxxxx position)
        {
            _x_xxxxxxxx_xxx_xx_._____x___xxx___x__xx__x_(position, out _, out var tId, out _, out _);
            // Like the method above, but the id must also begin with WebLinks.SharePrefix,
            // compared ordinally and ignoring case. A null id returns false before StartsWith is
            // reached.
            return tId != null && tId.StartsWith(WelreLio.___xx_x_x_x_x__xx____x__.WebLinks.SharePrefix, StringComparison.OrdinalIgnoreCase);
        }

        internal bool _xx_x_x_x__xxxx_xxxx__x_(_x__x_xxx_x_x_x_xxxxxx position)
        {
            // All three fields are set to the same position, which makes an empty range at that
            // point. The query's second output is discarded.
            _xx__xx_x___xxx__xxxxxxx range = new _xx__xx_x___xxx__xxxxxxx(new _xx__xx___xx__x__xxx_x_(){_xx_xxx____xxxx_xx_xx_x_=position,______x_xxxxx____xx___xx=position,___x_x_xxx___xxxxx___xx_=position});
            _x_xxxxxxxx_xxx_xx_._xx__xx___xxxx_x__x_x_x_.____x___xx_xxxx_xx_x_x(range, out var info, out _) ;
            return info._x_xx___xx_x_x_x_x_x_;
        }

        internal void __xx_x__xxxxx_x__x_xxx__()
        {
            // Runs the link editing flow for the position held in __xxx__x__xxx__x____x_.
            _x__x_xxxxx_xxxx_xxx___(__xxx__x__xxx__x____x_);
        }

        internal void _x__xxxx__xx_x__x___xx__(_x__x_xxx_x_x_x_xxxxxx position)
        {
            // The position is classified first, so the precedence rules of
            // ___x__xxx_____xxx_xx__xx decide which branch runs.
            __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx kind = this.___x__xxx_____xxx_xx__xx(position);
            switch (kind)
            {
                case __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx._xx_xxxxxxx_xxxxx__x_x_x:
                {
                    _x_xxxxxxxx_xxx_xx_._____x___xxx___x__xx__x_(position, out var _, out var target, out _, out _);
                    // The link target id is wrapped in arguments with two zeros, a fixed static
                    // position and false, then raised with this editor as the sender.
                    __x_x__xxxxx_x__xx_xxxx_ linkArgs = new __x_x__xxxxx_x__xx_xxxx_(target, 0, 0, _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx, false);
                    this._x_xxx______xx__x_xxxx__(this, linkArgs);
                    break;
                }
                case __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx._x_x______x___x________:
                {
                    // The result of this call is not used here.
                    _x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(position);
                    // The callback receives a Guid and passes it on with true and a null third
                    // argument.
                    this.__xxx_xx___xx_xx_x___(new Action<Guid>(thoughtId =>
                                               {
                                                   this.___xx_xx_____xx____x_xxx.___x_xx__x_xx_x_x_xx_x__(thoughtId, true, (WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x)null);
                                               }));
                    break;
                }
                case __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx.__xx_xx_xx_____x__x___:
                {
                    var range = new _xx__xx_x___xxx__xxxxxxx
                                                   (new _xx__xx___xx__x__xxx_x_(){_xx_xxx____xxxx_xx_xx_x_=position,______x_xxxxx____xx___xx=position,___x_x_xxx___xxxxx___xx_=position});
                    _x_xxxxxxxx_xxx_xx_._xx__xx___xxxx_x__x_x_x_.____x___xx_xxxx_xx_x_x(range, out var info, out _) ;
                    // An empty range at the position is queried, and enum value 12 is sent when
                    // the info field equals the constant, 11 otherwise.
                    if (info.___x_x__xxx__x___xxx_xxx == ____xxx_xxxxx__x_xxxx___._x_xx_xxx__x_x____x_x___)
                    {
                        _x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__((____xx_xx______xxx__x__x) 12);
                    }
                    else
                    {
                        _x_xxxxxxxx_xxx_xx_.__xxxxx_____xxxxx_x_x__((____xx_xx______xxx__x__x) 11);
                    }
                    break;
                }
                // The last kind and any unlisted value share this branch. It builds an object from
                // a localized text, a property of ___xx_xx_____xx____x_xxx and two enum values
                // cast from 3 and 2, and hands it to _x__x_x_xx____x____xx_xx.
                case __xxxx_x_x__x___xxxxxxxx.___xxxxxx__x__x_x_xxxxxx._x__x_x_xx__x_x_x___xx_x:
                default:
                {
                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___ onClicked = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.___xx__xx__x__xx___x_xx(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("5íýõäÛÁÅÇÕ³æ\u0081¹\u009C\u0087\u009F\u009B\u0096oX`enMI^\\", "æUøFÛV"), 0, false),
                        this.___xx_xx_____xx____x_xxx.__xx_x_x___xxxx_xx____,
                        (WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x)3,
                        (WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____)2
                    );
                    this._x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(onClicked);
                    break;
                }
            }
        }

        internal void _x__x_xxxxx_xxxx_xxx___(_x__x_xxx_x_x_x_xxxxxx position)
        {
            _x_xxxxxxxx_xxx_xx_._____x___xxx___x__xx__x_(position, out var name, out var tId, out var linkPosition, out _);
            // Returns without any action when nothing at the position yields an id.
            if (tId == null)
            {
                return;
            }

            // An empty string means no suggestion, and the later comparison against "" relies on
            // that.
            var suggestedName = "";
            Guid thoughtId = Guid.Empty;
            Guid brainId = Guid.Empty;
            if (tId.StartsWith(WelreLio.___xx_x_x_x_x__xx____x__.WebLinks.SharePrefix, StringComparison.OrdinalIgnoreCase))
            {
                WelreLio.___xx_x_x_x_x__xx____x__.WebLinks._x_x_x__xx____xx_x__xxxx(tId, ref thoughtId, ref brainId);
                // For ids carrying the share prefix, the id is parsed into two Guids. A suggestion
                // is looked up by the second Guid only when the first is empty or equals the id
                // held by ___xx_xx_____xx____x_xxx.
                if (thoughtId == Guid.Empty || thoughtId == this.___xx_xx_____xx____x_xxx.____xxxx_x_xx_x__x____)
                {
                    WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xxx_xxxxx__xxx__xxx_x_ specialTF = this.___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(brainId);
                    // The suggested name is taken only if this check on the lookup result passes;
                    // otherwise the raw id is shown later.
                    if (((WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xxx_xxxxx__xxx__xxx_x_>)specialTF)._x_x__xx_____x__x__x_x__())
                    {
                        suggestedName = specialTF.Thought._xx_____x_xxxxx_x_x_xxxx;
                    }
                }
            }

            ___x_xxxx_x_xxx_x_xx_x queryForm = new ___x_xxxx_x_xxx_x_xx_x(______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x, true, true, true);
            // The form is placed at the link position, under its bounds because above is false.
            queryForm.__xxxx_xx__xx___xx___x(this.___xx__x_xx_x____x_x_xx(linkPosition, false));

            // The form's text starts as the suggested name or, when there is none, the raw id.
            if (suggestedName != "")
            {
                queryForm._x_x__x_xx__x_____x__x__._____xx_x_xxxxx_x_x__xxx = suggestedName;
            }
            else
            {
                queryForm._x_x__x_xx__x_____x__x__._____xx_x_xxxxx_x_x__xxx = tId;
            }
            queryForm._x_x__x_xx__x_____x__x__._xxxx__xxxx_xxxxx_x_x___();

            // Outcomes are tried in order. A single selected item is written as its one-line form;
            // otherwise a non-null value creates a new item and its first result is used;
            // otherwise non-empty typed text is written as is; otherwise, if the other text is
            // empty, null is written. If none of these applies, nothing changes.
            queryForm.____xxx_xx____x_xx__xxx_ += (sender, args) =>
            {
                // Zero items, or two or more, fall through to the later branches.
                if (queryForm._x__xxxxx_xx____x__x_xx_.Count == 1)
                {
                    WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ t = this.___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(queryForm._x__xxxxx_xx____x__x_xx_[0]._xx_xxx_xx_x_x_x_xx___xx).Thought;
                    var oneLine = _xxxxxxxxxxx_xx_xx__x_(t);
                    // Every write uses the position and name captured before the form opened.
                    _x_xxxxxxxx_xxx_xx_._x_x__x___x_x_x_xx_xx__x(position, name, oneLine);
                    return;
                }
                if (queryForm.__x______x__x_xxx__x_x_x != null)
                {
                    // Creation receives the Id of _x____x_x_xxxx____x__xxx, a new value from
                    // ____xxxxxxx__xxx________, the form's value, kind 1, no Guid and two members
                    // of _x__x_x_xx____x____xx_xx.
                    var t = ___xx_xx_____xx____x_xxx.___x____xx_______xx__(((WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)this.___xx_xx_____xx____x_xxx._x____x_x_xxxx____x__xxx).Id, WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__x__xx_x_xx____xxx_xxx_.____xxxxxxx__xxx________(), queryForm.__x______x__x_xxx__x_x_x, (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx___xxx___xxx____)1, default(Guid?), _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx___xx__xx_x__, false, _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xx___xxx_xx_xxx__x);
                    // An empty result list leaves the link unchanged.
                    if (t.Thoughts.Count > 0)
                    {
                        var oneLine = _xxxxxxxxxxx_xx_xx__x_(t.Thoughts[0]);
                        _x_xxxxxxxx_xxx_xx_._x_x__x___x_x_x_xx_xx__x(position, name, oneLine);
                    }
                }
                else if (!string.IsNullOrEmpty(queryForm._x_xx__xx_x_xx_x___x_xx))
                {
                    _x_xxxxxxxx_xxx_xx_._x_x__x___x_x_x_xx_xx__x(position, name, queryForm._x_xx__xx_x_xx_x___x_xx);
                }
                else if (string.IsNullOrEmpty(queryForm._xxx_xxxxxxx_xx__xx__x_))
                {
                    _x_xxxxxxxx_xxx_xx_._x_x__x___x_x_x_xx_xx__x(position, name, (string)null);
                }
            };
            ((Xwt.WindowFrame)queryForm).Show();
        }

        private Xwt.Point ___xx__x_xx_x____x_x_xx(_x__x_xxx_x_x_x_xxxxxx position, Boolean above)
        {
            var sKRect = _x_xxxxxxxx_xxx_xx_.__x_x____xxx_x_xx_x__(position);
            var rec = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x_xxx_x_x_____x_xx_xx_(_x_xxxxxxx_xxx__x____x_x);
            // x is the position's left edge plus rec.Left, and y is its top or bottom edge plus
            // rec.Top minus a fixed offset. With left 10, rec.Left 100, bottom 30, rec.Top 200, an
            // offset of 5 and above false, the point is (110, 225).
            return new Xwt.Point(sKRect.Left+rec.Left, (above?sKRect.Top:sKRect.Bottom)+ rec.Top - _x_xxx_xxxxxx_x_x___xx.__x___xx__x__x___x_xx_);
        }
    }
}
