/*
 * Supplies the shared dirty-flag loop for stage controllers: Invalidate marks the stage dirty and
 * notifies listeners, and Update renders only while it is dirty. Subclasses provide Render and
 * OnInvalidated.
 */
using System;
using WelreLio.Graphics;

namespace WelreLio.Stages
{
	public abstract class StageControllerBase : IStageController
	{
		private bool _isDirty;
		private bool _resetFontSize;
		protected readonly StageSettings _settings;

		public abstract void Render();

		public abstract void OnInvalidated();

		public StageSettings GetSettings() =>
			_settings;

		public Action Invalidated { get; set; }

		public bool IsBusy() => false;

		public StageControllerBase(StageSettings settings) =>
			_settings = settings;

		public void ProcessInput(StageInputEvent inputEvent, bool handled)
		{
		}

		public void Invalidate()
		{
			// The flag is set before the callbacks, so an Update triggered from them sees the
			// stage as dirty.
			_isDirty = true;
			Invalidated?.Invoke();
			OnInvalidated();
		}

		private void RenderFrame()
		{
			// A font-size reset consumes the frame without rendering and leaves _isDirty set, so
			// the following Update renders.
			if (_resetFontSize)
			{
				_settings.FontSize = 12f;
				_resetFontSize = false;
			}
			else
			{
				Render();
				_isDirty = false;
			}
		}

		public void Update()
		{
			if (_isDirty)
				RenderFrame();
		}
	}
}
