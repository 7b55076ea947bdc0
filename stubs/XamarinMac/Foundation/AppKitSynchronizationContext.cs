// Stand-in for Xamarin.Mac's main-thread synchronization context, which NSApplication.Init installs: work posted to it
// (await continuations, a guest toolkit's dispatch) runs on the main loop.
using System.Threading;

namespace Foundation
{
	class AppKitSynchronizationContext : SynchronizationContext
	{
		public override void Post (SendOrPostCallback d, object state) => NSRunLoop.Main.BeginInvoke (() => d (state));
		public override void Send (SendOrPostCallback d, object state) => NSRunLoop.Main.Invoke (() => d (state));
		public override SynchronizationContext CreateCopy () => this;
	}
}
