/*
 * Partial editor control, a VBox implementing IIxlerioNotesEditor, that reacts to link clicks,
 * right-clicks and a few other element events. Link clicks are classified by URL prefix, by parsed
 * brain and thought identifiers, or by other URL checks. Each class is then sent to an attachment
 * menu, thought handling, a calendar view or the general URL opener. The right-click handler
 * classifies the clicked position the same way to choose a context menu, and both handlers replace
 * the shared link object in _xx_xx_xx__x__x_xxxx_xx_. Other members render a thought's Markdown
 * into a TempFiles path, caching heights in a static dictionary, and rewrite one line of a stored
 * thought when its modification time still matches the link.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio.belretec;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using Xwt;
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
  public partial class __x__xxxxxxx__x_xxx_____ : VBox, IIxlerioNotesEditor
  {
    /// <summary>
    /// Link-click handler that tries each URL case in order: the link-object prefix, a second
    /// prefix, the flag on e, a combined URL and settings check, and finally a fallback. Every path
    /// that does not throw ends by setting _xx_x__xx___xxxx_xx__x_ on e to true.
    /// </summary>
    private void ___xxx__xxx__x_xxx_(
    object sender,
    __xx____xx__xxxx__x__xx e)
    {
      // These four Guids are filled by ref from ___xxxxxx___x_x_____xx_x. brainId and thoughtId
      // serve the flagged branch, and linkBrainId and linkThoughtId serve the fallback branch.
      Guid brainId = new Guid();
      Guid thoughtId = new Guid();
      Guid linkBrainId = new Guid();
      Guid linkThoughtId = new Guid();
      if (e._x_xxx___xxx_xx_xx_xx_x_.StartsWith(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__.__x_xx_x_x__x__xx__x_xx))
      {
        // Clears this field before the new link object replaces the current one; the right-click
        // handler does the same.
        ____xxx_x__x__xxx_x____x.__xx___x_____xx__xx_xxxx = null;
        // The new link keeps the click position from e so later handlers can find where it sits in
        // the document.
        _xx_xx_xx__x__x_xxxx_xx_ = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__(e._x_xxx___xxx_xx_xx_xx_x_)
        {
          _x_x_xx____xx_xxxx = e._x___xxxxxxx_xx____x_x_
        };
        switch (_xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_)
        {
          case WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.Attachment:
            _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x.__xxx_xx_xxx_xxx_xxxx___, e._x__x__x_x_xxx_x_x_x__x, e.___xx___x__xxx___xxx___, null);
            break;
          case WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.Thought:
            // When the setting is off, the thought may still open directly if the count below is
            // zero and the platform check in _____x_____x_x_x___xx_ is false.
            bool openDirectly = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx_x___xx__x_xxx_xx__x_;
            if (!openDirectly)
            {
              WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x thought = __xx_xx___x____xx_xxxx._xxxx_xx_xxxxx___xx_xx__(_xx_xx_xx__x__x_xxxx_xx_.__x_x_x__x____xxxx_x_xx.Value);
              if (____xxx_x__x__xxx_x____x._xxx__x_x_x_x__x__xx__x_(thought, ____xxx_x__x__xxx_x____x.__xxx_x_x_x_xx__x_____xx) == 0 && !_____x_____x_x_x___xx_(thought))
                openDirectly = true;
            }
            if (openDirectly)
            {
              _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<___x_x__xx____xx___xx._x___xx_x__x__x_x_____x_>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
              break;
            }
            _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<___x_x__xx____xx___xx._xxx________xx___xx_x__>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
            break;
          case WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.CalendarEvent:
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x calendarEvent = __xx_xx___x____xx_xxxx.__x___xxx_xx__xxxxx__x_(_xx_xx_xx__x__x_xxxx_xx_._x_x_x___x___xx_xxx_.Value).CalendarEvent;
            _xxx_____x____x_xxx___ calendarView = __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x;
            // With no calendar view available, the event is dropped quietly instead of failing.
            if (calendarView == null)
            {
              break;
            }
            calendarView._____xxx_xxx_xxx_x_x__x_(calendarEvent);
            break;
          default:
            // Any link kind not listed above is treated as an error, and the kind is appended to
            // the message.
            throw new Exception(_x_xxx_______xxx_xx___xx("", "?À«¬") + string.Format("{0}", (object) _xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_));
        }
      }
      else if (e._x_xxx___xxx_xx_xx_xx_x_.StartsWith(_x_xxx_______xxx_xx___xx("ä", "[\r¤ºN\u0089zõu\u0091\u00AD")))
      {
        // Substring(1) removes only the first character of the URL before passing it on.
        _xx__xxx_x_x_x_xx_x__.___xx__xx_x__xx___xx__(e._x_xxx___xxx_xx_xx_xx_x_.Substring(1));
      }
      else if (e._xxxx______xx_x_x_xx_x_x)
      {
        // ___xxxxxx___x_x_____xx_x returns the kind of link found and writes the parsed
        // identifiers into the ref Guids.
        switch (WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx.___xxxxxx___x_x_____xx_x(e._x_xxx___xxx_xx_xx_xx_x_, ref brainId, ref thoughtId))
        {
          case WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.Thought:
            __xx_xx___x____xx_xxxx._x__x__xxxx__xx__xx____x.___x_xx_x_xxxxxxx_xx__xx(new List<Guid>()
            {
              thoughtId
            }, true);
            break;
          case WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.BrainThought:
            // A BrainThought link is acted on only when its brain matches __x_x_xxxx_xxx_xx__x_xx;
            // a link to any other brain does nothing in this branch.
            if (!(brainId == __xx_xx___x____xx_xxxx.__x_x_xxxx_xxx_xx__x_xx))
              break;
            __xx_xx___x____xx_xxxx._x__x__xxxx__xx__xx____x.___x_xx_x_xxxxxxx_xx__xx(new List<Guid>()
            {
              thoughtId
            }, true);
            break;
          default:
            // Any URL that is not a thought link is opened through the general opener with true.
            __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(e._x_xxx___xxx_xx_xx_xx_x_, true);
            break;
        }
      }
      else if (WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._x__x___x_x_xx__x___xx(e._x_xxx___xxx_xx_xx_xx_x_) && _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx_xxx_xxx_x_________x && ____xxx_x__x__xxx_x____x != null && !WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x._x_x_xxxxx__x_____x_____(e._x_xxx___xxx_xx_xx_xx_x_))
      {
        // This branch needs all four conditions: the URL check, the setting, a non-null target,
        // and the second URL check being false.
        ____xxx_x__x__xxx_x____x._xxxx___xx___xx__xx_x_x(e._x_xxx___xxx_xx_xx_xx_x_);
      }
      else
      {
        Guid? targetThoughtId = null;
        switch (WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx.___xxxxxx___x_x_____xx_x(e._x_xxx___xxx_xx_xx_xx_x_, ref linkBrainId, ref linkThoughtId))
        {
          case WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.Thought:
            targetThoughtId = linkThoughtId;
            break;
          case WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.BrainThought:
            if (linkBrainId == __xx_xx___x____xx_xxxx.__x_x_xxxx_xxx_xx__x_xx)
              targetThoughtId = linkThoughtId;
            break;
        }
        if (targetThoughtId.HasValue)
          __xx_x_xxxxxxxxx__x___x = new __x__xxxxxxx__x_xxx_____._xx_xx__x_x_xxx__x_x_x_(targetThoughtId.Value, e._x__x__x_x_xxx_x_x_x__x, e.___xx___x__xxx___xxx___);
        __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(e._x_xxx___xxx_xx_xx_xx_x_, true);
      }
      e._xx_x__xx___xxxx_xx__x_ = true;
    }

    /// <summary>
    /// Returns true only on Mac with the setting enabled and the thought's kind set to Type, Normal
    /// or Tag. Otherwise it returns false, so the Thought case does not force openDirectly.
    /// </summary>
    private bool _____x_____x_x_x___xx_(
    WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x thought)
    {
      if (!WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac || !_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_xxxxxxx__xx_x_xx_xx)
        return false;
      return thought.___x_xxx_xx_xxx_xx____xx == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Type || thought.___x_xxx_xx_xxx_xx____xx == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Normal || thought.___x_xxx_xx_xxx_xx____xx == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Tag;
    }

    /// <summary>
    /// Returns the render target path for thoughtId at the given width and outputs the rendered
    /// height. rendered is true only when a render actually ran during this call.
    /// </summary>
    public string __x_xxx__x_xx___xxx__xx(
    Guid thoughtId,
    int width,
    out int height,
    out bool rendered)
    {
      // The path includes both width and thoughtId, so each width of a thought has its own file.
      string text = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(_x_xxx_______xxx_xx___xx("\u0004>,:K", "¬úÁà\u0089Ï¡") + string.Format("{0}", (object) width) + _x_xxx_______xxx_xx___xx("¼", ".I\u0088\u0091IbÍ") + string.Format("{0}", (object) thoughtId) + _x_xxx_______xxx_xx___xx("«üýý", "\u0090æ%è;\u0011¦"));
      int num1 = width;
      string str = __xxx__xx_______xxxx__x(thoughtId, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Markdown, out DateTime modified);
      Tuple<Guid, int> key = new Tuple<Guid, int>(thoughtId, width);
      Tuple<DateTime, int> tuple;
      // Re-renders when no entry exists for (thoughtId, width) or the entry predates the thought's
      // modification. For example, an entry stored at time 5 with modified at time 7 triggers a
      // new render, while modified at time 4 reuses the cached height.
      if (!_x_x_x_xx_xx_xxxxxxx__x.TryGetValue(key, out tuple) || tuple.Item1 < modified)
      {
        _xxxxxx___x_xx_xx_x_x__x(str, __xx_xx___x____xx_xxxx._____x___x__xxxx____xx_(thoughtId), text, width, num1, 10, 216, out height, 1.2f, _x_x_____x____xx__x_x___());
        // Stores the render time rather than modified, so later edits compare against the moment
        // of rendering.
        tuple = new Tuple<DateTime, int>(DateTime.UtcNow, height);
        _x_x_x_xx_xx_xxxxxxx__x[key] = tuple;
        rendered = true;
      }
      else
        rendered = false;
      // In both branches height comes from the tuple; after a render this equals the value just
      // produced.
      height = tuple.Item2;
      return text;
    }

    /// <summary>
    /// The cache is static, so clearing it affects every instance of this editor.
    /// </summary>
    public static void __xx__xx__x_x____x_x___x() => _x_x_x_xx_xx_xxxxxxx__x.Clear();

    /// <summary>
    /// Builds the text used for rendering. It fetches the thought's text in the given format, cuts
    /// it to the line limit, and prefixes optional parts chosen by flags.
    /// </summary>
    public string __xxx__xx_______xxxx__x(
    Guid thoughtId,
    WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ format,
    out DateTime modified)
    {
      string text1 = __xx_xx___x____xx_xxxx.___xxxxxxxxxxxx_x___x_xx(thoughtId, format, out string _, out modified, false);
      int num = 0;
      // Counting stops before the last character, so a trailing newline is never counted. Once the
      // count passes the limit, everything after that newline is removed. With a limit of 2,
      // "a\nb\nc\nd" becomes "a\nb\nc\n", which keeps limit + 1 lines.
      for (int index = 0; index < text1.Length - 1; ++index)
      {
        if (text1[index] == '\n')
        {
          ++num;
          if (num > ____xxxxx_x__xx_x_xx__x)
          {
            text1 = text1.Remove(index + 1);
            break;
          }
        }
      }
      string str1 = "";
      if (__x_x__x___xx_____xxx__x)
        str1 = _xx__xxx__x_____x____x__.____xx___xxx_x_x_xx_x(thoughtId, format) + _x_xxx_______xxx_xx___xx("\u0098", "Ë''xÒÃºÅu");
      string str2 = "";
      // This prefix is added only when its flag is set and the lookup for this thought returns a
      // non-empty value.
      if (__x___x_____xxxxxx_xx_xx && !string.IsNullOrEmpty(__xx_xx___x____xx_xxxx._xxxx__x_x___x____xxx_xx(thoughtId, format)))
        str2 = _xx__xxx__x_____x____x__._xx_x__xxxxx_x_xxxx_x_x(thoughtId, format) + _x_xxx_______xxx_xx___xx("\u0080", "úRÒjÐÄÙ");
      string str3 = _xx__xxx__x_____x____x__._x___xxx_xxxxxx_x__xxxxx(thoughtId, format);
      // The separator is appended only when the third part has content, so an empty part adds
      // nothing.
      if (str3.Length > 0)
        str3 += _x_xxx_______xxx_xx___xx("\u008C", "41¾bdÁa");
      // The ending of the body is normalized: one character is trimmed in the first case, and a
      // suffix is appended when the second ending is missing.
      if (text1.EndsWith(_x_xxx_______xxx_xx___xx("×î", "¬CÒ\u001B\u000B0\u000F")))
        text1 = text1.Remove(text1.Length - 1);
      else if (!text1.EndsWith(_x_xxx_______xxx_xx___xx("\u0096", "\u0099áä<ÇYò¦@\u0019\u008B8P")))
        text1 += _x_xxx_______xxx_xx___xx("]", "");
      return str1 + str2 + str3 + text1;
    }

    /// <summary>
    /// Set only by the right-click handler, from the position that was clicked.
    /// </summary>
    public _x__x_x___x_xx_x_xx_xx __x_x_____xxxx___xx { get; private set; }

    /// <summary>
    /// Link under the most recent click or right-click, or null after a right-click on plain text.
    /// </summary>
    public WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__ _xx_xx_xx__x__x_xxxx_xx_ { get; set; }

    /// <summary>
    /// Right-click handler. It records the position, resets and re-detects the link there, and then
    /// picks one context menu.
    /// </summary>
    public void __xxx_x_xxxxx__xxx____(
    float x,
    float y,
    IxlerioDocPosition position)
    {
      ___xx_x_x_xxx_x_xxxxxxx_ = position;
      __x_x_____xxxx___xx = _xx__xxx_x_x_x_xx_x__._xx_x___x_x____xx_x__xx(position);
      _xx_xx_xx__x__x_xxxx_xx_ = null;
      string linkText;
      string linkUrl;
      IxlerioDocPosition linkPosition;
      bool linkFlag;
      _xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(position, out linkText, out linkUrl, out linkPosition, out linkFlag);
      if (linkUrl != null && linkUrl.StartsWith(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__.__x_xx_x_x__x__xx__x_xx))
      {
        ____xxx_x__x__xxx_x____x.__xx___x_____xx__xx_xxxx = null;
        _xx_xx_xx__x__x_xxxx_xx_ = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__(linkUrl)
        {
          _x_x_xx____xx_xxxx = position
        };
      }
      // When this check on the clicked position is false, a selection-aware menu is shown; link
      // menus are considered only when it is true.
      if (!___x_xx_xx_xxxx___xx____._x__xx__xxx___xx_x___(___xx_x_x_xxx_x_xxxxxxx_, ___xx_x_x_xxx_x_xxxxxxx_, false, false))
      {
        // Each call is used only for one out value: the first gives selectionStart and the second
        // gives selectionEnd. linkPosition is overwritten as a throwaway by both.
        ___x_xx_xx_xxxx___xx____.ShowSystemMenu(____x___x___x_x_x_xx__xx, false, out IxlerioDocPosition selectionStart, out linkPosition);
        ___x_xx_xx_xxxx___xx____.ShowSystemMenu(__x__x__x_xx__x_xxxx_x_x, false, out linkPosition, out IxlerioDocPosition selectionEnd);
        List<MenuItem> menuItemList = _xx__xx_x__x___xx__xxx._____x_x__x_x_x__x__(position, _xx__xxx_x_x_x_xx_x__);
        // Bounds are inclusive, so a click exactly at either end counts as inside the selection.
        if (___xx_x_x_xxx_x_xxxxxxx_ >= selectionStart && ___xx_x_x_xxx_x_xxxxxxx_ <= selectionEnd)
        {
          _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x._x_xxx_x_x_xx_xx_x_xxxx_, x, y, menuItemList);
          return;
        }
        _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x._x_xxxxxxxx_____xxx_x_, x, y, menuItemList);
      }
      else if (_xx_xx_xx__x__x_xxxx_xx_ != null)
      {
        // A Thought link calls with null and false and shows no menu from this method.
        if (_xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_ == WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.Thought)
          _xx__xx_x__x___xx__xxx._x_xxxxx___xxxxx_xx_xx(null, false);
        else if (_xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_ == WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.CalendarEvent)
        {
          // The calendar view is dereferenced without a null check here, unlike the click handler.
          __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__xx_x_xx_xxx_xxx_xx___x.__xxxxx___x_x__x____xx_.___x_xx_xxx_x_xx__x_x_x_ = _xx_xx_xx__x__x_xxxx_xx_._x_x_x___x___xx_xxx_;
          _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x.___x_xx_x_x__x_xx_____x, x, y, null);
        }
        else
        {
          // Link kinds other than Thought, CalendarEvent and Attachment return without showing any
          // menu.
          if (_xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_ != WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.Attachment)
            return;
          _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x.__xxx_xx_xxx_xxx_xxxx___, x, y, null);
        }
      }
      else
        _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x._xxxx_xxxxx__x_____x___, x, y, null);
    }

    public void _x_xx___xxx_x____x__xx__(
    float x,
    float y,
    ______x____xxx___x__xx element)
    {
      // Only elements of type ___xxx_xxxx_xx_xx_x_xxx_ are stored and get a menu; every other
      // element is ignored.
      if (!(element is ___xxx_xxxx_xx_xx_x_xxx_))
        return;
      __x_xx_xxxxxx_xxx___xxxx = element;
      _xx___x_x__xxxx_xx_xx_x(__xxxxx___x__x__x____x.___x____xxxx____x__xxx, x, y, null);
    }

    public void __xxx_xx_xx___x_xx__x__(
    float x,
    float y,
    ______x____xxx___x__xx element)
    {
      // Flips the flag on each call regardless of coordinates or element.
      _______x_xxxx__x___xx__._x_x__x_xx______x_xxxx = !_______x_xxxx__x___xx__._x_x__x_xx______x_xxxx;
    }

    /// <summary>
    /// Reads six positional values from the link: two Guids, a line index, a start, a length and a
    /// tick count. Parse throws if any is malformed or missing.
    /// </summary>
    private void ___x__xxxxx__xx___xx__x(
    WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__ link)
    {
      Guid guid1 = Guid.Parse(link._xx_x_x__x__x___xxx_x__x[0]);
      Guid guid2 = Guid.Parse(link._xx_x_x__x__x___xxx_x__x[1]);
      int index1 = int.Parse(link._xx_x_x__x__x___xxx_x__x[2]);
      int num1 = int.Parse(link._xx_x_x__x__x___xxx_x__x[3]);
      int num2 = int.Parse(link._xx_x_x__x__x___xxx_x__x[4]);
      DateTime dateTime = new DateTime(long.Parse(link._xx_x_x__x__x___xxx_x__x[5]));
      string text = __xx_xx___x____xx_xxxx.___xxxxxxxxxxxx_x___x_xx(guid2, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Markdown, out string _, out DateTime modified, false);
      // The edit applies only if the thought's modification time still equals the recorded ticks;
      // any change since then logs code 1107 and shows a message instead.
      if (dateTime != modified)
      {
        ___x_x__xx__x__x_x_xx_xx._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("", "z+5\u000FÖ¥Sf") + string.Format("{0}", (object) guid2) + _x_xxx_______xxx_xx___xx("Úulbr>HCWS'!*2}\u0017\u0002\u001C\u001Aå§ãðò×ÃÞÖÌæ¹±£\u0096É\u0087\u0096\u008D&nuwA\\\\VJ (}", "¢\u009BBz!ñ±\rö_Q8\u0013À"), Array.Empty<object>()), 1107);
        string str1 = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("", "['ñÙ\u008D.ñ\u0082ecPñ"), 0, false);
        string str2 = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("`ZH&9\u0014<6\u0012\u0002\u0006UÁèþùñÑàÚÔª\u0085ª¸©\u008D\u0084\u009C·n|j[r@BTP%#", "\u00ADÉy=¡\u009By\u001C)Î"), 1, false);
        _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(str1, str2);
      }
      else
      {
        string[] strArray = text.Split(new char[1]{ '\n' });
        WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(guid1).Thought;
        string str3 = _xxxxx_______x___xx__xxx(thought);
        string str4 = strArray[index1];
        // Substring(num1, num2) takes num2 characters from num1. For example, with "see foo here",
        // num1 4 and num2 3, it gives str5 "foo", str7 "see " and str8 " here".
        string str5 = str4.Substring(num1, num2);
        // The selected text is wrapped with pieces built around str3, which is derived from the
        // thought found by guid1.
        string str6 = _x_xxx_______xxx_xx___xx("é", "") + str5 + _x_xxx_______xxx_xx___xx("O1", "ä.Iµç·ýØ\u001D\u000B¯") + str3 + _x_xxx_______xxx_xx___xx("\0", "P²GÞ_.¥");
        string str7 = str4.Remove(num1);
        string str8 = str4.Substring(num1 + num2);
        string str9 = str7 + str6 + str8;
        strArray[index1] = str9;
        string str10 = string.Join(_x_xxx_______xxx_xx___xx("F", "äR\u008B\u0089("), strArray);
        // Saves the rebuilt text back under guid2 in Markdown format, then refreshes using the two
        // fields.
        __xx_xx___x____xx_xxxx.____xxx_xxxxx_x_x__x_xx(guid2, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Markdown, str10, false, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.Auto);
        _xx_x__xx_x_xx___xx____(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x, false);
      }
    }

    private void _x_xxx__xxx___xxxx____(
    object sender,
    _xxxxxx_x__xx_x_xx_xxx e)
    {
      // Continues when the flag is set or the current thought's kind is Normal; otherwise it
      // returns without acting.
      if (!___x_x_________xxxx_xx__ && _xxx_xx_x_xxx_xxxx_x_x.___x_xxx_xx_xxx_xx____xx != WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Normal)
        return;
      __xx_xx___x____xx_xxxx.__xxxxx_xx___x__x_x_xxx(e._xxxxxx___x___xx__x_x_x_, ____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x);
    }

    /// <summary>
    /// Applies a URL read from a property: an empty value when the URL is blank, or a parsed value
    /// otherwise. Returns at once when the source property is null.
    /// </summary>
    public void _x_x_x__x___xx_xxx_xxxx(
    object sender,
    EventArgs e)
    {
      if (__xx_xx___x____xx_xxxx._x__xxxx_x__xxx_x_xx___x == null)
        return;
      string originalUrl = __xx_xx___x____xx_xxxx._x__xxxx_x__xxx_x_xx___x._x______x__x_x__xx__;
      if (string.IsNullOrWhiteSpace(originalUrl))
      {
        _xx__xxx_x_x_x_xx_x__._xx_____xxxxxxxxxx_xxxxx(new _x__xxx___xxxx__x_xx__x_(), false);
      }
      else
      {
        _x__xxx___xxxx__x_xx__x_ other = __xxxxxxxxxxx_x__xxx__x._xx__xx_x___xx____xx__x_(originalUrl);
        // Falls back to a second parser when the first returns null.
        if (other == null)
          other = _x__xxx___xxxx__x_xx__x_._x_xx_x____xxxxx_xxxx(originalUrl);
        if (other != null)
        {
          _xx__xxx_x_x_x_xx_x__._xx_____xxxxxxxxxx_xxxxx(other, false);
          // The event is raised only when a value was applied; the null-conditional chain skips it
          // if the view or handler is missing.
          __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x?.____xxx__xx_x__x_x_x_x__?._x__x___xxx__x__x_(this, EventArgs.Empty);
        }
        else
          ___x_x__xx__x__x_x_xx_xx.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("\u0018\u0004\u0005\u001F\u001Få¨ûù½ÈÄÓÝà³¦°±\u0086Ê\u0097\u008Aoj.fyW^XVX5wt", "¸\u00A0\\¨W\u009B6ò") + originalUrl, Array.Empty<object>()), 1157);
      }
    }
  }
}
