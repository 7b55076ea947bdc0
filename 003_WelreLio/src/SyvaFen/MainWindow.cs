/*
 * Window class bound to the MainWindow nib; both constructors, from a native handle or from the
 * decoded nib, run the shared Initialize, which is empty.
 */
using AppKit;
using Foundation;
using ObjCRuntime;

namespace SyvaFen
{
	[Register ("MainWindow")]
	public class MainWindow : NSWindow
	{
		#region Constructors

		// Called when created from unmanaged code
		public MainWindow (NativeHandle handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindow (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
