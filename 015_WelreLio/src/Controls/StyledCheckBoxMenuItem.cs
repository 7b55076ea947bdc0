/*
 * A menu item with a checkbox that can be built only through Create, so every instance gets its
 * label, checked state and MenuItemStyler styling together.
 */
using Xwt;
using System;

namespace WelreLio.Controls;

internal class StyledCheckBoxMenuItem : CheckBoxMenuItem
{
	private StyledCheckBoxMenuItem()
		: base()
	{
	}

	public static StyledCheckBoxMenuItem Create
		(
			String label,
			Boolean isChecked = false
		)
	{
		var item =
			new StyledCheckBoxMenuItem
				{
					Label = label,

					Checked = isChecked
				};

		MenuItemStyler.Apply(item);

		return item;
	}
}
