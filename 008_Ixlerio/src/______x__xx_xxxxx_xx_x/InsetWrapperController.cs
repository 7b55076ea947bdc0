/*
 * Stores four inset values and pushes them to a possibly null member through ApplyInsets, which
 * then makes one further base call. The constructor sets a value, calls a view method, then
 * applies starting insets; the size override defers to the base class before setting a flag and
 * passing 0.
 */
using Ixlerio._________xxxx__x____xx.______x___xxxxxxxx____x.______x___xxxxxxx_x__xx__;
using Ixlerio.________x__xx__xxx_____x_xx__x_x.___;
using Ixlerio._________x_xxxxxxx___x_x___.____xxxxxx___xx_x;
using Ixlerio.______x__xx_xxxxx_xx_x;
using Ixlerio.__________x_____xx__x___xxx____xx.___x_xx_x__xxx_xxxxx.___x_____x_x_xxxx__x__x___;
using IxlerioWrapperNewLib.Processors;
using SkiaSharp;
using TextureAtlasMetaNew;
namespace Ixlerio.______x__xx_xxxxx_xx_x;
public class InsetWrapperController: _xxx_xxx__x__xx_xx_x__xx {
	private int _insetLeft;
	private int _insetTop;
	private int _insetRight;
	private int _insetBottom;
	public InsetWrapperController(IIxlerioWrapperView view) : base(view) {
		__x____x____xx_x____xxx_._____xx_xx__xxxxx_x___x = __x____x____xx_x____xxx_.__xx_x_xxxx_x___x_x_x__x;
		view._xx__xx____xxx___x__x___();
		// Starting insets are left 5, top 15, right 0, bottom 0.
		_xxxxxx_x___xx____x__xxx(5,15,0,0);
	}
	public override void _xxxx_x_x___xx___x(int width, int height) {
		base._xxxx_x_x___xx___x(width, height);
		// Unlike ApplyInsets, this access has no null check.
		_xx_____x_xxxx_xx_x____x.___x_xx___xxx_xxx_x___=true;
		_xx_____x_xxxx_xx_x____x.__x_x_x_xx__x_xxx__x___(0);
	}
	/// <summary>
	/// All four sides are overwritten together, then reapplied.
	/// </summary>
	public override void _xxxxxx_x___xx____x__xxx(int left, int top, int right, int bottom) {
		_insetLeft=left;
		_insetTop=top;
		_insetRight=right;
		_insetBottom=bottom;
		ApplyInsets();
	}
	private void ApplyInsets() {
		// Skipped when the member is null, though the next call still runs.
		_xx_____x_xxxx_xx_x____x?._xx__xxx_x_x_xxxx_xx___x(_insetLeft, _insetTop, _insetRight, _insetBottom);
		_xx_xxxxxxx__x___xx___();
	}
}
