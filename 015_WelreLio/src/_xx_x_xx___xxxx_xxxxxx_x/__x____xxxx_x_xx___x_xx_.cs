/*
 * Holds a set of typed settings on top of the base class __xx_xxxxx___xxx__. Nearly every property
 * reads through the base getter _x_xxxx_xxxxxxx_x___x_x_<T> and writes through
 * __xxx__xxxxx__x___xxxx, keyed by a static string built once by Decode. The override
 * __xx__x__xxxxxx_x_x___x calls the base version and registers a default for each key. It then
 * moves a legacy boolean into the mode property and copies an outside static value in when one is
 * present. A few properties add logic: a date check cached in _lastValidatedDate, a Guid set kept
 * as JSON text, flags gated by outside static state, and a checked-items list loaded lazily.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	/// <summary>
	/// Each public property is paired with the private static key field just below it; the store
	/// sees only the key, so renaming a property keeps its stored value, while a different key
	/// string reads a different entry.
	/// </summary>
	public class __x____xxxx_x_xx___x_xx_ : __xx_xxxxx___xxx__
	{
		/// <summary>
		/// Cache for the checked-items list; it stays null until the first membership check loads
		/// it from CheckedItemsKey, and once loaded it does not see later changes made to the store
		/// by other code.
		/// </summary>
		List<String> _checkedItems = null;

		public String _xxxxxxxx_____xxxx__x { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey1); } set { __xxx__xxxxx__x___xxxx(TextKey1, value); } }
		/// <summary>
		/// Key fields are static readonly, so Decode runs for each of them once, when the type is
		/// first initialized, and every instance shares the resulting strings.
		/// </summary>
		private static readonly String TextKey1 = Decode("\u0086\u0095\u0092k\"p{UMHYO=", "");
		public String ____xxx_x____xxxx_x { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey2); } set { __xxx__xxxxx__x___xxxx(TextKey2, value); } }
		private static readonly String TextKey2 = Decode("vEBZ\u0015$ >33\0\u0018\u001B\u0015å", "\u00AD^\u009Ax×µ\\}Màç ");
		/// <summary>
		/// Builds a key by XOR-ing each character with a mask that depends on its position. The
		/// seed is the sum of the first four salt characters, cut to 16 bits by the Char cast, and
		/// character i uses (seed + 7i) % 255. For a seed of 300, position 0 uses 45, position 1
		/// uses 52 and position 2 uses 59. The mask stays within 0 to 254, so only the low eight
		/// bits of a character change, and applying Decode twice with the same salt gives back the
		/// input.
		/// </summary>
		private static String Decode(String encoded, String salt)
		{
			// The salt must hold at least four characters, because indexing past its end throws;
			// characters after the fourth play no part in the result.
			var seed = (Char) (salt[0] + salt[1] + salt[2] + salt[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (Char) (chars[i] ^ ((seed + i * 7) % 255));
			}
			return new String(chars);
		}
		public String _xxx_xxxxxxxxxxxx___x_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey3); } set { __xxx__xxxxx__x___xxxx(TextKey3, value); } }
		private static readonly String TextKey3 = Decode("\u0091ch`;oFKC[W2(,/", "tíß¶|\u0005\u0015");
		public String __xx_xx_x__xxxx_x_x_x_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey4); } set { __xxx__xxxxx__x___xxxx(TextKey4, value); } }
		private static readonly String TextKey4 = Decode("\u001E\u001Dêâ½èÄËÊØÉ´ª¦±\u0093", "ë`1ù");
		public CoreFx.System.Drawing.___x__x__xx__xxx_x_____x __x_xx_____xxx__x_x___xx { get { return _x_xxxx_xxxxxxx_x___x_x_<CoreFx.System.Drawing.___x__x__xx__xxx_x_____x>(ColorKey); } set { __xxx__xxxxx__x___xxxx(ColorKey, value); } }
		private static readonly String ColorKey = Decode("\u0096bc\u007FovHI[Ll+?\"0\u0001\u001F", "");
		public DateTime ____xxx____xxxx_xx__x___ { get { return _x_xxxx_xxxxxxx_x___x_x_<DateTime>(DateKey1); } set { __xxx__xxxxx__x___xxxx(DateKey1, value); } }
		private static readonly String DateKey1 = Decode("", "\u001A3,D\rìñwS½q\u0098²´");
		public int ____x___x_x_x____x_____x { get { return _x_xxxx_xxxxxxx_x___x_x_<int>(NumberKey1); } set { __xxx__xxxxx__x___xxxx(NumberKey1, value); } }
		private static readonly String NumberKey1 = Decode("", "mÔTÏ\u0088\u0003");
		public String _x__xx__x_x__x____xx_x_x { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey5); } set { __xxx__xxxxx__x___xxxx(TextKey5, value); } }
		private static readonly String TextKey5 = Decode("\u0082\u008BdnjdxJHWJn2>1=\u0017\u000F", "4b_üÑWà¯é½");
		public DateTime _xxxxxxx_x_xxxx_x_xxxx_
		{
			get
			{
				// Skips the outside check when the stored date equals the last date that passed.
				// Because _lastValidatedDate starts at DateTime.MinValue, a stored MinValue
				// returns at once without any check.
				var date = _x_xxxx_xxxxxxx_x___x_x_<DateTime>(ValidatedDateKey);
				if (date == _lastValidatedDate)
					return date;
				// Otherwise the date is passed to the outside check together with
				// ____x___x_x_x____x_____x, _x__x___x_xx____xx__x and _x__xx__x_x__x____xx_x_x. A
				// pass caches the date, so later reads of the same stored value skip the check.
				if (_x__x_x_xx____x____xx_xx._xxxx__xx__xx_xxx____xxx.___xx___x_xx__xxx__x_(date, ____x___x_x_x____x_____x, _x__x___x_xx____xx__x, _x__xx__x_x__x____xx_x_x))
				{
					_lastValidatedDate = date;
					return date;
				}
				// A failed check yields DateTime.MinValue instead of the stored date and caches
				// nothing, so the next read runs the check again.
				return DateTime.MinValue;
			}
			// The setter stores the raw date with no check; validation happens only on read.
			set { __xxx__xxxxx__x___xxxx(ValidatedDateKey, value); }
		}
		private static readonly String ValidatedDateKey = Decode("", "");
		public DateTime __xxx__xxxxx___x__xxxxx { get { return _x_xxxx_xxxxxxx_x___x_x_<DateTime>(DateKey2); } set { __xxx__xxxxx__x___xxxx(DateKey2, value); } }
		private static readonly String DateKey2 = Decode("\u000FôèòþÐÌÞÔÛ¶âº´\u0092\u009C", "-ÀLE[åZ");
		public ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xx__x_x__xxx_x_x_ _x__x___x_xx____xx__x { get { return _x_xxxx_xxxxxxx_x___x_x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xx__x_x__xxx_x_x_>(KindKey); } set { __xxx__xxxxx__x___xxxx(KindKey, value); } }
		private static readonly String KindKey = Decode("gl@JVH$&,3.J\u001F\u000B\tå", "ü\u0010@É{X.LË[\u0010");
		public String _xxxxx___x_xxxx____xxx_ { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey6); } set { __xxx__xxxxx__x___xxxx(TextKey6, value); } }
		private static readonly String TextKey6 = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?uzU^U\\'", "Lfj¦\u0092&");
		public Version _x_x__xxxx_x___x____xx__ { get { return _x_xxxx_xxxxxxx_x___x_x_<Version>(VersionKey1); } set { __xxx__xxxxx__x___xxxx(VersionKey1, value); } }
		private static readonly String VersionKey1 = Decode("ÅÇÚ¤¸¶ô\u0091\u008D\u0081\u0092\u0094kkfjEI[SK!9!0\u000F\t", "");
		public Version __xx_x___x__x_xxxxxxxx_ { get { return _x_xxxx_xxxxxxx_x___x_x_<Version>(VersionKey2); } set { __xxx__xxxxx__x___xxxx(VersionKey2, value); } }
		private static readonly String VersionKey2 = Decode("ÍÏ¢¬\u00A0¾Ì\u0080\u0097\u0099\u0091thb~PZYXP", "\u0084GÊ\"§Pi");
		public Version _x__x___x____xx_x_xx__x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<Version>(VersionKey3); } set { __xxx__xxxxx__x___xxxx(VersionKey3, value); } }
		private static readonly String VersionKey3 = Decode("lPCOAYm#660\u0014\u0008\u0004\u001AëíæòìÖÅÜÔ", "¦\n\u0094Ó");
		public Version _x_____x___xxxxxxx___x_x { get { return _x_xxxx_xxxxxxx_x___x_x_<Version>(VersionKey4); } set { __xxx__xxxxx__x___xxxx(VersionKey4, value); } }
		private static readonly String VersionKey4 = Decode("µ·ª´¨\u0086Ä\u009D\u0099ssxpnPC^VJ6)5/\u0007\r\u0004\u0018", "");
		public String _xxxx____x___x_x_xx_____ { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(EnumNameKey); } set { __xxx__xxxxx__x___xxxx(EnumNameKey, value); } }
		private static readonly String EnumNameKey = Decode("ñûöøÔÂ\u0080ÖÔ¢¤¿½³", "1V~~û\u001A^");
		public HashSet<Guid> _x___xx_xxx____x___x_
		{
			get
			{
	            // Deserializes the stored JSON text on every read, so each call returns a new set
	            // object. Adding to that set changes nothing in the store until the whole set is
	            // assigned back through the setter.
	            var ids = JsonConvert.DeserializeObject<HashSet<Guid>>(_x_xxxx_xxxxxxx_x___x_x_<String>(GuidSetKey));
				// A null deserialization result falls back to a new empty set, so callers get an
				// empty set in place of null.
				if (ids != null)
					return ids;
	            return new HashSet<Guid>();
			}
			set
			{
				// A null set is stored as an empty string; any other set is written as compact
				// JSON with Formatting.None.
				var json = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);
				__xxx__xxxxx__x___xxxx(GuidSetKey, json);
			}
		}
		private static readonly String GuidSetKey = Decode("*\u0016\t\u0015\u000Fç§ùððÊÞÖÈ¤«\u00A0»°\u0081\u0085\u0096\u009Ce~jdnMD\\_/5,'=\n\u0004\u0002", "Mi0x\u0091`üh¥Ó");
		public String _xx__xxxx_xxx__xx_x_x__ { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey7); } set { __xxx__xxxxx__x___xxxx(TextKey7, value); } }
		private static readonly String TextKey7 = Decode("tlSFX[^2$;5L\u000C\u0008\u0007\u0011÷øãûÕÀ", "");
		public String _xxxxxxx_x__xx_xx_xx__xx { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey8); } set { __xxx__xxxxx__x___xxxx(TextKey8, value); } }
		private static readonly String TextKey8 = Decode("ëáèóÏÎÕÏ«¦¾ùª\u008D\u0089\u009E\u009Fgq`xlQ\\RN)", "Xj\u0086A");
		public String _x__xx___x__xxxxx_xx__ { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey9); } set { __xxx__xxxxx__x___xxxx(TextKey9, value); } }
		private static readonly String TextKey9 = Decode("ÂÝ¯¦¡¹¯\u0083\u009FÚ\u0097byekzJHWO'-682\u0001\t\u0001", "");
		public String ___xx__xxx_xx___x___xx { get { return _x_xxxx_xxxxxxx_x___x_x_<String>(TextKey10); } set { __xxx__xxxxx__x___xxxx(TextKey10, value); } }
		private static readonly String TextKey10 = Decode("", "");
		/// <summary>
		/// The getter hands back whatever list the store holds, and its registered default is null,
		/// so callers must allow for a null list.
		/// </summary>
		public List<_x_xxx_xxx___xxxxx_xx_xx> _x__________xx_x__xxx_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<List<_x_xxx_xxx___xxxxx_xx_xx>>(KindListKey); } set { __xxx__xxxxx__x___xxxx(KindListKey, value); } }
		private static readonly String KindListKey = Decode("\u0096\u008Eva}xC]YXPk?';\u0015\r", "¼Ü5)`\u009Cßô1\u0011\u0095|.");
		public int _xx___xx_x__xx_x____xx_ { get { return _x_xxxx_xxxxxxx_x___x_x_<int>(NumberKey2); } set { __xxx__xxxxx__x___xxxx(NumberKey2, value); } }
		private static readonly String NumberKey2 = Decode("~uum@MAY)f<3<\u0016\u0008\u001A\u001CîàçûùÊÄÕÝÇ", "ú\u0016D³%\u009FØBÏAÇ!´¡ï+");
		public List<___xxxx____x_xxx_xx_xxx> __xxxx__x_xxx_xx______ { get { return _x_xxxx_xxxxxxx_x___x_x_<List<___xxxx____x_xxx_xx_xxx>>(ItemListKey); } set { __xxx__xxxxx__x___xxxx(ItemListKey, value); } }
		private static readonly String ItemListKey = Decode("", "â\"\u001F?<\u0005\tP/}äq");
		public double ____xx_x__x_xxxxx__x__xx { get { return _x_xxxx_xxxxxxx_x___x_x_<double>(RatioKey); } set { __xxx__xxxxx__x___xxxx(RatioKey, value); } }
		private static readonly String RatioKey = Decode("\u007F{XGZB\u0013'$<-\u0005\t\u001A\u0006\u000CïãåìúÔ", "¤e)ßo");
		public Guid __x_x__x_xxxxx___x___xx { get { return _x_xxxx_xxxxxxx_x___x_x_<Guid>(IdKey); } set { __xxx__xxxxx__x___xxxx(IdKey, value); } }
		private static readonly String IdKey = Decode("çýä÷ËÊÑÃ×ª¢ý¶\u0080\u009B\u009B\u0083\u008E`~z~", "A\u0097WVö\u0093Sb³û");
		public _x____xxxx______x__x_x_ _x_x____xx__x_x__x_xxx_x { get { return _x_xxxx_xxxxxxx_x___x_x_<_x____xxxx______x__x_x_>(StyleKey); } set { __xxx__xxxxx__x___xxxx(StyleKey, value); } }
		private static readonly String StyleKey = Decode("¿²»\u0092\u0082\u0097\u008Edz!e~EGWT/#+", "ô¢}º\t\u0096");
		public float _xx_xx_xxx_x__x_x_x___x { get { return _x_xxxx_xxxxxxx_x___x_x_<float>(ScaleKey); } set { __xxx__xxxxx__x___xxxx(ScaleKey, value); } }
		private static readonly String ScaleKey = Decode("", "");
		public bool ____xxxxxx_______x_xxx_x { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey1); } set { __xxx__xxxxx__x___xxxx(FlagKey1, value); } }
		private static readonly String FlagKey1 = Decode("", "(ò\r;h±f");
		public bool _x__x_x_x_xxxx_x_x__x { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey2); } set { __xxx__xxxxx__x___xxxx(FlagKey2, value); } }
		private static readonly String FlagKey2 = Decode("~gyEOC]Q%('u\u0011\u0001\u001F\0\u001FñøòùÉÅÊØÉ³£··\u008E\u0088\u009A\u0090\u008FmxwtPSW", "9\u000Eg_þ\u0088²Ih\u007F¦öµ");
		public bool _x_x___x__x__xx_x__xxxx { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey3); } set { __xxx__xxxxx__x___xxxx(FlagKey3, value); } }
		private static readonly String FlagKey3 = Decode("", "\u001CN}ýò");
		public bool __x_______xxx_xx_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey4); } set { __xxx__xxxxx__x___xxxx(FlagKey4, value); } }
		private static readonly String FlagKey4 = Decode("\u0082\u008BdnjdxJHWJn.=6.\u0006\u000B\u0005\u001D\u000BîâáüÊÝÔÞß©£´¿\u0099\u0098\u008E\u0098\u0099`h", "«\u001BPÛi\u009F¯ñ/¿\u0094");
		public bool _xx__x_x_______xx__x_x { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey5); } set { __xxx__xxxxx__x___xxxx(FlagKey5, value); } }
		private static readonly String FlagKey5 = Decode("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u0090r|gyhCCFI2(>0.\u0017\u0003\u0014\u000B\u001BïìøôÅÌÈÇß«¨¶¾", "i@;À±\u0088ÃìÂî¶\u0015»");
		public bool _xx_xxx_xxxx_x____x_x__x { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey6); } set { __xxx__xxxxx__x___xxxx(FlagKey6, value); } }
		private static readonly String FlagKey6 = Decode("", "(\t²\u008E;");
		public bool ___x_x_x___x_xxxxxxx__x { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey7); } set { __xxx__xxxxx__x___xxxx(FlagKey7, value); } }
		private static readonly String FlagKey7 = Decode("", "ô£pÃÉ\u008Dm\u009AÙ");
		public bool ___xx___x_xx_x_xx____xxx { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey8); } set { __xxx__xxxxx__x___xxxx(FlagKey8, value); } }
		private static readonly String FlagKey8 = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0092\u008Evhs\u007Fs@BGS/. 3%\u0014\n\u001C\u001Dåã", "&_¯j\u001D\u0094äd");
		public int ___x_xx_x______x__x__xx { get { return _x_xxxx_xxxxxxx_x___x_x_<int>(NumberKey3); } set { __xxx__xxxxx__x___xxxx(NumberKey3, value); } }
		private static readonly String NumberKey3 = Decode("PUKSY1/?;:\u0015C\0\u0012òçåúüÀÞ", "ë\u0093i7\u008E");
		public bool _xxx___x____xxx_xx_xxxxx { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey9); } set { __xxx__xxxxx__x___xxxx(FlagKey9, value); } }
		private static readonly String FlagKey9 = Decode("", "\u000CÃK°tÂ\u008E");
		public bool _x____xx_x_xx__xx__xx_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey10); } set { __xxx__xxxxx__x___xxxx(FlagKey10, value); } }
		private static readonly String FlagKey10 = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0099mgdrpQ\\A_7!*!.\u0002\u0004\0\nåæüöô", "¼¿\n ¥\u0018ã°=Wå");
		public bool _____xx__x_xxx___x_x_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey11); } set { __xxx__xxxxx__x___xxxx(FlagKey11, value); } }
		private static readonly String FlagKey11 = Decode("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%smTFM]Q&$%<:\u0012\u000C\u001D\u0017ñþøòðÊÜÖÔ¨¦¨", "+\u00AD\u001EÆ\u0099");
		public bool _xxxxx_x_______xxx_x_x__ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey12); } set { __xxx__xxxxx__x___xxxx(FlagKey12, value); } }
		private static readonly String FlagKey12 = Decode("", "");
		public bool _xxx_xxx__x_xx__x__xx
		{
			get
			{
				// While this outside static flag is true, the property reads as false whatever is
				// stored. The setter still writes, so the stored value shows again once the flag
				// clears.
				if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_. ___x__xx____xxxx_____x_x)
					return false;
				return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey13);
			}
			set { __xxx__xxxxx__x___xxxx(FlagKey13, value); }
		}
		private static readonly String FlagKey13 = Decode("\u0089smisoAEQ\\3i+8>\u0006\u000E\u0015\u001D\u001BçùàúÁÁÝÒÐ±¼¡¿\u0097\u0081\u008A\u0081", "x\u008B<¹©u");
		public bool _x__x__x_xxx_x__xxx_xx__ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey14); } set { __xxx__xxxxx__x___xxxx(FlagKey14, value); } }
		private static readonly String FlagKey14 = Decode("sxt~zTHZX':~?7\u0001\t1\u0008àááØüÉÎû×\u0094¦¬", "");
		public ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x ____x_x_xx_x_x________x { get { return _x_xxxx_xxxxxxx_x___x_x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x>(ModeKey); } set { __xxx__xxxxx__x___xxxx(ModeKey, value); } }
		private static readonly String ModeKey = Decode("øýóûÁÙ××£¢½û¸\u0091\u008B\u0096\u0099ncjgsSKEL^%%9>\u000C\u001D\u0014\u001E\rõãàóÕÁÀØ", "");
		public ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xxx_xxxx______x_xxx __x___xxx_x__xxx___xxxx_ { get { return _x_xxxx_xxxxxxx_x___x_x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xxx_xxxx______x_xxx>(OptionKey); } set { __xxx__xxxxx__x___xxxx(OptionKey, value); } }
		private static readonly String OptionKey = Decode("puksyQO_[Z5c&>\u0012\u0006\u0002\u0003\rêþçõÓÌÊÄ", "");
		public bool _x_xxx__x____x_xxxx_xxx_
		{
			// Reads as true only when both the stored value under the base-class key and the
			// outside condition _xxx_xx_xxxx____xxxx_xx are true; this key comes from the base
			// class, not from Decode.
			get { return base._x_xxxx_xxxxxxx_x___x_x_<bool>(WelreLio._x______xxxx_x_x__x_xx_.__xx_xxxxx___xxx__._x____xx__xxxxxxxxxx__) && _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx; }
			set
			{
				// Compares against the effective value, not the stored one. While the outside
				// condition is false the getter reads false, so assigning false returns here
				// without writing.
				if (value == _x_xxx__x____x_xxxx_xxx_)
					return;
				// Turning the property on while the outside condition is false shows a message
				// built from two localized texts and returns without storing, so the setting stays
				// off. The non-short-circuit & gives the same result as && here.
				if (!_x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx & value)
				{
					_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(Decode("|3-*\u00139\r\u001F\u001B\u0016î©ÝåùÏÆÒÐÚ¥¦½µ\u0085\u00A0\u009E§\u008Ci", ""), 0, false));
					return;
				}
				// Reached only when the new value differs from the reading and either the
				// condition holds or the value is false, so switching off from a true reading is
				// stored.
				base.__xxx__xxxxx__x___xxxx(WelreLio._x______xxxx_x_x__x_xx_.__xx_xxxxx___xxx__._x____xx__xxxxxxxxxx__, value);
			}
		}
		public WelreLio._x______xxxx_x_x__x_xx_.__x_____xxxxx_x__xxxxx_x ______xxx_xxx_xx__x___ { get { return _x_xxxx_xxxxxxx_x___x_x_<WelreLio._x______xxxx_x_x__x_xx_.__x_____xxxxx_x__xxxxx_x>(LevelKey); } set { __xxx__xxxxx__x___xxxx(LevelKey, value); } }
		private static readonly String LevelKey = Decode("tyw\u007FEUK[_&9\u007F:-\u0007\u0004\u001A\u0008ñæâãý×ÅÇß³¡®", "");
		public bool __xxx___x___xx_x__xx_x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey15); } set { __xxx__xxxxx__x___xxxx(FlagKey15, value); } }
		private static readonly String FlagKey15 = Decode("²»µ±»\u0097\u0089\u009D\u0099gz>bm@OFI5'\";8\n\u001E\u0001", "J\u0016ök?-e\u0099\u001A,Ìcx");
		public bool _xxxx_xxxxxx__x_xx_x_x { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey16); } set { __xxx__xxxxx__x___xxxx(FlagKey16, value); } }
		private static readonly String FlagKey16 = Decode("", "sðr\u0006pv·?");
		public bool ____xx___xx_xx_____xx_xx { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey17); } set { __xxx__xxxxx__x___xxxx(FlagKey17, value); } }
		private static readonly String FlagKey17 = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?yjRBAK&($28\u0017\t\u0016\u0015ïäö", "l\u0097º\u0005jßâ«");
		public bool _x_xxxx_xx_xx_xxxx____x_ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey18); } set { __xxx__xxxxx__x___xxxx(FlagKey18, value); } }
		private static readonly String FlagKey18 = Decode("", "P¾+«\u0080\u0081À");
		/// <summary>
		/// Besides storing, the setter copies the value into the outside static property
		/// ___xx__xx_x_x___x___xxx. The getter reads only the store, so the two can differ if
		/// either side is changed alone.
		/// </summary>
		public bool ____xx_xxx_xxxx___x____ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey19); } set { __xxx__xxxxx__x___xxxx(FlagKey19, value); _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xx__xx_x_x___x___xxx = value; } }
		private static readonly String FlagKey19 = Decode("", "");
		public bool ____xx_xx____x_xx____ { get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey20); } set { __xxx__xxxxx__x___xxxx(FlagKey20, value); } }
		private static readonly String FlagKey20 = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u001AìÿòøÍÍÇ×Ï\u00A0¼³«\u0085\u0095\u008B\u009B\u0098ay{wG", "");
		public bool __xxxxxxx_xx__x_xxx_x
		{
			get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey21); }
			set
			{
				// Writes only when the value differs from the current one, so assigning the same
				// value makes no store call; the next two properties follow the same rule.
				if (__xxxxxxx_xx__x_xxx_x == value)
					return;
				__xxx__xxxxx__x___xxxx(FlagKey21, value);
			}
		}
		private static readonly String FlagKey21 = Decode("\u008Bqow}mCCW^1g4>-\u0004\u000E\u001F\u001FõçëùñÍØÆ", "cyû#¸óá¨YU\u001Cv");
		public bool __xx_x___x_______x_x___x
		{
			get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey22); }
			set
			{
				if (__xx_x___x_______x_x___x == value)
					return;
				__xxx__xxxxx__x___xxxx(FlagKey22, value);
			}
		}
		private static readonly String FlagKey22 = Decode("ãèÄÎÊÄØª¨·ªÎ\u0094\u0097\u009B\u009FkesiPKGV]7#>6:\u001E\u0004\0", "");
		public bool _x_xx_xxx__xx_x__x__xxxx
		{
			get { return _x_xxxx_xxxxxxx_x___x_x_<bool>(FlagKey23); }
			set
			{
				if (_x_xx_xxx__xx_x__x__xxxx == value)
					return;
				__xxx__xxxxx__x___xxxx(FlagKey23, value);
			}
		}
		private static readonly String FlagKey23 = Decode("sxt~zTHZX':~>9\u000B\u0003\u0001\u001FæúîæõÍÈÁÍ¥´º", "");
		/// <summary>
		/// Adds or removes one item, then writes the whole cached list back under CheckedItemsKey.
		/// Both branches call _xxxx_x___x__x_x___xx first, and that call loads _checkedItems, so
		/// the list is non-null before Add or Remove runs. Adding an item already present, or
		/// removing one that is absent, changes nothing and makes no write, so this method never
		/// adds a duplicate.
		/// </summary>
		public void __xx_xxx__xx_x_xx_x___xx(String item, bool enabled)
		{
			if (enabled && !_xxxx_x___x__x_x___xx(item))
			{
				_checkedItems.Add(item);
				__xxx__xxxxx__x___xxxx(CheckedItemsKey, _checkedItems);
				return;
			}
			if (!enabled && _xxxx_x___x__x_x___xx(item))
			{
				_checkedItems.Remove(item);
				__xxx__xxxxx__x___xxxx(CheckedItemsKey, _checkedItems);
			}
		}
		public bool _xxxx_x___x__x_x___xx(String item)
		{
			if (_checkedItems == null)
			{
				// The list is loaded from the store on the first call only. A null stored value
				// becomes a new empty list, which is not written back until an item is added or
				// removed.
				_checkedItems = _x_xxxx_xxxxxxx_x___x_x_<List<String>>(CheckedItemsKey);
				if (_checkedItems == null)
					_checkedItems = new List<String>();
			}
			// List.Contains uses the default string equality, so membership is an ordinal,
			// case-sensitive match found by a linear scan.
			return _checkedItems.Contains(item);
		}
		private static readonly String CheckedItemsKey = Decode("åîÆÌÔÊÚ¨®±¨Ì\u0081\u0099\u0093\u009AccwtODQYZ6", "÷£ö\u0003s");
		/// <summary>
		/// Last date that passed the outside check; only the validated-date getter reads and sets
		/// it, and it starts at DateTime.MinValue.
		/// </summary>
		DateTime _lastValidatedDate = DateTime.MinValue;

		/// <summary>
		/// Only forwards the connection manager to the base constructor; keys and defaults are set
		/// up in the override below, not here.
		/// </summary>
		public __x____xxxx_x_xx___x_xx_(IClientDataConnectionManager connectionManager) : base(connectionManager)
		{
		}

		/// <summary>
		/// Runs the base version first, then registers a default for each key through one of the
		/// two base methods ______xxx_xx_xxx__xxx_x and ___x_xxxx_x_xxxx__x__xx. The legacy
		/// migration runs only after all defaults are registered.
		/// </summary>
		protected override void __xx__x__xxxxxx_x_x___x()
		{
			base.__xx__x__xxxxxx_x_x___x();
			______xxx_xx_xxx__xxx_x(TextKey1, "");
			______xxx_xx_xxx__xxx_x(TextKey2, "");
			______xxx_xx_xxx__xxx_x(TextKey3, "");
			______xxx_xx_xxx__xxx_x(TextKey4, "");
			___x_xxxx_x_xxxx__x__xx(ColorKey, CoreFx.System.Drawing.___x__x__xx__xxx_x_____x._x__xx_xx__xxx__xx_x__);
			___x_xxxx_x_xxxx__x__xx(DateKey1, DateTime.MinValue);
			___x_xxxx_x_xxxx__x__xx(NumberKey1, 0);
			// The validated date defaults to DateTime.MinValue, the same value _lastValidatedDate
			// starts with, so a fresh store reads back MinValue without running the outside check.
			___x_xxxx_x_xxxx__x__xx(ValidatedDateKey, DateTime.MinValue);
			___x_xxxx_x_xxxx__x__xx(DateKey2, DateTime.MinValue);
			______xxx_xx_xxx__xxx_x(TextKey5, "");
			______xxx_xx_xxx__xxx_x(VersionKey1, (System.Version)null);
			______xxx_xx_xxx__xxx_x(VersionKey2, (System.Version)null);
			______xxx_xx_xxx__xxx_x(VersionKey3, (System.Version)null);
			______xxx_xx_xxx__xxx_x(VersionKey4, (System.Version)null);
			// The default text is the enum member with value 1, turned into its name by ToString;
			// if no member has that value, ToString gives the text "1".
			______xxx_xx_xxx__xxx_x(EnumNameKey, ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx_xxx_xx___x____x)1).ToString());
			// The Guid set key defaults to an empty string, the same form its setter writes for a
			// null set.
			______xxx_xx_xxx__xxx_x(GuidSetKey, "");
			______xxx_xx_xxx__xxx_x(TextKey7, (System.String)null);
			______xxx_xx_xxx__xxx_x(TextKey8, (System.String)null);
			______xxx_xx_xxx__xxx_x(TextKey10, (System.String)null);
			______xxx_xx_xxx__xxx_x(KindListKey, (List<_x_xxx_xxx___xxxxx_xx_xx>)null);
			______xxx_xx_xxx__xxx_x(TextKey9, (System.String)null);
			___x_xxxx_x_xxxx__x__xx(NumberKey2, 0);
			______xxx_xx_xxx__xxx_x(ItemListKey, ___xxxx____x_xxx_xx_xxx.____x_xx_x___x___xxx_x__);
			// The ratio key defaults to -1, not zero.
			___x_xxxx_x_xxxx__x__xx(RatioKey, -1d);
			___x_xxxx_x_xxxx__x__xx(FlagKey8, false);
			___x_xxxx_x_xxxx__x__xx(IdKey, WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_);
			___x_xxxx_x_xxxx__x__xx(StyleKey, _x____xxxx______x__x_x_._xx__x__xx__x_x___xxx_x_);
			___x_xxxx_x_xxxx__x__xx(ScaleKey, 1f);
			___x_xxxx_x_xxxx__x__xx(FlagKey6, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey7, false);
			___x_xxxx_x_xxxx__x__xx(NumberKey3, 0);
			___x_xxxx_x_xxxx__x__xx(FlagKey9, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey10, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey1, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey2, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey4, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey5, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey12, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey14, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey13, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey11, false);
			// This key constant belongs to the base class and backs _x_xxx__x____x_xxxx_xxx_,
			// whose reading also depends on the outside condition.
			___x_xxxx_x_xxxx__x__xx(WelreLio._x______xxxx_x_x__x_xx_.__xx_xxxxx___xxx__._x____xx__xxxxxxxxxx__, true);
			___x_xxxx_x_xxxx__x__xx(LevelKey, default(WelreLio._x______xxxx_x_x__x_xx_.__x_____xxxxx_x__xxxxx_x));
			___x_xxxx_x_xxxx__x__xx(KindKey, (___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xx__x_x__xxx_x_x_)1);
			______xxx_xx_xxx__xxx_x(TextKey6, "");
			___x_xxxx_x_xxxx__x__xx(ModeKey, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.______xx_x__xxxx_x__x______xx);
			___x_xxxx_x_xxxx__x__xx(OptionKey, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xxx_xxxx______x_xxx._xxx___xx_xxxxx____xx____);
			___x_xxxx_x_xxxx__x__xx(FlagKey15, false);
			// The checked items default to an empty list; _checkedItems is still filled lazily on
			// the first membership check.
			______xxx_xx_xxx__xxx_x(CheckedItemsKey, new List<String>());
			___x_xxxx_x_xxxx__x__xx(FlagKey16, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey17, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey3, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey18, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey19, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey20, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey21, false);
			___x_xxxx_x_xxxx__x__xx(FlagKey22, true);
			___x_xxxx_x_xxxx__x__xx(FlagKey23, false);

			bool legacyFlag;
			// Migration step: if a value exists under the legacy key, true maps to the mode
			// _x__xx_x and false maps to _x_____x_x____.
			if (__x_xxx__xxxx____xx__x_x<bool>(LegacyModeFlagKey, out legacyFlag))
			{
				var mode = legacyFlag ? 
					___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x._x__xx_x : 
					___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x._x_____x_x____;
				// The legacy key is removed before the new mode is assigned. The assignment goes
				// through the mode property's setter, so the value is stored under ModeKey, and
				// later calls skip this block because the key is gone.
				_xx_xxxx_xx______xxx_x_(LegacyModeFlagKey);
				____x_x_xx_x_x________x = mode;
			}
			// When the outside static value is not null, it replaces the null default registered
			// for TextKey10; a null outside value leaves the stored text unchanged.
			if (_xxxx__xxxxxxxx__x_xx_x.______x____xxx__x_xx_xx != null)
				___xx__xxx_xx___x___xx = _xxxx__xxxxxxxx__x_xx_x.______x____xxx__x_xx_xx;
		}
		/// <summary>
		/// This key gets no registered default; the migration above only reads and removes it.
		/// </summary>
		private static readonly String LegacyModeFlagKey = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0099\u0094uowqsC^[U&'4", "ÖYi\u0007N\u0096QLG");
	}
}
