/*
 * Application delegate: once launching finishes, it creates the main window controller, keeps it
 * in a field, and brings its window to the front as key.
 */
using AppKit;
using Foundation;

namespace SyvaFen
{
	[Register ("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
		private MainWindowController mainWindowController;

		public AppDelegate ()
		{
		}

		public override void DidFinishLaunching (NSNotification notification)
		{
			mainWindowController = new MainWindowController ();
			mainWindowController.Window.MakeKeyAndOrderFront (this);
		}
	}
}
