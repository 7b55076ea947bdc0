/*
 * Holds the settings of one job as properties that only this class can set, and fills them all in
 * one step from another object. Before that step runs, each property keeps its default: an empty
 * Guid, false, zero, or null. Running it again replaces every value with the current values of the
 * new source.
 */
using System;
using System.Collections.Generic;
using CalsaVia.Extensions;
using WelreLio.SQLModels;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx;

namespace WelreLio.peltenex._xxx_______x_x____xx_;

/// <summary>
/// Besides the three job interfaces it implements, the class is only a set of values: the one
/// method copies data in and nothing else.
/// </summary>
public sealed class _xx________xxxxx__xxxx__ :
   _xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.ISyncJob,
   _xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.IDataExchangeJob,
   IDataExchangeLoggable {

   /// <summary>
   /// The setters are private, so after setup these values can only change through the setup
   /// method.
   /// </summary>
   public Guid __xxx_xxx__x_x__x__x__xx { get; private set; }
   public Guid __x_xxxxxx__x___xx__xx_x { get; private set; }
   public Guid __xx_______xx__xxx__x__ { get; private set; }
   public Guid _xxxxx___x___xx { get; private set; }
   public _xx_x_xx___x_x_x__xx___ ___xx_x_x_x__peltenex { get; private set; }
   public __xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x __x_x______x____xxxxx_ { get; private set; }
   public __xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x _x_xx_x_xx_xx__x___xxxx { get; private set; }
   public bool __xxx__x_x____x_xx_x_xx { get; private set; }
   public bool ___x__xxxx__xx_xx__xx_x_ { get; private set; }
   public _x__xx________xx___xxxx.__xxx________xx___xx___x _xxx___xx__xx_xxxx_xx__x { get; private set; }
   public long ____xx_peltenex___x_xx_x { get; private set; }
   public long _xxxx____x_x_xxxx_xx_x__ { get; private set; }
   public long _xxxx__xxxx_x____x_xx_xx { get; private set; }
   public _xxx__xxxx_xx_x_xxx____x _x__x_x_peltenexxxxxxx__x { get; private set; }
   public List<Guid> _x_xx_xx_xx__x_xxxx__xx { get; private set; }
   public bool _____xxxxxx_x___x__x__x { get; private set; }

   /// <summary>
   /// Assigns each of the sixteen properties from a member of the argument, one assignment per
   /// property, with no checks or conversions. Any bad value in the source is therefore stored as
   /// it is.
   /// </summary>
   public void ___xx_xx___x__x__x_x_xx(___x_xx_xxxxx_x__xx____.__x___x__xx__xx__xxx__ __peltenex__x_x_xx__xxx) {
      __xxx_xxx__x_x__x__x__xx = __peltenex__x_x_xx__xxx._____xx_x__xx_x___x_xx__;
      __x_xxxxxx__x___xx__xx_x = __peltenex__x_x_xx__xxx._xx___x_x_xx_x____xxxx;
      __xx_______xx__xxx__x__ = __peltenex__x_x_xx__xxx._xxxx_x_x_xxx__xxxxx_;
      _xxxxx___x___xx = __peltenex__x_x_xx__xxx._x_x_x_xx_xx__xx__x__x_x;
      ___xx_x_x_x__peltenex = __peltenex__x_x_xx__xxx.__xx_x_x__x___xx___x_x_x;
      __x_x______x____xxxxx_ = __peltenex__x_x_xx__xxx.__xxxxx___x__xx_x_x_xx_;
      _x_xx_x_xx_xx__x___xxxx = __peltenex__x_x_xx__xxx.______x_xx___xx_x___xx;
      __xxx__x_x____x_xx_x_xx = __peltenex__x_x_xx__xxx.__xxx__x__x__xx_x_xx_xx_;
      ___x__xxxx__xx_xx__xx_x_ = __peltenex__x_x_xx__xxx._xxxx_x_xxx_xxx__peltenex;
      _xxx___xx__xx_xxxx_xx__x = __peltenex__x_x_xx__xxx.___x_x_x_xxxx_xxxx__x___;
      ____xx_peltenex___x_xx_x = __peltenex__x_x_xx__xxx.__xx___xxxx_xxx__x_x_xx;
      _xxxx____x_x_xxxx_xx_x__ = __peltenex__x_x_xx__xxx._x_x__x__xxxx___xxx_xx;
      _xxxx__xxxx_x____x_xx_xx = __peltenex__x_x_xx__xxx._x__xxxx_xx_xx__xx__;
      _x__x_x_peltenexxxxxxx__x = __peltenex__x_x_xx__xxx._x_x_x_xx_peltenexx_x__;
      // List<Guid> is a reference type, so this assignment shares one list with the source. Adding
      // or removing items through either object changes what the other one sees.
      _x_xx_xx_xx__x_xxxx__xx = __peltenex__x_x_xx__xxx._xxx___x_xx_xxx____xx__;
      _____xxxxxx_x___x__x__x = __peltenex__x_x_xx__xxx._xx_x_x___x__x___x_____x;
   }
}
