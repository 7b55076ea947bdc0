/*
 * Defines the main window class, whose native-handle and coder constructors both route to an empty
 * Initialize hook. The block comment above the namespace shows the two launch command forms,
 * Restart and Install, that the helper accepts.
 */
using AppKit;
using Foundation;
using System;
using System.IO.Compression;
using System.Linq;

/*
	To Launch:

	Restart
	open "<WelreLio Update Helper.app>" --args ProcessId=<pid> Action=Restart ApplicationPath="/Applications/WelreLio/WelreLio.app"

	To Install (must launch from writable location in order to self delete):
	open "<WelreLio Update Helper.app>" --args ProcessId=<pid> Action=Install Source="/Applications/Downloads/2019.4.8.1/WelreLio.Installer.mac.zip" Destination="/Applications/WelreLio"
 */

namespace SyvaFen
{
	public partial class MainWindow : NSWindow
	{
		public MainWindow (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public MainWindow (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		void Initialize ()
		{
		}
	}
}
