/*
 * Each override builds a call on the shared client and runs it, returning the client's typed
 * result. A call starts from the object returned by _client.__xx_xxx__xx_x____x_xx for a decoded
 * string, sometimes with a second selector value. Each caller argument is then attached with a
 * chained _x__xxxx__x_xxx__ (or a stream or byte variant), paired with its own decoded string. The
 * built object goes to one of four generic _client methods, typed to the override's return type.
 * Decode runs on every invocation with no caching, and the two readonly fields set in the
 * constructor are the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x
{
   /// <summary>
   /// Every public member is an override of the base type, so callers reach these methods through
   /// __xxxxxxxx_xx_x____xx__x and the class can replace another implementation without changing
   /// them.
   /// </summary>
   public class __x__x_xx__xxx___xxxx_xx : __xxxxxxxx_xx_x____xx__x
   {
      /// <summary>
      /// Used by every override except Decode, both to start each call and to run it; assigned once
      /// in the constructor and never replaced.
      /// </summary>
      private readonly __x_xxxx__xxx_x_xx____x_ _client;
      /// <summary>
      /// Read by one override only, which attaches its _x_x_x_x_xx_xx_xx__ member after the
      /// caller's two strings; every other override ignores it.
      /// </summary>
      private readonly _____x__x__x__xxx_______.____x__xxxxxxx__xxxx_ _context;

      /// <summary>
      /// Stores both dependencies exactly as passed; no null check is made here, so the instance is
      /// only as usable as the client it receives.
      /// </summary>
      public __x__x_xx__xxx___xxxx_xx(__x_xxxx__xxx_x_xx____x_ __xx____xxx_x___x__x_xx, _____x__x__x__xxx_______.____x__xxxxxxx__xxxx_ ______x_x__xx_x_x__x____)
      {
         _client = __xx____xxx_x___x__x_xx;
         _context = ______x_x__xx_x_x__x____;
      }

      /// <summary>
      /// Pairs one decoded string with the Guid and runs the object synchronously through
      /// _x__xx____xxx_____xx_xxx, typed to the generic wrapper over bool.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<bool> ___x_x_xxx_x__xx___x__(Guid _xx_x_x__xxx__x__x___x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÆùÑÜÔÊó©ª½¸Í\u00AD\u009F\u0092\u008DD\u007FurLlH^M1", ""))._x__xxxx__x_xxx__(Decode("\u0095\u008CgdzrF", "æ\u00A0ó|I<¡á%£þ(\u008A"), _xx_x_x__xxx__x__x___x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<bool>>(_);
      }

      /// <summary>
      /// Unlike the other overrides, nothing is built here; the bool comes straight from the
      /// client, so this override reports whatever state the client itself holds.
      /// </summary>
      public override bool ____xxx_xx_x_xxxx_xxxxx()
      {
         return _client._____x_xx__xx_xxx___x_();
      }

      /// <summary>
      /// Attaches the two caller strings, then the value from _context, in that order, and awaits
      /// ________x_xxx_x_x_xx_xx_. It is the only override that reads _context, so that value is
      /// included without the caller supplying it.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x____x_x_____xxx__x_x> __x__x_xx____xx__x_xxxx(string ___x_x__x__x___xx__xxxx_, string _x_x_xxx__x___x_xxxxx___)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("×îàïÅÕâÚÛª©þ\u0099ª\u0092\u0085", "á/üv\tèÄ2"))._x__xxxx__x_xxx__(Decode("", "_7_ù#[5\u00142\u0017"), ___x_x__x__x___xx__xxxx_)._x__xxxx__x_xxx__(Decode("", "v\u0093°§á\u008Eß"), _x_x_xxx__x___x_xxxxx___)._x__xxxx__x_xxx__(Decode("iHOAWI197", "¸l\u0085o¦úIû"), _context._x_x_x_x_xx_xx_xx__);

         return await _client.________x_xxx_x_x_xx_xx_<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x____x_x_____xxx__x_x>(_);
      }

      /// <summary>
      /// A single Guid is attached and the object is run synchronously; the result type is the same
      /// non-generic type returned by many of the update-style overrides below.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xx_x___xxx__xx_x_x_x(System.Guid __xx_x_xxxx__xx_x_x___xx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("¾\u0091\u0089uocTpADW\u0014\u0006,<2*\0.\u0001\u001Bèæ", "¿=0À¢ªâÂ"))._x__xxxx__x_xxx__(Decode("óêþÏÃýß", "+L|\u009D\u0001gÐ"), __xx_x_xxxx__xx_x_x___xx);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// All eight parameters are chained in declaration order: five strings, the two bools, then
      /// the last string. Reordering the chain changes which decoded string each value is paired
      /// with, so the order must match the parameter list.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x_x_x_x______x___x_x> _x____x___x_x___xxxxxx_x(string ___x__x___x__x_xx_xx__x_, string _x_x_xxx_xx_xxx_x_x_x_x_, string _xxx___xxxxx__xxx__, string _x___xxx__x_xxxx__xx___, string _x_x_xx__x__x_x__x___x, bool ____xx__x_xxx_x_x__xx_x, bool _xx__x__x__x__xx__xx_x_, string ____xxx___x___xx_x_____)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("öÉÁÌ¤º\u0083¹º\u008D\u0088ÝºsmnbxeHQV5):", "~\u00ADÒ¦e\u0081\u009EÓ"))._x__xxxx__x_xxx__(Decode("", "¢Ü\u0099ÆEw7\u0084=¯«"), ___x__x___x__x_xx_xx__x_)._x__xxxx__x_xxx__(Decode("", ""), _x_x_xxx_xx_xxx_x_x_x_x_)._x__xxxx__x_xxx__(Decode("ÏÙÅÍ±\u0082²·\u0084", "+ôÊ¾\u0007ÃQ|«Æ"), _xxx___xxxxx__xxx__)._x__xxxx__x_xxx__(Decode("\u0092g~`UCDU", "\to\u000Fw\u0099÷Ô#P¾>3"), _x___xxx__x_xxxx__xx___)._x__xxxx__x_xxx__(Decode("ýüóïÊÊßÜ", ""), _x_x_xx__x__x_x__x___x)._x__xxxx__x_xxx__(Decode("DTOL*( /\u0007\u001B", ""), ____xx__x_xxx_x_x__xx_x)._x__xxxx__x_xxx__(Decode("úðýÎãßÌÚ´¨§¯", "óJº\u0095¯G¿Põé\u0083"), _xx__x__x__x__xx__xx_x_)._x__xxxx__x_xxx__(Decode("", "º@ïÆró¨ka"), ____xxx___x___xx_x_____);

         return await _client.________x_xxx_x_x_xx_xx_<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x_x_x_x______x___x_x>(_);
      }

      /// <summary>
      /// Takes no arguments, so the starting object is run as is, with nothing attached.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xx___x_x_x____xxxx _x____x_x____x_x___x_x__()
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("FyQ\\TJs)*=8M.\u0015\u0003?æïüïÏÜæØÛ«", "Qä¨6ªAÖÂ¿"));
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xx___x_x_x____xxxx>(_);
      }

      /// <summary>
      /// The caller's string is the only attached value; the result is the generic wrapper over a
      /// nested type from the model namespace.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xx___xxxx__x_xxxx_xxxx> _xxxxxx_xx_xxx_x_xxx_xx_(string __x_x__xxxxxx__xxxx_____)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "\u0094Û\u008F¿e,<"))._x__xxxx__x_xxx__(Decode("", "»qRN"), __x_x__xxxxxx__xxxx_____);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xx___xxxx__x_xxxx_xxxx>>(_);
      }

      /// <summary>
      /// No arguments are attached; the starting object is passed unchanged to the synchronous
      /// runner.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__x____xx__x__xxxx_xx_xx _xxx__xxxxx_xxx_x__xx_x()
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\\soRN@u/ '6s$\u000F\u0005:\rçäúèîÀÃÃ", "p¸Õ\u0010´"));
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__x____xx__x__xxxx_xx_xx>(_);
      }

      /// <summary>
      /// Besides the caller's Guid and DateTime, a fixed 12 is attached, so every call through this
      /// override supplies the same third value regardless of input.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x_x_x_xxx_x_____x_x_x __x__x_x__x_x_x___x_xx(System.Guid _x__x__xx_xx_x_xx___x__x, DateTime ___xxx_______xx_xx__x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÇþÐßÕÅòª«º¹Î¯\u008A\u0082®|bp_MAH__-';-\u0019", "\u0083¨35¹"))._x__xxxx__x_xxx__(Decode("CZN_S\r/", "º\txäÂ\u0008Ù"), _x__x__xx_xx_x_xx___x__x)._x__xxxx__x_xxx__(Decode("ÄÂÜÙ\u00AD¾\u0085±²\u0083", "î1!fÖ8Ë"), ___xxx_______xx_xx__x)._x__xxxx__x_xxx__(Decode("äçËÏõÈ\u00A0¥ª¡²\u0096\u0080¤\u009Cs{fys", ""), 12);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x_x_x_xxx_x_____x_x_x>(_);
      }

      /// <summary>
      /// The Guid and the int are attached in parameter order, and the result is the wrapper over a
      /// list of Guids.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<Guid>> __xxx__x_x____x_x___x_x_(Guid _xxx_xxxxxxx_______xxxx_, int __xx_xxx__x_x_xxxxx_x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÞñéÔÌÂûÑ¢¥°õ¦\u008D\u009B¥\u0084koCuHF[\u007FY7", ""))._x__xxxx__x_xxx__(Decode("", "ÁÓ^õº\u001D¸Ç\u0086"), _xxx_xxxxxxx_______xxxx_)._x__xxxx__x_xxx__(Decode("", ""), __xx_xxx__x_x_xxxxx_x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<Guid>>>(_);
      }

      /// <summary>
      /// The nullable Guid is attached without a HasValue check, so a null reaches the chained call
      /// unchanged. This override awaits _xxxxx__xxx_x_x_x__x_x_x rather than
      /// ________x_xxx_x_x_xx_xx_, the other awaited runner used in this class.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>> ___xxx_x__xx___________(Guid _xxx_x_xx_x_xxxx_x, Guid? ____x__x_____xxxxx_____x, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x__x_x_xxx_x___x__ _xxx_xxxx___xxx____xx_)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\u001A5%(\0\u001E?\u0015æáì¹ÚÁßáÑ¯µº\u0080®\u008F", "õ ¢\u0090½\u007Fú"))._x__xxxx__x_xxx__(Decode("ÅÜÔÕ\u00AD\u0083µ", "pæ0 $kX¡>\u009FT"), _xxx_x_xx_x_xxxx_x)._x__xxxx__x_xxx__(Decode("", ";áÁg=\u000FÂ"), ____x__x_____xxxxx_____x)._x__xxxx__x_xxx__(Decode("ZTN$/%\u000C&\u0016\u0008", "\u0090ô-{"), _xxx_xxxx___xxx____xx_);

         return await _client._xxxxx__xxx_x_x_x__x_x_x<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>>(_);
      }

      /// <summary>
      /// One Guid is attached and the awaited runner is _xxxxx__xxx_x_x_x__x_x_x.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__x_xx_x____x__xxx__x__x> _xxxx_x______xxxxx_x__(Guid ___x_xx_xx___x_xx___x___)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "!\u0018-|Wí¬á"))._x__xxxx__x_xxx__(Decode("\u0098phyyWA", "\u009C\u000C\nH[\u0002mmÓüªçÈ\u0008"), ___x_xx_xx___x_xx___x___);

         return await _client._xxxxx__xxx_x_x_x__x_x_x<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__x_xx_x____x__xxx__x__x>(_);
      }

      /// <summary>
      /// The Guid, the bool and the list are attached in that order; the list is handed over as a
      /// single value rather than item by item.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx> __x__x_xx__x_x_xx_x__(Guid _x____x___x_xxxx_xx___xx, bool ___xxx_x__x__xx_x_xxxx_, List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xxxx_xx__x_xx_xxxx__xx> _x___xxx_xx_xx____xx__xx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("Qlba{W`\\](+`\u0003-\0\n\u0006\u001CÂõïüòâÉÒÝÌµ", "ä\u008BT=©Ý"))._x__xxxx__x_xxx__(Decode("\u0098phyyWA", ""), _x____x___x_xxxx_xx___xx)._x__xxxx__x_xxx__(Decode("n}EiAFX[", "ñèOÜ¥\u0095"), ___xxx_x__x__xx_x_xxxx_)._x__xxxx__x_xxx__(Decode("\u0096\u0089bc\u007FY|EHGH-;#", "\u0015Ã\u001DþÁ¶"), _x___xxx_xx_xx____xx__xx);

         return await _client._xxxxx__xxx_x_x_x__x_x_x<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Attaches one Guid and awaits ________x_xxx_x_x_xx_xx_, returning the same result type as
      /// the two overrides before and after it.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx> _xxxxx__x_xx_x___xxxx(Guid ______x__xxx__xx___xx__)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÓâüãùÑæÞßÖ¥â\u0087¾\u008C\u008D¦\u0092\u008Cok}xC]YXP\t%=1", "\u0004Jú7JÐ"))._x__xxxx__x_xxx__(Decode("BM >\u001A>", "¢w/íDLØÃ"), ______x__xxx__xx___xx__);

         return await _client.________x_xxx_x_x_xx_xx_<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Same shape as the previous override but keyed by a caller string instead of a Guid.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx> ____xxxx_x_xx_xx_(string __x_x__xxx_____xx_x_x__)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\u0095¨¦\u00AD\u0087\u009B¼\u0098\u0099on;HGGTg_6?$5\u0013\u000C=\u0013\u000Eáÿ×ôÁÎÂ", ""))._x__xxxx__x_xxx__(Decode("\u0086\u0089g{~vs@", ""), __x_x__xxx_____xx_x_x__);

         return await _client.________x_xxx_x_x_xx_xx_<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Declared async but contains no await, so the whole body runs synchronously on the caller's
      /// thread and its result is wrapped in a completed task; any exception is stored in that task
      /// instead of being thrown at the call. The start call also takes the selector
      /// __xxxxxxx_x_xx_x____x_.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x ___xxxxxxx_x_x_xxxxxxxx(Guid ____x_x_xxxxx_xxxx__xx__, long __xxx_xxx______xxxx__x_x, int __x_x_x_x___x_xxxx____xx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÆùÑÜÔÊó©ª½¸Í®\u0095\u0083\u00ADc\u007Fb~PzIY]\u0001)?.\0+\u0007\u0003\u0013ï", "îû\u0004¦\u0017tKõ·"), _xx___xx__xx_xx_x__x__x.__xxxxxxx_x_xx_x____x_)._x__xxxx__x_xxx__(Decode("KF(.\u001D?", "ªR\u0084¶~\u000C£"), ____x_x_xxxxx_xxxx__xx__)._x__xxxx__x_xxx__(Decode("óóïçèìÌ×ËÚ²", "\u009Aù¾-BBâ"), __xxx_xxx______xxxx__x_x)._x__xxxx__x_xxx__(Decode("", "NÖ-\u0094<FL\u0084"), __x_x_x_x___x_xxxx____xx);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x>(_);
      }

      /// <summary>
      /// Uses the same selector __xxxxxxx_x_xx_x____x_ as the previous override and awaits
      /// _xxxxx__xxx_x_x_x__x_x_x with the same result type.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x> _xx_x_xxx_xx_____xxx_x_(Guid __xxxx_xxxx_x__xx__x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "«åÌ\u0016\u001AR]íÃ¯%"), _xx___xx__xx_xx_x__x__x.__xxxxxxx_x_xx_x____x_)._x__xxxx__x_xxx__(Decode("\u001C÷íúôèÌ", "ùâ³í\u008EË\u0084"), __xxxx_xxxx_x__xx__x);
         return await _client._xxxxx__xxx_x_x_x__x_x_x<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x>(_);
      }

      /// <summary>
      /// The parameter is cast to int before being attached, so the chained call receives its
      /// numeric value, not the parameter's own type.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x_x_x_x______x___x_x _xxx_xxx_xxx_xxxxxxx_x__(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__x__xx___x__xxx__x__ __x___xx_xx_xx___x_xxxx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("TkgjFX}WX/.{\u001C\u0007\u001D?6\u000Bñä¡ÏÓÄ", ")\u009F$\u001A\u00A0\u000B$\u00A0"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("", "FX\u0085.)"), (int)__x___xx_xx_xx___x_xxxx);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x_x_x_x______x___x_x>(_);
      }

      /// <summary>
      /// From here on most overrides start with the selector __xx_x__x___xxx__x_xx___; this one
      /// attaches a single Guid.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_x___x__xxx__x_x___ __xx___xx_x_______xxx_x_(Guid _xxx_xxx__xxxxx__x____xx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "úo\nÅ®ÖWt°l"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("¢µ¯¼²ª\u008E", ""), _xxx_xxx__xxxxx__x____xx);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_x___x__xxx__x_x___>(_);
      }

      /// <summary>
      /// Attaches the Guid, the SyncWindow value and the dictionary, in that order, and returns the
      /// wrapper over a nested type from the same namespace as SyncWindow.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xx___x____x____xx__x> ____x_xx____xxxxx_xxx_x(Guid _x_x_xxxx__x_x_xx___xx_x, _____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_.SyncWindow _xxxxxxx_x_x_x__xxxx_xxx, Dictionary<Guid, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_> _xx_x_x_x__xxx_x_xx_xxx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("zUEH >\u001F5\u0006\u0001\u000CY:áÿÂëÅô×Ûß\u0090¾°¬ª\u0095", ""), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("öéÃÀÞþÚ", "\u0095WÛË\u001E~¹H"), _x_x_xxxx__x_x_xx___xx_x)._x__xxxx__x_xxx__(Decode("", "{»è!/)Ï"), _xxxxxxx_x_x_x__xxxx_xxx)._x__xxxx__x_xxx__(Decode("âäæóóÐêÑÚ¥´½º®\u0090", "·0\u0006\u00939"), _xx_x_x_x__xxx_x_xx_xxx);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xx___x____x____xx__x>>(_);
      }

      /// <summary>
      /// Reverses a character-wise XOR. Because XOR with the same mask twice returns the input, the
      /// same routine also produces the stored form. For example, with seed "ABCD" the key is
      /// 65+66+67+68 = 266; the mask for index 0 is 266 % 255 = 11, so 'a' (97) becomes 97 ^ 11 =
      /// 106 ('j'), and index 1 uses 273 % 255 = 18.
      /// </summary>
      private static string Decode(string value, string seed)
      {
         // Only the first four seed characters count, and seed needs at least four of them or the
         // indexing throws IndexOutOfRangeException. The int sum is cast to char, which wraps
         // modulo 65536 in the default unchecked context.
         char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
         var chars = value.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
         {
            // Since % binds tighter than ^, each character is XORed with (key + i * 7) % 255. That
            // mask lies between 0 and 254, so only the low eight bits of a character can change
            // and its high byte always stays as it was.
            chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
         }
         return new string(chars);
      }

      /// <summary>
      /// Attaches the Guid and then the string and runs synchronously, returning the shared
      /// update-style result type.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _______x_x_x__xx___xxx(Guid __x____x____x_xxx_____xx, string _xxx__xx_xxxx__xxxx_xxx_)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÒíýàøÖçÝÞ©¤á\u0086©\u0081\u0087\u0098\u008CS~`vYQX^Jm#=;)\u0016", "*!ÞW£\u008Eé\u008E\u0087Õ³Ú£"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("oZDRq[", "\u00993çgPÐb¤"), __x____x____x_xxx_____xx)._x__xxxx__x_xxx__(Decode("z^NQK6 ?9", ""), _xxx__xx_xxxx__xxxx_xxx_);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Only the selector is given to the start call and nothing else is attached; the result
      /// wraps a list of a model type.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_____xx__x__xx___xx_>> __x___x__x___xx____xxxxx()
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÂýíÐÈÆ÷\u00AD®¹´ñ¢\u0089\u0087½mfw{{fM__/,.$.", ""), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_____xx__x__xx___xx_>>>(_);
      }

      /// <summary>
      /// Two Guids and a string are attached in parameter order; swapping the two Guid arguments at
      /// a call site would pair each with the other's decoded string.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx __xx__x__x_xxx_xx___xx__(Guid ___x_xxxx___x___x__x_xx, Guid ___x_x__xxxx__x__xx__, string _x_x__xx__x__xxx_xxxx_xx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\u0090¯£®º\u0094¡\u009B\u009Cji>YlUBWR#=5\u00101\n\u000B\u001F\u001FÂéãóóÀÊÀ", "Õ»\u000E$eK\u008C®Í"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("buo|rjN", ""), ___x_xxxx___x___x__x_xx)._x__xxxx__x_xxx__(Decode("\u0013Âÿåð\u00ADçØÀÓ\u00AD»¹\u00AD¿\u0091\u0085\u009C\u0094Km", ""), ___x_x__xxxx__x__xx__)._x__xxxx__x_xxx__(Decode("õüÈÎÜÝ¡µ\u0087±", ""), _x_x__xx__x__xxx_xxxx_xx);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Attaches one Guid after the selector and returns the shared result type synchronously.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xxxxxx_xx_xx__xx(Guid ____xx__x_x__x_x____xx_)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ÎÁÙÄÜ²\u008B¡²µ\u0080Åµ\u0091sf}fs@CPLZ\u0001\";<\u000E\u000C3\u0016\u0012àâ÷ûÓ", ""), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("}TL]U\u000B-", "q\u009Dj¥\u0017"), ____xx__x_x__x_x____xx_);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Attaches two Guids and awaits _xxxxx__xxx_x_x_x__x_x_x, returning the wrapper over
      /// DateTime.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<DateTime>> ____x__xxxxx_____xxxxx__(Guid _xx_xx_xx_xx_x__xxxx_xx_, Guid _xx_xx_x__xx____x_______)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("D{WZVH\r'(?>K,\u0017\rÁóúôÿËÇÔÖË\u008B¢°²\u0084\u0080\u0095\u0093ºgyqOKDU", "p©±Kå·\u000FZ"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("Ù°¨¹¹\u0097\u0081", "å.õ±F=¦NQ"), _xx_xx_xx_xx_x__xxxx_xx_)._x__xxxx__x_xxx__(Decode("", "ö6§ô¥\u0098\u001BÇ¼"), _xx_xx_x__xx____x_______);
         return await _client._xxxxx__xxx_x_x_x__x_x_x<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<DateTime>>(_);
      }

      /// <summary>
      /// Starts with the selector __xxxxxxx_x_xx_x____x_ like the other two overrides using it,
      /// attaches two Guids and awaits the result.
      /// </summary>
      public override async Task<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x> ____xx_xx_x_x__xxx_xxxx_(Guid ____x_x__x__xxx_xx_x_x__, Guid _x_xx__x______x_xx__x__)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("µ\u0088\u0086\u008Dfx]wxON\u001B|'=\u0011#*\u0004\u000F\u001B\u0017äæûÐôÈÎ", ""), _xx___xx__xx_xx_x__x__x.__xxxxxxx_x_xx_x____x_)._x__xxxx__x_xxx__(Decode("\u0018óéæøÔÀ", ""), ____x_x__x__xxx_xx_x_x__)._x__xxxx__x_xxx__(Decode("rnUIL^P!%&\u0010\u0004", "ªõ(J\u0081x$ê°Ù<úì¬·\u0089"), _x_xx__x______x_xx__x__);
         return await _client._xxxxx__xxx_x_x_x__x_x_x<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x>(_);
      }

      /// <summary>
      /// A single Guid is attached and the call completes synchronously.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xxx_x___xxxx___xx__xx(Guid _xx___x_x_xx__x__x_x) {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("4\u000B\u0007\næøÝ÷øÏÎ\u009Bé§¤¿¡»\u00A0\u0094\u0087\u009Fpgq{_FO\\O/<", "ýúB,\u000C\u0084"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("\u001F6\u000Bñä¡ÛÔÜÇÙÏ\u00AD±³\u00AD\u0089\u0088\u0080¼\u0098", "3»;F\u0010ñ¡4"), _xx___x_x_xx__x__x_x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// The stream is attached through ___xx____x__xx__x__xx_xx instead of the usual chained
      /// method and run by ___xxx__xx_x_____xxxxx__. The stream is passed on as given; nothing here
      /// reads, rewinds or disposes it.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _xxxx___xx_xx_x_x__xxxxx(System.IO.Stream ___x____x__x__x__xx_x_xx)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(
            Decode("g^0?5%\u0012\n\u000B\u001A\u0019®ÛúôðÍßöÐ¡\u00A0\u00A0º¯\u0097\u0083\u0092ºuijyy", "ôp§'¦þùæ<g\u00049"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)
            .___xx____x__xx__x__xx_xx(Decode("", "5\u0017´æ\u00A0$¹\\IÁ\u0004×"), ___x____x__x__x__xx_x_xx);
         return _client.___xxx__xx_x_____xxxxx__<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Six values are attached, but not in parameter order: the final bool goes before the list
      /// of Guids. Each value's decoded string follows that chained order.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_> __x_xxx__xxxx_______x(Guid __xx______xx_x_xxxxx_xx, Guid _xxx___xxxxx____x_xx___x, _____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_.SyncWindow ___xx__x____xxxxxxxx___x, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x____xx_x___xx_x _xx__xx____x__xx___x_x, List<Guid> ___xx_x_xx_____x_x__xx_, bool _xxx____x_xx_xxx_x_x_x_x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "\u009B;AÑ\u0007[TVñ\"ïÇ"))._x__xxxx__x_xxx__(Decode("èÛÇÓþÚ", ""), __xx______xx_x_xxxxx_xx)._x__xxxx__x_xxx__(Decode("]4,=5+\r", "kÃä+\u0091Q¿Ü"), _xxx___xxxxx____x_xx___x)._x__xxxx__x_xxx__(Decode("äæûÿéÝúÇÜ²¾", "mãÈgz/}"), ___xx__x____xxxxxxxx___x)._x__xxxx__x_xxx__(Decode("xkwCmAWh::4", "ä\u001CÜ-\u000EÖê"), _xx__xx____x__xx___x_x)._x__xxxx__x_xxx__(Decode("ÿîèÂÕÑ´\u0094·»¿", "ÉÂé \u000E\u000F"), _xxx____x_xx_xxx_x_x_x_x)._x__xxxx__x_xxx__(Decode("éûâüÇÃßÜ®³½\u0081³±\u008F\u0087\u009Drs", "\u0095ÒÌSèkþ\u009F`Ö"), ___xx_x_xx_____x_x__xx_);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_>>(_);
      }

      /// <summary>
      /// The byte array and the second int go to _x__xx_x_x_x_xxxx______x together with a member of
      /// ___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_. The Guid, the first int and the long are
      /// then attached as ordinary values.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___x_x_xx_xx__x__x______(Guid ___x_xxx____x___x___xxx_, byte[] __x_xxxxx_x__xx_x_xxxx__, int _x_xxxxx_x_x_x___xxx____, int _x___xxx___x__________xx, long __xx__x_x_x__x__xx_____x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("ñÌÂÁÛ·\u0080¼½\u0088\u008BÀ¡\u008FlxvYMAJXI\u00172<:$\u0002\u0002\u0001\u001DÀâäöô", "¬§Qü"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)
            ._x__xx_x_x_x_xxxx______x(_____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._x__xx_xx___xx__x_x_____, __x_xxxxx_x__xx_x_xxxx__, _x___xxx___x__________xx)._x__xxxx__x_xxx__(Decode("ËÆ¨®\u009D¿", "E=ßVãÇãÂhf"), ___x_xxx____x___x___xxx_)._x__xxxx__x_xxx__(Decode("", "õÃ\u0080$¨Òê"), _x_xxxxx_x_x_x___xxx____)._x__xxxx__x_xxx__(Decode("{yiEGp@4\"=\u00069\r\u001E", "4\u00AD8ô\u0080"), __xx__x_x_x__x__xx_____x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Attaches the Guid and the long in order and runs synchronously.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ______x___xxx__xx_____x(Guid ___x_x_xx_x___x_x_____x, long ______xx_xxx_x____xxx__x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\u0094«§ª\u0086\u0098½\u0097gnm:UMCEQ^*$.>!\u0005\u0019\u0012\u0010ñßêôÂìÊÚÉ¥", ">ÌpLm\u00027¿\u001F"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("óþàöÕÇ", ""), ___x_x_xx_x___x_x_____x)._x__xxxx__x_xxx__(Decode("", "m6BÉ\u0087\u000EÍ/gg"), ______xx_xxx_x____xxx__x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Attaches a Guid, an int and a string in parameter order and returns the shared result
      /// type.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x_xxxxxx__x_x__xxxxxx(Guid _x_xxxxxxxx_x___x__xx_xx, int __xx_xx__xxxx___x_xx____, string _____xx__x__x____xx_)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(
            Decode("ýÐÎµ¯£\u0094°\u0081\u0084\u0097ÔEc\u007FysOWQx. 59*6\u0015\u001D\u0019Åíãâü", "¬î\u008E\u0084Ù&"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)
            ._x__xxxx__x_xxx__(Decode("ýìòÀãÕ", "ñ·.¶\u0010mkø"), _x_xxxxxxxx_x___x__xx_xx)
            ._x__xxxx__x_xxx__(Decode("ÆÄÆÔª\u008B\u00A0£³\u0090", "\\?\u001Bî\u009F\u0012"), __xx_xx__xxxx___x_xx____)
            ._x__xxxx__x_xxx__(Decode("²\u0082Ø", "\u008E#ü1ÚÊÝ\"×D"), _____xx__x__x____xx_);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// No selector is passed; one Guid is attached and the result is a type used by this override
      /// alone.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_xxx_x_xx___xxx_xxx _x____x___xx_xx__xxxx_x_(Guid __xx___x_______x__x__xx_)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\u0001<\u0012\u0011\u000B\u00070ìíøû°áÈÀø·»¢²°\u0091¿\u008A\u0094aZdvjP_", ""))._x__xxxx__x_xxx__(Decode("", "þß¾Ã\u00A0ì¹¤Å\u0089¿-0æ"), __xx___x_______x__x__xx_);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_xxx_x_xx___xxx_xxx>(_);
      }

      /// <summary>
      /// Same pattern as the previous override: no selector and a single Guid, with the shared
      /// update-style result type.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x___x_xx__xx__________(Guid ___x_x__x_xx_x_____x_x_x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(
            Decode("ñÌÂÁÛ·\u0080¼½\u0088\u008BÀµ\u0092haznrQAUm+\"<-\u0013", "cM,Å\u0094\u0092s|Y"))
            ._x__xxxx__x_xxx__(Decode("\u001E\r\u0015áÀô", ""), ___x_x__x_xx_x_____x_x_x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>(_);
      }

      /// <summary>
      /// Attaches the Guid and the bool and returns the wrapper over a type from the SyncWindow
      /// namespace.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xx__xxxxx__xxxxx_xxxxx> ___xx_x__x_xxx______x(Guid _xx___xx__x__x_x__x_x___, bool __x_xxx__xx__xxxx_x___x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "e\u0082è\u0017FsÎ"))
            ._x__xxxx__x_xxx__(Decode("gbLJyS", ""), _xx___xx__x__x_x__x_x___)
            ._x__xxxx__x_xxx__(Decode("\r\u001F\u0012\rÆàúÿÏÜáÓØ\u00A0\u0085·®³\u009E\u0080\u0096¬kb|m", "Rµ^\u0003Ú\rß/"), __x_xxx__xx__xxxx_x___x);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xx__xxxxx__xxxxx_xxxxx>>(_);
      }

      /// <summary>
      /// Attaches the Guid and then the string, returning the wrapper over a list of a nested model
      /// type.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xx__x__x_x_x_xx_xxxx__x>> ____xx_x__x_xx___xx___x(Guid __x_x_____x____x_x____x_, string _x_x_x_xxx_x__xx___x_x_)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "Ìþ£p\u0005}÷\u008C°Ú"), _xx___xx__xx_xx_x__x__x.__xx_x__x___xxx__x_xx___)._x__xxxx__x_xxx__(Decode("ÏÆÚ«§\u0099³", "+SZÔ-ú"), __x_x_____x____x_x____x_)._x__xxxx__x_xxx__(Decode("U^WK9", "\u009FC_áM!\u0006"), _x_x_x_xxx_x__xx___x_x_);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xx__x__x_x_x_xx_xxxx__x>>>(_);
      }

      /// <summary>
      /// The single model argument is attached whole, so its members are not split into separate
      /// values here.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xxxx___xxx___x_x_x_x_> __x__xx__xx_xx____xx_xx_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x_x____x_x_xxx_x_x _xxxxx___xx___x___xx___)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("\u009F¶¨\u0097\u008D\u009Dº\u0092bep5fM[wH0#77\u0014\u000E\r\u0014\u0008æîÄèûÇÙÑò¬¯¿", "Ø\u0087¶µ/¹6"))
            ._x__xxxx__x_xxx__(Decode("", "°ÏËr+\u0082¸\"¢"), _xxxxx___xx___x___xx___);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xxxx___xxx___x_x_x_x_>>(_);
      }

      /// <summary>
      /// Attaches the model and both bools, in parameter order, and is run by
      /// ___xxx__xx_x_____xxxxx__, the same runner the stream override uses, not the usual
      /// synchronous one.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xxxx___xxx___x_x_x_x_> ___xx____x__x__x_x__xxx_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x_x____x_x_xxx_x_x ___xxxx_x___xxx_xxx_xxxx, bool ______x_xx_x__xx_xx, bool __xx__x_xxxx_x________x)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", ""))
            ._x__xxxx__x_xxx__(Decode("ñõÐÞÃÑÝ³¹½´\u008Cª\u0098\u0096\u0090hhx", ""), ___xxxx_x___xxx_xxx_xxxx)
            ._x__xxxx__x_xxx__(Decode("hf}EyQZTLJ'!\u00182\u0001\u000C\u001E\u0004\u001B", "\u007Fô5Vv!\u0095"), ______x_xx_x__xx_xx)
            ._x__xxxx__x_xxx__(Decode("¡¼\u0086¼\u008D\u008F§\u0089fznrxkMT\\2", "¾ð\u009C|\u001B"), __xx__x_xxxx_x________x);
         return _client.___xxx__xx_x_____xxxxx__<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xxxx___xxx___x_x_x_x_>>(_);
      }

      /// <summary>
      /// One bool is the only attached value; the result wraps a nested type from the same
      /// namespace as the two previous overrides' results.
      /// </summary>
      public override _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xx___xxx__xxx_xx_x___> _______xx____x__xx_x__(bool _x__xx__x__x_x__xxx_x__)
      {
         _xx__xx_xx__xx_xxx_xxx_x _ = _client.__xx_xxx__xx_x____x_xx(Decode("", "\u000B\u0097ù\u008F¹Dg8ñ¿·"))._x__xxxx__x_xxx__(Decode("üïâÉÅÑÉ£", ""), _x__xx__x__x_x__xxx_x__);
         return _client._x__xx____xxx_____xx_xxx<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_x_x_xx_x_xxxxxx._xx___xxx__xxx_xx_x___>>(_);
      }
   }
}
