using System;
using CoreFx.System;
using WelreLio;
using WelreLio._x__xx__x______x__x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

#nullable enable

namespace WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx{public
 sealed class PreviewReference :___xx_x_x__xxxxx_x____xx{public ___x_xxxx_x_xx_xx__x____
 Kind{get;}public __xx___x_xxx__x_x___xxxx Origin{get;}
 public static PreviewReference CreateForPrimary(Guid
 id)=>new(id,__xx___x_xxx__x_x___xxxx.
 _xx_xx___x__x______xxxxx,___x_xxxx_x_xx_xx__x____.Undefined);public static PreviewReference
 CreateForSecondary(Guid id)=>new(id
 ,__xx___x_xxx__x_x___xxxx._xxxxx_x_____x__xx_x_xxx,___x_xxxx_x_xx_xx__x____.Undefined);public static
 PreviewReference CreateForTertiary(Guid id
 )=>new(id,__xx___x_xxx__x_x___xxxx.___xxx_xxx_xxx_x___xx__,
 ___x_xxxx_x_xx_xx__x____.Undefined);public static PreviewReference FromEntry(
 _xx_xxx_x_xxxxxxx__x_x_ entry)=>new(entry.Id
 ,__xx___x_xxx__x_x___xxxx._x_x__x_____x___x_____x,entry.Kind);
 PreviewReference(Guid id,__xx___x_xxx__x_x___xxxx
 origin,___x_xxxx_x_xx_xx__x____ kind):base(
 id){Origin=origin;
 Kind=kind;}public PreviewReference
 __x___xx__x__xxx_xxx___x(){base.__x___xx__x__xxx_xxx___x();return this;}
 public PreviewReference _x_xx_xx__x_x____x_x__xx(){base._x_xx_xx__x_x____x_x__xx();
 return this;}}}
