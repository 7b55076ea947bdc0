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
// Join: MainWindow is the built main window (015 _xxxx__x_xxx_x_x_x___x__/__xx_x__xx____x___x_____.cs, the macOS start's app
// model, Gaps/AppModelName.cs; the readable twin 004 Main.ki.cs names it MainWindow), and MainWindow.Instance its window in
// front, _x_xxxx_x__xxxxx__x_x_x, which the scrambled copy ____xxxx___xxx_xx_xx_.cs reads at the same step (UpdateFloatingPanels).
global using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.__xx_x__xx____x___x_____;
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
            public static MainWindow Instance => MainWindow._x_xxxx_x__xxxxx__x_x_x;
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
}
