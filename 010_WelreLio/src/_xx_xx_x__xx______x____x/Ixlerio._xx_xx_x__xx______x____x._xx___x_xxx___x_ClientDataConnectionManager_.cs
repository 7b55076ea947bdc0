/*
 * Exposes a large set of typed client settings, each bound to a string key that is computed once,
 * when the type is initialized, by running an embedded character sequence through Unscramble. Most
 * properties are thin pairs: the getter hands its key to the base class's generic method
 * _____x____x___xx_x___x<T>, and the setter passes the key and the new value to
 * __xx_xxx_xx_x_x_xx___x. A few properties also keep a private field copy of their value, and
 * several setters copy the new value into static fields of Ixlerio._x_x_____xx__xx_x____x_x so
 * other code can read it without this instance. The override _xxx__xxxxx_x_x_xx__ first registers
 * the defaults, then loads the field copies and republishes the static mirrors, so those copies
 * and mirrors hold stored values only after it has run. TimerRunning also turns each start/stop
 * transition into a whole-second count stored under TimerElapsedSecondsKey.
 */
using System;
#pragma warning disable CS0436


namespace WelreLio._xx_xx_x__xx______x____x {
	/// <summary>
	/// Client preference store: typed accessors over the settings connection, their defaults, and the values mirrored into shared static state.
	/// </summary>
	public class ClientSettings : __xxxx_xxxxxx____x_xx__x {
		/// <summary>
		/// Start instant of the current timing run, kept only in memory on this instance and never
		/// persisted. It is set when TimerRunning is switched on and cleared when it is switched
		/// off, so a fresh instance starts with null even if the stored running flag is true.
		/// </summary>
		private DateTime? timerStart;
		/// <summary>
		/// Field copies for the cached properties (Option86, 88, 89, 90, 91, 92 and 96). Their
		/// getters return these fields directly instead of asking the base class, so until the
		/// loading step of _xxx__xxxxx_x_x_xx__ assigns them they hold the language default (false,
		/// or the enum's zero value).
		/// </summary>
		private bool option86;
		private _x__x_x__xx___xx_x___x option88;
		private _xxx_xx_____x______xx_x_ option89;
		private __x_x__x_x_x_xxxxxxx___x option90;
		private Ixlerio._____x_x____x_x__x_x__ option91;
		private _xxx_xx_____x______xx_x_ option92;
		private bool option96;

		/// <summary>
		/// Read only once, when _xxx__xxxxx_x_x_xx__ registers the default for Option05Key, so it
		/// must be assigned before that method runs to have any effect; later changes do not alter
		/// a default that is already registered.
		/// </summary>
		public static bool Option05Default = false;

		/// <summary>
		/// All key fields are static readonly and are computed by Unscramble in textual order
		/// during static initialization, so every ClientSettings instance shares the same key
		/// strings and the decoding cost is paid once per process.
		/// </summary>
		private static readonly string ReservedKey = Unscramble("", "zeOJ\u0081^ ª´");
		private static readonly string Option78Key = Unscramble("~gyEOC]Q%('u\u000C\u0006\u0004\u0012\röåéÿ", "^ÅÙ\u0010\u001F>æ5f");
		private static readonly string Option73Key = Unscramble("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/ilbtRJF\\,&=!?\u0011\u000F\u0010\u000C\u001Aâùüô×ÎØÃ", "");
		private static readonly string TimerRunningKey = Unscramble("ÂÚÁÔÖ¥¬\u00A0²\u008D\u0087Þ\u009E\u008DtxzuKGW", "");
		private static readonly string Option03Key = Unscramble("\u0094\u008Ctg{zASGZRm9$*)\u000F\u001B\u0011\u001FïàþþóÄÀÇÓ¬\u00AD", "kE0\u0015>F\u0010");
		private static readonly string Option02Key = Unscramble("~V]XR!($>1\u000BB\u001F\u001BòüêîôÐÜÓÊ®¨¼¸½\u008F", "ø§¿¾");
		private static readonly string Option04Key = Unscramble("QGN)%0;\u0015\u0001\0\u0018SàäôðÌÂÝÐÝ±©¹½¬", "");
		private static readonly string Option05Key = Unscramble("óéÐËÇÖÝ·£¾¶ñ\u0082\u008C\u0086\u0090neu}", "æZ\u0094¼£\t\u00173");
		private static readonly string Option06Key = Unscramble("àøÿúôÇÊÆÐ¯©à´©\u0097\u0085\u0095\u0099rlczxF", "H©IFªÏÈ\u009E5");
		private static readonly string Option07Key = Unscramble("0(/\n\u0004\u0017\u001Aöàÿù°ÆÃÞÊ\u00A0«»¡´\u008A\u008F\u009D\u008Eua{zx", "cX;Z:¹ ®,");
		private static readonly string TimerElapsedSecondsKey = Unscramble("\u0097\u008Du`zy@\\FYSj'3*\u0014\u0015\u001B\u001B\u0008êçôëúÅÂÚß±", "³ÆÐ«\u0019ãì");
		private static readonly string Option79Key = Unscramble("ÍÃÊ\u00AD¡¬·©\u008D\u0084\u009C×rkgspE]WK3.!;", "1\u0091M\u009CH¡");
		private static readonly string Option10Key = Unscramble("", "×\\\u008C\"ÞîÔ");
		private static readonly string Option09Key = Unscramble("êÓÍÉÓÏ¡¥±¼\u0093É\u008C\u0080\u0092`gw}BN@TN*/\".:\u0014\u001E\u001D\u0014ì", "\u0014>yÎ");
		private static readonly string Option100Key = Unscramble("", "R\u008Cùn¼=\nê=\u008C");
		private static readonly string Option101Key = Unscramble("", "");
		private static readonly string Option102Key = Unscramble("ùâòøÀÞÖÔ¢\u00AD¼ø¨\u0097\u008E\u0082\u008Bnpv", "");
		private static readonly string Option103Key = Unscramble("", "åu¤m\u009A`*\u007F\n®DÔ\u0098ë");
		private static readonly string Option104Key = Unscramble("üáÿÇÍÝÓÓ§®¡÷\u0090\u0095\u0081\u008D\u0085td`m", "_Jso{<&\u0098%F\u0006ârÝ");
		private static readonly string Option105Key = Unscramble("ìÑÏ×ÝÍ££·¾\u0091Ç\u0080\u0085\u0091~tunVAUYJ,/2.\u0008\u0007\u0001\u0004\u0018õþûëÅÃ", "\u0092EqS\u0006i\u001A¡Ôä!$Åä\u0094â@");
		private static readonly string Option106Key = Unscramble("àåûÃÉÁß¯«ª¥ó\u0094\u0099\u009D\u0081x}|soJJ_\\", "");
		private static readonly string Option107Key = Unscramble("\u000Cñï÷ýíÃÃ×Þ±ç\u00A0¥±\u009D\u0095\u0083\u009BqzgxlA", "");
		private static readonly string Option74Key = Unscramble("", "\u0084e)$Z\r%");
		private static readonly string Option97Key = Unscramble("", "VÊëK\r\u008B\u0011äk¬C");
		private static readonly string Option98Key = Unscramble("", "");
		protected static readonly string InheritedOptionKey = Unscramble("", "õpg\u007FH8\u001B\u001F= ");
		private static readonly string Option99Key = Unscramble("M6.4<\u0012\u0002\0\u0016\u0019ð¤å÷ûÉÞÛÉ¶¦¢³»\u0097", "");
		private static readonly string Option95Key = Unscramble("þçùÅÏÃÝÑ¥¨§õ\u0081\u0086\u009E\u0083\u009B~yg~LZYCW3)", "¤\u000E\u000EÍ¤Ð\n");
		private static readonly string Option61Key = Unscramble("Ô®¼ª¥¸\u0080\u0082\u0086\u0096s&|~rS\\]K$$! 2\u0017", "UÞ²Ó\u0094SQR");
		private static readonly string Option72Key = Unscramble("\u0084\u0089fltjzHNQHl(%#1\u0006\r\u0003\u0013õéãÿçÁ", "\u0093êÇ®K");
		private static readonly string Option75Key = Unscramble("QZJPX6.<:\u0005\u0014@\u0014\u0012êçðìöÉÃÇË§¬´", ",î\u0016ïn<Âªìâ");
		private static readonly string Option69Key = Unscramble("BK%!+'9\r\t\u0014\u000BQõåûìÃÝÄÖÝ\u00AD¡¶´\u0095\u009B\u008E\u0085\u0091l\u007Fg", "");
		private static readonly string Option70Key = Unscramble("", "ÈË\u0096;ù\u0083JÉA");
		private static readonly string Option71Key = Unscramble("", "\u001AËæ\u008E");
		private static readonly string Option96Key = Unscramble("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7SOABP\"(449\t\u001F\u0015\u0018öàæòêÍÃÆÝ©¼", "");
		private static readonly string Option80Key = Unscramble("bkEAKGY-)4+q\u0005\u0018\u0006\rçíüþðÎß", "}\u000FÀÄóú²òH&:");
		private static readonly string Option81Key = Unscramble("", "");
		private static readonly string Option76Key = Unscramble("2;51;\u0017\t\u001D\u0019äû¡âõËÞÕÑ´´¾´¿\u008A\u0084\u0096", "");
		private static readonly string Option82Key = Unscramble("", "¦ãoè");
		private static readonly string Option83Key = Unscramble("v\u007Fq}G[UY] ?}?\u0017\r\u0001\u0002\u000EíåöðÃÆÚÚÎ", "í`X_\u008F");
		private static readonly string Option84Key = Unscramble("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u009A\u0085\u0098fc~j@K[BR+'08\u0012\u0014\u0008\u001A\u000Eíååýì", "á«;ÒKøb\u0015æ1ø\u0016å½¥\u0003");
		private static readonly string Option108Key = Unscramble("hmCKQI''32-K\r\u001D\u0013ìéûóíËÛÇÉ³", "");
		private static readonly string Option85Key = Unscramble("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$bppQ^]Y. >0-", "ì\u001CS`Ô¡!\u0016m\u0087vL%G");
		private static readonly string Option86Key = Unscramble("", "¥¦_\u00943");
		private static readonly string Option87Key = Unscramble("\u009B\u0080\u009Cgm}ssGNA\u00177\"+>/\u0017\u000B\u0003\u000C\u000CéãùôÌÍÑÎ", "");
		private static readonly string Option88Key = Unscramble("", "");
		private static readonly string Option89Key = Unscramble("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'dvyU^VI$&;7)\r\u0004\u001C", "");
		private static readonly string Option92Key = Unscramble("ÿäøÂÎÀÜ®¤«¦ò\u0097\u008B\u0096\u0091ch`enFYTVK'9=4\u000C", "");
		private static readonly string Option90Key = Unscramble("úãýùÃßÑÕ¡¬£ù°\u008A\u0098\u0096\u0089ol~cwJBV^5  #:\u000C\u001F\u001C\u0018íâý", "b?µ3«À*\u0019Ï");
		private static readonly string Option91Key = Unscramble("ñúêðøÖÎÜÚ¥´à¶°\u008A\u0089\u009A\u0091n`b|rHYXVQ)91(", "×\u000Cë±ÐOVó");
		private static readonly string Option93Key = Unscramble("", "\u0004¢O×vm1Õsà");
		private static readonly string Option94Key = Unscramble("", "\u000EÞØ\u001Dµn");
		private static readonly string Option68Key = Unscramble("ÐÕËÓÙ±¯¿»º\u0095Ã\u0086\u009Esfp{zS_X", "PX$Óäµ$øÙN7T");
		private static readonly string Option64Key = Unscramble(".\u0017\t\u0015\u001Fóíáõø×\u0085ÂØ³³«¢µ\u0097\u0082\u009E\u008DtaagqB^EQQ!", "\u007FªÂqÁ\u0014r/³«E");
		private static readonly string Option65Key = Unscramble("ôù÷ÿÅÕËÛß¦¹ÿ¨¾\u0095\u0099\u0091\u008Cj~ywjRN[W-;#", "<®0i®¨\u0018°$TÒc3");
		private static readonly string Option66Key = Unscramble("~gyEOC]Q%('u\u0017\u001A\u0015\u0014\u000Böøü÷ÅÉÛÓÛ«¹¿¸\u0094", " ADh\râk6m~Û");
		private static readonly string Option67Key = Unscramble("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ôa|ccqHHRN$. $0\u0005\u001F", "JDÙE\u000B\u0081\u0013Rîá");
		private static readonly string Option63Key = Unscramble("',\0\n\u0016\u0008äæìóî\u008AØÚÖ··ª³¨\u008B\u009F\u009C\u009Anfgyo", "_ÓRÑ_Ì");
		private static readonly string Option62Key = Unscramble("\u008Cvnt|RB@VY0d5=9\u0007\u0018\u0018\u000FïææòøÌÀÖÜ®¤«³¯\u0090\u008A\u0080\u009Ed|", "");
		private static readonly string Option44Key = Unscramble("", "^n(u%\n");
		private static readonly string Option45Key = Unscramble("", "àþ©Ù\u0004N]jç7");
		private static readonly string Option46Key = Unscramble("", "ì\u000B\u00A0RôçF%ïì");
		private static readonly string Option47Key = Unscramble("384>:\u0014\u0008\u001A\u0018çú¾ùñÑÉÀß¹¸\u00A0¤©\u0090\u0083\u009D\u008Cf`{btPGWJ", "");
		private static readonly string Option48Key = Unscramble("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðhb`~QLHGQ78'2\u000E\u001D\u0008\u001E\tèêðüÌÔ", "");
		private static readonly string Option49Key = Unscramble("\u000Cñï÷ýíÃÃ×Þ±ç¾¸ª\u0080\u009F\u0096\u0082rfbcrLBXI &+;8\n\u001F\u001B\u0016îô", "l\\®\u0005ö\u009Dh");
		private static readonly string Option50Key = Unscramble("]F^$,\"20\u0006\t\0TïçûóîÁÓÂÖ²³¹°¾\u0097\u0082\u009E\u008Dgoz`nOY", "");
		private static readonly string Option51Key = Unscramble("", "á\u000B\u001E~V\u0093'ãÜØ");
		private static readonly string Option52Key = Unscramble("FO!-7+\u0005\t\r\u0010\u000F\u00ADäþìúÕÈÌË\u00AD»¤±±\u0097\u0081\u0092\u008E", "Cðü\u0005p?dË5\u0003");
		private static readonly string Option53Key = Unscramble("V_Q]';59=\0\u001F]\u0014îüêåøÜÛÝË´¡¡»¨\u0090\u0083\u008B\u009D", "<\u0080\t`>JúË\u0014$");
		private static readonly string Option54Key = Unscramble("", "\u00AD#ÄÆç¿X");
		private static readonly string Option55Key = Unscramble("@E[#)!?\u000F\u000B\n\u0005SêäæüÓÂÖÅÓ±¾²·±\u0090\u0088\u0086\u008FwerwrKBZV#;;", "!ol3¼Ö\u00AD)\u0002");
		private static readonly string Option56Key = Unscramble("I2\"(0.\u0006\u0004\u0012\u001D\u000C¨ãûïÇÚÕÏÎª¾§²\u008E\u009A\u0086\u008C\u0092kxrvS]CSN", "wÑ;´¤Þ>ð\u0018");
		private static readonly string Option57Key = Unscramble("r{uq{WI]Y$;a82\u0010\u000E\u0001\u001Cø÷áçèÎßÝÌÖ²¥»®\u0085\u0081\u0084\u0083\u009FdaqtDJ_YJ \"')", "§&<÷ºu%÷æ\u001E\u00AD']Ac");
		private static readonly string Option58Key = Unscramble("", "·:8\u009C~\u0004uÊð");
		private static readonly string Option59Key = Unscramble("ãèÄÎÊÄØª¨·ªÎ\u0086\u0080\u009C\u0091e\u007FwzUU]ZN", "\\\u0014õ-\n?T");
		private static readonly string Option60Key = Unscramble("ÞÇÙ¥¯£½±\u0085\u0088\u0087ÕafxvtEXFH-;", "XMª^\u008Ce\u000Cr\u008B=");
		private static readonly string Option38Key = Unscramble("", "\rÝ\u0005y");
		private static readonly string Option39Key = Unscramble("GL *6(\u0004\u0006\u000C\u0013\u000EªåýíÅÔÇÛß¯¿µ½³\u0087\u008F\u0091\u0097ldt`oI_@", "Z¦\u0081´Ëå\u001B\u0019i");
		private static readonly string Option40Key = Unscramble("kPLVRL \"0?\u0012F\u0001\u0019\táøû÷ÃËÛÑÙ¢¾¥¹¼\u008E\u0080\u0091\u0095wy~vz^][I6", "");
		private static readonly string Option41Key = Unscramble("âëÅÁËÇÙ\u00AD©´«ñ\u0088\u0082\u0080\u009Epc\u007F{sSIQW+';$?\u000B\u0008\u001E\u001Fïüæùó×ÄÜÜ¸·¡§¨", "?\u0081Òþ/µ\u001B\u007F");
		private static readonly string Option28Key = Unscramble("\u0002\u000BåáëçùÍÉÔË\u0091¨¢\u00A0¾\u0091\u0080\u009E\u0094\u0092siqoK]\\R", "Î¢W©_\u0097uíø¹<\u0094");
		private static readonly string Option29Key = Unscramble("`e{CIA_/+*%s\n\u0004\u0006\u001CóîàöðÖÎÔôÞ¤¨¸", "");
		private static readonly string Option30Key = Unscramble("ZC]Y#?15\u0001\u000C\u0003Y\u0010êøöéÍÁÁÝÎ¡§·º\u0094\u0086\u008A\u009F\u009Dgn|mTBVA", "d\u0089pË8\u001E");
		private static readonly string Option25Key = Unscramble("", "©Y±¦\u000BË¤]ó");
		private static readonly string Option31Key = Unscramble("\u0098\u009D\u0093\u009B`~vtBM\\\u0018S+?7*\t\t\r\u0019\tçïðìëÇÎÜÖ§§¤¤", "");
		private static readonly string Option32Key = Unscramble("", "½BEP*H3¾\u00A0Üy\u0005~");
		private static readonly string Option33Key = Unscramble("384>:\u0014\u0008\u001A\u0018çú¾ùñÑÉÀÓ¯«££¹\u0081\u0089\u0093\u009AjdfxvW", "");
		private static readonly string Option34Key = Unscramble("", "");
		private static readonly string Option35Key = Unscramble("diGOUE[+/6)O\u0006\0\u0002\u0018÷äâüÎÆÚÁÝ\u00A0¢¼½±\u0092\u009E\u009B\u0095`fx{t", "$Hû«¯K¸0§");
		private static readonly string Option36Key = Unscramble("!*:\0\u0008\u0006\u001Eìêõä°ËÃÇß²§º¢±\u008D\u0085\u0097\u009BsifxqMEYJ", "ÚJMÞ\u0014§\u0017\u000B®âÌ");
		private static readonly string Option37Key = Unscramble("³¸´¾º\u0094\u0088\u009A\u0098fy?vpRHGN,-5%2\u000C\u0002\u0016\u0014îæíäüÍÅÞÐ®¬½", "\u007FÏwü\u001F");
		private static readonly string Option42Key = Unscramble("", "\u0092v³|l½v");
		private static readonly string Option43Key = Unscramble("", "ª§*ºÁ\u0010´\u0016¸");
		private static readonly string Option20Key = Unscramble("", "");
		private static readonly string Option24Key = Unscramble("", "\u009Fô0ùà\u008B");
		private static readonly string Option26Key = Unscramble("", "íÂ°ñ\n\u0086ÐRéò");
		private static readonly string Option27Key = Unscramble("òûõñû×ÉÝÙ¤»á¾´\u0080\u008E\u009C\u0096um|edW_WT4&)&+\u000B\u000F\u001F\u000C\u0006öäúü", "");
		private static readonly string Option14Key = Unscramble("", "");
		private static readonly string Option16Key = Unscramble("SXT^Z4(:8\u0007\u001A^\u0002\ràùýþÄÚÜÕÒ¶®´¶\u0092\u008E\u009A\u0094\u0090mhamA@", "ÀR\u007F\u0090B");
		private static readonly string Option17Key = Unscramble("w|pzFXTV\\#>z(\n\u0006\u0007\u001B\u0017ëççûÓÏÊÂÍ«»§©\u0097\u008E\u0080\u0091\u0093s", "");
		private static readonly string Option18Key = Unscramble("", "MM²ÁÚ\u0014N");
		private static readonly string Option19Key = Unscramble("âëÅÁËÇÙ\u00AD©´«ñ\u008E\u0084\u0093\u0093ocvpkJDZ^1&>?1\u0013\t\u0001", "");
		private static readonly string Option15Key = Unscramble("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%|vTB]Y]:%$,", "5\"þgâ»Áò\u009BÉ");
		private static readonly string Option13Key = Unscramble("DI'/5%;\u000B\u000F\u0016\t¯çÿóóÔÙÝÉ¥µº¼¹\u0090\u0085\u009F\u0099csgcyWB^MX.977\u000B\n\u001B", "v4o\u001A¬\u00177zp");
		private static readonly string Option12Key = Unscramble("\u0089smisoAEQ\\3i/ (\u000C\u001A\u001D\u0019\u0006ëèðòÃ", "");
		private static readonly string Option11Key = Unscramble("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'txkG@VY-!,=0\u0005\u0013\u001B\u0014éýëæìÏÏÉ", ".C:\u00108");
		private static readonly string Option21Key = Unscramble("", "$®XÁ-»«¸t¥¬\u000C\u000C");
		private static readonly string Option22Key = Unscramble("puksyQO_[Z5c=5\u0011\u000C\u0002\u0003\u0012ìâøïÑÇÁÓÅ°¹³º\u0094\u0084\u0086\u009C\u0090`\u007FzvU@FA", "-\nýÊ\u0095G\u0093ùc");
		private static readonly string Option23Key = Unscramble("zc}yC_QU!,#y6\u000C\u0008\u0016\nóáù÷éÁÉÓÚ««§»·\u0090", "");

		/// <summary>
		/// Passes the connection manager straight to the base class and does no work of its own;
		/// defaults and cached values are set up only in _xxx__xxxxx_x_x_xx__.
		/// </summary>
		public ClientSettings(WelreLio._xx_xx_x__xx______x____x._xx___x_xxx___x__xxx___x.IClientDataConnectionManager connectionManager) : base(connectionManager) {
		}

		/// <summary>
		/// The getter reads the stored flag, not timerStart, so it reflects what was last written
		/// even on an instance that never started the timer.
		/// </summary>
		public bool TimerRunning {
			get { return _____x____x___xx_x___x<bool>(TimerRunningKey); }
			set {
				// Switching on records the current UTC instant and writes no elapsed count, so
				// TimerElapsedSeconds keeps the value from the previous run. Setting true while
				// already running replaces the start, and the earlier interval is then never
				// counted.
				if (value) {
					timerStart = DateTime.UtcNow;
				} else if (timerStart.HasValue) {
					// UtcNow is used on both ends so local clock or daylight-saving changes do not
					// skew the difference.
					TimeSpan elapsed = DateTime.UtcNow - timerStart.Value;
					// The cast to int drops the fraction. For example, a run that lasted 90.9
					// seconds gives TotalSeconds 90.9 and stores 90.
					__xx_xxx_xx_x_x_xx___x(TimerElapsedSecondsKey, (int)elapsed.TotalSeconds);
					// Clearing the start makes a second stop in a row take the branch below and
					// write 0, not a second measurement.
					timerStart = null;
				} else {
					// Reached when the timer is switched off without a recorded start, such as a
					// repeated stop or a stop on a fresh instance; the elapsed count is reset to
					// 0.
					__xx_xxx_xx_x_x_xx___x(TimerElapsedSecondsKey, 0);
				}
				// The flag itself is written last, after any elapsed count, for every value
				// assigned.
				__xx_xxx_xx_x_x_xx___x(TimerRunningKey, value);
			}
		}
		public bool Option02 {
			get { return _____x____x___xx_x___x<bool>(Option02Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option02Key, value); }
		}
		public bool Option03 {
			get { return _____x____x___xx_x___x<bool>(Option03Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option03Key, value); }
		}
		public bool Option04 {
			get { return _____x____x___xx_x___x<bool>(Option04Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option04Key, value); }
		}
		public bool Option05 {
			get { return _____x____x___xx_x___x<bool>(Option05Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option05Key, value); }
		}
		public bool Option06 {
			get { return _____x____x___xx_x___x<bool>(Option06Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option06Key, value); }
		}
		public bool Option07 {
			get { return _____x____x___xx_x___x<bool>(Option07Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option07Key, value); }
		}
		/// <summary>
		/// Read-only: in the shown code it is written only by the TimerRunning setter and by the
		/// registered default of 0.
		/// </summary>
		public int TimerElapsedSeconds {
			get { return _____x____x___xx_x___x<int>(TimerElapsedSecondsKey); }
		}
		public string Option09 {
			get { return _____x____x___xx_x___x<string>(Option09Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option09Key, value); }
		}
		public string Option10 {
			get { return _____x____x___xx_x___x<string>(Option10Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option10Key, value); }
		}
		public bool Option11 {
			get { return _____x____x___xx_x___x<bool>(Option11Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option11Key, value); }
		}

		/// <summary>
		/// Rebuilds a key or value string from its embedded form. The first four characters of seed
		/// are summed into a char named start, and each character of text is XORed with (start + i
		/// * 7) % 255, where i is the character's index. The % binds tighter than ^, so the mask is
		/// reduced before the XOR. Applying the same text and seed again gives back the input,
		/// because XOR with the same mask cancels.
		/// </summary>
		private static string Unscramble(string text, string seed) {
			// The sum is cast to char, so it wraps modulo 65536. Only seed[0] to seed[3] matter;
			// any further seed characters are ignored.
			char start = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// Worked example with start equal to 250: index 0 uses mask 250, index 1 uses (250
				// + 7) % 255 = 2, and index 2 uses 264 % 255 = 9. The mask is always in the range
				// 0 to 254, so only the low byte of each character can change.
				chars[i] = (char)(chars[i] ^ (start + i * 7) % 255);
			}
			return new string(chars);
		}

		public bool Option12 {
			get { return _____x____x___xx_x___x<bool>(Option12Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option12Key, value); }
		}
		public bool Option13 {
			get { return _____x____x___xx_x___x<bool>(Option13Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option13Key, value); }
		}
		public float Option14 {
			get { return _____x____x___xx_x___x<float>(Option14Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option14Key, value); }
		}
		/// <summary>
		/// The value passes to the base methods as the type Ixlerio._x_xxxx_xxx_xx_______x without
		/// conversion, and its registered default is that type's default value.
		/// </summary>
		public Ixlerio._x_xxxx_xxx_xx_______x Option15 {
			get { return _____x____x___xx_x___x<Ixlerio._x_xxxx_xxx_xx_______x>(Option15Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option15Key, value); }
		}
		/// <summary>
		/// Mirror pattern: the value is written through the base class first and then copied into a
		/// static field of Ixlerio._x_x_____xx__xx_x____x_x. Code that reads the static field sees
		/// only values assigned through this setter or republished by _xxx__xxxxx_x_x_xx__, not
		/// changes made to the stored value by other means.
		/// </summary>
		public bool Option16 {
			get { return _____x____x___xx_x___x<bool>(Option16Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option16Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.___x_x__xxxxx___xx_x__x = value;
			}
		}
		/// <summary>
		/// Same write-then-mirror order as Option16, into a different static field.
		/// </summary>
		public bool Option17 {
			get { return _____x____x___xx_x___x<bool>(Option17Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option17Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.__x___xxxx__xx_x__xx_ = value;
			}
		}
		public bool Option18 {
			get { return _____x____x___xx_x___x<bool>(Option18Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option18Key, value); }
		}
		/// <summary>
		/// Mirrored into a static field that _xxx__xxxxx_x_x_xx__ also refreshes from the stored
		/// value after defaults are registered.
		/// </summary>
		public bool Option19 {
			get { return _____x____x___xx_x___x<bool>(Option19Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option19Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.___xxx_xx___xxx_____x_ = value;
			}
		}
		/// <summary>
		/// Mirrors into its own static field, which the loading step also republishes from the
		/// getter.
		/// </summary>
		public bool Option20 {
			get { return _____x____x___xx_x___x<bool>(Option20Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option20Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._xx___x_x__xxxx__x_xx__x = value;
			}
		}
		/// <summary>
		/// Mirrors the new value after writing it; the loading step republishes it from the stored
		/// value as well.
		/// </summary>
		public bool Option21 {
			get { return _____x____x___xx_x___x<bool>(Option21Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option21Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.__xx_x_xxx__xx__x_x_x = value;
			}
		}
		public bool Option22 {
			get { return _____x____x___xx_x___x<bool>(Option22Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option22Key, value); }
		}
		public bool Option23 {
			get { return _____x____x___xx_x___x<bool>(Option23Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option23Key, value); }
		}
		public bool Option24 {
			get { return _____x____x___xx_x___x<bool>(Option24Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option24Key, value); }
		}
		public __x___x__x_xx________ Option25 {
			get { return _____x____x___xx_x___x<__x___x__x_xx________>(Option25Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option25Key, value); }
		}
		public bool Option26 {
			get { return _____x____x___xx_x___x<bool>(Option26Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option26Key, value); }
		}
		public bool Option27 {
			get { return _____x____x___xx_x___x<bool>(Option27Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option27Key, value); }
		}
		public bool Option28 {
			get { return _____x____x___xx_x___x<bool>(Option28Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option28Key, value); }
		}
		public bool Option29 {
			get { return _____x____x___xx_x___x<bool>(Option29Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option29Key, value); }
		}
		public bool Option30 {
			get { return _____x____x___xx_x___x<bool>(Option30Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option30Key, value); }
		}
		public bool Option31 {
			get { return _____x____x___xx_x___x<bool>(Option31Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option31Key, value); }
		}
		public bool Option32 {
			get { return _____x____x___xx_x___x<bool>(Option32Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option32Key, value); }
		}
		public bool Option33 {
			get { return _____x____x___xx_x___x<bool>(Option33Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option33Key, value); }
		}
		public bool Option34 {
			get { return _____x____x___xx_x___x<bool>(Option34Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option34Key, value); }
		}
		public bool Option35 {
			get { return _____x____x___xx_x___x<bool>(Option35Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option35Key, value); }
		}
		/// <summary>
		/// Option36 and Option37 each mirror into their own static field; both fields are also
		/// republished during loading.
		/// </summary>
		public bool Option36 {
			get { return _____x____x___xx_x___x<bool>(Option36Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option36Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._xxxx____x_xxx__xxxx_xx = value;
			}
		}
		public bool Option37 {
			get { return _____x____x___xx_x___x<bool>(Option37Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option37Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._x___x_x___x_xxxx_x_x__x = value;
			}
		}
		public bool Option38 {
			get { return _____x____x___xx_x___x<bool>(Option38Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option38Key, value); }
		}
		public bool Option39 {
			get { return _____x____x___xx_x___x<bool>(Option39Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option39Key, value); }
		}
		public bool Option40 {
			get { return _____x____x___xx_x___x<bool>(Option40Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option40Key, value); }
		}
		public bool Option41 {
			get { return _____x____x___xx_x___x<bool>(Option41Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option41Key, value); }
		}
		/// <summary>
		/// Option42 and Option43 follow the same write-then-mirror order, each into its own static
		/// field.
		/// </summary>
		public bool Option42 {
			get { return _____x____x___xx_x___x<bool>(Option42Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option42Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._xx_x_xxxxx_xx__x_xxx__x = value;
			}
		}
		public bool Option43 {
			get { return _____x____x___xx_x___x<bool>(Option43Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option43Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.___xx__xx__xx__xx_x_x__ = value;
			}
		}
		/// <summary>
		/// The only float setting that is mirrored; the static copy is updated after the write, and
		/// the loading step publishes the stored value to the same field.
		/// </summary>
		public float Option44 {
			get { return _____x____x___xx_x___x<float>(Option44Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option44Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._x___xxxx_____x___x__x_x = value;
			}
		}
		public int Option45 {
			get { return _____x____x___xx_x___x<int>(Option45Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option45Key, value); }
		}
		public double Option46 {
			get { return _____x____x___xx_x___x<double>(Option46Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option46Key, value); }
		}
		public bool Option47 {
			get { return _____x____x___xx_x___x<bool>(Option47Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option47Key, value); }
		}
		public bool Option48 {
			get { return _____x____x___xx_x___x<bool>(Option48Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option48Key, value); }
		}
		public bool Option49 {
			get { return _____x____x___xx_x___x<bool>(Option49Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option49Key, value); }
		}
		public bool Option50 {
			get { return _____x____x___xx_x___x<bool>(Option50Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option50Key, value); }
		}
		public bool Option51 {
			get { return _____x____x___xx_x___x<bool>(Option51Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option51Key, value); }
		}
		/// <summary>
		/// The getter reads the stored value as an int and casts it to the enum, while the setter
		/// passes the enum value itself. An int that matches no declared member still casts without
		/// error and comes back as that raw number.
		/// </summary>
		public Ixlerio._x___________x_xxx_x_x_x Option52 {
			get { return (Ixlerio._x___________x_xxx_x_x_x)_____x____x___xx_x___x<int>(Option52Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option52Key, value); }
		}
		public int Option53 {
			get { return _____x____x___xx_x___x<int>(Option53Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option53Key, value); }
		}
		public bool Option54 {
			get { return _____x____x___xx_x___x<bool>(Option54Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option54Key, value); }
		}
		public bool Option55 {
			get { return _____x____x___xx_x___x<bool>(Option55Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option55Key, value); }
		}
		public bool Option56 {
			get { return _____x____x___xx_x___x<bool>(Option56Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option56Key, value); }
		}
		public bool Option57 {
			get { return _____x____x___xx_x___x<bool>(Option57Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option57Key, value); }
		}
		public bool Option58 {
			get { return _____x____x___xx_x___x<bool>(Option58Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option58Key, value); }
		}
		/// <summary>
		/// One setting feeds two separate static fields, and both are assigned the same value, here
		/// and during loading.
		/// </summary>
		public bool Option59 {
			get { return _____x____x___xx_x___x<bool>(Option59Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option59Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.__x______xxxx_x__x__x__ = value;
				Ixlerio._x_x_____xx__xx_x____x_x._xx__x_x___xx_x_xxx_x_ = value;
			}
		}
		/// <summary>
		/// Writes the value, then mirrors it into a single static field.
		/// </summary>
		public bool Option60 {
			get { return _____x____x___xx_x___x<bool>(Option60Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option60Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._xxx_x_xx_xxxx_x___xx_x_ = value;
			}
		}
		public bool Option61 {
			get { return _____x____x___xx_x___x<bool>(Option61Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option61Key, value); }
		}
		public string Option62 {
			get { return _____x____x___xx_x___x<string>(Option62Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option62Key, value); }
		}
		public bool Option63 {
			get { return _____x____x___xx_x___x<bool>(Option63Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option63Key, value); }
		}
		public bool Option64 {
			get { return _____x____x___xx_x___x<bool>(Option64Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option64Key, value); }
		}
		public bool Option65 {
			get { return _____x____x___xx_x___x<bool>(Option65Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option65Key, value); }
		}
		public bool Option66 {
			get { return _____x____x___xx_x___x<bool>(Option66Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option66Key, value); }
		}
		public string Option67 {
			get { return _____x____x___xx_x___x<string>(Option67Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option67Key, value); }
		}
		/// <summary>
		/// Writes the value, then mirrors it into a static field that loading also refreshes from
		/// the stored value.
		/// </summary>
		public bool Option68 {
			get { return _____x____x___xx_x___x<bool>(Option68Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option68Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._x_x_x_x_xx____xx_x_xx_x = value;
			}
		}
		public bool Option69 {
			get { return _____x____x___xx_x___x<bool>(Option69Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option69Key, value); }
		}
		public bool Option70 {
			get { return _____x____x___xx_x___x<bool>(Option70Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option70Key, value); }
		}
		public bool Option71 {
			get { return _____x____x___xx_x___x<bool>(Option71Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option71Key, value); }
		}
		public bool Option72 {
			get { return _____x____x___xx_x___x<bool>(Option72Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option72Key, value); }
		}
		public bool Option73 {
			get { return _____x____x___xx_x___x<bool>(Option73Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option73Key, value); }
		}
		public bool Option74 {
			get { return _____x____x___xx_x___x<bool>(Option74Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option74Key, value); }
		}
		public float Option75 {
			get { return _____x____x___xx_x___x<float>(Option75Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option75Key, value); }
		}
		public float Option76 {
			get { return _____x____x___xx_x___x<float>(Option76Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option76Key, value); }
		}
		public float Option77 {
			get { return _____x____x___xx_x___x<float>(Option77Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option77Key, value); }
		}
		public double Option78 {
			get { return _____x____x___xx_x___x<double>(Option78Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option78Key, value); }
		}
		public int Option79 {
			get { return _____x____x___xx_x___x<int>(Option79Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option79Key, value); }
		}
		public bool Option80 {
			get { return _____x____x___xx_x___x<bool>(Option80Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option80Key, value); }
		}
		public bool Option81 {
			get { return _____x____x___xx_x___x<bool>(Option81Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option81Key, value); }
		}
		public bool Option82 {
			get { return _____x____x___xx_x___x<bool>(Option82Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option82Key, value); }
		}
		public bool Option83 {
			get { return _____x____x___xx_x___x<bool>(Option83Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option83Key, value); }
		}
		public bool Option84 {
			get { return _____x____x___xx_x___x<bool>(Option84Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option84Key, value); }
		}
		public bool Option85 {
			get { return _____x____x___xx_x___x<bool>(Option85Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option85Key, value); }
		}
		/// <summary>
		/// Cached property: the field is updated before the write, so the getter returns the new
		/// value even if the write through the base class throws.
		/// </summary>
		public bool Option86 {
			get { return option86; }
			set {
				option86 = value;
				__xx_xxx_xx_x_x_xx___x(Option86Key, value);
			}
		}
		public bool Option87 {
			get { return _____x____x___xx_x___x<bool>(Option87Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option87Key, value); }
		}
		/// <summary>
		/// Same cached pattern for an enum value; the getter never consults the base class, so it
		/// relies on the load in _xxx__xxxxx_x_x_xx__ for the stored value.
		/// </summary>
		public _x__x_x__xx___xx_x___x Option88 {
			get { return option88; }
			set {
				option88 = value;
				__xx_xxx_xx_x_x_xx___x(Option88Key, value);
			}
		}
		/// <summary>
		/// Option89 and Option92 share the enum type _xxx_xx_____x______xx_x_ but use separate
		/// keys, separate fields and different registered defaults.
		/// </summary>
		public _xxx_xx_____x______xx_x_ Option89 {
			get { return option89; }
			set {
				option89 = value;
				__xx_xxx_xx_x_x_xx___x(Option89Key, value);
			}
		}
		/// <summary>
		/// Cached like Option88; it is filled from the store during loading after its default is
		/// registered.
		/// </summary>
		public __x_x__x_x_x_xxxxxxx___x Option90 {
			get { return option90; }
			set {
				option90 = value;
				__xx_xxx_xx_x_x_xx___x(Option90Key, value);
			}
		}
		/// <summary>
		/// Combines both patterns: the field copy, the stored value and the static mirror are all
		/// updated, in that order.
		/// </summary>
		public Ixlerio._____x_x____x_x__x_x__ Option91 {
			get { return option91; }
			set {
				option91 = value;
				__xx_xxx_xx_x_x_xx___x(Option91Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x._x__xx_xx___xxx_____x_xx = value;
			}
		}
		public _xxx_xx_____x______xx_x_ Option92 {
			get { return option92; }
			set {
				option92 = value;
				__xx_xxx_xx_x_x_xx___x(Option92Key, value);
			}
		}
		public bool Option93 {
			get { return _____x____x___xx_x___x<bool>(Option93Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option93Key, value); }
		}
		public int Option94 {
			get { return _____x____x___xx_x___x<int>(Option94Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option94Key, value); }
		}
		public bool Option95 {
			get { return _____x____x___xx_x___x<bool>(Option95Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option95Key, value); }
		}
		/// <summary>
		/// Cached boolean whose registered default is false, unlike Option86, whose default is
		/// true.
		/// </summary>
		public bool Option96 {
			get { return option96; }
			set {
				option96 = value;
				__xx_xxx_xx_x_x_xx___x(Option96Key, value);
			}
		}
		/// <summary>
		/// Mirrors a string into a static field; the default registered for it is a static value
		/// from another type, taken when _xxx__xxxxx_x_x_xx__ runs.
		/// </summary>
		public string Option97 {
			get { return _____x____x___xx_x___x<string>(Option97Key); }
			set {
				__xx_xxx_xx_x_x_xx___x(Option97Key, value);
				Ixlerio._x_x_____xx__xx_x____x_x.___xxxxxxxx__xx_xxxxx___ = value;
			}
		}
		public string Option98 {
			get { return _____x____x___xx_x___x<string>(Option98Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option98Key, value); }
		}
		/// <summary>
		/// Uses a nested enum from another namespace; its registered default is the member named
		/// Medium.
		/// </summary>
		public WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x Option99 {
			get { return _____x____x___xx_x___x<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x>(Option99Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option99Key, value); }
		}
		public string Option100 {
			get { return _____x____x___xx_x___x<string>(Option100Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option100Key, value); }
		}
		public string Option101 {
			get { return _____x____x___xx_x___x<string>(Option101Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option101Key, value); }
		}
		public bool Option102 {
			get { return _____x____x___xx_x___x<bool>(Option102Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option102Key, value); }
		}
		public string Option103 {
			get { return _____x____x___xx_x___x<string>(Option103Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option103Key, value); }
		}
		public string Option104 {
			get { return _____x____x___xx_x___x<string>(Option104Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option104Key, value); }
		}
		public bool Option105 {
			get { return _____x____x___xx_x___x<bool>(Option105Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option105Key, value); }
		}
		public string Option106 {
			get { return _____x____x___xx_x___x<string>(Option106Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option106Key, value); }
		}
		public string Option107 {
			get { return _____x____x___xx_x___x<string>(Option107Key); }
			set { __xx_xxx_xx_x_x_xx___x(Option107Key, value); }
		}

		/// <summary>
		/// Runs in two phases. The first registers a default for each listed key, every string key
		/// through __x__xxx_xxxx__xx__xxx_x and every other type through ___x___xx_x__xxxxx_xx_x_.
		/// The second reads the cached fields and republishes the static mirrors. Registration
		/// comes first so that the reads and republished values come after all these keys have been
		/// registered.
		/// </summary>
		protected override void _xxx__xxxxx_x_x_xx__() {
			// The type argument of each registration matches the type its property reads, such as
			// float for Option75 and double for Option78, except Option52, which is registered
			// with its enum type but read back as int.
			___x___xx_x__xxxxx_xx_x_<bool>(Option72Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option73Key, false);
			___x___xx_x__xxxxx_xx_x_<int>(Option94Key, 0);
			___x___xx_x__xxxxx_xx_x_<float>(Option75Key, 0.5f);
			___x___xx_x__xxxxx_xx_x_<float>(Option77Key, 16f);
			___x___xx_x__xxxxx_xx_x_<double>(Option78Key, 0.78);
			___x___xx_x__xxxxx_xx_x_<bool>(Option69Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option70Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option71Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option74Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option04Key, true);
			// Uses the static Option05Default as it stands at this moment, so the registered
			// default follows whatever callers assigned before this method ran.
			___x___xx_x__xxxxx_xx_x_<bool>(Option05Key, Option05Default);
			___x___xx_x__xxxxx_xx_x_<bool>(Option06Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option07Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option80Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option81Key, true);
			___x___xx_x__xxxxx_xx_x_<float>(Option76Key, 0f);
			___x___xx_x__xxxxx_xx_x_<bool>(Option82Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option83Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option84Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option108Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option85Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option86Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option87Key, false);
			// Enum defaults name specific members; changing one changes what the cached field
			// holds when nothing has been stored for that key.
			___x___xx_x__xxxxx_xx_x_<__x_x__x_x_x_xxxxxxx___x>(Option90Key, __x_x__x_x_x_xxxxxxx___x.__xx_x___xxx__xx___xx__);
			// Registers the type's default value, which is also what option91 holds before the
			// load below assigns it.
			___x___xx_x__xxxxx_xx_x_<Ixlerio._____x_x____x_x__x_x__>(Option91Key, default(Ixlerio._____x_x____x_x__x_x__));
			___x___xx_x__xxxxx_xx_x_<_x__x_x__xx___xx_x___x>(Option88Key, _x__x_x__xx___xx_x___x._x___x__x___xxxx__xx_x_x);
			___x___xx_x__xxxxx_xx_x_<_xxx_xx_____x______xx_x_>(Option89Key, _xxx_xx_____x______xx_x_.____xxx____x__xx___xx___);
			___x___xx_x__xxxxx_xx_x_<_xxx_xx_____x______xx_x_>(Option92Key, _xxx_xx_____x______xx_x_._x_xx__x_x_xxxxx_xxxxxx);
			___x___xx_x__xxxxx_xx_x_<bool>(Option93Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option95Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option96Key, false);
			// The default is taken from a static field of another type at call time, so that field
			// must already be initialized when this method runs.
			__x__xxx_xxxx__xx__xxx_x<string>(Option97Key, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._xx__x_x__xx__x_x____);
			// Takes the first element of the array, so it needs at least one element; an empty
			// array throws IndexOutOfRangeException here and the rest of the registrations and
			// loading do not run.
			__x__xxx_xxxx__xx__xxx_x<string>(Option98Key, Ixlerio.PlatformSpellChecker.__xxx_xx_xxxx_x___x_x_x[0]);
			___x___xx_x__xxxxx_xx_x_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x>(Option99Key, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x.Medium);
			___x___xx_x__xxxxx_xx_x_<bool>(Option68Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option64Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option65Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option66Key, false);
			// The default string is rebuilt by Unscramble on every call of this method and is not
			// cached in a field like the keys.
			__x__xxx_xxxx__xx__xxx_x<string>(Option67Key, Unscramble("0).'J!>Uåì¯ÞÕ\u009EÆß", "V[û\u009BÈo \u0091éiÚ'ó"));
			___x___xx_x__xxxxx_xx_x_<bool>(Option63Key, true);
			// Several string settings register null as their default; callers of these getters
			// must handle a null string.
			__x__xxx_xxxx__xx__xxx_x<string>(Option62Key, null);
			___x___xx_x__xxxxx_xx_x_<bool>(Option61Key, true);
			___x___xx_x__xxxxx_xx_x_<__x___x__x_xx________>(Option25Key, __x___x__x_xx________._x__x_xx_xxxx_xx____xx_x);
			___x___xx_x__xxxxx_xx_x_<float>(Option14Key, 1.2f);
			___x___xx_x__xxxxx_xx_x_<float>(Option44Key, 1.6f);
			___x___xx_x__xxxxx_xx_x_<int>(Option45Key, 80);
			___x___xx_x__xxxxx_xx_x_<double>(Option46Key, 5d);
			___x___xx_x__xxxxx_xx_x_<bool>(Option47Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option48Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option49Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option50Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option51Key, false);
			___x___xx_x__xxxxx_xx_x_<Ixlerio._x___________x_xxx_x_x_x>(Option52Key, Ixlerio._x___________x_xxx_x_x_x.Normal);
			___x___xx_x__xxxxx_xx_x_<int>(Option53Key, 75);
			___x___xx_x__xxxxx_xx_x_<bool>(Option54Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option55Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option56Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option57Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option58Key, false);
			// Registered through the type's default value, the same value the Option15 property
			// uses without further conversion.
			___x___xx_x__xxxxx_xx_x_<Ixlerio._x_xxxx_xxx_xx_______x>(Option15Key, default(Ixlerio._x_xxxx_xxx_xx_______x));
			___x___xx_x__xxxxx_xx_x_<bool>(Option59Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option16Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option17Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option18Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option60Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option19Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option26Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option27Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option28Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option29Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option30Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option31Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option32Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option33Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option34Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option35Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option36Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option37Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option38Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option39Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option40Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option41Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option42Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option43Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option20Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option24Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option13Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option12Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option11Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option21Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option22Key, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option23Key, true);
			// Option09 and Option10 both get defaults rebuilt by Unscramble here, each with its
			// own seed.
			__x__xxx_xxxx__xx__xxx_x<string>(Option09Key, Unscramble("\u0002\u0017pi~{l", "ÕÜ#\\;\u0002<¡@áÊ"));
			___x___xx_x__xxxxx_xx_x_<int>(Option79Key, 0);
			// The elapsed count starts at 0, matching the value the TimerRunning setter writes on
			// a stop that has no recorded start.
			___x___xx_x__xxxxx_xx_x_<int>(TimerElapsedSecondsKey, 0);
			__x__xxx_xxxx__xx__xxx_x<string>(Option10Key, Unscramble("\tnw`erS", "Àpë\u001C"));
			// Registering false for the running flag does not touch timerStart, which stays null
			// on a fresh instance either way.
			___x___xx_x__xxxxx_xx_x_<bool>(TimerRunningKey, false);
			___x___xx_x__xxxxx_xx_x_<bool>(Option03Key, true);
			___x___xx_x__xxxxx_xx_x_<bool>(Option02Key, true);
			// Option100 to Option107 close the list. The string keys among them default to null
			// and the two boolean keys default to false.
			__x__xxx_xxxx__xx__xxx_x<string>(Option100Key, null);
			__x__xxx_xxxx__xx__xxx_x<string>(Option101Key, null);
			___x___xx_x__xxxxx_xx_x_<bool>(Option102Key, false);
			__x__xxx_xxxx__xx__xxx_x<string>(Option103Key, null);
			__x__xxx_xxxx__xx__xxx_x<string>(Option104Key, null);
			___x___xx_x__xxxxx_xx_x_<bool>(Option105Key, false);
			__x__xxx_xxxx__xx__xxx_x<string>(Option106Key, null);
			__x__xxx_xxxx__xx__xxx_x<string>(Option107Key, null);

			// Load cached values from the store
			option86 = _____x____x___xx_x___x<bool>(Option86Key);
			// Each cached field is read with the same type argument its default was registered
			// with, so the value returned matches the field's declared type.
			option88 = _____x____x___xx_x___x<_x__x_x__xx___xx_x___x>(Option88Key);
			option89 = _____x____x___xx_x___x<_xxx_xx_____x______xx_x_>(Option89Key);
			option92 = _____x____x___xx_x___x<_xxx_xx_____x______xx_x_>(Option92Key);
			option96 = _____x____x___xx_x___x<bool>(Option96Key);
			option90 = _____x____x___xx_x___x<__x_x__x_x_x_xxxxxxx___x>(Option90Key);
			// After this point the cached getters return stored values instead of the language
			// defaults they held before.
			option91 = _____x____x___xx_x___x<Ixlerio._____x_x____x_x__x_x__>(Option91Key);

			// Publish the mirrored values to the shared static state
			Ixlerio._x_x_____xx__xx_x____x_x._x___xxxx_____x___x__x_x = Option44;
			// Republishing goes through the property getters, which read from the base class, so
			// the static mirrors receive the stored values and not the field copies.
			Ixlerio._x_x_____xx__xx_x____x_x.__x______xxxx_x__x__x__ = Option59;
			Ixlerio._x_x_____xx__xx_x____x_x._xx__x_x___xx_x_xxx_x_ = Option59;
			Ixlerio._x_x_____xx__xx_x____x_x._xxx_x_xx_xxxx_x___xx_x_ = Option60;
			Ixlerio._x_x_____xx__xx_x____x_x.___xxx_xx___xxx_____x_ = Option19;
			Ixlerio._x_x_____xx__xx_x____x_x._xx_x_xxxxx_xx__x_xxx__x = Option42;
			Ixlerio._x_x_____xx__xx_x____x_x.___xx__xx__xx__xx_x_x__ = Option43;
			Ixlerio._x_x_____xx__xx_x____x_x._x_x_x_x_xx____xx_x_xx_x = Option68;
			// This static field and the one set to false two lines below get fixed constants, not
			// values from any setting.
			Ixlerio._x_x_____xx__xx_x____x_x._xx___xx_xx_xxx_xxxxx__x = true;
			Ixlerio._x_x_____xx__xx_x____x_x.__xx_x_xxx__xx__x_x_x = Option21;
			Ixlerio._x_x_____xx__xx_x____x_x._x__xxx____xxxxx__xx___x = false;
			Ixlerio._x_x_____xx__xx_x____x_x._xx___x_x__xxxx__x_xx__x = Option20;
			Ixlerio._x_x_____xx__xx_x____x_x._xxxx____x_xxx__xxxx_xx = Option36;
			Ixlerio._x_x_____xx__xx_x____x_x._x___x_x___x_xxxx_x_x__x = Option37;
			Ixlerio._x_x_____xx__xx_x____x_x.___x_x__xxxxx___xx_x__x = Option16;
			// Option97 is a string, so its static mirror can become null if null was stored under
			// its key.
			Ixlerio._x_x_____xx__xx_x____x_x.___xxxxxxxx__xx_xxxxx___ = Option97;
			// Uses the Option91 getter, which returns the field loaded a few lines above, so this
			// line must stay after that load.
			Ixlerio._x_x_____xx__xx_x____x_x._x__xx_xx___xxx_____x_xx = Option91;
		}
	}
}

#pragma warning restore CS0436
