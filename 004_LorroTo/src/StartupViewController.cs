/*
 * A view controller exposed to Objective-C that adds nothing to NSViewController.
 */
using System;
using Foundation;
using AppKit;

namespace LorroTo
{
	[Register ("StartupViewController")]
	public class StartupViewController : NSViewController
	{
		public StartupViewController (IntPtr handle) : base (handle)
		{
		}

		private void Initialize ()
		{
			;
		}
	}
}
