using System;
using System.IO;
using TinyIoC;
using Xunit;

namespace WelreLio.Tests
{
    public class RegBrainFilePathResolverFactoryTests
    {
        // The start's registration line for the core's path resolver factory (WelreLio.Core.IO's interface -> its
        // BrainFilePathResolverFactory, singleton), with the storage settings in the container: the data layer's question
        // (GetBrainFolder for a brain descriptor) gets the folder the factory gives a brain of that id, one folder per brain id
        // under the brains folder.
        [Fact]
        public void GetBrainFolder_IsTheBrainsFolderPerBrainId()
        {
            string brainsFolder = Path.Combine(Path.GetTempPath(), "reg10-brains");
            TinyIoCContainer container = new TinyIoCContainer();
            container.Register(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = brainsFolder });
            container.Register<WelreLio.Core.IO.IBrainFilePathResolverFactory, WelreLio.Core.IO.BrainFilePathResolverFactory>().AsSingleton();
            var factory = container.Resolve<WelreLio.Core.IO.IBrainFilePathResolverFactory>();
            Guid id = Guid.NewGuid();

            string folder = factory.GetBrainFolder(new WelreLio.Data.Sqlite.BrainDescriptor { Id = id });

            Assert.Equal(Path.Combine(brainsFolder, id.ToString()), folder);
            Assert.Equal(folder, ((WelreLio.Core.IO.BrainFilePathResolverFactory)factory).GetBrainFolderPath(new WelreLio.Core.Brain { Id = id }));
        }
    }
}
