using Ixlerio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using WelreLio._xxxx_x_xxx_x_x_xxxx_x_xx.__xx_x___x__xx__xxx_x_xx_x;
using WelreLio._xxxx_x_xxx_x_x_xxxx_x_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xx__x_x_x_x__x___x__xxx.__x__x__xx___x____xx_x_;
using WelreLio;
using ___xx_xxxxx________x__ = WelreLio._xx_x_x____x__x_x___x_x.___xx_xxxxx________x__;
using ___xxxxxx_xxxxx_xxxx_xxx = WelreLio._xx_x_x____x__x_x___x_x.___xxxxxx_xxxxx_xxxx_xxx;

namespace WelreLio._xx__x_x_x_x__x___x__xxx
{
    public class __xx__x__xxxx_x___xxxxx_ : ___xx_____xxx_x_xxx__xxx
    {
        private DateTime? _activeSince;
        private bool _cachedFlag;
        private _xx_x_x____x__x_x___x_x _cachedMode;
        private ___xx_xxxxx________x__ _cachedPrimaryOption;
        private ___xxxxxx_xxxxx_xxxx_xxx _cachedSelection;
        private Ixlerio.___x_x_x_xxxxx_xxx_x_x__ _cachedIxlerioOption;
        private ___xx_xxxxx________x__ _cachedSecondaryOption;
        private bool _cachedEnabled;

        public bool _x____xxx__xx__x_xx_x_x
        {
            get => _xxx_x__x___xx_xx_x_<bool>(Key004);
            set
            {
                if (value)
                {
                    _activeSince = DateTime.UtcNow;
                }
                else
                {
                    if (_activeSince != null)
                    {
                        var elapsed = DateTime.UtcNow - _activeSince.Value;
                        _x_____xxxx____xx_x__x(Key011, (int)elapsed.TotalSeconds);
                        _activeSince = null;
                    }
                    else
                    {
                        _x_____xxxx____xx_x__x(Key011, 0);
                    }
                }

                _x_____xxxx____xx_x__x(Key004, value);
            }
        }

        public bool _x___xx_x_xxxxxx_x_x { get => _xxx_x__x___xx_xx_x_<bool>(Key006); set => _x_____xxxx____xx_x__x(Key006, value); }
        public bool _x__xx_x___xx_x__xxxxx { get => _xxx_x__x___xx_xx_x_<bool>(Key005); set => _x_____xxxx____xx_x__x(Key005, value); }
        public bool _xxxxx__x_x_xx_x_xxx_xxx { get => _xxx_x__x___xx_xx_x_<bool>(Key007); set => _x_____xxxx____xx_x__x(Key007, value); }
        public bool _xxx_xx_x__________x_xxx { get => _xxx_x__x___xx_xx_x_<bool>(Key008); set => _x_____xxxx____xx_x__x(Key008, value); }
        public bool _x_xx___xxxxx__xx__x_x_x { get => _xxx_x__x___xx_xx_x_<bool>(Key009); set => _x_____xxxx____xx_x__x(Key009, value); }
        public bool ___xx___x_______xx_xx___ { get => _xxx_x__x___xx_xx_x_<bool>(Key010); set => _x_____xxxx____xx_x__x(Key010, value); }

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }

        public int _xxxxxxx_xx____xx__xxx => _xxx_x__x___xx_xx_x_<int>(Key011);

        public string _x___xxxxxx__x_x_xxx____ { get => _xxx_x__x___xx_xx_x_<string>(Key014); set => _x_____xxxx____xx_x__x(Key014, value); }
        public string __x_x__x__xxxxxx_x_xx_xx { get => _xxx_x__x___xx_xx_x_<string>(Key013); set => _x_____xxxx____xx_x__x(Key013, value); }
        public bool __xxxx_xxx_x_xx__x_xx { get => _xxx_x__x___xx_xx_x_<bool>(Key112); set => _x_____xxxx____xx_x__x(Key112, value); }
        public bool __xxx__x___x_xx_x_____xx { get => _xxx_x__x___xx_xx_x_<bool>(Key111); set => _x_____xxxx____xx_x__x(Key111, value); }
        public bool __xxxx__xx_xxxx__x_x___x { get => _xxx_x__x___xx_xx_x_<bool>(Key110); set => _x_____xxxx____xx_x__x(Key110, value); }

        public float ____xx_x__x___xx__x_ { get => _xxx_x__x___xx_xx_x_<float>(Key104); set => _x_____xxxx____xx_x__x(Key104, value); }
        public _xx_xxx__x_xxxxx__x__x__ _xx___xxxxx_x_xx__x_xx_ { get => _xxx_x__x___xx_xx_x_<_xx_xxx__x_xxxxx__x__x__>(Key109); set => _x_____xxxx____xx_x__x(Key109, value); }
        public bool _x__x__xxx__x_______xxx { get => _xxx_x__x___xx_xx_x_<bool>(Key105); set { _x_____xxxx____xx_x__x(Key105, value); Ixlerio.___xx__x_x_xx_xxxxx_.__xx__xx_xxxx__________x = value; } }
        public bool __x___x_xx_x__xxxxx_x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key106); set { _x_____xxxx____xx_x__x(Key106, value); Ixlerio.___xx__x_x_xx_xxxxx_._xxx___x__xx__x__x_xx_x_ = value; } }
        public bool __x_x____xx___xxxxxx_x_x { get => _xxx_x__x___xx_xx_x_<bool>(Key107); set => _x_____xxxx____xx_x__x(Key107, value); }
        public bool _xxx___x__xx_xxx_x_xxxx { get => _xxx_x__x___xx_xx_x_<bool>(Key108); set { _x_____xxxx____xx_x__x(Key108, value); Ixlerio.___xx__x_x_xx_xxxxx_._x____xx_______x__xxx___ = value; } }
        public bool ___xxxxxx__xxx_x_xx__x { get => _xxx_x__x___xx_xx_x_<bool>(Key100); set { _x_____xxxx____xx_x__x(Key100, value); Ixlerio.___xx__x_x_xx_xxxxx_.____xx__xx_xx_x______xxx = value; } }
        public bool _x___xxx_x_xxx_x_xx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key113); set { _x_____xxxx____xx_x__x(Key113, value); Ixlerio.___xx__x_x_xx_xxxxx_._xxxxxxx_xxx__xxx_x_x_xx = value; } }
        public bool ____x_xx_________x_xxx__ { get => _xxx_x__x___xx_xx_x_<bool>(Key114); set => _x_____xxxx____xx_x__x(Key114, value); }
        public bool _xxx___x_x__x_x__xx_x_xx { get => _xxx_x__x___xx_xx_x_<bool>(Key115); set => _x_____xxxx____xx_x__x(Key115, value); }
        public string _xxx_x_xx_x___xx_ { get => _xxx_x__x___xx_xx_x_<string>(Key116); set => _x_____xxxx____xx_x__x(Key116, value); }
        public ___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___ _x__x_xxxx_____xxxxxxxx { get => _xxx_x__x___xx_xx_x_<___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___>(Key117); set => _x_____xxxx____xx_x__x(Key117, value); }
        public bool __xxxxx__xxxxx_xxxxxxxxx { get => _xxx_x__x___xx_xx_x_<bool>(Key101); set => _x_____xxxx____xx_x__x(Key101, value); }

        public __x_x_xx____xxxxxxx__xxx _xxx___x__xx_xxxxx_xxxx { get => _xxx_x__x___xx_xx_x_<__x_x_xx____xxxxxxx__xxx>(Key090); set => _x_____xxxx____xx_x__x(Key090, value); }
        public bool _x_xx__xxxx___xxxx___x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key102); set => _x_____xxxx____xx_x__x(Key102, value); }
        public bool _x_xx__xx__xxxxx_____x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key103); set => _x_____xxxx____xx_x__x(Key103, value); }
        public bool _xx__x__x__xxx_xx__x___ { get => _xxx_x__x___xx_xx_x_<bool>(Key087); set => _x_____xxxx____xx_x__x(Key087, value); }
        public bool _x__xxxx_xxxx_xxx_xxx__ { get => _xxx_x__x___xx_xx_x_<bool>(Key088); set => _x_____xxxx____xx_x__x(Key088, value); }
        public bool _x__x_xx____x_x__xxxxx { get => _xxx_x__x___xx_xx_x_<bool>(Key089); set => _x_____xxxx____xx_x__x(Key089, value); }
        public bool __x_x_xx_x_x______xxx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key091); set => _x_____xxxx____xx_x__x(Key091, value); }
        public bool ____x__x__xxx_xxxxxx_xx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key092); set => _x_____xxxx____xx_x__x(Key092, value); }
        public bool _xx___xxxxxx____x_x__x { get => _xxx_x__x___xx_xx_x_<bool>(Key093); set => _x_____xxxx____xx_x__x(Key093, value); }

        public bool __x___x__xxx_____x____x { get => _xxx_x__x___xx_xx_x_<bool>(Key094); set => _x_____xxxx____xx_x__x(Key094, value); }
        public bool _x_xxxxx___xx_x_x_x___xx { get => _xxx_x__x___xx_xx_x_<bool>(Key095); set => _x_____xxxx____xx_x__x(Key095, value); }
        public bool _x___x_xx_x_xxx_x_xx_xx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key096); set { _x_____xxxx____xx_x__x(Key096, value); Ixlerio.___xx__x_x_xx_xxxxx_.__x___x_xxx__xx____x__ = value; } }
        public bool _x_x_xxxxx__x_x_x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key097); set { _x_____xxxx____xx_x__x(Key097, value); Ixlerio.___xx__x_x_xx_xxxxx_.__x_xxx_xx___x__xxxx = value; } }
        public bool _xx____xxxxxx_xxxx_xxx { get => _xxx_x__x___xx_xx_x_<bool>(Key083); set => _x_____xxxx____xx_x__x(Key083, value); }
        public bool ___xxx__xxx__xx_x__x___x { get => _xxx_x__x___xx_xx_x_<bool>(Key084); set => _x_____xxxx____xx_x__x(Key084, value); }
        public bool ___xx_xx_xx_x___xx_x___ { get => _xxx_x__x___xx_xx_x_<bool>(Key085); set => _x_____xxxx____xx_x__x(Key085, value); }
        public bool ___________xxxx__xx__x_x { get => _xxx_x__x___xx_xx_x_<bool>(Key086); set => _x_____xxxx____xx_x__x(Key086, value); }

        public bool _xx_xx_xx__xx___x__x_x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key098); set { _x_____xxxx____xx_x__x(Key098, value); Ixlerio.___xx__x_x_xx_xxxxx_._xx____xxxxx_x__xx_xx_x_ = value; } }
        public bool _xx__xxxxx_xx__xx_x__x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key099); set { _x_____xxxx____xx_x__x(Key099, value); Ixlerio.___xx__x_x_xx_xxxxx_.___xx_xx____x__xx___xx__ = value; } }
        public float __x_____xxx__xxx_xx_x { get => _xxx_x__x___xx_xx_x_<float>(Key064); set { _x_____xxxx____xx_x__x(Key064, value); Ixlerio.___xx__x_x_xx_xxxxx_._xxxx_xxxx_x__x__x___x__ = value; } }
        public int _xx_xx_xx__xx____x__x__ { get => _xxx_x__x___xx_xx_x_<int>(Key065); set => _x_____xxxx____xx_x__x(Key065, value); }
        public double __xxx__xx___x____x__x___ { get => _xxx_x__x___xx_xx_x_<double>(Key066); set => _x_____xxxx____xx_x__x(Key066, value); }

        public bool ____xx___x___x_xx_xxx { get => _xxx_x__x___xx_xx_x_<bool>(Key067); set => _x_____xxxx____xx_x__x(Key067, value); }
        public bool _xx__xx_xxxxxx___x_x___ { get => _xxx_x__x___xx_xx_x_<bool>(Key068); set => _x_____xxxx____xx_x__x(Key068, value); }

        public bool _x__x_x_x___xxx____x__x { get => _xxx_x__x___xx_xx_x_<bool>(Key069); set => _x_____xxxx____xx_x__x(Key069, value); }
        public bool ____x_____x_xx_x_xx__x { get => _xxx_x__x___xx_xx_x_<bool>(Key070); set => _x_____xxxx____xx_x__x(Key070, value); }

        public bool _x___xx__x_xx___xx_x___ { get => _xxx_x__x___xx_xx_x_<bool>(Key071); set => _x_____xxxx____xx_x__x(Key071, value); }
        public _xxx___xx__x_xx_xx_x_x_ __xx_xx_x_x_x_x___x_ { get => (_xxx___xx__x_xx_xx_x_x_)_xxx_x__x___xx_xx_x_<int>(Key072); set => _x_____xxxx____xx_x__x(Key072, value); }
        public int __x_x__xxxx__xx_xx___xx_ { get => _xxx_x__x___xx_xx_x_<int>(Key073); set => _x_____xxxx____xx_x__x(Key073, value); }
        public bool _xxxx____x_x_x_x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key074); set => _x_____xxxx____xx_x__x(Key074, value); }
        public bool __xx_xxx_xxxx__x__xx__xx { get => _xxx_x__x___xx_xx_x_<bool>(Key075); set => _x_____xxxx____xx_x__x(Key075, value); }
        public bool _xxx_x__xxxx____xx____xx { get => _xxx_x__x___xx_xx_x_<bool>(Key076); set => _x_____xxxx____xx_x__x(Key076, value); }
        public bool __x_xxx_xx__xxx_x__xx___ { get => _xxx_x__x___xx_xx_x_<bool>(Key077); set => _x_____xxxx____xx_x__x(Key077, value); }
        public bool _xx__x__x___x___xx_x_xx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key078); set => _x_____xxxx____xx_x__x(Key078, value); }
        public string __xxx_xxx_xxxx_____xx { get => _xxx_x__x___xx_xx_x_<string>(Key079); set => _x_____xxxx____xx_x__x(Key079, value); }

        public bool ____xx__xx_x_xxxxxxxx_x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key080); set => _x_____xxxx____xx_x__x(Key080, value); }
        public bool _x__xxxxx_____xxxx_xx_x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key081); set { _x_____xxxx____xx_x__x(Key081, value); Ixlerio.___xx__x_x_xx_xxxxx_._x____xxxx_xx____xx_xx__ = value; Ixlerio.___xx__x_x_xx_xxxxx_.___x__xxx__x__xx__xxxx_x = value; } }

        public bool _x_xxxxx_xx_x___xxx___x { get => _xxx_x__x___xx_xx_x_<bool>(Key082); set { _x_____xxxx____xx_x__x(Key082, value); Ixlerio.___xx__x_x_xx_xxxxx_.____xxx___x____xx_x__xx = value; } }

        public bool _x_x_x__x_xx____x____x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key031); set => _x_____xxxx____xx_x__x(Key031, value); }

        public string __xxxx__x_x__x_x_x_xx_ { get => _xxx_x__x___xx_xx_x_<string>(Key063); set => _x_____xxxx____xx_x__x(Key063, value); }

        public bool ____xx__x__x_x_xxxxxxxxx { get => _xxx_x__x___xx_xx_x_<bool>(Key062); set => _x_____xxxx____xx_x__x(Key062, value); }

        public __x_xx_x_x___x_x__x_x _xx__x_x____xxxx_xx__xx { get => (__x_xx_x_x___x_x__x_x)_xxx_x__x___xx_xx_x_<int>(Key059); set => _x_____xxxx____xx_x__x(Key059, value); }

        public bool _x_xx___xxxx__x__xxxx_x { get => _xxx_x__x___xx_xx_x_<bool>(Key057); set => _x_____xxxx____xx_x__x(Key057, value); }


        public bool _xx_xxxx_xx_x_x_x__xx___ { get => _xxx_x__x___xx_xx_x_<bool>(Key058); set => _x_____xxxx____xx_x__x(Key058, value); }
        public bool __x__x_x_x__xx__x_xx__x { get => _xxx_x__x___xx_xx_x_<bool>(Key060); set => _x_____xxxx____xx_x__x(Key060, value); }
        public string _xxx____xx_x_x_x_x_x_ { get => _xxx_x__x___xx_xx_x_<string>(Key061); set => _x_____xxxx____xx_x__x(Key061, value); }
        public bool __xxx__xxx_xx__xx_
        {
            get => _xxx_x__x___xx_xx_x_<bool>(Key056);
            set { _x_____xxxx____xx_x__x(Key056, value); Ixlerio.___xx__x_x_xx_xxxxx_.__x_xxx__x__xxx_x_x___x = value; }
        }
        public bool ____x_xx__x_x__xxx_x___x { get => _xxx_x__x___xx_xx_x_<bool>(Key034); set => _x_____xxxx____xx_x__x(Key034, value); }
        public bool _xx___xx_________x__x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key035); set => _x_____xxxx____xx_x__x(Key035, value); }
        public bool _x__x_xx__x_x____xx_x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key036); set => _x_____xxxx____xx_x__x(Key036, value); }
        public bool _xx_xx__x_______xxx_x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key032); set => _x_____xxxx____xx_x__x(Key032, value); }
        public bool _x___xx_x_x__x_______x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key003); set => _x_____xxxx____xx_x__x(Key003, value); }
        public bool _xx_x______xx_x_x___x_x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key025); set => _x_____xxxx____xx_x__x(Key025, value); }





        public float _x_x___xx___xx__xxx__x_x { get => _xxx_x__x___xx_xx_x_<float>(Key033); set => _x_____xxxx____xx_x__x(Key033, value); }
        public float _x__x___x_xxxx__xx___ { get => _xxx_x__x___xx_xx_x_<float>(Key040); set => _x_____xxxx____xx_x__x(Key040, value); }
        public float _x_xx__xx_xx___x____xx__ { get => _xxx_x__x___xx_xx_x_<float>(Key001); set => _x_____xxxx____xx_x__x(Key001, value); }
        public double _x__x_x__x__x_xxxx_xx__ { get => _xxx_x__x___xx_xx_x_<double>(Key002); set => _x_____xxxx____xx_x__x(Key002, value); }
        public int __x_______xx_x____xx__xx { get => _xxx_x__x___xx_xx_x_<int>(Key012); set => _x_____xxxx____xx_x__x(Key012, value); }
        public bool _x__xxx__x_x_xxxx__xxx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key038); set => _x_____xxxx____xx_x__x(Key038, value); }
        public bool __xxxxxxx_________x__x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key039); set => _x_____xxxx____xx_x__x(Key039, value); }


        public bool ___x__xxx_xxx__xxx__x_x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key041); set => _x_____xxxx____xx_x__x(Key041, value); }
        public bool _xxx_x_x_xxx___xxxx_xx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key042); set => _x_____xxxx____xx_x__x(Key042, value); }
        public bool _x___x_xxx___x_x_x__xxxx { get => _xxx_x__x___xx_xx_x_<bool>(Key043); set => _x_____xxxx____xx_x__x(Key043, value); }


        public bool __x____xx_xx_xx_x_xx___x { get => _xxx_x__x___xx_xx_x_<bool>(Key044); set => _x_____xxxx____xx_x__x(Key044, value); }
        public bool _xx__x__x_xx_xx_x____ { get => _xxx_x__x___xx_xx_x_<bool>(Key046); set => _x_____xxxx____xx_x__x(Key046, value); }
        public bool ___x_xx__x_xxx_xxx___xx { get => _cachedFlag; set { _cachedFlag = value; _x_____xxxx____xx_x__x(Key047, value); } }
        public bool _xx_xx_xx___x__xxx___xxx { get => _xxx_x__x___xx_xx_x_<bool>(Key048); set => _x_____xxxx____xx_x__x(Key048, value); }

        public _xx_x_x____x__x_x___x_x ___xx___x__x__xxx__x__xx { get => _cachedMode; set { _cachedMode = value; _x_____xxxx____xx_x__x(Key049, value); } }
        public ___xx_xxxxx________x__ ____xxx___x_x___x__xxxx_ { get => _cachedPrimaryOption; set { _cachedPrimaryOption = value; _x_____xxxx____xx_x__x(Key050, value); } }


        public ___xxxxxx_xxxxx_xxxx_xxx ____x_x__x___x_x_x__x { get => _cachedSelection; set { _cachedSelection = value; _x_____xxxx____xx_x__x(Key052, value); } }

        public Ixlerio.___x_x_x_xxxxx_xxx_x_x__ _x_xx_x_x_x___x___xxx_ { get => _cachedIxlerioOption; set { _cachedIxlerioOption = value; _x_____xxxx____xx_x__x(Key053, value); Ixlerio.___xx__x_x_xx_xxxxx_.__xx_x_x___x_x_xxx__x = value; } }

        public ___xx_xxxxx________x__ _xx_xxx_x_xxxx_xx___x___ { get => _cachedSecondaryOption; set { _cachedSecondaryOption = value; _x_____xxxx____xx_x__x(Key051, value); } }
        public bool _xxx_x_x_x_____xx_x_xxx_ { get => _xxx_x__x___xx_xx_x_<bool>(Key054); set => _x_____xxxx____xx_x__x(Key054, value); }
        public int __x_x_____x_x__xx_x__xxx { get => _xxx_x__x___xx_xx_x_<int>(Key055); set => _x_____xxxx____xx_x__x(Key055, value); }
        public bool _xx_xxx__x__x___xx___x_ { get => _xxx_x__x___xx_xx_x_<bool>(Key030); set => _x_____xxxx____xx_x__x(Key030, value); }
        public bool __xxxxx_xx_______x_x_xx { get => _cachedEnabled; set { _cachedEnabled = value; _x_____xxxx____xx_x__x(Key037, value); } }

        public string _x___xxx____xxx________ { get => _xxx_x__x___xx_xx_x_<string>(Key026); set { _x_____xxxx____xx_x__x(Key026, value); Ixlerio.___xx__x_x_xx_xxxxx_.______x____x_xxxx_x_x_xx = value; } }

        public string ___xx__x_x_x_x___x______ { get => _xxx_x__x___xx_xx_x_<string>(Key027); set => _x_____xxxx____xx_x__x(Key027, value); }

        public ___x__xxxxxxx___xxx_x___.__xx_x__x__x__xxxx__xx__ _xx__xx__x__x__x_xxxxx_ { get => _xxx_x__x___xx_xx_x_<___x__xxxxxxx___xxx_x___.__xx_x__x__x__xxxx__xx__>(Key029); set => _x_____xxxx____xx_x__x(Key029, value); }
        public string _x___x_x__x_x__x_____x_
        {
            get => _xxx_x__x___xx_xx_x_<string>(Key015);
            set => _x_____xxxx____xx_x__x(Key015, value);
        }
        public string ___x_xxxx_xx___x_xx_x { get => _xxx_x__x___xx_xx_x_<string>(Key016); set => _x_____xxxx____xx_x__x(Key016, value); }
        public bool _xx_xx_x_x___xx___x___x { get => _xxx_x__x___xx_xx_x_<bool>(Key017); set => _x_____xxxx____xx_x__x(Key017, value); }
        public string ___xxx_x_xx___x_xxxxxxx_ { get => _xxx_x__x___xx_xx_x_<string>(Key018); set => _x_____xxxx____xx_x__x(Key018, value); }
        public string _x_x___x__xxxxx_x__xxx_ { get => _xxx_x__x___xx_xx_x_<string>(Key019); set => _x_____xxxx____xx_x__x(Key019, value); }
        public bool _xxxxxxx_x___xxxxxx_xx__ { get => _xxx_x__x___xx_xx_x_<bool>(Key020); set => _x_____xxxx____xx_x__x(Key020, value); }
        public string _x_xx_xx_x__x_xxxxx_x_x { get => _xxx_x__x___xx_xx_x_<string>(Key021); set => _x_____xxxx____xx_x__x(Key021, value); }
        public string _xx_xxx_x_xxxxx__xxx_xx { get => _xxx_x__x___xx_xx_x_<string>(Key022); set => _x_____xxxx____xx_x__x(Key022, value); }
        public bool _xx_x__xxx_x_xx____x_x__ { get => _xxx_x__x___xx_xx_x_<bool>(Key023); set => _x_____xxxx____xx_x__x(Key023, value); }
        public string ___x_x_xxxxx______x_____ { get => _xxx_x__x___xx_xx_x_<string>(Key024); set => _x_____xxxx____xx_x__x(Key024, value); }

        public __xx__x__xxxx_x___xxxxx_(IClientDataConnectionManager dataConnectionManager) : base(dataConnectionManager) { }

        private static readonly string Key001 = Decode("',\0\n\u0016\u0008äæìóî\u008AÍÝ×´´§¯¹", "");
        private static readonly string Key002 = Decode("", "");
        private static readonly string Key003 = Decode("", "");
        private static readonly string Key004 = Decode("¨\u00A0§²\u008C\u008F\u0092\u008Ekf~9wV^FT/!!1", "");
        private static readonly string Key005 = Decode("", "");
        private static readonly string Key006 = Decode("", "");
        private static readonly string Key007 = Decode("ÀØßÚÔ§ª¦°\u008F\u0089À\u0091\u0093bb~|SBOG_+/\"", "\u0019\u000F¡×Ç");
        private static readonly string Key008 = Decode("", "°¦\u00A0\tjd6i[\u0012p");
        private static readonly string Key009 = Decode("ÇÝÄ×«ª±£·\u008A\u0082Ý\u009Bw}\u007Fs\u007FWG^U%-", "");
        private static readonly string Key010 = Decode("", "");
        private static readonly string Key011 = Decode("\u0084\u009C\u0083\u0096kjqcwJB\u001DV ;;$(\n\u001F\u001B\u0014åôëöóÍÎÂ", "{«åØ\u000EVu");
        private static readonly string Key012 = Decode("", "x\u0086\u008F=ÌÆ");
        private static readonly string Key013 = Decode("", "TõÖVcî");
        private static readonly string Key014 = Decode("X]S[!977\u0003\u0002\u001D[\u001EöäõôúÂÏÝÕ£»¹²\u00AD\u0093\u0089\u0081\u0089kf~", "õó~¿N¬");
        private static readonly string Key015 = Decode("\u0006\u000Fáí÷ëÅÉÍÐÏí¿¢½\u00AD\u0084\u009F\u0095\u0092mnpl~BDF^!=?%'", "ûá\u000E\u008A`ÂâV");
        private static readonly string Key016 = Decode("\u001B\0\u001CæâüðòÀÏÂ\u0096Êµ¨¦¬\u008D\u009B\u009B\u009E\u0090ai}iGJDXL<", "");
        private static readonly string Key017 = Decode("", "ÀãÆ\u001CÜQë@");
        private static readonly string Key018 = Decode("K0,62,\0\u0002\u0010\u001Fò¦ÿäòÜÒÓÝ¤µ«¦¯", "");
        private static readonly string Key019 = Decode("1:*08\u0016\u000E\u001C\u001Aåô\u00A0åîÌÒÈÈÐ´¹", "æ\u000F\u0011:¯\"´");
        private static readonly string Key020 = Decode("ybrx@^VT\"-<x-\u0016\u0004\n\0áòúýùÍÞØÛÞ²¤»µ\u0090\u008C\u0081\u0082\u0097thp", "ïbñÄ0\u001C\u0006¥ßÈeâv5=");
        private static readonly string Key021 = Decode("J3-)3/\u0001\u0005\u0011\u001Có©þçóÛÓÄËÚ´£µ¶\u0087", "¼ È\u0094J¦\u0082\u0012ô@µ5ª");
        private static readonly string Key022 = Decode("", "È\u0002J\\\u0004¹");
        private static readonly string Key023 = Decode("¡ªº\u0080\u0088\u0086\u009Emitk1S^QX7:$83\n\u001C\u0016\u0014àáîæôÏÎË", "#Q[\u0002¼\u00AD\u0085¨z*");
        private static readonly string Key024 = Decode("", "h_Ô\u009B¤\u008F+");
        private static readonly string Key025 = Decode("", "`\u0080X\u0099z¡");
        private static readonly string Key026 = Decode("", "8~kÏ ª");
        private static readonly string Key027 = Decode("\u0096\u009F\u0091\u009Dfxtv|C^\u001AH2,<;=\r\t\u0010\u0011íéáñèÅÌ×", "ÍûAÛ");
        protected static readonly string _xx_xx__xx_xxxx_x___x = Decode("", "¯ø\u0004¹ä\u008E");
        private static readonly string Key029 = Decode("tyw\u007FEUK[_&9\u007F,0\u0002\u0002\u0007\u0014ðýÿåúÀÞ", "");
        private static readonly string Key030 = Decode("", "\u008E\u009C~Ãæ¯óZÃt");
        private static readonly string Key031 = Decode("", "Û\u0015¡ÝÏô<\u0091 \u00ADo");
        private static readonly string Key032 = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø¼\u0091\u009F\u009D\u009A`xfb|HBH\\", "BÞ\u0085âGÌ\u009D2å");
        private static readonly string Key033 = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u0080\u0086\u0086\u009B\u009Cqe|tRXJSY", "\u0008x$è\\x");
        private static readonly string Key034 = Decode("\\A_'-=33\u0007\u000E\u0001Wóïáâý×ÞÐÛ×«¨º¯\u0091\u0088\u0083\u009B\u0097uy", "");
        private static readonly string Key035 = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u0082\u008Bd~fsjKESM4&-=", "");
        private static readonly string Key036 = Decode("¸½³»\u0081\u0099\u0097\u0097bm|8nLDET/#'35\0\u000B\u0005\u0011\u0010èéõïÇÝÙÚÛ¬¢¿³\u0092\u009C", "Y^Ø8Â\u008F>06");
        private static readonly string Key037 = Decode("èíÃËÑÉ§§³²\u00ADË\u009F\u009B\u0095uequ{IJ\\H +;?+\u0001\u001F\u001A\u0016õàæá", "©\u001EñÞá\u0085\u0018Ö+UY[óM");
        private static readonly string Key038 = Decode("", "åR-\u0091ü\u007F·");
        private static readonly string Key039 = Decode("", "");
        private static readonly string Key040 = Decode("\u0080\u0085\u009B`hf~LJUD\u00101$</\u0006\0\u001B\u0005\råèû÷Ç", "\u0087ºcK\u0089o³\u0016nïÀûv«");
        private static readonly string Key041 = Decode("hmCKQI''32-K\u0002\u001C\u000EäûæøùÍÈÓÍ¯µ", "lû©\u0006U|@7Æ\u0084ÄÃ=Ê¡õ");
        private static readonly string Key042 = Decode("", "©EÂÀ \u008C¹ræ\u008D%\u008Fï");
        private static readonly string Key043 = Decode("w|pzFXTV\\#>z>\u0014\u000C\u001E\u0003\rìâ÷óÂÉÛÙÏ", "¢úf\u0003[Zø_ñ\u000E¶W m1µ");
        private static readonly string Key044 = Decode("\röîôüÒÂÀÖÙ°ä¤«º\u0085\u0082\u0099\u008BbielpIAVZ0:68,\u000B\u0003\u0007\u001Fò", "\u008E¦ç`BQª\u0098²·");
        private static readonly string Key045 = Decode("ÙÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ\u009Cke~{UM_YM1;!", "TÖÀ½N\u008A");
        private static readonly string Key046 = Decode("", ")`À\"\u00162");
        private static readonly string Key047 = Decode("ÀÅÛ£©¡¿\u008F\u008B\u008A\u0085Óvd|mUMWBN,*66\u0017\u0014", "°µjß\tP");
        private static readonly string Key048 = Decode("ôù÷ÿÅÕËÛß¦¹ÿ¯º\u0083\u0086\u0087\u008FbxekpH@[U&()", "èwPÓ3\u0014AÀT}");
        private static readonly string Key049 = Decode("\u009D\u0086\u009Eeoc}qEHG\u0015&,66+\t\u0018\u0003\u0016äðã÷äËÞÆ", "");
        private static readonly string Key050 = Decode("", "n?%\u0001l$\u0085¤z\u00ADÍ6");
        private static readonly string Key051 = Decode("", "");
        private static readonly string Key052 = Decode("x}s{AYWW#\"={2\u000C\u001E\u0014\u000B\u0012ããàòÍÇÕÓÊ\u00AD£¦½\u0089\u009C\u0081\u0097\u0090`\u007F", "");
        private static readonly string Key053 = Decode("\0\u0005\u001BãéáÿÏËÊÅ\u0093§§»º\u008B\u008E\u0080\u0092\u0090meyjII@ZH&9", "");
        private static readonly string Key054 = Decode("", "<F\u009B©\u009Aä¯ø¾");
        private static readonly string Key055 = Decode("", "±%ÉU\"\u0092Ç");
        private static readonly string Key056 = Decode("TYW_%5+;?\u0006\u0019_\n\u001AöáõøÇÜÂÛ", "");
        private static readonly string Key057 = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0084\u009Ap~tovRE[N6/?%3\u0004\u0018\u0007\u0013ïï", ":E¯qne\u0093\u000C");
        private static readonly string Key058 = Decode("\tòâèðîÆÄÒÝÌè½µ¨\u0096\u008C\u0087\u009E\u008AnbaoAF\\XL6", "");
        private static readonly string Key059 = Decode("W\\PZ&846<\u0003\u001EZ\u0015íýõäýÊÜÊÛ²®\u00A0¤°\u0085\u009F", "\u001A\u0012Ô&Ä");
        private static readonly string Key060 = Decode("", "\"2$ê7^P\u009FÁ\u0013N");
        private static readonly string Key061 = Decode("PUKSY1/?;:\u0015C\u0017\u000EñýÿúúÄØÖÜ®º¢·©", "Ê^}y\u0018£\u0092ß!");
        private static readonly string Key062 = Decode("\u0080\u0085\u009B`hf~LJUD\u00106$<-\u0011\u000C\t\u0002\u0015ñæð÷ÁÎÂÆ", "");
        private static readonly string Key063 = Decode("", "år\u008A\t\rÈ)\u007F=]÷º");
        private static readonly string Key064 = Decode("2;51;\u0017\t\u001D\u0019äû¡øòÐÎÁÜ\u00AD¨¤¼¯\u008A\u0090\u0094", "");
        private static readonly string Key065 = Decode("\u0003\u0008äîêäøÊÈ×Êî©¡¡¹\u0090\u008B\u0085\u008CadfxyM^WWQ2>=!\u0007", "\u0004pH¶#§Y/\u007Føï");
        private static readonly string Key066 = Decode("", "\u0097\u001AçË");
        private static readonly string Key067 = Decode("\u0089smisoAEQ\\3i :(\u0006\u0019\u0014\0\u000FéÿàïÊÆÅÐÖ±¸º®\u008D\u008D\u009C", "");
        private static readonly string Key068 = Decode("]F^$,\"20\u0006\t\0TïçûóîÁÓÂÖ²³º½³\u0096\u008D\u0099\u008ClflppP", "Èp½6ç§0àLUj)¢");
        private static readonly string Key069 = Decode("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u0081\u0099\u0089`\u007FvbQG]BQ-%9*\u0001\t\n\u0018\u0019íþø÷ñÕ", "");
        private static readonly string Key070 = Decode("", "");
        private static readonly string Key071 = Decode("\u000E÷éõÿÓÍÁÕØ·å¼¶\u0094\u0082\u009D\u0090\u0084td`mFH\\VY4\"8,:\u0016\u000C\u0013\u001E", "±a¦Ää");
        private static readonly string Key072 = Decode("", "¥ð\nLk:Ê]");
        private static readonly string Key073 = Decode("", "");
        private static readonly string Key074 = Decode("èíÃËÑÉ§§³²\u00ADË\u0082\u009C\u008EgzuonJ^GJ /*8(\t\t\u0017\u000BæèááùÑ", "zIêé\u0093");
        private static readonly string Key075 = Decode("áêúÀÈÆÞ¬ªµ¤ð\u008B\u0083\u0087\u009FqlhgqWXPU/>*$)\u0010\u0004\u0011\u0016íêáûñÂØÚ", "¶RºÍ}À2+\u001F");
        private static readonly string Key076 = Decode("I2\"(0.\u0006\u0004\u0012\u001D\u000C¨ãûïÇÚÕÏÎª¾§²\u008E\u009A\u0086\u008C\u0092kxrvS]CSN", "®+\u0010OÇÀxJ");
        private static readonly string Key077 = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§þøêÀßÖÂ±§½¢°\u0091\u0087\u0086\u0090u``czL_FX\"++::\0\u0005\u001F\u000C\u001Aèùç", "");
        private static readonly string Key078 = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u0010êøöéÄÐßÙÏ°¥·®\u0090\u0086\u0089\u0090\u009AkywxCOZ]S6-9,", "");
        private static readonly string Key079 = Decode("\u0003\u0008äîêäøÊÈ×Êî©¡¡¹\u0090\u008F\u0089\u0088ouze}DOBQE#", "");
        private static readonly string Key080 = Decode("", "\u0012\u0019O¼CÙ¨ñ}ç");
        private static readonly string Key081 = Decode("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u0098oabwiAHGK3(<", "\u0013ä\"\u008Béª");
        private static readonly string Key082 = Decode("", "°¤zû\u00110\u0098");
        private static readonly string Key083 = Decode("diGOUE[+/6)O\u0006\0\u0002\u0018÷âüúÌÒÊÐÈª¾½½°\u0088\u0088\u008C\u008Blxe", "è\u0095\"sT@");
        private static readonly string Key084 = Decode("¥®\u0086\u008C\u0094\u008Aeimpo\rD^LZ5$:8\u000E\u001C\u0014\u0012\u0012äîööÎÆÊÎÍ«¹¦", "õÇ/è\u0087\u0084Í9¶rZ");
        private static readonly string Key085 = Decode("", "æÕOÒè\u0018â");
        private static readonly string Key086 = Decode("\u0088rbhpnFDR]Lh#;/\u0007\u001A\u0019\u0019\u001Déù÷ÿÍÁÁÝÎ¥¥¶´\u0085\u0089\u009A\u009C\u0093jx}wE_^ZN7", "\u0005zÓ¥\u008Dø\\,");
        private static readonly string Key087 = Decode("èíÃËÑÉ§§³²\u00ADË\u0082\u009C\u008Egzyy}IYW_5!;:8", "aº3Iï");
        private static readonly string Key088 = Decode("", "");
        private static readonly string Key089 = Decode("", "");
        private static readonly string Key090 = Decode("êÓÍÉÓÏ¡¥±¼\u0093É\u0080\u009A\u0088axaqOPGVS-", "\u0010¹\u0092>¿±Âd`");
        private static readonly string Key091 = Decode("", "K¶®@ÜãÝ\"iF\u0003");
        private static readonly string Key092 = Decode("!*:\0\u0008\u0006\u001Eìêõä°ËÃÇß²¡¡µ±\u0091\u008F\u0097\u0094`x\u007FsyHB\\R3", "t2¦\u0004NJ\\©*v");
        private static readonly string Key093 = Decode("!*:\0\u0008\u0006\u001Eìêõä°ËÃÇß²¡¡µ±\u0091\u008F\u0097\u009B`kdztJ@A", "");
        private static readonly string Key094 = Decode("hmCKQI''32-K\u0002\u001C\u000EäûæøþÈÞÖÜµ©¢¼²\u0088\u008F\u0095\u0095eiz|sMY", "j\u0004*\u007Fg");
        private static readonly string Key095 = Decode("", "");
        private static readonly string Key096 = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u0010êøöéÎÝÛÚÔª®°«\u0081\u008E\u0080\u0099\u0095j`a", "a\u0016\u0003¯g~8¾Û");
        private static readonly string Key097 = Decode("þçùÅÏÃÝÑ¥¨§õ\u008C\u0086\u0084\u0092\u008Dscp~PEYY[+#=8\u0013\t\u0006\u0018\u0011íåùê", "ç\u0018ËÂ\\\u008Ab");
        private static readonly string Key098 = Decode("FO!-7+\u0005\t\r\u0010\u000F\u00ADúãýéÃÃÀÌ«\u00AD¿\u00A0¿\u008B\u0088\u009C\u0088raqy", "\u0089È\u0094O4çÎ`&¢");
        private static readonly string Key099 = Decode("}f~DLBRP&) t\u0011\u001A\n\0\u0018êÿýëÐÏÏÛÔ¦«µ½\u00AD", "ì\u0085$v\u009F");
        private static readonly string Key100 = Decode("PUKSY1/?;:\u0015C\u0007\u0016ãûäæëÊØÖÉ", "");
        private static readonly string Key101 = Decode("øýóûÁÙ××£¢½û®\u0086\u0084\u0090\u0095iiiyuMAB", "");
        private static readonly string Key102 = Decode("", "");
        private static readonly string Key103 = Decode("\u0005\u000EæìôêúÈÎÑÈì¡¹³»\u008B\u0083\u0087\u009Fqzidj@AG[&;8>8\n\u001F\u000B\tééé", "RtËâÀ\u001C");
        private static readonly string Key104 = Decode("r{uq{WI]Y$;a82\u0010\u000E\u0001\u0015ééëæìÂÉØÖØ", "");
        private static readonly string Key105 = Decode("", "E·^\u0013¨îÀ`R");
        private static readonly string Key106 = Decode("N7)5?\u0013\r\u0001\u0015\u0018÷¥áñÏÐÂÜÒ¨¾°ª¸\u0083\u0099\u0084\u0094s\u007FaovHI[L", "äËô\u0098\\;");
        private static readonly string Key107 = Decode("", "");
        private static readonly string Key108 = Decode("°µ«³¹\u0091\u008F\u009F\u009Bet }uDB]QX.982\u000C\u000C\u0003\u0018\u0010íãåÿÓ", "uµð¤k,£\u001Aûr");
        private static readonly string Key109 = Decode("6?1=\u0007\u001B\u0015\u0019\u001Dàÿ½ôÎÜÊÅÑ¥²½¬\u0094", "9ÕkËÁáè");
        private static readonly string Key110 = Decode("\u008Cvnt|RB@VY0d>(:\u0008\u001D\u0006\u0014òìâã÷ÀßÜÔ\u00A0«»¿«\u0081\u009F\u009A\u0096togb~HBQR", "\u009EmÍ#ÙAcBÅ\u0093%§");
        private static readonly string Key111 = Decode("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u008E\u0083\u0089j|\u007F{XEJRT%", "");
        private static readonly string Key112 = Decode("", "¯ÇF¢\u0098bÖ\u009FR\u001Eß7ÛõïA\u001C");
        private static readonly string Key113 = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0096\u0097c`|vpA\\[U/-!#0\u0006\u000E\0\u000BåäáòòÊÞØ×Ñ", "B§iLaw\u000E\u0081Ã!");
        private static readonly string Key114 = Decode("", "1)B%·mö\u0011");
        private static readonly string Key115 = Decode("", "%\u0098ø&²×\u0019õ");
        private static readonly string Key116 = Decode(" %;\u0003\t\u0001\u001Fïëêå³ÅÂÕÜ®¢¼´¨\u008A\u0085\u009F\u0094aii`}DO", "");
        private static readonly string Key117 = Decode("K0,62,\0\u0002\u0010\u001Fò¦îÿðËÏ×Õ", "²\u007F'á_\n");
        #region gen
        protected override void _xxxx______x_xx__xxx_xxx()
        {
            _x__xxx__x_x__xxxx__xxx_<bool>(Key032, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key003, false);
            _x__xxx__x_x__xxxx__xxx_<int>(Key055, 0);
            _x__xxx__x_x__xxxx__xxx_<float>(Key033, 0.5f);
            _x__xxx__x_x__xxxx__xxx_<float>(Key001, 16f);
            _x__xxx__x_x__xxxx__xxx_<double>(Key002, 0.78);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key034, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key035, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key036, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key025, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key007, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key008, __x_x___xxxx__x_xx_xx__x);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key009, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key010, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key038, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key039, true);
            _x__xxx__x_x__xxxx__xxx_<float>(Key040, 0f);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key041, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key042, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key043, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key044, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key045, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key046, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key047, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key048, false);
            _x__xxx__x_x__xxxx__xxx_<___xxxxxx_xxxxx_xxxx_xxx>(Key052, ___xxxxxx_xxxxx_xxxx_xxx.____xxx_xx_x_xxx_x_x_x_x);
            _x__xxx__x_x__xxxx__xxx_<Ixlerio.___x_x_x_xxxxx_xxx_x_x__>(Key053, default);
            _x__xxx__x_x__xxxx__xxx_<_xx_x_x____x__x_x___x_x>(Key049, _xx_x_x____x__x_x___x_x.___x_x_x__xx_x_x__xx_x_);
            _x__xxx__x_x__xxxx__xxx_<___xx_xxxxx________x__>(Key050, ___xx_xxxxx________x__.___x___xx_x_xx__x____x_);
            _x__xxx__x_x__xxxx__xxx_<___xx_xxxxx________x__>(Key051, ___xx_xxxxx________x__._xx_x___x__xx__x_____);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key054, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key030, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key037, false);
            ___x__xx__x____xx_x__x<string>(Key026, WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x._x_xxxxxx__x__xx_xxx_xx_);
            ___x__xx__x____xx_x__x<string>(Key027, Ixlerio.__x____x_x_xxxx_____x.__xxx_x_x_xx_x__xx__x_[0]);
            _x__xxx__x_x__xxxx__xxx_<___x__xxxxxxx___xxx_x___.__xx_x__x__x__xxxx__xx__>(Key029, ___x__xxxxxxx___xxx_x___.__xx_x__x__x__xxxx__xx__._xx__x__x_x____xxxx_xx__);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key056, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key057, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key058, true);
            _x__xxx__x_x__xxxx__xxx_<int>(Key059, 2);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key060, false);
            ___x__xx__x____xx_x__x<string>(Key061, Decode("3(!&I 9Tæí°ßÖ\u009FÁÞ", ""));
            _x__xxx__x_x__xxxx__xxx_<bool>(Key062, true);
            ___x__xx__x____xx_x__x<string>(Key063, null);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key031, true);
            _x__xxx__x_x__xxxx__xxx_<__x_x_xx____xxxxxxx__xxx>(Key090, __x_x_xx____xxxxxxx__xxx._xx_xx_xxxx_x_xxxx____xx);
            _x__xxx__x_x__xxxx__xxx_<float>(Key104, 1.2f);
            _x__xxx__x_x__xxxx__xxx_<float>(Key064, 1.6f);
            _x__xxx__x_x__xxxx__xxx_<int>(Key065, 80);
            _x__xxx__x_x__xxxx__xxx_<double>(Key066, 5d);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key067, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key068, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key069, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key070, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key071, false);
            _x__xxx__x_x__xxxx__xxx_<_xxx___xx__x_xx_xx_x_x_>(Key072, _xxx___xx__x_xx_xx_x_x_._xx_xx_x_x_x_x___x_);
            _x__xxx__x_x__xxxx__xxx_<int>(Key073, 75);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key074, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key075, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key076, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key077, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key078, false);
            ___x__xx__x____xx_x__x<string>(Key079, Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x__x_xx__xx_x__x_xx_.____x_xx__xxx____x_xxxx[0]._x_x_xxxx___xxxx_xx____x);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key080, false);
            _x__xxx__x_x__xxxx__xxx_<_xx_xxx__x_xxxxx__x__x__>(Key109, default);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key081, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key105, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key106, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key107, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key082, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key108, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key102, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key103, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key087, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key088, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key089, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key091, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key092, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key093, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key094, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key095, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key096, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key097, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key083, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key084, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key085, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key086, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key098, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key099, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key100, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key101, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key110, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key111, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key112, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key113, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key114, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key115, true);
            ___x__xx__x____xx_x__x<string>(Key116, null);
            _x__xxx__x_x__xxxx__xxx_<___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___>(Key117, ___x__xxxxxxx___xxx_x___.___xx___x_x___x_____x___.Normal);
            ___x__xx__x____xx_x__x<string>(Key014, Decode("", "m|ÅlÝ\u0098ê0\u009D("));
            _x__xxx__x_x__xxxx__xxx_<int>(Key012, 0);
            _x__xxx__x_x__xxxx__xxx_<int>(Key011, 0);
            ___x__xx__x____xx_x__x<string>(Key013, Decode("TEBW°©¾", ""));
            _x__xxx__x_x__xxxx__xxx_<bool>(Key004, false);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key005, true);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key006, true);
            ___x__xx__x____xx_x__x<string>(Key015, null);
            ___x__xx__x____xx_x__x<string>(Key016, null);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key017, false);
            ___x__xx__x____xx_x__x<string>(Key018, null);
            ___x__xx__x____xx_x__x<string>(Key019, null);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key020, false);
            ___x__xx__x____xx_x__x<string>(Key021, null);
            ___x__xx__x____xx_x__x<string>(Key022, null);
            _x__xxx__x_x__xxxx__xxx_<bool>(Key023, false);
            ___x__xx__x____xx_x__x<string>(Key024, null);
            _cachedFlag = _xxx_x__x___xx_xx_x_<bool>(Key047);
            _cachedMode = _xxx_x__x___xx_xx_x_<_xx_x_x____x__x_x___x_x>(Key049);
            _cachedPrimaryOption = _xxx_x__x___xx_xx_x_<___xx_xxxxx________x__>(Key050);
            _cachedSecondaryOption = _xxx_x__x___xx_xx_x_<___xx_xxxxx________x__>(Key051);
            _cachedEnabled = _xxx_x__x___xx_xx_x_<bool>(Key037);
            _cachedSelection = _xxx_x__x___xx_xx_x_<___xxxxxx_xxxxx_xxxx_xxx>(Key052);
            _cachedIxlerioOption = _xxx_x__x___xx_xx_x_<Ixlerio.___x_x_x_xxxxx_xxx_x_x__>(Key053);
            Ixlerio.___xx__x_x_xx_xxxxx_._xxxx_xxxx_x__x__x___x__ = __x_____xxx__xxx_xx_x;
            Ixlerio.___xx__x_x_xx_xxxxx_._x____xxxx_xx____xx_xx__ = _x__xxxxx_____xxxx_xx_x_;
            Ixlerio.___xx__x_x_xx_xxxxx_.___x__xxx__x__xx__xxxx_x = _x__xxxxx_____xxxx_xx_x_;
            Ixlerio.___xx__x_x_xx_xxxxx_.____xxx___x____xx_x__xx = _x_xxxxx_xx_x___xxx___x;
            Ixlerio.___xx__x_x_xx_xxxxx_._x____xx_______x__xxx___ = _xxx___x__xx_xxx_x_xxxx;
            Ixlerio.___xx__x_x_xx_xxxxx_._xx____xxxxx_x__xx_xx_x_ = _xx_xx_xx__xx___x__x_x__;
            Ixlerio.___xx__x_x_xx_xxxxx_.___xx_xx____x__xx___xx__ = _xx__xxxxx_xx__xx_x__x__;
            Ixlerio.___xx__x_x_xx_xxxxx_.__x_xxx__x__xxx_x_x___x = __xxx__xxx_xx__xx_;
            Ixlerio.___xx__x_x_xx_xxxxx_._x__xx_x___x_x__x_x___x_ = true;
            Ixlerio.___xx__x_x_xx_xxxxx_._xxxxxxx_xxx__xxx_x_x_xx = _x___xxx_x_xxx_x_xx_;
            Ixlerio.___xx__x_x_xx_xxxxx_._x______xxxxx_xx_xxx_x_x = false;
            Ixlerio.___xx__x_x_xx_xxxxx_.____xx__xx_xx_x______xxx = ___xxxxxx__xxx_x_xx__x;
            Ixlerio.___xx__x_x_xx_xxxxx_.__x___x_xxx__xx____x__ = _x___x_xx_x_xxx_x_xx_xx_;
            Ixlerio.___xx__x_x_xx_xxxxx_.__x_xxx_xx___x__xxxx = _x_x_xxxxx__x_x_x__;
            Ixlerio.___xx__x_x_xx_xxxxx_.__xx__xx_xxxx__________x = _x__x__xxx__x_______xxx;
            Ixlerio.___xx__x_x_xx_xxxxx_.______x____x_xxxx_x_x_xx = _x___xxx____xxx________;
            Ixlerio.___xx__x_x_xx_xxxxx_.__xx_x_x___x_x_xxx__x = _x_xx_x_x_x___x___xxx_;
        }
        #endregion

        public static bool __x_x___xxxx__x_xx_xx__x = false;
    }
}
