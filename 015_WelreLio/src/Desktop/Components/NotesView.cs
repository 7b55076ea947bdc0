/*
 * Handles input for the notes view. It covers keys pressed on a note preview, clicks and
 * activations of links in the text, context menus placed relative to the link context, and moving
 * a selection into a new child thought. The keyboard and link-click paths clear the navigation
 * menu on ____xx__xxxx__xxx___x_ and parse preview text into a NoteLinks.NoteIdentitifier held in
 * _xxx_x__xx_xx_x_xxxxx__x. They then publish Shell events that carry only an EventOrigin, so no
 * entry data travels inside the event itself. Anniversary actions also pin the date-and-id on
 * NavigationMenuCategoryHandle before publishing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio.Sys.Diagnostics;
using Ixlerio;
using Ixlerio.Interface;
using Xwt;
using WelreLio.Client.Model;
using WelreLio.Database;
using WelreLio.Sys;

namespace WelreLio.Desktop.Components
{
    public partial class NotesView : VBox, IIxlerioNotesEditor
    {
        #region Behaviours
        /// <summary>
        /// Works in three stages. Return or KeypadEnter first navigates _xx_x__x_x__x_xxx_xxxx__
        /// when it is set. Then, if ____x_____x_____ holds text, BackSpace or Delete removes the
        /// entry, Space pastes it and Return or KeypadEnter opens it. Any key still unhandled goes
        /// to KeyPressed. When both fields are set, Return does the navigation and also calls
        /// OpenEntry. Nothing happens when no base key event args are obtained.
        /// </summary>
        private void NotePreviewKeyDown(object sender, IxlerioKeyEventArgs eKeyEventArgs)
        {
            KeyEventArgs eBaseKeyEventArgs = Desktop.GetE_BaseEventArgs(eKeyEventArgs);
            if (eBaseKeyEventArgs != null)
            {
                if (_xx_x__x_x__x_xxx_xxxx__ != null)
                {
                    if (eBaseKeyEventArgs.Key == Key.Return || eBaseKeyEventArgs.Key == Key.KeypadEnter)
                    {
                        _xx_x__x_x__x_xxx_xxxx__.NavigateTo(_xxx__xx_xxxx_xxxxxxx_xx, 1, false);
                        eKeyEventArgs.Handled = true;
                    }
                }

                string sText = ____x_____x_____;
                if (!string.IsNullOrEmpty(sText))
                {
                    switch (eBaseKeyEventArgs.Key)
                    {
                        case Key.BackSpace:
                        case Key.Delete:
                            RemoveEntry(sText);
                            eKeyEventArgs.Handled = true;
                            break;
                        case Key.Space:
                            // Wraps the preview text in a selection that carries the current
                            // selection's style and hands it to Paste.
                            IxlerioSelection _Selection = new IxlerioSelection(sText, -1, -1, _x__x___x___xx_xx_xx_.CurrentSelection.Style, false);
                            Paste(sender, _Selection);
                            eKeyEventArgs.Handled = true;
                            break;
                        case Key.Return:
                        case Key.KeypadEnter:
                            OpenEntry(sText);
                            eKeyEventArgs.Handled = true;
                            break;
                    }
                }

                // Only keys that none of the branches above consumed reach KeyPressed. The
                // subscriber's Handled value is copied back so the caller sees whether it was
                // consumed.
                if (!eKeyEventArgs.Handled)
                {
                    KeyPressed?.Invoke(this, eBaseKeyEventArgs);
                    eKeyEventArgs.Handled = eBaseKeyEventArgs.Handled;
                }
            }
        }

        /// <summary>
        /// Parses the preview text into the shared identifier, asks for confirmation and publishes
        /// a removal event for a date or an anniversary. A missing date or date-and-id, or a
        /// declined dialog, ends the method without publishing anything. Any other type throws with
        /// the type name appended to the message.
        /// </summary>
        private void RemoveEntry(string p)
        {
            ____xx__xxxx__xxx___x_._NavigationMenu = null;

            _xxx_x__xx_xx_x_xxxxx__x = new NoteLinks.NoteIdentitifier(p);

            switch (_xxx_x__xx_xx_x_xxxxx__x._Type)
            {
                case NoteLinks.TypeEnum.Date:
                    if (_xxx_x__xx_xx_x_xxxxx__x._Date.HasValue)
                    {
                        JournalFilterEntity day = _xxxxxxxx__x__xx__xx_x_.GetJournalFilter(_xxx_x__xx_xx_x_xxxxx__x._Date.Value);
                        string sCaption = Localization.GetText(SafeString("ÛÏÌØÔ¥ç\u0094²²\u0080\u0098\u0096»v}qtvHI]No\u001C&\"1\u0001", "ÂXO5+bµ~K\u0001:\u0087\\\u000B"), 0, false);
                        string sMessage = Localization.GetText(SafeString("J|}OEV\u0016{#!1/\u0007(\u0004\u0003\u001FæäþÿÏÜ\u0081ûØ·¸³¾\u0085", "³Öl\u0017^X\u0084\u00AD"), new string[] { day.NameForSearch });
                        string sOk = Localization.GetText(SafeString("ñÏµ¼\u00A0¸ó«\u00A0", "gðY\u0002\u0013"), 0, false);
                        // MessageDialog.Ask returns the text of the chosen button, so only a match
                        // with sOk publishes the removal.
                        if (MessageDialog.Ask(sCaption, sMessage, new string[] { sOk, Localization.GetText(SafeString("", "%\u0017ÑÍhÙ \r/"), 0, false) }) == sOk)
                        {
                            Shell.GetEvent<Events.RemoveJournalEntryEvent>().Publish(new EventOrigin(EventSources.NotesView));
                            return;
                        }
                    }
                    break;
                case NoteLinks.TypeEnum.Anniversary:
                    if (_xxx_x__xx_xx_x_xxxxx__x._DateAndId.HasValue)
                    {
                        CalendarEventEntity eEvent = _xxxxxxxx__x__xx__xx_x_.GetAnniversary(_xxx_x__xx_xx_x_xxxxx__x._DateAndId.Value).CalendarEvent;
                        string sCaption = Localization.GetText(SafeString("", "o\u008Ah5àÜ\u0007Ú+"), 0, false);
                        string sMessage = Localization.GetText(SafeString("", "ô`¶Ç\u0083¨"), new string[] { eEvent.NameForSearch });
                        string sOk = Localization.GetText(SafeString("\u0003=;\"2\nE=2", ""), 0, false);
                        if (MessageDialog.Ask(sCaption, sMessage, new string[] { sOk, Localization.GetText(SafeString("ÍãéÐÄÜ\u0097\u0083¦\u00A0¶¹\u008F", "$¿\u0002©"), 0, false) }) == sOk)
                        {
                            // The date-and-id is pinned before the event is published, so it is
                            // already in place when the event is raised.
                            NavigationMenuCategoryHandle._PinnedDateAndId = _xxx_x__xx_xx_x_xxxxx__x._DateAndId;
                            Shell.GetEvent<Events.RemoveAnniversaryEvent>().Publish(new EventOrigin(EventSources.NotesView));
                            return;
                        }
                    }
                    break;
                default:
                    throw new Exception(SafeString("Zxx\\[WZ4\"*u\u0012\u000C\u001E\u0014\u000B*ïÎûöÏÈÞÓ\u0084å", "´B\u0091\u0086\\Þ5cv")
                        + string.Format("{0}", _xxx_x__xx_xx_x_xxxxx__x._Type));
            }
        }

        /// <summary>
        /// Parses the same way as RemoveEntry but asks for no confirmation. Dates publish
        /// OpenJournalEntryEvent. Anniversaries pin the date-and-id first and publish
        /// OpenAnniversaryEvent. Other types throw.
        /// </summary>
        private void OpenEntry(string p)
        {
            ____xx__xxxx__xxx___x_._NavigationMenu = null;
            _xxx_x__xx_xx_x_xxxxx__x = new NoteLinks.NoteIdentitifier(p);

            switch (_xxx_x__xx_xx_x_xxxxx__x._Type)
            {
                case NoteLinks.TypeEnum.Date:
                    Shell.GetEvent<Events.OpenJournalEntryEvent>().Publish(new EventOrigin(EventSources.NotesView));
                    return;
                case NoteLinks.TypeEnum.Anniversary:
                    NavigationMenuCategoryHandle._PinnedDateAndId = _xxx_x__xx_xx_x_xxxxx__x._DateAndId;
                    Shell.GetEvent<Events.OpenAnniversaryEvent>().Publish(new EventOrigin(EventSources.NotesView));
                    return;
                default:
                    throw new Exception(SafeString("MqCUD^!=53~+\u0003\u0007\u001FòÝæÕòÉÆÓ×¤ýî", "")
                        + string.Format("{0}", _xxx_x__xx_xx_x_xxxxx__x._Type));
            }
        }

        void ZoomScaleFactorChanged(object sender, IxlerioZoomEventArgs e)
        {
            // Zoom changes accumulate by multiplication. For example, steps of 1.25 and then 0.8
            // give 1.25 × 0.8 = 1.0, which returns the field to its earlier value.
            _x_xxxxxxxxx__x___xxxxx_ *= e.ZoomScaleFactor;
        }

        /// <summary>
        /// Looks up the view ids of the link's source start and target start and compares them with
        /// the stored view ids. Entering the view in __x_x__x_xx_xxxx__x_ or __xxxxxx_____x_x from
        /// a different view calls the matching Leave method. Some source and target pairs then
        /// reopen _LinkAnchor at _LinkLocation.
        /// </summary>
        void IxlerioLinkClicked(object sender, IxlerioLink ixlerioLink)
        {
            Guid targetViewId = __x__xx_______xx___x_xx.GetViewId(ixlerioLink.Target.Start);
            Guid sourceViewId = __x__xx_______xx___x_xx.GetViewId(ixlerioLink.Source.Start);
            if (targetViewId == __x_x__x_xx_xxxx__x_ && sourceViewId != __x_x__x_xx_xxxx__x_)
            {
                LeaveNoteView();
            }

            if (targetViewId == __xxxxxx_____x_x && sourceViewId != __xxxxxx_____x_x)
            {
                LeaveTextView();
            }

            // Going from __x_x__x_xx_xxxx__x_ to any of the three ids passes true. The pairs in
            // the else branch pass false. All other combinations open nothing.
            if ((targetViewId == ____x_xx___xxxx_____xxxx || targetViewId == ___xx_x_x_xx__xxxx_xxx_x || targetViewId == __xxxxxx_____x_x) && sourceViewId == __x_x__x_xx_xxxx__x_)
            {
                __x__xxx_x__xx_xxxx____x.Open(_LinkAnchor, _LinkLocation, true);
            }
            else if ((targetViewId == __xxxxxx_____x_x && (sourceViewId == ____x_xx___xxxx_____xxxx || sourceViewId == ___xx_x_x_xx__xxxx_xxx_x))
                || (targetViewId == __x_x__x_xx_xxxx__x_ && (sourceViewId == ___xx_x_x_xx__xxxx_xxx_x || sourceViewId == ____x_xx___xxxx_____xxxx)))
            {
                __x__xxx_x__xx_xxxx____x.Open(_LinkAnchor, _LinkLocation, false);
            }

            // Runs on every click. The shared identifier is rebuilt only when the source text
            // starts with PreviewPrefix, and the source start is recorded as _Origin. Otherwise it
            // is set to null, so it never refers to an earlier click.
            _____xxx_xx_xx__x_x_x__x = null;
            bool bFound = false;
            string sText;
            if (__x__xx_______xx___x_xx.TryGetText(ixlerioLink.Source, out sText) && sText.StartsWith(NoteLinks.NoteIdentitifier.PreviewPrefix))
            {
                ____xx__xxxx__xxx___x_._NavigationMenu = null;
                _xxx_x__xx_xx_x_xxxxx__x = new NoteLinks.NoteIdentitifier(sText)
                {
                    _Origin = ixlerioLink.Source.Start
                };
                bFound = true;
            }

            if (!bFound)
            {
                _xxx_x__xx_xx_x_xxxxx__x = null;
            }
        }

        /// <summary>
        /// Only activations whose Kind is 2 are examined. The URL must start with the local base
        /// URL or the WebLinks default base URL, each followed by a SafeString value. The text
        /// after that prefix, up to a terminating marker, is parsed as a Guid and passed to
        /// ShowNote. A missing marker, an id that fails to parse or an unknown prefix each log an
        /// error with the URL and leave Handled false.
        /// </summary>
        void IxlerioLinkActivated(object sender, IxlerioLinkEventArgs ixlerioLinkEventArgs)
        {
            if (ixlerioLinkEventArgs.Kind == 2)
            {
                string sLocalPrefix = _x__x___x___xx_xx_xx_.BaseUrl + SafeString("ß", "");
                string sWebPrefix = WebLinks.Defaults.BaseUrl + SafeString("Æ", "ñìÑ9wU\u008E_§");
                if (ixlerioLinkEventArgs.Url.StartsWith(sLocalPrefix) || ixlerioLinkEventArgs.Url.StartsWith(sWebPrefix))
                {
                    // If both prefixes match, the local prefix length is used because it is tested
                    // first.
                    int nPrefixLength = ixlerioLinkEventArgs.Url.StartsWith(sLocalPrefix) ? sLocalPrefix.Length : sWebPrefix.Length;
                    string sId = ixlerioLinkEventArgs.Url.Substring(nPrefixLength);
                    int nEnd = sId.IndexOf(SafeString("ÿ", ""));
                    if (nEnd != -1)
                    {
                        // Remove(nEnd) keeps only the characters before the marker. For example,
                        // with the marker at index 36, the 36-character Guid text remains for
                        // TryParse.
                        sId = sId.Remove(nEnd);
                        Guid noteId;
                        if (Guid.TryParse(sId, out noteId))
                        {
                            ixlerioLinkEventArgs.Handled = true;
                            ____xx__xxxx__xxx___x_.ShowNote(noteId);
                            return;
                        }

                        _x_x__xx__xx__xx_x____xx.Error(LogMessage.Format(SafeString("\\@ACSYd?=y\u0010\u0006\u001C\u0006\u0019£ëõüíÃÞÇ\u0081â", "y»Þ\u0006") + ixlerioLinkEventArgs.Url, Array.Empty<object>()), 749);
                        return;
                    }

                    _x_x__xx__xx__xx_x____xx.Error(LogMessage.Format(SafeString("\f!<%4\n\fR\u0010íæéð¼ÆÒÅÝÑµ¤»µØÉ", " Ùcã\u0014") + ixlerioLinkEventArgs.Url, Array.Empty<object>()), 752);
                    return;
                }

                _x_x__xx__xx__xx_x____xx.Error(LogMessage.Format(SafeString("#\u0013áóâüÃÓËÑ\u009Cª§°¿ºÆ\u0081\u009B\u0098b~xwq\u001C\r", "") + ixlerioLinkEventArgs.Url, Array.Empty<object>()), 755);
            }
        }

        /// <summary>
        /// Converts menu coordinates by adding the origin of _LinkContext.ParentBounds and
        /// subtracting __xx_x_x____xx_x___xxxxx.VerticalOffset. For example, x=10 and y=50 with
        /// bounds at (100,200) and an offset of 30 become (110,220). Only the Items and Link kinds
        /// pass items, which are null by default. Unknown kinds show nothing.
        /// </summary>
        void ContextMenuOpen(MenuKind kind, double x, double y, List<MenuItem> items = null)
        {
            Rectangle parentBounds = _LinkContext.ParentBounds;
            x += parentBounds.X;
            y += parentBounds.Y;
            y -= __xx_x_x____xx_x___xxxxx.VerticalOffset;
            switch (kind)
            {
                case MenuKind.Items:
                    Shell.ShowItemsMenu(_LinkContext.Parent, x, y, items);
                    return;
                case MenuKind.Thought:
                    Shell.ShowThoughtMenu(_LinkContext.Parent, x, y);
                    return;
                case MenuKind.Link:
                    Shell.ShowLinkMenu(_LinkContext.Parent, x, y, items);
                    return;
                case MenuKind.Note:
                    Shell.ShowNoteMenu(_LinkContext.Parent, x, y);
                    return;
                case MenuKind.Attachment:
                    Shell.ShowAttachmentMenu(_LinkContext.Parent, x, y);
                    return;
                case MenuKind.Selection:
                    Shell.ShowSelectionMenu(_LinkContext.Parent, x, y);
                    return;
                default:
                    return;
            }
        }
        #endregion

        /// <summary>
        /// Returns false in read-only mode. Otherwise it widens the current selection to whole
        /// paragraphs and returns true at the first line that contains a non-whitespace character.
        /// </summary>
        internal bool HasSelectedText()
        {
            if (__x__xx_______xx___x_xx.IsReadOnly)
            {
                return false;
            }

            int nStartParagraph = _x__x___x___xx_xx_xx_.CurrentSelection.Start.Index;
            int nEndParagraph = _x__x___x___xx_xx_xx_.CurrentSelection.End.Index;
            IxlerioTextPosition from = new IxlerioTextPosition(nStartParagraph, 0);
            // For example, a selection across paragraphs 2 to 4, where paragraph 4 is 12
            // characters long, yields the range (2,0) to (4,12).
            IxlerioTextPosition to = new IxlerioTextPosition(nEndParagraph, __x__xx_______xx___x_xx.GetParagraphText(nEndParagraph).Length);
            foreach (string sLine in __x__xx_______xx___x_xx.GetText(from, to, true).Split(new char[] { '\n' }))
            {
                if (!string.IsNullOrWhiteSpace(sLine))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first non-whitespace line becomes the title. Blank lines right after it are skipped,
        /// and every later line, including inner blank lines, is appended with a SafeString
        /// separator to form the note body. For the lines "", "Title", "", "a", "", "b", the title
        /// is "Title" and the body holds "a", "", "b". A selection with no non-whitespace text
        /// creates nothing.
        /// </summary>
        internal void ExtractThought(IxlerioTextPosition from, IxlerioTextPosition to, string sSelectedText)
        {
            string[] lines = sSelectedText.Split(new char[] { '\n' });
            string sTitle = null;
            StringBuilder sbNote = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(lines[i]))
                {
                    sTitle = lines[i];
                    bool bBodyStarted = false;
                    // The inner loop consumes the rest of the array, so the break only ends the
                    // outer loop once a title has been found.
                    for (i++; i < lines.Length; i++)
                    {
                        if (!bBodyStarted && !string.IsNullOrWhiteSpace(lines[i]))
                        {
                            bBodyStarted = true;
                        }
                        if (bBodyStarted)
                        {
                            sbNote.Append(string.Concat(lines[i], SafeString("µ", "\u0010n\u008C´")));
                        }
                    }
                    break;
                }
            }

            if (sTitle == null)
            {
                return;
            }

            // The title is reduced to plain text for the name, and the thought is created as a
            // child of _x_x_x__x______x__x__xxx.
            string sName = IxlerioText.ToPlainText(sTitle, false, false);
            var result = _xxxxxxxx__x__xx__xx_x_.CreateThought(_x_x_x__x______x__x__xxx, ThoughtKind.Normal, sName, ThoughtRelation.Child, null, false, false, false);
            bool bChanged = false;
            // Only on success is the Markdown note stored and the source range deleted, in that
            // order, so a failed creation leaves the text untouched. The thought is activated only
            // when ActivateExtractedThought is set and SpansSelection holds for the current
            // selection's start and end.
            if (result.IsSuccess())
            {
                var thought = result.Thoughts[0];
                _xxxxxxxx__x__xx__xx_x_.SetNote(thought.Id, NoteFormat.Markdown, sbNote.ToString(), false, ChangeSource.Local);
                _x__x___x___xx_xx_xx_.Editor.DeleteRange(from, to, _x__x___x___xx_xx_xx_.CurrentSelection, ref bChanged, false);
                if (DesktopOptions.ActivateExtractedThought && _x__x___x___xx_xx_xx_.SpansSelection(_x__x___x___xx_xx_xx_.CurrentSelection.Start, _x__x___x___xx_xx_xx_.CurrentSelection.End))
                {
                    ActivateThought(thought, true);
                }
            }
        }
    }
}
