/*
 * Adds scroll restoration, font scaling, selection queries and link handling to the notes editor
 * control. RestoreScrollPosition reads saved state from a dictionary, works out a vertical offset
 * and a selection from it, and then scrolls on the application thread. FontScaling clamps its
 * value and writes it to two stores; ApplyFontScaling then turns it into a text size and padding.
 * GetReferenceKind sorts a text position into one of four kinds, and ActivateReferenceAt acts on
 * that kind. EditLinkAt opens a dialog, and that dialog's event handler later rewrites the link at
 * the same position.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio.__x_x__x__x_____xx_____;
using Ixlerio.____x_xx____xxxxxx___x;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;
using SkiaSharp;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
  public partial class _x_xx_xx____x_xxx_xx_xxx : VBox, IIxlerioNotesEditor
  {
    /// <summary>
    /// The offset falls back to 0 and the reset method runs in three cases: the first condition
    /// holds, no saved entry exists, or the saved layout can't be mapped back to a rectangle.
    /// Because &amp;&amp; binds tighter than ||, force only overrides the settings flag, not a
    /// non-null first field.
    /// </summary>
    public void RestoreScrollPosition(bool force = false)
    {
      float scrollTop;
      if (_x__xx_xxx__x_xxxx_xxx_x != null || !_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_x_x___x_xx___xxxxxx_ && !force)
      {
        _xxx__x_x_x_xxx_xxxxx__();
        scrollTop = 0f;
      }
      else
      {
        SKRect visibleRect = __x__xx_xxx_xxxxx___xx__._xxx_x_xxx_x_xx_x_xxx_x();
        // Reuse the saved offset only when the visible width still equals the saved width. A
        // different width means lines may have rewrapped, so the offset is worked out again from
        // the top of the saved line's rectangle at column 0.
        if (__xx___xx__x___x__xx__x_.ContainsKey(__xx_x__xx___xxx__x_x___))
        {
          _xxxxx___xxx_x_x____x_xx saved = __xx___xx__x___x__xx__x_[__xx_x__xx___xxx__x_x___];
          if (visibleRect.Width == saved._x_xxxx___x___xxxx_xxx)
          {
            scrollTop = saved._xxx______xx_x_x__xx_xx_;
          }
          else if (saved.__xxx__xx_xx_xxx__x_x == 0)
          {
            scrollTop = 0f;
          }
          else
          {
            SKRect noteRect = ____x__x_xxxx______x_xxx._x__xx__xxx_xxxx__x___(new ___x__x_xx__x_____x__x_(saved.__xxx__xx_xx_xxx__x_x, 0));
            // An empty rectangle means the saved line can't be placed, so the view resets to the
            // top.
            if (noteRect == SKRect.Empty)
            {
              _xxx__x_x_x_xxx_xxxxx__();
              scrollTop = 0f;
            }
            else
            {
              scrollTop = noteRect.Top;
            }
          }

          // This uses the same comparison as IsSelectionCollapsed. When it returns false for the
          // saved start and end, the saved selection is put back; otherwise the reset method runs
          // instead.
          if (!_x_x__xx__xxxxxxx_xx_xx.____xx_x____xxxxxx_x__(saved._x_xxxx____x_x__xxx__xx_._xx__xx____x_x__x__x___, saved._x_xxxx____x_x__xxx__xx_.__xx__xx___x_x_xx__xx_x_, false, false))
            ____x__x_xxxx______x_xxx._x_xxxx_xx_x_x_xx_x__x(saved._x_xxxx____x_x__xxx__xx_, false);
          else
            _xxx__x_x_x_xxx_xxxxx__();
        }
        else
        {
          _xxx__x_x_x_xxx_xxxxx__();
          scrollTop = 0f;
        }
      }

      // The scroll runs on the application thread and only if the check on the widget passes.
      // Example: scrollTop 120 with a screen height of 600 asks to show the rectangle (0, 120, 1,
      // 720).
      Application.ExecuteOnApplicationThread(() =>
      {
        if (_x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x(_x__x_x_x_xx_xx_xx_xx_xx))
        {
          // Set this flag on the text view before the scroll request is made.
          ____x__x_xxxx______x_xxx._x__x__x___x______xx_ = true;
          __x__xx_xxx_xxxxx___xx__._xxxx__x__x_x__xx_xx_x_(
            new SKRect(0f, scrollTop, 1f, scrollTop + (float)_x__x_x_x_xx_xx_xx_xx_xx.ScreenBounds.Height));
        }
      }, true);
    }

    /// <summary>
    /// Hands the line number straight to the text view.
    /// </summary>
    internal void GoToLine(int line)
    {
      ____x__x_xxxx______x_xxx.___x__x___x____x____x__x(line);
    }

    /// <summary>
    /// Each button keeps its own popup variable. A second click does nothing while the existing
    /// popup's flag is true. The popup works on a scale shifted down by 0.5: scaling 1.0 shows as
    /// 0.5, and a reported value of 0.8 sets scaling to 1.3.
    /// </summary>
    public static void AttachFontScalingPopup(___xxxxx_x_xx_xxx_xxxx__ button)
    {
      _xxx_x_xx___xx_xx__xxxxx popup = null;
      button._xxxxx__xx_x__x_x___x__ += (sender, e) =>
      {
        if (popup != null && popup.___xxxxxxxx____x__xx_xx_)
          return;
        _x_xx_xx____x_xxx_xx_xxx editor = FindEditor(button);
        // Nothing opens if the button is not inside an editor.
        if (editor == null)
          return;
        popup = new _xxx_x_xx___xx_xx__xxxxx(editor, editor.FontScaling - 0.5, value =>
        {
          editor.FontScaling = value + 0.5;
        });
        Point location = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.____xx__x__x__xx_xx_x_x(button);
        // Move the popup to just below the button by adding the button's height.
        location.Y += button.ScreenBounds.Height;
        popup.Location = location;
        popup.Show();
      };
    }

    private static _x_xx_xx____x_xxx_xx_xxx FindEditor(___xxxxx_x_xx_xxx_xxxx__ button)
    {
      // The editor is the button's third ancestor. Any other nesting makes the cast return null.
      return button.Parent.Parent.Parent as _x_xx_xx____x_xxx_xx_xxx;
    }

    public double FontScaling
    {
      get
      {
        // Read a nonzero per-object value first; 0 means unset and falls back to the settings
        // value. When the field is null, only the settings value is read.
        if (_________xx__x__x_x__xx_ != null)
        {
          if (_________xx__x__x_x__xx_._x_xxx______xxxx_xxx_ != 0d)
            return _________xx__x__x_x__xx_._x_xxx______xxxx_xxx_;
          return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_xx_x_x_______xx;
        }

        return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_xx_x_x_______xx;
      }
      set
      {
        // Clamp the value to the range 0.5 to 1.5 and store it in both places, but only when the
        // field exists. ApplyFontScaling runs either way and reads the value back through the
        // getter.
        if (_________xx__x__x_x__xx_ != null)
        {
          double scaling = value;
          if (scaling < 0.5)
            scaling = 0.5;
          if (scaling > 1.5)
            scaling = 1.5;
          _________xx__x__x_x__xx_._x_xxx______xxxx_xxx_ = scaling;
          _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_xx_x_x_______xx = scaling;
        }

        ApplyFontScaling();
      }
    }

    public bool SelectionHasFlaggedLine
    {
      get
      {
        // Checks every line from the selection's start line to its end line, inclusive, and stops
        // at the first line that passes.
        for (int line = ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
             line <= ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx;
             line++)
        {
          if (_x_x__xx__xxxxxxx_xx_xx._xxxx___xxx_x_x__x__xx__(line))
            return true;
        }

        return false;
      }
    }

    /// <summary>
    /// True when the block found for the selection start equals the first of the two fields; the
    /// next property compares against the second field.
    /// </summary>
    public bool IsSelectionStartInPrimaryBlock =>
      _x_x__xx__xxxxxxx_xx_xx.__xx___xx__xx__xxxxx__xx(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___) == __x_xx_xx_x_xx___xxxx_x_;

    public bool IsSelectionStartInSecondaryBlock =>
      _x_x__xx__xxxxxxx_xx_xx.__xx___xx__xx__xxxxx__xx(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___) == __xxxxx__x__xxxx_x__xxx;

    public bool IsSelectionCollapsed =>
      _x_x__xx__xxxxxxx_xx_xx.____xx_x____xxxxxx_x__(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___,
        ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, false, false);

    public bool CanToggleSelectedLines
    {
      get
      {
        // Only the first line in the range that passes the check decides the result. If no line
        // passes, the result is false.
        for (int line = ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
             line <= ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx;
             line++)
        {
          if (_x_x__xx__xxxxxxx_xx_xx._x_xxx_x_xx_x__x(line))
          {
            // A selection whose start and end pass this check can't be toggled.
            if (_x_x__xx__xxxxxxx_xx_xx.__x____xxxxx__xxx_____x(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___,
                  ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_))
              return false;
            // Otherwise toggling is allowed, unless the selection's flag is set and the text
            // view's check on the selection also succeeds.
            return !____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x ||
                   !____x__x_xxxx______x_xxx.___x_x_xx__x_x_x___x___(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____);
          }
        }

        return false;
      }
    }

    public bool SelectionTouchesWord
    {
      get
      {
        string startText = _x_x__xx__xxxxxxx_xx_xx._x___xxx__x_xx___x______(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx);
        string endText = _x_x__xx__xxxxxxx_xx_xx._x___xxx__x_xx___x______(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx);
        __x_x_x___x__xxx_xx_x_x_._xx____xxxx____xx_xx___x startInfo = __x_x_x___x__xxx_xx_x_x_._____xx_x_x_x_x_x__xx_xx(startText);
        __x_x_x___x__xxx_xx_x_x_._xx____xxxx____xx_xx___x endInfo = __x_x_x___x__xxx_xx_x_x_._____xx_x_x_x_x_x__xx_xx(endText);
        int startColumn = ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___.__x__xxxxx_xxxx_x__x_xx;
        int endColumn = ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_.__x__xxxxx_xxxx_x__x_xx;
        // The start counts only if both the start column and the column before it pass the check.
        // The end counts only if both the end column and the column after it pass. Either one is
        // enough.
        bool atStart = startInfo._____x___xx__xxxx_x__xx(startColumn) && startInfo._____x___xx__xxxx_x__xx(startColumn - 1);
        bool atEnd = endInfo._____x___xx__xxxx_x__xx(endColumn) && endInfo._____x___xx__xxxx_x__xx(endColumn + 1);
        return atStart | atEnd;
      }
    }

    public bool SelectionContainsLink
    {
      get
      {
        ___xx_xx____xx_xxxxxx__ link;
        // First look for a link exactly at the selection's start or end.
        if (_x_x__xx__xxxxxxx_xx_xx._xx_____xxx___xx_x_xx(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, out link) ||
            _x_x__xx__xxxxxxx_xx_xx._xx_____xxx___xx_x_xx(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, out link))
          return true;

        string text = _x_x__xx__xxxxxxx_xx_xx._xxxxx_xxxxx_xx___xx_xx_(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___,
          ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, false);
        // Then run the regex over the selected text. Each match is turned into a position on the
        // start line, at the start column plus the match index, and checked for a link there.
        foreach (Match match in __x_x_x___x__xxx_xx_x_x_.__x_x___x_____xx_xx___.Matches(text))
        {
          if (_x_x__xx__xxxxxxx_xx_xx._xx_____xxx___xx_x_xx(
                new ___x__x_xx__x_____x__x_(____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx, ____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___.__x__xxxxx_xxxx_x__x_xx + match.Index),
                out link))
            return true;
        }

        return false;
      }
    }

    private void ApplyFontScaling()
    {
      // Example: scaling 1.0 gives (1.0 − 0.25) × 200 = 150, scaling 0.5 gives 50, and scaling 1.5
      // gives 250.
      ____x__x_xxxx______x_xxx._xx_x__x____x_xx___xx_xx =
          (int)((FontScaling - 0.25) * 200);
      // The same padding goes on all four sides, for example 40 at scaling 1.0.
      int padding = PaddingSize;
      ____x__x_xxxx______x_xxx._xx__xx_x____x_x_xxxxx(padding, padding, padding, padding);
    }

    private int PaddingSize => (int)(FontScaling * 40.0);

    public _xx_xx_xx_x_x_x___x_x_x HostView { get; internal set; }

    /// <summary>
    /// Priority order: URL kind, then link, then attachment, then the fallback kind. A URL wins
    /// over a link or attachment only when the position lies inside the URL's extent.
    /// </summary>
    internal _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____ GetReferenceKind(___x__x_xx__x_____x__x_ position)
    {
      bool isLink = IsLinkAt(position, out _);
      bool isUrl = IsUrlAt(position);
      bool hasAttachment = ____x__x_xxxx______x_xxx._x_x_x___xxxx__xx__x(position) != null;
      bool insideUrl = false;

      if (isUrl)
      {
        _x__x__xxx_xx___ kind = default;
        string urlText = default;
        // Parse the line's text for a URL. The position is inside it when its column is at or
        // before the returned end column.
        int urlEnd = __x_x_x___x__xxx_xx_x_x_.__x_xx____xxx__xxx_xx__(
          _x_x__xx__xxxxxxx_xx_xx._x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), ref kind, ref urlText);
        insideUrl = position.__x__xxxxx_xxxx_x__x_xx <= urlEnd;
      }

      if (insideUrl || (isUrl && !isLink && !hasAttachment))
        return _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____._x_xxx___xxx___x__x_xxx_;
      if (isLink)
        return _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____.__xx__xxxx_xx_xxx__xx_;
      if (hasAttachment)
        return _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____.____xxx__x_x____x_____x;
      return _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____.__x_x__x_xx_xxxxxxx_x_;
    }

    internal bool IsLinkAt(___x__x_xx__x_____x__x_ position, out ___x__x_xx__x_____x__x_ linkStart)
    {
      string name;
      string link;
      ___x__x_xx__x_____x__x_ linkEnd;
      bool flag;
      ____x__x_xxxx______x_xxx.___xxx___x______x___xx(position, out name, out link, out linkStart, out linkEnd, out flag);
      // There is a link whenever the lookup returns a non-null link target. The link's start
      // position is passed back to the caller.
      return link != null;
    }

    internal bool IsBelleRenAt(___x__x_xx__x_____x__x_ position)
    {
      string name;
      string link;
      ___x__x_xx__x_____x__x_ linkStart, linkEnd;
      bool flag;
      ____x__x_xxxx______x_xxx.___xxx___x______x___xx(position, out name, out link, out linkStart, out linkEnd, out flag);
      // Besides being a link, the target must start with the prefix constant, compared without
      // regard to case.
      return link != null && link.StartsWith(__xx__xx____xxxx_xx__x_._x_x_x_x_x___x_xxxxxx_x,
        StringComparison.OrdinalIgnoreCase);
    }

    internal bool IsUrlAt(___x__x_xx__x_____x__x_ position)
    {
      // Build a zero-width selection at the position by setting all three of its positions to the
      // same value, so the query looks at that single point.
      __x____x_x__x__x_xxx_x__ selection = new __x____x_x__x__x_xxx_x__(new __xx__xx__x__xxxx__x____()
      {
        _xxx_x__x_x__x_xxxx_xx_ = position,
        _x_xx__x_x_____x_x__x_xx = position,
        _xxxxxx______xxxx__xx__ = position
      });

      _xxx___xxxx_xx___x__x___ info;
      _x_xxx___x_xxxxx__xxx details;
      ____x__x_xxxx______x_xxx._xxx_xx_xx__x__x____x._xx_____x_xxx__x__x__x_(selection, out info, out details);

      return info._xxxxxx_xx_xxx____xxxxx;
    }

    internal void EditLinkAtCaret()
    {
      // Edits the link at the position stored in the field.
      EditLinkAt(_____xx_x__x__x__xxx_xxx);
    }

    internal void ActivateReferenceAt(___x__x_xx__x_____x__x_ position)
    {
      _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____ kind = GetReferenceKind(position);
      switch (kind)
      {
        case _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____.__xx__xxxx_xx_xxx__xx_:
        {
          string name;
          string link;
          ___x__x_xx__x_____x__x_ linkStart, linkEnd;
          bool flag;
          ____x__x_xxxx______x_xxx.___xxx___x______x___xx(position, out name, out link, out linkStart, out linkEnd, out flag);
          // Read the link again and raise the event with it, passing zero coordinates and the
          // fixed position constant.
          _xxxxxxx_x_xx_xx_xx__ args = new _xxxxxxx_x_xx_xx_xx__(link, 0f, 0f, ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x, false);
          ___xx_xxx___xxx__x_xxx__(this, args);
          return;
        }
        case _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____.____xxx__x_x____x_____x:
          // The return value of this call is not used. The callback opens the thought whose id it
          // receives.
          ____x__x_xxxx______x_xxx._x_x_x___xxxx__xx__x(position);
          __xx_xx_x____xxx_x_xx_x(thoughtId =>
          {
            _________xx__x__x_x__xx_._xxx____x_x____xx___x__x(thoughtId, true, null);
          });
          return;
        case _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____._x_xxx___xxx___x__x_xxx_:
        {
          __x____x_x__x__x_xxx_x__ selection = new __x____x_x__x__x_xxx_x__(new __xx__xx__x__xxxx__x____()
          {
            _xxx_x__x_x__x_xxxx_xx_ = position,
            _x_xx__x_x_____x_x__x_xx = position,
            _xxxxxx______xxxx__xx__ = position
          });

          _xxx___xxxx_xx___x__x___ info;
          _x_xxx___x_xxxxx__xxx details;
          ____x__x_xxxx______x_xxx._xxx_xx_xx__x__x____x._xx_____x_xxx__x__x__x_(selection, out info, out details);

          // Query again at a zero-width selection. A Url type runs FollowUrl; anything else in
          // this kind runs FollowLink.
          if (info._x_xx_xx___x___x_xx_____ == __xxx__xxx_xxxxxxxxx__xx.Url)
          {
            ____x__x_xxxx______x_xxx._xxxx___x_x_x_x___x__(_x__x__xxx_xx___.FollowUrl);
            return;
          }

          ____x__x_xxxx______x_xxx._xxxx___x_x_x_x___x__(_x__x__xxx_xx___.FollowLink);
          return;
        }
        case _x_xx_xx____x_xxx_xx_xxx._xxx____xx___x__xx____.__x_x__x_xx_xxxxxxx_x_:
        default:
        {
          // Any other kind shows a long-lasting localized warning instead of doing anything.
          ____xxxxxxxxx_x_xx___xxx notification = ____xxxxxxxxx_x_xx___xxx._____x__x__x__xx_xxx__x_(
            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(____xx_xx_______x__xxx("", "íª\u007FÂ5ÆÜ´²ñ"), 0, false),
            _________xx__x__x_x__xx_.___x_______x__x__xxxx___,
            ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Warning,
            __xx_x_x_x_xxxxxx_x_x_x.Long);
          _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(notification);
          return;
        }
      }
    }

    internal void EditLinkAt(___x__x_xx__x_____x__x_ position)
    {
      string name;
      string link;
      ___x__x_xx__x_____x__x_ linkStart;
      ___x__x_xx__x_____x__x_ linkEnd;
      bool flag;
      // The method does nothing when there is no link at the position.
      ____x__x_xxxx______x_xxx.___xxx___x______x___xx(position, out name, out link, out linkStart, out linkEnd, out flag);
      if (link == null)
        return;
      // An empty name means the dialog shows the raw link text instead of a thought name.
      var selectedThoughtName = "";
      Guid brainId = default, thoughtId = default;
      if (link.StartsWith(__xx__xx____xxxx_xx__x_._x_x_x_x_x___x_xxxxxx_x, StringComparison.OrdinalIgnoreCase))
      {
        __xx__xx____xxxx_xx__x_.____xx__xx_xxxxx___xx_xx(link, ref brainId, ref thoughtId);
        // A prefixed link is parsed into two ids. The thought's name is shown only when the first
        // id is empty or matches the current one, and the lookup's check passes.
        if (brainId == Guid.Empty || brainId == _________xx__x__x_x__xx_.__x__xxx__xx_x_xx____)
        {
          ___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx target = _________xx__x__x_x__xx_.___xx_xxx___xx_______xxx(thoughtId);
          if (target._x___x_x__x___xxxxx_x())
          {
            selectedThoughtName = target.Thought.__x_xx__x____xx_xxx__x_;
          }
        }
      }

      var linkDialog = new _x_x__x___x_xxxxxxxx__(__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__, true, true, true);
      // The dialog is placed from the link's start, not from the position that was passed in.
      linkDialog.__x__xxx__x_x_x__x__x(_xxx___xx_x__x__xxxx____(linkStart, false));
      if (selectedThoughtName != "")
        linkDialog._____x____xx_____x__xxxx._xxx_x_______xx_x_xxx_xx = selectedThoughtName;
      else
        linkDialog._____x____xx_____x__xxxx._xxx_x_______xx_x_xxx_xx = link;
      linkDialog._____x____xx_____x__xxxx.__xx_xx__x__x_x_x_x_x_xx();

      linkDialog.____x_x_xx__xxx____x____ += (sender, args) =>
      {
        // With exactly one item selected in the dialog, the link is replaced with a link built
        // from that thought. The original link name is kept.
        if (linkDialog._x_xx_xxxx_x_xxx__x_x_x_.Count == 1)
        {
          __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought =
            _________xx__x__x_x__xx_.___xx_xxx___xx_______xxx(linkDialog._x_xx_xxxx_x_xxx__x_x_x_[0].___xx__xx_xx__xxx_xxx_).Thought;
          string belleRen = _xx__x_xx__xx_x__x__x__(thought);
          ____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(position, name, belleRen);
          return;
        }

        // Otherwise, if this field is set, a new child thought is created and linked to if one was
        // made. If it is not set, the text field is used when non-empty. Failing that, the link is
        // cleared with null only when the second text is also empty; if it is not, nothing
        // changes.
        if (linkDialog._xxxxxxx______x__x__ != null)
        {
          ___xx_xxxxxxxxx____xx__x._____xxx____xx___x__xx_ created = _________xx__x__x_x__xx_.__x__xx__xx___xx_x___x_(
            _________xx__x__x_x__xx_._____x_xx_xxxxx__xx___x_.Id,
            ____x_xxxxx_x_x___x___x.___x___x__x_x_x__xxx_x._x_xx_xx_xx_xxxx_xx_____(),
            linkDialog._xxxxxxx______x__x__,
            __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Child,
            null,
            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxxxx_x_xx_xxx____xx,
            false,
            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_xx_x_x_xx_xx____x_);
          if (created.Thoughts.Count > 0)
          {
            string createdLink = _xx__x_xx__xx_x__x__x__(created.Thoughts[0]);
            ____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(position, name, createdLink);
          }
        }
        else
        {
          if (!string.IsNullOrEmpty(linkDialog._x_xxx_xxx_x_x_xxxx))
          {
            ____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(position, name, linkDialog._x_xxx_xxx_x_x_xxxx);
            return;
          }

          if (string.IsNullOrEmpty(linkDialog.__x_xxx_x_xx___xx_x___x))
          {
            ____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(position, name, null);
          }
        }
      };
      linkDialog.Show();
    }
  }
}
