using System;
using System.IO;
using System.Reflection;
using System.Threading;
using WelreLio.Client.Sync;
using WelreLio.Core;
using Xunit;

namespace WelreLio.Tests
{
    public class ClientSyncOrchestratorTests
    {
        // The sync orchestrator as the client's registration binds it, started through the built contract: a sync the
        // user asks for with no sync server to reach is negotiated, fails, and its status goes from running to failed
        // through the contract's status event; the job is gone afterwards.
        [Fact]
        public void SyncWithNoServer_EndsFailedAndReportsItsStatus()
        {
            var root = Path.Combine(Path.GetTempPath(), "syncjob-" + Guid.NewGuid().ToString("N"));
            try
            {
                var container = new TinyIoC.TinyIoCContainer();
                CoreRegistration.RegisterServices(container, new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = root, ShortRootFolder = Path.Combine(root, "short") });
                container.Register(WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.Create("app", new Version(1, 0),
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.Macos,
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Gui, new Version(14, 0), "macOS", false));
                container.Register<WelreLio.Core.DataStore.ISyncDataStore, WelreLio.Core.Storage.FileSyncDataStore>().AsSingleton();
                container.Register<WelreLio.Core.IO.IBrainFilePathResolverFactory, WelreLio.Core.IO.BrainFilePathResolverFactory>().AsSingleton();
                container.Register<WelreLio.Core.DataExchange.IDataExchangeLoggerProvider, WelreLio.Core.DataExchange.DataExchangeLoggerProvider>().AsSingleton();
                container.Register<INativeCoreUtilities>(DispatchProxy.Create<INativeCoreUtilities, FreeSpaceOnly>());
                container.Register<WelreLio.Graphics.IGraphicsManager>(DispatchProxy.Create<WelreLio.Graphics.IGraphicsManager, NotCalled>());
                container.Register<WelreLio.Client.IClientLogic>(DispatchProxy.Create<WelreLio.Client.IClientLogic, NotCalled>());
                container.Register<WelreLio.Client.ClientSync.IClientSyncOrchestrator, ClientSyncOrchestrator>().AsSingleton();
                var orchestrator = container.Resolve<WelreLio.Client.ClientSync.IClientSyncOrchestrator>();
                var kinds = new System.Collections.Generic.List<SyncStatus.StatusKind>();
                using var failed = new ManualResetEventSlim();
                orchestrator.SyncStatusChanged += (sender, e) =>
                {
                    var kind = ((SyncStatusEventArgs)e).Status.Kind;
                    lock (kinds)
                    {
                        kinds.Add(kind);
                    }

                    if (kind == SyncStatus.StatusKind.Failed)
                    {
                        failed.Set();
                    }
                };
                orchestrator.Start(() => true, brainId => { });
                var brain = new Brain { Id = Guid.NewGuid() };
                var peer = new SyncPeer { BrainId = brain.Id, PeerId = Guid.NewGuid(), Name = "peer", Direction = SyncDirection.Both, Brain = brain };

                ((ClientSyncOrchestrator)orchestrator).RequestSync(peer, false, true);

                Assert.True(failed.Wait(TimeSpan.FromSeconds(10)));
                lock (kinds)
                {
                    Assert.Equal(SyncStatus.StatusKind.Running, kinds[0]);
                }

                Assert.False(((ClientSyncOrchestrator)orchestrator).IsSyncing(peer));
                Assert.Empty(((ClientSyncOrchestrator)orchestrator).GetJobs());
            }
            finally
            {
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
        }

        public class NotCalled : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => throw new InvalidOperationException(targetMethod.Name);
        }

        public class FreeSpaceOnly : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => new DriveInfo((string)args[0]).AvailableFreeSpace;
        }
    }
}
