// Gaps of Desktop/Platform/PlatformInfoProvider.cs: declared nowhere. WelreLio.Core.PlatformInfo is the description of
// the system that the provider builds with Create from the registry values it reads; WelreLio.Core.Platform names its
// operating system family and form factor. Only the members the caller uses. Built with the Windows front end only:
// in the core, a type WelreLio.Core.Platform would hide the Platform that core files under WelreLio.Core name
// otherwise (an enum in 014 Core/IO/BrainPaths.cs, a class with IsMac in Core/BrainSettings.6.cs).
using System;

namespace WelreLio.Core
{
    public static class Platform
    {
        public enum OsFamily
        {
            Windows
        }

        public enum FormFactor
        {
            Desktop
        }
    }

    public sealed class PlatformInfo
    {
        public string OsName { get; private set; }
        public Version AppVersion { get; private set; }
        public Platform.OsFamily Family { get; private set; }
        public Platform.FormFactor FormFactor { get; private set; }
        public Version OsVersion { get; private set; }
        public string OsDescription { get; private set; }
        public bool Option { get; private set; }

        public static PlatformInfo Create(string osName, Version appVersion, Platform.OsFamily family, Platform.FormFactor formFactor, Version osVersion, string osDescription, bool option)
        {
            return new PlatformInfo { OsName = osName, AppVersion = appVersion, Family = family, FormFactor = formFactor, OsVersion = osVersion, OsDescription = osDescription, Option = option };
        }
    }
}
