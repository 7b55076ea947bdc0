using WelreLio.__x__x_xx____x______x_x_;
namespace WelreLio._x_x_x_________xx_____x;
[__xxxxxx_x_xxxxx___x_x_("BrainVisible")]
public class BrainVisbleMenuEnablementEvaluator : _x___x_xx__xx_x____x__
{
	public override bool _xx__x_____x_xx___x_xx_ => true;

	public override bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ window)
	{
		if (window != null && window._x_xx__xx__x__x_x_xx_ != null)
		{
			return true;
		}
		return false;
	}
}
