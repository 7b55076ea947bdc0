/*
 * Drives a settings window: it pushes display preferences out to every view returned by a view
 * lookup, builds a popup menu that toggles per-field settings, and keeps dependent controls and
 * preview labels in step with their inputs. While labels and check boxes are built, each one can
 * also be added to a shared static list of search entries, which a regex search is run against
 * later. A widget whose key matches a stored key becomes the highlight target. A 50 ms timer and
 * DrawHighlight then paint a rounded mark behind that widget and clear it after four seconds.
 */
using _x__x_xx_x_x___xx_xx__x_;
using __xx_xxxx_xxx____x____x;
using __xx_x__x_____xxxx_xxx_;
using _x___x__xx_________xx_x;
using _x_xx_xxx____x__xxx_xx_;
using __x_x_x_x_x___xxxxx__xx;
using _x___xx_x_x__xxx_________x;
using ___x_x_x_x_x___xxxxx__x;
using _x_xx_x__x_x__x____xxx;
using _x___x_x__x_xx_____xx__xx;
using _____x__x_x__x___xxxxx;
using _xx___x__________xx___x;
using _xxx______x_x____xxx__x_;
using _xxxxx__x_x_______x__x_x;
using _xxxx_______xxxx__x____x_;
using _____________x_x_xx____;
using ___x_x__________xxx_x_xx;
using _x_x_x_x_x_____x__xx___;
using ___x_x___xx__x__xx_xxxx__;
using _____xx__x_x_________x_;
using WelreLio;
using WelreLio._____xx_____________xx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___xxx___xx_x_x_xxx;
using WelreLio.___xxx_x_________xx;
using WelreLio.__x__x___x_xx_x_x_x;
using WelreLio.__x_xxxxxxxx_x__x_xx_x;
using WelreLio.__xx____x_xx___x_xx__x;
using WelreLio.__xx_x_xxx_x__xx__x_xx_x;
using WelreLio.__xx_xxxxx___x_xxx__xx;
using WelreLio.__xxx_x_x__xx___x__x__;
using WelreLio.__xxx_xxxxxx_x_xxxx;
using WelreLio.__x_xx_xx__x_x___xx__;
using WelreLio.__xxx___xxx_x_x_xx_x_;
using WelreLio.__xxx__x___xxx_x_x_x__;
using WelreLio.__xx_x___xx_x__xxxx;
using WelreLio.__x____x____xxxx_xx_;
using WelreLio.__xx_xxx_x__x___x_x__;
using WelreLio.__xx_xx_xxx_x_x_____x;
using WelreLio.__xxx__xx__xxxxx_x;
using WelreLio.__xxx___xxx____x__xxx_;
using WelreLio.__x__xxx___x_x_xx_xx_;
using WelreLio.__x___x____x_xx_x___;
using WelreLio.__xxxxxx__xxxxx___x_x_xx;
using WelreLio.__x___x_x___xxxxxx_xxx;
using WelreLio.__xxx___xxxxx_xxxx__x;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using WelreLio.__xx____x_xx___x_xx__x._x_x___x_xx_x___x____xxx_xx;
using WelreLio.__xx____x_xx___x_xx__x._xxxx_xx__xx__x_x_xx_x_x;
using WelreLio.__xxx_x_________xx___x;
using WelreLio.__xxx_x_xxxxxx_x_xxxx;
using WelreLio.__xxxxxx__xxxxx___x_x_xx.__x__x_xx_xxx_x_x___x_x.__xxx__xx___x_xx_x___x_x;
using WelreLio.__xxxxxx__xxxxx___x_x_xx.__x__x_xx_xxx_x_x___x_x.__xxx__xx___x_xx_x___x_x.___xx__xx_x____x__x__xx.__xx_x__x___x_x___xxx_;
using WelreLio.__xxxxxx__xxxxx___x_x_xx.__x__x_xx_xxx_x_x___x_x.__xxx__xx___x_xx_x___x_x.___xx__xx_x____x__x__xx.__xx_x_xxxxx____x_xx__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___xxx___xx_x_x_xxx.___xx___xx_xx____x____x.__xx_x_x_x_x__x___x;
using WelreLio.___xxx___xx_x_x_xxx.___xx___xx_xx____x____x.__xx___xxx_x___xx_xx;
using WelreLio.___xxx___xx_x_x_xxx.___xx___xx_xx____x____x.__xx__xxxxx_x____xxx;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
  public partial class _xx_xxx__x___x_xx_x___x : __xxxxxx__xxxxx___x_x_xx, ITabbedWindow
  {
    /// <summary>
    /// Copies two settings onto each view and its related check boxes. When the second setting is
    /// on, the first check box is given opacity 0, which hides it while it keeps its place in the
    /// layout.
    /// </summary>
    private void ApplyViewToggleSettings()
    {
      foreach (__x_x_x__x__xxx_xxxx__x view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
      {
        // The view flag is true when either setting is on. For example, with the first off and the
        // second on it is still true.
        view._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._xxx___x_xxxx_x__x__x_x_ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_xxx__x_xx_x_xx___x || _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_x_xx_x_xxx_xx;
        // Runs after the assignment, so the view's refresh sees the new flag value.
        view._xxx_xxxxx___xx_____x_x_._xx_x_xx___x_xx__xxx._____x____xxx___x__xxx_();
      }
      __xx_xxxxxxxx___x_xx___x.State = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_xxx__x_xx_x_xx___x ? CheckBoxState.On : CheckBoxState.Off;
      if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_x_xx_x_xxx_xx)
      {
        // The second check box shows the opposite of its setting: Off while the setting is on.
        _xxxx_x_xx_xx___xxxx__x.State = CheckBoxState.Off;
        __xx_xxxxxxxx___x_xx___x.Opacity = 0.0;
      }
      else
      {
        _xxxx_x_xx_xx___xxxx__x.State = CheckBoxState.On;
        __xx_xxxxxxxx___x_xx___x.Opacity = 1.0;
      }
    }

    private void WireFieldMenuButton()
    {
      // The field list, the menu items and the index-to-field map are all rebuilt on each click,
      // so the menu follows the current field set.
      _xxxxx__x_x___x_xx_xxx__.Clicked += (sender, e) =>
      {
        // A click does nothing while an earlier popup exists and has that flag set.
        if (_x__xxx__xx_x_______xxx_ != null && _x__xxx__xx_x_______xxx_.__xx____x_xx__x____xx_x)
          return;
        _x_xxxx_x__xxx___x_x_ = __xxx_x__xx_x_x__xx_xx__._x__x_xxxx_x_xxx_x___xx;
        ___x__xxx_xxx_x__x_x__x = new List<_x_x_xx_x__xxx__xxx_x__>();
        _x_x___xxx_x____x_xxxxxx = new Dictionary<int, _xxx___xx_____xx>();
        // index1 counts every added item, including the second kind, so the map keys line up with
        // item positions. flag starts true, so a second-kind entry is dropped if it comes first or
        // right after another one. For example, fields A, S, S, B give items A(0), S(1), B(2) and
        // the map {0:A, 2:B}.
        int index1 = 0;
        bool flag = true;
        foreach (_xxx___xx_____xx field in _x_xxxx_x__xxx___x_x_)
        {
          if (field.__xxxx_x__xx____xx__x_xx == default (__x___xx__xx__xxx___xxx) && field._x_x_xxxxxxxxx_xx_x_xxxx.__x_x_x_xxxxxx_x__xx_xxx)
          {
            // The item's flag is the negation of the settings lookup for the field's key, and
            // OnFieldMenuItemClicked writes it back the same inverted way.
            ___x__xxx_xxx_x__x_x__x.Add(new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx.___x_x_xx_xxxxx_xx_xxx_x, __x_x____x_x___xx__xx_._x_xxx___xxxx___x_x__x_, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, default (_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x))
            {
              ___xx_xxx__x__x_x__xxxx = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_xxxx_x__xx_xx_xx__xx(field._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx),
              __x__xx_xxx_x_xx____xxx = ___x_xx_x__x_xx____xx___.__x__xx_xxx_xxx_xx_x__x(field._x_x_xxxxxxxxx_xx_x_xxxx)
            });
            _x_x___xxx_x____x_xxxxxx.Add(index1, field);
            ++index1;
            flag = false;
          }
          else if (field.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._x___x__x_xxxx__xx__x && !flag)
          {
            ___x__xxx_xxx_x__x_x__x.Add(new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x______x_x_xx__xxx_xx_, __x_x____x_x___xx__xx_._____xx__x__x___x_x__x_x, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, default (_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x)));
            ++index1;
            flag = true;
          }
        }
        Rectangle rectangle = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(_xxxxx__x_x___x_xx_xxx__);
        // The anchor rectangle comes from the button's bounds, but its width is forced to 330.
        rectangle.Width = 330.0;
        _x__xxx__xx_x_______xxx_ = new ___xx____x__x___x__x_(Content, rectangle, _xxxxx__x_x___x_xx_xxx__.ParentWindow, (Window) null, (string) null, false, (Widget) null, true, true, true);
        _x__xxx__xx_x_______xxx_.__xxxx_x__xxxxx__xx__x__(___x__xxx_xxx_x__x_x__x);
        // The handler passes the popup and the clicked item on, so the item's index can be mapped
        // back to its field.
        _x__xxx__xx_x_______xxx_.__xx_xx__xx__x__xx_x____ += (menuSender, args) => OnFieldMenuItemClicked(_x__xxx__xx_x_______xxx_, args._x_x_x_______xxxx___);
      };
    }

    /// <summary>
    /// Only indices in the map act, so clicks on second-kind items are ignored. The value stored is
    /// the negation of the item's Selected state.
    /// </summary>
    private void OnFieldMenuItemClicked(___xx____x__x___x__x_ popup, __x_x_xx__x_____xxxxx_x item)
    {
      if (!_x_x___xxx_x____x_xxxxxx.ContainsKey(item._x_xxx_xx_x_x__xxx__x))
        return;
      bool flag = !item.Selected;
      _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx_x_xx_xx_xxxx_xx_x_x(_x_x___xxx_x____x_xxxxxx[item._x_xxx_xx_x_x__xxx__x]._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx, flag);
    }

    /// <summary>
    /// If the pattern text passes the check, the preview shows the current time formatted with the
    /// converted pattern. Otherwise it shows a message assembled from text pieces.
    /// </summary>
    private void UpdateDateFormatPreview()
    {
      if (___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xx__x_xx_xxx__x______(__x_x_x_x__xx_xx___x___.Text))
        __x_x_xx__xxxxx__xx_x_x_.Text = DateTime.Now.ToString(___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xxx__xxx____x_x_x__x(__x_x_x_x__xx_xx___x___.Text));
      else
        __x_x_xx__xxxxx__xx_x_x_.Text = Unscramble("\x0090", "\x0014DríÎÇ\x0094mÄ@\x0084W\r[") + _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("\u00CE\u00F8\u00F9\u00F3\u00C9\u00CA\u009A\u00EB\u00B0\u00AC\u00B6\u00B2\u00AC\u0080\u0082\u0090\u009Fq'SbmQC^~ <*\u00102\u0016\u0006\u0013\r\u00CE\u00E8\u00FA\u00F0\u00EF", ""), 2, false) + Unscramble("\x00C7", "°<¸I¦óï§J");
    }

    private void RefreshAllBrainViews()
    {
      foreach (__x_x_x__x__xxx_xxxx__x view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
        view.____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x_x___x___xx_____x_x(false, 1f);
    }

    private void InvalidateAllViews()
    {
      foreach (__x_x_x__x__xxx_xxxx__x view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
        view._xxx_xxxxx___xx_____x_x_._x_x____x_xxx______x___x();
    }

    private void ApplyCalendarSettings()
    {
      foreach (__x_x_x__x__xxx_xxxx__x view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
      {
        // The week starts on Monday when that setting is on and on Sunday otherwise.
        _x_x_x_xx_x_____x__xx___ calendar = view._x_xx__xxxxxx___x_x__x__;
        calendar._____xxxxxxx__xx__x____x.___xx__x___xx___x__x__x_ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xxxxxx_x___x_x___xxx;
        calendar._x_x_____x_x____x___x_x._x__x__xx________xxx_x_x = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xx____xxxx__xx___x_ ? DayOfWeek.Monday : DayOfWeek.Sunday;
      }
    }

    /// <summary>
    /// Maps font sizes 8 to 30 onto 0 to 1, so 19 gives (19 - 8) / 22 = 0.5. Sizes outside that
    /// range are not clamped and give values outside 0 to 1.
    /// </summary>
    public static float FontSizeToSliderValue(float fontSize)
    {
      return (fontSize - 8f) / 22f;
    }

    /// <summary>
    /// Inverse of FontSizeToSliderValue: 0.5 gives 8 + 22 * 0.5 = 19.
    /// </summary>
    public static float SliderValueToFontSize(double sliderValue)
    {
      return (float) (8.0 + 22.0 * sliderValue);
    }

    private void UpdateProxyControls()
    {
      // flag1 depends on the first check box alone. flag2 also needs the second check box. The
      // second check box follows flag1, so its own dependent controls grey out when the first is
      // off, even if it stays checked.
      bool flag1 = ___x_x_xxxxx____x_x_xx.State == CheckBoxState.On;
      bool flag2 = ___x_x_xxxxx____x_x_xx.State == CheckBoxState.On && __x_xxxx__xx__xx_x_x___.State == CheckBoxState.On;
      _xx____xx_x___x__x_xx_x.TextColor = flag1 ? _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x : _x__xx__xx__xxxx_xx__x_.__xxx_xx___xxx_x__xx_xx_;
      _x____xx_x_xxxxx_______x.Sensitive = flag1;
      _x_xx_xx_x_x__xx_x_x_xxx.TextColor = flag1 ? _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x : _x__xx__xx__xxxx_xx__x_.__xxx_xx___xxx_x__xx_xx_;
      ____x__x_xxxx______xxx_x.Sensitive = flag1;
      __x_xxxx__xx__xx_x_x___.Sensitive = flag1;
      _xxxxx_x_xx___x_xxx_xxx_.TextColor = flag2 ? _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x : _x__xx__xx__xxxx_xx__x_.__xxx_xx___xxx_x__xx_xx_;
      _xx___x_x____xxx_x_xxxx_.Sensitive = flag2;
      ____xx_xxxxx__x____x__x_.TextColor = flag2 ? _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x : _x__xx__xx__xxxx_xx__x_.__xxx_xx___xxx_x__xx_xx_;
      ___xx_x__x____x___xx_.Sensitive = flag2;
    }

    private void UpdateCustomPathControls()
    {
      // Both inputs are enabled only while the check box is Off.
      _x_xx__x________xx_x_x__.Sensitive = __x____xxx_x__xx________.State == CheckBoxState.Off;
      _xxxx___xxxx__x_x__x_x_.Sensitive = __x____xxx_x__xx________.State == CheckBoxState.Off;
    }

    public void SelectNextTabIfAny()
    {
      List<___xxx__xxx____xxxx__x_> list = _xxx_x__x_x__x_x_x__x__.__x_xxxx___xx_x__x_x___x.____x_x___xxxxxxxx____;
      ___xxx__xxx____xxxx__x_ currentTab = _xxx_x__x_x__x_x_x__x__._xx_xxxxxxx______x__xx__;
      int index = 0;
      // Wraps to the first tab when the current tab is last. When the current tab is not in the
      // list, IndexOf gives -1 and the index becomes 0. With three tabs, index 2 goes to 0.
      if (list.IndexOf(currentTab) < list.Count - 1)
        index = list.IndexOf(currentTab) + 1;
      _xxx_x__x_x__x_x_x__x__._xx_xxxxxxx______x__xx__ = list[index];
    }

    private static string Unscramble(string text, string key)
    {
      // The key needs at least four characters; their codes are summed into one base value. Each
      // character is XORed with (base + 7 * position) % 255. With a sum of 400, position 0 uses
      // 145 and position 1 uses 152. Because XOR undoes itself, running the result through again
      // with the same key gives back the input.
      char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ ((uint) ch + (uint) (index * 7)) % (uint) byte.MaxValue);
      return new string(charArray);
    }

    public void SelectPreviousTabIfAny()
    {
      List<___xxx__xxx____xxxx__x_> list = _xxx_x__x_x__x_x_x__x__.__x_xxxx___xx_x__x_x___x.____x_x___xxxxxxxx____;
      ___xxx__xxx____xxxx__x_ currentTab = _xxx_x__x_x__x_x_x__x__._xx_xxxxxxx______x__xx__;
      // Defaults to the last tab, which covers both a current tab at position 0 and one that is
      // not found (-1).
      int index = list.Count - 1;
      if (list.IndexOf(currentTab) > 0)
        index = list.IndexOf(currentTab) - 1;
      _xxx_x__x_x__x_x_x__x__._xx_xxxxxxx______x__xx__ = list[index];
    }

    private Label CreateFieldLabel(string text, bool unused)
    {
      Label label = new _x_x__xxxx_x_xx_xx_x____(text)
      {
        WidthRequest = 80.0,
        TextAlignment = Alignment.Center,
        MarginTop = 4.0
      };
      // Scales the font to 0.9 of its current size.
      label.Font = label.Font.WithSize(label.Font.Size * 0.8999999761581421);
      return label;
    }

    /// <summary>
    /// Returns the shared static list itself, not a copy.
    /// </summary>
    public static List<_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_> GetSearchEntries() => _____x__x____x__x_xx_x;

    public static List<_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_> FindSearchEntries(string searchText)
    {
      List<_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_> results = new List<_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_>();
      // A null search text counts as empty. Regex.Escape makes the search text match literally
      // after the fixed prefix pattern, and case is ignored. A new compiled regex is built on
      // every call.
      Regex regex = new Regex(_x____x_xxx_xx_xx_xx__x_ + Regex.Escape(searchText ?? string.Empty), RegexOptions.Compiled | RegexOptions.IgnoreCase);
      foreach (_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_ entry in _____x__x____x__x_xx_x)
      {
        // Each entry is matched against the translated text for its key, not against the raw key.
        string input = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(UnscrambleText(".\x0018\x0019\x0013éêºËÐÌÖÒÌ\x00A0¢°¿\x0092Æ", "ÁB42Ë¿¡æ") + entry.__xxxx_xxx__xx___xxx_x_, 0, false);
        if (regex.IsMatch(input))
          results.Add(entry);
      }
      return results;
    }

    private void EnsureSearchEntries()
    {
      // The list is created only once, so later calls keep the entries already collected.
      if (_____x__x____x__x_xx_x != null)
        return;
      _____x__x____x__x_xx_x = new List<_xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_>();
    }

    private static string UnscrambleText(string text, string key)
    {
      char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ ((uint) ch + (uint) (index * 7)) % (uint) byte.MaxValue);
      return new string(charArray);
    }

    private CheckBox CreateSettingCheckBox(__xx____xx_x___x__xx_ category, string section, string key, int indent = 0)
    {
      // Adds a search entry only while the instance flag is false.
      if (!____xx_xx_xx_x_xxx_xxx_)
        _____x__x____x__x_xx_x.Add(new _xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_(category, section, key));
      _______xx_x____xx_xx__xx checkBox = new _______xx_x____xx_xx__xx()
      {
        Label = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(UnscrambleText("\x000B?<\x0008\x0004\x0015WÐõëóùÑÏßÛÚµã", "") + key, 0, false),
        MarginTop = 4.0,
        MarginLeft = (double) indent
      };
      // A check box built for the stored key becomes the highlight target used by DrawHighlight.
      if (key == _x_____xx_x___xxxx_x)
        __x_xx_____xxx_x____x_ = checkBox;
      return checkBox;
    }

    private ComboBox CreateComboBox()
    {
      ComboBox comboBox = new ___x_x_x_xx__xx__xx____();
      // Extra vertical margin is added on Windows only.
      if (WelreLio.Common.ClientInfo.IsWindows)
        comboBox.MarginTop = comboBox.MarginBottom = 2.0;
      return comboBox;
    }

    private Label CreateSettingLabel(__xx____xx_x___x__xx_ category, string section, string key, int width = 250)
    {
      string str = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(UnscrambleText("ý©¦¢º»Íº\x0083\x009Dfb|pr@OB\x0016", "Õ\x0005`~·Òg>\x001E") + key, 0, false);
      // Appends a fixed suffix when the translated text does not already end with one.
      if (!str.EndsWith(UnscrambleText("\x0087", "g\x000Bçcb·¬\x000Fyß^%")))
        str += UnscrambleText("*", "\x0085D4\x0012ü~6`æ");
      if (!____xx_xx_xx_x_xxx_xxx_)
        _____x__x____x__x_xx_x.Add(new _xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_(category, section, key));
      _x_x__xxxx_x_xx_xx_x____ label = new _x_x__xxxx_x_xx_xx_x____(str)
      {
        WidthRequest = (double) width
      };
      // A label built for the stored key becomes the highlight target.
      if (key == _x_____xx_x___xxxx_x)
        __x_xx_____xxx_x____x_ = label;
      return label;
    }

    private Label CreateSectionHeader(string key, bool isFirst = false)
    {
      Label label = new _x_x__xxxx_x_xx_xx_x____(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(key, 0, false));
      // Every header except the first gets a 15-point top margin to separate sections.
      if (!isFirst)
        label.MarginTop = 15.0;
      label.Font = label.Font.WithWeight(FontWeight.Bold);
      return label;
    }

    private void UpdateIntervalLabel()
    {
      // The slider value is cast to int before integer division by 1000, so 2500.7 becomes 2500
      // and then 2.
      ______x__xx___xx__xx_x__.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(UnscrambleText("dNOYS$d\x0001*:\0\x0008\x0006\x001Eìêõä°òÍÝÞ¤º\x008B³±\x0085\x0092", "\x0012\x0083}\rfÌ!"), 0, false) + UnscrambleText("KXW", "-ý\x0080Å\x0080é") + string.Format("{0}", (int) _x_____x__xx____x___xx__.Value / 1000) + UnscrambleText("$w", "");
    }

    private void UpdatePercentLabel()
    {
      // Rounds to the nearest 5 using Math.Round's default to-even rule. 37 gives 7.4, then 7,
      // then 35; 12.5 gives 2.5, then 2, then 10.
      _x_xxx_xxxx_xxx_xxxxx.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(UnscrambleText("\x0084®¯¹³\x0084Ä¡\x008AeakgyMITK\x0011\x0012%;.\x0005\x0001\x00044\x0011éùþôöÁËÂÕ", "Upù\x0001âwd%wZ\x0099"), 0, false) + UnscrambleText("tu", "ÈØ\x008C i") + string.Format("{0}", (object) (Math.Round(_xx__x_x__x_xx__xx_xxx__.Value / 5.0) * 5.0)) + UnscrambleText("r", "");
    }

    /// <summary>
    /// Maps slider 0 to 100 geometrically onto 5 to 50. Slider 0 gives 5, slider 100 gives 50, and
    /// slider 50 gives 5 * sqrt(10), about 15.81.
    /// </summary>
    private double SliderToLogValue(double sliderValue)
    {
      int num1 = 0;
      int num2 = 100;
      double num3 = Math.Log(5.0);
      double num4 = (Math.Log(50.0) - num3) / (double) (num2 - num1);
      return Math.Exp(num3 + num4 * (sliderValue - (double) num1));
    }

    /// <summary>
    /// Inverse of SliderToLogValue, so 15.81 maps back to about 50. The value must be positive for
    /// Math.Log to give a finite result.
    /// </summary>
    private double LogValueToSlider(double value)
    {
      double num1 = Math.Log(5.0);
      double num2 = Math.Log(50.0);
      int num3 = 0;
      int num4 = 100;
      double num5 = (num2 - num1) / (double) (num4 - num3);
      return (Math.Log(value) - num1) / num5 + (double) num3;
    }

    private void DrawHighlight(Xwt.Drawing.Context ctx, Rectangle dirtyRect)
    {
      if (__x_xx_____xxx_x____x_ == null || !_x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(__x_xx_____xxx_x____x_))
        return;
      // An empty rectangle from the platform call means nothing is drawn.
      Rectangle rectangle1 = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(__x_xx_____xxx_x____x_);
      if (rectangle1.IsEmpty)
        return;
      Rectangle rectangle2 = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(_xxx_x__x_x__x_x_x__x__);
      // Subtracting the container's origin turns the target's bounds into the container's
      // coordinates.
      rectangle1.X -= rectangle2.X;
      rectangle1.Y -= rectangle2.Y;
      // Types are compared exactly, so a subclass of these types gets no inflation.
      if (__x_xx_____xxx_x____x_.GetType() == typeof (_______xx_x____xx_xx__xx))
        rectangle1 = rectangle1.Inflate(4.0, 2.0);
      else if (__x_xx_____xxx_x____x_.GetType() == typeof (_x_x__xxxx_x_xx_xx_x____))
        rectangle1 = rectangle1.Inflate(4.0, -3.0);
      else if (__x_xx_____xxx_x____x_.GetType() == typeof (HBox))
      {
        rectangle1 = rectangle1.Inflate(4.0, 0.0);
        rectangle1 = rectangle1.Offset(0.0, 2.0);
      }
      // The helper receives the elapsed seconds minus 3, plus 1, -1 and 1. Its result becomes the
      // colour's second argument, so the drawn colour changes over time while the timer redraws.
      double num = WelreLio.__xxxxx___xx____x__xx__._xxx__xxx_xxx___xx_x_x._x__x_x___x_xxxxxx_xxx__((DateTime.UtcNow - this._x___x_x_xx_________x_x_).TotalSeconds - 3.0, 1.0, -1.0, 1.0);
      ctx.RoundRectangle(rectangle1, 4.0);
      ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(_x__xx__xx__xxxx_xx__x_._xxx_xx_____x__xxx_x_xxx, num));
      ctx.Fill();
    }

    private void StartHighlightTimer()
    {
      // Runs every 50 ms until it returns false, reading the start time field on each tick. For
      // the first 3 seconds it does not redraw. Between 3 and 4 seconds it queues a redraw each
      // tick, about 20 in all. After 4 seconds it clears the target and stops.
      Application.TimeoutInvoke(50, () =>
      {
        TimeSpan timeSpan = DateTime.UtcNow - this._x___x_x_xx_________x_x_;
        if (timeSpan.TotalSeconds < 3.0)
          return true;
        if (timeSpan.TotalSeconds > 4.0)
        {
          this.ClearHighlight();
          return false;
        }
        this._xxx_x__x_x__x_x_x__x__.QueueDraw();
        return true;
      });
    }

    private void ClearHighlight()
    {
      // Once the target is null, DrawHighlight returns early, so the queued redraw removes the
      // highlight.
      __x_xx_____xxx_x____x_ = (Widget) null;
      this._xxx_x__x_x__x_x_x__x__.QueueDraw();
    }
  }
}
