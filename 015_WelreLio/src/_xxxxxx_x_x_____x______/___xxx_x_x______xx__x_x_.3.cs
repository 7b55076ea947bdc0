/*
 * Builds indented rows of settings controls and packs each into a caller's VBox. The label,
 * slider, combo box and plain-widget helpers each wrap their content in an HBox, while one helper
 * packs a built widget directly. The slider-row helper also records each setting, key and name in
 * a static list unless a static flag is set. It also keeps the row whose name matches a given
 * field. Two nested classes hold data: one pairs a value with display text, and one holds a
 * setting, key and name.
 */
using Ixlerio;
using SkiaSharp;
using System.Collections.Generic;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x___xx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__x___x__xx_x_xx__x_xx.__xx_x_x_x__xx_x___x____;
using WelreLio._xxxxxx_x_x_____x______;
using WelreLio.____xxxxx_x_x__x_x___._x_x_x______x_x_x____x_;
using Xwt;
using Xwt.Drawing;
using static WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____;
using static WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x_x__xx_x_x_xx__xxx_;

namespace WelreLio._xxxxxx_x_x_____x______;

public partial class ___xxx_x_x______xx__x_x_ : _xx__x___xxxx_xxxx__x, ITabbedWindow
{
	/// <summary>
	/// Starts null and is shared by all instances; it must be assigned before any slider row is
	/// built while the flag below is false, or the Add call throws.
	/// </summary>
	private static List<_xxxx_xx_xxx______x_x___> _x_____x_x_x_x__x_x_xx_x = null;

	private static readonly string __x___x_xx__xx___x_____ = __x_x_xxx___xxx__x__xx_("ü\u0087µ\u0095®Þ", "");

	/// <summary>
	/// While false, each slider row adds an entry to the static list; while true, rows are built
	/// without being recorded, and nothing here changes it.
	/// </summary>
	private static bool _xx________xx_x_xxx_x___ = false;

	public override bool ___xx_xx__xxx_xxxxxx_xx_ => false;

	/// <summary>
	/// The label text comes from GetText with index 0, inside an HBox indented 20.
	/// </summary>
	private void __xx_x_x__xx_x_xx___x__x(VBox box, string text)
	{
		HBox hBox = new HBox
		{
			MarginLeft = 20.0
		};
		// Chained assignment gives the row 5.0 above and below.
		hBox.MarginTop = (hBox.MarginBottom = 5.0);
		hBox.PackStart(new __x_xx_x_x__xxxxxxxx___x(GetText(text, 0, false)));
		box.PackStart(hBox);
	}

	/// <summary>
	/// Unlike the other helpers, this packs the built widget straight into the box with no
	/// indenting HBox.
	/// </summary>
	private void _x_x_x__xx_x_x_x_xx_x__x(VBox box, string text, bool flag = false)
	{
		box.PackStart(___xxxxx___x_x_x______x(text, flag));
	}

	/// <summary>
	/// Builds the leading label from GetText at index 0 for the name plus a suffix, fixes it at 140
	/// wide, then delegates to the overload below.
	/// </summary>
	private HBox ___x___xxx___x_x_x__x_x(VBox box, HSlider slider, _xx_x__x_x___xxxx__xxx__ setting, string key, string name)
	{
		return ___x___xxx___x_x_x__x_x(box, slider, setting, key, name, new __x_xx_x_x__xxxxxxxx___x(GetText(__x_x_xxx___xxx__x__xx_("", "") + name, 0, false) + __x_x_xxx___xxx__x__xx_("ý", "ôV±Ê\u0082£ªêqÖzgõ"))
		{
			WidthRequest = 140.0
		});
	}

	private HBox ___x___xxx___x_x_x__x_x(VBox box, HSlider slider, _xx_x__x_x___xxxx__xxx__ setting, string key, string name, Label label)
	{
		if (!_xx________xx_x_xxx_x___)
		{
			_x_____x_x_x_x__x_x_xx_x.Add(new _xxxx_xx_xxx______x_x___(setting, key, name));
		}
		HBox hBox = new HBox
		{
			Spacing = 0.0,
			MarginLeft = 20.0
		};
		// Only the row whose name equals this field is stored, so later code can reach that one
		// row; any other name leaves the field unchanged.
		if (name == _x_x_x__x__xxx__x_x__x__)
		{
			_x_xxx_xxx___xx_xxx___x_ = hBox;
		}
		hBox.PackStart(label);
		// Row order is label, GetText item at index 1, the expanding slider, then item at index 2.
		hBox.PackStart(______x___________x_x__x(GetText(__x_x_xxx___xxx__x__xx_("", "5EÕ>)~ûì") + name, 1, false), true));
		hBox.PackStart(slider, expand: true);
		hBox.PackStart(______x___________x_x__x(GetText(__x_x_xxx___xxx__x__xx_("", "") + name, 2, false), false));
		box.PackStart(hBox);
		return hBox;
	}

	/// <summary>
	/// The label is returned so the caller can alter it later; width defaults to 250 and indent to
	/// 20.
	/// </summary>
	private Label __x_xxxxx_xx_xxx_xx__xx_(VBox box, ComboBox comboBox, _xx_x__x_x___xxxx__xxx__ setting, string key, string name, int width = 250, double marginLeft = 20.0)
	{
		HBox hBox = new HBox
		{
			MarginLeft = marginLeft
		};
		Label label = _x__xxx___xx___x_xxxx__x(setting, key, name, width);
		hBox.PackStart(label);
		hBox.PackStart(comboBox);
		box.PackStart(hBox);
		return label;
	}

	private void __xxxxx_xxx__xxx___x(VBox box, Widget widget, bool visible = true)
	{
		HBox hBox = new HBox
		{
			MarginLeft = 20.0
		};
		hBox.PackStart(widget);
		box.PackStart(hBox);
		if (!visible)
		{
			// Hiding the wrapper rather than the widget removes the whole row, margins included.
			hBox.Visible = false;
		}
	}

	/// <summary>
	/// ToString returns only the text, so anything that displays items through ToString shows the
	/// text and not the value.
	/// </summary>
	public class _xxx____xxxxxx__x___x__
	{
		public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x _x__x___x____x__x__xxx { get; private set; }

		private string _xx__xxxxx___x______x___ { get; set; }

		public _xxx____xxxxxx__x___x__(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x value, string text)
		{
			_x__x___x____x__x__xxx = value;
			_xx__xxxxx___x______x___ = text;
		}

		public override string ToString()
		{
			return _xx__xxxxx___x______x___;
		}
	}

	/// <summary>
	/// One of these is created for each slider row recorded in the static list.
	/// </summary>
	public class _xxxx_xx_xxx______x_x___
	{
		public _xx_x__x_x___xxxx__xxx__ _xxx_x__x_x_xx_x_x_xxx_x;

		public string __x___xxx_xxx__xx_x___xx;

		public string __xx_xx__x_xx_xx_xx;

		public _xxxx_xx_xxx______x_x___(_xx_x__x_x___xxxx__xxx__ setting, string key, string name)
		{
			_xxx_x__x_x_xx_x_x_xxx_x = setting;
			__x___xxx_xxx__xx_x___xx = key;
			__xx_xx__x_xx_xx_xx = name;
		}
	}
}
