/*
 * Describes the running client: name, app and OS versions, platform and a preview flag. Static OS
 * checks are computed once in the static constructor. Instances come only from Create, which
 * derives Id from the name and a fixed namespace Guid through GuidUtility. IsLegacyOperatingSystem
 * combines the static OS checks with the instance's OsVersion to flag older Windows and macOS
 * versions.
 */
using System;
using System.Runtime.InteropServices;
using WelreLio.Common.Models;
using ClientType = WelreLio.Core.ClientKind; // join: the client kind and platform as the built ClientInfo copies name them
using DevicePlatform = WelreLio.Core.Model.ClientPlatform;

namespace WelreLio.Common;

public sealed class ClientInfo
{
    private static readonly Guid NamespaceId;

    public static bool IsMacOS { get; }

    public static bool IsWindows { get; }

    public static bool IsWindows7OrOlder { get; }

    static ClientInfo()
    {
        // Parsed once per process. Create uses it as the namespace for every client Id.
        NamespaceId = Guid.Parse(Unscramble("R\"XÊú\u0001\u001C3v\"ý\u008Fb\u001Eë", "úVñÉc\u0001"));
        IsMacOS = RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
        IsWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
        // Major and minor are tested separately: 6.1 passes, while 6.2 fails on the minor part.
        IsWindows7OrOlder = IsWindows && Environment.OSVersion.Version.Major <= 6 && Environment.OSVersion.Version.Minor <= 1;
    }

    /// <summary>
    /// True for Windows 7 or older and for Windows 8.0. On macOS it is true for a nonzero major
    /// below 10 or for 10.x with minor below 13. Examples: macOS 10.12 gives true, 10.13 or 11.0
    /// gives false, a major of 0 gives false, and Windows 10 gives false.
    /// </summary>
    public bool IsLegacyOperatingSystem
    {
        get
        {
            if (!IsWindows7OrOlder)
            {
                if (!IsWindows || OsVersion.Major != 8 || OsVersion.Minor >= 1)
                {
                    if (IsMacOS && OsVersion.Major != 0)
                    {
                        if (OsVersion.Major >= 10)
                        {
                            return OsVersion.Major == 10 && OsVersion.Minor < 13;
                        }

                        return true;
                    }

                    return false;
                }
            }

            return true;
        }
    }

    public string Name { get; }

    public Guid Id { get; }

    public Version AppVersion { get; }

    public ClientType ClientType { get; }

    /// <summary>
    /// XOR with (sum of key[0..3] + 7i) mod 255 per character, as in the other classes.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }

    public DevicePlatform Platform { get; }

    public Version OsVersion { get; }

    public string OsDescription { get; }

    public bool IsPreview { get; }

    /// <summary>
    /// True only for the Android and Ios platforms.
    /// </summary>
    public bool IsMobile
    {
        get
        {
            if (Platform != DevicePlatform.Android)
            {
                return Platform == DevicePlatform.Ios;
            }

            return true;
        }
    }

    private ClientInfo(string name, Guid id, Version appVersion, ClientType clientType, DevicePlatform platform, Version osVersion, string osDescription, bool isPreview)
    {
        Name = name;
        Id = id;
        AppVersion = appVersion;
        ClientType = clientType;
        Platform = platform;
        OsVersion = osVersion;
        OsDescription = osDescription;
        IsPreview = isPreview;
    }

    /// <summary>
    /// The only way to build an instance. The private constructor stores every value exactly as
    /// passed.
    /// </summary>
    public static ClientInfo Create(string name, Version appVersion, ClientType clientType, DevicePlatform platform, Version osVersion, string osDescription, bool isPreview)
    {
        Guid id = WelreLio.Common.GuidUtility.Create(NamespaceId, name);
        return new ClientInfo(name, id, appVersion, clientType, platform, osVersion, osDescription, isPreview);
    }
}
