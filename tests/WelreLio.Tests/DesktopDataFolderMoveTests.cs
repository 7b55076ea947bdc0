using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    // Jobs that stopped in a class's own decoder on a key shorter than it reads, the decoder returning the literal as given.
    // Runs alone: it sets the UI start's services and answers the start's dialogs, as the "UI start's services" and
    // "Xwt application" tests do too.
    [Collection("Chosen brain and desktop")]
    public class DesktopDataFolderMoveTests
    {
        public class Native : DispatchProxy
        {
            public List<string> Called = new List<string>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Called.Add(targetMethod.Name);
                if (targetMethod.Name == "Restart")
                {
                    return true;
                }
                return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        // Job: moving the data folder to an empty folder, the move confirmed (015 DesktopApp.DataFolder.cs ChangeDataFolderAsync): the
        // old folder's entries other than the settings file (014 WelreLioParameters.SettingsFileName) are looked up, the
        // folder is moved, the data folder is the new one and the program restarts.
        [Fact]
        public async Task DataFolderMove_Confirmed_MovesTheFolder_AndRestarts()
        {
            var container = new TinyIoC.TinyIoCContainer();
            container.Register(DispatchProxy.Create<WelreLio.Client.INativeClientUtilities, Native>());
            container.Register(DispatchProxy.Create<WelreLio.Client.IFileSystemEventProcessor, Native>());
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer(new WelreLio.Core.TinyIoCDependencyResolver(container));
            var desktop = DispatchProxy.Create<WelreLio.Design.INativeDesktopUtilities, Native>();
            var platformField = typeof(DesktopApp).GetField("platformServices", BindingFlags.NonPublic | BindingFlags.Static);
            var desktopField = typeof(DesktopApp).GetField("desktopUtilities", BindingFlags.NonPublic | BindingFlags.Static);
            var beforePlatform = platformField.GetValue(null);
            var beforeDesktop = desktopField.GetValue(null);
            var beforeFolder = AppSettings.DataFolder;
            var root = Directory.CreateTempSubdirectory("s22decoders-").FullName;
            var oldFolder = Directory.CreateDirectory(Path.Combine(root, "old")).FullName;
            var newFolder = Directory.CreateDirectory(Path.Combine(root, "new")).FullName;
            File.WriteAllText(Path.Combine(oldFolder, "entry.txt"), "kept");
            EventHandler<WelreLio.Core.MessageEventArgs> confirm = (sender, question) => question.Answer = question.Buttons[0];
            AppSettings.DataFolder = oldFolder;
            platformField.SetValue(null, services);
            desktopField.SetValue(null, desktop);
            DesktopApp.Dialogs.DialogClosed += confirm;
            try
            {
                await DesktopApp.ChangeDataFolderAsync(newFolder, false);

                Assert.Equal(newFolder, AppSettings.DataFolder);
                Assert.Equal("kept", File.ReadAllText(Path.Combine(newFolder, "entry.txt")));
                Assert.False(Directory.Exists(oldFolder));
                Assert.Contains("Restart", ((Native)(object)desktop).Called);
            }
            finally
            {
                DesktopApp.Dialogs.DialogClosed -= confirm;
                platformField.SetValue(null, beforePlatform);
                desktopField.SetValue(null, beforeDesktop);
                AppSettings.DataFolder = beforeFolder;
                Directory.Delete(root, true);
            }
        }
    }
}
