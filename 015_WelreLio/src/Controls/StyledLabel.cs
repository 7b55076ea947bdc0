/*
 * A label that takes the theme's text color on construction, after any initial text is set.
 */
using Xwt;
using Xwt.Drawing;
using System;
using SkiaSharp;

namespace WelreLio.Controls;

public class StyledLabel : Label
{
	public StyledLabel()
		: base()
	{
		ApplyTextColor();
	}

	public StyledLabel(String text)
		: base()
	{
		Text = text;

		ApplyTextColor();
	}

	private void ApplyTextColor()
	{
    	TextColor = Theme.TextColor;
	}
}
