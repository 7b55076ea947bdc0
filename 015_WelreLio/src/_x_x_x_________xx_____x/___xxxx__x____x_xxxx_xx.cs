/*
 * Tracks whether the last clipboard action was a cut or a copy, and pastes search results into the
 * current view or into a given target. Copy and cut filter the results the same way and pass them
 * to a NativeUtilities call, differing only in the isCut flag they set first. Both paste methods
 * read that shared flag, so the latest copy or cut decides whether a paste also runs the follow-up
 * calls of a cut.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.__x__x_xx____x______x_x_;
using BrainView = WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx;
using InsertPosition = WelreLio.__x__x_xx____x______x_x_.__xx__x_x___xxxxx_____x_;
using SearchResult = WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__;
using SearchType = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx;
using SourceKind = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx;
using BrainItem = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx__xxxx__x__xxxxxx;
using IAttachmentSource = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource;
using CopyResult = WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx;

namespace WelreLio._x_x_x_________xx_____x;
public class ___xxxx__x____x_xxxx_xx
{
    /// <summary>
    /// Defaults to false, so a paste made before any cut or copy behaves like a paste after a copy.
    /// </summary>
    private bool isCut;

    public ___xxxx__x____x_xxxx_xx()
    {
    }

    private void StoreItems(List<SearchResult> items)
    {
        // Any result whose type is not one of these five, for example a search hit of another
        // SearchType, is left out of the list passed on.
        __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.___xxxxxx_x___x____xxx_(items.Where(item => item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Note || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Tab || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Element || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Attachment || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Notebook).ToList());
    }

    public void __x_xx_xxxx_xxxx____x_(List<SearchResult> items)
    {
        isCut = false;
        StoreItems(items);
    }

    public void __xx__x_xxxx_x__x_xxx__(List<SearchResult> items)
    {
        isCut = true;
        StoreItems(items);
    }

    public void _xx___xx__xx_x_x__xx__x()
    {
        // The clipboard is cleared only after a cut, so after a copy its content stays available
        // for further pastes.
        if (isCut)
            Clipboard.Clear();
    }

    public void __x_x__x_____xx_____xx_(SearchResult item)
    {
        BrainView view = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
        // A Tab, Notebook or Attachment result becomes Container, and a Note or Element result
        // becomes Item.
        SourceKind kind = item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Notebook || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Tab || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Attachment
            ? SourceKind.Container
            : SourceKind.Item;
        // The hard cast throws if the result's item property holds a value of another type.
        bool sameBrain = ((BrainItem)item._x_xxx___xx____x___xxx_).BrainId == __x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_.__xx_xxxxx__xxxx_x__x__;
        CopyResult result = view._x_x____x___x_x__x_xxx(BrainView._x_xx_x_x_x____xxxx__x__(kind, new string[] { item._x_xx__xxxxxxxxxx__x }), InsertPosition.After, false, sameBrain, new string[] { item._x_xx__xxxxxxxxxx__x });
        // The follow-up calls run only when the result's check passes, at least one attachment
        // came back and the last action was a cut.
        if (result.__xx_x__x____xx__x_x__xx() && result.Data.Attachments.Count > 0 && isCut)
        {
            _xx_x__x_x_x___xx_x__x_x.__x_x_x__xxx__x_x_x___xx(item._x_xx__xxxxxxxxxx__x);
            _xxxxx__x___xxx_xx_xxxx_.__xxx__x__xxxx_x_x_x___x(item._x_xx__xxxxxxxxxx__x);
            view._x__xxx_xx_xx__xxxx_x(item._x_x_xx____x_x_x_xx___xx, true);
        }
    }

    /// <summary>
    /// Performs a copy of the given item into the given target.
    /// </summary>
    public CopyResult _xxxx__x_xx_xx_x_xxx___(IAttachmentSource target, SearchResult item)
    {
        BrainView view = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;

        SourceKind kind = item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Notebook || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Tab || item._xxx_x_xxx___xx__xxx_xx_ == SearchType.Attachment
            ? SourceKind.Container
            : SourceKind.Item;

        // Unlike the paste above, brain sameness is judged against the target's brain rather than
        // the current one.
        bool sameBrain = ((BrainItem)item._x_xxx___xx____x___xxx_).BrainId == target.BrainId;

        // Inside places the copy within the target, where the other paste uses After.
        CopyResult result = view._x_x___x_x_x_xx_xxxx_x_x(target, BrainView._x_xx_x_x_x____xxxx__x__(kind, new string[] { item._x_xx__xxxxxxxxxx__x }), InsertPosition.Inside, sameBrain, new string[] { item._x_xx__xxxxxxxxxx__x });
        if (result.__xx_x__x____xx__x_x__xx() && result.Data.Attachments.Count > 0 && isCut)
        {
            view._x__xxx_xx_xx__xxxx_x(item._x_x_xx____x_x_x_xx___xx, true);
        }

        return result;
    }
}
