/*
 * Lays out thoughts as coloured balls joined by springs and moves them with a ball-physics
 * simulation that Plex schedules one step at a time. LayoutThoughts gathers the thoughts by
 * repeatedly expanding related graphs from the active thought, asking Plex to prune until the set
 * fits the limit, and then TraverseGraph builds the NodeReps, springs, leaf lists and hues into
 * the layout caches. SinglePhysicsStep runs the simulation and queues snapshots of the ball
 * centers in pooled lists. AddToStage takes only the newest snapshot, repairs the caches in
 * CleanupAndMakeConsistent, and draws nodes, leaf-scroll colliders and links. animEnd compared
 * with lastTime decides whether physics keeps rescheduling itself and whether snapshots are
 * applied.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Core;
using WelreLio.Core.Model;
using System.Threading;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex.Layouts.Expanded;
using System.Collections.Concurrent;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Core.Model.Transient;

namespace WelreLio.Client.Plex.Layouts {
    public class ExpandedLayout : Layout, IPhysicsLayout {
        /// <summary>
        /// This is 1000/15, about 66.7, and SinglePhysicsStep divides 1000 by it, so consecutive
        /// physics calls are spaced at least 15 ms apart.
        /// </summary>
        const float MAX_PHYSICS_FPS = 1000f / 15f;
		/// <summary>
		/// Each SinglePhysicsStep call runs this many BallPhysics steps before it takes one
		/// snapshot of the centers.
		/// </summary>
		const int PHYSICS_STEPS_PER_FRAME = 15;
		private HashSet<Thought> thoughts;
		/// <summary>
		/// Each list holds one BallPhysicsCenter per node, in nodeReps enumeration order.
		/// SinglePhysicsStep fills the lists, AddToStage drains them, and pool recycles them.
		/// </summary>
		private ConcurrentQueue<List<PointF>> newCentersQueue;
		/// <summary>
		/// Static, so every instance shares it. It is set when the first AddToStage restores
		/// centers and cleared after that call enqueues one physics step.
		/// </summary>
		private static bool InitialConditions;
		private static Random r;
		/// <summary>
		/// Set by the first AddToStage. SinglePhysicsStep runs no simulation until it is true.
		/// </summary>
		private bool haveValidBallDisplayCenters;
		/// <summary>
		/// Guards the single DoneAnimating_LoadStuff call in AddToStage. Clearing it lets that call
		/// happen again on a later stage build once time exceeds 0.2.
		/// </summary>
		private bool enqueuedBackgroundLoad;
		/// <summary>
		/// Time passed to the latest AddToStage. While it is below animEnd, physics reschedules
		/// itself and queued centers are applied.
		/// </summary>
		private float lastTime;

        public bool IsDraggedNode(Guid id) =>
             Plex.IsDraggedThought(id).HasValue;
        /// <summary>
        /// Marks every dragged thought that has a NodeRep as Fixed. Ids with no NodeRep are
        /// skipped.
        /// </summary>
        public void FixDraggedNodes()
        {
            foreach (var id in Plex.DraggedThoughts())
            {
                NodeRep na;
                if (TryGetNodeRep(id, out na))
                {
                    na.Fixed = true;
                }
            }
        }
        public void StopDraggingNode(NodeRep node)
        {
            // Releases the drag in Plex, then restores the leaf state saved in IsLeafBackup. A
            // restored leaf is handed back to its tree parent's leaf list.
            Plex.ReleaseDraggedThought(node.Thought.Id);
            node.IsLeaf = node.IsLeafBackup;
            if (node.IsLeaf)
            {
                node.TreeParent.TrackLeaf(node);   // leaf this node to our treeparent
            }
        }
        public void DraggingNode(PointF CurLocation, NodeRep node)
        {
            // Pins the node and takes it out of its own and its tree parent's leaf lists before
            // moving it. It is then shown at the cursor while being dragged.
            node.Fixed = true;
            node.IsLeaf = false;
            node.RemoveLeaf(node);
            node.SetNodeLocation(CurLocation, Stage, PanOffset);
            // Records the cursor position in Plex, and CleanupAndMakeConsistent later reads it
            // back through IsDraggedThought.
            Plex.DragThought(node.Thought.Id, CurLocation);
            if (node.TreeParent != null)
            {
                node.TreeParent.RemoveLeaf(node);
            }
            // Clears the cached heavy nodes so the next physics step recomputes them with this
            // node fixed.
            NotifySomeNodeFixed();
        }

        /// <summary>
        /// Passed by ref into BallPhysics.SingleStep. RefreshAnimationAndPhysics resets it to 0.02
        /// and StopAnimationAndPhysics sets it to 0.
        /// </summary>
        private double physicsSpeed = 0.02f;
        /// <summary>
        /// Guards heavyNodes, which is handed to BallPhysics.SingleStep together with this lock.
        /// </summary>
        private object locker = new object();
		/// <summary>
		/// A null value means it must be recomputed. It is passed by ref so BallPhysics can store
		/// what it computes.
		/// </summary>
		private NodeRep[] heavyNodes;
		/// <summary>
		/// Start time of the previous SinglePhysicsStep, used for throttling.
		/// </summary>
		private DateTime? oldStart;
		private ObjectPool<List<PointF>> pool;
		/// <summary>
		/// Maps a thought id to the ids of the links touching it. It is only created when null, so
		/// entries accumulate across layouts.
		/// </summary>
		Dictionary<Guid, HashSet<Guid>> thoughtToLinks;

        public void ForceEnqueuedBackgroundLoad()
        {
            // Lets the next AddToStage with time above 0.2 call DoneAnimating_LoadStuff again.
            enqueuedBackgroundLoad = false;
        }

        public ExpandedLayout() {
			pool = new ObjectPool<List<PointF>>();
			newCentersQueue = new ConcurrentQueue<List<PointF>>();
			NewLists();
        }
		/// <summary>
		/// Re-evaluated on every enumeration. Snapshots are built and applied by separate
		/// enumerations, so both must see the same nodes in the same order.
		/// </summary>
		private IEnumerable<NodeRep> nodeReps => ThoughtReps.Where(t => t is NodeRep).Select(t => t as NodeRep);
		private IEnumerable<SpringRep> springs => LinkReps.Where(t => t is SpringRep).Select(l => l as SpringRep);
        public override bool RelayoutNeededOnResize()=>false;
        public override void PokeThought(ThoughtRep rep, bool hasBeenEnqueuedDuringAnimation, bool isKeyboardInteraction)
        {
            Plex.ExpandThought(rep.Thought.Id);
            Plex.SetFocusedItem(rep.Thought);
		}
        public void RefreshAnimationAndPhysics() {
            // Extends the animation by one cycle. If animEnd lags lastTime by more than five
            // cycles, it jumps to lastTime plus five cycles. Example with CycleSeconds 1 and
            // lastTime 10: animEnd 2 becomes 3, the lag of 7 exceeds 5, so animEnd becomes 15.
            // Starting from 8 it becomes 9, stays below lastTime, and physics runs just the one
            // enqueued step.
            animEnd = Plex.CycleSeconds + animEnd;
            if (lastTime - animEnd > Plex.CycleSeconds * 5)
            {
                animEnd = lastTime + Plex.CycleSeconds * 5;
            }
            physicsSpeed = 0.02f;
            Plex.EnqeueSingleStepPhysics(this);
        }
        public void StopAnimationAndPhysics()
        {
            // With animEnd at 0, lastTime < animEnd fails, so SinglePhysicsStep stops rescheduling
            // and AddToStage stops applying snapshots.
            animEnd = 0;
            physicsSpeed = 0;
            Plex.StopPhysics();
        }
        public override void ComputeLinkGates(ThoughtRep ta, ThoughtRep tb, LinkRelation dir, out LinkRep.GateLocation gateA, out LinkRep.GateLocation gateB) {
			// Gates stay uninitialized in this layout.
			gateA = LinkRep.GateLocation.Uninitialized;
			gateB = LinkRep.GateLocation.Uninitialized;
		}
		public static PointF newPoint(double x, double y) {
			return new PointF((float)x, (float)y);
		}
		/// <summary>
		/// Returns a point at distance rad from the origin in a random direction, using the shared
		/// static Random created on first use.
		/// </summary>
		private PointF RandomRad(double rad) {
			if (r == null) r = new Random();
			var a = r.NextDouble() * Math.PI * 2.0;
			return newPoint(rad * Math.Cos(a), rad * Math.Sin(a));
		}
		private bool HasBadThoughts(LinkRep lr) {
			// Reports a link as bad when an endpoint id has no cached rep, or when the cached rep
			// differs from the rep the link holds as source/ThoughtRepA or target/ThoughtRepB.
			if (!thoughtLayoutCache.ContainsKey(lr.taId)) return true;
			if (!thoughtLayoutCache.ContainsKey(lr.tbId)) return true;
			var a = thoughtLayoutCache[lr.taId];
			var b = thoughtLayoutCache[lr.tbId];
			// if any of the references are incorrect, then remove the linkcache
			if (a != lr.source || a != lr.ThoughtRepA) return true;
			if (b != lr.target || b != lr.ThoughtRepB) return true;
			return false;
		}
		public override void AddToStage(Stage stage, float time)
		{
			lastTime = time;
			SetClipRectangle();
			
			// Runs on the first call only. Each node takes its position from its own cached rep,
			// but an appearing node with a tree parent takes it from the parent's cached rep
			// instead.
			if (!haveValidBallDisplayCenters) {
				InitialConditions = true;
				haveValidBallDisplayCenters = true;
				foreach (var tr in nodeReps) {
					if (tr is NodeRep nr) {
						// see if we can recover a valid RectOld
						ThoughtRep oldrep = null;
						if (thoughtLayoutCache.ContainsKey(nr.Thought.Id))
							oldrep = thoughtLayoutCache[nr.Thought.Id];
						if (nr.TreeParent != null && nr.IsAppearing) {
							if (thoughtLayoutCache.ContainsKey(nr.TreeParent.Thought.Id))
								oldrep = thoughtLayoutCache[nr.TreeParent.Thought.Id];
						}
						if (oldrep != null) {
							if (oldrep.RectOld != null) {
								nr.CopyOldRect(oldrep);
								
								// Aligns the physics center and p with the restored display center
								// so the simulation starts where the ball is drawn.
								nr.BallPhysicsCenter = nr.BallDisplayCenter;
								nr.p = nr.BallDisplayCenter;
								var rad = nr.BallRadius;
								nr.RepositionCenter(nr.BallDisplayCenter, rad);
							}
						}
					}
				}
			}
			AddInvisibleBackgroundRect();
			// A full-stage invisible rectangle carries the pan interaction.
			var rect = new RectangleF(0, 0, Stage.Width, Stage.Height);
			stage.CreateRectangle(rect, 0, 0)
				.WithRectCollider(rect, 0, Modality.TakesInteractionModal | Modality.TakesInteraction | Modality.TakesAppearanceModal)
				.WithInteraction(GetFactory<PanInteractFactory>().Create())
				.AddToLayer((int)Layer.InvisiblePanRectangle);

			// This local shadows the PanOffset property for the rest of the method.
			var PanOffset = this.PanOffset;
			// clear any backlog of new centers
			List<PointF> newestCenters = null;
			int l = 0;
			// Drains the whole backlog and keeps only the newest list, returning older lists to
			// the pool.
			while (newCentersQueue.Count > 0) {
				List<PointF> centers = null;
				if (newCentersQueue.TryDequeue(out centers)) {
					if (newestCenters != null) pool.Put(newestCenters);
					newestCenters = centers;
					l++;
				}
			}
			// copy in the most recent ones
			if (newestCenters != null && animEnd > lastTime) {
				NodeRep.CopyCenters(nodeReps, newestCenters);
				pool.Put(newestCenters);
			}

			foreach (NodeRep node in nodeReps) {
				if (node != null) {
					ThoughtGraph tg = null;
					// A node with no tracked ThoughtGraph reorders its leaves with a null graph.
					if (tgMap.ContainsKey(node.Thought.Id))
						tg = tgMap[node.Thought.Id];
					node.PossiblyReorderLeaves(this.Plex, this, tg);
				}
			}

			// must be done before any thought has been allowed to be drawn
			CleanupAndMakeConsistent();

			var color = Plex.GetBrainSettings().Colors;
			foreach (NodeRep thought in nodeReps)
				if (thought != null) {
					thought.AddToStage(this, Plex, Plex.HoverItem as Thought, stage, time, PanOffset, (int)Layer.Thought, 0);
					// Only non-leaf nodes whose leaves overflow (maxLeafScrollOffset > 0) get
					// scroll colliders. Two transparent circles share the same center and radius:
					// one takes the modal flags, the other only TakesInteraction.
					if (!thought.IsLeaf && thought.HasLeaf && thought.maxLeafScrollOffset > 0) {
						var radius = thought.LeavesRadius;
						// transparent collider
						stage.FillColor = Color.Transparent;
						stage.StrokeColor = Color.Transparent;
						stage.StrokeWidth = EXTRA_ACTIVE_THOUGHT_FONT_SCALE;
						var center = thought.ScaledBallCenter(PanOffset);
						Stage.CreateCircle(center, radius)
							.WithLeavesScrollCollider(thought, PanOffset, Modality.TakesInteractionModal | Modality.TakesInteraction | Modality.TakesAppearanceModal)
							.WithInteraction(GetFactory<LeafScrollFactory>().Create(thought, this))
							.AddToLayer((int)Layer.BackgroundClicker);

						thought.AddLeavesScrollBar(radius, stage, PanOffset, color);

						// regular collider
						stage.FillColor = Color.Transparent;
						stage.StrokeColor = Color.Transparent;
						Stage.CreateCircle(center, radius)
							.WithLeavesScrollCollider(thought, PanOffset, Modality.TakesInteraction)
							.WithInteraction(GetFactory<LeafScrollFactory>().Create(thought, this))
							.AddToLayer((int)Layer.BackgroundClicker);

					}
				}
			// Iterates a copy of the values so changes to the cache during drawing do not break
			// the enumeration.
			foreach (LinkRep link in linkLayoutCache.Values.ToList())
				link.AddToStage(PanOffset, Plex, stage, time, (int)Layer.LineAndLabel);

			// Because InitialConditions is static, only the first instance to reach here after a
			// restore enqueues the step.
			if (InitialConditions) { // this is a one shot
				InitialConditions = false;
				// fire off a physics calcuation one cycle after the initial layout
				Plex.EnqeueSingleStepPhysics(this);
			}

			// Compared with the stage time, so the background load starts once time passes 0.2.
			const double onSecondCallback = 0.2;
			if (time > onSecondCallback && !enqueuedBackgroundLoad) {
				enqueuedBackgroundLoad = true;
				Plex.DoneAnimating_LoadStuff(); // this will happen _very_ soon after the layout has appeared ( enough to get background activity going)
			}
			// Clears the clip set by SetClipRectangle at the start of the method.
			stage.ClipRectangle = null;
		}
		public float KeyNavTime() {
			return 0.5f;
		}

        /// <summary>
        /// Yields nothing for a thought with no tracked links.
        /// </summary>
        private IEnumerable<Guid> LinksByThought(Guid id)
        {
            if (!thoughtToLinks.ContainsKey(id))
                yield break; 
            foreach (var lid in thoughtToLinks[id])
                yield return lid;
        }
        public void SetNodeRepInThoughtLayoutCache(Guid id, NodeRep nr) => thoughtLayoutCache[id] = nr;
        public void TryRemoveNodeRepInThoughtLayoutCache(Guid id) => thoughtLayoutCache.TryRemove(id);
        private void TryRemoveLinkRepFromLinkRepCache(Guid id) => linkLayoutCache.TryRemove(id);
        /// <summary>
        /// Rebuilds every ThoughtRep with the new font size and keeps its marching-ants state.
        /// </summary>
        public void FontSizeChanged(float fontsize) =>
            ThoughtReps.ForEach(t => t.ResetThought(t.Thought, this, t.HasMarchingAnts, fontsize));
        /// <summary>
        /// The passes depend on their order: reps dropped in the first pass make their links fail
        /// HasBadThoughts in the second, and dragged nodes are pinned last so they override leaf
        /// state restored earlier.
        /// </summary>
        void CleanupAndMakeConsistent() {
			// only retain thought reps that are used
			foreach (var key in thoughtLayoutCache.Keys.ToList()) {
				var tr = thoughtLayoutCache[key];
				// A rep is dropped if it is stored under another thought's id, if its ball colour
				// alpha is below 1, or if its last opacity is 0.
				if (tr.Thought.Id != key ||
					!(tr.BallColor.A >= 1 && tr.LastOpacity > 0.0f)) {
					// remove from the thoughtlayoutcache when we're sure the tr is bad
					TryRemoveNodeRepInThoughtLayoutCache(key);
				}
			}

			// only retain the link reps that are between valid thought reps
			foreach (var lr in linkLayoutCache.Values.ToList()) {
				if (HasBadThoughts(lr)) {
					if (linkLayoutCache.ContainsKey(lr.linkId)) {
						TryRemoveLinkRepFromLinkRepCache(lr.linkId);
					}
				}
			}
			// make sure that any node that claims to not be a leaf, but has a treeparent, but is a leaf AND has another alternative parent, is fixed
			HashSet<Guid> visited = new HashSet<Guid>();
			foreach (NodeRep nr in nodeReps) {
				// Counts every taut spring touching this leaf, its tree-parent spring included.
				// Example: a leaf with taut springs to its parent P and to Q gets a count of 2, so
				// the last of those springs found becomes slack and the leaf leaves P's leaf list.
				// visited stops one link from being processed twice in a pass.
				if (nr.TreeParent != nr && nr.TreeParent != null && nr.IsLeaf) {
					var alternativeParentCount = 0;
					SpringRep sr = null;
					foreach (var link in LinksByThought(nr.Thought.Id)) {
						if (!linkLayoutCache.ContainsKey(link)) continue;
						var spring = linkLayoutCache[link] as SpringRep;
						if (spring.Slack) continue;
						if (spring.taId == nr.Thought.Id ||
							spring.tbId == nr.Thought.Id) {
							sr = spring;
							alternativeParentCount++;
						}
					}
					if (nr.IsLeaf && alternativeParentCount > 1 && sr != null && nr.TreeParent != null) {
						if (!visited.Contains(sr.linkId)) {
							sr.Slack = true;
							visited.Add(sr.linkId);
							nr.TreeParent.RemoveLeaf(nr);
							// Lets the background load be requested again after the structure
							// changed.
							enqueuedBackgroundLoad = false;
						}
					}
				}
			}

			// make sure that the same node cannot appear twice in any leaf list

			visited.Clear();
			// visited spans all leaf lists, so a thought stays only in the first non-leaf node, in
			// nodeReps order, that lists it.
			foreach (var tr in nodeReps) {
				if (!tr.IsLeaf) {
					foreach (var t in tr.Leaves.ToList()) {
						if (visited.Contains(t.Thought.Id)) {
							tr.RemoveLeaf(t);
						}
						visited.Add(t.Thought.Id);
					}
				}
			}


			// find nodes with no springs, and delete them from the cache (with one exception, and that's the thoughts without treeparents
			var springcount = new Dictionary<Guid, int>();
			// Only taut springs count, so a node joined to others only by slack springs counts as
			// disconnected.
			foreach (var link in springs) {
				if (link.Slack) continue;
				if (!springcount.ContainsKey(link.taId)) springcount[link.taId] = 0; // these are edges that are visible in the layout
				springcount[link.taId]++;

				if (!springcount.ContainsKey(link.tbId)) springcount[link.tbId] = 0;
				springcount[link.tbId]++;
			}
			// clean up disconnected nr
			foreach (var tr in nodeReps) {
				if (!springcount.ContainsKey(tr.Thought.Id) || springcount[tr.Thought.Id] <= 0) {
					// A disconnected node is dropped only when it has a tree parent that is not
					// expanded; roots and children of expanded thoughts are kept.
					if (tr.TreeParent != null && !Plex.IsThoughtExpanded(tr.TreeParent.Thought.Id)) {
						TryRemoveNodeRepInThoughtLayoutCache(tr.Thought.Id);
					}
				}
			}
			// clean up the dragged node
			foreach (var tr in nodeReps) {
				var pos = Plex.IsDraggedThought(tr.Thought.Id);
				// A node that is neither dragged nor hovered is unpinned and gets its leaf state
				// back. A hovered node keeps its current pin.
				if (!pos.HasValue) {
					// not dragging this one
					if (!Plex.IsMousingOverThought(tr.Thought.Id)) {
						tr.Fixed = false;
						tr.IsLeaf = tr.IsLeafBackup;
						if (tr.IsLeaf && tr.TreeParent != null) {
							tr.TreeParent.TrackLeaf(tr);
						}
					}
				} else {
					// Only the first pass after a drag starts moves the node. The stored position
					// is scaled by FontSize/16 and offset by the pan. Example: FontSize 24 gives
					// scale 1.5, so a stored (100, 40) with pan (10, 5) becomes (160, 65).
					if (pos.HasValue && tr.Fixed == false) {
						// is being dragged
						tr.Fixed = true;
						tr.IsLeaf = false;   // override this
											 // move the node into the current position
						var scale = Stage.FontSize / 16.0f;

						pos = new PointF(scale * pos.Value.X + PanOffset.X, scale * pos.Value.Y + PanOffset.Y);
						tr.SetNodeLocation(pos.Value, Stage, PanOffset);
					}
				}
			}
		}
		/// <summary>
		/// BallPhysics calls this when it finishes. animEnd = lastTime makes lastTime &lt; animEnd
		/// false, which ends rescheduling and stops snapshots being applied.
		/// </summary>
		public void WhenDone() {
			animEnd = lastTime;
		}
		public void NotifySomeNodeFixed() {
			lock (locker) {
				heavyNodes = null; // recompute every time
			}
		}
		/// <summary>
		/// Throttles, then simulates, snapshots and reschedules. Example: if the previous call
		/// started 5 ms ago, it sleeps 10 ms. oldStart keeps the time taken before the sleep. When
		/// centers are not yet valid, nothing is simulated, but the step still reschedules while
		/// the animation runs.
		/// </summary>
		public void SinglePhysicsStep() {
			var start = DateTime.UtcNow;
			if (oldStart != null) {
				var diff = 1000f / MAX_PHYSICS_FPS - start.Subtract((DateTime)oldStart).TotalMilliseconds;
				if (diff > 0)
					System.Threading.Thread.Sleep((int)diff);
			}
			oldStart = start;

			if (haveValidBallDisplayCenters) {
				// Each step receives fresh lists of springs and nodes.
				for (int i = 0; i < PHYSICS_STEPS_PER_FRAME; i++)
					BallPhysics.SingleStep(
						() => WhenDone(), // called when we're "done"
						springs.ToList(),
						nodeReps.ToList(),
						Stage,
						ref physicsSpeed,
						ref heavyNodes,
						locker);

				// copy most recent centers
				var newCenters = pool.Get();
				newCenters.Clear();
				foreach (NodeRep tr in nodeReps)
					newCenters.Add(tr.BallPhysicsCenter);

				newCentersQueue.Enqueue(newCenters);
			}

			// Keeps the physics loop going until WhenDone, StopAnimationAndPhysics or elapsed time
			// brings lastTime up to animEnd.
			if (lastTime < animEnd) {
				Plex.EnqeueSingleStepPhysics(this);
			}
		}

		public BrainSettings.ColorSettings ColorSettings => Plex.GetBrainSettings().Colors;
		private NodeRep GetNodeRep(Guid tid) {
			if (TryGetNodeRep(tid, out NodeRep nr)) return nr;
			return null;
		}
		/// <summary>
		/// Builds the layout from thoughts. It takes the union of the active graph's links and each
		/// thought's related links, runs a depth-first search from the active thought for visit
		/// order and parents, creates nodes and springs, marks leaves, and assigns hues.
		/// </summary>
		public void TraverseGraph()
		{
			var nodes = new List<NodeRep>();
			var springs = new List<SpringRep>();

			var linkCount = 0;
			var thoughtIndecies = new Dictionary<Guid, int>();
			var th2color = new Dictionary<Guid, int>();
			var th2par = new Dictionary<Guid, Guid>();
			var col = 0;

			// expanded the links
			var links = new HashSet<Link>();
			foreach (var l in ThoughtGraph.Links)
				links.Add(l);

			foreach (var t in thoughts)
			{
				var tg = Plex.GetFastRelated(t);
				if (tg != null)
				{
					foreach (var l in tg.Links)
						links.Add(l);
				}
			}
			var linkIds = new HashSet<Guid>();
			links.ToList().ForEach(l => linkIds.Add(l.Id));
			// reset the thought dfs ordering
			var linksExpanded = Plex.DepthFirstSearch(
				ThoughtGraph.ActiveThought.Id,
				linkIds,
				thoughts,
				thought =>
				{
					// Visit order drives the node's colour angle.
					th2color[thought.Id] = col++;
				},
				(par, chi) =>
				{
					th2par[chi] = par;
				});
			// Thoughts the search never reached get no node.
			var faulty = 0;

			// build thought indexing
			foreach (var th in thoughts)
			{
				if (!th2color.ContainsKey(th.Id))
				{
					faulty++;
					continue;
				}
				// Indices follow the same loop order and filter as node creation below, so
				// nodes[thoughtIndecies[id]] is the node for id.
				thoughtIndecies[th.Id] = linkCount;
				linkCount++;
			}


			// generate random positions
			Random r = new Random();

			var color = Plex.GetBrainSettings().Colors;
			// generate positions for all thoughts
			foreach (Thought th in thoughts)
			{
				if (th2color.ContainsKey(th.Id))
				{
					var scale = 1f;
					if (ThoughtGraph.ActiveThought.Id == th.Id) scale = 1.2f;
					// The angle is visit order over the thought count, times 2π. Example: with 10
					// thoughts, the third visited (index 2) gets 0.2·2π ≈ 1.26 rad.
					var col2 = th2color[th.Id] * 1.0f / (thoughts.Count) * (2 * (float)Math.PI);
					var railLuma = 0.55f;
					Color light = ColorSpaces.LabtoRGB(0.6f * 200, 255.0 * (railLuma * Math.Cos(col2)), 255.0 * (railLuma * Math.Sin(col2)));
					// Starts at a random point on the stage. The active thought gets scale 1.2.
					var node = new NodeRep(new PointF((float)(Stage.Width * r.NextDouble()), (float)(Stage.Height * r.NextDouble())),
						0.0f,
						light,
						Stage,
						SpringRep.MakeDistance(Stage.FontSize),
						th,
						this,
						scale,
						color,
						false,
						ThoughtGraph.ActiveThought.Id == th.Id,
						false,
						false
						);
					nodes.Add(node);
				}
			}

			NodeRep root = null;
			// copy them into the layout
			// link the nodes together
			foreach (NodeRep node in nodes)
				node.TreeParent = nodes.Where(other => other.Thought.Id == th2par[node.Thought.Id]).FirstOrDefault();
			foreach (NodeRep node in nodes) {
				// The root is the last node in list order whose parent is missing or itself.
				if (node.TreeParent == null || node.TreeParent == node) {
					root = node;
				}
			}

			// copy over the only active link
			var weights = new Dictionary<Guid, int>();
			foreach (var link in links) {
				if (!thoughtIndecies.ContainsKey(link.ThoughtIdA) ||
					!thoughtIndecies.ContainsKey(link.ThoughtIdB))
					continue;
				var slack = false;
				// Links in the search's returned set become slack springs.
				if (linksExpanded.Contains(link.Id))
					slack = true;
				var fromInd = link.ThoughtIdA;

				var toInd = link.ThoughtIdB;

				var from = thoughtIndecies[fromInd];
				var to = thoughtIndecies[toInd];
				var fromNation = nodes[from];
				var toNation = nodes[to];

				AddSpring(link, fromNation, toNation, color, slack);
				if (!slack) {
					if (!weights.ContainsKey(fromInd)) weights[fromInd] = 0;
					if (!weights.ContainsKey(toInd)) weights[toInd] = 0;
					weights[fromInd]++;
					weights[toInd]++;
				}
				linkCount++;
			}
			// Weights count taut springs per endpoint. A node with exactly one becomes a leaf
			// tracked by its search parent. Nodes with none never appear in weights and are left
			// unchanged.
			foreach (var k in weights.Keys)
				if (weights[k] <= 1) {
					var a = thoughtIndecies[k];
					var tr = nodes[a];
					tr.IsLeaf = true;
					tr.IsLeafBackup = true;
					var par = th2par[k];
					var b = thoughtIndecies[par];
					nodes[b].TrackLeaf(tr);
				}
			// copy the nodes to the layout
			foreach (var node in nodes)
				thoughtLayoutCache[node.Thought.Id] = node;
			foreach (var link in springs)
				linkLayoutCache[link.linkId] = link;

			// make sure the scrollable node is the active node
			if (root != null)
            {
                // Uses the springs property, not the local list, and gives the root the first
                // non-leaf neighbour found as FakeTreeParent.
                foreach (var spring in this.springs)
                {
                    if (spring.taId == root.Thought.Id)
                    {
                        var maybeLeaf = GetNodeRep(spring.tbId);
                        if (maybeLeaf == null || maybeLeaf.IsLeaf) continue;
                        root.FakeTreeParent = maybeLeaf;
                        break;
                    }
                    else if (spring.tbId == root.Thought.Id)
                    {
                        var maybeLeaf = GetNodeRep(spring.taId);
                        if (maybeLeaf == null || maybeLeaf.IsLeaf) continue;
                        root.FakeTreeParent = maybeLeaf;
                        break;
                    }
                }
            }

            // pick the proper color
            NodeRep activeTr = null;
			if (thoughtLayoutCache.ContainsKey(ThoughtGraph.ActiveThought.Id))
				activeTr = thoughtLayoutCache[ThoughtGraph.ActiveThought.Id] as NodeRep;
			if (activeTr != null) {
				var hue = NodeRep.GuidHue(activeTr.Thought.Id);
                var toReset = new List<NodeRep>();
                foreach (var nr in nodes)
                    if (!nr.IsLeaf && !nr.IsActiveThoughtStyle)
                        toReset.Add(nr);
				// The active node comes first, followed by the other non-leaf, non-active-style
				// nodes sorted by hue relative to the active hue. Hues are spaced evenly from the
				// active hue, each with a band of ±1/(2n). Example: n = 4 and hue 0.1 give 0.1,
				// 0.35, 0.6 and 0.85, each ±0.125.
				toReset.Sort(NodeRep.ByGuidHue(hue));
				toReset.Insert(0, activeTr);
				var n = toReset.Count;
				float floatn = n;
				var spacing = 1.0f / (2.0f * floatn);
				for (int i = 0; i < n; i++) {
					var noob = toReset[i];
					var myhue = (i / floatn) + hue;
					noob.lowHue = myhue - spacing;
					noob.highHue = myhue + spacing;
					noob.SetColorByHue(myhue);
				}
				foreach (var node in nodes) {
					if (node.IsLeaf) {
						var par = node.TreeParent;
						// Leaves take their tree parent's MiddleHue.
						node.SetColorByHue(par.MiddleHue);
					}
				}
			}
			// recompute the treeparent transients
			foreach (var tr in nodeReps) {
				if (!tr.IsLeaf) {
					tgMap.TryGetValue(tr.Thought.Id, out ThoughtGraph tg);
					tr.PossiblyReorderLeaves(this.Plex, this, tg); // from
					// When Plex asks for the old leaf scroll offset to be carried over, leaves are
					// reordered a second time.
					if (Plex.ShouldCopyOldLeafScrollOffset(tr)) {
						tr.PossiblyReorderLeaves(this.Plex, this, tg); // to
					}
				}
			}
		}
		public void AddSpring(Link l, NodeRep na, NodeRep nb, BrainSettings.ColorSettings colors, bool slack) {
			var ta = l.ThoughtIdA;
			var tb = l.ThoughtIdB;
			// Slack springs get Slackness 1 and add no Weight. Both nodes track the link either
			// way, and the spring replaces any cached spring with the same link id.
			var visible = true;
			if (l.Relation == LinkRelation.NO_LINK)
				visible = false;
			if (!visible) {
				var c = ta;
				ta = tb;
				tb = c;
			}
			SpringRep srep = new SpringRep(na, nb, this);
			srep.colors = colors;
			srep.linkId = l.Id;
			if (slack) {
				srep.Slackness = 1;
				srep.Slack = true;
			}
			srep.SetThoughtRepA(na);
			srep.SetThoughtRepB(nb);
			if (!slack) {
				na.Weight++;
				nb.Weight++;
			}
			na.TrackLink(l.Id);
			nb.TrackLink(l.Id);

			linkLayoutCache[srep.linkId] = srep;
		}
		public override void LayoutLinks() {
			// do nothing, because it's all done elsewhere
		}
		Hotspotter hotspotter;
		public void TrackThoughtGraph(ThoughtGraph tg) {
			if (thoughtToLinks == null)
				thoughtToLinks = new Dictionary<Guid, HashSet<Guid>>();
			// Indexes each link under both endpoints. The sets absorb links that appear in several
			// graphs.
			foreach (var link in tg.Links) {
				if (!thoughtToLinks.ContainsKey(link.ThoughtIdA))
					thoughtToLinks[link.ThoughtIdA] = new HashSet<Guid>();
				thoughtToLinks[link.ThoughtIdA].Add(link.Id);
				if (!thoughtToLinks.ContainsKey(link.ThoughtIdB))
					thoughtToLinks[link.ThoughtIdB] = new HashSet<Guid>();
				thoughtToLinks[link.ThoughtIdB].Add(link.Id);
			}

		}
		public const int EXPANDED_RELATED_MAX = 15;
		public Dictionary<Guid, ThoughtGraph> tgMap;
		public const int MAX_FLOWERS = 15;
		/// <summary>
		/// 15 × 15 = 225 thoughts.
		/// </summary>
		public const int MAX_EXPANDED_LAYOUT_THOUGHTS = (MAX_FLOWERS * MAX_FLOWERS);
        /// <summary>
        /// Processes a worklist until it is empty. Each thought taken is added, its
        /// expanded-related graph is stored in tgMap and indexed, and up to 15 of that graph's
        /// thoughts are queued unless already present. The total is not capped here; LayoutThoughts
        /// checks it afterwards.
        /// </summary>
        private void Adder(IEnumerable<Thought> thts)
        {
            var adds = new HashSet<Thought>(thts);
            while (adds.Count > 0)
            {
                var t = adds.FirstOrDefault();
                adds.Remove(t);
                thoughts.Add(t);
                var tg = Plex.GetFastExpandedRelated(t);
                if (tg != null)
                {
                    tgMap[t.Id] = tg;
                    TrackThoughtGraph(tg);
                    var ct = 0;
                    foreach (var tk in SmartTakeN(tg.Thoughts, EXPANDED_RELATED_MAX))
                    {
                        if (!thoughts.Contains(tk) && !adds.Contains(tk))
                        {
                            adds.Add(tk);
                        }
                        ct++;
                        if (ct > EXPANDED_RELATED_MAX) break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the result first with expanded thoughts and then with any others, up to n, and the
        /// set drops duplicates. Example: n = 3 and [A, B, C, D] with only C expanded gives C, A
        /// and B.
        /// </summary>
        private List<Thought> SmartTakeN(IEnumerable<Thought> orig, int n)
        {
            var result = new HashSet<Thought>();
            foreach (var t in orig)
            {
                if (result.Count >= n) break;
                if (Plex.IsThoughtExpanded(t.Id))
                    result.Add(t);
            }
            foreach (var t in orig)
            {
                if (result.Count >= n) break;                
                result.Add(t);

            }
            return result.ToList();
        }
		public override void LayoutThoughts(int[] scrollOffsets, int gen, bool activeThoughtChanged)
		{
			// The hotspotter is created once and reset on every layout.
			if (hotspotter == null) hotspotter = new Hotspotter();
			hotspotter.ResetAll();
			do
			{
                thoughts = new HashSet<Thought>();
                tgMap = new Dictionary<Guid, ThoughtGraph>();

                tgMap[ThoughtGraph.ActiveThought.Id] = ThoughtGraph;
                TrackThoughtGraph(ThoughtGraph);
                thoughts.Add(ThoughtGraph.ActiveThought);

                Adder(SmartTakeN(ThoughtGraph.Thoughts, EXPANDED_RELATED_MAX));
                // If the set exceeds 225, Plex prunes one thought and the gathering restarts. When
                // nothing can be pruned (Guid.Empty), layout goes ahead with the oversized set.
                if (thoughts.Count <= MAX_EXPANDED_LAYOUT_THOUGHTS) break;

                // we can only get here if the user had expanded so many thoughts as to cause the count to exceed the limit
                var wasRemoved = Plex.PruneFirst();
                if (wasRemoved == Guid.Empty) break;
                // we pruned a thought, so we need to try to layout again
			} while (true);

            TraverseGraph();
		}

	}
}
