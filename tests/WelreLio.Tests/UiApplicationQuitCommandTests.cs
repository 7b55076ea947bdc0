using System.Threading;
using Xunit;

namespace WelreLio.Tests
{
    // 015 _x_x_x_________xx_____x/___x_xxxxx_xx_xx____xxx_: the Application.* commands of the scrambled app folder.
    [Collection("Xwt application")]
    public class UiApplicationQuitCommandTests
    {
        // Application.Quit, found by the command manager under its marked name, leaves the application's UI loop when run.
        [Fact]
        public void QuitCommand_FromTheCommandManagerLeavesTheUiLoop()
        {
            var command = WelreLio.Desktop.CommandManager.Get<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.QuitCommand>();
            Assert.Equal("Application.Quit", command.Name);

            bool ran = false;
            var loop = new Thread(() =>
            {
                Xwt.Application.Initialize();
                Xwt.Application.Invoke(() => ran = command.Run(new WelreLio.CommandContext()));
                Xwt.Application.Run();
            });
            loop.Start();
            Assert.True(loop.Join(5000));
            Assert.True(ran);
        }
    }
}
