/*
 * IocContainer wraps an IDependencyResolver, passing it to its base class and keeping its own
 * reference for Resolve<T>. Both public StartApplication overloads lead into the private one. That
 * method checks four of the account's values and, if the check passes, copies the account's fields
 * into static state and starts from the session, or from the account when there is no session. If
 * the licence flag has just become true and open is set, it shows a prompt, and only the matching
 * answer schedules a delayed background call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio.Desktop
{
	/// <summary>
	/// A wrapper around an <see cref="IDependencyResolver"/>.
	/// </summary>
	public class IocContainer : ___xx_xx__xxxxxxxxxxx_x_
	{
		private readonly IDependencyResolver _tinyIoCContainer;

		/// <summary>
		/// The same resolver goes to the base constructor and into the field.
		/// </summary>
		public IocContainer(IDependencyResolver tinyIoCContainer)
			: base(tinyIoCContainer)
		{
			_tinyIoCContainer = tinyIoCContainer;
		}

		public override bool IsLicensed => _xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____;

		/// <summary>
		/// Starts without a session or track ID, so the private overload takes the account-only
		/// path.
		/// </summary>
		public static void StartApplication(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___xxx__x_x_x_x_xx____xx account, Guid dataOwnerId, bool open)
		{
			StartApplication(null, account, dataOwnerId, null, open);
		}

		/// <summary>
		/// The account comes from session.AccountInfo, so session must not be null here.
		/// </summary>
		public static void StartApplication(___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._xxxxx____x_xx_x_xx_x__x session, Guid switchToDataOwnerId, string trackId, bool open)
		{
			StartApplication(session, session.AccountInfo, switchToDataOwnerId, trackId, open);
		}

		private static void StartApplication(___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._xxxxx____x_xx_x_xx_x__x session, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___xxx__x_x_x_x_xx____xx account, Guid switchToDataOwnerId, string trackId, bool open)
		{
			// If the check fails, nothing is changed and nothing is started.
			if (_xxx_x__x__x__xxxx__xx__._xx_xxx_xxxxx_x__x__xxxx.___xx_xxxxx_x_xx__xxx_x_(account.LVUntil, account.LVer, account.AccountType, account.LHCheck))
			{
				// Saved before the fields are copied, so the test below fires only when the
				// licence flag turns from false to true during this call.
				bool wasLicensed = _xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_____x_xxx_x_xx_x_xx__ = account.LVer;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxxx__x__x_x__xxx__x_xx = account.LVUntil;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x_xxxx_x_xx__x__x_x_x = account.LHCheck;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x___xxx_xx_xx_xxx____ = account.ServicesExpiration;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx_x__x_____xx_x_x__xx = account.AccountType;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._______x_xx_x_xx__x_x___ = account.Message;

				if (session != null)
				{
					_xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x__x_xxx______xx__x___(session, switchToDataOwnerId, trackId);
				}
				else
				{
					_xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._xx___xx___xx__xxxx____x(account, switchToDataOwnerId);
				}

				// All the conditions must hold, and the prompt's result must equal the expected
				// text, before the background call is scheduled.
				if (!wasLicensed && _xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____ && _xxx_x__x__x__xxxx__xx__.____xxxx____xxx_x___x_x_ && open
					&& _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xxxx_x_x_x___xxxxxxx__(
						___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("îÝÓØ\u0081¯»\u00AD\u0089\u0088\u0080Û©tl`xDBjPH&)%=;", "\u0007U2\u001A"), 0, false),
						___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", ""), 1, false),
						new string[]
						{
							___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("°\u008Cu|`x3k`", ""), 0, false),
							___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0083½»¢²\u008AÅ±\u0098okjz", "x8¹WÏøBùÜ¨D\u0019a"), 0, false)
						})
					== ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("sMK2\":u-\"", "z]\u007FÙÜ\u0093^"), 0, false))
				{
					// The task is handed on rather than awaited, so StartApplication returns at
					// once and the call runs about one second later on a pool thread.
					_xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(delegate
					{
						Thread.Sleep(1000);
						_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_______xx_x_____x___x(true);
					}));
				}
			}
		}

		public T Resolve<T>() where T : class
		{
			return _tinyIoCContainer.__xx_xx_xxxx___xx_x___x<T>();
		}

		/// <summary>
		/// Same routine as ImageFactory.DecodeString, kept as a private copy in this class.
		/// </summary>
		private static string DecodeString(string value, string salt)
		{
			char key = (char)(salt[0]
				+ salt[1]
				+ salt[2]
				+ salt[3]);

			var b = value.ToCharArray();
			for (var i = 0; i < b.Length; i++)
			{
				b[i] = (char)(b[i] ^ ((key + i * 7) % 255));
			}

			return new string(b);
		}
	}
}
