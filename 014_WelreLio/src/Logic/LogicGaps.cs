// Gap: BackupClientReport records the operating system's type and takes the client's version from a
// ClientEnvironment; no file declares them.
using System;

namespace WelreLio.Logic
{
    public enum OperatingSystemType
    {
    }

    public class ClientEnvironment
    {
        public Version ClientVersion { get; set; }
    }
}
