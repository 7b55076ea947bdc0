/*
 * Reads one string property from the IOKit registry service matched by a scrambled class name. It
 * returns an empty string when no service matches or the property is absent.
 */
using System;
using System.Runtime.InteropServices;
using Foundation;
namespace LorroTo
{
    public static class MacHardwareInfo
    {
        [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceMatching")]
        static extern IntPtr IOServiceMatching(string s);

        [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit",  EntryPoint = "IOServiceGetMatchingService")]
        static extern uint IOServiceGetMatchingService(uint masterPort, IntPtr matching);
        [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit",  EntryPoint = "IORegistryEntryCreateCFProperty")]
        static extern IntPtr IORegistryEntryCreateCFProperty(UInt32 entry,
                                                     IntPtr key, IntPtr allocator,
                                                     UInt32 options);

        [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOObjectRelease")]
        static extern int IOObjectRelease(uint o);

        public static string GetPlatformProperty()
        {
            string retval = "";
            // A master port of 0 selects the default port. IOServiceGetMatchingService consumes
            // the matching dictionary, so it is not released here.
            uint platformExpert = IOServiceGetMatchingService(0, IOServiceMatching(
                Unscramble("ÇÚÌÏËÅÞÐ´\u00A0\u0091£\u0092\u008C\u0082\u0083ºc{}xG", 
                "ñ¯R\u009AÖKuwÅ")));
            if (platformExpert != 0)
            {
                // The explicit cast converts the decoded string into an NSString, whose handle
                // serves as the CF key.
                NSString key = (NSString)Unscramble("Ê%Ï¬Â\x1c¹¦ú¯_\x08\x1e\x06\x07\x01þ", "tù\u0082e\u009Fn¬º50\u0010Ox¥");
                IntPtr ptrKey = IORegistryEntryCreateCFProperty(
                    platformExpert, key.Handle, IntPtr.Zero, 0);

                if (ptrKey != IntPtr.Zero)
                {
                    retval = NSString.FromHandle(ptrKey);
                }
                // Released only inside this branch, because 0 means no service object was
                // returned.
                IOObjectRelease(platformExpert);
            }
            return retval;
        }

        /// <summary>
        /// Same scheme as the other Unscramble copies: each character is XORed with (seed + 7i) %
        /// 255, where the seed is the sum of the first four key characters.
        /// </summary>
        static string Unscramble(string text,string key)
        {
            char seed = (char)(key[0] + key[1]
                + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i]
                        ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
