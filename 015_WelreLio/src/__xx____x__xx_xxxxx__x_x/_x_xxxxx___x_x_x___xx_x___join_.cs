/*
 * Handles the filter buttons of this VBox-derived panel: the time, type and tag click handlers
 * each open a popup placed at their button, subscribe to its events, and write the chosen values
 * into the class's filter fields. After each change, the matching label method rebuilds the button
 * caption from those fields. A flag is then set and a handler is called with null arguments.
 * OnResetClicked clears the filter lists, dates and text fields, refreshes all three labels and
 * calls that handler once. Captions are fitted either by character count against Size.Width or by
 * measuring preferred width, with TruncateToWidth shortening text that overflows.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xwt;
using WelreLio;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__x___x__x_xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using static WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x._x__x_x__xxx____x___xx;
using static WelreLio._xxxxx_xx____x__xx_x_x_._xxxx___x_x_x_x_xx__x;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
  public partial class _x_xxxxx___x_x_x___xx_x_ : VBox
  {
    void OnTimeFilterClicked(object sender, EventArgs e)
    {
      // Returns early while the existing popup's flag reports true, so no second popup is built
      // then; a null popup counts as false and a new one is created.
      if (_x___xxx___xx_x_x__xx_x?._______xx___x_x__xx_xx_ ?? false) return;

      // The popup receives the current start, end and time-type values, so it opens with the
      // filter already in force.
      _x___xxx___xx_x_x__xx_x = new(this, _x__xx_x___xxxx_x_xx_, ___x____xx_xx_xxx______, _x_xxx_xx_x_xxx_xxx, ____xxx__xx____xxx_x_);
      _x___xxx___xx_x_x__xx_x.__xxx_xx_x__x__x_x_xxxxx += (from, to, timeType) =>
      {
        // The start is cut to midnight, so the whole first day is included.
        ___x____xx_xx_xxx______ = from.Date;
        // An end that is already midnight is kept; any other time rounds up to the next midnight,
        // so 10:30 on some day becomes 00:00 of the following day.
        _x_xxx_xx_x_xxx_xxx = to.Date == to ? to : (to + TimeSpan.FromDays(+1)).Date;
        ____xxx__xx____xxx_x_ = timeType;
        UpdateTimeFilterLabel(); 
        // Sets the flag that OnResetClicked clears, then calls the handler directly with null
        // sender and args.
        _x__x_xxxxxx_xx____x_x__ = true;
        _x____x_xx_xx___xxx__xx_(null, null);
      };

      // Computes a rectangle from the time button and shows the popup there, on the screen of the
      // button's parent window.
      var rect = _x_xxxxxxxx___x__x_x___x.__xx_x_x__x_xxxxx__x____(_x__xx_x___xxxx_x_xx_);
      _x___xxx___xx_x_x__xx_x.___xx_x__xx_xx__x__xx(rect, _x__xx_x___xxxx_x_xx_.ParentWindow.Screen);
    }

    void UpdateTimeFilterLabel()
    {
      // Both bounds at DateTime.MinValue is the state OnResetClicked leaves, and the button then
      // shows its default localized caption.
      if (___x____xx_xx_xxx______ == DateTime.MinValue && _x_xxx_xx_x_xxx_xxx == DateTime.MinValue)
      {
        _x__xx_x___xxxx_x_xx_.Label = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(_x__xx_x___xxxx_x_xx_));
        return;
      }

      var prefix = "";
      // Any time type outside the three cases, such as No, leaves the prefix empty, so only the
      // date range is shown.
      switch (____xxx__xx____xxx_x_)
      {
        case _xxx_xx__x_x_x___xx__xx.Created:
          prefix = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(_xxx_xx__x_x_x___xx__xx.Created)) + ": ";
          break;
        case _xxx_xx__x_x_x___xx__xx.Modified:
          prefix = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(_xxx_xx__x_x_x___xx__xx.Modified)) + ": ";
          break;
        case _xxx_xx__x_x_x___xx__xx.Visited:
          prefix = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(_xxx_xx__x_x_x___xx__xx.Visited)) + ": ";
          break;
      }

      _x__xx_x___xxxx_x_xx_.Label = prefix + ___x____xx_xx_xxx______.ToShortDateString() + " - " + _x_xxx_xx_x_xxx_xxx.ToShortDateString();
    }

    void OnTypeFilterClicked(object sender, EventArgs e)
    {
      if (_xx_x__xxx_xx___x____xxx?._______xx___x_x__xx_xx_ ?? false) return;

      _xx_x__xxx_xx___x____xxx = new(this, __x_xxxx____xx_xxxx___x);
      _xx_x__xxx_xx___x____xxx.Shown += (shownSender, shownArgs) => 
      {
        // Once the popup is shown, the type list is pruned to the special constant id plus ids
        // whose lookup yields a non-null Thought, and the caption is rebuilt from what remains.
        __x_xxxx____xx_xxxx___x = __x_xxxx____xx_xxxx___x.Where(id => id == _xxxx___x_x_x_x_xx__x._xx_x_xx_x_xx_x___xxxx__ || __xx_____x___xx____x____._xxx__xxxx_xxxx_x_x_x__(id).Thought != null).ToList();

        UpdateTypeFilterLabel();
      };

      _xx_x__xxx_xx___x____xxx.____xxx_xxxxxx_x___xxx_x += (typeId, typeNode, selected) =>
      {
        // Adding uses List.Add, so an id already present is added again; Remove drops only its
        // first occurrence.
        if (selected)
          __x_xxxx____xx_xxxx___x.Add(typeId);
        else
          __x_xxxx____xx_xxxx___x.Remove(typeId);

        // Whether the node was selected or cleared, its direct children's ids are taken out of the
        // list afterwards.
        if (typeNode != null)
        {
          foreach (var child in typeNode.__x_x_xxxxx_xxx__x_____x)
          {
            if (__x_xxxx____xx_xxxx___x.Contains(child._xx__xxx__xx_xxx_x_xx_x.Id))
              __x_xxxx____xx_xxxx___x.Remove(child._xx__xxx__xx_xxx_x_xx_x.Id);
          }
        }

        UpdateTypeFilterLabel();
        _x__x_xxxxxx_xx____x_x__ = true;
        _x____x_xx_xx___xxx__xx_(null, null);
      };

      _xx_x__xxx_xx___x____xxx._x____x__x__xxx_xx_xx_ += (linkTypeNode, selected) => 
      {
        var linkTypeId = linkTypeNode._xx__xxx__xx_xxx_x_xx_x.Id;

        // A link type is toggled by its current membership, so the selected argument is not
        // consulted here.
        if (__x_xxxx____xx_xxxx___x.Contains(linkTypeId))
          __x_xxxx____xx_xxxx___x.Remove(linkTypeId);
        else
          __x_xxxx____xx_xxxx___x.Add(linkTypeId);

        UpdateTypeFilterLabel();
        _x__x_xxxxxx_xx____x_x__ = true;
        _x____x_xx_xx___xxx__xx_(null, null);
      };

      var rect = _x_xxxxxxxx___x__x_x___x.__xx_x_x__x_xxxxx__x____(_x_xxx__xx_xxx__x_x___xx);
      _xx_x__xxx_xx___x____xxx.___xx_x__xx_xx__x__xx(rect, _x_xxx__xx_xxx__x_x___xx.ParentWindow.Screen);
    }

    void OnResetClicked(object sender, EventArgs e)
    {
      // Each list is cleared before its label method runs, because those methods read the lists to
      // build the caption.
      __x_xxxx____xx_xxxx___x.Clear();
      UpdateTypeFilterLabel();

      _x_xx_xx_x__x__.Clear();
      ___xx__x_x_xx___xx_xxxx.Clear();
      UpdateTagFilterLabel();

      // Both bounds go back to MinValue, which UpdateTimeFilterLabel treats as no time filter.
      ___x____xx_xx_xxx______ = DateTime.MinValue;
      _x_xxx_xx_x_xxx_xxx = DateTime.MinValue;
      ____xxx__xx____xxx_x_ = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_xx__x_x_x___xx__xx.No;
      UpdateTimeFilterLabel();

      __x__x___x_xxx_xx______ = "";
      _x_x_xx___x_____________.Text = "";
      ____xx_xxx_x___x__xx___x = "";
      ___x___xxx___xx____xxxx_.Text = "";
      _xxxxxx__xxxxx_xx_x__x__ = "";
      _xx_xxx__xxx_x_x_xx___x.Text = "";

      __xxx_xx_x___x___x_xxxxx.Clear();
      _xx_x_xx__x_xxx_xx___ = 0;

      _x__xxx_xx____xx__x__x._xxx____xx_x___x_______x(__xxx_xx_xxx_x_xxxx_x_);
      ______xx_xx___x_xxx_xxx = 0;

      _xxx_x_x_____x__xx__xxxx = false;
      _xx___x_xxxxx____x___x_x = null;
      _x__x_xxxxxx_xx____x_x__ = false;

      // The handler runs once, after every field is reset, rather than once per cleared filter.
      _x____x_xx_xx___xxx__xx_(null, null);
    }

    void UpdateTypeFilterLabel()
    {
      // An empty type list shows the default localized caption.
      if (__x_xxxx____xx_xxxx___x.Count == 0)
      {
        _x_xxx__xx_xxx__x_x___xx.Label = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(_x_xxx__xx_xxx__x_x___xx));
        return;
      }

      WelreLio.Core.Model.IAttachmentSource thought;
      var text = "";

      foreach (var typeId in __x_xxxx____xx_xxxx___x)
      {
        // Each id is looked up as a Thought first, then through the second lookup's Link; when
        // both are null, the localized text keyed by the name id stands in.
        thought = __xx_____x___xx____x____._xxx__xxxx_xxxx_x_x_x__(typeId).Thought;
        if (thought == null)
          thought = __xx_____x___xx____x____.__x__x____xxx_xx_x_x_xxx(typeId, true).Link;

        string id;
        if (thought == null)
          id = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(id));
        else
          id = thought._x__x________x___x__x___;

        // The first entry is always appended. Later entries are appended while the character count
        // is below Size.Width minus 3; otherwise "..." is added and the loop stops.
        if (string.IsNullOrEmpty(text))
          text += id;
        else
        if (text.Length < _x_xxx__xx_xxx__x_x___xx.Size.Width - 3)
          text += ", " + id;
        else
        {
          text += "...";
          break;
        }
      }

      // If the text still exceeds the width, it is cut to width minus 3 characters plus "...".
      // With a width of 20 and 25 characters, 17 are kept and the caption is 20 long.
      if (text.Length <= _x_xxx__xx_xxx__x_x___xx.Size.Width)
        _x_xxx__xx_xxx__x_x___xx.Label = text;
      else
      {
        text = text.Remove((int)_x_xxx__xx_xxx__x_x___xx.Size.Width - 3);
        _x_xxx__xx_xxx__x_x___xx.Label = text + "...";
      }
    }

    void OnTagFilterClicked(object sender, EventArgs e)
    {
      if (_x_x_xxx_xxx___xxx____?._______xx___x_x__xx_xx_ ?? false) return;

      _x_x_xxx_xxx___xxx____ = new(this, _x_xx_xx_x__x__, ___xx__x_x_xx___xx_xxxx);
      _x_x_xxx_xxx___xxx____.Shown += (shownSender, shownArgs) =>
      {
        // Once shown, both tag lists are pruned to the special constant id or ids that still
        // resolve to a non-null Thought.
        _x_xx_xx_x__x__ = _x_xx_xx_x__x__.Where(id => id == _xxxx___x_x_x_x_xx__x._xx__xxxx__xx_xxx____x__ || __xx_____x___xx____x____._xxx__xxxx_xxxx_x_x_x__(id).Thought != null).ToList();
        ___xx__x_x_xx___xx_xxxx = ___xx__x_x_xx___xx_xxxx.Where(id => id == _xxxx___x_x_x_x_xx__x._xx__xxxx__xx_xxx____x__ || __xx_____x___xx____x____._xxx__xxxx_xxxx_x_x_x__(id).Thought != null).ToList();

        UpdateTagFilterLabel();
      };

      _x_x_xxx_xxx___xxx____.___xxx__xxxxxx___x__x__ += (tagItem, tagItems, apply) => 
      {
        // An item without an attached object maps to the special constant id.
        var tagId = tagItem.__xx__xx_x____x_x____x_ != null ? tagItem.__xx__xx_x____x_x____x_.Id : _xxxx___x_x_x_x_xx__x._xx__xxxx__xx_xxx____x__;

        // The item's state picks the list: the first state moves the id into the first list, the
        // second moves it into the second list, and Unset removes it from both.
        if (tagItem.___xxx___x__xx__x___xx__ == ___x__xx_____x__x__xx_x.____x___xxxxx_xx__xxx._xxx_x_xxxx_x___xx_xx_)
        {
          _x_xx_xx_x__x__.Add(tagId);
          ___xx__x_x_xx___xx_xxxx.Remove(tagId);
        }
        else
        if (tagItem.___xxx___x__xx__x___xx__ == ___x__xx_____x__x__xx_x.____x___xxxxx_xx__xxx._xx__xxx_xxx_xx____x__xx)
        {
          _x_xx_xx_x__x__.Remove(tagId);
          ___xx__x_x_xx___xx_xxxx.Add(tagId);
        }
        else
        if (tagItem.___xxx___x__xx__x___xx__ == ___x__xx_____x__x__xx_x.____x___xxxxx_xx__xxx.Unset)
        {
          _x_xx_xx_x__x__.Remove(tagId);
          ___xx__x_x_xx___xx_xxxx.Remove(tagId);
        }

        // Every other item in the collection carrying the same tag id is given the new state, so
        // repeated occurrences of a tag stay consistent.
        foreach (var item in tagItems)
        {
          if (item.__xx__xx_x____x_x____x_ != null && item.__xx__xx_x____x_x____x_.Id == tagId)
            item._xxx___xx__xxx__x__x_x__(tagItem.___xxx___x__xx__x___xx__);
        }

        UpdateTagFilterLabel();
        // The flag is set on every change, but the handler runs only when apply is true.
        _x__x_xxxxxx_xx____x_x__ = true;
        if (apply)
          _x____x_xx_xx___xxx__xx_(null, null);
      };

      var rect = _x_xxxxxxxx___x__x_x___x.__xx_x_x__x_xxxxx__x____(___xx_x_xx_x___xx_x___);
      _x_x_xxx_xxx___xxx____.___xx_x__xx_xx__x__xx(rect, ___xx_x_xx_x___xx_x___.ParentWindow.Screen);
    }

    void UpdateTagFilterLabel()
    {
      // With both lists empty, the default localized caption is used.
      if (_x_xx_xx_x__x__.Count == 0 && ___xx__x_x_xx___xx_xxxx.Count == 0) 
      {
        ___xx_x_xx_x___xx_x___.Label = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(___xx_x_xx_x___xx_x___));
        return;
      }

      WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought;
      var text = "";
      var overflow = false;

      // Labels from the first list come first. A missing Thought falls back to the localized text
      // keyed by the name label.
      foreach (var id in _x_xx_xx_x__x__)
      {
        thought = __xx_____x___xx____x____._xxx__xxxx_xxxx_x_x_x__(id).Thought;

        string label;
        if (thought != null)
          label = thought._x__x________x___x__x___;
        else
          label = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(label));

        if (string.IsNullOrEmpty(text))
          text += label;
        else
          text += ", " + label;
        // Resetting WidthRequest to -1 before setting the label lets the preferred-size
        // measurement reflect the new text instead of a fixed width.
        ___xx_x_xx_x___xx_x___.WidthRequest = -1;
        ___xx_x_xx_x___xx_x___.Label = text;

        // As soon as the measured width passes the limit field, the loop stops and the overflow
        // flag skips the second list.
        if (___xx_x_xx_x___xx_x___.Surface.GetPreferredSize().Width > __xx_xxx__x__xx__x_xxx__)
        {
          overflow = true;
          break;
        }
      }

      if (!overflow)
      {
        foreach (var id in ___xx__x_x_xx___xx_xxxx)
        {
          thought = __xx_____x___xx____x____._xxx__xxxx_xxxx_x_x_x__(id).Thought;

          string label;
          if (thought != null)
            label = thought._x__x________x___x__x___;
          else
            label = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(nameof(label));

          // Entries from the second list are marked with a leading "[" so they read differently
          // from the first list's entries.
          if (string.IsNullOrEmpty(text))
            text += "[" + label;
          else
            text += ", " + "[" + label;
          ___xx_x_xx_x___xx_x___.WidthRequest = -1;
          ___xx_x_xx_x___xx_x___.Label = text;

          if (___xx_x_xx_x___xx_x___.Surface.GetPreferredSize().Width > __xx_xxx__x__xx__x_xxx__)
          {
            overflow = true;
            break;
          }
        }
      }

      // Overflowing text is handed to TruncateToWidth; otherwise the full text is set.
      if (overflow)
      {
        ___xx_x_xx_x___xx_x___.Label = TruncateToWidth(text, __xx_xxx__x__xx__x_xxx__);
      }
      else
        ___xx_x_xx_x___xx_x___.Label = text;
    }

    string TruncateToWidth(string text, double maxWidth)
    {
      // Text needs at least three characters, or Substring throws ArgumentOutOfRangeException. The
      // first candidate swaps the last three characters for "...", so it keeps the original
      // length.
      var length = text.Length - 3;
      var substr = text.Substring(0, length) + "...";

      // A separate button of this class measures each candidate, which leaves the visible button's
      // label untouched while searching.
      Button measureButton = new ___xx__x_xxx_xx_x_x_xx_x() { Label = substr };
      var excess = (int)(measureButton.Surface.GetPreferredSize().Width - maxWidth);
      while (excess > 0)
      {
        // The cut grows with the overflow: an excess of 25 removes 3 characters, an excess of 4
        // removes 1. Measuring and trimming repeat until the excess is zero or below.
        length -= excess / 10 + 1;
        substr = text.Substring(0, length) + "...";

        measureButton.Label = substr;
        excess = (int)(measureButton.Surface.GetPreferredSize().Width - maxWidth);
      }

      return substr;
    }
  }
}
