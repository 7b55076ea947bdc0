using System.Threading.Tasks;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    /// <summary>
    /// Dependency resolution implemetation
    /// </summary>
    public class AppServices : __xx__x___x_xxxx____x_x.__xx_____x_xx__xx_xx___ {
        private readonly IDependencyResolver _resolver;

        public AppServices(IDependencyResolver resolver) : base(resolver) {
            _resolver = resolver;
        }

        public override bool ______xx_xxx_x_xx_xx_x => __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______;


        public static void __x______xxx___xx_xx___(____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__xxx_xx_x_xxxx_xx_xx accountInfo, System.Guid id, bool interactive)
        {
            ApplyAccountInfo(null, accountInfo, id, null, interactive);
        }

        public static void ___x_xx_xxx_xxx__xx____(____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__xx_xx____x__x_xx____xx login, System.Guid id, string text, bool interactive)
        {
            ApplyAccountInfo(login, login.AccountInfo, id, text, interactive);
        }

        static void ApplyAccountInfo(____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__xx_xx____x__x_xx____xx login, ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__xxx_xx_x_xxxx_xx_xx accountInfo, System.Guid id, string text, bool interactive)
        {
            if (__x____x__x_xx_xxxx_xxx._xxx__x_x__xx___x_x_xx.____xxx__________x_x___x(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                var vip = __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______;

                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xx_xxx__x_x__x____ = accountInfo.LVer;
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_xx__x_x____x__xx_ = accountInfo.LVUntil;
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx___x_x_xx_xx_x_x_x_ = accountInfo.LHCheck;
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_x_xxx__xxx_xx_ = accountInfo.ServicesExpiration;
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___xxx___xxxx_x__xx__ = accountInfo.AccountType;
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____x_x_x_xxxxxx = accountInfo.Message;

                if (login != null)
                {
                    __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.__x_xxx____x__x_xx____xx(login, id, text);
                }
                else
                {
                    __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._____xxx_xx__x_x_xxx_x_x(accountInfo, id);
                }

                if ((!vip && __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______ && __x____x__x_xx_xxxx_xxx._xx_x__xxxxx___xxx_x_xxx) && interactive)
                {
                    if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "ÄKdgµF"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "Ý¤\u0017Äë·"), 1, false), new string[] { _x_xxxx____xxx_x__x_x__x.GetText(Decode("²\u0082\u008Arbz5mb", "!Ò?½1Ð[\u0019P"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(Decode("ÃýûâòÊ\u0085ñØ®¤«¹", "\u001C|\u0003åv3\tÑé¯C"), 0, false) }) == _x_xxxx____xxx_x__x_x__x.GetText(Decode("îÆÎµ§¡ø\u0092¯", "\rÆmk\u0088&H[\u0096»"), 0, false))
                        __xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
                        {
                            System.Threading.Thread.Sleep(1000);
                            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__x__xx__x__x__xxx__x(true);
                        }));
                }
            }
        }

        static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int i = 0; i < s.Length; i++)
            {
                s[i] = (char)(s[i] ^ (seed + i * 7) % 255);
            }
            return new string(s);
        }

        public T _x__x_xxxxx___x_x__xx_xx<T>() where T : class
        {
            return _resolver._xxx_x___xxxx_x____x____<T>();
        }
    }
}
