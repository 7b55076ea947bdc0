using System;
using System.IO;
using System.Threading.Tasks;
using TinyIoC;
using Xunit;

namespace WelreLio.Tests
{
    // The steps of the program's start after its registrations (005 AppDelegate.2.cs DidFinishLaunching), run on the
    // registration MacMain.RegisterServices calls first: the desktop's (015 DesktopServiceRegistrar), which ends with the
    // client's own and the core's. The start itself stops before them (StartTests); these are the steps it would run next.
    [Collection("UI start's services")] // the UI start keeps the services it is handed in DesktopApp
    public class StartRegistrationTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("start-registration-").FullName;
        readonly TinyIoCContainer container = new TinyIoCContainer();
        readonly WelreLio.Core.IDependencyResolver resolver;
        readonly WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer services;

        public StartRegistrationTests()
        {
            var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = directory };
            resolver = new WelreLio.Core.TinyIoCDependencyResolver(container);
            services = new WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer(resolver);
            WelreLio._xxxxx_xx____x___x_____.DesktopServiceRegistrar.RegisterServices(container, services, settings);
        }

        public void Dispose()
        {
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }

        // Job: the start, then the join of the delegate's call after the registration to the client's start (ClientStartup.Start).
        // The services object is registered as the client's dependencies; the call on it runs the client's start, which
        // creates the meta database under the start's data root and stops at its schema (hidden SQL text): the delegate
        // ends there, before the UI start.
        [Fact]
        public void Start_AfterTheRegistration_RunsTheClientsStart_WhichStopsAtTheMetaDatabaseSchema()
        {
            Assert.Same(services, resolver.Resolve<WelreLio.___xxxx____x___x___xx_x_.IClientDependencies>());

            var stop = Assert.Throws<Microsoft.Data.Sqlite.SqliteException>(() =>
                ((WelreLio.___xxxx____x___x___xx_x_.IClientDependencies)services)._x____x_xx_xxx__x_xxxx(action => action()));

            Assert.Contains("DbContextExtensions", stop.StackTrace);
            Assert.True(File.Exists(Path.Combine(directory, "MetaDB", "WelreLioMeta.db")));
        }

        // Job: the UI start as the delegate calls it (services object, resolver, on-ready), should the client's start return:
        // it resolves the desktop settings, then stops at its first service, the native desktop utilities, which only
        // MacMain registers; with no app folders the crash report hands the error back, and the start never reports ready.
        [Fact]
        public async Task UiStart_StopsAtTheNativeDesktopUtilities_NeverReady()
        {
            var ready = false;

            var stop = await Assert.ThrowsAsync<TinyIoCResolutionException>(() =>
                WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxx__xxxxxx__xxxx_xxxx_(services, resolver, () => ready = true));

            Assert.Same(container.Resolve<WelreLio._xxxxx_xx____x___x_____.__x_xxxxxx__x__xx____x_>(), WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_);
            Assert.Contains(nameof(WelreLio.Design.INativeDesktopUtilities), stop.Message);
            Assert.False(ready);
        }
    }
}
