// Stand-in for the Xwt UI toolkit (headless): the engine base class that platform backends build on.
using System;

namespace Xwt.Backends
{

	/// <summary>The headless engine; a platform engine (Xwt.Mac, Xwt.WPF) derives from it and registers itself, or is found in its assembly by Toolkit.Load.</summary>
	public class ToolkitEngineBackend
	{

		/// <summary>Runs the action later on the application thread: on the toolkit's own loop unless a platform engine overrides it.</summary>
		public virtual void InvokeAsync (Action action) => Application.EnqueueLocal (action);
	}
}
