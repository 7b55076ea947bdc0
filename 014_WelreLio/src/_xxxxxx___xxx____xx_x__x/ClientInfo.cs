using System;
using System.Runtime.InteropServices;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public sealed class ClientInfo
    {
        private static readonly Guid IdNamespace = Guid.Parse(DecodeString("ü·¼Ô\u008EßÀÊ(9w*E\u0005\u001B\0_rfklPRCL\u001F´¹óªýÃ\u009A\u0084Ø§", "âÙß0ã³^\u000CQé"));
        public static bool _x___x__x_x___xx__x_x___ { get; } = RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
        public static bool _xx___xx_xx_x__x__xxx__x { get; } = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
        public static bool ___xxx_xx_x___x_xxx__xxx { get; } = _xx___xx_xx_x__x__xxx__x && Environment.OSVersion.Version.Major <= 6 && Environment.OSVersion.Version.Minor <= 1;

        public bool __xx_x__xxx_xxx____xxxxx
        {
            get
            {
                return ___xxx_xx_x___x_xxx__xxx
                    || (_xx___xx_xx_x__x__xxx__x && ___xx_x__xx_x_x__xx___.Major == 8 && ___xx_x__xx_x_x__xx___.Minor < 1)
                    || (_x___x__x_x___xx__x_x___ && ___xx_x__xx_x_x__xx___.Major != 0 && (___xx_x__xx_x_x__xx___.Major < 10 || (___xx_x__xx_x_x__xx___.Major == 10 && ___xx_x__xx_x_x__xx___.Minor < 13)));
            }
        }

        static string DecodeString(string encoded, string key)
        {
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = encoded.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            }
            return new string(c);
        }

        public string ____x_xx_x_x__xxxx_xx { get; }
        public Guid _xx_x__xxx_x_x_xx_x_ { get; }
        public Version ____xxx_xx__xx____x____x { get; }
        public ___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx __xx__xx_x__x______x__ { get; }
        public ___x_xx_x___xxx_x__xxxx_._x____x___xx__x_x__xx_x _x__xx__x__xxx_xxx_x__x_ { get; }
        public Version ___xx_x__xx_x_x__xx___ { get; }
        public string _x_xxxx___x_x____xx__x { get; }
        public bool _x_x__xxx_x__x_x______x_ { get; }
        public bool __xxx_xx__x___x__xx__x_ => _x__xx__x__xxx_xxx_x__x_ == ___x_xx_x___xxx_x__xxxx_._x____x___xx__x_x__xx_x.Android || _x__xx__x__xxx_xxx_x__x_ == ___x_xx_x___xxx_x__xxxx_._x____x___xx__x_x__xx_x.Ios;

        private ClientInfo(string name, Guid id, Version version,
            ___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx platform, ___x_xx_x___xxx_x__xxxx_._x____x___xx__x_x__xx_x deviceKind,
            Version osVersion, string description, bool flag)
        {
            ____x_xx_x_x__xxxx_xx = name;
            _xx_x__xxx_x_x_xx_x_ = id;
            ____xxx_xx__xx____x____x = version;
            __xx__xx_x__x______x__ = platform;
            _x__xx__x__xxx_xxx_x__x_ = deviceKind;
            ___xx_x__xx_x_x__xx___ = osVersion;
            _x_xxxx___x_x____xx__x = description;
            _x_x__xxx_x__x_x______x_ = flag;
        }

        public static ClientInfo __x__xx__x__xxx_x_xx_x_(string name,
            Version version, ___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx platform, ___x_xx_x___xxx_x__xxxx_._x____x___xx__x_x__xx_x deviceKind,
            Version osVersion, string description, bool flag)
        {
            Guid id = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(IdNamespace, name);

            return new ClientInfo(name, id, version,
                platform, deviceKind, osVersion, description, flag);
        }
    }
}
