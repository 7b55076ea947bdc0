using System;
using System.Runtime.InteropServices;
using Foundation;

namespace LorroTo
{
	public static class _xx__xx__x__xxxx__xx_x_
	{
		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceGetMatchingService")]
		private static extern uint IOServiceGetMatchingService(uint masterPort, IntPtr matching);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceMatching")]
		private static extern IntPtr IOServiceMatching(string name);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IORegistryEntryCreateCFProperty")]
		private static extern IntPtr IORegistryEntryCreateCFProperty(uint entry, IntPtr key, IntPtr allocator, uint options);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOObjectRelease")]
		private static extern int IOObjectRelease(uint obj);

		public static string _x_____x___xxx_xxxxxx()
		{
			string result = "";
			uint service = IOServiceGetMatchingService(0u, IOServiceMatching(DecodeString("jeaT^2+;)\u000F,\u0008\u0007\u001B÷ø×ÿ×ÁÌÓ", "Ú{\u008D?5")));
			if (service != 0)
			{
				NSString key = (NSString)DecodeString("", "/oe×³h\u0099");
				IntPtr property = IORegistryEntryCreateCFProperty(service, ((NSObject)key).Handle, IntPtr.Zero, 0u);
				if (property != IntPtr.Zero)
				{
					result = NSString.FromHandle((ObjCRuntime.NativeHandle)property);
				}
				IOObjectRelease(service);
			}
			return result;
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)(((int)c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
