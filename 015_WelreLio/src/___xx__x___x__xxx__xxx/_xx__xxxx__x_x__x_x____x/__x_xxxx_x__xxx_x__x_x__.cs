/*
 * Deletes a local brain after refusing if any store for it is still open and after the user
 * confirms. The confirmation is checked by comparing the dialog's returned text with a localized
 * string. The deletion runs on a logged background task, inside an operation that is started first
 * and ended last. The brain file is removed before the brain's store records are deleted.
 */
using System;

using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___xx__x___x__xxx__xxx._xx_xx___xx_x____x__;
using WelreLio.___xx__x___x__xxx__xxx._x____xx_x_xx_xxx__xx_;
using WelreLio.___xx__x___x__xxx__xxx._x_xx___xx_x______x__x;
using WelreLio.___xx__x___x__xxx__xxx.xx____xxx__;
using WelreLio._x_x___xxx_xx___xxx__x_;


namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;

[___x_________xxxx______x("Brain.DeleteLocalBrain")]
public class __x_xxxx_x__xxx_x__x_x__ : _x_xxxx___x_x____xxx__xx
{
	protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx _x___x_x__xx__xx_____xx_)
	{
		// Works on the currently selected brain held by the base class.
		var brain = ____x_____x___xxxxxxx_x;
		_xx_____xx_xxxx_xx__xxx_._x___xxxxx__xxxxx_xxxxx_.__xx________xx___xx___x();
		var openStores =
			_xx_____xx_xxxx_xx__xxx_._xx_xx___x___xxxx_xx
				._xx_____xx___x_x_x___xxx(brain.__xx__xx__x_x_xxx___x__x);
		// If any store for this brain is open, a message is shown and nothing is deleted.
		if (openStores.Count() > 0)
		{
			_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(
				WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
					.GetText(Decode("ÞÈÉÃÙÚê\u008F·µ\u0085\u0093\u008B·\u008Eeb|7tNZYY",
						"©ÆÄeÒê\u0010")),
				WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
					.GetText(Decode("", "sÕù\u000BÚ\u0019\u0005x")));
			return;
		}

		var confirmDialog = new __xx_xxxxxxx_x_x_xxx_(brain._xxx__x__x_x____xxxx_xx_, false);
		// The dialog returns a string, and only an exact match with the localized confirmation
		// text starts the deletion.
		if (confirmDialog.____xx_______xxx_xxx_xx_(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx) ==
		    WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
		    .GetText(Decode("E{ahLD\u001F|Z*( >", "Çxh^_\n\u008F÷")))
		{
			WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.EnableExceptionLogging(Task.Run((Action)(() =>
			{
				// The returned operation id is needed later to end this same operation.
				var operationId = _xx_____xx_xxxx_xx__xxx_
					._x__x___xx__________x__._x__xx_x_____x____x_xx_x(
						WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
							.GetText(
								Decode("ÞÈÉÃÙÚê\u008F·µ\u0085\u0093\u008B·\u008Eeb|7tNZYY",
									"]i{XþXjµ\u0001on\u0008")));
				var brainFile =
					_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._x____xxxx_xx___x___xx(
						brain._xx_x____x_xx_xx_x_x____, false);
				// The file is removed only if it exists, so a missing file does not stop the store
				// cleanup.
				if (File.Exists(brainFile)) File.Delete(brainFile);
				var brainStore = _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<
					WelreLio.___x__xx_xxx__x__xx_xx_.__xxxxxxx__xxx_x_x__x__x>();
				// The disposable returned here scopes the store while the brain's records are
				// deleted, and is released afterwards.
				using (brainStore.__x_xx_x___x_x_x_xxxx_xx((Tuple<Guid, Guid>?)null))
				{
					_xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__
						._xx_____x__x_xxx_____xx(
							brain.__xx__xx__x_x_xxx___x__x, brain._xxx__x__x_x____xxxx_xx_,
							brainStore,
							true);
				}

				// Ends the operation started above.
				_xx_____xx_xxxx_xx__xxx_._x__x___xx__________x__
					._xxxx___xx_xxxxx_x_xxx__(
						operationId);
			})));
		}
	}

	/// <summary>
	/// The command is available only when the flag is set and the selected brain's kind is one of
	/// two specific values.
	/// </summary>
	public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
	{
		return __x_____xxxxx__xxx__x_x_ &&
		       (____x_____x___xxxxxxx_x._xx___x__x____xx_x__x_ ==
		        WelreLio.___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.__x_xxx_x___xx___xx__ ||
		        ____x_____x___xxxxxxx_x._xx___x__x____xx_x__x_ ==
		        WelreLio.___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.__x_xxx_x_x_xx_xxxx_x_);
	}

	/// <summary>
	/// Fixed to false for this command.
	/// </summary>
	public override bool __xx_xx_x__x_____xx_x_x_ => false;

	/// <summary>
	/// Same XOR decoding as the other commands: the seed is the sum of the first four key
	/// characters, and each character is XORed with (seed + index*7) % 255.
	/// </summary>
	private static string Decode(string value, string key)
	{
		var seed = (char)(key[0] + key[1] +
		                  key[2] + key[3]);
		var chars = value.ToCharArray();
		for (var index = 0; index < chars.Length; index++)
			chars[index] =
				(char)(chars[index] ^ ((seed + index * 7) % 255));
		return new string(chars);
	}

	/// <summary>
	/// Also fixed to false for this command.
	/// </summary>
	public override bool _xxx_x__xx__xxxx_xx_x_x => false;
}
