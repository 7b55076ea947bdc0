/*
 * Describes a client: name, derived id, app version, platform, device type, OS version and
 * description. Instances come only from the static factory, which computes the id from a fixed
 * namespace id and the name. Static flags record the OS the process runs on, and the instance
 * checks combine them with the stored OS version.
 */
using System;
using System.Runtime.InteropServices;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
	public sealed class _xxx__xx_x_xxx_x__xxx_x_
	{
		private static readonly Guid NamespaceId;

		public static bool ____xx__x_xxxx_xx__x
		{
			get;
		}

		public static bool ___x__xx____xxxx_____x_x
		{
			get;
		}

		public static bool __x_xxxx_xx___xxxx
		{
			get;
		}

		/// <summary>
		/// True in three cases: the legacy Windows flag is set, the process runs on Windows and the
		/// stored OS version is 8.0, or it runs on macOS with a stored version above 0 and below
		/// 10.13. For example, 10.12 gives true, while 10.13 and 11.0 give false.
		/// </summary>
		public bool __x___x_x_xx__xx___xx___
		{
			get
			{
				if (!__x_xxxx_xx___xxxx)
				{
					if (!___x__xx____xxxx_____x_x || ___x_xx____x__x_xxx_x_xx.Major != 8 || ___x_xx____x__x_xxx_x_xx.Minor >= 1)
					{
						return ____xx__x_xxxx_xx__x && ___x_xx____x__x_xxx_x_xx.Major != 0 && (___x_xx____x__x_xxx_x_xx.Major < 10 || (___x_xx____x__x_xxx_x_xx.Major == 10 && ___x_xx____x__x_xxx_x_xx.Minor < 13));
					}
				}
				return true;
			}
		}

		static _xxx__xx_x_xxx_x__xxx_x_()
		{
			NamespaceId = Guid.Parse(Decode("", ""));
			____xx__x_xxxx_xx__x = RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
			___x__xx____xxxx_____x_x = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
			// Requires major at most 6 and minor at most 1, so 6.1 gives true, 6.2 gives false,
			// and 5.2 also gives false.
			__x_xxxx_xx___xxxx = (_xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x && Environment.OSVersion.Version.Major <= 6 && !(Environment.OSVersion.Version.Minor > 1));
		}

		public string _x_____x__x_x_x___xxx___
		{
			get;
		}

		public Guid _xxx_xx_x_xxx__xx_x_xx_x
		{
			get;
		}

		public Version _xx_xx__x_xx__x_x_x__x_x
		{
			get;
		}

		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

        public __x_xxx_x_x_x___x_x___ ___x_x_xxx_xx__x___x_x_x
        {
            get;
        }

        public ___x_x_xxx____xxx__x_xx _x_xx__xx____x_xx_xx____
        {
            get;
        }

        public Version ___x_xx____x__x_xxx_x_xx
        {
            get;
        }

        public string _xx_x_xx__x_xx_xxx_x___x
        {
            get;
        }

        /// <summary>
        /// True for both Android and Ios device types.
        /// </summary>
        public bool _x_x__x_xx_x____xxxxxx
        {
            get
            {
                if (_x_xx__xx____x_xx_xx____ != ___x_x_xxx____xxx__x_xx.Android)
                {
                    return _x_xx__xx____x_xx_xx____ == ___x_x_xxx____xxx__x_xx.Ios;
                }
                return true;
            }
        }

        private _xxx__xx_x_xxx_x__xxx_x_(string name, Guid id, Version appVersion, __x_xxx_x_x_x___x_x___ platform, ___x_x_xxx____xxx__x_xx deviceType, Version osVersion, string description)
        {
            _x_____x__x_x_x___xxx___ = name;
            _xxx_xx_x_xxx__xx_x_xx_x = id;
            _xx_xx__x_xx__x_x_x__x_x = appVersion;
            ___x_x_xxx_xx__x___x_x_x = platform;
            _x_xx__xx____x_xx_xx____ = deviceType;
            ___x_xx____x__x_xxx_x_xx = osVersion;
            _xx_x_xx__x_xx_xxx_x___x = description;
        }

        public static _xxx__xx_x_xxx_x__xxx_x_ _x_x_x__xx_xx_____x_xxxx(string name, Version appVersion, __x_xxx_x_x_x___x_x___ platform, ___x_x_xxx____xxx__x_xx deviceType, Version osVersion, string description)
        {
            // The caller never supplies the id; it comes from the helper using the namespace id
            // and the name.
            Guid id = _xxxxxx__xx__xx_xxxxxx.__xx_____xxx____xxxxx.__x_____xx_x_x____xx_x(NamespaceId, name);
            return new _xxx__xx_x_xxx_x__xxx_x_(name, id, appVersion, platform, deviceType, osVersion, description);
        }
    }
}
