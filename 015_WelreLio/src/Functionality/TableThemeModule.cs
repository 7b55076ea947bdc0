/*
 * Supplies popover actions that open a table theme selector for copying or pasting a theme onto
 * the current table cell container. The base module is available only while a cell container is
 * current, and it routes content display through one virtual hook that subclasses override. The
 * copy action keeps the base availability check. The paste action replaces it with a check that a
 * copied theme exists. Static label strings are rebuilt at type load by a private character-mixing
 * routine.
 */
using System;
using System.Linq;
using WelreLio.Services.Tables;
using Ixlerio;
using Ixlerio.Tools;
using WelreLio.Data.Native.Tables;
using WelreLio.NotesData;
using WelreLio.UI.Controls;
using Xwt;
using WelreLio.Core.Tables.Theme;
using WelreLio.Core.Common;

namespace WelreLio.Functionality;

public class TableThemeModule : PopoverModule
{
    /// <summary>
    /// Needs a current cell container; a null context passes, otherwise the trigger must be
    /// something other than None.
    /// </summary>
    public override bool IsAvailable(ActionContext context)
    {
        return TableContext.CurrentCellContainer != null && (context == null || context.Trigger != ActionTrigger.None);
    }

    protected override void OnContentShowing(ActionContext context)
    {
        // The base hook does nothing, so a plain TableThemeModule shows no selector; only
        // subclasses act here.
        this.ShowRemoveTableTheme();
    }

    public virtual void ShowRemoveTableTheme()
    {
    }

    /// <summary>
    /// Sums the first four characters of k into a char seed, then XORs each character of x with
    /// (seed + 7·i) % 255, so every mask falls in 0..254. For example, a seed of 400 gives masks
    /// 145, 152, 159 for positions 0, 1, 2. XOR undoes itself, so running the output through again
    /// with the same key restores x.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }

    public override bool CanDetachContainer => false;

    public override bool IsPinnable => false;

    public TableCellContainer CellContainer => TableContext.CurrentCellContainer;

    /// <summary>
    /// Read once, when the instance is built, so a later change to PopoverController.TablePopover
    /// is not seen here.
    /// </summary>
    protected readonly AppPopover _tablePopover = PopoverController.TablePopover;
    protected static readonly Logging.ILogger MyLogger = Logging.LogProvider.GetCurrentClassLogger(LazyString("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¶\u0093ifswDT\0a]!&4\u000C7\u0003\0\u00118íäýöðÁîÒÉ¤", "®M!a\u000Fâ\u0019C/a"));
    /// <summary>
    /// ThemeLabel is declared before PlatformThemeLabel, so it is set first and the concatenation
    /// below reads the finished value.
    /// </summary>
    public static string ThemeLabel = LazyString("ôôúìðÆ", "\u0080ø^¨~7");
    public static string PlatformThemeLabel = Platform.IsWindows ? ThemeLabel : string.Concat(LazyString("ZY", "l¸nÜ.?Ïº\u008F"), ThemeLabel);
}

[Action("TableTheme.Copy")]
public class CopyThemeAction : TableThemeModule
{
    public override void ShowRemoveTableTheme()
    {
        CellContainer.ShowTableThemeSelectorForCopy();
    }
}

[Action("TableTheme.Paste")]
public class PasteThemeAction : TableThemeModule
{
    public override bool IsAvailable(ActionContext context)
    {
        // Fully replaces the base check: only a copied theme is needed. A null container yields
        // null through ?., so the action is unavailable.
        return CellContainer?.GetCopiedTheme() != null;
    }

    public override void ShowRemoveTableTheme()
    {
        CellContainer.ShowTableThemeSelectorForPaste();
    }
}
