/*
 * Part of a partial class that converts command bindings between text, key and modifier values,
 * and Xwt menu items. A merge routine loads a default binding set and a user binding set from two
 * paths. It adds each default key binding that no user binding repeats to its command, but only
 * when the user set lacks that command, and makes two final calls only if something was added.
 * Binding strings are parsed by matching device and gesture groups, then splitting the gesture on
 * '+' into modifier tokens and a final key. Menu building dispatches on each item's kind, and
 * plain command items become Xwt menu items whose check mark, sensitivity, tooltip and shortcut
 * come from the command evaluated in a fresh context.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using ___x_xx_____xx__x_x_____xx._x___x_____x___xxxxxx_xxx;
using ___x_xx_____xx__x_x_____xx._x_x___x_xxx__xx_x_x;
using ____x__x_____x___xx_xx__;
using _x_xx__x_x_x__xxxx____x_;
using ___x____x_x__x_x_x__xxx_._xxxx__x_xx__x_xx_;
using _x_x__xx__x_____x__x____._xxx______xxx_xxx_x_x__x;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
  public partial class __xxx_x__xx_x_x__xx_xx__ {
    /// <summary>
    /// Does nothing unless the user bindings file exists. A default binding counts as present when
    /// some user binding has both the same key and the same modifier flags. Every default is
    /// checked against the whole user set, so the work grows with the product of the two counts.
    /// </summary>
    public static void __x__x__x__x___xxxx__xxx() {
      if (File.Exists(_xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x._x_________x__xx____xx_x())) {
        string userBindingsPath = _xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x._x_________x__xx____xx_x();
        string defaultBindingsPath = _xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x._______xx__xx_x__xxxxxxx();
        var defaultBindings = _x_x__x______xx_xx_xxx_x(defaultBindingsPath);
        var userBindings = _x_x__x______xx_xx_xxx_x(userBindingsPath);
        bool changed = false;
        foreach (var defaultBinding in defaultBindings.Values) {
          var namedBinding = defaultBinding as _xx__xxxx_x_xxxx_x___x__;
          bool found = false;
          foreach (var bind in userBindings.Values) {
            if (namedBinding._xxxx__________xx_____x == (bind as _xx__xxxx_x_xxxx_x___x__)._xxxx__________xx_____x && namedBinding.____xxxxxxxx_xx_x_xxx___ == (bind as _xx__xxxx_x_xxxx_x___x__).____xxxxxxxx_xx_x_xxx___) {
              found = true;
              break;
            }
          }
          if (!found) {
            // Finds the command that owns this default binding by comparing dictionary values with
            // ==, giving null when none matches.
            var bindingToReplace = defaultBindings.Keys.FirstOrDefault(command => {
              return defaultBindings[command] == defaultBinding;
            });
            // A command that already has a user entry is left alone even when this key is missing
            // from it, so existing user choices for a command are never extended.
            if ((bindingToReplace != null) && !userBindings.Keys.Contains(bindingToReplace)) {
              bindingToReplace.__xxxxxxxxxxx_x_x_xx_x__.Add(defaultBinding as _xx__xxxx_x_xxxx_x___x__);
              // Logs the change with the command's ___x_x_______x_xxx_xxxxx appended to the
              // message.
              __xxx______xxxxxxx_x_xx._xxxxxxx__xxxxxxx____xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__($"{_xxx_x___xxx__x__xx("", "\u0091ü\n)\u000B\u0098%")}{bindingToReplace.___x_x_______x_xxx_xxxxx}"), 1314);
              changed = true;
            }
          }
        }
        // Both calls run only after at least one binding was added, in this order, and the second
        // receives the user path.
        if (changed) {
          __x_xxxxx_x____x_x__x__x();
          ____xx___xx___xxx__x_x_(userBindingsPath);
        }
      }
    }

    /// <summary>
    /// Returns null for any device other than "Keyboard". That includes a failed regex match,
    /// because absent groups give empty values. The suffix test is culture-invariant, and when it
    /// succeeds it also triggers a replacement inside the extracted gesture.
    /// </summary>
    private static IInputBinding _______x_xx___xx_x_x__x_(string bindingString) {
      bool controlIsCommand = false;
      if (bindingString.EndsWith(_xxx_x___xxx__x__xx("·þ÷", ""), StringComparison.InvariantCulture)) {
        controlIsCommand = true;
        bindingString = bindingString.Replace(_xxx_x___xxx__x__xx("Ä«\u00A0", ""), _xxx_x___xxx__x__xx("g/\u0007", "\u0098Ø\u0016ÄÛt¡×"));
      }
      var match = _x_x_x__x_x___xxxxxxxx.Match(bindingString);
      var device = match.Groups[_xxx_x___xxx__x__xx("\u00160 2", ";>Ä\u0004.î\u0088çÝà")].Value;
      var gesture = match.Groups[_xxx_x___xxx__x__xx(":\u0012\u0016ôí", "")].Value;
      if (controlIsCommand) {
        gesture = gesture.Replace(_xxx_x___xxx__x__xx("¦è", ""), _xxx_x___xxx__x__xx("\u0012\u001D", ""));
      }
      if (device == "Keyboard") {
        return _x___xx__xxx_x__x__xx_x(gesture);
      }
      __xxx______xxxxxxx_x_xx._____xx___xx_x_x_xx_x_x_(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_xxx_x___xxx__x__xx("", "¤\u008D\nBøÎþ¯\u0013"), device), 1348);
      return null;
    }

    /// <summary>
    /// Example: "Ctrl+Shift+X" splits into three parts. "X" is looked up as the key, and the first
    /// two parts set the modifiers to Control | Shift.
    /// </summary>
    private static _xx__xxxx_x_xxxx_x___x__ _x___xx__xxx_x__x__xx_x(string keyString) {
      var namedBinding = new _xx__xxxx_x_xxxx_x___x__();
      string[] parts = keyString.Split(new[] {
        '+'
      },
        StringSplitOptions.RemoveEmptyEntries);
      // Reached only for empty input or input made solely of '+', because empty entries are
      // dropped by the split.
      if (parts.Length == 0) {
        __xxx______xxxxxxx_x_xx.__x_xx____xx__xx____x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_xxx_x___xxx__x__xx("", "´\u00A0¦K¯|,É\u001E¼7")), 1359);
        return null;
      }
      var keyName = parts[parts.Length - 1];
      // SingleOrDefault gives null when no key's ConfigurationString matches exactly, and throws
      // if more than one matches.
      namedBinding._xxxx__________xx_____x = Xwt.KeyboardKey.AllKeys.SingleOrDefault(key => {
        return key.ConfigurationString == keyName;
      });
      if (namedBinding._xxxx__________xx_____x == null) {
        __xxx______xxxxxxx_x_xx._____xx___xx_x_x_xx_x_x_(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_xxx_x___xxx__x__xx("", "¤\u008D\nBøÎþ¯\u0013"), keyName), 1367);
        return null;
      }
      // Every part before the last is a modifier token. Matching is case-sensitive, unknown tokens
      // are skipped, and a repeated token changes nothing because the flags are OR'ed.
      if (parts.Length > 1) {
        for (int i = 0; i < parts.Length - 1; i++) {
          switch (parts[i]) {
          case "Cmd":
            namedBinding.____xxxxxxxx_xx_x_xxx___ |=
              Xwt.KeyboardKeyModifiers.Command;
            break;
          case "Ctrl":
            namedBinding.____xxxxxxxx_xx_x_xxx___ |=
              Xwt.KeyboardKeyModifiers.Control;
            break;
          case "Alt":
            namedBinding.____xxxxxxxx_xx_x_xxx___ |= Xwt.KeyboardKeyModifiers.Alt;
            break;
          case "Shift":
            namedBinding.____xxxxxxxx_xx_x_xxx___ |= Xwt.KeyboardKeyModifiers.Shift;
            break;
          }
        }
      }
      return namedBinding;
    }

    /// <summary>
    /// Fragments are appended in the fixed order Alt, Shift, Command, Control, regardless of how
    /// the flags were combined. No flags gives the empty string.
    /// </summary>
    private static string _x_xxxxxx____x_xxxx_____(Xwt.KeyboardKeyModifiers modifiers) {
      string text = "";
      if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Alt)) {
        text += _xxx_x___xxx__x__xx("ÿ©¸ø", "Óá¥c\u008FÉ\u0091ý´");
      }
      if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Shift)) {
        text += _xxx_x___xxx__x__xx("", "A\u0018ÂÂòü\u0007]Ò");
      }
      if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Command)) {
        text += _xxx_x___xxx__x__xx("ù¬¬ä", "¼1·\u0015bGQc\u00A087ü3ùZ\u0097");
      }
      if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Control)) {
        text += _xxx_x___xxx__x__xx("1\ròë¥", "");
      }
      return text;
    }

    /// <summary>
    /// The single context built here is used for every query on the command and is also captured by
    /// the click handler, so the action runs with the same context.
    /// </summary>
    private static Xwt.MenuItem ___xxxxxxxx__x_____x_(_xxx___xx_____xx item) {
      var context = new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_x__x___x_x___xx_x);
      Xwt.MenuItem menuItem;
      // When this predicate holds, the item comes from the factory call and is shown checked. The
      // result is used through an as-cast to Xwt.CheckBoxMenuItem, so the factory is expected to
      // return that type.
      if (item._x_x_xxxxxxxxx_xx_x_xxxx._x_xxx__xx_x_x_xx_x_xx_(context)) {
        menuItem = _xxxx___xxxx_xxxx_x_xxx_.__x__x_x__xxxx__x_x__xxx(
          item._xxx___xx_xxxx_x_xx___x_(context),
          false);
        (menuItem as Xwt.CheckBoxMenuItem).Checked = true;
      } else {
        menuItem = new Xwt.MenuItem(
          item._xxx___xx_xxxx_x_xx___x_(context));
      }
      if (item._x_x_xxxxxxxxx_xx_x_xxxx.__x__x_x_____x____x_xxx_(context)) {
        menuItem.Clicked += (sender, args) => {
          item._x_x_xxxxxxxxx_xx_x_xxxx.__xxxx___xxx_x____xxxx_(
            context);
        };
      } else {
        // A command whose second predicate fails still appears in the menu, but it is disabled and
        // has no click handler.
        menuItem.Sensitive = false;
      }
      string toolTip = item._x_x_xxxxxxxxx_xx_x_xxxx.__x__x____xx_xxxx_xxx_x(
          context);
      // The tooltip is set only when it differs from the label.
      if (toolTip != menuItem.Label) {
        menuItem.ToolTip = toolTip;
      }
      // Only the first binding of type _xx__xxxx_x_xxxx_x___x__ becomes the shortcut. Other
      // binding kinds, and any later bindings, are ignored.
      var namedBinding = item._x_x_xxxxxxxxx_xx_x_xxxx.__xxxxxxxxxxx_x_x_xx_x__.OfType<_xx__xxxx_x_xxxx_x___x__>().FirstOrDefault();
      if (namedBinding != null) {
        var shortcut = new Xwt.KeyShortcut(
        namedBinding._xxxx__________xx_____x, namedBinding.____xxxxxxxx_xx_x_xxx___);
        menuItem.Shortcut = shortcut;
      }
      return menuItem;
    }

    /// <summary>
    /// Returns a list because some kinds expand into several menu items and others into none. The
    /// owner parameter is used only by the submenu kind.
    /// </summary>
    private static List<Xwt.MenuItem> ___xx_xxxxxx_x__xxxxxx__(
      __x_xx_x_____xx_x_xxxx_x owner,
      _xxx___xx_____xx item) {
      Xwt.MenuItem menuItem;
      var items = new List<Xwt.MenuItem>();
      var context = new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_x__x___x_x___xx_x);
      // Kinds not listed in the switch produce an empty list.
      switch (item.__xxxx_x__xx____xx__x_xx) {
      case
      __x___xx__xx__xxx___xxx._x__x_xx_xx_xxxxx_x___x_:
        if (item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx == _xxx_x___xxx__x__xx("", "ñÃKÊu³êæ\u009E@")) {
          items.AddRange(_x_xx___x_x_xxxxxx_x____(item, true));
        } else if (item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx == _xxx_x___xxx__x__xx("", "")) {
          items.AddRange(
            _x_xx___x_x_xxxxxx_x____(item, false));
        } else {
          menuItem = ___xxxxxxxx__x_____x_(item);
          items.Add(menuItem);
        }
        break;
      case
      __x___xx__xx__xxx___xxx._x___x__x_xxxx__xx__x:
        menuItem = _x_x_xx____x__xx__x_xx_();
        items.Add(menuItem);
        break;
      case
      __x___xx__xx__xxx___xxx._x___x___xxxx__x____xxxx:
        items.AddRange(_xxx________xx__xxxx_xx_());
        break;
      case
      __x___xx__xx__xxx___xxx.__xxxxxx_xxxxxxx_xx__xxx:
        items.AddRange(_xx_x__x___xx__x____x_x());
        break;
      case
      __x___xx__xx__xxx___xxx._________xxx_x_x_x_x__xx:
        menuItem = new Xwt.MenuItem(_xxx_x___xxx__x__xx(
            "âòâíðò\u0097ê\u0093\u008A\u009E¯£§ÛOCBLb", "×Ã\"ÛlË"));
        items.Add(menuItem);
        break;
      case
      __x___xx__xx__xxx___xxx._x___x_xx___x_xx__x__x:
        var firstItem = __xx___x_x_x_xx_xxxxx_(
          item,
          item.__xxxx_x__xx____xx__x_xx);
        // Results from these helpers are added only when they are not null.
        if (firstItem != null) {
          items.Add(firstItem);
        }
        break;
      case
      __x___xx__xx__xxx___xxx._____xxxx___xxxxx__x___:
        var secondItem = __xx___x_x_x_xx_xxxxx_(
          item,
          item.__xxxx_x__xx____xx__x_xx);
        if (secondItem != null) {
          items.Add(secondItem);
        }
        break;
      case
      __x___xx__xx__xxx___xxx.____x__x_____x___xx_xx__:
        var thirdItem = _xx_xx___xxxxxxx_(item);
        if (thirdItem != null) {
          items.Add(thirdItem);
        }
        break;
      case
      __x___xx__xx__xxx___xxx.__x__x_x___x__xxxxx__xx:items.Add(
          _____xx_xx_xxxxxx___xx_(item)
      );
        break;
      case
      __x___xx__xx__xxx___xxx.___xx______x__x_x_x__:items.Add(___xx_x_xxxx__xxx__(
          item));
        break;
      case
      __x___xx__xx__xxx___xxx._x__xxx___x___xx__x_xxx_:items.Add(
        ___x____x_x___xx__xxxxx_(item)
      );
        break;
      case
      __x___xx__xx__xxx___xxx._xxxx__x____xxx___xx___:
        var fourthItem = ___xxx_x_xxx_____xxxxxxx(item);
        if (fourthItem != null) {
          items.Add(fourthItem);
        }
        break;
      case
      __x___xx__xx__xxx___xxx.___x__xxx_xx___xxxx___x:
        items.Add(____xxx____xxxx__x_x_x_x(item));
        break;
      case
      __x___xx__xx__xxx___xxx._xxx__xx_xxx_x_x__x_xx:
        menuItem = new Xwt.MenuItem(item._xxx___xx_xxxx_x_xx___x_(context));
        menuItem.SubMenu = new _x_x___x_xxx__x_x_x__x_x();
        {
          // A fresh Guid per submenu links the opening call to every matching call made by the
          // handlers below.
          var map = Guid.NewGuid();
          menuItem.SubMenu.Opening += (sender, args) => {
            _____x_x____xx___xxx_(map);
            if (WelreLio.Common.ClientInfo.IsWindows) {
              // On Windows, the callback returns true while the submenu stays open. Once the
              // submenu has closed, the callback calls __xx__x____xx___xxxx__xx and returns false.
              // That routine can therefore run from here as well as from Closed or Disposed for
              // one opening.
              _x_x_x__xxx__x___x_x_.TimeoutInvoke(250, () => {
                if (!menuItem.IsSubMenuOpen) {
                  __xx__x____xx___xxxx__xx(map);
                  return false;
                }
                return true;
              });
            }
          };
          menuItem.SubMenu.Closed += (sender, args) => {
            __xx__x____xx___xxxx__xx(map);
          };
          menuItem.SubMenu.Disposed += (sender, args) => {
            __xx__x____xx___xxxx__xx(map);
          };
        }
        // The submenu starts with the same item that _x_x_xx____x__xx__x_xx_ returns for its own
        // kind, so it holds one entry before its first opening.
        menuItem.SubMenu.Items.Add(_x_x_xx____x__xx__x_xx_());
        // This handler is subscribed after the first Opening handler, so on each opening
        // _____x_x____xx___xxx_ runs before __xxx_x_x_x___x_x_xxxxxx fills the submenu from
        // item._xxx_x_x_xxx__xx_x__xx.
        menuItem.SubMenu.Opening += (sender, args) => {
          __xxx_x_x_x___x_x_xxxxxx(item, menuItem.SubMenu,
            item._xxx_x_x_xxx__xx_x__xx, owner,
            true, true);
        };
        items.Add(menuItem);
        break;
      }
      return items;
    }
  }
}
