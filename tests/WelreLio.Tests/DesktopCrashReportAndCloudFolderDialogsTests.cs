using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the opener queues the dialog on the Xwt stand-in's loop and waits for its answer
    public class DesktopCrashReportAndCloudFolderDialogsTests
    {
        // Job: the crash report's opener (015 DistribHelpers, handed to the crash reporter as its ask-the-user callback)
        // opens the built ErrorReportDialog, and its answer carries the dialog's send flag and comment.
        [Fact]
        public void CrashReportOpener_OpensTheErrorReportDialog_AndAnswersItsSendFlagAndComment()
        {
            var before = Xwt.WindowFrame.OpenWindows.ToList();
            MethodInfo opener = typeof(WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers)
                .GetMethod("ShowActivationDialog", BindingFlags.NonPublic | BindingFlags.Static);
            Task<Tuple<bool, string, bool>> asked = Task.Run(() =>
                (Tuple<bool, string, bool>)opener.Invoke(null, new object[] { Tuple.Create(true, Guid.NewGuid()) }));
            Xwt.WindowFrame shown = null;
            var waited = System.Diagnostics.Stopwatch.StartNew();
            Action answer = null;
            answer = () =>
            {
                var dialog = Xwt.WindowFrame.OpenWindows.OfType<WelreLio.Dialogs.DialogBase>().LastOrDefault(w => w.Visible && !before.Contains(w));
                if (dialog == null)
                {
                    Assert.True(waited.Elapsed < TimeSpan.FromSeconds(20), "no dialog opened");
                    System.Threading.Thread.Sleep(1);
                    Xwt.Application.Invoke(answer);
                    return;
                }
                shown = dialog;
                ((Xwt.Box)dialog.Content).Children.OfType<Xwt.TextEntry>().First().Text = "it crashed";
                dialog.OkButton.Click();
            };
            Xwt.Application.Invoke(answer);
            while (!asked.Wait(10))
                Xwt.Application.MainLoop();

            Assert.IsType<WelreLio.Dialogs.ErrorReportDialog>(shown);
            Assert.True(asked.Result.Item1);
            Assert.Equal("it crashed", asked.Result.Item2);
        }

        private class CloudUtilities : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == "IsCloudSyncedFolder" ? true
                : targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }

        // Job: moving the data folder to a cloud-synced folder (015 DesktopApp.DataFolder.cs ChangeDataFolderAsync) asks the built
        // two-box ConfirmUpdateDialog; closed unanswered, the folder is not used.
        [Fact]
        public async Task DataFolderMoveToACloudFolder_AsksTheConfirmUpdateDialog()
        {
            var container = new TinyIoC.TinyIoCContainer();
            container.Register(DispatchProxy.Create<WelreLio.Client.INativeClientUtilities, CloudUtilities>());
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer(new WelreLio.Core.TinyIoCDependencyResolver(container));
            var platformField = typeof(WelreLio.Desktop.DesktopApp).GetField("platformServices", BindingFlags.NonPublic | BindingFlags.Static);
            var beforePlatform = platformField.GetValue(null);
            var cloud = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "s22screens-cloud-" + Guid.NewGuid().ToString("N"));
            var before = Xwt.WindowFrame.OpenWindows.ToList();
            Xwt.WindowFrame shown = null;
            platformField.SetValue(null, services);
            try
            {
                Xwt.Application.Invoke(() => shown = Xwt.WindowFrame.OpenWindows.LastOrDefault(w => w.Visible && !before.Contains(w)));
                await WelreLio.Desktop.DesktopApp.ChangeDataFolderAsync(cloud, false);
            }
            finally
            {
                platformField.SetValue(null, beforePlatform);
            }

            Assert.IsAssignableFrom<WelreLio.Desktop.ConfirmUpdateDialog>(shown);
            Assert.False(System.IO.Directory.Exists(cloud));
        }
    }
}
