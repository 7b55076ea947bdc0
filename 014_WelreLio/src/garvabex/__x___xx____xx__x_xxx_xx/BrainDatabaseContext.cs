using System.Linq;
using WelreLio.garvabex._x____x___x__x__xx_xx__;

namespace WelreLio.garvabex.__x___xx____xx__x_xxx_xx
{
    public sealed partial class BrainDatabaseContext:System.IDisposable
    {
        public global::WelreLio.BrainNeuron __xxx_x_xx_x_xx_xxxx_x__(System.String __xxx_xx___x_x_xx_xxxxx_, System.Boolean __x___xx___x____x__xxx__, System.Boolean _x_x_x_x_xxx__xx_x_xxx_)
        {
            if (__x___xx___x____x__xxx__==true && _x_x_x_x_xxx__xx_x_xxx_==false)
            {

                return _xxx_____x___x_x_x_x_x_x<global::WelreLio.BrainNeuron>()
                    .Where(_xx__xxxx_xx_x__xx____x => Microsoft.EntityFrameworkCore.DbFunctionsExtensions.Like(Microsoft.EntityFrameworkCore.EF.Functions,_xx__xxxx_xx_x__xx____x.Name,$"{(__xxx_xx___x_x_xx_xxxxx_)}{"Ô"}" ))
                    .OrderBy(_xx__xxxx_xx_x__xx____x => _xx__xxxx_xx_x__xx____x.Name.Length)
                    .FirstOrDefault();
            }
            
            if (__x___xx___x____x__xxx__==true && _x_x_x_x_xxx__xx_x_xxx_==true)
            {
                return _xxx_____x___x_x_x_x_x_x<global::WelreLio.BrainNeuron>()
                    .Where(_xx__xxxx_xx_x__xx____x => Microsoft.EntityFrameworkCore.DbFunctionsExtensions.Like(Microsoft.EntityFrameworkCore.EF.Functions,_xx__xxxx_xx_x__xx____x.Name,$"{(__xxx_xx___x_x_xx_xxxxx_)}{"É"}" ) && _xx__xxxx_xx_x__xx____x.ACType != 1)
                    .OrderBy(_xx__xxxx_xx_x__xx____x => _xx__xxxx_xx_x__xx____x.Name.Length)
                    .FirstOrDefault();
            } 
            
            if (__x___xx___x____x__xxx__==false && _x_x_x_x_xxx__xx_x_xxx_==false)
            {
                return _xxx_____x___x_x_x_x_x_x<global::WelreLio.BrainNeuron>()
                    .Where(_xx__xxxx_xx_x__xx____x => Microsoft.EntityFrameworkCore.DbFunctionsExtensions.Like(Microsoft.EntityFrameworkCore.EF.Functions,_xx__xxxx_xx_x__xx____x.Name,$"{(__xxx_xx___x_x_xx_xxxxx_)}{"\u001e"}" ) && _xx__xxxx_xx_x__xx____x.ForgottenDateTime == null)
                    .OrderBy(_xx__xxxx_xx_x__xx____x => _xx__xxxx_xx_x__xx____x.Name.Length)
                    .FirstOrDefault();
            }
            if (__x___xx___x____x__xxx__==false && _x_x_x_x_xxx__xx_x_xxx_==true)
            {
                return _xxx_____x___x_x_x_x_x_x<global::WelreLio.BrainNeuron>()
                    .Where(_xx__xxxx_xx_x__xx____x => Microsoft.EntityFrameworkCore.DbFunctionsExtensions.Like(Microsoft.EntityFrameworkCore.EF.Functions,_xx__xxxx_xx_x__xx____x.Name,$"{(__xxx_xx___x_x_xx_xxxxx_)}{"@"}" ) && _xx__xxxx_xx_x__xx____x.ForgottenDateTime == null && _xx__xxxx_xx_x__xx____x.ACType != 1)
                    .OrderBy(_xx__xxxx_xx_x__xx____x => _xx__xxxx_xx_x__xx____x.Name.Length)
                    .FirstOrDefault();
            }
            throw new System.Exception("");
        }
        
        public string ___x__xxxxxx_xxx_xxxxx_x(System.Guid _x_____xx_____x_xx___x_x, System.DateTime _x_x____xxxx__xx_xx)
        {
            var _xx___xxx_xxxxxx__x___x = new _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx[]
            {
                _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.Created, 
                _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.ChangedName, 
                _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.Deleted
            };
            var s = _xxx_____x___x_x_x_x_x_x<_x_x_x_x_x__x___x_xxx__x>()
                .OrderByDescending(___x__xxxx____xx_x__xx_x => ___x__xxxx____xx_x__xx_x.CreationDateTime)
                .Where(___x__xxxx____xx_x__xx_x => ___x__xxxx____xx_x__xx_x.SourceId == _x_____xx_____x_xx___x_x && ___x__xxxx____xx_x__xx_x.CreationDateTime <= _x_x____xxxx__xx_xx
                  && _xx___xxx_xxxxxx__x___x.Contains(___x__xxxx____xx_x__xx_x.ModType))
                .FirstOrDefault();
                return s?.NewValue ?? s?.OldValue;

        }


        public System.DateTime? _x_xxxx____xxx__xx_xxx_(System.Guid ____xx_x___x_____xx__x__)
        {
            var s = _xxx_____x___x_x_x_x_x_x<_x_x_x_x_x__x___x_xxx__x>()
                .OrderByDescending(___x__xxxx____xx_x__xx_x => ___x__xxxx____xx_x__xx_x.CreationDateTime)
                .Where(___x__xxxx____xx_x__xx_x => ___x__xxxx____xx_x__xx_x.ExtraAId == ____xx_x___x_____xx__x__)
                .FirstOrDefault();
            if (s == null)
                return null;
            else 
                return s.CreationDateTime;
        }


    }
}
