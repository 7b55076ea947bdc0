// Stand-in for the Xwt UI toolkit (headless): the engine base class that platform backends build on.
using System;

namespace Xwt.Backends
{
	/// <summary>What a platform engine makes for a widget.</summary>
	public interface IWidgetBackend
	{
	}

	/// <summary>What a platform engine makes for a window frame.</summary>
	public interface IWindowFrameBackend
	{
	}

	/// <summary>What a platform engine makes for a window.</summary>
	public interface IWindowBackend : IWindowFrameBackend
	{
	}

	/// <summary>The headless engine; a platform engine (Xwt.Mac, Xwt.WPF) derives from it and registers itself, or is found in its assembly by Toolkit.Load.</summary>
	public class ToolkitEngineBackend
	{
		/// <summary>Makes the backend object for a widget or window, or null to keep the headless one.</summary>
		public virtual object CreateBackend (object frontend) => null;

		public virtual object GetNativeWidget (Widget w) => null;

		public virtual object GetNativeWindow (WindowFrame window) => null;

		/// <summary>Runs the action later on the application thread: on the toolkit's own loop unless a platform engine overrides it.</summary>
		public virtual void InvokeAsync (Action action) => Application.EnqueueLocal (action);
	}
}
