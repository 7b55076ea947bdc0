/*
 * A command registered under `Notes.UpgradeToPro` that is available and visible only while a
 * settings flag is false, the opposite of what the base availability check requires. Executing it
 * shows two localized texts, and its generation step does nothing. It does not call the base
 * checks, so the base's other conditions do not apply.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.________x_x_x___x_x;
using WelreLio.___x____________xx;
using WelreLio.___x____________x_xx._____x__x__x__x__xxxx;
using WelreLio.___x____________xx._xx__x___x_x___x___x___x;
using WelreLio.__x__x_xx_x____x_.__x__x__xx_xx_x_xxx__;
using WelreLio.__x__x_xx_x____x_.__x__x__xxxxx__xx___;
using WelreLio.__x__x_xxxxx_xx___.__x_xx_x_xxx__x____x___;
using WelreLio.__x__x_xxxxx_xx___._x_xx___x_x_xxxx____x_;
using WelreLio._________xxx__x_;
using WelreLio._______x_x_x____xx;
using WelreLio._____x__x__xxx__x_;
using WelreLio._____________x_xx;
using WelreLio._______________xx;
using WelreLio._______x__x_xx___;
using WelreLio._____x_xxxxxx_x_;
using WelreLio._xx_x_xx__x____x_;
using WelreLio._x_x___xx_x_xx;
using WelreLio._x_____x__x_x_xx__x___;
using WelreLio._____xxx__x_x_x___x_;
using WelreLio._______x___x__x__;
using WelreLio._________x_x_x_;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x__x_x_x_x_xxx_xxxx_x;
using WelreLio._______x___x_xx_;
using OpenAI.ObjectModels.RequestModels;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x;

[___x_x_x__x_xxx__xxxxxx_("Notes.UpgradeToPro")]
public class _xx_xxxx_____x__xxx___ : _x__xx___x__x_x_xxx_____
{
	/// <summary>
	/// Ignores the base check entirely; the result depends only on the negated flag.
	/// </summary>
	public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ context)
	{
		return !_xxxxxxxx_xx__x___xx_x__._xxx_xxxxxxx_x_x_____;
	}

	/// <summary>
	/// Uses the same single condition as the availability check.
	/// </summary>
	public override bool _xx___xxx___x__x_x_xx(______x____x___xxx_x_ context)
	{
		return !_xxxxxxxx_xx__x___xx_x__._xxx_xxxxxxx_x_x_____;
	}

	/// <summary>
	/// Passes two localized texts, selected with indices 0 and 1.
	/// </summary>
	protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ context)
	{
		_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("2\tçìÕó÷ÑÅÜÔï\u009D¿±¯\u0085\u008F\u0097\u00ADnX}y", "âó\u0090\r·¬\u0094r"), 0, trueData: false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 1, trueData: false));
	}

	/// <summary>
	/// The body is empty, so the returned task completes immediately.
	/// </summary>
	protected override async Task ____x_x_x__x___xxx_xx__(_x_xx_xx____x_xxx_xx_xxx workspace, string input, CancellationToken cancellationToken, SynchronizationContext syncContext, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progressMessage = null)
	{
	}

	/// <summary>
	/// Repeats the base class's private helper, which this class cannot call; it behaves
	/// identically.
	/// </summary>
	private static string Unscramble(string value, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = value.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (char)((int)(c + i * 7) % 255));
		}
		return new string(array);
	}
}
