// Gap: TapCompDump_sl1 records the operating system's type and takes the dumped assembly's version from an
// AssemblyType; no file declares them.
using System;

namespace WelreLio.ExchangeFormats
{
    public enum OsType
    {
    }

    // BrainFilePathResolverFactory.cs implements the factory interface of this namespace (nothing calls the factory
    // through it, so it has no member yet) and takes the folder of new brains from the configuration.
    public interface IBrainFilePathResolverFactory
    {
    }

    public class Config
    {
        public string NewBrainsDirectoryPath { get; set; }
    }

    public class AssemblyType
    {
        public Version AssemblyVersion { get; set; }
    }
}
