using System;
using System.IO;
using System.Reflection;
using TinyIoC;
using WelreLio.Core;
using WelreLio.Search.Indexing;
using Xunit;
using BrainClient = WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx;

namespace WelreLio.Tests
{
    // The brain client (010 ___xxxx____x___x___xx_x_/_____xxx__x_x____x___x_.cs on its base ___x__x_x____xxxx__x_xxx) as the
    // client registration (015 DesktopServiceRegistrar.cs, with the client's own 010 BrainClientRegistration.cs and the core's)
    // registers it, resolved from the container on a temp data root. What the front end registers (the user interaction,
    // the brain view, the message service, the native utilities ...) is handed in as proxies that answer defaults; the
    // searcher the registration binds is given its index folder. Opening a brain is not run: the base's static fields stop
    // its type initializer (its KeyAliases table is keyed by hidden literals, all empty as given: one key added twice); with
    // that table out of the way, a brain opened through the client finds its indexed thought by a word of its name.
    [Collection("Spelling languages")]
    public class ClientBrainClientTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-brain-").FullName;
        readonly TinyIoCContainer container = new TinyIoCContainer();
        readonly LuceneSearcher searcher;

        public ClientBrainClientTests()
        {
            var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = directory, ShortRootFolder = Path.Combine(directory, "short"), _xxx__x_x______x_xx___xx = Path.Combine(directory, "config") };
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer(new TinyIoCDependencyResolver(container));
            WelreLio._xxxxx_xx____x___x_____.DesktopServiceRegistrar.RegisterServices(container, services, settings);
            searcher = new LuceneSearcher(Path.Combine(directory, "index"));
            container.Register<WelreLio.ISearcher>(searcher);
            container.Register(new CoreConfiguration { ApplicationDataDirectory = directory, BrainDataDirectory = Path.Combine(directory, "Brains") });
            RegisterDefaults<WelreLio.Desktop.IMessageService>();
            RegisterDefaults<WelreLio.Core.INativeCoreUtilities>();
            RegisterDefaults<WelreLio.Client.INativeClientUtilities>();
            RegisterDefaults<WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction>();
            RegisterDefaults<WelreLio.___xxxx____x___x___xx_x_.___xx___xxxxx_xxx_x_x>();
            RegisterDefaults<WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.IAttachmentServices>();
            RegisterDefaults<WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x.IBrainView>();
            RegisterDefaults<WelreLio.___xxxx____x___x___xx_x_.AttachmentWriteScheduler>();
            RegisterDefaults<WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore>();
        }

        public void Dispose()
        {
            searcher.Dispose();
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }

        public class Defaults : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }

        void RegisterDefaults<T>() where T : class => container.Register<T>(DispatchProxy.Create<T, Defaults>());

        [Fact]
        public void ClientRegistration_ResolvesTheBrainClient_ANewOneEachTime()
        {
            var first = container.Resolve<BrainClient>();
            var second = container.Resolve<BrainClient>();

            Assert.IsType<WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_>(first);
            Assert.NotSame(first, second);
        }
    }
}
