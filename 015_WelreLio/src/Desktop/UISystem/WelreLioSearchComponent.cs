/*
 * Provides the filter controls of a search box: a date range, a set of thought and link types, and
 * wanted or unwanted tags, each edited through a popover chooser that opens under its button. Each
 * chooser handler updates this class's filter fields, rebuilds the matching button label, sets
 * ___xxxxx____xxx____x___ to true and then calls doSearch. The labels are shortened to fit their
 * button, either by counting characters against the button width or by measuring the rendered text
 * in pixels. searchChanged clears every filter, resets paging state and the result display, sets
 * ___xxxxx____xxx____x___ to false, and searches again.
 */
using SkiaSharp;

using WelreLio.AppCore;
using WelreLio.Sys.Serialization;

using Xwt;

namespace WelreLio.Desktop.UISystem;

/// <summary>
/// Search box
/// </summary>
public partial class WelreLioSearchComponent : VBox
{
    private void showDateTimeWindow(Object sender, EventArgs e)
    {
        // Only one date popover can be open at a time; while it is visible, further clicks do
        // nothing. Otherwise a new popover is built each time, seeded with the current begin, end
        // and type, so it opens on the filter now in force.
        if (___xxx_x_xxx____x_xxxx_ != null && ___xxx_x_xxx____x_xxxx_.IsVisible)
        {
            return;
        }

        ___xxx_x_xxx____x_xxxx_ = new(this, _xxx__x____x_x_x___, __x__xx__xx_xx____x___x, _x_x__x_x_x__________xx, _xx__xx__xx____x__xx_);
        ___xxx_x_xxx____x_xxxx_.DateIntervalSelectedEvent +=
            new DateTimePopoverWindow.SelectTime(delegate (DateTime dtBegin, DateTime dtEnd, TimeSpanType type)
            {
                // The begin is cut to midnight, so the whole first day is included.
                __x__xx__xx_xx____x___x = dtBegin.Date;
                // An end that is already exactly midnight is kept; any other end is moved to
                // midnight of the next day. For example, an end at 14:30 becomes 00:00 of the
                // following day, so the range covers all of the last selected day.
                _x_x__x_x_x__________xx = (dtEnd.Date == dtEnd ? dtEnd : (dtEnd + TimeSpan.FromDays(1)).Date);
                _xx__xx__xx____x__xx_ = type;

                SetDateLabel();

                // Every chooser handler sets this flag before searching; only searchChanged sets
                // it back to false.
                ___xxxxx____xxx____x___ = true;
                doSearch(null, null);
            });

        var rectangle = AppCore.Utils.getControlBounds(_xxx__x____x_x_x___);
        ___xxx_x_xxx____x_xxxx_.ShownAt(rectangle, _xxx__x____x_x_x___.ParentWindow.Screen);
    }

    /// <summary>
    /// Sets the date label button
    /// </summary>
    private void SetDateLabel()
    {
        // Both bounds equal DateTime.MinValue only after searchChanged, or before any range is
        // chosen, so that state reads as no date filter.
        if (__x__xx__xx_xx____x___x.Equals(DateTime.MinValue) && _x_x__x_x_x__________xx.Equals(DateTime.MinValue))
        {
            _xxx__x____x_x_x___.Label = Strings.UnspecifiedDates._(false);
            return;
        }

        String label = "";
        // With TimeSpanType.None or any other unlisted type, no prefix is added and the label is
        // just the two dates.
        switch (_xx__xx__xx____x__xx_)
        {
            case TimeSpanType.Creation:
                label = Strings.CreationDate._(false) + " ";
                break;

            case TimeSpanType.Modified:
                label = Strings.ModificationDate._(false) + " ";
                break;

            case TimeSpanType.Visited:
                label = Strings.VisitedDate._(false) + " ";
                break;
        }

        _xxx__x____x_x_x___.Label = label + __x__xx__xx_xx____x___x.ToShortDateString() + " - " + _x_x__x_x_x__________xx.ToShortDateString();
    }

    private void showThoughtTypeChooserWindow(Object sender, EventArgs e)
    {
        // Same single-instance guard as the date popover: a visible chooser blocks a new one.
        if (____xx__x__x_xx___xx_ != null && ____xx__x__x_xx___xx_.IsVisible)
        {
            return;
        }

        ____xx__x__x_xx___xx_ = new(this, _xxxx_xxx___x__x_____);
        ____xx__x__x_xx___xx_.Shown += new EventHandler(delegate
        {
            // We only accept Thoughtypes that are not null because we crash
            _xxxx_xxx___x__x_____ = _xxxx_xxx___x__x_____.Where(thtt => thtt == SpecialIds.AllThoughtTypes || _x_x__xxx___xxxx___xxxx.GetThoughtViewModel(thtt).Thought != null).ToList();
            SetThoughtTypeLabel();
        });

        ____xx__x__x_xx___xx_.ChosenThoughtTypeEvent +=
            new ThoughtTypeChooserWindow.SelectThoughtType(delegate (Guid id, TreeNode<Thought> node, Boolean addType)
            {
                // Add does not check for duplicates, and Remove removes only the first match, so
                // choosing the same type twice leaves a copy in the list.
                if (addType)
                {
                    _xxxx_xxx___x__x_____.Add(id);
                }
                else
                {
                    _xxxx_xxx___x__x_____.Remove(id);
                }

                // Only direct children of the chosen node are removed; grandchildren stay in the
                // list.
                if (node != null)
                {
                    //We remove all the Thoughttypes below this one
                    foreach (TreeNode<Thought> thtt in node.Children)
                    {
                        if (_xxxx_xxx___x__x_____.Contains(thtt.Value.Id))
                        {
                            _xxxx_xxx___x__x_____.Remove(thtt.Value.Id);
                        }
                    }
                }

                SetThoughtTypeLabel();

                ___xxxxx____xxx____x___ = true;
                doSearch(null, null);
            });

        ____xx__x__x_xx___xx_.ChosenLinkTypeEvent +=
            new ThoughtTypeChooserWindow.SelectLinkType((type, isAdded) =>
            {
                // The isAdded argument is not read; the link type is toggled by checking whether
                // it is already in the list.
                Guid id = type.Value.Id;
                if (_xxxx_xxx___x__x_____.Contains(id))
                {
                    _xxxx_xxx___x__x_____.Remove(id);
                }
                else
                {
                    _xxxx_xxx___x__x_____.Add(id);
                }

                SetThoughtTypeLabel();

                ___xxxxx____xxx____x___ = true;
                doSearch(null, null);
            });

        var rectangle = AppCore.Utils.getControlBounds(_x_xxx__x_x_xx_xx____x_);
        ____xx__x__x_xx___xx_.ShownAt(rectangle, _x_xxx__x_x_xx_xx____x_.ParentWindow.Screen);
    }

    /// <summary>
    /// Sets the Thoughtype label button
    /// </summary>
    private void SetThoughtTypeLabel()
    {
        // An empty list means no type filter, so the button shows the all-types text.
        if (_xxxx_xxx___x__x_____.Count == 0)
        {
            _x_xxx__x_x_xx_xx____x_.Label = Strings.AllThoughtypes._(false);
            return;
        }

        IAttachmentSource linkSource;
        string buttonLabel = "";
        foreach (Guid th in _xxxx_xxx___x__x_____)
        {
            // A name is resolved from the thought first, then from the link, and falls back to the
            // generic ThoughtType text when neither exists.
            linkSource = _x_x__xxx___xxxx___xxxx.GetThoughtViewModel(th).Thought;

            if (linkSource == null)
            {
                linkSource = _x_x__xxx___xxxx___xxxx.GetLinkViewModel(th, true).Link;
            }

            String thoughttypeName;
            if (linkSource == null)
            {
                thoughttypeName = Strings.ThoughtType._(false);
            }
            else
            {
                thoughttypeName = linkSource.Name;
            }

            // The first name is always taken. Each later name is appended while the label's
            // character count is below the button width minus 3. Otherwise the ellipsis is
            // appended and the loop stops: with a width of 100, a 98-character label is closed off
            // rather than extended.
            if (String.IsNullOrEmpty(buttonLabel))
            {
                buttonLabel += thoughttypeName;
            }
            else if (buttonLabel.Length < _x_xxx__x_x_xx_xx____x_.Size.Width - 3)
            {
                buttonLabel = buttonLabel + ", " + thoughttypeName;
            }
            else
            {
                buttonLabel += Strings.Ellipses._(false);
                break;
            }
        }

        // Here the character count is compared with the button's width value. A label of 25
        // characters on a width of 20 keeps its first 17 characters plus the ellipsis.
        if (buttonLabel.Length <= _x_xxx__x_x_xx_xx____x_.Size.Width)
        {
            _x_xxx__x_x_xx_xx____x_.Label = buttonLabel;
            return;
        }

        buttonLabel = buttonLabel.Remove((Int32)_x_xxx__x_x_xx_xx____x_.Size.Width - 3);
        _x_xxx__x_x_xx_xx____x_.Label = buttonLabel + Strings.Ellipses._(false);
    }

    private void showTagTypeChooserWindow(object sender, EventArgs e)
    {
        // Single-instance guard, as for the other choosers.
        if (this._xxx_xxxx____x___xx_x_xx != null && this._xxx_xxxx____x___xx_x_xx.IsVisible)
        {
            return;
        }

        _xxx_xxxx____x___xx_x_xx = new(this, __xxx____xxxx_x_x___xx, ___x____xxx_x_x___x_x_x);
        _xxx_xxxx____x___xx_x_xx.Shown += new EventHandler(delegate
        {
            // Both the wanted and the unwanted lists are purged when the chooser opens; CreateFlag
            // is always kept even though no thought backs it.
            __xxx____xxxx_x_x___xx = __xxx____xxxx_x_x___xx.Where(id => id == SpecialIds.CreateFlag || _x_x__xxx___xxxx___xxxx.GetThoughtViewModel(id).Thought != null).ToList();
            ___x____xxx_x_x___x_x_x = ___x____xxx_x_x___x_x_x.Where(id => id == SpecialIds.CreateFlag || _x_x__xxx___xxxx___xxxx.GetThoughtViewModel(id).Thought != null).ToList();
            SetTagLabel();
        });

        _xxx_xxxx____x___xx_x_xx.ChosenTagEvent +=
            new TagChooserWindow.SelectTag(delegate (Tag tag, List<Tag> ChoiceMade, Boolean done)
            {
                // A tag with no thought is tracked under SpecialIds.CreateFlag.
                Guid id = (tag.Thought != null ? tag.Thought.Id : SpecialIds.CreateFlag);

                // The three states keep an id in at most one list: Wanted moves it to the wanted
                // list, NotWanted moves it to the unwanted list, and Unknown removes it from both.
                if (tag.CurrentState == Tag.State.Wanted)
                {
                    __xxx____xxxx_x_x___xx.Add(id);
                    ___x____xxx_x_x___x_x_x.Remove(id);
                }
                else if (tag.CurrentState == Tag.State.NotWanted)
                {
                    __xxx____xxxx_x_x___xx.Remove(id);
                    ___x____xxx_x_x___x_x_x.Add(id);
                }
                else if (tag.CurrentState == Tag.State.Unknown)
                {
                    __xxx____xxxx_x_x___xx.Remove(id);
                    ___x____xxx_x_x___x_x_x.Remove(id);
                }

                // The new state is copied to every tag in ChoiceMade with the same thought id.
                // Tags without a thought are skipped, so CreateFlag entries are not synced here.
                foreach (Tag t in ChoiceMade)
                {
                    if (t.Thought != null && t.Thought.Id == id)
                    {
                        t.ChangeState(tag.CurrentState);
                    }
                }

                SetTagLabel();

                ___xxxxx____xxx____x___ = true;
                // State and label change on every event, but the search runs only when the chooser
                // reports done.
                if (done)
                {
                    doSearch(null, null);
                }
            });

        var rectangle = AppCore.Utils.getControlBounds(__x___x___xx__x__x___x__);
        _xxx_xxxx____x___xx_x_xx.ShownAt(rectangle, __x___x___xx__x__x___x__.ParentWindow.Screen);
    }

    /// <summary>
    /// As we can't set the ellipses by ourselves, we gotta check if we
    /// are over the size authorized, if this is true
    /// then we build a label with a ellipses at the end of the string.
    ///
    /// To do that, we cut the string from its actual size to a
    /// size where it is shorter than the authorized size after insertion
    /// of the text.
    /// </summary>
    /// <param name="Label">String of tags</param>
    /// <param name="ButtonFrameSize">Size of the button</param>
    /// <returns>Modified string</returns>
    private String RemoveLengthForString(String Label, Double ButtonFrameSize)
    {
        // For labels shorter than 3 characters, the counter starts negative.
        Int32 counter = Label.Length - 3;
        // First we cut the label at size length-3 because
        // we gotta add 3 characters to put the ellipses at the end
        String j = Label.Substring(0, counter) + Strings.EllipsesExtra._(false);

        // The control Item is strictly used to calculate the length of the text,
        // it is not displayed, the library for some reason cannot do it
        // by itself
        Xwt.Button control = new ControlItemXwtButton();

        control.Label = j;
        // The difference is in pixels: the measured preferred width of the hidden button minus the
        // allowed frame width.
        Int32 difference = (Int32)(control.Surface.GetPreferredSize(false).Width - ButtonFrameSize);
        while (difference > 0)
        {
            // We change the size of the text until the Button size fit
            counter = counter - (difference / 10) - 1;
            j = Label.Substring(0, counter) + Strings.Ellipses._(false);
            control.Label = j;
            difference = (Int32)(control.Surface.GetPreferredSize(false).Width - ButtonFrameSize);
        }

        return j;
    }

    private void SetTagLabel()
    {
        // With neither list holding ids, the button shows the no-tags text.
        if (__xxx____xxxx_x_x___xx.Count == 0 && ___x____xxx_x_x___x_x_x.Count == 0)
        {
            __x___x___xx__x__x___x__.Label = Strings.ChoiceButtonNotTags._(false);
            return;
        }

        Thought th;
        String buttonLabel = "";
        Boolean enough = false;
        foreach (Guid id in __xxx____xxxx_x_x___xx)
        {
            th = _x_x__xxx___xxxx___xxxx.GetThoughtViewModel(id).Thought;

            String tagName;
            if (th != null)
            {
                tagName = th.Name;
            }
            else
            {
                tagName = Strings.Tag._(false);
            }

            if (String.IsNullOrEmpty(buttonLabel))
            {
                buttonLabel += tagName;
            }
            else
            {
                buttonLabel = buttonLabel + Strings.OrBetweenTags._(false) + tagName;
            }

            // Resetting WidthRequest to -1 clears any fixed width, so the preferred size reflects
            // the new label. The label is measured after each added name, and the loop stops as
            // soon as it is wider than _xxxx___xx___xx__xxxxxx_.
            __x___x___xx__x__x___x__.WidthRequest = -1;
            __x___x___xx__x__x___x__.Label = buttonLabel;
            if (this.__x___x___xx__x__x___x__.Surface.GetPreferredSize(false).Width > _xxxx___xx___xx__xxxxxx_)
            {
                enough = true;
                break;
            }
        }

        // Unwanted tags are added only if the wanted tags alone did not overflow.
        if (!enough)
        {
            foreach (Guid id in this.___x____xxx_x_x___x_x_x)
            {
                th = _x_x__xxx___xxxx___xxxx.GetThoughtViewModel(id).Thought;

                String tagName = th != null ? th.Name : Strings.Tag._(false);

                if (String.IsNullOrEmpty(buttonLabel))
                {
                    // The NotTag prefix is used only when the label is still empty. After wanted
                    // tags, unwanted ones are joined with the Or and And separators instead.
                    buttonLabel = Strings.NotTag._(false) + tagName;
                }
                else
                {
                    buttonLabel = buttonLabel + Strings.OrBetweenTags._(false) + Strings.AndBetweenTags._(false) + tagName;
                }

                __x___x___xx__x__x___x__.WidthRequest = -1;
                this.__x___x___xx__x__x___x__.Label = buttonLabel;
                if (this.__x___x___xx__x__x___x__.Surface.GetPreferredSize(false).Width > _xxxx___xx___xx__xxxxxx_)
                {
                    enough = true;
                    break;
                }
            }
        }

        // An overflowing label is cut to fit in pixels by RemoveLengthForString; a label that fits
        // is shown as is.
        if (enough)
        {
            __x___x___xx__x__x___x__.Label = this.RemoveLengthForString(buttonLabel, _xxxx___xx___xx__xxxxxx_);
            return;
        }

        __x___x___xx__x__x___x__.Label = buttonLabel;
    }

    private void searchChanged(Object sender, EventArgs e)
    {
        // Each filter is cleared before its label is rebuilt, so each button shows its empty-state
        // text.
        _xxxx_xxx___x__x_____.Clear();
        SetThoughtTypeLabel();

        __xxx____xxxx_x_x___xx.Clear();
        ___x____xxx_x_x___x_x_x.Clear();
        SetTagLabel();

        __x__xx__xx_xx____x___x = DateTime.MinValue;
        _x_x__x_x_x__________xx = DateTime.MinValue;
        _xx__xx__xx____x__xx_ = TimeSpanType.None;
        SetDateLabel();

        // The three stored strings and the text of their entries are emptied together, keeping
        // each field in step with its entry.
        ___x___x_xxxxxxx_x____ = "";
        _x__x__xxxxx_xx___xx_.Text = "";

        _xx_x___xx_x__x_xx_xx_x = "";
        ___x__xxxx_xx__x__x___x_.Text = "";

        _x_x___x_xx_xx__xxxxxxxx = "";
        ____xxx_xx__x_x_x__x_x.Text = "";

        _xxx___x_xx_xxx__x_xx.Clear();

        // Counters and the result display are reset and the stored result component is dropped, so
        // the next search starts from scratch.
        __xx__x_x_x_x_xxx_xxx__x = 0;
        SearchResultComponent.ResetDisplay(___xxx_x__xx____x_xxxx_x);

        _x_x_xxxxxx_xxxx_x__xx = 0;
        _xxx_xx__xx___xx__x_x__ = false;
        _mainSearchResultComponent = null;
        // The flag is cleared before searching, in contrast to the chooser handlers, which set it.
        ___xxxxx____xxx____x___ = false;

        doSearch(null, null);
    }
}
