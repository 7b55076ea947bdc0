// Gap: the macOS editor view (IxlerioEditorView.cs) as the built wrapper-view contract Ixlerio.IIxlerioWrapperView,
// and as the view its editor clipboard works in (its organizer and pasteboard text, members the view holds).
// The pages an editor view hosts call one member of it when they are set up: the scrambled copies of KzPerSesListPage
// and PrismDesktopMain (008 ______xx_x__x_xx__x___xx.cs, _x_x_x_xx__x__xx____x__x.cs) call PrepareView, the
// member this view declares (it paints the scroll view in the theme's background), where the built pages and the other
// pages call PrepareView and Initialize; each is handed on to it.
namespace Ixlerio.MacEditor
{
    public partial class IxlerioEditorView : Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioClipboardView
    {
        void Ixlerio.IIxlerioWrapperView.PrepareView() => PrepareView();

        void Ixlerio.IIxlerioWrapperView.Initialize() => PrepareView();
    }
}
