/*
 * Handles the notes editor's link workflows: choosing a link target topic, finding where a topic's
 * link sits on screen, inserting a linked note line, and opening a dialog that links, creates or
 * inserts a topic. SelectLinkTarget is the shared step. It resolves a topic and, when several
 * search results carry that topic's exact name, shows a popup list and reports the chosen id
 * through a callback. Otherwise it reports the id at once. InsertLinkedNote and ShowLinkDialog
 * both stop with a two-part message when the check on the current position fails. ShowLinkDialog
 * saves the editor context first and restores it when its window raises its closing-side event.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    using System;
    using Ixlerio._x___x_x____x___x____x__;
    using Ixlerio.___xx_x_xx_x_x____xxx;
    using Ixlerio._x_x_xx__x__x_xxxxx___;
    using Ixlerio.___xx_x_xx_x_x____xxx.____xxx_x__x__x_x_xx____;
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
    using Ixlerio._xxx_x_x____xx_x;
    using System.Linq;
    using System.Collections.Generic;
    using Ixlerio._x_x__x_x_x_x__x____;
    using Ixlerio.___xx_x_xx_x_x____xxx.____xxx;
    using Ixlerio.___xx_x_xx_x_x____xxx.____xxx.___xxxx_;
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x___x_xx__x_x_x_;
    using Ixlerio.___xx_x_xx_x_x____xxx.__xx_x;
    using WelreLio._xx_xx_x__xx______x____x._x_xxxx__x_x_x_x_xx__xx;
    using WelreLio._xx_xx_x__xx______x____x;
    using Ixlerio.___xx_x_xx_x_x____xxx.____xxx.____x_xx_xxx_xxxxx_;
    using WelreLio.___x_xxx_x__x_x_____xxx;
    using Ixlerio.___xx_x_xx_x_x____xxx.__xx_x.___xx_x;
    using Xwt;

    public partial class _xxxx_xx____x_xx__xx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// The callback may run right away or later from the popup's event, so callers must not
        /// rely on it having run when this method returns. It is never run when the topic does not
        /// resolve.
        /// </summary>
        internal void SelectLinkTarget(Action<Guid> onSelected)
        {
            Guid topicId;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx nodePosition;
            // A stored node, when present, takes priority over the node looked up from the editor,
            // for both the topic id and the position used to place the popup.
            if (_xx____x__xxxx____xx___ == null)
            {
                var node = _xxxxx_x__x__xxx_xxx_x_x.____x__xxxxx____x_x(__xxx_x_x_xx_xxxx____);
                topicId = (Guid)node._____xx__x_____x__xxxx__;
                nodePosition = node._xx_x__x___xx_____xxx__;
            }
            else
            {
                topicId = (Guid)_xx____x__xxxx____xx___._____xx__x_____x__xxxx__;
                nodePosition = _xx____x__xxxx____xx___._xx_x__x___xx_____xxx__;
            }
            // When the lookup yields no topic, nothing below runs and onSelected is never invoked.
            __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx topic = ___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx(topicId).Thought;
            int minWidth = 250;
            int linkTitleLength2 = _xxxxxx_xxxxxx___x_x__x;
            if (topic != null)
            {
                // The search uses a title cut to the configured length. With a limit of 10, a
                // 25-character name is searched by its first 10 characters through Remove(10),
                // while shorter names pass unchanged.
                string title = topic._xx___x_xx_xxx__xxx_xx__.Length > linkTitleLength2 ? topic._xx___x_xx_xxx__xxx_xx__.Remove(linkTitleLength2) : topic._xx___x_xx_xxx__xxx_xx__;
                var results = ___x__x_x_xxxxxxxx_x__xx.___x_xxx___x_xxxx___x__x(title, _x_xxxx__x__xxx_xx_xx_x.Name);
                // Filtering compares against the full, uncut name with ordinal string equality.
                // Only results whose searchable name matches exactly and case-sensitively count as
                // ambiguous.
                List<_xx___xxxx_xxx_x___xx_x> matches = results.Where(result => result.___x___xx_x__xx__xx_xxx_.NameForSearch == topic._xx___x_xx_xxx__xxx_xx__).ToList();
                // With zero or one exact match there is nothing to choose, so the resolved topic
                // id is reported directly. Only two or more matches open the popup.
                if (matches.Count > 1)
                {
                    Rectangle rect;
                    rect = new Rectangle();
                    // The popup is anchored at the point computed from the resolved node position,
                    // not at the caret.
                    rect.Location = __x_x__x__x____x__x___xx(nodePosition, false);
                    // Find returns the first match whose length equals the maximum, so
                    // longestLength is simply the greatest length among the matches.
                    int longestLength = matches.Find(match => match.___xxx__xxxxx_xxx__.Length == matches.Max(other => other.___xxx__xxxxx_xxx__.Length)).___xxx__xxxxx_xxx__.Length;
                    // The width starts at 250 and only grows. Longest 100 gives 250, longest 300
                    // gives 300, and with a screen width of 1920 a longest of 2000 is capped to
                    // 1920.
                    rect.Width = minWidth;
                    if (longestLength > minWidth)
                    {
                        rect.Width = longestLength <= __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Width ? longestLength : __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Width;
                    }
                    // The popup is kept in a field so the handlers below can dispose it, and the
                    // Disposed handler resets the field.
                    _x_xx___x__x___xx__xx_ = new _xx_xx_xx_x_xxx__x___x__(this, this, false, rect, ParentWindow, ___x__x_x_xxxxxxxx_x__xx, null, true);
                    _x_xx___x__x___xx__xx_._____xx_x_x___xxxx___xxx(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Screen);
                    List<_x_x_xx_x__xxx__xxx_x__> items = new List<_x_x_xx_x__xxx__xxx_x__>();
                    items.AddRange(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx_x____x_x_x_____xx._xxx_xx__xxxx__xxxxxxxxx(matches, false));
                    _x_xx___x__x___xx__xx_.__xxxx_x__xxxxx__xx__x__(items);
                    // The chosen item is always stored in a field. The callback fires and the
                    // popup closes only when the item wraps a topic of the expected type and the
                    // event count is above zero. Otherwise the popup stays open.
                    _x_xx___x__x___xx__xx_.__xx_xx__xx__x__xx_x____ += (sender, e) =>
                    {
                        ___xx_x___xx_x__xxxx___x = e._x_x_x_______xxxx___;
                        if (e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x is __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx && e.___xxxx_xx_xxxx___x > 0)
                        {
                            Guid id = ((__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x as __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)).Id;
                            onSelected.Invoke(id);
                            _x_xx___x__x___xx__xx_.Dispose();
                        }
                    };
                    // Clearing the field on disposal means a later check sees no live popup,
                    // whether it closed by selection or by other means.
                    _x_xx___x__x___xx__xx_.Disposed += (sender, e) =>
                    {
                        _x_xx___x__x___xx__xx_ = null;
                    };
                }
                else
                {
                    onSelected.Invoke(topicId);
                }
            }
        }

        /// <summary>
        /// This returns null when either flag is off, when the topic id text is not found in the
        /// scanned range, or when the conversion itself yields no point.
        /// </summary>
        internal Nullable<Point> GetTopicLinkLocation(Guid topicId)
        {
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_xxx_x_x_xx__x___x_ && __xxxxx_x__xx_xxx_xx____._x_____x_x_x_x_xxx_x_)
            {
                Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx begin, end;
                // The range limits the search for the id text to the begin and end positions
                // computed here.
                _xxxxxx_x____x_x__xx._xxxx_x____xxxx__x__x_(____xx_xx__x__x_xx___x, false, out begin, out end);
                Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx contentSpan = _xxxxxx_x____x_x__xx.____x_xx___x__xx_x_xxx_(topicId.ToString(), begin, end);
                if (contentSpan == Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
                {
                    return null;
                }
                // Searches backwards in the span's line from the span's column, to move the start
                // to the nearest preceding link marker.
                int linkStart = _xxxxxx_x____x_x__xx.__x__x_____x_x_xx___xxx(contentSpan.__x_x_xxx_x_xxxxx__x_xx).LastIndexOf(""/*~~*/, contentSpan.__x__x___xxx_x_____xxx_);
                // When no marker is found, a formatted message with the topic id is passed along
                // with the number shown. The span keeps its original start, so a point is still
                // returned.
                if (linkStart == -1)
                {
                    _x__xxx__x__xx_x._____xx___xx_x_x_xx_x_x_(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__($""/*~~*/ + $"{topicId}", Array.Empty<object>()), 2295);
                }
                else
                {
                    // The new span keeps the same line and starts at the found column.
                    contentSpan = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(contentSpan.__x_x_xxx_x_xxxxx__x_xx, linkStart);
                }
                return __x_x__x__x____x__x___xx(contentSpan, true);
            }
            return null;
        }

        /// <summary>
        /// The target is chosen through SelectLinkTarget, so the insertion may happen later, after
        /// a popup choice.
        /// </summary>
        internal void InsertLinkedNote()
        {
            var selectedNoteNode = _xxxxx_x__x__xxx_xxx_x_x.____x__xxxxx____x_x(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
            // With no node at the current position, the only action is to hand off a stored object
            // when its state is Selected. Either way nothing is inserted.
            if (selectedNoteNode == null)
            {
                if (__x_x_x_x_x___x__xxxxx_ != null && __x_x_x_x_x___x__xxxxx_.____x_x_____xx__x_x____x == __x_xx__xx__x_x_xxxxx___.___x_xx_x__xx__xx_xx_x_x.Selected)
                {
                    __xxx__xxx_x_x__xxx_xx_x(__x_x_x_x_x___x__xxxxx_);
                }
                return;
            }
            if (!_xxxxx_x__x__xxx_xxx_x_x._____x_______x_______x_(selectedNoteNode._xx_x__x___xx_____xxx__, selectedNoteNode._x__xxx__x___x_x_x______))
            {
                string fileNotFound = _x___xx__x_____x__xxxxxx.GetText(""/*~~*/, 0, false), expemt = _x___xx__x_____x__xxxxxx.GetText($""/*~~*/, 1, false);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(fileNotFound, expemt);
                return;
            }
            // selectedNoteNode is captured by the lambda, so the insertion uses the position from
            // the moment the command ran, even if the popup answers later.
            SelectLinkTarget(targetId =>
            {
                string fileName = _xxxxxx_x____x_x__xx._____xx_xxxx_x_x__xx__xx(selectedNoteNode._xx_x__x___xx_____xxx__, selectedNoteNode._x__xxx__x___x_x_x______, false);
                var targetTopic = ___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx(targetId).Thought;
                string content = _xxx_x__xxxx_x__xxxx_x_(targetTopic);
                bool inserted;
                // The inserted line is built from the line text at the node position and the
                // target topic's derived content, then placed at that same position.
                _xxxxx_x__x__xxx_xxx_x_x._xx__xxxx___xx_xxx_x_x(""/*~~*/ + fileName + $""/*~~*//*~~*/ + content + $""/*~~*/, selectedNoteNode._xx_x__x___xx_____xxx__, selectedNoteNode._x__xxx__x___x_x_x______, out inserted, false);
            });
        }

        /// <summary>
        /// This runs only when the value read for the current line equals the stored field. An
        /// existing link under the caret is passed to another handler instead of opening the
        /// dialog.
        /// </summary>
        internal void ShowLinkDialog()
        {
            if (_xxxxxx_x____x_x__xx.__xxx__xxxxx_x__x_xxxxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx) != _xxx____x_____x__x__xx__)
            {
                return;
            }
            string link, linkText;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx contentSpan;
            bool linkFlag;
            _xxxxx_x__x__xxx_xxx_x_x.____x___x__xxx_xxxxx_x__(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, out linkText, out link, out contentSpan, out linkFlag);
            if (link != null)
            {
                _xx__xx__xx__xx__xx_x___(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                return;
            }
            Ixlerio._x___x_x____x___x____x__._xx_x____x__xx___xxx__ linkedNode = null;
            bool autoSelectWord = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.____x__x_xx_xxx_xxx_____;
            // When nothing is selected and the auto-select setting is on, a node at the caret is
            // kept only if its topic still resolves. Otherwise linkedNode returns to null, so the
            // prefill below falls back to text.
            if (!_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ && autoSelectWord)
            {
                linkedNode = _xxxxx_x__x__xxx_xxx_x_x.____x__xxxxx____x_x(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                if (linkedNode != null)
                {
                    if (___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx((Guid)linkedNode._____xx__x_____x__xxxx__).Thought == null)
                    {
                        linkedNode = null;
                    }
                    else
                    {
                        _xxxxx_x__x__xxx_xxx_x_x.__xxxx___xx_x_xx_xxxx_x_(linkedNode._xx_x__x___xx_____xxx__, linkedNode._x__xxx__x___x_x_x______, false);
                    }
                }
            }
            string selectedText = "", lineText = "";
            // The context is captured before the word auto-select changes the selection, so the
            // window's closing-side handler can restore the original state.
            var savedContext = _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx;
            // hasSelection records the state before auto-select. The handler later reads the live
            // selection separately, which may differ.
            bool hasSelection = _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_;
            if (!hasSelection && autoSelectWord)
            {
                _xxxxx_x__x__xxx_xxx_x_x.__x_x___x_xxx_xxx___x__x(true, true);
            }
            _xxxxx_x__x__xxx_xxx_x_x.__x__x_xxxx__xxxx__xxxx_();
            selectedText = _xxxxx_x__x__xxx_xxx_x_x.__xx_xxx__xx___xx_xx_x._xxxxx_x______xxx___x_x_(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx, false);
            lineText = _xxxxxx_x____x_x__xx._____xx_xxxx_x_x__xx__xx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false);
            if (!_xxxxx_x__x__xxx_xxx_x_x._____x_______x_______x_(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____))
            {
                string fileNotFound = _x___xx__x_____x__xxxxxx.GetText(""/*~~*/, 0, false), expemt = _x___xx__x_____x__xxxxxx.GetText($""/*~~*/, 1, false);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(fileNotFound, expemt);
                return;
            }
            {
                _x_x__xx_x_x_x_xxx_xx__ calendarWindow_ = new _x_x__xx_x_x_x_xxx_xx__(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__, true, true, true);
                calendarWindow_._xx___x___x_xxxx__x_x_x(__x_x__x__x____x__x___xx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, false));
                // Task-list lines get no text prefill and no task-list markdown in the inserted
                // link.
                bool inTaskList = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__xx__x__xx_xxxx_xxxx(lineText);
                // Prefill priority is the linked topic's name first, then non-empty selected text
                // outside a task list. With neither, the window opens empty.
                if (linkedNode != null)
                {
                    var linkedTopic = ___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx((Guid)linkedNode._____xx__x_____x__xxxx__).Thought;
                    calendarWindow_._x____x_xx___xx__x_____x.__x_x_____xx__xx_xx_xxx_ = linkedTopic._xx___x_xx_xxx__xxx_xx__;
                    calendarWindow_._x____x_xx___xx__x_____x._x_xxxxxxxx__xx____x_x_();
                }
                else if (selectedText != "" && !inTaskList)
                {
                    calendarWindow_._x____x_xx___xx__x_____x.__x_x_____xx__xx_xx_xxx_ = selectedText;
                    // A real selection takes one prefill call. Auto-selected text takes the other
                    // call with DocumentEnd.
                    if (hasSelection)
                    {
                        calendarWindow_._x____x_xx___xx__x_____x._x_xxxxxxxx__xx____x_x_();
                    }
                    else
                    {
                        calendarWindow_._x____x_xx___xx__x_____x.__xxx________xx_xx_x___x._xx_x_xxx_x_x_xxxx__x___(Ixlerio._x_xxx___x___x_x_x_xx_x_.DocumentEnd, false, true);
                    }
                }
                calendarWindow_._x_xxx_x_xxx___x_x__xxx_ += (sender, args) =>
                {
                    // Task-list markdown is added only when the user had no selection and the line
                    // is not already in a task list.
                    bool includeTasklistMarkdown = !hasSelection && !inTaskList;
                    // Exactly one chosen item links that topic. Any other count falls through to
                    // creating a topic from the entered name, or else to inserting the entered
                    // text.
                    if (calendarWindow_._xx_x_xx__x__x_x_x_.Count == 1)
                    {
                        var selectedTopic = ___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx(calendarWindow_._xx_x_xx__x__x_x_x_[0]._______x_xxx_x_x_x_x_xx_).Thought;
                        _xx_xx_____x__xxxxx_xxx_(selectedTopic, includeTasklistMarkdown);
                    }
                    else
                    {
                        if (calendarWindow_._x___xx_x___xxxxxxxx_xxx != null)
                        {
                            // The new topic is created as a child of the current topic using the
                            // configured settings. Only its first created topic is linked, and
                            // nothing is inserted if the creation yields none.
                            var created = ___x__x_x_xxxxxxxx_x__xx.____xxxxx__x_x_x_xx__x_x(((__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)___x__x_x_xxxxxxxx_x__xx.__xxxx___xx_xxx____x__x).Id, ___x__xxx___x_x___x__x_x.__xx_x_xxx_x___xxxx__xx.__x__xx___x_____xx___x__(), calendarWindow_._x___xx_x___xxxxxxxx_xxx, __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Child, null, _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xx_____x_xxx_xx, false, _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xxxx_xx_xxxx_x_);
                            if (created.Thoughts.Count > 0)
                            {
                                _xx_xx_____x__xxxxx_xxx_(created.Thoughts[0], includeTasklistMarkdown);
                            }
                        }
                        else if (calendarWindow_._xx_xx_x_x__xx_x__xx___ != null)
                        {
                            // This check reads the editor's selection at event time, not the
                            // earlier hasSelection. With a selection, the text combined with the
                            // line text is put in through the replacing call.
                            if (_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
                            {
                                _xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(
                                    $""/*~~*/ +
                                    $"{lineText}" +
                                    $""/*~~*/ + calendarWindow_._xx_xx_x_x__xx_x__xx___ + $""/*~~*/, out bool removedWhitespacePrefixFromFile);
                            }
                            else
                            {
                                _xxxxx_x__x__xxx_xxx_x_x._xx______x__xxxx__xxxxx(calendarWindow_._xx_xx_x_x__xx_x__xx___, false);
                            }
                        }
                    }
                };
                calendarWindow_._x_xxx_xxx_x___xxxxx_ += (sender, args) =>
                {
                    // Restoring savedContext returns the editor to the state it had before the
                    // dialog's auto-select.
                    _xxxxx_x__x__xxx_xxx_x_x._x____xxx_x_xxxx_xx___(savedContext, true);
                };
                calendarWindow_.Show();
            }
        }
    }
}
