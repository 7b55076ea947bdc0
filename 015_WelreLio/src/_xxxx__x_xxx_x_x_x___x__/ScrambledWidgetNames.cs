// Join: this folder's files name the project's widgets under other names. MemoryTestWindow.cs, set against
// its twin Testing/MemoryTestWindow.cs, pairs _xxx___x__xx_xx_xxxxx_xx with CustomButton (7 places), _x__x__xxx__xx__x___xx_x
// with CustomScrollView and __x_xxx__x__x_x__xxxxx_x with CustomTextEntry (the widgets of ___xxxxx___x____x_______/), and
// _xx_x_x______x____xx__.TimeoutInvoke(ms, handler) with the UI loop's timer (UiTimer.AddTimeout in the twin
// MemoryTesting/MemoryTestWindow.cs, UiDispatcher.TimeoutInvoke in Testing/): declared nowhere under this name, it hands on
// to the built UiTimer. The main window's twin calls the same class Util (TimeoutInvoke, LoadImage ...); its other members
// have no readable member of a built class at their places and stay unwritten.
global using _xxx___x__xx_xx_xxxxx_xx = WelreLio.___xxxxx___x____x_______.CustomButton;
global using _x__x__xxx__xx__x___xx_x = WelreLio.Widgets.ThemedScrollView;
global using __x_xxx__x__x_x__xxxxx_x = WelreLio.___xxxxx___x____x_______.CustomTextEntry;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static partial class _xx_x_x______x____xx__
    {
        public static System.IDisposable TimeoutInvoke(int milliseconds, System.Func<bool> handler) => global::WelreLio.UiTimer.TimeoutInvoke(milliseconds, handler);
    }
}
