using System.Collections.Generic;
using System.Reflection;
using WelreLio.Design;
using Xunit;

namespace WelreLio.Tests
{
    // Commands built in place of their fuller, unbuilt versions.
    [Collection("Xwt application")]
    public class UiApplicationHideCommandsTests
    {
        // Application.Hide, Application.HideOthers and Application.ShowAll of the scrambled app folder, found by the command
        // manager under their marked names, ask the native desktop utilities the start resolved to hide the application,
        // hide the other applications and show them all again.
        [Fact]
        public void ApplicationHideCommands_AskTheDesktopUtilities()
        {
            var utilities = DispatchProxy.Create<INativeDesktopUtilities, RecordingUtilities>();
            FieldInfo field = typeof(WelreLio.Desktop.DesktopApp).GetField("desktopUtilities", BindingFlags.NonPublic | BindingFlags.Static);
            object saved = field.GetValue(null);
            field.SetValue(null, utilities);
            try
            {
                var hide = WelreLio.Desktop.CommandManager.Get<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.HideCommand>();
                var hideOthers = WelreLio.Desktop.CommandManager.Get<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.HideOthersCommand>();
                var showAll = WelreLio.Desktop.CommandManager.Get<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.ShowAllCommand>();
                Assert.Equal("Application.Hide", hide.Name);

                Assert.True(hide.Run(new WelreLio.CommandContext()));
                Assert.True(hideOthers.Run(new WelreLio.CommandContext()));
                Assert.True(showAll.Run(new WelreLio.CommandContext()));

                Assert.Equal(new[] { "HideApplication", "HideOtherApplications", "ShowAllApplications" }, ((RecordingUtilities)(object)utilities).Calls);
            }
            finally
            {
                field.SetValue(null, saved);
            }
        }

        public class RecordingUtilities : DispatchProxy
        {
            public List<string> Calls { get; } = new List<string>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Calls.Add(targetMethod.Name);
                return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? System.Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }
    }
}
