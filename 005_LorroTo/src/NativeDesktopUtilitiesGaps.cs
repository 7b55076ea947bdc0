// Gap: names the macOS desktop utilities (NativeDesktopUtilities.cs, not built yet: its note in 005 part.props) call and no file
// declares under any name (its four scrambled copies and 004's two name them under scrambled names declared nowhere either),
// written from its calls, with only the members it calls:
// - LanguageRecognitionResult: what GetLanguageRecognitionResult parses from the helper process's output line by name
//   (Enum.TryParse), Unknown until a line names another; the copies' ProcessExitCode (None) and their scrambled enums at the
//   same step hold no other member either.
// - KeyEventInfo: the editor's key event as ToKeyEventArgs reads it, the AppKit event it came from; it is the editor event
//   the contract's GetKeyEventArgs takes (Ixlerio.IxlerioInternals.IEventArgsInternal), which the class hands on to it.
// - NativeViewHost: an Xwt widget that hosts a native AppKit view; SetTabOrder puts the hosted view in the key-view loop.
// - ClipboardHelper.GetData: the pasteboard's data of one Xwt transfer type, read through Xwt's clipboard (the WPF version
//   reads the same through its DesktopHelpers.GetClipboardData).
// - DesktopApp.Folders: the program's folders, whose temporary folder by name (GetTempFolder(name)) the thumbnail maker
//   writes to: the client's path helper, 010 Client/PathHelper.cs (the only class with that member), taken from the
//   program's service container (App.Services, which the start fills), as the scrambled copy ____xxxx___xxx_xx_xx_.cs reads the
//   folders its app class resolved at its start (_x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx).
// - DesktopApp.ClipboardDataType: the pasteboard type the package of items is put under, no literal: the package class's
//   assembly-qualified name, as the copies declare it on their app class (015 _x_x_x_________xx_____x/__x_xxx_xx_x_xxxxxxxx_.2.cs
//   _xxxx_x___x__xx___x_x__x, whose FromItems the copy _____xxxx_x_x_xxxx_x_xxx.cs calls at that step; the startup class
//   _xxxxx_xx____x___x_____/_x_xxx____x___x__x_____x.cs ______xx____x_x_xx_x; both not built); the package here is the built Bundle.
// Join: MainWindow is the built main window (015 _xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs, the macOS start's app
// model, Gaps/AppModelName.cs; the readable twin 004 Main.ki.cs names it MainWindow; RegisterMainWindow takes it).
// UpdateFloatingPanels (MainWindow.Instance.PanelHost as FloatingPanelHost, UpdateRelativePositions) is the search box of the
// brain view in front told to end its search: the scrambled copy ____xxxx___xxx_xx_xx_.cs reads the main
// window's static brain view in front (015 _xxxx__x__x___xx_xxx____.___x________x____xxx__x_), its search box
// (._x_xx__xx_xxxxx_xx__x___, the 015 panel host ___xx_______x_xx__.cs, not built) as the box's base __x__xx____x___xxxxxxxx_ and
// calls ._______xx_xxxxx______x(), which the box calls itself after jumping to a thought by its id (its readable twins
// Desktop/Search/ThoughtSearchBox.cs, SearchBox.2.cs, ValviDex/MainSearch/MainSearchBox.cs, Desktop/Controls/SearchEntry.cs
// name it ResetText, EndSearch, ClearEntry, ResetAfterNavigation); 004's copy _x_x_____x__x_xx___x_x__.cs makes the same call under
// the names of 015 GUI/MainWindow.cs, which makes it on CurrentBrainView before each new tab (CommitCurrentBrain). The built main
// window makes that call at the same step (SaveActiveView): on its static brain view in front ___x___xxxxxx_x_xxx_xx__ (null with
// no window or no brain view, as the copy's), its search box __xx_xxx____x_xx_x_x__x_ (a ViewPanel: the box's class,
// __xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x, stands nowhere) and ResetSearch(); so MainWindow.Instance is
// that brain view, PanelHost its search box, FloatingPanelHost the ViewPanel and UpdateRelativePositions that call.
// - IxlerioWrapper (View, LinkActivated): the editor view in its scroll view, made on the document kind: the built-to-be 002
//   ZoomContainerView ("IxlerioScrollView", made on that kind, its Editor the view) with the view's link event (a click, not a
//   hover) handed on as LinkActivated; NavigationHelper.Open is the start's app model opening a link handed to the app
//   (the built main window's HandleLink, which AppDelegate.2.cs hands a URL to under the app model's name).
global using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
global using FloatingPanelHost = WelreLio.ViewPanel;
using System;

namespace LorroTo
{
    public enum LanguageRecognitionResult
    {
        Unknown
    }

    public sealed class KeyEventInfo : Ixlerio.IxlerioInternals.IEventArgsInternal
    {
        public KeyEventInfo(object nativeEvent)
        {
            NativeEvent = nativeEvent;
        }

        /// <summary>The AppKit event (NSEvent) the key event came from.</summary>
        public object NativeEvent { get; }
    }

    public class NativeViewHost : Xwt.Widget
    {
        public NativeViewHost(object nativeView)
        {
            NativeView = nativeView;
        }

        /// <summary>The hosted AppKit view (NSView).</summary>
        public object NativeView { get; }
    }

    public static class MainWindowNames
    {
        extension(MainWindow)
        {
            public static WelreLio.BrainView Instance => MainWindow.___x___xxxxxx_x_xxx_xx__;
        }

        extension(WelreLio.BrainView view)
        {
            public FloatingPanelHost PanelHost => view.__xx_xxx____x_xx_x_x__x_;
        }

        extension(FloatingPanelHost searchBox)
        {
            public void UpdateRelativePositions() => searchBox.ResetSearch();
        }
    }

    public static class DesktopAppNames
    {
        extension(WelreLio.Desktop.DesktopApp)
        {
            public static WelreLio.Client.PathHelper Folders => WelreLio.App.Services.Resolve<WelreLio.Client.PathHelper>();

            public static string ClipboardDataType => typeof(WelreLio.Core.Bundles.Bundle).AssemblyQualifiedName;
        }
    }

    public static class ClipboardHelper
    {
        public static object GetData(Xwt.TransferDataType type) => Xwt.Clipboard.GetData(type);
    }

    public sealed class IxlerioWrapper : Ixlerio.Views.ZoomContainerView
    {
        public IxlerioWrapper(Ixlerio.DocumentKind document) : base(document)
        {
            Editor.LinkClicked += (sender, e) =>
            {
                if (!e.IsHover)
                    LinkActivated?.Invoke(this, new LinkActivatedEventArgs(e.Link));
            };
        }

        public Ixlerio.IIxlerioWrapperView View => Editor;

        public event EventHandler<LinkActivatedEventArgs> LinkActivated;
    }

    public sealed class LinkActivatedEventArgs : EventArgs
    {
        public LinkActivatedEventArgs(string link) { Link = link; }

        public string Link { get; }
    }

    public static class NavigationHelper
    {
        public static void Open(string link) => MainWindow.HandleLink(link);
    }
}
