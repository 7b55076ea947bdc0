using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    // Jobs that stopped in a class's own decoder on a key shorter than it reads, the decoder now returning the literal as given.
    [Collection("UI start's services")] // the UI start keeps the services it is handed in DesktopApp (Session21RegTests sets them too)
    public class Session22DecoderTests
    {
        public class DefaultAnswers : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }

        // Job: moving the data folder to an empty folder, the move confirmed (015 DesktopApp.3.cs ChangeDataFolderAsync): the
        // old folder's entries other than the settings file (014 WelreLioParameters.SettingsFileName) are looked up, the
        // folder is moved and the data folder is the new one.
        [Fact]
        public async Task DataFolderMove_Confirmed_MovesTheFolderToTheNewOne()
        {
            var container = new TinyIoC.TinyIoCContainer();
            container.Register(DispatchProxy.Create<WelreLio.Client.INativeClientUtilities, DefaultAnswers>());
            container.Register(DispatchProxy.Create<WelreLio.Client.IFileSystemEventProcessor, DefaultAnswers>());
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__._xxx_x___xx__xx___x(new WelreLio.Core.TinyIoCDependencyResolver(container));
            var platformField = typeof(DesktopApp).GetField("platformServices", BindingFlags.NonPublic | BindingFlags.Static);
            var beforePlatform = platformField.GetValue(null);
            var beforeFolder = AppSettings.DataFolder;
            var root = Directory.CreateTempSubdirectory("s22decoders-").FullName;
            var oldFolder = Directory.CreateDirectory(Path.Combine(root, "old")).FullName;
            var newFolder = Directory.CreateDirectory(Path.Combine(root, "new")).FullName;
            File.WriteAllText(Path.Combine(oldFolder, "entry.txt"), "kept");
            EventHandler<WelreLio.Core.MessageEventArgs> confirm = (sender, question) => question.Answer = question.Buttons[0];
            AppSettings.DataFolder = oldFolder;
            platformField.SetValue(null, services);
            DesktopApp.Dialogs.DialogClosed += confirm;
            try
            {
                await DesktopApp.ChangeDataFolderAsync(newFolder, false);

                Assert.Equal(newFolder, AppSettings.DataFolder);
                Assert.Equal("kept", File.ReadAllText(Path.Combine(newFolder, "entry.txt")));
                Assert.False(Directory.Exists(oldFolder));
            }
            finally
            {
                DesktopApp.Dialogs.DialogClosed -= confirm;
                platformField.SetValue(null, beforePlatform);
                AppSettings.DataFolder = beforeFolder;
                Directory.Delete(root, true);
            }
        }
    }
}
