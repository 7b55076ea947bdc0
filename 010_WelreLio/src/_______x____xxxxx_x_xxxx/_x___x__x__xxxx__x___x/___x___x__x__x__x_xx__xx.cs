/*
 * Wraps a request service so that each overridden member turns its arguments into one request and
 * returns the service's typed reply. Every request-building member follows the same path. It
 * decodes an operation text with DecodeString and asks the request service to create a request
 * from it; some of these calls also pass a member of a separate enum type. It then chains one call
 * per argument that attaches a decoded name with the argument boxed to object. Finally it hands
 * the finished request to one of the service's generic send methods, typed to the member's return
 * type. Some members await the send and are marked async, while the rest return its result
 * directly. The request service and the settings are stored once by the constructor, and every
 * call shares them.
 */
using WelreLio.______x__x_xx._xx_x_x___xxxx_xx__x;
using WelreLio._x___x_x___x_____xxxxxx.__x____x__xxx_xx._x_x__x__xx;
using WelreLio.___x_x__x_______x_xx_x.__x__xx_x_x_x_xxx_xxx;
using WelreLio.__xx__x__x_x__xxxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xxxxx_x_x___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xx_x_x____x___x_x._______x_x_____x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xx_xx_xx___x___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xx_xx_xx___x___x.____x___x__x___x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xx__x________x__x_x._x____xxxx___x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x._____xxxx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x._x___x_xxx______x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x.__x_xx__xxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x.______x___xxxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x._xx_x__xx____xx_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x.__x_x___xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x._x_xxxx___xxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x._x_xxx_xx_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x.____xxxxxx__x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_____________x._xx__x__x___xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____x_xx____xx___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_x_x__x__xxxxxxxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_x______x_x_x__x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___xxxx___xxxxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___xxxxx__xxx_x___xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___xxxxx____x__xxx__xx__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___xx_x_____x_xxxxxx_xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xx_xxx_____x_____xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx___;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx___xx_xxx___x_xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx___xx__xxx_x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx__xx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx__x___xx__x__xxxxxx_x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx__xx_xx_xxx__xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx__x___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxx____xx__xxxx_x_xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxxxx____xxxx__xx___x_x_x__x__xx_x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxxx__x_x__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____x__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____x_x_xx____x_______xx__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____x_xx_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____x_xxxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____x_xx____xx___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.____xxxxxxx____xxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_._____xxx_x_xx_x______xxx_x___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_._____xxx___x_x_xx___xx_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_____x__xxx_x__x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_x_x__x__x_xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_xx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_xxxxx__xxx_x___xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x__x_____x_x___;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x__x___x__xxx_x___;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x__xx___xxxxxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___xx_x____x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_x__xx___xxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_x_x_xx_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_x_x____xx_xxxxxx_x___x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__x__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__x_xx_xxx__x__xxx__xxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxxxxx_x_______xx_x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx_x_x_x___xxx_x__xx__._xxx_x_xx___x;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace WelreLio._______x____xxxxx_x_xxxx._x___x__x__xxxx__x___x {
	/// <summary>
	/// Overrides the base type's members by forwarding them to the request service. It keeps no
	/// per-call state, so each call builds its own request from scratch and calls do not depend on
	/// one another's order.
	/// </summary>
	public class ___x___x__x__x__x_xx__xx : _x_xxxxx_x__xxxx__x____ {
		/// <summary>
		/// Used by every member to create, fill and send requests; it must be non-null, or the
		/// first member call throws NullReferenceException when it dereferences this field.
		/// </summary>
		private readonly __x_x_x__x___xxxx_x__xx_ _requestService;
		/// <summary>
		/// Read by only one member, which attaches one of its values as the third parameter after
		/// the user name and password.
		/// </summary>
		private readonly WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x _settings;
		/// <summary>
		/// Stores both references as given, with no null checks; nothing in this class disposes
		/// them, so their lifetime stays with whoever supplied them.
		/// </summary>
		public ___x___x__x__x__x_xx__xx(__x_x_x__x___xxxx_x__xx_ requestService, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x settings) {
			_requestService = requestService;
			_settings = settings;
		}
		/// <summary>
		/// Synchronous. The operation text and the single parameter name are decoded from the same
		/// encoded string with the same key, so the two come out identical. The Guid is boxed
		/// before it is attached, and the reply wraps a bool.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<bool> __xxx_x_x__xx_x___x_xxx(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("ëâö÷ËÅ×", "k+¸:")).__xx__x_x___xx___xx___xx(DecodeString("ëâö÷ËÅ×", "k+¸:"), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<bool>>(request);
		}
		/// <summary>
		/// Builds no request; the answer comes straight from the request service, so it reflects
		/// that service's state rather than anything held here.
		/// </summary>
		public override bool ___x_xxx_xx_xx_xx___x__x() {
			return _requestService._____x_x_x__xxx_xx__xxx_();
		}
		/// <summary>
		/// Attaches userName, password and the settings value, in that order, and then awaits the
		/// first of the two async send methods. Neither credential is checked here, so empty or
		/// null strings are passed on unchanged.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xx__xxx_xx_xx____x__xx> _x__xx__xx____x__xx_____(string userName, string password) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("i$:93/(\u0004\u0015\u0010ã¨ÏàèË", "\u001D´?)\u007FB_\u000Bè+Ë")).__xx__x_x___xx___xx___xx(DecodeString("Î±¬¢¹¿\u0088\u0089¼\u0088Gdq~rdHWH$;<", ""), userName).__xx__x_x___xx___xx___xx(DecodeString("", ""), password).__xx__x_x___xx___xx___xx(DecodeString("", ""), _settings._x_xx__xxxx__x____xxx_x);
			return await _requestService._xx_xxx_x___x_____xxxxxx<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xx__xxx_xx_xx____x__xx>(request);
		}
		/// <summary>
		/// Recovers each literal used as an operation text or parameter name. The first four key
		/// characters are summed into a seed, and each character is XORed with a mask that grows by
		/// 7 per position. Because XOR undoes itself, running the output through again with the
		/// same key returns the original text, so the same routine both encodes and decodes.
		/// </summary>
		private static string DecodeString(string encoded, string key) {
			// The sum is computed as an int and cast to char, so it wraps modulo 65536. Only the
			// first four key characters contribute and any further ones are ignored. A key shorter
			// than four characters throws IndexOutOfRangeException at this indexing.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// Because % binds tighter than ^, the mask is (seed + 7 * i) % 255, which always
				// falls in 0..254, so only the low eight bits of each char change. Worked example:
				// key codes 10, 20, 30 and 40 give seed 100 and masks 100, 107, 114 and so on, up
				// to 254 at i = 22. At i = 23 the sum 261 wraps to a mask of 6.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Attaches the boxed Guid and then value, and awaits the same async send used for the
		/// credentials call. Many synchronous members below share this member's result type.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x> _x_xxx_xxxxx___xxxx(System.Guid id, string value) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("ÛêäëÁÙþÖ§®\u00ADú\u009D\u0096\u009E\u0099×TpaS}@^^J~39<", "Å¦\u000F\rá\u0086")).__xx__x_x___xx___xx___xx(DecodeString("J5(&\u0012\u0006", "c\u0005ûÚ¤\u0091ó¾Â"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("µ²\u0080\u008E", ""), value);
			return await _requestService._xx_xxx_x___x_____xxxxxx<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// One boxed Guid, sent through the non-async generic send that most members use. This
		/// member returns the same result type as the one above but without a Task.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _____xx_xxxxx_xx_xx_xx(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("ÒíýàøÖçÝÞ©¤á\u0091¹\u008F\u008F\u0085\u009DBuo|r", "")).__xx__x_x___xx___xx___xx(DecodeString("", "XF/':±ã\u007F"), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches all eight arguments in signature order. The two bool options are boxed like the
		/// other value types, and the strings go in exactly as received, with no trimming or checks
		/// here. The call is awaited through the first async send.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xx_xx_xxx_xx_xxxxxx_x_> _x__xxx_xxx_x__x_xxxx___(string userName, string password, string firstName, string lastName, string extraInfo, bool firstOption, bool secondOption, string code) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("öÉÁÌ¤º\u0083¹º\u008D\u0088ÝºsmnbxeHQV5):", "?µAo\u0008~")).__xx__x_x___xx___xx___xx(DecodeString("ÊÛÜ\u00AD§", "+ï\u009Bø\\]\u000E"), userName).__xx__x_x___xx___xx___xx(DecodeString("\u0006\u001C÷øåöÒÃ", "n32¢\u008AHÑzE\u00A0\u008EÉmâ¿µ"), password).__xx__x_x___xx___xx___xx(DecodeString("", ""), firstName).__xx__x_x___xx___xx___xx(DecodeString("", "£L\rÕqÊ¥\u00199"), lastName).__xx__x_x___xx___xx___xx(DecodeString("ÐßÖÈ¯©¢³", ""), extraInfo).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)firstOption).__xx__x_x___xx___xx___xx(DecodeString("", "á¨v³ü#ÁÉ"), (object)secondOption).__xx__x_x___xx___xx___xx(DecodeString("", "¹;ðz\u0003\u000Eñª"), code);
			return await _requestService._xx_xxx_x___x_____xxxxxx<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xx_xx_xxx_xx_xxxxxx_x_>(request);
		}
		/// <summary>
		/// Takes no arguments, so the request carries only its decoded operation text and no
		/// attached values before it is sent synchronously.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx________x__x_xxxx___ _xx___xxxxxx_xx_x____xxx() {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("rM]@X6\u0007=>\t\u0004A2\u0019÷ËòûðÓÃÀò¬¯¿", "Æçò\u007Fioâ+"));
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx________x__x_xxxx___>(request);
		}
		/// <summary>
		/// Attaches key as the only value, with no check on it here. The reply wraps a single item
		/// type rather than a list.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x____x__x_x_x_xxxxx_x> _____xx_xxxxxxxxxxx_(string key) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "")).__xx__x_x___xx___xx___xx(DecodeString("", ""), key);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x____x__x_x_x_xxxxx_x>>(request);
		}
		/// <summary>
		/// Parameterless like the member before the key lookup; only the operation text and the
		/// reply type differ.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x___xxx_xx____xxxx_xx_ ___x_xx_x_x__xxxx_____x_() {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("ÏÆØÇÝÍ\u008A¢³²\u0081Æ·\u0092\u008AD\u007FurLZ|^M1", "E\u0096\u000E²í"));
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x___xxx_xx____xxxx_xx_>(request);
		}
		/// <summary>
		/// Parameterless synchronous call whose reply wraps a string.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string> ___xxxx_x_____xx___x__x_() {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("«euxpnoEVQ\\i\n1/-\u0019\u0015\u0019?ìÍãóêÍÖ", "BÖ;¤Ï9û\u008C"));
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string>>(request);
		}
		/// <summary>
		/// Unlike the other parameterless calls, this one passes a second argument to the request
		/// factory. That argument is a member of an enum of which three different values appear
		/// across this class, and this value is used nowhere else.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string> _____x_xx__x____x_xx() {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "d\\J/C°¶¹5"), _xxx__x_xxxx_x____x___x.____xxxxxxx____xxx_x_xx_);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string>>(request);
		}
		/// <summary>
		/// Attaches id, since and a fixed third value of 12 that callers cannot change. The
		/// DateTime is boxed as is, with no conversion between local and universal time here.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___x_x_x__x__xxxxxxxxxx_ ___xx_xx_x__xxxx__xx__x(System.Guid id, System.DateTime since) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("(çûæòìéÃÔÓ¢ç\u0088³©·\u0092\u009C\u009ADdfqtFB^P4>", "")).__xx__x_x___xx___xx___xx(DecodeString("HCYV(\u00040", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("f`z\u007FO\\{_P!", ""), (object)since).__xx__x_x___xx___xx___xx(DecodeString("öõýùçÚÎÛØ³¤\u00A0²¶\u0082\u009C\u0086\u0095ke", ""), (object)12);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___x_x_x__x__xxxxxxxxxx_>(request);
		}
		/// <summary>
		/// Attaches id and count with no range check, so a zero or negative count is passed through
		/// unchanged. The reply wraps a List of Guid.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<System.Collections.Generic.List<System.Guid>> _x_xxx___x_x__x_xx__x_x(System.Guid id, int count) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("UhfmG[|XY,/|\u001D\u0004\u001C<\u000F\u0013çÛýðÎÓçÑÏ", "O\u00ADi\u009FÃ²W")).__xx__x_x___xx___xx___xx(DecodeString("\u0099qkxvVB", "[c\u001A#"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("w\u007FskT", "¼5\u001CõùÙ9"), (object)count);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<System.Collections.Generic.List<System.Guid>>>(request);
		}
		/// <summary>
		/// Boxing a Nullable&lt;Guid&gt; gives a null reference when otherId has no value and a
		/// boxed Guid otherwise. The service therefore receives either null or a plain Guid, never
		/// a Nullable wrapper. kind is boxed as its enum type, and the call goes through the second
		/// async send method.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string>> _____xx____xxx__xxx_x__x(System.Guid id, System.Nullable<System.Guid> otherId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_x_______x_x__xx___xx kind) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("KzT[QI\u000E&7>=J+\u0016\u000EÒààäéñÙÞ", "ýNüÎ\u0096\u0083¾©Ï\u001FíTÕ$ã")).__xx__x_x___xx___xx___xx(DecodeString("~QKXVv\"", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)otherId).__xx__x_x___xx___xx___xx(DecodeString("{woCNFm97+", "T>L0¨vx¯I"), (object)kind);
			return await _requestService._x_x_x_xxx____x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string>>(request);
		}
		/// <summary>
		/// Attaches a single boxed Guid and awaits the second async send; its result type is used
		/// by no other member.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.______xxx__x______xx_> _xxx_x___x__xx___x_xx_x(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "")).__xx__x_x___xx___xx___xx(DecodeString("èãùöÈäÐ", "íHcð@\u009A"), (object)id);
			return await _requestService._x_x_x_xxx____x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.______xxx__x______xx_>(request);
		}
		/// <summary>
		/// Attaches id, the boxed mode enum and the items list as given, then awaits the second
		/// async send. The reply wraps a bool.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<bool>> _xx_xxxx_xx_xx_xx_x_xxx_(System.Guid id, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x mode, System.Collections.Generic.List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.__x_xx__x___x__x_x__xxx_> items) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("òÍÝÀØ¶\u0087½¾\u0089\u0084Á\u00A0\u008C`jf|bUO\\R\u0002)2=,\u0015", "\u001Dû´Óîµ¤®zD6")).__xx__x_x___xx___xx___xx(DecodeString("ÔÏ¥¢¼\u0090\u0084", "WpÒ\u001C"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)mode).__xx__x_x___xx___xx___xx(DecodeString("e|tuMkR[Z5>;)\u0011", ""), items);
			return await _requestService._x_x_x_xxx____x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<bool>>(request);
		}
		/// <summary>
		/// Same one-Guid shape as the awaited call at the top of the class, using the first async
		/// send method and the shared result type.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x> __xxxx__x_x_x_x_xx_xxx_x(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "\\K1ið")).__xx__x_x___xx___xx___xx(DecodeString("0?6((\u000C", "1¸ävÙ \u0087"), (object)id);
			return await _requestService._xx_xxx_x___x_____xxxxxx<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches a single string and awaits the first async send. Both the operation text and
		/// the parameter name are decoded again on every call.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x> ___xx_x_x______x______x_(string value) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("º\u0095\u0085\u0088c\u007FXtE@S\u0018m \"7\n\0\u001B\u001C\u0001\u0012öïÀüÓÂÚðÑ¢£½", "q\u0098hwlæ%\u0003")).__xx__x_x___xx___xx___xx(DecodeString("", ""), value);
			return await _requestService._xx_xxx_x___x_____xxxxxx<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Passes the factory enum value that two async members below also use. It then attaches
		/// id, offset and length, with no check that offset and length form a sensible range or are
		/// non-negative.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_____x___xxx_x__x__xx _x__x_xx__xx_______x_x__(System.Guid id, long offset, int length) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "\u009AQMïÓØA"), _xxx__x_xxxx_x____x___x.__x___x_xxxx__x_x_____xx).__xx__x_x___xx___xx___xx(DecodeString("l_CWr&", "zñäÍ³"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)offset).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)length);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_____x___xxx_x__x__xx>(request);
		}
		/// <summary>
		/// Async call with only id, using the same factory enum value as the range call above but
		/// attaching no offset or length. The reply type is the same.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_____x___xxx_x__x__xx> _xxxxx__xx__xx____xx(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "G:¬ÀÞ<yé´Ï\r\u001C¦;_"), _xxx__x_xxxx_x____x___x.__x___x_xxxx__x_x_____xx).__xx__x_x___xx___xx___xx(DecodeString("ÓÊÞ¯£\u009D¿", ""), (object)id);
			return await _requestService._x_x_x_xxx____x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_____x___xxx_x__x__xx>(request);
		}
		/// <summary>
		/// kind is cast to int before boxing, unlike the kind and mode arguments elsewhere, so the
		/// service receives a boxed int rather than the enum type. An enum value with no defined
		/// name passes through as its number.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xx_xx_xxx_xx_xxxxxx_x_ _____x_x_xxxxxx_x__xxx_x(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.________xx_xx___x______x kind) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "ïk\u0002\u0082\u00AD¾°WLhì\u0012|ØÓÊ"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("", "]\u0003©3\u0012U"), (object)(int)kind);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xx_xx_xxx_xx_xxxxxx_x_>(request);
		}
		/// <summary>
		/// Attaches one id under the most widely used factory enum value. Its result type is used
		/// by no other member.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x__xx__x____xx_x_x_xxxx ___xx__xx_x_xx_____xx___(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "\u0084@ á,7Ç:\u0010"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("\u0015\u000CäåýÓÅ", ""), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x__xx__x____xx_x_x_xxxx>(request);
		}
		/// <summary>
		/// Attaches id, the data object and the dictionary. Because the dictionary is keyed by
		/// Guid, each Guid can carry only one entry.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_._xx_xx____x_xxxxxx_x___x> ___xxx_xxxxxxx__x__x___x(System.Guid id, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__xxxxx_xxx___xx__x_x_xx data, System.Collections.Generic.Dictionary<System.Guid, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__> items) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", ""), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("\u001Föêû÷éÃ", "¥\u009FgÐ\u00ADÒ°|êï"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("\u001BëøúîØùÚÓÏ½", "\u0094\u0083¯¶q"), data).__xx__x_x___xx___xx___xx(DecodeString("ãëçðò×ëÒÛÚµ¾»©\u0091", ""), items);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_._xx_xx____x_xxxxxx_x___x>>(request);
		}
		/// <summary>
		/// Attaches id and value under the shared factory enum value and returns the shared result
		/// type synchronously.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _x_xx_x_xxx_xxxx__x__x_x(System.Guid id, string value) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("/æøçýíêÂÓÒ¡æ\u0083¢¼\u0088\u0085\u0087©{gsRlWCAh$8 $)", "\u0013Qu¢&b¦"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString(":)9=,\u0008", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", ""), value);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches no values beyond the factory enum value; the reply wraps a List of items.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<System.Collections.Generic.List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x_xxxxx_xx_x_xx_>> _x_x_xx__xxxxxxxxxxx_x_() {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "sYl6ÌYe¾"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<System.Collections.Generic.List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x_xxxxx_xx_x_xx_>>>(request);
		}
		/// <summary>
		/// Attaches two Guids and then a string, in signature order, and sends synchronously.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _x__xxxxxxxxx_x__xx_xx__(System.Guid id, System.Guid otherId, string value) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", ""), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("øÓÉÆØô\u00A0", "æ×8£tZÜ"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("\u0093E~fq\u0012f[AT,88\">\u0012\u0004\u001B\u0015Ëí", "/M\u0014l\u009Aô\u0098¨°XÆáø¸V$2"), (object)otherId).__xx__x_x___xx___xx___xx(DecodeString("", ""), value);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches one id under the shared factory enum value and returns the shared result type.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x __xxxxx__x_______x_xx_(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "4¯ÆÁ©MN"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("", "ßu\u0088t<SBò"), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches two Guids and awaits the second async send; the reply wraps a DateTime.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<System.DateTime>> __xx__x_xx__x___x_x_xxx(System.Guid id, System.Guid otherId) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("òÍÝÀØ¶\u0087½¾\u0089\u0084Á²\u0099pJfmADFXY->\u001C7;\u000F\u000B\u001D\u001EæÍñãûñÅÞß", ""), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("ÖÉ£\u00A0¾\u009Eº", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("smTFM]Q&$%\u0011;", "H¨¦z\u0084"), (object)otherId);
			return await _requestService._x_x_x_xxx____x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<System.DateTime>>(request);
		}
		/// <summary>
		/// Same two-Guid shape as the call above, but with the other factory enum value and a reply
		/// type shared with the range and single-id calls.
		/// </summary>
		public override async System.Threading.Tasks.Task<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_____x___xxx_x__x__xx> __x___xx_____x_x_x_____(System.Guid id, System.Guid otherId) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "¦Ù\u001CÀW±Ö\u008C$L"), _xxx__x_xxxx_x____x___x.__x___x_xxxx__x_x_____xx).__xx__x_x___xx___xx___xx(DecodeString("", "\u0083ÄÉHK\u008F"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("UO6(3?3\0\u0002\u00073å", ""), (object)otherId);
			return await _requestService._x_x_x_xxx____x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_____x___xxx_x__x__xx>(request);
		}
		/// <summary>
		/// Attaches a single Guid under a decoded name; the reply is the shared result type,
		/// returned synchronously.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x __x_x___xx__xxxxxx_____x(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("UhfmG[|XY,/|\u0008\u0004\u0005\0\0\u0018ÁóæüÒÉÏÙý\u00A0©¾\u00AD±\u0092", "ÅlÆ\r¿ô\u009Cßü1"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("\u008D¨\u0085\u0083\u00964LaoJFB^D$8:5\u000F!\u000B", ""), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches the stream through a dedicated method rather than the named-value one. It sends
		/// through the generic method that is otherwise used only by one filter query below. The
		/// stream is neither disposed nor repositioned here, so the caller keeps ownership of it.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x __xx_xxx______x_x_x_xxxx(System.IO.Stream stream) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("\u009C³¯\u0092\u008E\u0080µnofu2w^PT)3\n<=\u0004\u0004\u001E\u000B\u000BïîÖîÌÍÜÒ", "\u000C¬¡u\u008D:¹û"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).____x__x_x__x_xxxxx__xxx(DecodeString("Aer}OG\\BT'\t'7\u0004\u000B\u000B[\u0006êú", ""), stream);
			return _requestService._xxxxxxx_x_______xx_x__x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches id, otherId, data and kind, then flag before ids. The chain order therefore
		/// differs from the parameter order.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__> ___x___xx__x___xx_xx(System.Guid id, System.Guid otherId, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__xxxxx_xxx___xx__x_x_xx data, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x__x_xxx___xxx____x_x kind, System.Collections.Generic.List<System.Guid> ids, bool flag) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "}Ü2¸ym")).__xx__x_x___xx___xx___xx(DecodeString("_JT\"\u0001+", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("ÊÝ×Ôª\u0082¶", ""), (object)otherId).__xx__x_x___xx___xx___xx(DecodeString("", "t<y\u0014\u0094"), data).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)kind).__xx__x_x___xx___xx___xx(DecodeString("íøÞðÇÏÚæÅ\u00AD©", ".Ww\u0087ªíãE\u008Eè"), (object)flag).__xx__x_x___xx___xx___xx(DecodeString("JFM!$&89\r\u001E\u0002,\u0010ÔèâþÐÝ", ""), ids);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__>>(request);
		}
		/// <summary>
		/// The buffer and count are handed to a dedicated method together with a fixed member of
		/// another enum, before any named values. The array is passed whole with count beside it,
		/// and nothing here checks count against buffer.Length. chunkIndex and position are
		/// attached afterwards.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _x_x_x__x__xx_x__x_xxx_(System.Guid id, byte[] buffer, int chunkIndex, int count, long position) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", ""), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_)._xx_x__xx_x_xxx_xx_____x(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x__x__x____x_x___xxx, buffer, count).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", "I6\u008C¯"), (object)chunkIndex).__xx__x_x___xx___xx___xx(DecodeString("\u0002\u0012ðêþÛÙÓËÆï¦¤¥", "-e®5áN?Coé"), (object)position);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches id and a long size under the shared factory enum value, with no check that size
		/// is non-negative.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x __xxxx_xxxxx_x_x_x_____x(System.Guid id, long size) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("ÛêäëÁÙþÖ§®\u00ADú\u0095\u008D\u0083\u0085\u0091akgoy`FX]Q2\u001E-5\u0001-\u0015\u001B\nä", "ûÂha0\u001Cbºy\u007F\u0099õN|Àþ"), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("àãÏËæÒ", ""), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", "¨F\u008FW±gu"), (object)size);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches id, the int number and value in signature order, and sends synchronously.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x __xx______x___x_______xx(System.Guid id, int number, string value) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", ""), _xxx__x_xxxx_x____x___x._xxxxxx___x__xxxxx___x_).__xx__x_x___xx___xx___xx(DecodeString("", "\u0092øy_¸j'"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("úÈÒÀÞÿ¬¿¿¬", ""), (object)number).__xx__x_x___xx___xx___xx(DecodeString("Q'\u007F", ""), value);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Passes no factory enum value and attaches one id. Its result type is used by no other
		/// member.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_xxx__x__xxx__xxx_ _xx__x____x_x__x__xx__x(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("ÍÀÞÅß³\u0084\u00A0±´\u0087Äµ\u009CuKzdoAEFj9)-\u0006(\u0002\u001E\u0004\u000B", "\u0092Á»\u008E")).__xx__x_x___xx___xx___xx(DecodeString("\tøæìßù", "\u0092pm\nûÀa"), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_xxx__x__xxx__xxx_>(request);
		}
		/// <summary>
		/// Attaches one id with no factory enum value and returns the shared result type.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _xxx__xx_____xxxx__xx___(System.Guid id) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("", "")).__xx__x_x___xx___xx___xx(DecodeString("oZDRq[", "Vì\u0003Õ(à&1"), (object)id);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>(request);
		}
		/// <summary>
		/// Attaches id and the boxed flag; the reply wraps a type that no other member returns.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_xxxxx__xxx_x___xxxx> _xxxxxx_xxx_xxxxx_xx(System.Guid id, bool flag) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("B}mPHFw-.94q#\u0005\u001D\u001BíáõóÎÝÅÑ", "Öhgjr+\u000E-")).__xx__x_x___xx___xx___xx(DecodeString("»¶¸¾\u00AD\u008F", "é\u0090\u0090½ô"), (object)id).__xx__x_x___xx___xx___xx(DecodeString("", ""), (object)flag);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.___x_xxxxx__xxx_x___xxxx>>(request);
		}
		/// <summary>
		/// Attaches the single filter argument boxed; the reply wraps an item type that the next
		/// member also returns.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.____x_xx____xx___x> _x__xx_xxxx_xx_xx_x_____(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x___x_x_x___xxx__xx filter) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("Rm}`xVg]^)$a\u00129\u0017+\u0004\u000C\u0017ããàòÁÈÄÒÚ\u0090¼·»\u0095\u008D¦\u0098\u009Bj", "Ù\u0084\u009C\u0006nè¨]Z|çõ(Ù")).__xx__x_x___xx___xx___xx(DecodeString("ñõÐÞÃÑÝ³¹½´\u008Cª\u0098\u0096\u0090hhx", ""), (object)filter);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.____x_xx____xx___x>>(request);
		}
		/// <summary>
		/// Same reply type as the member above, but it adds two boxed bools. It also sends through
		/// the generic method shared with the stream upload rather than the usual synchronous one.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.____x_xx____xx___x> __x_x___x_xx_x_xx__xxxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x___x_x_x___xxx__xx filter, bool firstFlag, bool secondFlag) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("\u009Aµ¥¨\u0080\u009E¿\u0095e`s8Y@XfT =;>8\n\u001F\u001B\u001AáóëñÉÓÎÐÌÚ\u008F£²´", "\u008AmÊ\u0007;4ýÑW¯p×Òz\u0081")).__xx__x_x___xx___xx___xx(DecodeString("& ##,\u000C\u000E\u0006\u000EèçáÕõÅÅÜÜ¬", ""), (object)filter).__xx__x_x___xx___xx___xx(DecodeString("", "³\u001FKb0QqËuá\u009Cà\u0019"), (object)firstFlag).__xx__x_x___xx___xx___xx(DecodeString("", "WØÃû¥Y"), (object)secondFlag);
			return _requestService._xxxxxxx_x_______xx_x__x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.____x_xx____xx___x>>(request);
		}
		/// <summary>
		/// Attaches one boxed bool; the reply wraps an item type from the same group as the two
		/// filter queries above, but a different one.
		/// </summary>
		public override WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.____xxx____xx__xxxx_x_xx> _xx____xx___xxxxxx___(bool flag) {
			_x_x__x________x__x___ request = _requestService._xx_x__xx__xx__x_x______(DecodeString("wN@O%5\u0002:;\n\t^-\u000FâìàþãÊÓØË«¸\u0080®\u0080\u009C\u009A\u0085", "O\u009A\u0012(Ku")).__xx__x_x___xx___xx___xx(DecodeString("\u0007\u0006=àþøîú", ""), (object)flag);
			return _requestService.____xx_xx__xx_x_x__x_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__.____xxx____xx__xxxx_x_xx>>(request);
		}
	}
}
