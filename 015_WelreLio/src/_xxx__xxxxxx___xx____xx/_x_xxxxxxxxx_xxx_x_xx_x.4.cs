/*
 * Builds the submenus for choosing a folder, choosing a type and choosing a pin mode, plus a
 * keyboard handler for list navigation and a command search over a static command collection. Each
 * menu builder reads the same shared static object, adds entries to a fresh submenu, and gives
 * each entry a click handler that calls back into that object. When a check fails, an entry is
 * disabled rather than left out. Every entry except separators goes through DecorateMenuItem
 * before it is added, and the folder menu hands its tree to AddFolderItems, which recurses into
 * child folders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;
using WelreLioCore;
using WelreLio;
using WelreLio.Search;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
  public partial class _x_xxxxxxxxx_xxx_x_xx_x
  {
    /// <summary>
    /// When the current object under the shared controller is null, this returns a bare labelled
    /// item with no submenu, so callers must not assume SubMenu is set. Otherwise the submenu holds
    /// the automatic entry, the create entry, a separator and the flattened folder tree.
    /// </summary>
    private static Xwt.MenuItem CreateFolderMenu(_x____xx_x_xxxx_x__xx_ source)
    {
      var controller = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;
      var Container = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("\u000233\u0011E&\0ðâ", ""), 0, false));
      var brain = controller._x_x__xxxx___x_____xxx_x._xxx__xxxxxx__x_xxxxx___;
      if (brain == null)
        return Container;

      Container.SubMenu = new _____x__xxxxx____xxx____();
      // A missing TypeId is treated as Guid.Empty, which means no folder is chosen; this value
      // later decides which folder entry is built as the selected one.
      System.Guid ocp = brain.TypeId.HasValue ? brain.TypeId.Value : System.Guid.Empty;

      Xwt.MenuItem modeAuto;
      string autoLabel = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("x*+=78H9\u001C\u0014÷îøãÎ×ÃÃß³¼¦³®Ê¾\u009C\u008Dxxjr", "\\/Cm¨q»"), 0, false);
      // The Edit check is made once against the current Id and governs both entries below; when it
      // fails they stay visible but insensitive.
      var isCompatible = controller._____xx_xx_xxx______x_(
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Edit, brain.Id);
      // With no folder chosen, the automatic entry is built through the helper with true and gets
      // no click handler, since choosing it would change nothing; otherwise it is a plain item
      // whose click resets the folder to Guid.Empty.
      if (ocp == System.Guid.Empty)
      {
        modeAuto = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx(autoLabel, true);
        if (!isCompatible)
        {
          modeAuto.Sensitive = false;
        }
      }
      else
      {
        modeAuto = new Xwt.MenuItem(autoLabel);
        if (isCompatible)
        {
          modeAuto.Clicked += delegate(System.Object sender, System.EventArgs e)
          {
            // The Id is read from the controller at click time, not from the captured local, so
            // the click acts on whatever object is current when the menu is used.
            controller._x__xxxx__xx__xx_xxx_(controller._x_x__xxxx___x_____xxx_x._xxx__xxxxxx__x_xxxxx___.Id, System.Guid.Empty);
          };
        }
        else
        {
          modeAuto.Sensitive = false;
        }
      }
      DecorateMenuItem(modeAuto);
      Container.SubMenu.Items.Add(modeAuto);

      var createNewProfile = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("9\u001Eìü¾ÙûÒøÊÊ¤", ""), 0, false));
      if (isCompatible)
      {
        createNewProfile.Clicked += delegate(System.Object sender, System.EventArgs e)
        {
          // When the static flag is false, a message built from two localized texts is shown and
          // the wizard is not opened.
          if (!__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
          {
            __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(
              WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                _x___x_xx__xxxxxx__xxx_("\\SMJsY-?;6\u000EI;\u0005\u001BñëõýËÉýÆÔ", "@Æn¤xG\u001BF\u001A"), 0, false),
              WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                _x___x_xx__xxxxxx__xxx_("¼pluRzLXZU/f\u001B/-\u0001\u00183\u0017äÓïòïêÄáÊÐ", "Á|ThF\u0084ýì>æZ"), 0, false));
            return;
          }

          // The wizard gets the object that is current at click time, then is started by the
          // following call.
          var wizard = new _xxxxx__x_xx_x___xx__(______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_, controller,
            controller._x_x__xxxx___x_____xxx_x._xxx__xxxxxx__x_xxxxx___);
          wizard._x__xxx_x____x__x____();
        };
      }
      else
      {
        createNewProfile.Sensitive = false;
      }
      DecorateMenuItem(createNewProfile);
      Container.SubMenu.Items.Add(createNewProfile);

      Container.SubMenu.Items.Add(_______xxxx_xxx_xx______());
      // The root's children are passed with an empty prefix and the chosen folder Id, so the
      // recursion can mark that folder.
      var folders = controller.__xx_____x__x_xxx__x___x();
      AddFolderItems(Container, folders._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx, "", ocp);
      return Container;
    }

    /// <summary>
    /// Appends every folder and, depth first, its descendants into the single submenu of
    /// parentItem, so the tree becomes one flat list rather than nested submenus. Depth shows in
    /// the label prefix, since each recursion appends one fixed string to ParentTagPath. For
    /// example, a root "A" with child "B" and grandchild "C" yields "A", then the string once plus
    /// "B", then the string twice plus "C". An empty list adds nothing and ends that branch.
    /// </summary>
    private static void AddFolderItems(Xwt.MenuItem parentItem,
                                       System.Collections.Generic.List<WelreLio._x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<
                                         WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x
                                       >> Directoryies,
                                       System.String ParentTagPath,
                                       System.Guid selectedFolderId)
    {
      var controller = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;
      // Edit permission is checked on every call, so it is worked out again at each level of
      // recursion for the same current Id.
      var canEdit = controller._____xx_xx_xxx______x_(
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Edit,
        controller._x_x__xxxx___x_____xxx_x._xxx__xxxxxx__x_xxxxx___.Id);
      foreach (var folder_ in Directoryies)
      {
        // The local is declared inside the loop, so each click closure below captures its own
        // folder rather than the last one iterated.
        var directory = folder_._x_xxxx__xxxx____x_x;

        // The chosen folder is built through the helper, and clicking it clears the choice by
        // passing Guid.Empty; clicking any other folder passes that folder's own Id.
        if (selectedFolderId == directory.Id)
        {
          var menuItem = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx(ParentTagPath + directory.Name, true);
          if (canEdit)
          {
            menuItem.Clicked += delegate(System.Object sender, System.EventArgs e)
            {
              controller._x__xxxx__xx__xx_xxx_(controller._x_x__xxxx___x_____xxx_x._xxx__xxxxxx__x_xxxxx___.Id, System.Guid.Empty);
            };
          }
          else
          {
            menuItem.Sensitive = false;
          }
          DecorateMenuItem(menuItem);
          parentItem.SubMenu.Items.Add(menuItem);
        }
        else
        {
          var submenu = new Xwt.MenuItem(ParentTagPath + directory.Name);
          if (canEdit)
          {
            submenu.Clicked += delegate(System.Object sender, System.EventArgs e)
            {
              controller._x__xxxx__xx__xx_xxx_(controller._x_x__xxxx___x_____xxx_x._xxx__xxxxxx__x_xxxxx___.Id, directory.Id);
            };
          }
          else
          {
            submenu.Sensitive = false;
          }
          DecorateMenuItem(submenu);
          parentItem.SubMenu.Items.Add(submenu);
        }
        // Children are added right after their parent in the same submenu, which keeps each folder
        // directly above its subtree.
        AddFolderItems(parentItem, folder_.__xxx__x_xxxxx____xx_xxx,
                       ParentTagPath + _x___x_xx__xxxxxx__xxx_("·¾", ""), selectedFolderId);
      }
    }

    /// <summary>
    /// The type guid passed to the tree builder is non-empty only when every id in the collection
    /// resolves to an entry of the same type as the reference item.
    /// </summary>
    private static Xwt.MenuItem CreateTypeMenu(_x____xx_x_xxxx_x__xx_ source)
    {
      var container = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("\u0095º\u0088\u0098Ú¨fft{kOBZo;95", ""), 0, false))
      {
        SubMenu = new _____x__xxxxx____xxx____()
      };
      var mW = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;
      var brain = mW._x_x__xxxx___x_____xxx_x;
      System.Guid guid = System.Guid.Empty;
      System.Guid xx_selected;
      Xwt.MenuItem default_;
      Xwt.MenuItem mySet;
      // The reference item is the current object when it exists and its Id is in the collection;
      // otherwise the first entry of the collection is used, which requires the collection to hold
      // at least one Id.
      if (brain.__xxx_x__x_xx___xx_x_x_ != null &&
          System.Linq.Enumerable.Contains<System.Guid>(brain._x____xxxx_xxx___xxxxx__, brain.__xxx_x__x_xx___xx_x_x_.Id))
      {
        guid = brain.__xxx_x__x_xx___xx_x_x_.TypeId ?? System.Guid.Empty;
        xx_selected = brain.__xxx_x__x_xx___xx_x_x_.Id;
      }
      else
      {
        WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._x_x___x__xxxx____xxxx first;
        // If the first entry cannot be resolved from the cached lookup, guid stays Guid.Empty and
        // no type is marked.
        if (brain._xx_x_x__xxx_xx__x_xxx_(brain._x____xxxx_xxx___xxxxx__[0], out first,
              WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.Cached))
        {
          guid = first.___xxx_xx_x_x_xxx_xxxxxx.TypeId ?? System.Guid.Empty;
        }
        xx_selected = brain._x____xxxx_xxx___xxxxx__[0];
      }

      // Each other id must resolve and share the reference type; a failed lookup or a different
      // TypeId clears guid and stops the loop. Example: with reference type A, other ids of types
      // A then B keep guid A after the first and clear it at the second.
      if (guid != System.Guid.Empty)
      {
        foreach (var id in brain._x____xxxx_xxx___xxxxx__)
        {
          if (id == xx_selected)
            continue;

          WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._x_x___x__xxxx____xxxx other;
          if (brain._xx_x_x__xxx_xx__x_xxx_(id, out other,
                WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.Cached))
          {
            if (other.___xxx_xx_x_x_xxx_xxxxxx.TypeId == guid)
              continue;
          }
          guid = System.Guid.Empty;
          break;
        }
      }

      default_ = new Xwt.MenuItem(_x___x_xx__xxxxxx__xxx_("?\u001F\u000C\u0006öèð", ""));
      // The enabled state is tested with true when the menu is built, and the click calls the same
      // method with false and acts only on a true result, so the condition is checked again when
      // the item is used.
      if (!mW._xx_xxxxxx_x_xx_x_x__xxx(true))
      {
        default_.Sensitive = false;
      }
      default_.Clicked += delegate(System.Object sender, System.EventArgs e)
      {
        if (mW._xx_xxxxxx_x_xx_x_x__xxx(false))
          mW.___x_xxxx__x___xxxxx_x(mW._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList());
      };
      DecorateMenuItem(default_);
      container.SubMenu.Items.Add(default_);

      mySet = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("Ïìþâ°ëÉÄî¸¸ª", "IÆS\u001Fß\u001A"), 0, false));
      if (!mW._xx_xxxxxx_x_xx_x_x__xxx(true))
      {
        mySet.Sensitive = false;
      }
      mySet.Clicked += delegate(System.Object sender, System.EventArgs e)
      {
        if (mW._xx_xxxxxx_x_xx_x_x__xxx(false))
        {
          // The dialog receives the same snapshot plus two fixed enum values, and the following
          // call shows it.
          var dialog = new ____xxxx_xxx___x_x_xx__x(______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_,
            mW._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList(),
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Multiple,
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Default);
          dialog._x__xxx_x____x__x____();
        }
      };
      DecorateMenuItem(mySet);
      container.SubMenu.Items.Add(mySet);
      container.SubMenu.Items.Add(_______xxxx_xxx_xx______());
      var types = mW.__x_x_x_xx_xx_xxx__x___x();
      // The type tree is built from depth 0 with the computed guid, so an empty guid leaves no
      // type marked.
      ___xx_xxxxxx__x__xxx_xx(container, types._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx, 0, guid, true);

      return container;
    }

    /// <summary>
    /// Applies platform decoration to a menu item, choosing between two strings by the
    /// DesktopIntegration.UseAlternateLabels setting.
    /// </summary>
    public static void DecorateMenuItem(Xwt.MenuItem menuItem)
    {
      __x__x_xx__x_x_xx___x_x.Platform._x_______xxxx__x_x__x__(menuItem,
        global::WelreLio.DesktopIntegration.UseAlternateLabels
          ? _x___x_xx__xxxxxx__xxx_("", "")
          : _x___x_xx__xxxxxx__xxx_("ÕÉÀÆÁñ¬®´\u0095º\u0088\u0098½\u008Ffg", "")
        );
    }

    /// <summary>
    /// Both entries call the same method on a fresh copy of the collection and differ only in the
    /// integer argument, 1 for the first entry and 0 for the second. Both use the same build-time
    /// and click-time enable recheck as the type menu.
    /// </summary>
    private static Xwt.MenuItem CreatePinMenu(_x____xx_x_xxxx_x__xx_ source)
    {
      var container = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("éÎÜÌî\u0094«¹¹\u0080\u009E\u0098\u0097nW||jBIH", "ÙQ½»²¤i"), 0, false))
      {
        SubMenu = new _____x__xxxxx____xxx____()
      };
      var mW = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;

      var modeSelected = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("¦\u0097\u0097t&BwvA{@P6&:0", "ÈI`y"), 0, false));
      if (!mW._xx_xxxxxx_x_xx_x_x__xxx(true))
        modeSelected.Sensitive = false;
      modeSelected.Clicked += delegate(System.Object sender, System.EventArgs e)
      {
        if (mW._xx_xxxxxx_x_xx_x_x__xxx(false))
          mW.____x_xx__xx_x___x___x_x(mW._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList(), 1);
      };
      DecorateMenuItem(modeSelected);
      container.SubMenu.Items.Add(modeSelected);

      var modeSticky = new Xwt.MenuItem(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
        _x___x_xx__xxxxxx__xxx_("", "øR)³«Kì\u009EL"), 0, false));
      if (!mW._xx_xxxxxx_x_xx_x_x__xxx(true))
        modeSticky.Sensitive = false;
      modeSticky.Clicked += delegate(System.Object sender, System.EventArgs e)
      {
        if (mW._xx_xxxxxx_x_xx_x_x__xxx(false))
          mW.____x_xx__xx_x___x___x_x(mW._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList(), 0);
      };
      DecorateMenuItem(modeSticky);
      container.SubMenu.Items.Add(modeSticky);
      return container;
    }

    /// <summary>
    /// Returns one entry per command whose flag is set and whose display name matches the pattern,
    /// ignoring case. The filter is appended to a fixed prefix as raw pattern text, so its
    /// characters are read as regular expression syntax, and a malformed pattern makes the Regex
    /// constructor throw ArgumentException.
    /// </summary>
    public static List<WelreLio._x_xxx__xx_xxx___.____x______xxx___x__x__> FindCommands(string filter)
    {
      var results = new List<WelreLio._x_xxx__xx_xxx___.____x______xxx___x__x__>();
      var regex = new Regex(_xx_xx_x_x_x___x__xx_x_x + filter, RegexOptions.IgnoreCase | RegexOptions.Compiled);
      foreach (var command in _____x___x_x_x__x_x_____)
      {
        if (!command.__x_xxx_x__xx____xxxxx)
          continue;

        string name = _x_xxx_x__xxx_x_x_____x._x__x_x_x______x_x_x_x__(command);
        if (!regex.IsMatch(name))
          continue;

        // The entry text joins the command's group text, a fixed separator and the name, and the
        // command's value is copied onto the entry.
        var entry = WelreLio._x_xxx__xx_xxx___.____x______xxx___x__x__._xx__xxxxx_xx_x__x_xx_x_(
          _x_xxx_x__xxx_x_x_____x.__xxxx_x_x__xxx_x___x__(command) + _x___x_xx__xxxxxx__xxx_("teB", "") + name);
        entry.__xxx___x_x__x_xx_x___x = command.________xx_x_x_xxx____xx;

        ___xx_xx______xx_xx_x_x_ keyBinding = null;
        // Only the first binding of the matching type is used; with none, the key text is null.
        foreach (var binding in command.__x_x____x___x___xx_x_x_)
        {
          if (binding is ___xx_xx______xx_xx_x_x_ match)
          {
            keyBinding = match;
            break;
          }
        }
        entry.______xx___x__xxx____xxx = keyBinding != null
          ? _x_xxx_x__xxx_x_x_____x.___x__xxx__x__x___xx_x_x(keyBinding)
          : null;
        results.Add(entry);
      }
      return results;
    }

    /// <summary>
    /// Returns true only when an Up or Down arrow press was consumed. Nothing is handled when the
    /// static object or its member is null, or when Control is held. The first list, gated by its
    /// own check, goes first; if that check fails or the key is some other key, the secondary list
    /// gets its chance. Example: Down, with the check false and a secondary list present, moves
    /// that list by +1 and returns true.
    /// </summary>
    private static bool HandleListNavigationKey(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers)
    {
      if (______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_ == null ||
          ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.___x_xxxxx__xx_________x == null)
        return false;

      if ((modifiers & Xwt.KeyboardKeyModifiers.Control) != 0)
        return false;

      if (_x_x_x___xxxxxxxxxxx_x_x._xx_x_xxx___x_x__xxx_xxx())
      {
        if (key.ConsoleKey == System.ConsoleKey.DownArrow)
        {
          _x_x_x___xxxxxxxxxxx_x_x._x__x_x_x__x_xxx__xxx_(1);
          return true;
        }

        if (key.ConsoleKey == System.ConsoleKey.UpArrow)
        {
          _x_x_x___xxxxxxxxxxx_x_x._x__x_x_x__x_xxx__xxx_(-1);
          return true;
        }
      }

      var secondaryList = WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._____xxxxx__x_xx__xx____._xxx_xxx_xx__xxx_______;
      if (secondaryList != null)
      {
        if (key.ConsoleKey == System.ConsoleKey.DownArrow)
        {
          secondaryList._x__x_x_x__x_xxx__xxx_(1);
          return true;
        }

        if (key.ConsoleKey == System.ConsoleKey.UpArrow)
        {
          secondaryList._x__x_x_x__x_xxx__xxx_(-1);
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Computed anew on each read as the current UTC time minus the stored instant, so it keeps
    /// growing between reads.
    /// </summary>
    public static TimeSpan Elapsed => DateTime.UtcNow - _xxx_x__xx___xx__xxx___x;
  }
}
