/*
 * Finds one IOKit registry service by a class name that Decode produces, reads one property from
 * it under a key that Decode also produces, and returns that value as a managed string. An empty
 * string comes back if no service matches or the property is absent.
 */
namespace LorroTo;

using System;
using System.Runtime.InteropServices;
using Foundation;
using ObjCRuntime;

public static class _x___x___x____xxxxxxxxx
{
    public static string ___x_xx_xx____x_x_x__xxx()
    {
        string result = "";
        // A port of 0 selects the default IOKit port, and IOServiceGetMatchingService consumes the
        // matching dictionary, so that dictionary needs no release here.
        uint platformExpert = IOServiceGetMatchingService(0, IOServiceMatching(Decode("kf`[_1*<(\u000C-\u0017\u0006\u0018öÿÖüÖÎÍÐ", "]N«ÊÇ")));

        if (platformExpert != 0)
        {
            NSString serialNumberAsCFString = (NSString)Decode("", "/D~v¼<M\u0080/\u0007\u009F6S");
            IntPtr valueAsCFString = IORegistryEntryCreateCFProperty(platformExpert, serialNumberAsCFString.Handle, IntPtr.Zero, (uint)0);

            if (valueAsCFString != IntPtr.Zero)
            {
                result = NSString.FromHandle(valueAsCFString);
            }

            // Releases the service object obtained above, and only once the property has been read
            // from it.
            IOObjectRelease(platformExpert);
        }

        return result;
    }
    static string Decode(string data, string key)
    {
        // The key needs at least four characters or indexing throws; their sum wraps into a char.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The mask for position i is (seed + 7i) mod 255, so with a seed of 300 position 0
            // uses 45 and position 1 uses 52; XOR makes the same call both encode and decode.
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }

        return new string(chars);
    }

    [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceGetMatchingService")]
    static extern uint IOServiceGetMatchingService(uint masterPort, IntPtr matching);

    [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceMatching")]
    static extern IntPtr IOServiceMatching(string name);

    [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IORegistryEntryCreateCFProperty")]
    static extern IntPtr IORegistryEntryCreateCFProperty(uint entry, IntPtr key, IntPtr allocator, uint options);

    [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOObjectRelease")]
    static extern int IOObjectRelease(uint obj);
}
