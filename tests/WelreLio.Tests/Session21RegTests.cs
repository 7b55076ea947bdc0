using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using TinyIoC;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    // Run-time joins (session 21 audit). The UI's start (DesktopApp) asks the services the start hands StartAsync for the
    // client utilities when the data folder moves (DesktopApp.3.cs ChangeDataFolderAsync): the start's services object over
    // the start's container. Here StartAsync's own setting of them is stood in for by setting its field. And the client's
    // database manager, as the start's registration binds it, keeps the meta database under the data root the start chose.
    [Collection("UI start's services")] // the UI start keeps the services it is handed in DesktopApp (Session22StartTests runs it)
    public class Session21RegTests
    {
        [Fact]
        public void StartsRegistration_TheClientDatabaseManager_KeepsTheMetaDatabaseUnderTheStartsDataRoot()
        {
            var directory = Directory.CreateTempSubdirectory("s21reg-").FullName;
            try
            {
                var container = new TinyIoCContainer();
                var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxxxx_xx__xxx_xxxxxx { _xx__x___xxx_x_x____x__ = directory };
                var services = new WelreLio._xxxxxx__x_xxxxx__xxx__._xxx_x___xx__xx___x(new WelreLio.Core.TinyIoCDependencyResolver(container));
                WelreLio._xxxxx_xx____x___x_____.__x____xxxxxxxxx___xxx_._xxx_xx__xx__xxx_x__xxx(container, services, settings);

                container.Resolve<WelreLio.Client.Data.IClientDataConnectionManager>().GetConnection();

                Assert.True(File.Exists(Path.Combine(directory, "MetaDB", "WelreLioMeta.db")));
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        public class CloudUtilities : DispatchProxy
        {
            public List<string> Asked;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "IsCloudSyncedFolder")
                {
                    Asked.Add((string)args[0]);
                    throw new OperationCanceledException(); // the move stops here, before anything is asked or moved
                }
                return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        [Fact]
        public async Task ChangeDataFolder_AsksTheStartsServices_WhetherTheNewFolderIsCloudSynced()
        {
            var container = new TinyIoCContainer();
            var utilities = DispatchProxy.Create<WelreLio.Client.INativeClientUtilities, CloudUtilities>();
            ((CloudUtilities)(object)utilities).Asked = new List<string>();
            container.Register(utilities);
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__._xxx_x___xx__xx___x(new WelreLio.Core.TinyIoCDependencyResolver(container));

            var platformField = typeof(DesktopApp).GetField("platformServices", BindingFlags.NonPublic | BindingFlags.Static);
            var beforePlatform = platformField.GetValue(null);
            var cloud = Path.Combine(Path.GetTempPath(), "s21reg-cloud-" + Guid.NewGuid().ToString("N"));
            platformField.SetValue(null, services);
            try
            {
                await Assert.ThrowsAsync<OperationCanceledException>(() => DesktopApp.ChangeDataFolderAsync(cloud, false));

                Assert.Equal(new[] { cloud }, ((CloudUtilities)(object)utilities).Asked);
                Assert.False(Directory.Exists(cloud));
            }
            finally
            {
                platformField.SetValue(null, beforePlatform);
            }
        }
    }
}
