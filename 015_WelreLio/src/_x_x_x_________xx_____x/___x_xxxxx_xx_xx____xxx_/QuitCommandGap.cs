// Gap: the base of this folder's QuitCommand ([Application.Quit]), declared nowhere; its readable twins name it
// ExitCommand (Desktop/Commands/Application.cs) and QuitCommandBase (Desktop/Commands/___x_x__x_xxx_xx.cs), declared
// nowhere either. The quit command of the Windows copy (___x____x_x__x_x_x__xxx_ [Application.Exit]) runs the
// application's quit, which leaves the UI loop (as the startup class's quit in _xxxxx_xx____x___x_____/StartupGap.cs does).
using WelreLio.Desktop.Commands;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    public abstract class QuitCommandBase : AppCommand
    {
        protected override void Execute(CommandContext context) => Xwt.Application.Exit();
    }
}
