// Gap: TapCompDump_sl1 records the operating system's type and takes the dumped assembly's version from an
// AssemblyType; no file declares them.
using System;

namespace WelreLio.ExchangeFormats
{
    public enum OsType
    {
    }

    public class AssemblyType
    {
        public Version AssemblyVersion { get; set; }
    }
}
