using System;
using System.Runtime.InteropServices;

using Foundation;

namespace LorroTo
{
	public static class ___x___xxxxxx__xxxx__x_x
	{
		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceGetMatchingService")]
		private static extern uint IOServiceGetMatchingService(uint masterPort, IntPtr matching);
		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceMatching")]
		private static extern IntPtr IOServiceMatching(string name);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IORegistryEntryCreateCFProperty")]
		private static extern IntPtr IORegistryEntryCreateCFProperty(uint entry, IntPtr key, IntPtr allocator, uint options);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOObjectRelease")]
		private static extern int IOObjectRelease(uint registryObject);

		public static string ___xx_x__x_xxxxxx_x_x_x_()
		{
			var result = "";
			uint service = IOServiceGetMatchingService(0u, IOServiceMatching(Unscramble("':,ïëåþðÔÀñÃ²¬¢£\u009A\u0080\u009A\u009A\u0099g", "")));
			if (service != 0u)
			{
				NSString key = (NSString)Unscramble("", "Â\u0086Wôþ÷ë");
				IntPtr property = IORegistryEntryCreateCFProperty(service, (IntPtr)key.Handle, IntPtr.Zero, 0u);
				if (property != IntPtr.Zero)
				{
					result = NSString.FromHandle(property);
				}
				IOObjectRelease(service);
			}
			return result;
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
