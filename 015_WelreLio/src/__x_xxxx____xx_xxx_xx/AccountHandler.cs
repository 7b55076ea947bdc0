/*
 * Applies account data to shared static state: ApplyAccountInfo and ApplyLoginResponse both route
 * into UpdateAccount, which acts only when a static check over LVUntil, LVer, AccountType and
 * LHCheck returns true. It then copies six account fields into one static object and hands either
 * the login response or the account info to another static member. When a flag that was false
 * before the copy is now true, it can run a follow-up call one second later on a background task.
 * Resolve forwards to the injected resolver, and DecodeString turns the encoded literals into text
 * at run time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.__x___x___xx__x_x_xxxxx;

namespace WelreLio.__x_xxxx____xx_xxx_xx {

	public class AccountHandler : WelreLio.___x_xx_xx_xx_xx_x___x__.__xx_x_x_x_xx__x_xxxx___ {
		private readonly WelreLio.Core.IDependencyResolver dependencyResolver;

		/// <summary>
		/// Keeps the same resolver the base class receives, so Resolve can use it directly.
		/// </summary>
		public AccountHandler(WelreLio.Core.IDependencyResolver resolver)
			: base(resolver) {
			dependencyResolver = resolver;
		}
		
		/// <summary>
		/// Passes null for the response and the login, which sends UpdateAccount down the branch
		/// that uses only the account info.
		/// </summary>
		public static void ApplyAccountInfo(__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x accountInfo, Guid userId, bool notify) {
			UpdateAccount(null, accountInfo, userId, null, notify);
		}
		
		/// <summary>
		/// response must be non-null, because its AccountInfo is read before UpdateAccount runs.
		/// </summary>
		public static void ApplyLoginResponse(__xx___xx_x_x_x____x._xxx__xxxx_x_xxx__x__xxx response, Guid userId, string login, bool notify) {
			UpdateAccount(response, response.AccountInfo, userId, login, notify);
		}
		
		private static void UpdateAccount(__xx___xx_x_x_x____x._xxx__xxxx_x_xxx__x__xxx response, __xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._xxxx__x____xx___x___x_x accountInfo, Guid userId, string login, bool notify) {
			// If the check returns false, nothing is copied and no follow-up call is made.
			if (__xx_x___xx_xxx_x____x.___xxx_xx____xx_xx__xx_x._x__xxx_xxxx__x_x___xxxx(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck)) {
				// Read before any field is written, so the final condition can detect a change
				// from false to true caused by this update.
				var wasLicensed = __xx_x___xx_xxx_x____x.__xx__x__xxxxx___xxx_;
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx___x__xx_x_xx___ = accountInfo.LVer;
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____xx___x_x___x__x___xx = accountInfo.LVUntil;
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxxxx_xx___xxxxxx = accountInfo.LHCheck;
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__xx_xx___x_xx_x_x__ = accountInfo.ServicesExpiration;
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx___x__x_x_xxxxx__ = accountInfo.AccountType;
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__x_x____x________ = accountInfo.Message;
				if (response != null) {
					__xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__xx____xxx_x__xxx_____x(response, userId, login);
				}
				else {
					__xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xxxxxx_xxx_x_x__x_xxxxx(accountInfo, userId);
				}
				// Because && short-circuits, the text-returning call is made only when the flag
				// turned true, the second flag is set and notify is true. The delayed step runs
				// only when that call's result equals the last text.
				if (!wasLicensed && __xx_x___xx_xxx_x____x.__xx__x__xxxxx___xxx_ && __xx_x___xx_xxx_x____x.____xx__xxxx__x__xx____ && notify && __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("1\u000CàéÖþÈÜÆÙÓê\u009E¢¾\u0092\u0086\u008A\u0090¸a\u007FwzTBJ", ""), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("kadDv]l[", "Á \u00ADRÂåpáõf"), 1, false), new[] {_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("_Q_FV.i\u0001\u001E", ":Ç\u0098\u0082"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("#\u001D\u001B\u0002\u0012ê¥ÑøÎÄËÙ", "ÒÚ]Vé\r\u000E=Ò"), 0, false)}) == _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("¬\u0080\u0088pd|7ol", "åá)ý"), 0, false)) {
					// The one-second wait runs on a thread-pool task instead of the caller's
					// thread, and the task is passed on for exception logging.
					_xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(Task.Run(() => {
						Thread.Sleep(1000);
						__xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._____xx_xx_xxx_xx___x_x_(true);
					}));
				}
			}
		}
		
		public T Resolve<T>() where T : class {
			return dependencyResolver.__x_xxx___xxxx__x__x_xx<T>();
		}

		private static string DecodeString(string value, string key) {
			// key must have at least four characters or the indexing throws; the sum of the first
			// four, cast to char, becomes the seed.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				// % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255; with a
				// seed of 300 the masks start 45, 52, 59. Running the result through again with
				// the same key restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
