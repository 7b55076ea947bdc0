// Stand-in for the Xwt UI toolkit (headless): the engine base class that platform backends build on.
using System;

namespace Xwt.Backends
{
	/// <summary>The headless engine; a platform backend assembly (Xwt.Mac, Xwt.WPF) may hold a subclass, which Toolkit.Load then uses.</summary>
	public class ToolkitEngineBackend
	{
		public virtual object GetNativeWidget (Widget w) => null;

		public virtual object GetNativeWindow (WindowFrame window) => null;

		/// <summary>Runs the action later on the application thread: on the toolkit's own loop unless a platform engine overrides it.</summary>
		public virtual void InvokeAsync (Action action) => Application.EnqueueLocal (action);
	}
}
