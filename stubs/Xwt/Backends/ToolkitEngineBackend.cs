// Stand-in for the Xwt UI toolkit (headless): the engine that runs work on the toolkit's loop.
using System;

namespace Xwt.Backends
{
	/// <summary>The headless engine.</summary>
	public class ToolkitEngineBackend
	{
		/// <summary>Runs the action later on the application thread: on the toolkit's own loop unless a platform engine overrides it.</summary>
		public virtual void InvokeAsync (Action action) => Application.EnqueueLocal (action);
	}
}
