using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;
public sealed partial class BrainContext : IDisposable
{
    public __x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx _xxxxx_x___xxxxx_xx_x(Guid userId)
    {
        return _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx>()
            .Where(item => item.UserId == userId)
            .FirstOrDefault();
    }
    public __x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x __x_x_x_xx__xx__xxxx_x_x(string name, bool includeForgotten, bool excludeTypeOne)
    {
        if (includeForgotten && !excludeTypeOne)
        {
            return _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>()
                .Where(entry => EF.Functions.Like(entry.Name, string.Format("{0}", name) + $"%"))
                .OrderBy(entry => entry.Name.Length)
                .FirstOrDefault();
        }
        else if (includeForgotten & excludeTypeOne)
        {
            return _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>()
                .Where(entry => EF.Functions.Like(entry.Name, string.Format("{0}", name) + $" ") && entry.ACType != 1)
                .OrderBy(entry => entry.Name.Length)
                .FirstOrDefault();
        }
        else if (!includeForgotten && !excludeTypeOne)
        {
            return _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>()
                .Where(entry => EF.Functions.Like(entry.Name, string.Format("{0}", name) + $"%") && entry.ForgottenDateTime == null)
                .OrderBy(entry => entry.Name.Length)
                .FirstOrDefault();
        }
        else if (!includeForgotten & excludeTypeOne)
        {
            return _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>()
                .Where(entry => EF.Functions.Like(entry.Name, string.Format("{0}", name) + $"%") && entry.ForgottenDateTime == null && entry.ACType != 1)
                .OrderBy(entry => entry.Name.Length)
                .FirstOrDefault();
        }
        else
        {
            throw new Exception($"I#{Guid.NewGuid()}");
        }
    }
    public string _____xx_x_xxx__x_x_x_x_x(Guid sourceId, DateTime asOf)
    {
        HashSet<__x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx> modTypes = new()
        {
            __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.Created,
            __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedName,
            __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.Deleted,
        };
        __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_ s = _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_>()
            .Where(mod => mod.SourceId == sourceId && mod.CreationDateTime <= asOf && modTypes.Contains(mod.ModType))
            .OrderByDescending(mod => mod.CreationDateTime)
            .FirstOrDefault();
        return s?.NewValue ?? s?.OldValue;
    }
    public DateTime? _xxx__x_xxx______x____x_(Guid extraAId)
    {
        __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_ s = _xxx___xxxxx_xx__x__x_x_<__x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_>()
            .Where(mod => mod.ExtraAId == extraAId)
            .OrderByDescending(mod => mod.CreationDateTime)
            .FirstOrDefault();
        return s != null ? s.CreationDateTime : null;
    }
}
