// Stand-in for the Xwt UI toolkit (headless): the engine base class that platform backends build on.
using System;

namespace Xwt.Backends
{
	public interface IBackend
	{
	}

	public interface IWidgetBackend : IBackend
	{
	}

	public interface IWindowFrameBackend : IBackend
	{
	}

	public interface IWindowBackend : IWindowFrameBackend
	{
	}

	/// <summary>The headless engine; a platform backend derives from it and is registered with <see cref="Toolkit.RegisterBackend"/>.</summary>
	public class ToolkitEngineBackend
	{
		public virtual void InitializeApplication ()
		{
		}

		public virtual void DisposeBackend ()
		{
		}

		/// <summary>Makes the backend object for a widget or window, or null to use the headless one.</summary>
		public virtual object CreateBackend (object frontend) => null;

		public virtual object GetNativeWidget (Widget w) => null;

		public virtual object GetNativeWindow (WindowFrame window) => null;

		/// <summary>Runs the action later on the application thread: on the toolkit's own loop unless a platform engine overrides it.</summary>
		public virtual void InvokeAsync (Action action) => Application.EnqueueLocal (action);
	}
}
