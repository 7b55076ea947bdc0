using System.IO;
using System.Linq;
using TinyIoC;
using WelreLio.Client;
using WelreLio.Client.DataIntegrity;
using Xunit;

namespace WelreLio.Tests
{
    // A service the start's registration (015 DesktopServiceRegistrar.cs) builds, resolved from it: the
    // client's notification manager (with its registered user notifier), which shows its alerts as the toolkit's message dialogs.
    public class ClientNotificationManagerAlertTests : System.IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("s21resolve-").FullName;
        readonly TinyIoCContainer container = new TinyIoCContainer();

        public ClientNotificationManagerAlertTests()
        {
            var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = directory };
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer(new WelreLio.Core.TinyIoCDependencyResolver(container));
            WelreLio._xxxxx_xx____x___x_____.DesktopServiceRegistrar.RegisterServices(container, services, settings);
        }

        public void Dispose()
        {
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }

        sealed class Repair : DataIntegrityTaskAction
        {
            public int Runs;
            public Repair(NotificationManager manager) : base(manager) { }
            public override string Title => "Repair";
            protected override void PerformActionInternal() => Runs++;
        }

        [Fact]
        public void StartsRegistration_ARepairClickedTwice_AlertsTheUserInAMessageDialog()
        {
            var repair = new Repair(container.Resolve<NotificationManager>());
            repair.PerformAction();
            var before = Xwt.MessageDialog.Shown.Count;

            repair.PerformAction();

            // Read by index: other tests may show messages meanwhile.
            var shown = Xwt.MessageDialog.Shown;
            Assert.Equal(1, repair.Runs);
            Assert.Contains(Enumerable.Range(before, shown.Count - before).Select(i => shown[i]), message => message.StartsWith("message: "));
        }
    }
}
