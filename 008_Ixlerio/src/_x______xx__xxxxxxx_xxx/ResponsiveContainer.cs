/*
 * Defines a container subclass: its constructor builds a WinUI-aliased object, changes a shared
 * setting and then calls the wrapper view, and its width-and-height override runs the base logic
 * before applying fixed values.
 */
using WelreLio.Sys;
using Ixlerio._x_x__xx_x__x___xx______;
using Ixlerio._xx__x_x__x____x___x_x_x;
using Ixlerio._x__x_xx_x__x_x_____xx.___x___xx_____xx_x___x;
using Ixlerio._x__xx__x_xxxxx_xx______;
using WinUI = Ixlerio._x__xx__x_xxxxx_xx______.__xxxx___x____xxx_x___x_;

namespace Ixlerio._x______xx__xxxxxxx_xxx
{
	public class ResponsiveContainer : ___x_x__xxx_xx_x_x____
	{
		public ResponsiveContainer(IIxlerioWrapperView wrapperView) : base(wrapperView)
		{
			_xx_xxx_x_____xx___xx__ = new WinUI(_x_xxx_xxxx_xx__x_x_x_x._xxxxx__x_xx_x_xx___x_, true);
			____x_xx_x___x_xxxx_xxxx.__x__xxx_x____x____xx___ = ____x_xx_x___x_xxxx_xxxx._x_xx____x__xxxxx___x__;
			wrapperView.__x____x_xx___xx__x____();
		}
		public override void ___x__x_xxxxxx______x_(int width, int height)
		{
			// The base logic runs first, so the fixed values set below are applied after it.
			base.___x__x_xxxxxx______x_(width, height);
			_x__xx___x__xxxx__xx_x_x._x_x_x__xx_x___x___x_x__(5,15,4,5);
			_x__xx___x__xxxx__xx_x_x._x_xxx_xx_xxx___x_xx____ = true;
			_x__xx___x__xxxx__xx_x_x.________x__xxx_x______(0);
		}
		/// <summary>
		/// Plain auto-property that only stores and returns the value it is given.
		/// </summary>
		public override bool __xxxx_xx_x__x_xxxx_x__ { get; set; }
	}
}
