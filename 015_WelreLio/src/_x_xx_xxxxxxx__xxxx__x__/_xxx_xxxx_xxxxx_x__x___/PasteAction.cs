/*
 * Holds one paste choice: the label to show, a callback that performs the paste on a chosen
 * target, and a flag that PasteOnItemCommand reads to refuse the Item target.
 */
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
	public class PasteAction
	{
		public PasteAction(string label, Action<PasteAction.PasteTarget> execute, bool plexOnly = false)
		{
			this.Label = label;
			this.Execute = execute;
			this.PlexOnly = plexOnly;
		}

		public string Label { get; private set; }

		public Action<PasteAction.PasteTarget> Execute { get; private set; }

		public bool PlexOnly { get; private set; }

		public enum PasteTarget
		{
			Plex,
			Item
		}
	}
}
