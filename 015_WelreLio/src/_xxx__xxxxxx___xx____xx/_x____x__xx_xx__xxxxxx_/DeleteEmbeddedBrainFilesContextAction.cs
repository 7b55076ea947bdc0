/*
 * Deletes a brain's local files after a check and a user confirmation. If a lookup by one of the
 * brain's identifiers returns any item, it shows a message and stops. Otherwise it shows a
 * confirmation dialog, and only the matching result starts the work on the thread pool. That work
 * begins an operation, deletes the file at a computed path, and runs a removal call inside a
 * tracker scope. It then passes the identifier returned at the start to a closing call.
 */
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxx__xxxxxx___xx___;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Brain.DeleteLocalBrain")]
public class DeleteEmbeddedBrainFilesContextAction : __xx___x___xx______xx___
{
    protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx _xx____x_x___xx________x)
    {
		WelreLio._xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ brain = _x________x_____x____x_;
		__x__x_xx__x_x_xx___x_x.____x_x_____xxxx__x_xxx_.___x_xx____x_x_xxx_xxx_();
		// Any returned item stops the action before the confirmation dialog appears.
		if (__x__x_xx__x_x_xx___x_x._x__x_x_x___x_xxx_xxx__x._x_x_x_xxx_x_____xxx_xxx(brain._x___x__x_xx_xxx_xxxxxx).Count() > 0)
		{
			__x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(WelreLio._x_xxx__xx_xxx___.BrainFileLocalization.CannotDeleteFilesBrainIsAParent_Title, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("rT%'=>N#\u000B\u0019\u0019÷ïÓêþÏÃ\u009Aù°¨¹¹\u0097\u008B¹\u0080\u009F", "SÕRº¥JI\u008D\u000FJ"), 0, false));
			return;
		}
		_x_xxx__x_xx____xxx_xxxx dialog = new _x_xxx__x_xx____xxx_xxxx(brain.___x__x__xx______xxxx__x, false);
		// Any dialog result other than this resource value leaves the files untouched.
		if (dialog._x__x_____x_x_xx_xxxx__x(_x_x_x__xx__xxx___x_xx__.______xxxxx_xx__xxxx___x) == WelreLio._x_xxx__xx_xxx___.BrainMetadataResources.do_delete_brain_confirmation_message)
		{
			WelreLio._x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x.EnableExceptionLogging(Task.Run(delegate
			{
				// The identifier returned here is held until the closing call at the end of the
				// task.
				System.Guid copyId = __x__x_xx__x_x_xx___x_x._xxx__x_xxx_xx__x__x_x.__x_____x___x_x__xxxxxxx(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("[OLXT%g\u001422\0\u0018\u00168óéæø³ðÂÆÕ¥", ""), 0, false));
				string filePath = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xxx_____xxxx___xxxxxx(brain._x__x___x___x____xxxx___, false);
				// Only a file that exists at the computed path is deleted.
				if (System.IO.File.Exists(filePath))
				{
					System.IO.File.Delete(filePath);
				}
				WelreLio._xxxx__xxx_x___x__xx_xx._xxx_xx_____xx_xx_x___ tracker = __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<WelreLio._xxxx__xxx_x___x__xx_xx._xxx_xx_____xx_xx_x___>();
				// The tracker's scope is disposed right after the removal call, so it covers only
				// that call.
				using (tracker._x__x_xx____x_x___x___((System.Tuple<System.Guid, System.Guid>)null))
				{
					__x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___.__x_xx___x___x_x_xx_xxx_(brain._x___x__x_xx_xxx_xxxxxx, brain.___x__x__xx______xxxx__x, tracker, true);
				}
				__x__x_xx__x_x_xx___x_x._xxx__x_xxx_xx__x__x_x.____x_x_xxx_xxx_xxx__x_x(copyId);
			}));
		}
    }

    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx ___xxx_x_xx_x__x_xxx_xx_)
    {
        // Requires the inherited flag and a mode of FilesOnly or Full; any other mode disables the
        // action.
        return __xx____x_xx_x_x_x___x__ && (_x________x_____x____x_._xx_x_xxx_xx_x_x____xx_x == WelreLio._xxxx__xxx_x___x__xx_xx.___x__x_xxx_x__x_xxx___.FilesOnly || _x________x_____x____x_._xx_x_xxx_xx_x_x____xx_x == WelreLio._xxxx__xxx_x___x__xx_xx.___x__x_xxx_x__x_xxx___.Full);
    }

    public override bool __xx_xxxx_x_xx_x_xx____x => false;

    public override bool __x_xxx_x__xx____xxxxx => false;

	/// <summary>
	/// The same XOR routine: the mask for index i is (c + 7i) mod 255, where c is the sum of the
	/// first four key characters.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
