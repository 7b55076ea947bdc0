/*
 * Reads the machine's platform UUID from the IOKit registry through P/Invoke. It finds a matching
 * service, reads one property from it as a string, and then releases the service. The result is an
 * empty string when no service matches or the property is absent.
 */
using System;
using System.Runtime.InteropServices;
using Foundation;

namespace LorroTo
{
	public static class NativeClientUtilities
	{
		/// <summary>
		/// Uses the same XOR scheme as the other Decode helpers: the mask is built from the first
		/// four key characters plus seven per index, taken modulo 255.
		/// </summary>
		static string Decode (string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int num2 = 0; num2 < array.Length; num2++)
			{
				array[num2] = (char)(array[num2] ^ ((int)num + num2 * 7) % 255);
			}
			return new string(array);
		}

		[DllImport ("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceGetMatchingService")]
		static extern uint IOServiceGetMatchingService (uint masterPort, IntPtr matching);

		[DllImport ("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceMatching")]
		static extern IntPtr IOServiceMatching (string name);

		[DllImport ("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IORegistryEntryCreateCFProperty")]
		static extern IntPtr IORegistryEntryCreateCFProperty (uint entry, IntPtr key, IntPtr allocator, uint options);

		[DllImport ("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOObjectRelease")]
		static extern int IOObjectRelease (uint obj);

		public static string GetPlatformUuid ()
		{
			var uuid = "";
			// Port 0 selects the default IOKit port. A return value of 0 means no service matched,
			// and uuid then stays empty.
			uint platformExpert = IOServiceGetMatchingService (0, IOServiceMatching (Decode ("", "v5÷-")));
			if (platformExpert != 0) {
				var key = (NSString)Decode ("", ";ßdg»c\u001D");
				nint ptr = IORegistryEntryCreateCFProperty (platformExpert, key.Handle, IntPtr.Zero, 0);
				// A zero pointer means the property is absent, which leaves the empty default.
				if (ptr != IntPtr.Zero) {
					uuid = NSString.FromHandle (ptr);
				}
				// The service object is released whether or not the property was found.
				IOObjectRelease (platformExpert);
			}
			return uuid;
		}
	}
}
