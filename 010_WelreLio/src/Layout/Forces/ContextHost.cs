/*
 * Drives per-frame drawing and ticking for a stage view. Initialization runs lazily once, and each
 * frame copies stage colors onto the shared render surface, then draws the active layer, a fading
 * message, frame edges, handles, the active style and several effects in a fixed order. Colors
 * blended by the layer move from a pending slot to a committed slot once a frame reaches full
 * progress. Ticks go to an external OnTick callback when one is set; otherwise they advance the
 * simulation unless suspended.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using CoreFx.System.Drawing;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Drawing;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;

namespace WelreLio.Layout.Forces;

public partial class ContextHost : IStageController
{
	public const float DefaultPadding = 16f;

	private const float FrameInterval = 1f / 30f;

	/// <summary>
	/// Highest progress seen by RenderFrame. Handles and the active style are drawn with it, so
	/// they do not move backward if a later frame reports lower progress.
	/// </summary>
	private float _peakProgress;

	private ColorValue? _committedColor;

	/// <summary>
	/// Passed by ref into the layer's Blend, which may update it. It becomes _committedColor only
	/// when a frame reaches progress 0.999 or more.
	/// </summary>
	private ColorValue? _pendingColor;

	private DateTime _messageShownAt;

	private const double MessageFadeSeconds = 0.4;

	/// <summary>
	/// Built by ShowMessage and reused by DrawMessage as the key for the rendered text image.
	/// </summary>
	private DrawCommand.RenderRequest _messageRequest;

	public const float ZoomStep = 0.125f;

	public const float ScrollMargin = 5f;

	private float _messageAlpha;

	private bool _messageVisible;

	private const float ResetDelay = 3f;

	private DateTime? _lastFrameTime;

	private bool _isFrozen;

	private static readonly ILogger Log;

	private readonly PathOptions _pathOptions;

	private static readonly List<Tuple<Type, ConstructorInfo>> _effectFactories;

	private ThoughtNode.StageModel _stageModel;

	private CanvasContext _canvasContext;

	private bool _isRendering;

	private DrawSurface _backSurface;

	private DrawSurface _overlaySurface;

	public Func<bool> ReadyCheck;

	private DrawSurface _scratchSurface;

	private ImageLoader _imageLoader;

	private ConcurrentQueue<QueuedAction> _pendingActions;

	private Guid _sessionId;

	private DateTime _lastInteraction;

	private bool _layoutLocked;

	private bool _needsRedraw;

	private DrawSurface _shadowSurface;

	private const float FadeStep = 0.15f;

	private const float MaxOpacity = 1f;

	private Dictionary<Type, EffectBase> _effects;

	private List<KeyValuePair<Guid, int[]>> _selectionHistory;

	private Queue<LayerCanvas> _layerQueue;

	private LayerCanvas _currentCanvas;

	private LayerHandle _bottomHandle;

	private LayerHandle _topHandle;

	private LayerStyle _activeStyle;

	public const float MinScale = 8f;

	public const float TargetFrameRate = 30f;

	private LayerCanvas _previousCanvas;

	private int[] _layerOrder;

	private ColorValue? _backgroundColor;

	private float _zoom;

	private float _targetZoom;

	private ThoughtNode.Arrangement.LayoutTypes.LayoutResult _lastLayout;

	private LayerHandle _dragHandle;

	public const float Damping = 0.9975f;

	public const float UnitScale = 1f;

	private Guid _focusedId;

	private Guid _hoveredId;

	private float? _pendingZoom;

	private const float HoverDelay = 0.2f;

	private const int MinLayerDepth = 6;

	private const int MaxLayerDepth = 7;

	private float[] _layerWeights;

	private float _fade;

	public int ActiveCount;

	private const bool DebugOverlay = false;

	private bool _initialized;

	private bool _layoutRequested;

	private bool _isDrawing;

	private readonly RenderSurface _surface;

	private bool _disposed;

	private DateTime _tickStart;

	private LayerStyle _hoverStyle;

	private Registry<ForceLayout> _forces;

	private Registry<Action> _callbacks;

	private Registry<IPhysicsLayout> _physicsLayouts;

	private DrawSurface _frameSurface;

	/// <summary>
	/// Guarded by _initialized, which is set after PrepareResources, so preparation runs once. If
	/// PrepareResources throws, the flag stays false and the next call retries.
	/// </summary>
	private void EnsureInitialized()
	{
		if (_initialized)
		{
			return;
		}
		PrepareResources();
		_isDrawing = true;
		_layoutRequested = true;
		_initialized = true;
	}

	public ThoughtNode.StageModel.StageState StageState { get; private set; }

	/// <summary>
	/// Surface colors are set before the null check, so a frame with no active layer still clears
	/// to the stage background. On that early return _isDrawing is left unchanged.
	/// </summary>
	private void RenderFrame(float progress)
	{
		StageState = _stageModel.State;
		_surface.BeginFrame();
		_surface.Background = StageState.BackgroundColor;
		_surface.Foreground = StageState.ForegroundColor;
		if (_activeLayer == null)
		{
			return;
		}
		DrawMessage();
		_activeLayer.Draw(_surface, progress);
		AnimatedLayer animated = _activeLayer as AnimatedLayer;
		// Animated layers blend with their own progress. Other layers use the frame's progress.
		_activeLayer.Blend(_imageLoader, _committedColor, ref _pendingColor, animated != null ? animated.GetProgress() : progress);
		if (progress >= 0.999f)
		{
			_committedColor = _pendingColor;
		}
		DrawFrameEdges();
		GetEffect<BackdropEffect>().Apply(_surface, Viewport);
		// The peak is updated before the handles draw, so this frame's value already counts.
		_peakProgress = Math.Max(_peakProgress, progress);
		if (UiHelper.HasBottomEdge() && _bottomHandle != null)
		{
			_bottomHandle.Draw(_surface, _peakProgress);
		}
		if (UiHelper.HasTopEdge() && _topHandle != null)
		{
			_topHandle.Draw(_surface, _peakProgress);
		}
		if (_activeStyle != null)
		{
			_activeStyle.Draw(_surface, _peakProgress);
		}
		GetEffect<SelectionEffect>().Render(_surface);
		// Draws two circles at the animator's current path point, both at order 7. The first uses
		// the accent color and the bounds radius. The second is drawn on top in the highlight
		// color, with the radius scaled by ForceLayout.ArcSpacing.
		if (GetEffect<PulseEffect>().Animator != null)
		{
			OverlayAnimator animator = GetEffect<PulseEffect>().Animator;
			animator.Animate(_activeLayer.Origin, this, _surface, 1f, 1);
			_surface.Fill = Cursors.WithAlpha(255, StageState.AccentColor);
			_surface.Stroke = Cursors.Clear;
			_surface.DrawCircle(animator.Path.PointAt(animator.Position), animator.Bounds.Radius).Submit(7);
			_surface.Fill = Cursors.WithAlpha(255, StageState.HighlightColor);
			_surface.DrawCircle(animator.Path.PointAt(animator.Position), animator.Bounds.Radius * ForceLayout.ArcSpacing).Submit(7);
		}
		GetEffect<GlowEffect>().Draw(_surface);
		_isDrawing = false;
	}

	/// <summary>
	/// A zero-sized surface drops the message entirely. The request spans the whole surface, and
	/// the image is requested only if not already cached, so repeating the same text does not queue
	/// it again.
	/// </summary>
	public void ShowMessage(string message)
	{
		if (_surface.Width == 0f || _surface.Height == 0f)
		{
			return;
		}
		_messageShownAt = DateTime.UtcNow;
		Reset(MessageFadeSeconds);
		_messageRequest = new DrawCommand.RenderRequest
		{
			Text = ThoughtNode.TextFixer.Join(new string[] { message }),
			MaxSize = new FrameSize(_surface.Width, _surface.Height),
			Style = TextStyles.Caption,
			Anchor = default(DrawCommand.TextAnchor)
		};
		if (!ImageManager.HasImage(_messageRequest))
		{
			ImageManager.RequestImage(_messageRequest);
		}
	}

	private void DrawMessage()
	{
		// Alpha falls linearly from 255 to 0 over MessageFadeSeconds. For example, at 0.1 s the
		// fade is (0.4 - 0.1) / 0.4 = 0.75, giving alpha 191.
		double elapsed = (DateTime.UtcNow - _messageShownAt).TotalSeconds;
		if (elapsed < MessageFadeSeconds)
		{
			float fade = (float)((MessageFadeSeconds - elapsed) / MessageFadeSeconds);
			int alpha = (int)(255f * fade);
			_surface.Stroke = Cursors.WithAlpha(alpha, Cursors.Highlight);
			// Until the requested image is ready, the fade time still runs but nothing is drawn.
			if (ImageManager.HasImage(_messageRequest))
			{
				FrameSize size = ImageManager.GetSize(_messageRequest);
				RectangleF bounds = DrawCommand.TextLayout.Place(_surface.ClipBounds, size, default(DrawCommand.TextAnchor), true, _surface.Scale);
				_surface.DrawText(_messageRequest, bounds, false).Submit(0);
			}
		}
	}

	public void DrawFrameEdges()
	{
		if (UiHelper.HasTopEdge() && _topHandle != null && _topHandle.Count > 0)
		{
			_surface.Fill = Cursors.Clear;
			_surface.Stroke = Cursors.WithAlpha(84, Cursors.Highlight);
			_surface.LineWidth = 1.5f;
			float top = Viewport.Top;
			float left = Viewport.Left;
			float right = Viewport.Right;
			_surface.DrawRoundedRect(
					new RectangleF(
						left, 0f, right - left, top), 0f, 0f)
				.Submit(0);
			_surface.LineWidth = 1f;
			_surface.Stroke =
				_surface.Fill =
					Cursors.WithAlpha(64, Cursors.Edge);
			LineRenderer.Shared.DrawLine(left, (top + 0f), right,
				(top + 0f), _surface).Submit(12);
			_surface.Stroke =
				_surface.Fill =
					Cursors.WithAlpha(32, Cursors.Edge);
			LineRenderer.Shared.DrawLine(left, (top + 1f), right,
				(top + 1f), _surface).Submit(12);
		}
		if (UiHelper.HasBottomEdge() && _bottomHandle != null && _bottomHandle.Count > 0)
		{
			_surface.Fill = Cursors.Clear;
			_surface.Stroke = Cursors.WithAlpha(84, Cursors.Highlight);
			_surface.LineWidth = 1.5f;
			float bottom = Viewport.Bottom;
			float left = Viewport.Left;
			float right = Viewport.Right;
			_surface.DrawRoundedRect(
					new RectangleF(
						left, bottom, right - left,
						_surface.Height - bottom), 0f, 0f)
				.Submit(0);
			_surface.LineWidth = 1f;
			_surface.Stroke =
				_surface.Fill =
					Cursors.WithAlpha(64, Cursors.Edge);
			LineRenderer.Shared.DrawLine(left, (bottom - 0f), right,
				(bottom - 0f), _surface).Submit(12);
			_surface.Stroke =
				_surface.Fill =
					Cursors.WithAlpha(32, Cursors.Edge);
			LineRenderer.Shared.DrawLine(left, (bottom - 1f), right,
				(bottom - 1f), _surface).Submit(12);
		}
	}

	/// <summary>
	/// Compares by reference against the active layer or style. A null argument returns false even
	/// when both of those are null.
	/// </summary>
	public bool IsActiveLayer(LayerOwner layer)
	{
		return (ReferenceEquals(_activeLayer, layer) || ReferenceEquals(_activeStyle, layer)) && layer != null;
	}

	/// <summary>
	/// Does nothing unless the stage is suspended or a tick callback is set. Otherwise it clears
	/// both, deactivates the selection effect and requests a redraw.
	/// </summary>
	public void ResetState()
	{
		if (IsSuspended || OnTick != null)
		{
			IsSuspended = false;
			OnTick = null;
			GetEffect<SelectionEffect>().IsActive = false;
			GetEffect<SelectionEffect>().Target = null;
			RequestRedraw();
		}
	}

	/// <summary>
	/// Queue removes oldest first, so only the most recently enqueued canvas is kept; for example,
	/// 3 entries leave 1. When anything was dropped, the active layer is marked for relayout. With
	/// 0 or 1 entries it returns false.
	/// </summary>
	public bool FlushQueue()
	{
		bool flushed = false;
		while (_layerQueue.Count > 1)
		{
			_layerQueue.Dequeue();
			flushed = true;
		}
		if (flushed)
		{
			_activeLayer.NeedsLayout = true;
			_activeLayer.Invalidate();
		}
		return flushed;
	}

	/// <summary>
	/// Dispatch is blocked while a tick callback owns the stage or while frozen.
	/// </summary>
	public bool CanDispatch => _isReady && OnTick == null && !_isFrozen;

	public Action<double> OnTick { get; set; }

	public bool IsSuspended { get; set; }

	public float CurrentProgress => _pathOptions.Progress;

	public bool HasPendingUpdate => _pathOptions.IsDirty;

	/// <summary>
	/// Elapsed time is measured from _tickStart, not from the previous tick. A set OnTick fully
	/// replaces the simulation step, even while not suspended.
	/// </summary>
	private void ProcessTick()
	{
		double elapsedTime = DateTime.UtcNow.Subtract(_tickStart).TotalSeconds;
		if (OnTick != null)
		{
			OnTick(elapsedTime);
			return;
		}
		if (!IsSuspended)
		{
			AdvanceSimulation(elapsedTime);
		}
	}

	/// <summary>
	/// Only animated layers have anything to commit. A redraw is requested only when not ready.
	/// </summary>
	public void CommitDeferred()
	{
		if (_activeLayer is AnimatedLayer)
		{
			((AnimatedLayer)_activeLayer).Commit();
			if (!_isReady)
			{
				RequestRedraw();
			}
		}
	}

	public void TryResume()
	{
		if (!_isReady)
		{
			BeginLoad();
		}
	}

	/// <summary>
	/// Uses a 3-second delay.
	/// </summary>
	public void Reset()
	{
		Reset(3.0);
	}
}
