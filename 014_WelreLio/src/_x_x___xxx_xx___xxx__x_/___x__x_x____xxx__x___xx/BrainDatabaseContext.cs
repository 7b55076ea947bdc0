using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio.Sys;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____x__x_x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx._x____;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___x_x_x__xxx_x__;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___x__xxxxx____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_____xx____x___;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.______x_xx_____x_xxx___;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x____x_x_xx________x;
using WelreLio._x_x___xxx_xx___xxx__x_.___xx__xx__x_x_xx_xx_._xx___xx__x_x_xx_xx_.___xx_x;
using WelreLio._x_x___xxx_xx___xxx__x_.___xxx_x__xx_x__x_x_x_;
using System.Linq.Expressions;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx
{
    public sealed partial class BrainDatabaseContext : IDisposable
    {
        public WelreLio.BrainNeuron __xx_xxxxx_xxxxxx_xxx_(string name, bool includeForgotten, bool excludeAcType)
        {
            if(includeForgotten && !excludeAcType)
            {
                return this.__x__x__xx____x__x_x__x<WelreLio.BrainNeuron>().Where(item => EF.Functions.Like(item.Name, $"{name}{_x____x__xx__x___xxxxx__("\u00A0", "!?\u009E\u0086SZ2")}")).OrderBy(item => item.Name.Length).FirstOrDefault();
            }
            else if(includeForgotten & excludeAcType)
            {
                return this.__x__x__xx____x__x_x__x<WelreLio.BrainNeuron>().Where(item => EF.Functions.Like(item.Name, $"{name}{_x____x__xx__x___xxxxx__("¶", "³C\u0015\u0087zæu")}") && item.ACType != e.____xxxx_xx__xx_x_xxx).OrderBy(item => item.Name.Length).FirstOrDefault();
            }
            else if(!includeForgotten && !excludeAcType)
            {
                return this.__x__x__xx____x__x_x__x<WelreLio.BrainNeuron>().Where(item => EF.Functions.Like(item.Name, $"{name}{"ì"}") && item.ForgottenDateTime == null).OrderBy(item => item.Name.Length).FirstOrDefault();
            }
            else if(!includeForgotten & excludeAcType)
            {
                return this.__x__x__xx____x__x_x__x<WelreLio.BrainNeuron>().Where(item => EF.Functions.Like(item.Name, $"{name}{_x____x__xx__x___xxxxx__("y", "KÔ¬\u008F§#\u008AÇ å5öº÷")}") && item.ForgottenDateTime == null && item.ACType != e.____xxxx_xx__xx_x_xxx).OrderBy(item => item.Name.Length).FirstOrDefault();
            }
            
            throw new Exception(_x____x__xx__x___xxxxx__("", "\u0007&í\u00885\\¤Z¿"));
        }

        public string _xx___x_x__xxx_x_xx_____(Guid sourceId, DateTime atDateTime)
        {
            var nameModTypes = new ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x[]{ ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.Created, ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedName, ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.Deleted };
            var s = this.__x__x__xx____x__x_x__x<___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___>().Where(mod => mod.SourceId == sourceId && mod.CreationDateTime <= atDateTime && nameModTypes.Contains(mod.ModType)).OrderByDescending(mod => mod.CreationDateTime).FirstOrDefault();
            return s?.NewValue ?? s?.OldValue;
        }

        public DateTime? _xx____xx_xxx___x_xx_xx(Guid extraAId)
        {
            var s = this.__x__x__xx____x__x_x__x<___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___>().Where(mod => mod.ExtraAId == extraAId).OrderByDescending(mod => mod.CreationDateTime).FirstOrDefault();
            if(s == null)
            {
                return null;
            }
            else
            {
                return s.CreationDateTime;
            }
        }
    }
}
