/*
 * Validates account licence data, copies it into shared static state, records how the account was
 * obtained, and can offer a follow-up action when the application first becomes licensed. Both
 * public static entry points funnel into UpdateLicense. The licensed flag that UpdateLicense reads
 * before and after its writes is also what the overridden property exposes. Instances pass the
 * dependency resolver to the base class and keep their own reference so Resolve can forward to it.
 */
using System;
using System.Threading.Tasks;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class DesktopApplication : __x__x_x_x_x__xxxxxx__x_
	{
		/// <summary>
		/// Kept only so Resolve can forward generic lookups to the same resolver the base class
		/// received.
		/// </summary>
		private readonly IDependencyResolver _dependencyResolver;

		public DesktopApplication(IDependencyResolver dependencyResolver) : base(dependencyResolver)
		{
			_dependencyResolver = dependencyResolver;
		}

		/// <summary>
		/// Reads the same static flag that UpdateLicense samples before and after it stores the new
		/// licence fields.
		/// </summary>
		public override bool _x_x_xx___x_xx_xxx__x_ => ___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x;

		/// <summary>
		/// Passing a null authentication result makes UpdateLicense take the branch that records
		/// the account info alone.
		/// </summary>
		public static void ApplyAccountInfo(______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x_xxxx_xxx__xx___xx accountInfo, Guid brainId, bool allowFollowUp)
		{
			UpdateLicense(null, accountInfo, brainId, null, allowFollowUp);
		}

		/// <summary>
		/// The account info is read from the result itself, so a null result raises
		/// NullReferenceException here, before UpdateLicense runs.
		/// </summary>
		public static void ApplyAuthenticationResult(_x_________xxx___xx_xxx_.__x__xx_xx_xxxx_xxxxx__x authenticationResult, Guid brainId, string accountName, bool allowFollowUp)
		{
			UpdateLicense(authenticationResult, authenticationResult.AccountInfo, brainId, accountName, allowFollowUp);
		}

		private static void UpdateLicense(_x_________xxx___xx_xxx_.__x__xx_xx_xxxx_xxxxx__x authenticationResult, ______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x_xxxx_xxx__xx___xx accountInfo, Guid brainId, string accountName, bool allowFollowUp)
		{
			// When this validation of the four licence fields fails, nothing is stored and no
			// prompt is shown.
			if (___xx__xx__xx___xxx_x_x._x_x_xxx___x____x_xxx_x._x_xx___xxxxx___x__xx_(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
			{
				// Captured before the writes below so the later check can detect a change from
				// unlicensed to licensed.
				var wasLicensed = ___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x;
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx_x__xxx_xxx_x_x_____x = accountInfo.LVer;
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___x_x___xx_xxxx_x_x__x = accountInfo.LVUntil;
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx___x_x_x_x__x_x_x__x = accountInfo.LHCheck;
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xx_xxxx__xxxxxxxxxxxx = accountInfo.ServicesExpiration;
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx_xx_xxx_x_xx_xxxx = accountInfo.AccountType;
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx_xx_xxx_x_xxxxxxxx = accountInfo.Message;

				// A present authentication result is stored together with the account name;
				// otherwise only the account info is recorded.
				if (authenticationResult != null)
				{
					___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_x______xx_xx____x_x_x(authenticationResult, brainId, accountName);
				}
				else
				{
					___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.__xxxxxx__x__x__x__x_x__(accountInfo, brainId);
				}

				// Because && short-circuits, the dialog is shown only after the first four
				// conditions hold, and its returned text is compared with a localized value to
				// decide whether to continue.
				if (!wasLicensed && ___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x && ___xx__xx__xx___xxx_x_x.__x_xx_x__xx_xx_x___x_ && allowFollowUp && ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._xxxxx____x_xxx_x(
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ZÀÑÐJé"), 0, false),
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("±\u008CchQ\u007FK]YXPk\u0019#=\u0013\t\u000B\u00139áÿ÷úÔÂÊ", "\u0013òÀ1A{\u001EK"), 1, false),
					new string[]
					{
						WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ü°¸§µ\u008FÆ\u00A0½", ""), 0, false),
						WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("x4<;93J(\u0013\u0017ãââ", "\u0090Æê÷ÕÄÐbê=\u0008rO"), 0, false)
					}) == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0001?%,0\u0008C;0", "íä\u0090ß{6e{å¶¸\r"), 0, false)
				)
				{
					// The task is not awaited, so UpdateLicense returns at once; the task waits
					// one second before calling the follow-up with true.
					_x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(Task.Run(() =>
					{
						System.Threading.Thread.Sleep(1000);
						___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x____x___xx_xx__xx_x__x(true);
					}));
				}
			}
		}

		public T Resolve<T>() where T : class
		{
			// Forwards to the resolver held in the field, so it sees the same registrations as the
			// base class.
			return _dependencyResolver.___xxxx_xxxx__x__x_xx<T>();
		}

		/// <summary>
		/// The seed is the sum of the first four key characters; each character is XORed with (seed
		/// + index * 7) % 255, e.g. seed 100 at index 2 gives 114. Applying the same XOR again
		/// restores the input.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));

			return new string(chars);
		}
	}
}
