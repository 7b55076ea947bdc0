using System;
using System.IO;

namespace WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_
{
    public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
    {
        private readonly _xxxx_xx____x___xxxx_x _configuration;

        public BrainFilePathResolverFactory(_xxxx_xx____x___xxxx_x configuration) {
            _configuration = configuration;
        }

        public void __xx_xx__xx___xx____xx_x(Guid id, string path) { }

        public string ___xx__x_xxx__x_______(_x__xxx_x__x_x__xx_xxx_ brain) {
            return Path.Combine(_configuration._xx_x_xx_xx_xxxx_xxx_x,
                brain.___xxx_xx__x__xx_x___x__.ToString());
        }

        public ___x______xx_x_xx_______ _x_x___xxx___x_xxxxxx_(_x__xxx_x__x_x__xx_xxx_ brain) {
            return new ___x______xx_x_xx_______(
                        id => Path.Combine(___xx__x_xxx__x_______(brain), id.ToString())
                    );
        }

        public ___x______xx_x_xx_______ ___x__x__x____xxxx_x_xxx(string folder) {
            return new ___x______xx_x_xx_______(
                        id => Path.Combine(folder, id.ToString())
                    );
        }
    }
}
