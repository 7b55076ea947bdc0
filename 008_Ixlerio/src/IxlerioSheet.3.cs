using CalsaVia;
using SkiaSharp;
using System;
using System.Collections.Generic;
using WelreLio.Logging;

namespace Ixlerio
{


    public partial class IxlerioSheet : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Delegates to WelreLio.EncodedStringTable.Decode with the given key; the literal
        /// messages, prefixes and names in this class go through it before use.
        /// </summary>
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Makes the same Decode call as DecodeText, so both helpers return identical results for
        /// the same arguments.
        /// </summary>
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Refreshes user text on the visible rows once the selector signals a change; Dispose
        /// unsubscribes it from IxlerioSelector. Only rule-text rows are checked, and only items
        /// not yet up to date are asked to update.
        /// </summary>
        private void NotifyPageEdit()
        {
            // UpdateText needs KZSelector, so nothing is done outside edit mode or before a
            // selector exists.
            if (!IsEdit || KZSelector == null)
                return;

            int start, end;
            // The scroll range is inclusive at both ends, which is why the loop below runs while i
            // <= end.
            this.GetWrapperScroll(out start, out end);
            for (int i = start; i <= end; i++)
            {
                if (Document.IsRuleTextY(i))
                {
                    List<ListInList<UserText>> lstTextLines = this.RuleTextLines.GetRuleText(i, true);
                    if (lstTextLines != null)
                    {
                        foreach (var l in lstTextLines)
                        {
                            // The flag collects changes with |=, so a single changed item marks
                            // the whole inner list. Every stale item is still updated, because the
                            // UpdateText call is always evaluated.
                            bool bChged = false;
                            foreach (UserText ut in l)
                            {
                                if (!ut.IsUpToDate)
                                    bChged |= ut.UpdateText(KZSelector, _sketch, false);

                            }
                            // The refresh runs once per changed inner list, so a row holding two
                            // changed lists is redrawn twice.
                            if (bChged)
                                this.RefreshLineAt(i, false, 0.0f);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first non-null point that a UserText on the selection's row reports. It
        /// returns null when not editing, when there is no selector, when the row has no rule text,
        /// or when nothing matches.
        /// </summary>
        internal IxlerioPointInfo ClosestPoint(KZCoreSelection selection)
        {
            if (!IsEdit || KZSelector == null)
                return null;
            List<ListInList<UserText>> lstTextLines = this.RuleTextLines.GetRuleText(selection.Row, true);

            if (lstTextLines != null)
            {
                foreach (ListInList<UserText> lstTextItem in lstTextLines)
                {
                    if (lstTextItem.Count > 0)
                    {
                        IxlerioPointInfo foundItm = null;
                        if (Document.IsAfterOrSimilar(selection, selection))
                        {
                            // Items are tried in list order and the first hit ends the search.
                            foreach (UserText innerTextItem in lstTextItem)
                            {
                                foundItm = innerTextItem.GetClosestPoint(selection);
                                if (foundItm != null)
                                    return foundItm;
                            }
                        }
                        else
                        {
                            foundItm = lstTextItem[0].GetClosestPoint(selection);
                            if (foundItm != null)
                                return foundItm;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first UserText on the selection's row whose EndIdx is at or after the
        /// selection. When none qualifies it throws, with the selection appended to the decoded
        /// message. IsSameSelection relies on this to compare which UserText two positions belong
        /// to.
        /// </summary>
        private UserText GetUserTextWithLink(KZCoreSelection selection)
        {

            foreach (var item in this.GetRuleText(selection.Row, IsEditing, -1))
            {
                foreach (UserText uT in item)
                {
                    if (uT.EndIdx >= selection)
                        return uT;
                }
            }
            throw new Exception(DecodeText("ÐûÏ\u008FÛ\u0096Ú¡¿ò¸À³\u008B\u008D\u0088Hb||\0AAG\u001C", "¼)¬\u0001\u000Cîº!Ì\u0083®u") + string.Format("{0}", selection));
        }
        /// <summary>
        /// Finds the link under a position in two stages. First it parses the display line for
        /// inline links, where group 1 feeds _Val and group 2 feeds _Text. If that finds nothing,
        /// it falls back to link runs in the row's rule text and sets bExtern. When neither stage
        /// finds a link, all outputs stay null and bExtern stays false.
        /// </summary>
        public void GetFullLink(KZCoreSelection selection, out string _Val, out string _Text, out KZCoreSelection oFrom, out KZCoreSelection oTo, out bool bExtern)
        {
            bExtern = false;
            // A null selection means the caret's current position.
            if (selection == null)
                selection = this.Organizer.Caret.CurrentPosition;
            int iAtChr = selection.SubIndex;
            string _Text_ = null;
            string _urlText_ = null;
            KZCoreSelection stAt_ = null;
            int _GenertedTxtLen_ = 0;
            IxlerioCommonD.SplitSubString(Document.GetDisplayLine(Document.GetOriginalLine(selection.Row), selection.Row), new IxlerioCommonD.LinkFound((
                LinkParser.LinkItem item) =>
            {
                // The range is inclusive at both ends. For example, a link with Start 4 and Len 10
                // matches SubIndex 14, the position just past it. If several links match, the last
                // one parsed wins because each match overwrites the captured values.
                if (item.Start <= iAtChr && item.Start + item.Len >= iAtChr)
                {
                    _Text_ = item.LinksInThis[1].Text;
                    _urlText_ = item.LinksInThis[2].Text;
                    stAt_ = new KZCoreSelection(selection.Row, item.Start);
                    _GenertedTxtLen_ = item.Len;
                }
            }));


            // The rule-text fallback runs only when the inline parse matched nothing.
            if (_Text_ == null && _urlText_ == null)
            {
                var userTextFound = this.RuleTextLines.GetRuleText(selection.Row, true);
                if (userTextFound != null)
                {
                    foreach (var item in userTextFound)
                    {
                        foreach (UserText f in item)
                        {
                            foreach (var ff in f.GetTextRuns())
                            {
                                // Matching runs keep overwriting the results, so the last link run
                                // covering the selection decides the output.
                                if (ff.Start <= selection && ff.End >= selection && ff.IsLink)
                                {
                                    _urlText_ = ff.BufferText;
                                    _Text_ = null;
                                    stAt_ = ff.Start;
                                    bExtern = true;
                                    if (_urlText_.StartsWith(DecodeText("sky&", "üÈ\u0089·N\u008CáU")) || _urlText_.StartsWith(DecodeText("óÄÅßÎ®ò", "Ç±;é\u0007)\u001D")))
                                    {
                                        // When the URL starts with either decoded prefix, only the
                                        // text after the first ':' counts toward the length. For
                                        // example, "ab:cdef" would give 4. If there is no ':',
                                        // IndexOf returns -1, the substring starts at 0, and the
                                        // whole length is used.
                                        _GenertedTxtLen_ = _urlText_.Substring(_urlText_.IndexOf(':') + 1).Length;
                                    }
                                    else
                                    {
                                        _GenertedTxtLen_ = _urlText_.Length;
                                    }
                                }

                            }
                        }
                    }
                }

            }

            _Val = _Text_;
            _Text = _urlText_;
            oFrom = stAt_;
            // The end position is the start advanced by the counted length, and it is null
            // whenever no start was found.
            oTo = stAt_ == null ? null : KZCoreSelection.GetNextPosition(stAt_, _GenertedTxtLen_);
        }
        /// <summary>
        /// Rewrites the link under the selection. It parses the original line, not the display
        /// line, so indices refer to the stored text. Edits to an inline link are grouped into a
        /// single undo step.
        /// </summary>
        public void ChangeUserLink(KZCoreSelection selection, string sNewTxtDplInUr_, string sNewTxtUrlz_)
        {
            int iAtChr = selection.SubIndex;
            LinkParser.LinkItem foundLink = null;
            IxlerioCommonD.SplitSubString(Document.GetOriginalLine(selection.Row), new IxlerioCommonD.LinkFound((
                LinkParser.LinkItem item) =>
            {
                if (item.Start <= iAtChr && item.Start + item.Len >= iAtChr)
                {
                    foundLink = item;
                }
            }));

            bool bChanged;
            if (foundLink != null)
            {
                // When both new texts equal the current groups, nothing is edited and no undo
                // group is opened.
                if (foundLink.LinksInThis[1].Text != sNewTxtDplInUr_ || foundLink.LinksInThis[2].Text != sNewTxtUrlz_)
                {
                    this.BeginUndoGroup(DecodeText("", ""), false);
                    // A null URL replaces the whole link markup, from Start to Start + Len, with
                    // the display text alone.
                    if (sNewTxtUrlz_ == null)
                    {
                        this.ReplaceText(sNewTxtDplInUr_, new KZCoreSelection(selection.Row, foundLink.Start), new KZCoreSelection(selection.Row, foundLink.Start + foundLink.Len), out bChanged, false);
                    }
                    else
                    {
                        // Both ranges come from the parse taken before any edit, and group 2 is
                        // edited first. Group 1's stored indices stay valid only while that edit
                        // does not shift text before it.
                        if (foundLink.LinksInThis[2].Text != sNewTxtUrlz_)
                        {
                            this.ReplaceText(sNewTxtUrlz_, new KZCoreSelection(selection.Row, foundLink.LinksInThis[2].Index), new KZCoreSelection(selection.Row, foundLink.LinksInThis[2].Index + foundLink.LinksInThis[2].Length), out bChanged, false);
                        }
                        if (foundLink.LinksInThis[1].Text != sNewTxtDplInUr_)
                        {
                            this.ReplaceText(sNewTxtDplInUr_, new KZCoreSelection(selection.Row, foundLink.LinksInThis[1].Index), new KZCoreSelection(selection.Row, foundLink.LinksInThis[1].Index + foundLink.LinksInThis[1].Length), out bChanged, false);
                        }
                    }
                    this.EndUndoGroup(DecodeText("", "\u0091ò:\u0097"));
                    return;
                }
            }
            else
            {
                // With no inline link and no new URL, there is nothing to replace.
                if (sNewTxtUrlz_ == null)
                {
                    return;
                }
                List<ListInList<UserText>> userTextFound = this.RuleTextLines.GetRuleText(selection.Row, true);
                if (userTextFound != null)
                {
                    foreach (var item in userTextFound)
                    {
                        foreach (UserText f in item)
                        {
                            foreach (var ff in f.GetTextRuns())
                            {
                                // Each matching link run gets its own undo group. Run positions
                                // are read before editing, so later runs in the loop use positions
                                // from before the earlier replacement.
                                if (ff.Start <= selection && ff.End >= selection && ff.Link != null)
                                {
                                    this.BeginUndoGroup(DecodeText("ÕëåðÂÉÔôÖ¨¦\u0095¯Ð", "¯¡\u0080µ\u0084ÞQt"), false);
                                    this.ReplaceText(sNewTxtUrlz_, ff.Start, ff.End, out bChanged, false);
                                    this.EndUndoGroup(DecodeText("h$8#7>\u0001'\u001B\u0017ëÆú§", "\u009E2Q\u0018µH"));

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether the span from userTextFoundStart to currentSelection can become a new
        /// link. It fails for an equal position that already holds a link, for different rows, for
        /// spans crossing into another UserText, for spans whose text contains IMAGE_EXT or
        /// LOCAL_HTML_VAL, and for spans touching an inline link.
        /// </summary>
        public bool IsSameSelection(KZCoreSelection userTextFoundStart, KZCoreSelection currentSelection)
        {

            if (userTextFoundStart == currentSelection)
            {
                string _linkVal, _linkUrl;
                KZCoreSelection _linkFrom, _linkTo;
                bool _bExtern;
                this.GetFullLink(userTextFoundStart, out _linkVal, out _linkUrl, out _linkFrom, out _linkTo, out _bExtern);
                if (_linkUrl != null)
                    return false;
            }
            if (userTextFoundStart.Row != currentSelection.Row)
                return false;

            // GetUserTextWithLink throws when no user text reaches a position, so this check can
            // throw instead of returning false.
            if (this.GetUserTextWithLink(userTextFoundStart).Index != this.GetUserTextWithLink(currentSelection).Index)
                return false;

            string _extensionUrl;
            _extensionUrl = Document.GetTextBetween(userTextFoundStart, currentSelection, false);

            if (_extensionUrl.Contains(IxlerioCommonD.IMAGE_EXT) || _extensionUrl.Contains(IxlerioCommonD.LOCAL_HTML_VAL))
                return false;
            bool _bIsSelSame = true;
            IxlerioCommonD.SplitSubString(Document.GetOriginalLine(userTextFoundStart.Row), new IxlerioCommonD.LinkFound((LinkParser.LinkItem item) =>
            {
                // There are three overlap cases: a link containing the start, a link containing
                // the end, or a link lying wholly inside the span. For example, a span 2 to 20 and
                // a link at Start 5 with Len 6 hits the third case, so the result is false.
                if ((item.Start <= userTextFoundStart.SubIndex && item.Start + item.Len >= userTextFoundStart.SubIndex) || (item.Start <= currentSelection.SubIndex && item.Start + item.Len >= currentSelection.SubIndex)
                    || (item.Start >= userTextFoundStart.SubIndex && item.Start + item.Len <= currentSelection.SubIndex))
                {
                    _bIsSelSame = false;
                }
            }));

            return _bIsSelSame;

        }

        /// <summary>
        /// Replaces the span with sText and sUrl wrapped in decoded delimiters, only after
        /// IsSameSelection accepts the span. Unlike the other overload, it opens no undo group
        /// here.
        /// </summary>
        public void ChangeUserLink(KZCoreSelection userTextFoundStart, KZCoreSelection currentSelection, string sText, string sUrl)
        {

            if (!this.IsSameSelection(userTextFoundStart, currentSelection))
                return;
            bool bChanged;
            this.ReplaceText(DecodeText("M", "") + sText + DecodeText("5G", "ôÏ\u009C\u0007@á*,0") + sUrl + DecodeText("\u0084", ""), userTextFoundStart, currentSelection, out bChanged, false);
        }


        /// <summary>
        /// Detaches every handler hooked to the wrapper, settings, selector and document, then
        /// releases this sheet and its rule text from SheetRegistry. For the standard events, a new
        /// delegate for the same method on this instance compares equal to the one subscribed, so
        /// -= removes it.
        /// </summary>
        public void Dispose()
        {
            this.Wrapper.Unsubscribe(new EventHandler(this.OnWrapperChanged));
            this.Wrapper.Unsubscribe(new EventHandler(this.OnWrapperScrolled));
            IxlerioSettings.Unsubscribe(new Action(this.OnSettingsChanged));
            IxlerioSelector.Unsubscribe(new Action(this.NotifyPageEdit));
            Document.KeyPressed -= new EventHandler<KeyCommandArgs>(this.OnDocumentKey);
            Document.KeyReleased -= new EventHandler<KeyCommandArgs>(this.OnDocumentKey);
            Document.KeyRepeated -= new EventHandler<KeyCommandArgs>(this.OnDocumentKey);
            Document.Changed -= new EventHandler(this.OnDocumentChanged);
            Document.SelectionChanged -= new EventHandler<SelectionChangedArgs>(this.OnDocumentSelectionChanged);
            this.Wrapper.MouseAction -= new EventHandler<WrapperMouseArgs>(this.OnWrapperMouse);
            SheetRegistry.Instance.Release(this, this.RuleTextLines);
        }

        /// <summary>
        /// GetCaretRect, GetPointInfo, GetLineRect and GetSelectionAt forward unchanged to _sheet.
        /// </summary>
        public SKRect GetCaretRect(KZCoreSelection position)
        {
            return _sheet.GetCaretRect(position);
        }

        public SKPoint GetPointInfo(KZCoreSelection position, out float fTop, out float fBottom, out float fLeft, out float fRight, out UserText userText)
        {
            return _sheet.GetPointInfo(position, out fTop, out fBottom, out fLeft, out fRight, out userText);
        }

        public SKRect GetLineRect(KZCoreSelection position)
        {
            return _sheet.GetLineRect(position);
        }

        public KZCoreSelection GetSelectionAt(float x, float y, bool bStrict)
        {
            return _sheet.GetSelectionAt(x, y, bStrict);
        }

        /// <summary>
        /// A static logger created once per type, with a decoded name.
        /// </summary>
        private static readonly ILogger CurrentLogger = NLogger.User(DecodeText("\n-57s2\u0002\u0017\u000E®ÌëïýðÂÔÝË", ""));

        /// <summary>
        /// Fixed groups of key commands; the field names sort them into down, up, right and page
        /// movement.
        /// </summary>
        private static readonly IxlerioBlitz[] _DownKeys = new IxlerioBlitz[]{ IxlerioBlitz.END, IxlerioBlitz.DOWN_ARROW, IxlerioBlitz.VK_ENTER, IxlerioBlitz.CTRL_END, IxlerioBlitz.CTRL_SHIFT_END, IxlerioBlitz.SET_CURSOR_POS };
        private static readonly IxlerioBlitz[] _UpKeys = new IxlerioBlitz[]{ IxlerioBlitz.HOME, IxlerioBlitz.ARROW_LEFT, IxlerioBlitz.ARROW_UP, IxlerioBlitz.CTRL_SHIFT_HOME, IxlerioBlitz.CTRL_ARROW_LEFT, IxlerioBlitz.CTRL_HOME };
        private static readonly IxlerioBlitz[] _RightKeys = new IxlerioBlitz[]{ IxlerioBlitz.CTRL_ARROW_RIGHT, IxlerioBlitz.ARROW_RIGHT
            , IxlerioBlitz.CTRL_PAGEDOWN };
        private static readonly IxlerioBlitz[] _PageKeys = new IxlerioBlitz[]{ IxlerioBlitz.PAGEUP, IxlerioBlitz.PAGEDOWN, IxlerioBlitz.CTRL_PAGEUP };

        /// <summary>
        /// Pairs a SheetItem with a processed flag that starts false. Item can only be set in the
        /// constructor, while IsProcessed can be changed by the enclosing class.
        /// </summary>
        private class SheetItemState
        {
            internal SheetItem Item { get; private set; }
            internal bool IsProcessed { get; set; }

            internal SheetItemState(SheetItem item)
            {
                Item = item;
                IsProcessed = false;
            }
        }
    }
}
