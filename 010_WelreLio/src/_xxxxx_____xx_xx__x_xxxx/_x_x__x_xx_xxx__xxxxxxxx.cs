/*
 * Holds a large set of typed settings. Each setting lives under a key string that Unscramble
 * computes from string literals when the type is initialised. Most properties read and write
 * through generic get and set methods inherited from the base class. A few keep an in-memory copy
 * in a private field, and several also copy each new value into a static field of
 * Ixlerio.EditorOptions. The overridden setup hook first pairs every property key with a starting
 * value, then reloads the in-memory copies, and then pushes stored values into EditorOptions. One
 * boolean property also times how long it stays on and saves the whole seconds under a second key.
 */
using System;
using Ixlerio;
using WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
	/// <summary>
	/// Derives from _xxxxx_xxxx__xxxx_xxxx, which supplies the keyed generic getter and setter used
	/// by the properties and the setup hook overridden at the end. The only dependency an instance
	/// takes is the connection manager handed to the base constructor.
	/// </summary>
	public class _x_x__x_xx_xxx__xxxxxxxx : _xxxxx_xxxx__xxxx_xxxx
	{

        /// <summary>
        /// Writes the string under Key024 first, then assigns the matching static on
        /// Ixlerio.EditorOptions, so the editor option follows the setting straight away. The
        /// getter reads only the keyed value, so a change made to the static directly is not
        /// reflected here. Setup repeats the same copy at startup.
        /// </summary>
        public string _x___xxx_xxxxxx_xx_x___x { get { return _x_x_x__x_xx______xxx_xx<string>(Key024); } set { ___x___x_xxx_x_x___xxx(Key024, value); Ixlerio.EditorOptions._x_x___xxx_xxxxxx_x__x__ = value; }}
        /// <summary>
        /// Stored only under Key025, with no EditorOptions mirror. Setup gives it element 0 of an
        /// Ixlerio array as its starting value.
        /// </summary>
        public string _x______xxx_x_x___xx { get { return _x_x_x__x_xx______xxx_xx<string>(Key025); } set { ___x___x_xxx_x_x___xxx(Key025, value); }}
        /// <summary>
        /// Enum setting under Key026, written with its full WelreLio type path. Setup starts it at
        /// FrontFix.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ _xxxxx____xxx_xxx_x__xxx { get { return _x_x_x__x_xx______xxx_xx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__>(Key026); } set { ___x___x_xxx_x_x___xxx(Key026, value); }}

        /// <summary>
        /// UTC moment when the timed flag below was last switched on. It is kept only in memory, so
        /// it is null in a fresh instance even when the stored flag is already true.
        /// </summary>
        private DateTime? _activeSinceUtc;
        /// <summary>
        /// In-memory copies for the properties whose getters never go back to the keyed values.
        /// Each is filled once at the end of setup and afterwards changes only through its own
        /// property setter.
        /// </summary>
        private bool _cachedFlag;
        private _x___xx_xx__xxx__xx__xx _cachedModeA;
        private _xx_xxx_x__xxx__x_x_xxx _cachedKindA;
        private __xx__x_xxx___xxxxxxx_x _cachedModeB;
        private Ixlerio._xxxxxx_x_xx_xxxxx_xx__ _cachedIxlerioValue;
        /// <summary>
        /// Same enum type as _cachedKindA but a separate copy, because the two back different keys
        /// (Key046 and Key047).
        /// </summary>
        private _xx_xxx_x__xxx__x_x_xxx _cachedKindB;
        private bool _cachedFlagB;

        /// <summary>
        /// Flag under Key004 whose setter also measures how long it stayed on. Switching it on
        /// stamps the current UTC time, so setting it on twice restarts the clock. Switching it off
        /// with a stamp present saves the elapsed whole seconds under Key011 and clears the stamp.
        /// Switching it off with no stamp writes 0 there instead.
        /// </summary>
        public bool __x___xxxxxxx__xx_x_x_ {
            get { return _x_x_x__x_xx______xxx_xx<bool>(Key004); }
			set {
				if (value) _activeSinceUtc = DateTime.UtcNow;
				else if (_activeSinceUtc != null) {
					// Both ends of the interval use UtcNow, so local time-zone or daylight-saving
					// shifts do not distort the duration.
					TimeSpan elapsed = DateTime.UtcNow - _activeSinceUtc.Value;
					// The int cast truncates the fraction. For example, off 90.7 seconds after on
					// stores 90. The count is read back through the read-only int property further
					// down.
					___x___x_xxx_x_x___xxx(Key011, (int)(elapsed.TotalSeconds));
					// Clearing the stamp means a second off without an on in between takes the
					// branch that writes 0, rather than repeating the last duration.
					_activeSinceUtc = null;
				} else ___x___x_xxx_x_x___xxx(Key011, 0);
				// The flag itself is written last, after any duration, on both the on and the off
				// path.
				___x___x_xxx_x_x___xxx(Key004, value);
			}
		}

		/// <summary>
		/// Plain keyed flags. Setup starts Key006 and Key005 at true.
		/// </summary>
		public bool _x_x____x_xxxxxx______xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key006); } set { ___x___x_xxx_x_x___xxx(Key006, value);	}}
		public bool _x___xx_xxxx_x___x__x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key005); } set { ___x___x_xxx_x_x___xxx(Key005, value);	}}

		/// <summary>
		/// Setup starts Key007 and Key009 at true and Key010 at false. Key008 takes its start from
		/// the static flag declared after the key table.
		/// </summary>
		public bool _xxxxx_xx_xx__x__xx___x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key007); } set { ___x___x_xxx_x_x___xxx(Key007, value);	}}
		public bool _xx_xxxxxxxxx___x_x_xx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key008); } set { ___x___x_xxx_x_x___xxx(Key008, value);	}}
		public bool _x_xx_______x_xxx_xx_x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key009); } set { ___x___x_xxx_x_x___xxx(Key009, value);	}}
		public bool ____x___x___x__x_x_xx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key010); } set { ___x___x_xxx_x_x___xxx(Key010, value);	}}

		/// <summary>
		/// Read-only view of the seconds count that the timed flag's setter writes. Without a
		/// setter here, it changes only through that flag or through setup, which starts it at 0.
		/// </summary>
		public int ___x_x_xxxx_x_________x { get { return _x_x_x__x_xx______xxx_xx<int>(Key011); }}
		/// <summary>
		/// Setup gives Key014 and Key013 starting strings produced by Unscramble, the same routine
		/// that builds the keys.
		/// </summary>
		public string _x___x__xxx___xxx__x___ { get { return _x_x_x__x_xx______xxx_xx<string>(Key014); } set { ___x___x_xxx_x_x___xxx(Key014, value);	}}
		public string _xxx_x_x_xxx__xx_xx___ { get { return _x_x_x__x_xx______xxx_xx<string>(Key013); } set { ___x___x_xxx_x_x___xxx(Key013, value);	}}
		public bool ____xxxx__x_xxx__xx_xxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key105); } set { ___x___x_xxx_x_x___xxx(Key105, value);	}}

		/// <summary>
		/// Builds one seed from the sum of the key's first four characters; the cast to char wraps
		/// that sum at 65536. It then XORs the character at index i with (seed + 7*i) % 255.
		/// Example: key codes 1, 2, 3 and 4 give seed 10, so index 0 is XORed with 10 and index 3
		/// with 31. The mask stays below 255, so only each character's low byte changes. Running
		/// the routine twice with the same key returns the input. An empty text gives back an empty
		/// string.
		/// </summary>
		private static string Unscramble(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255)); return new string(chars); }
		/// <summary>
		/// Setting keys, each computed once during type initialisation in declaration order. The
		/// numbers in the names only tell keys apart; they do not follow the order in which
		/// properties or setup use them. Editing a literal changes the key string passed to the
		/// base methods.
		/// </summary>
		private static readonly string Key001 = Unscramble("", "ª\u0096IçI");
		private static readonly string Key002 = Unscramble("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0096oskfoJPT", "¬Ý`¹");
		private static readonly string Key003 = Unscramble("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u0090\u009BtnxthFFPKK%?1:\u0016\u000C\u0014\u0003\u0016êùôòÕ", "");
		private static readonly string Key004 = Unscramble("", "ÎwÎÈX");
		private static readonly string Key005 = Unscramble("", "C·{ï8u\u0081O{Ë\u0097");
		private static readonly string Key006 = Unscramble("i\u007FfqMHSM)( {0\u0002\u0019\u0005\u001D\u0007ïùãúÑÇßÅÓ¤\u00A0", "h2Á«K\u001DvM+");
		private static readonly string Key007 = Unscramble("", "ÖUÚU\u008BË\u0001ã^Ý«xXh");
		private static readonly string Key008 = Unscramble("I_FQ-(3-\t\u0008\0[\u0018âøúõðÂÈ", "êõTòV¢ÇîV´\u0013");
		private static readonly string Key009 = Unscramble("", "");
		private static readonly string Key010 = Unscramble("ÅÛÂÕ©¤¯¡µ\u008C\u0084ß\u009Boj~t\u007FW]XV[): 2\u0016\u0005\u0015", "J·ìµ\"KÍyg\u0080X,i");
		private static readonly string Key011 = Unscramble("", "¯?\u001C-\rjê");
		private static readonly string Key012 = Unscramble("\u001EöýøòÁÈÄÞÑ«â\u00A0¹\u0089\u008D\u0082\u0097\u008B`~`sNF", "Æt\u0018,Ù");
		private static readonly string Key013 = Unscramble("©¿¦±\u008D\u0088\u0093\u008Dhga8pMESI01+'/\n\u0005\u001F", "");
		private static readonly string Key014 = Unscramble("øýóûÁÙ××£¢½û¾\u0096\u0084\u0095\u0094ecl|rBXX]L0(&(\u000B\u0006\u001E", "\r\u008D\u0087fÒnèä");
		private static readonly string Key015 = Unscramble("", "");
		private static readonly string Key016 = Unscramble("", "");
		private static readonly string Key017 = Unscramble("", "é\u00016dz\u001D5}°");
		private static readonly string Key018 = Unscramble("YBRX >64\u0002\r\u001CX\röäêàÁÃÊÇÙ°¹", "@o>;¹");
		private static readonly string Key019 = Unscramble("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õsx~`fVBFO", "\u00A0\u000C\"ß!æ@J;-^\u0089#0");
		private static readonly string Key020 = Unscramble("8=3;\u0001\u0019\u0017\u0017ãâý»ìÑÅÉÁÞ³¹¼¾\u008C\u009D\u0099\u0094\u009Frd{uPLABW7)7", "+3\u001CÍñ¬A");
		private static readonly string Key021 = Unscramble("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/x}ye]^A\\2)/89", "");
		private static readonly string Key022 = Unscramble("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,ybxf\\\\RI2? $9", "");
		private static readonly string Key023 = Unscramble("", "Fn2YA°DD\u0092");
		private static readonly string Key024 = Unscramble("\u007FdxBN@\\.$+&r\n\u0004\u0005\u001D\u0019çîñ÷ÃÇ×Âß¢©", "");
		private static readonly string Key025 = Unscramble("øýóûÁÙ××£¢½û¯\u0093\u008F\u009D\u0094cokvwOK__J'*1", "\u0013\u000C¬¼\u0006");
		/// <summary>
		/// Protected so that subclasses can reach it. It is built by the same Unscramble call as
		/// the private keys.
		/// </summary>
		protected static readonly string __xxxxxx__xx_x__x_xxx__ = Unscramble("", "\u0095Iù|Û\u000Fï");
		private static readonly string Key026 = Unscramble("", "&qjÝñ\\zq¯");
		private static readonly string Key027 = Unscramble("", "");
		private static readonly string Key028 = Unscramble("qIYQH'-9#1\u0017B\0\u0012îÿøùïÀÈÝÌ®³", "t>\u00AD¾º?Ù/ï&Ç");
		private static readonly string Key029 = Unscramble("òûõñû×ÉÝÙ¤»á·¨\u0090\u0084\u0091\u0098qa{wqMQW", "=\u00A0e?®");
		private static readonly string Key030 = Unscramble("u~v|DZJX^!8|8\u000E\u000E\u0003\u0014\u0008êåÿëïÃÈÐ", "");
		private static readonly string Key031 = Unscramble("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/{gyjE_FX#/#02\u0017\u0019\u0010\u000B\u0013ïþà", "ÔBÜ¿»´#B~o{");
		private static readonly string Key032 = Unscramble("ÒÛÕÑÛ·©½¹\u0084\u009BÁ\u0086\u008F`zz\u007FVGAWI0*11", "");
		private static readonly string Key033 = Unscramble("u~v|DZJX^!8|*\u0008\u0008\u0019\u0018\u0013çã÷ñüÇÙÝÔ¬\u00AD±£»\u0091\u0085\u009E\u009Fkg|~mQ", "¼&h¹r½Ò\u0004uÒ");
		private static readonly string Key034 = Unscramble("¢«\u0085\u0081\u008B\u0087\u0099jhwj\u000ETFZK/+3=3\0\u0002\u0006\u001AáýùáûÑÄÜÏ¦\u00A0»", "");
		private static readonly string Key035 = Unscramble("", "");
		private static readonly string Key036 = Unscramble("chDNJDX*(7*N\u0006\u0002\u0002\u001DúùâððÑÙÜÔ·®¸£±\u0097\u0080\u009A\u0094igqz{JBVL$&;", "Sv\u0088ÀåØ¢Äz2");
		private static readonly string Key037 = Unscramble("", "õçÈ³³T¶\u0097;ú¼");
		private static readonly string Key038 = Unscramble("GL *6(\u0004\u0006\u000C\u0013\u000EªåýíÅÔÇÛØª©°¬°\u0094", "");
		private static readonly string Key039 = Unscramble("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òa}wwTTG[X*)0,0\u0014", "\u000F!¹ÅÀö¤\u0006\u001AfKL,");
		private static readonly string Key040 = Unscramble("°µ«³¹\u0091\u008F\u009F\u009Bet `oFI^UO'. /\r\u0006\u001C\u0015\u001F÷ÿõõÓÆÀÂØ·", "");
		private static readonly string Key041 = Unscramble("", "Ó\"nðGG\u008CA\u0005«¨");
		private static readonly string Key042 = Unscramble("sxt~zTHZX':~$6\n\u001B\0\u0013ãäæøú×", "\u0015Ö:Ü,r");
		private static readonly string Key043 = Unscramble("ZC]Y#?15\u0001\u000C\u0003Y\ríãäîÄÐÛÅÕ¥¯½®\u0093", "");
		private static readonly string Key044 = Unscramble("jSMISO!%1<\u0013I\u0019\u0010\u0019èùåùíÒÞÛÕ¯¦¾³¿\u009C", "");
		private static readonly string Key045 = Unscramble("", "¬Xã\u0086:û¿Hë>\\");
		private static readonly string Key046 = Unscramble("}f~DLBRP&) t\u0015\t\u0008\u0006\u000Fáø÷÷ÔÆÚÜÓ\u00AD", "n\u008D\u0017ù");
		private static readonly string Key047 = Unscramble("\u007FdxBN@\\.$+&r\u0017\u000B\u0016\u0011\u001CéãäéÇÚÕÙÊ¤¸ºµ\u008F", "");
		private static readonly string Key048 = Unscramble("÷üðúÆØÔÖÜ£¾úµ\u008D\u009D\u0095\u0084\u0093cc`rMGUSJ-#&=\t\u001C\u0001\u0017\u0010áø", "xpÓÊ\u008E\u000EÏ\u000Fs/YU\\");
		private static readonly string Key049 = Unscramble("", "FyY\u0012Ë");
		private static readonly string Key050 = Unscramble("", "");
		private static readonly string Key051 = Unscramble("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u008FaijpnGO]YF", "D\u0088{\\\u0080ËÕT");
		private static readonly string Key052 = Unscramble("8=3;\u0001\u0019\u0017\u0017ãâý»îÆÚÝÙÜ£¸¦·", "g¸\u0083¤!FgS");
		private static readonly string Key053 = Unscramble("v\u007Fq}G[UY] ?}*\0\u001B\u001B\u0013\níÿúöÕÓÈÚÎ®«¥¬¶\u0088\u008A", "ë\u001C\u0096g'Uü");
		private static readonly string Key054 = Unscramble("", "\u008CöQèiF\u0014Ù");
		private static readonly string Key055 = Unscramble("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u009A\u0085\u0098fy`nNEKWI!-=+\r\u0006\u001A", "");
		private static readonly string Key056 = Unscramble("u~v|DZJX^!8|:\u0015\u0014\u001A\u001A\u0011çëåýùÉßÙÚ¶", "?~nØÜhß|þ\u0084<");
		private static readonly string Key057 = Unscramble("PUKSY1/?;:\u0015C\u0007\u0013íþàóøÑÄÆ×£¦®¿±\u0097", "=»\u00A0\u0086cu\u0092");
		private static readonly string Key058 = Unscramble("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<}EAO@P7'>.:\0\u0004\u0018\u001Eäæüóû×ØÒÈ¦\u00AD»", "");
		private static readonly string Key059 = Unscramble("öÿñýÇÛÕÙÝ\u00A0¿ý´\u008E\u009C\u008A\u0085\u0098hcysRAUS", "Ë`oê\r\u0004¿\u00AD>");
		private static readonly string Key060 = Unscramble("\u0007\u000CàêöèÄÆÌÓÎê¥½\u00AD\u0085\u0094\u008F\u0081\u0088ehztEIZSS->\"1%\u0003", "\u0002.lÚ8K9Mé");
		private static readonly string Key061 = Unscramble("FO!-7+\u0005\t\r\u0010\u000F\u00ADþù÷êÁÅÀØ\u00AD¥¥º°\u0092\u0085\u0097\u008Ej", "éÈ\u0017l¤");
		private static readonly string Key062 = Unscramble("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,g\u007Fc{VIKJ.:;\"5\u000B\u001E\u0015\u0011ôóçáðÆÙ", "");
		private static readonly string Key063 = Unscramble("", "\u0013wfp\u009B}");
		private static readonly string Key064 = Unscramble("¸½³»\u0081\u0099\u0097\u0097bm|8sK_WJ%?>:.\u0017\u0006\u0018\u0016\u0014õìúÿÏÌÞÃ×ª¢\u00A0", "Æ~\u000BxÕÕ.(n\u0098");
		private static readonly string Key065 = Unscramble("zc}yC_QU!,#y0\n\u0018\u0016\täðÿùïÐÜ×Û´¯¡\u00A0»\u008B\u009E\u0084\u008Alt", "\u001DI\u007F$À~\nÈíÒlÝSº\u00A0");
		private static readonly string Key066 = Unscramble("\u001F\u0004\u0018âîàüÎÄËÆ\u0092\u00AD¥¥½¬\u0083\u0095\u0084\u0094q~wwmEHCS+=5'?\u0002\t", "");
		private static readonly string Key067 = Unscramble("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/f`bxWNJI/5:33\u0011\u0007\u0010\u000C", "\u0093ê[ÙÁ3n1O");
		private static readonly string Key068 = Unscramble("", "\u0087Ìg\u0084Plï¯");
		private static readonly string Key069 = Unscramble("", "\u00A0ïJ\u0014F½ú\u008AL/s");
		private static readonly string Key070 = Unscramble("", "");
		private static readonly string Key071 = Unscramble("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0094m}ud{]\\\\H5  $4\u001E\u0004\u001C\ráëüàðÆÙ", "");
		private static readonly string Key072 = Unscramble("", "|\u0003ùª¨\u0094ÏQ?½Î");
		private static readonly string Key073 = Unscramble("K0,62,\0\u0002\u0010\u001Fò¦áùéÁØ×Á°¨¼¡²\u0086\u009D\u0081\u0099gbhznFKRPK.\"!<\n\u001D", "\u0006&×7\u008Cjeê");
		private static readonly string Key074 = Unscramble("\u0004\tçïõåûËÏÖÉï©¡¿°\u0085\u009F\u0097\u009Atz|yo", "¼V&;ÎËÈû\u0012\u008C{");
		private static readonly string Key075 = Unscramble("", "");
		private static readonly string Key076 = Unscramble("", "A.\u008A\u0012Ûs$\rõ\\Ö2");
		private static readonly string Key077 = Unscramble("\u009A\u0083\u009Dfb|pr@OB\u0016Q)91(\u000B\u0007\u0013\u001B\u000BáéÿûÃÍÃÙÓ¡³¢¶\u0092\u0093", "*Ç-Ëí");
		private static readonly string Key078 = Unscramble("\u008Ethr~PL^T[6b=5\u0015\r\u001C\u001F\u0013çççýÅÆÚÁÝ\u00A0¢¼½±\u0092\u009E\u009B\u0095frawmR", "");
		private static readonly string Key079 = Unscramble("èíÃËÑÉ§§³²\u00ADË\u0082\u009C\u008Egzyy}IYW_-!!=.\u0005\u0005\u0016\u0014åéúüóÍÙÞÖÚ¾½»©\u0096", "¥Ð«vù°\u0099L\u0012");
		private static readonly string Key080 = Unscramble("ñúêðøÖÎÜÚ¥´à»³\u0097\u008F\u0082\u0091ndb`xF^XLS#", "=q+§Ý\u0008¯.PWH_B\u0086");
		private static readonly string Key081 = Unscramble("r{uq{WI]Y$;a82\u0010\u000E\u0001\u0010îäâàøÆæÐÚÚª", "«ä)HXvH\u0001=");
		private static readonly string Key082 = Unscramble("V_Q]';59=\0\u001F]\u0014îüêåñÍÅÙÊ¥««¶¨\u0082\u008E\u009B\u0099cb`ahFRE", "");
		private static readonly string Key083 = Unscramble("sxt~zTHZX':~91\u0011\t\0\téçøÿþËÅ", "");
		private static readonly string Key084 = Unscramble("sxt~zTHZX':~91\u0011\t\0\u0013ïëããùÁÊÆÍ¡¤¦¸¹\u008D\u009E\u0082", "uv\u0089\u008Dê\u00ADêäÞ");
		private static readonly string Key085 = Unscramble("", "\u009BcªþâµJ/ù");
		private static readonly string Key086 = Unscramble("ùâòøÀÞÖÔ¢\u00AD¼ø³\u008B\u009F\u0097\u008Ahflzh@NPX#,\"<2\u0008\u0019", "\u001DË¡þ\néJ\u001F");
		private static readonly string Key087 = Unscramble("¾§¹\u0085\u008F\u0083\u009Dndkf2MEE]L/#77\u0017\r\u0015\u0002\u0010éåýñÄÌÂÓÓ°¢½·\u0093", "");
		private static readonly string Key088 = Unscramble("5>6<\u0004\u001A\n\u0018\u001Eáø¼÷ÏÓËÆÓ³¯¿¹«\u0092\u008C\u0097\u0093no\u007FllICWW+*;", "Y±¢\u0097Oµ»[r");
		private static readonly string Key089 = Unscramble("ajz@HF^,*5$p\u000B\u0003\u0007\u001FòçúâñÍÅ×Û²¦§»°\u008A\u0084\u009A\u008B", "");
		private static readonly string Key090 = Unscramble("I2\"(0.\u0006\u0004\u0012\u001D\u000C¨ãûïÇÚÅÙÚ\u00A0¾¿³\u008F\u008D\u0081\u0099\u0093g~rsODFXV7", "");
		private static readonly string Key091 = Unscramble("", "");
		private static readonly string Key092 = Unscramble("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒtywoEIZZN3\"067\u0003\u000C\u0010\u001Eð", "ebX\u008F\u0002");
		private static readonly string Key093 = Unscramble("", "\u009B\u0011Íïb5Æ");
		private static readonly string Key094 = Unscramble("", "½<O#");
		private static readonly string Key095 = Unscramble("", "ÄÛ/\u009BÑi\u0012Ï");
		private static readonly string Key096 = Unscramble("", "«\u0096ÎÍ_B!");
		private static readonly string Key097 = Unscramble("", "");
		private static readonly string Key098 = Unscramble("chDNJDX*(7*N\u0012\u001D\u0010\tíîôêìÅÂÆÞ¤¦¢¾ª\u0084\u0080\u009A\u0099q}qp", "Áì,8\u0092;÷¶æ");
		private static readonly string Key099 = Unscramble("êÓÍÉÓÏ¡¥±¼\u0093É\u009D\u009D\u0093sg{wKSOG[&>!7/\u0013\u001D\u0003\u0012ìíÿà", "");
		private static readonly string Key100 = Unscramble("diGOUE[+/6)O\u001A\n\u0005\tëù÷÷ÏÓËÆß¶¸¢·\u00AD\u0087\u0083\u0090\u0088`x~ts", "-\u000C÷âó\u0006×H²¶");
		private static readonly string Key101 = Unscramble("¸½³»\u0081\u0099\u0097\u0097bm|8uMLZU) &!0\n\u0004\u0014\u000B\u0010èåûíÇÛ", "Ûx\u0091â\u001Bë");
		private static readonly string Key102 = Unscramble("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,g\u007Fc{V@RC.=;", "²9Ä\u0004²\"ÃÖ\u0081");
		private static readonly string Key103 = Unscramble("", "µ¡\u0015h\u008A-Ñð");
		private static readonly string Key104 = Unscramble("\u0008\rãëñéÇÇÓÒÍë\u00AD¦®\u008E\u0098\u0083\u0097\u0084hiws@", "é+#@¢\u009B<ne<ÓQÆ:");
		private static readonly string Key105 = Unscramble("³¸´¾º\u0094\u0088\u009A\u0098fy?|pSOX^!%945\u0008\r\u000B\u0013ìáõóîÔÇ×Á", "Ù>ÔÖ");
		private static readonly string Key106 = Unscramble("\u0089smisoAEQ\\3i+8=\n\u0006\u0010\u0016\u001BöåûõÇÇÅÚÜ\u00A0¾¡¿\u0082\u0087\u0088\u0098\u0094qe|t", "");
		private static readonly string Key107 = Unscramble("ÙÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ\u0094k\u007FvhUDFXV1;=7\u0005\u001F\u001A\u0007\u001DàþòðöÊÉÀÓ\u00AD¼·¿ª", "\u0093ô@à!5\u0088s");
		private static readonly string Key108 = Unscramble("ùâòøÀÞÖÔ¢\u00AD¼øµ\u008D\u008F\u0097\u0089saywiAISZ++';7\u0010", "ÒOùm\u0018³");

		/// <summary>
		/// Static and writable. Setup reads it once per call as the starting value for Key008, so
		/// it must be set before setup runs to have any effect there. Being a bool, later changes
		/// do not touch a value already passed on.
		/// </summary>
		public static bool _x_x_x____xx__xx_xx_xx_x = false;

		/// <summary>
		/// Plain keyed flags that setup starts at true (Key104, Key103).
		/// </summary>
		public bool _x__xx___x_x__x_xx__x___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key104); } set { ___x___x_xxx_x_x___xxx(Key104, value);	}}
		public bool _______x_x____x________x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key103); } set { ___x___x_xxx_x_x___xxx(Key103, value);	}}
		/// <summary>
		/// Float setting under Key097; setup starts it at 1.2.
		/// </summary>
		public float _x__x__xxxx_xx__x_xxxxxx { get { return _x_x_x__x_xx______xxx_xx<float>(Key097); } set { ___x___x_xxx_x_x___xxx(Key097, value);	}}
		/// <summary>
		/// Ixlerio enum setting under Key102; setup starts it at Team.
		/// </summary>
		public Ixlerio._xxxx__x_x_x_x____x_xxx_ _xx_xxxx_x_x_x_________ { get { return _x_x_x__x_xx______xxx_xx<Ixlerio._xxxx__x_x_x_x____x_xxx_>(Key102); } set { ___x___x_xxx_x_x___xxx(Key102, value);	}}
		/// <summary>
		/// Mirrored setting. Like every other setter in this block that assigns an EditorOptions
		/// static, it writes the keyed value first and the static second. Setup starts Key098 at
		/// false.
		/// </summary>
		public bool __xx__x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key098); } set { ___x___x_xxx_x_x___xxx(Key098, value); Ixlerio.EditorOptions._x__xx____x_x_xx_x___x__ = value; }}
		/// <summary>
		/// Mirrored like the property above, under Key099. Setup starts it at true.
		/// </summary>
		public bool __xxxxxx__xx__xx____xx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key099); } set { ___x___x_xxx_x_x___xxx(Key099, value); Ixlerio.EditorOptions._xx______xx______xxxx___ = value; }}
		public bool __xxx__xx__x__xx__xx__x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key100); } set { ___x___x_xxx_x_x___xxx(Key100, value);	}}
		public bool ____xx__x_xxxxxx__x_xxxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key101); } set { ___x___x_xxx_x_x___xxx(Key101, value); Ixlerio.EditorOptions._x_x___xxx_x_x__x_xx_x_ = value; }}
		/// <summary>
		/// Mirrored under Key093. Setup copies its stored value into the same static after the
		/// starting values are in place.
		/// </summary>
		public bool ___xx_x_xxx_x__x__xxx___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key093); } set { ___x___x_xxx_x_x___xxx(Key093, value); Ixlerio.EditorOptions.____x_______xx__xxx_x_xx = value; }}
		public bool _xxxx_x__x________x__xx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key106); } set { ___x___x_xxx_x_x___xxx(Key106, value); Ixlerio.EditorOptions.___xxxx_xx_____xxx__x_x_ = value; }}
		public bool __x_xxx_xxxx__x___x_xxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key107); } set { ___x___x_xxx_x_x___xxx(Key107, value);	}}
		public bool _xxxx_xx__x_xx__x__xxx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key108); } set { ___x___x_xxx_x_x___xxx(Key108, value);	}}
		public bool _x____xxx_x___x_x_x__x__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key094); } set { ___x___x_xxx_x_x___xxx(Key094, value);	}}
		/// <summary>
		/// Enum setting under Key083. Setup gives it a named member of the same enum as its
		/// starting value.
		/// </summary>
		public ___x_____x___x__x_xx_x_ ____xxx_x__xx_x_xx_x_x_ { get { return _x_x_x__x_xx______xxx_xx<___x_____x___x__x_xx_x_>(Key083); } set { ___x___x_xxx_x_x___xxx(Key083, value);	}}
		public bool __x____xx_xx__x__x_xxxx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key095); } set { ___x___x_xxx_x_x___xxx(Key095, value);	}}
		public bool __xx_x__x__xxx__xxxx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key096); } set { ___x___x_xxx_x_x___xxx(Key096, value);	}}
		public bool _xxx__xxxx__xxx__x__x___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key080); } set { ___x___x_xxx_x_x___xxx(Key080, value);	}}
		public bool _____xxxxx_xx_x__xxxxx_x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key081); } set { ___x___x_xxx_x_x___xxx(Key081, value);	}}
		public bool ___xx_xxxx_xx__xx____xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key082); } set { ___x___x_xxx_x_x___xxx(Key082, value);	}}
		public bool _x_x____x__xxxx_x_xxx_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key084); } set { ___x___x_xxx_x_x___xxx(Key084, value);	}}
		public bool _xxx___xx___x_xxxx_x__x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key085); } set { ___x___x_xxx_x_x___xxx(Key085, value);	}}
		public bool ___xxxxxxxx__x_xxxx_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key086); } set { ___x___x_xxx_x_x___xxx(Key086, value);	}}
		public bool _x___xx_x_____x_x_x_x___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key087); } set { ___x___x_xxx_x_x___xxx(Key087, value);	}}
		public bool _xx_x___xx__x_xxx_xx__x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key088); } set { ___x___x_xxx_x_x___xxx(Key088, value);	}}
		/// <summary>
		/// Mirrored under Key089, which setup starts at false. Setup's closing copy reads this
		/// property, so EditorOptions agrees with the key from the start.
		/// </summary>
		public bool _________xx_______x_x_x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key089); } set { ___x___x_xxx_x_x___xxx(Key089, value); Ixlerio.EditorOptions._xxx__xxxxxxxx_xxxxxx_x = value; }}
		public bool ___x__x_xx__xxx__xx_x_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key090); } set { ___x___x_xxx_x_x___xxx(Key090, value); Ixlerio.EditorOptions._x__xx_xx___x______x_x_ = value; }}
		public bool __x_xxxx__x___x_xxxxx___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key076); } set { ___x___x_xxx_x_x___xxx(Key076, value);	}}
		public bool ___xxxxx_xx____x_xx_x_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key077); } set { ___x___x_xxx_x_x___xxx(Key077, value);	}}
		public bool _x__x__x_xx__xx__xx_xx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key078); } set { ___x___x_xxx_x_x___xxx(Key078, value);	}}
		public bool _xxx_xx________xxxx_x_x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key079); } set { ___x___x_xxx_x_x___xxx(Key079, value);	}}
		public bool __xxx___x_____xxxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key091); } set { ___x___x_xxx_x_x___xxx(Key091, value); Ixlerio.EditorOptions._xx____xx_xx_x__x____xxx = value; }}
		public bool _xx__x___xx_xx__x_xx___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key092); } set { ___x___x_xxx_x_x___xxx(Key092, value); Ixlerio.EditorOptions.___x__x_____x__x_xxx____ = value; }}
		/// <summary>
		/// Float mirrored into EditorOptions. Setup passes 1.6 as its starting value, then copies
		/// whatever this getter returns into the static.
		/// </summary>
		public float _x___xx__x___x_xx___x___ { get { return _x_x_x__x_xx______xxx_xx<float>(Key059); } set { ___x___x_xxx_x_x___xxx(Key059, value); Ixlerio.EditorOptions._xx_x__xx_xxxx_xx_xxx___ = value; }}
		/// <summary>
		/// Numeric settings with starting values of 80 (int, Key060) and 5.0 (double, Key061).
		/// </summary>
		public int __x___x_x_x_x____x_x_x_ { get { return _x_x_x__x_xx______xxx_xx<int>(Key060); } set { ___x___x_xxx_x_x___xxx(Key060, value);	}}
		public double __x_xx_x_xx__x_xxxxx__x { get { return _x_x_x__x_xx______xxx_xx<double>(Key061); } set { ___x___x_xxx_x_x___xxx(Key061, value);	}}
		public bool __xxx_xxx_xx_____x___x_x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key062); } set { ___x___x_xxx_x_x___xxx(Key062, value);	}}
		public bool _xx____x_x_xxx_x_xx__xx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key063); } set { ___x___x_xxx_x_x___xxx(Key063, value);	}}
		public bool _xx__xxx__xxxxx_xx___x_x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key064); } set { ___x___x_xxx_x_x___xxx(Key064, value);	}}
		public bool ___xxx______x_xxx_xxx__x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key065); } set { ___x___x_xxx_x_x___xxx(Key065, value);	}}
		public bool __x_xx_x_____xx_xxx_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key066); } set { ___x___x_xxx_x_x___xxx(Key066, value);	}}
		/// <summary>
		/// Stored and read back as an int, then cast to the enum. C# enum casts do not check the
		/// range, so any stored integer comes back, even one with no named member.
		/// </summary>
		public Ixlerio._x_xxx_x__x_xxx__xx_x_ ___xx_xx___x____x_x____x { get { return (Ixlerio._x_xxx_x__x_xxx__xx_x_)_x_x_x__x_xx______xxx_xx<int>(Key067); } set { ___x___x_xxx_x_x___xxx(Key067, value);	}}
		/// <summary>
		/// Int setting under Key068; setup starts it at 75.
		/// </summary>
		public int _x_x__xxx__x___xx__xxx_ { get { return _x_x_x__x_xx______xxx_xx<int>(Key068); } set { ___x___x_xxx_x_x___xxx(Key068, value);	}}
		public bool _x_xx___xx_x_xx_x_x___x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key069); } set { ___x___x_xxx_x_x___xxx(Key069, value);	}}
		public bool _x__x_x__________xxxxx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key070); } set { ___x___x_xxx_x_x___xxx(Key070, value);	}}
		public bool _x_x_x_xxxx____xxx_x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key071); } set { ___x___x_xxx_x_x___xxx(Key071, value);	}}
		public bool __x_x_xxx___x_xxx_xx_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key072); } set { ___x___x_xxx_x_x___xxx(Key072, value);	}}
		public bool _x____xx__x_xxxx_x_xx_x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key073); } set { ___x___x_xxx_x_x___xxx(Key073, value);	}}
		/// <summary>
		/// One setting drives two EditorOptions statics. Both get the same value here, and both are
		/// copied from this property at the end of setup.
		/// </summary>
		public bool _x_x___xxx_xx__xx_______ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key074); } set { ___x___x_xxx_x_x___xxx(Key074, value); Ixlerio.EditorOptions._xxxxx_xx_x_x_x_xxxx_xxx = value; Ixlerio.EditorOptions._x_x__x___xxx____x__xx = value; }}
		public bool _xx__xxx___x___x___x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key075); } set { ___x___x_xxx_x_x___xxx(Key075, value); Ixlerio.EditorOptions.____x__x_xx____xxx___xxx = value; }}
		public bool _xxx_xxx__x_xxx_xx__xxx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key028); } set { ___x___x_xxx_x_x___xxx(Key028, value);	}}
		/// <summary>
		/// String setting whose starting value in setup is null, so callers must allow a null
		/// result.
		/// </summary>
		public string _xxx___xxxxx_xx_x______ { get { return _x_x_x__x_xx______xxx_xx<string>(Key058); } set { ___x___x_xxx_x_x___xxx(Key058, value);	}}
		public bool __xxxxxx_xx__x_xxx__x_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key057); } set { ___x___x_xxx_x_x___xxx(Key057, value);	}}
		public bool _x_x_xxx_x_______xx_xxx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key053); } set { ___x___x_xxx_x_x___xxx(Key053, value);	}}
		public bool _x__xxxxx_x___x_x_____xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key054); } set { ___x___x_xxx_x_x___xxx(Key054, value);	}}
		public bool ___xxx__x____x__x__xx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key055); } set { ___x___x_xxx_x_x___xxx(Key055, value);	}}
		/// <summary>
		/// String setting under Key056; setup gives it a starting value built by Unscramble.
		/// </summary>
		public string ___xxx_x__xx_xx_____x { get { return _x_x_x__x_xx______xxx_xx<string>(Key056); } set { ___x___x_xxx_x_x___xxx(Key056, value);	}}
		/// <summary>
		/// Mirrored under Key052, which setup starts at true before copying it into EditorOptions.
		/// </summary>
		public bool _x_x__xxxxx_x__xx_xx_xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key052); } set { ___x___x_xxx_x_x___xxx(Key052, value); Ixlerio.EditorOptions._x_xx__xx_x____x_x_x_xxx = value; }}
		public bool __xxxx_______xxx__xxxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key031); } set { ___x___x_xxx_x_x___xxx(Key031, value);	}}
		public bool __xx_x_x___x_xxx____xx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key032); } set { ___x___x_xxx_x_x___xxx(Key032, value);	}}
		public bool ___xx____x_xx_x___x__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key033); } set { ___x___x_xxx_x_x___xxx(Key033, value);	}}
		public bool __xx_x_x_xx_xxx_x___xx__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key029); } set { ___x___x_xxx_x_x___xxx(Key029, value);	}}
		public bool ___x_xx_xxxxx__x_x___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key003); } set { ___x___x_xxx_x_x___xxx(Key003, value);	}}
		public bool ___x_x__x_xxx_xxx_xxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key023); } set { ___x___x_xxx_x_x___xxx(Key023, value);	}}
		/// <summary>
		/// Float settings started at 0.5 (Key030), 0.0 (Key037) and 16.0 (Key001).
		/// </summary>
		public float _xx_x_xx_xxxxx____x___x_ { get { return _x_x_x__x_xx______xxx_xx<float>(Key030); } set { ___x___x_xxx_x_x___xxx(Key030, value);	}}
		public float __xx_____x___xx___x_xxx_ { get { return _x_x_x__x_xx______xxx_xx<float>(Key037); } set { ___x___x_xxx_x_x___xxx(Key037, value);	}}
		public float _xx__xxxx__________xx___ { get { return _x_x_x__x_xx______xxx_xx<float>(Key001); } set { ___x___x_xxx_x_x___xxx(Key001, value);	}}
		/// <summary>
		/// Double setting started at 0.78.
		/// </summary>
		public double _xx__x__x_x___xxxxx_xxx_ { get { return _x_x_x__x_xx______xxx_xx<double>(Key002); } set { ___x___x_xxx_x_x___xxx(Key002, value);	}}
		/// <summary>
		/// Int setting under Key012, started at 0.
		/// </summary>
		public int _xx_x_xx___x__x______x { get { return _x_x_x__x_xx______xxx_xx<int>(Key012); } set { ___x___x_xxx_x_x___xxx(Key012, value);	}}
		public bool _xxxxxxxxx___xx_x_xx_x__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key035); } set { ___x___x_xxx_x_x___xxx(Key035, value);	}}
		public bool _x__xx__x______xx_xx_x__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key036); } set { ___x___x_xxx_x_x___xxx(Key036, value);	}}
		public bool __xx_xxxxx__xxxxxx_x__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key038); } set { ___x___x_xxx_x_x___xxx(Key038, value);	}}
		public bool __xx_xxxx_____x__xxx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key039); } set { ___x___x_xxx_x_x___xxx(Key039, value);	}}
		public bool ____x_x__xxx___x__xxx_x_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key040); } set { ___x___x_xxx_x_x___xxx(Key040, value);	}}
		public bool _xx__xx_x_x_x_x__xx__xx_ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key042); } set { ___x___x_xxx_x_x___xxx(Key042, value);	}}
		/// <summary>
		/// Cached flag. The getter returns the field, not the keyed value, so a change to Key043
		/// made any other way is not seen until setup reloads the field. The setter updates the
		/// field before writing the key.
		/// </summary>
		public bool __xx__xxxxx_x__x_xxx_xx_ { get { return _cachedFlag; } set { _cachedFlag = value; ___x___x_xxx_x_x___xxx(Key043, value); }}
		public bool _xxxx___xx____x___ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key044); } set { ___x___x_xxx_x_x___xxx(Key044, value);	}}
		/// <summary>
		/// Same cached pattern for an enum under Key045. Setup gives the key a named starting
		/// member and then reads it back into _cachedModeA.
		/// </summary>
		public _x___xx_xx__xxx__xx__xx __xx_x_xx__xx____xx_x_ { get { return _cachedModeA; } set { _cachedModeA = value; ___x___x_xxx_x_x___xxx(Key045, value); }}
		public _xx_xxx_x__xxx__x_x_xxx _xx_xx____xx____xxx_x_ { get { return _cachedKindA; } set { _cachedKindA = value; ___x___x_xxx_x_x___xxx(Key046, value); }}
		/// <summary>
		/// Cached under Key048 through _cachedModeB. Setup starts it at a named member of its enum.
		/// </summary>
		public __xx__x_xxx___xxxxxxx_x _x___xxx_x_xx__x_xxxx___ { get { return _cachedModeB; } set { _cachedModeB = value; ___x___x_xxx_x_x___xxx(Key048, value); }}
		/// <summary>
		/// Cached and mirrored. The setter updates the field, then the key, then the EditorOptions
		/// static. Setup starts the key at the type's default value.
		/// </summary>
		public Ixlerio._xxxxxx_x_xx_xxxxx_xx__ _x_x_x_xxxxxxxx_____xx__ { get { return _cachedIxlerioValue; } set { _cachedIxlerioValue = value; ___x___x_xxx_x_x___xxx(Key049, value); Ixlerio.EditorOptions._xx_x___xxxxxxx_xxxx_xxx = value; }}
		/// <summary>
		/// Shares its enum type with the Key046 property but has its own field and key (Key047), so
		/// the two settings change independently.
		/// </summary>
		public _xx_xxx_x__xxx__x_x_xxx _x___x__x_____x__xx__xx_ { get { return _cachedKindB; } set { _cachedKindB = value; ___x___x_xxx_x_x___xxx(Key047, value); }}
		public bool ___xxxx__xx_xxxxxxx__x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key050); } set { ___x___x_xxx_x_x___xxx(Key050, value);	}}
		/// <summary>
		/// Int setting under Key051, started at 0.
		/// </summary>
		public int _xx_x_xx__xxx_x__xxx_xxx { get { return _x_x_x__x_xx______xxx_xx<int>(Key051); } set { ___x___x_xxx_x_x___xxx(Key051, value);	}}
		public bool __xxxx_xx_____xxxxx__x__ { get { return _x_x_x__x_xx______xxx_xx<bool>(Key027); } set { ___x___x_xxx_x_x___xxx(Key027, value);	}}
		/// <summary>
		/// Cached like the others, under Key034. Setup starts the key at false and then loads
		/// _cachedFlagB from it.
		/// </summary>
		public bool _x_xxxx__xx_xx_xx__xx { get { return _cachedFlagB; } set { _cachedFlagB = value; ___x___x_xxx_x_x___xxx(Key034, value); }}
		/// <summary>
		/// String settings from here on are all given null as their starting value in setup.
		/// </summary>
		public string ____x____xxxxx_xxxx_x___ { get { return _x_x_x__x_xx______xxx_xx<string>(Key015); } set { ___x___x_xxx_x_x___xxx(Key015, value);	}}
		public string ________x_x___xx___xxxx { get { return _x_x_x__x_xx______xxx_xx<string>(Key016); } set { ___x___x_xxx_x_x___xxx(Key016, value);	}}
		/// <summary>
		/// Flags under Key017 and Key020, both started at false.
		/// </summary>
		public bool _xx___x_xx___x_x_xxxxx { get { return _x_x_x__x_xx______xxx_xx<bool>(Key017); } set { ___x___x_xxx_x_x___xxx(Key017, value);	}}
		public string _____x__xx_xxxx__ { get { return _x_x_x__x_xx______xxx_xx<string>(Key018); } set { ___x___x_xxx_x_x___xxx(Key018, value);	}}
		public string _x___xx__xx_____xx_xx_x { get { return _x_x_x__x_xx______xxx_xx<string>(Key019); } set { ___x___x_xxx_x_x___xxx(Key019, value);	}}
		public bool __xx_x_______x___x { get { return _x_x_x__x_xx______xxx_xx<bool>(Key020); } set { ___x___x_xxx_x_x___xxx(Key020, value);	}}
		public string ____xxxx____xx_x____xx_x { get { return _x_x_x__x_xx______xxx_xx<string>(Key021); } set { ___x___x_xxx_x_x___xxx(Key021, value);	}}
		public string ___xxxx_xx_x__x____xx_x { get { return _x_x_x__x_xx______xxx_xx<string>(Key022); } set { ___x___x_xxx_x_x___xxx(Key022, value);	}}

		/// <summary>
		/// Passes the connection manager to the base constructor and does nothing else.
		/// </summary>
		public _x_x__x_xx_xxx__xxxxxxxx(IClientDataConnectionManager connectionManager) : base(connectionManager) { }

		/// <summary>
		/// Runs in three phases, in this order. It pairs every property key with a starting value,
		/// reloads the cached fields from their keys, and copies stored values into
		/// Ixlerio.EditorOptions. The later phases read keys only after the first phase has handled
		/// them. Several keys' values come from outside this class.
		/// </summary>
		protected override void __xxxxxxxx_x_x___x_x__() {
			// Strings go through ___x_xxx___x___x_x__x; every other type goes through
			// _x__x__xx_xxxx__xxxx_x_. Each call takes the key and a starting value of that type.
			_x__x__xx_xxxx__xxxx_x_<bool>(Key029, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key003, false);
			_x__x__xx_xxxx__xxxx_x_<int>(Key051, 0);
			_x__x__xx_xxxx__xxxx_x_<float>(Key030, 0.5f);
			_x__x__xx_xxxx__xxxx_x_<float>(Key001, 16.0f);
			_x__x__xx_xxxx__xxxx_x_<double>(Key002, 0.78d);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key031, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key032, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key033, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key023, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key007, true);
			// Takes its value from the static flag declared below the key table, not from a
			// literal, so it reflects that flag at the moment setup runs.
			_x__x__xx_xxxx__xxxx_x_<bool>(Key008, _x_x_x____xx__xx_xx_xx_x);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key009, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key010, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key035, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key036, true);
			_x__x__xx_xxxx__xxxx_x_<float>(Key037, 0.0f);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key038, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key039, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key040, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key041, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key042, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key043, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key044, false);
			_x__x__xx_xxxx__xxxx_x_<__xx__x_xxx___xxxxxxx_x>(Key048, __xx__x_xxx___xxxxxxx_x._x___x__xx_x_x__xx__xx);
			// default(...) supplies the zero value of the Ixlerio type. The cached field and the
			// EditorOptions static are later loaded from this key.
			_x__x__xx_xxxx__xxxx_x_<Ixlerio._xxxxxx_x_xx_xxxxx_xx__>(Key049, default(Ixlerio._xxxxxx_x_xx_xxxxx_xx__));
			_x__x__xx_xxxx__xxxx_x_<_x___xx_xx__xxx__xx__xx>(Key045, _x___xx_xx__xxx__xx__xx.___x_____xxxxx__x_xxxxx_);
			_x__x__xx_xxxx__xxxx_x_<_xx_xxx_x__xxx__x_x_xxx>(Key046, _xx_xxx_x__xxx__x_x_xxx.__xxxxxxx_xxx_xxx____xx_);
			_x__x__xx_xxxx__xxxx_x_<_xx_xxx_x__xxx__x_x_xxx>(Key047, _xx_xxx_x__xxx__x_x_xxx._xxx___x_xx____xx_x_x);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key050, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key027, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key034, false);
			// Takes a constant from another WelreLio class. The next line takes element 0 of an
			// Ixlerio array, so that array must hold at least one element when setup runs.
			___x_xxx___x___x_x__x<string>(Key024, WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___._xx_xxx___x____xx___x_);
			___x_xxx___x___x_x__x<string>(Key025, Ixlerio.___x_x_x_xxxx_____xxxxxx.___xxxxxx_____xxx__x__[0]);
			// Enum starting value given with its full type path, matching the property's declared
			// type.
			_x__x__xx_xxxx__xxxx_x_<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__>(Key026, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__.FrontFix);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key052, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key053, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key054, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key055, false);
			___x_xxx___x___x_x__x<string>(Key056, Unscramble("", ""));
			_x__x__xx_xxxx__xxxx_x_<bool>(Key057, true);
			// null is the starting value for Key058, as it is for several string keys near the end
			// of this method.
			___x_xxx___x___x_x__x<string>(Key058, null);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key028, true);
			_x__x__xx_xxxx__xxxx_x_<___x_____x___x__x_xx_x_>(Key083, ___x_____x___x__x_xx_x_._x_x_xxx__xxx_xx_xxx___x);
			_x__x__xx_xxxx__xxxx_x_<float>(Key097, 1.2f);
			_x__x__xx_xxxx__xxxx_x_<float>(Key059, 1.6f);
			_x__x__xx_xxxx__xxxx_x_<int>(Key060, 80);
			_x__x__xx_xxxx__xxxx_x_<double>(Key061, 5.0d);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key062, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key063, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key064, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key065, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key066, false);
			// Passed as the enum type, while the matching property reads this key back as an int
			// and casts it.
			_x__x__xx_xxxx__xxxx_x_<Ixlerio._x_xxx_x__x_xxx__xx_x_>(Key067, Ixlerio._x_xxx_x__x_xxx__xx_x_.One);
			_x__x__xx_xxxx__xxxx_x_<int>(Key068, 75);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key069, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key070, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key071, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key072, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key073, false);
			// Starting value for the Ixlerio enum behind Key102.
			_x__x__xx_xxxx__xxxx_x_<Ixlerio._xxxx__x_x_x_x____x_xxx_>(Key102, Ixlerio._xxxx__x_x_x_x____x_xxx_.Team);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key074, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key098, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key099, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key100, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key075, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key101, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key095, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key096, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key080, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key081, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key082, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key084, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key085, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key086, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key087, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key088, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key089, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key090, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key076, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key077, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key078, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key079, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key091, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key092, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key093, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key094, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key103, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key104, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key105, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key106, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key107, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key108, true);
			// The starting text for Key014, and for Key013 below, is produced by Unscramble, like
			// the keys themselves.
			___x_xxx___x___x_x__x<string>(Key014, Unscramble("\u0086\u0093ôåâ÷Ð", ""));
			_x__x__xx_xxxx__xxxx_x_<int>(Key012, 0);
			// Key011 starts at 0, the same value the timed flag's setter writes when switched off
			// without a start stamp.
			_x__x__xx_xxxx__xxxx_x_<int>(Key011, 0);
			___x_xxx___x___x_x__x<string>(Key013, Unscramble("Î(=:+\u000C\u0019", "ËuöÆ\u001F "));
			// The timed flag's key is written directly, so its property setter and clock are not
			// touched and _activeSinceUtc stays null.
			_x__x__xx_xxxx__xxxx_x_<bool>(Key004, false);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key005, true);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key006, true);
			// The remaining string keys all take null, so the string getters backed by them may
			// return null.
			___x_xxx___x___x_x__x<string>(Key015, null);
			___x_xxx___x___x_x__x<string>(Key016, null);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key017, false);
			___x_xxx___x___x_x__x<string>(Key018, null);
			___x_xxx___x___x_x__x<string>(Key019, null);
			_x__x__xx_xxxx__xxxx_x_<bool>(Key020, false);
			___x_xxx___x___x_x__x<string>(Key021, null);
			___x_xxx___x___x_x__x<string>(Key022, null);

			// Loads the in-memory copies only after every starting value has been passed on. Their
			// properties never read the keys themselves, so this is the point where those fields
			// pick up stored values.
			_cachedFlag = _x_x_x__x_xx______xxx_xx<bool>(Key043);
			_cachedModeA = _x_x_x__x_xx______xxx_xx<_x___xx_xx__xxx__xx__xx>(Key045);
			_cachedKindA = _x_x_x__x_xx______xxx_xx<_xx_xxx_x__xxx__x_x_xxx>(Key046);
			_cachedKindB = _x_x_x__x_xx______xxx_xx<_xx_xxx_x__xxx__x_x_xxx>(Key047);
			_cachedFlagB = _x_x_x__x_xx______xxx_xx<bool>(Key034);
			_cachedModeB = _x_x_x__x_xx______xxx_xx<__xx__x_xxx___xxxxxxx_x>(Key048);
			_cachedIxlerioValue = _x_x_x__x_xx______xxx_xx<Ixlerio._xxxxxx_x_xx_xxxxx_xx__>(Key049);

			// Puts stored settings into EditorOptions in one place so the editor starts out
			// matching them; the mirrored setters keep them matched afterwards. Apart from the two
			// statics given fixed values, each line reads the property whose setter assigns the
			// same static.
			Ixlerio.EditorOptions._xx_x__xx_xxxx_xx_xxx___ = _x___xx__x___x_xx___x___;
			// Both statics come from the single property backed by Key074, matching what its
			// setter does.
			Ixlerio.EditorOptions._xxxxx_xx_x_x_x_xxxx_xxx = _x_x___xxx_xx__xx_______;
			Ixlerio.EditorOptions._x_x__x___xxx____x__xx = _x_x___xxx_xx__xx_______;
			Ixlerio.EditorOptions.____x__x_xx____xxx___xxx = _xx__xxx___x___x___x;
			Ixlerio.EditorOptions._x_x___xxx_x_x__x_xx_x_ = ____xx__x_xxxxxx__x_xxxx;
			Ixlerio.EditorOptions._xx____xx_xx_x__x____xxx = __xxx___x_____xxxx;
			Ixlerio.EditorOptions.___x__x_____x__x_xxx____ = _xx__x___xx_xx__x_xx___;
			Ixlerio.EditorOptions._x_xx__xx_x____x_x_x_xxx = _x_x__xxxxx_x__xx_xx_xx;
			// These two statics get fixed values here (true, and false a little further down), and
			// no setter in this class assigns either of them.
			Ixlerio.EditorOptions._xxxxx__x__xxx_xxx_x___x = true;
			Ixlerio.EditorOptions.___xxxx_xx_____xxx__x_x_ = _xxxx_x__x________x__xx_;
			Ixlerio.EditorOptions.___xx__x____x___xxxxx_ = false;
			Ixlerio.EditorOptions.____x_______xx__xxx_x_xx = ___xx_x_xxx_x__x__xxx___;
			Ixlerio.EditorOptions._xxx__xxxxxxxx_xxxxxx_x = _________xx_______x_x_x_;
			Ixlerio.EditorOptions._x__xx_xx___x______x_x_ = ___x__x_xx__xxx__xx_x_xx;
			// Copied from the property backed by Key098, which setup started at false.
			Ixlerio.EditorOptions._x__xx____x_x_xx_x___x__ = __xx__x_;
			// Copied from the string property backed by Key024, whose starting value came from the
			// WelreLio constant above.
			Ixlerio.EditorOptions._x_x___xxx_xxxxxx_x__x__ = _x___xxx_xxxxxx_xx_x___x;
			// The cached field was loaded just above, so this read returns the value held under
			// Key049.
			Ixlerio.EditorOptions._xx_x___xxxxxxx_xxxx_xxx = _x_x_x_xxxxxxxx_____xx__;
		}
	}
}
