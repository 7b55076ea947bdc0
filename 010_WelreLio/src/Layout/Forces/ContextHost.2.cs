/*
 * Hosts an animated stage: it queues layer canvases and plays each as a timed transition, keeps a
 * delay deadline that holds a tick handler alive, and exposes view, visibility and path-option
 * state. At type load, a static constructor records every StageEffect subclass with its
 * ContextHost constructor, and each instance builds one handler per recorded type. PlaceNode feeds
 * commandQueue, and ProcessQueue drains it while sharing CurrentTarget, scrollOffset and isLoaded
 * with it. Attach must run before layers are built or state events arrive, and Detach removes the
 * subscription Attach adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoreFx.System.Drawing;
using WelreLio.Common;
using WelreLio.Licensing;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;

namespace WelreLio.Layout.Forces;

public partial class ContextHost : IStageController2.IStageController
{
	private HashSet<Guid> knownIds = new HashSet<Guid>();
	private DateTime lastPollTime = DateTime.UtcNow;
	private HashSet<Tuple<Guid, LayerCanvas>> pendingEntries = new HashSet<Tuple<Guid, LayerCanvas>>();
	private HashSet<Tuple<Guid, LayerCanvas>> activeEntries = new HashSet<Tuple<Guid, LayerCanvas>>();
	private List<Guid> orderedIds = new List<Guid>();
	private HashSet<Guid> lookupIds = new HashSet<Guid>();

	static ContextHost()
	{
		// The logger name comes from DecodeText at run time; DecodeText is static, so it can run
		// here before any instance exists.
		logger = LogMessages.LogManager.GetLogger(DecodeText("ÏÊÌòÅß¬¢ý\u0099\u008E\u009A\u008AØ\u00ADiik4qDJN", "¶\u0097\u008D¿"));
		constructorMap = new List<Tuple<Type, ConstructorInfo>>();
		// IsSubclassOf excludes StageEffect itself but includes indirect subclasses from the same
		// assembly.
		foreach (Type type in Assembly.GetAssembly(typeof(StageEffect)).GetTypes())
		{
			if (type.IsSubclassOf(typeof(StageEffect)))
			{
				ConstructorInfo constructor = type.GetConstructor(new Type[]{typeof(ContextHost)});
				constructorMap.Add(new Tuple<Type, ConstructorInfo>(type, constructor));
			}
		}
	}

	public PlexUiHelper UiHelper
	{
		get;
		set;
	}

	public AttachmentProviderBase Layout
	{
		get;
		private set;
	}
	public bool IsReady{ get{ return pathOptions.IsReady; } }
	public bool IsBusy{ get{ return pathOptions.IsBusy; } }
	public bool HasError{ get{ return pathOptions.HasError; } }
	/// <summary>
	/// Maps the display mode onto a view mode; Full and any unlisted mode give Expanded, and
	/// Minimal gives Collapsed.
	/// </summary>
	public ViewMode ViewState
	{
		get
		{
			switch (pathOptions.DisplayMode)
			{
				case DisplayMode.Full:
					return ViewMode.Expanded;
				case DisplayMode.Compact:
					return ViewMode.Compact;
				case DisplayMode.Detailed:
					return ViewMode.Detailed;
				case DisplayMode.Minimal:
					return ViewMode.Collapsed;
				default:
					return ViewMode.Expanded;
			}
		}
	}
	public StageAction PrimaryAction
	{
		get
		{
			return pathOptions.PrimaryAction;
		}
	}
	public StageAction SecondaryAction
	{
		get
		{
			return pathOptions.SecondaryAction;
		}
	}
	/// <summary>
	/// Without a model or root this is false even on a narrow surface; otherwise a cursor surface
	/// 100 wide gives true and 128 gives false.
	/// </summary>
	public bool IsSmallSurface()
	{
		if (stageModel == null || stageModel.Root == null)
		{
			return false;
		}

		if (renderContext.Cursors.Width < 128)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only the first four key characters form the seed, so a shorter key throws and longer keys
	/// ignore the rest. Because % binds tighter than ^, character i is XORed with (seed + 7i) %
	/// 255, so index 2 uses (seed + 14) % 255.
	/// </summary>
	private static string DecodeText(string text, string key)
	{
		var seed = (char)(
			key[0] + key[1]
			+ key[2] + key[3]
		);
		var chars = text.ToCharArray();
		for (var index = 0; index < chars.Length; index++)
		{
			chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
		}
		return new string(chars);
	}
	public IStageController2.Cursors Host
	{
		get
		{
			return renderContext.Cursors;
		}
	}

	public bool Visible
	{
		get
		{
			return isVisible;
		}
		// UiHelper is called only on a real change, and showing also refreshes the canvas; the new
		// value is stored even when UiHelper is null.
		set
		{
			if (UiHelper != null)
			{
				if (isVisible == false && value != false)
				{
					UiHelper.Show();
					canvasContext.Refresh();
				}
				else if (isVisible == true && value == false)
				{
					UiHelper.Hide();
				}
			}
			isVisible = value;
		}
	}

	public IStageController2.DrawCommand.IImageManager ImageManager
	{
		get
		{
			return renderContext.Resources.ImageManager;
		}
	}

	public ThoughtNode.Settings Options { get; }
	public ThoughtNode.ThoughtRepository Context { get; }
	public string Identifier { get; }

	public ContextHost(
		IStageController2.IGraphicsManager graphicsManager, 
		PathOptions pathOptions, 
		ThoughtNode.Settings options, 
		ThoughtNode.ThoughtRepository repository, 
		INativeClientUtilities nativeUtilities)
	{
		renderContext = graphicsManager.CreateRenderContext();
		this.pathOptions = pathOptions;
		Options = options;
		Context = repository;
		Identifier = nativeUtilities.GetClientId();
		commandQueue = new Queue<LayerCanvas>();
		Transport = new PlexShellResizeHandler(this);
		// Handlers are built before InitializeLog, so keyIndexPairs is still unset while their
		// constructors run.
		LoadHandlers();
		InitializeLog();
	}

	public StageView View
	{
		get;
		private set;
	}

	public void SetDelay(double seconds)
	{
		// One second is 10,000,000 ticks, so 0.5 becomes 5,000,000 ticks.
		var delay = new TimeSpan((long)(seconds * 1e7));
		lastClickUtc = DateTime.UtcNow.Add(delay);
		if (CanDispatch)
		{
			return;
		}
		// The handler is installed only once, so later calls while it is active just move the
		// deadline. It invalidates each tick until the deadline passes, then cancels itself.
		if (OnTick == null && IsSuspended == false)
		{
			IsSuspended = true;
			isDisposed = true;
			Wake();
			OnTick = (elapsed) =>
			{
				var secondsPast = (float)(DateTime.UtcNow - lastClickUtc.Value).TotalSeconds;
				if (secondsPast > 0)
				{
					CancelDelay();
				}
				else
				{
					Invalidate();
				}
			};
		}
	}
	/// <summary>
	/// Clears the handler and both flags, but leaves lastClickUtc set.
	/// </summary>
	public void CancelDelay()
	{
		OnTick = null;
		IsSuspended = false;
		isDisposed = false;
		StopTimer();
	}
	public void Tick()
	{
		if (CanDispatch)
		{
			StopTimer();
		}
		if (lastClickUtc == null || commandQueue.Count > 0)
		{
			return;
		}
		// Negative while the deadline is still ahead: if it is 2 s away this gives -2, which
		// re-arms SetDelay(2).
		var secondsRemaining = (float)(DateTime.UtcNow - lastClickUtc.Value).TotalSeconds;
		if (secondsRemaining < 0)
		{
			SetDelay(-secondsRemaining);
		}
	}

	public void PlaceNode(LayerCanvas node, bool animate, float weight)
	{
		if (isDisposed)
		{
			CancelDelay();
		}
		if (CurrentTarget != null && CurrentTarget.IsComplete)
		{
			scrollOffset = 0f;
		}
		float currentProgress = 0f;
		if (CurrentTarget != null)
		{
			// currentProgress is the fraction of the current span already covered; a zero-length
			// span is forced to 0 just below.
			currentProgress = (scrollOffset - CurrentTarget.StartTime) / (CurrentTarget.EndTime - CurrentTarget.StartTime);
			if (CurrentTarget.StartTime == CurrentTarget.EndTime)
			{
				currentProgress = 0f;
			}
		}
		foreach (LayerCanvas queued in commandQueue)
		{
			if (!ReferenceEquals(CurrentTarget, queued))
			{
				// Queued spans shrink by the queue length, floored at FrameInterval: with 3
				// queued, an EndTime of 0.9 becomes 0.3.
				queued.EndTime /= commandQueue.Count;
				if (queued.EndTime < FrameInterval)
				{
					queued.EndTime = FrameInterval;
				}
			}
		}
		if (CurrentTarget != null)
		{
			CurrentTarget.EndTime /= commandQueue.Count + 1;
			if (CurrentTarget.EndTime < FrameInterval)
			{
				CurrentTarget.EndTime = FrameInterval;
			}
			// Solves progress = (offset - start) / (end - start) for start, so the shortened
			// current span keeps the same progress at the present scrollOffset.
			CurrentTarget.StartTime = (scrollOffset - CurrentTarget.EndTime * currentProgress) / (1f - currentProgress);
		}
		node.EndTime = weight * CurrentProgress * (1f - scrollOffset);
		if (node is AnimatedLayer animatedLayer)
		{
			node.EndTime = CurrentProgress * 5f;
			physicsLayouts.Clear();
			physicsLayouts.Add((IPhysicsLayout)animatedLayer);
		}
		node.StartTime = 0f;
		// isLoaded records whether the queue was empty before this node is added.
		isLoaded = commandQueue.Count == 0;
		if (!animate)
		{
			node.EndTime = 0f;
			node.StartTime = 0f;
		}
		commandQueue.Enqueue(node);
		if (!animate)
		{
			// Every node queued ahead of the new one is begun at once, each chained to the one
			// before it, and the new node stays queued for ProcessQueue.
			LayerCanvas previous = CurrentTarget;
			while (commandQueue.Count > 1)
			{
				LayerCanvas next = commandQueue.Dequeue();
				next.Begin(renderContext, previous);
				previous = next;
			}
			CurrentTarget = previous;
		}
		if (!IsDirty)
		{
			Wake();
		}
	}

	private void ProcessQueue(double position)
	{
		if (isDisposed)
		{
			CancelDelay();
		}
		var applyEasing = true;
		double elapsedSeconds = 0;
		bool buildNext;
		// Advances when nothing is playing, the span has ended, the target is complete, or
		// isLoaded is set.
		if (isLoaded || CurrentTarget == null || position
			>= CurrentTarget.EndTime
			|| CurrentTarget.IsComplete)
		{
			if (CurrentTarget != null && !isLoaded)
			{
				CurrentTarget.Complete();
				if (position >= CurrentTarget.EndTime)
				{
					Tick();
				}
			}
			if (commandQueue.Count > 0)
			{
				Wake();
				var oldRepresentation = CurrentTarget;
				LayerCanvas nextNode = null;
				nextNode = commandQueue.Dequeue();
				if (nextNode != null)
				{
					CurrentTarget = nextNode;
					UiHelper.Restart();
					position = 0;
					var oldStart = DateTime.UtcNow;
					CurrentTarget.Begin(renderContext, oldRepresentation);
					// The time spent in Begin is measured and added to both span ends, so the span
					// starts later by that amount.
					elapsedSeconds += Math.Max(0, (DateTime.UtcNow - oldStart).TotalSeconds);
					// Easing is skipped while more nodes wait, so queued transitions run linearly.
					if (commandQueue.Count >= 1)
					{
						applyEasing = false;
					}
				}
			}
		}
		if (CurrentTarget != null)
		{
			CurrentTarget.EndTime += (float)elapsedSeconds;
			CurrentTarget.StartTime += (float)elapsedSeconds;
		}
		buildNext = false;
		if (CurrentTarget == null || commandQueue.Count == 0 && position >= CurrentTarget.EndTime)
		{
			Tick();
			buildNext = true;
		}
		if (CurrentTarget == null)
		{
			return;
		}
		// The first pass only decides completion; EndTime at or below zero counts as finished.
		var progress = (double)1;
		if (CurrentTarget.EndTime != CurrentTarget.StartTime)
		{
			progress = ((position - CurrentTarget.StartTime)
				/ (CurrentTarget.EndTime - CurrentTarget.StartTime));
		}
		if (progress < 0)
		{
			progress = 0;
		}
		if (CurrentTarget.EndTime <= 0)
		{
			progress = 1;
		}
		if (progress >= 1)
		{
			progress = 1;
			CurrentTarget.IsComplete = true;
			CurrentTarget.Complete();
		}
		// The second pass caps the end at CurrentProgress: with start 0, end 2, CurrentProgress 1
		// and position 0.5, progress moves from 0.25 to 0.5 before easing.
		var endTime = CurrentTarget.EndTime;
		if (endTime > CurrentProgress)
		{
			endTime = CurrentProgress;
		}
		progress = 1;
		if (endTime != CurrentTarget.StartTime)
		{
			progress = ((position - CurrentTarget.StartTime)
				/ (endTime - CurrentTarget.StartTime));
		}
		if (progress < 0)
		{
			progress = 0;
		}
		if (CurrentTarget.EndTime <= 0)
		{
			progress = 1;
		}
		if (progress >= 1)
		{
			progress = 1;
		}
		if (applyEasing)
		{
			progress = Easing.EaseInOut(progress);
		}
		scrollOffset = (float)progress;
		RenderFrame(scrollOffset);
		// BuildNext runs only after the final frame has been rendered.
		if (buildNext)
		{
			BuildNext();
		}
	}

	public void Attach(AttachmentProviderBase layout, bool suppressBuild)
	{
		Layout = layout;
		stageModel = Layout.Context;
		// The view takes the display mode current at attach time.
		View = new StageView(){ViewMode = ViewState};
		
		canvasContext = new CanvasContext(layout);

		logger.Write(LogMessages.Formatter.Format(DecodeText("1\u000B\n\u0016\u0010îà®÷îÂÃß\u0098Ïª¨¬û\u0084\u0086\u0082×\u009Ctl}ukM\n\u0017Eu1", "õ?\u0004$¬~±\u0090"), new object[]{Layout.Source.Name}), 131);
		if (!suppressBuild)
		{
			BuildLayers();
			SetActive(true);
		}
		// Each Attach adds a subscription, so attaching twice without Detach runs the handler
		// twice.
		ImageManager.StateChanged += new EventHandler<IStageController2.DrawCommand.StateEventArgs>(OnStateChanged);
	}

	public void Detach()
	{
		// A new delegate for the same instance and method compares equal, so this removes what
		// Attach added.
		ImageManager.StateChanged -= new EventHandler<IStageController2.DrawCommand.StateEventArgs>(OnStateChanged);
	}
	private void OnStateChanged(
		object sender,
		IStageController2.DrawCommand.StateEventArgs e
	)
	{
		// Resumption runs before Reset, and other states are ignored.
		if (e.State == ResumeState)
		{ 
			TryResume();
			Reset();
		}
	}

	private void LoadHandlers()
	{
		typeRegistry = new Dictionary<Type, StageEffect>();
		foreach (Tuple<Type, ConstructorInfo> entry in constructorMap)
		{
			// Each recorded type gets one handler bound to this host and is keyed by its type.
			var handler = entry.Item2.Invoke(new object[]{this}) as StageEffect;
			typeRegistry.Add(entry.Item1, handler);
		}
	}

	public object ResolveService(ColorValue color, IStageController2.CommandKind kind)
	{
		return renderContext.CreateBrush(color, kind, default(IStageController2.BlendMode?));
	}

	/// <summary>
	/// Matching is by reference, checked as overlay, secondary, then tertiary; a layer matching
	/// none of them is Primary.
	/// </summary>
	public LayerKind ToKind(LayerCanvas layer)
	{
		if (ReferenceEquals(layer, layerOverlay))
		{
			return LayerKind.Overlay;
		}
		if (ReferenceEquals(layer, secondaryLayer))
		{
			return LayerKind.Secondary;
		}
		if (ReferenceEquals(layer, tertiaryLayer))
		{
			return LayerKind.Tertiary;
		}
		return LayerKind.Primary;
	}

	private void InitializeLog()
	{
		keyIndexPairs = new List<KeyValuePair<Guid, int[]>>();
	}

	public void Present()
	{
		Draw(surface);
	}

	private ThoughtNode.ConnectionStatus.IAttachmentSource ResolveAttachment(ChangeNotice notice)
	{
		if (notice == null)
		{
			return null;
		}

		if (notice.Action == ThoughtNode.ConnectionStatus.Account.ChangeAction.LinkToType)
		{
			var ids = new List<Guid>();
			ids.Add(notice.TargetId);
			// Loads the single target id and yields its first thought, or null if none is
			// returned.
			return Layout.LoadThoughts(ids, true).Thoughts
				.FirstOrDefault();
		} 

		if (notice.Action == ThoughtNode.ConnectionStatus.Account.ChangeAction.PeerGraphType)
		{
			return Layout.FindLink(notice.TargetId, true).Link;
		}
		// Actions other than a belleren or a peer link resolve to nothing.
		return null;
	}
	public void SetSource(ChangeNotice notice)
	{
		// The notice is only stored here; Attachment2 resolves it each time it is read.
		backSurface = notice;
	}

	public ThoughtNode.ConnectionStatus.IAttachmentSource Attachment2
	{
		get
		{
			// While IsReady2 holds, no attachment is resolved.
			if (IsReady2)
			{
				return null;
			}
			return ResolveAttachment(backSurface);
		}
	}
}
