using System;
using WelreLio.Client.IxlerioMechanic.Games;
using WelreLio.Client.IxlerioMechanic.Games.Tethers;
using WelreLio.Client.IxlerioMechanic.Interaction;
using WelreLio.Core.Characters;
using WelreLio.Core.Themes;
using WelreLio.Graphics;
using Math = System.Math;

namespace WelreLio.Client.IxlerioMechanic
{
	public class IxlerioActor
	{
		public const float LineWidth = 1f;
		public const float CompactScale = 0.5f;
		public const float CompactAlpha = 0.5f;
		public const float ElbowWeight = 0.6f;

		/// <summary>
		/// The unique ID of this actor.
		/// </summary>
		public Guid Id;
		public HandPlacement LeftPlacement;
		public HandPlacement RightPlacement;
		public ArmPose Pose;
		public Guid LeftHandId;
		public Guid RightHandId;
		public Anchor StartAnchor;
		public Anchor EndAnchor;
		public bool IsStrained;
		public float Strain;
		public HighlightAnimation Highlight;
		public bool IsMarked;
		protected Game CurrentGame;
		private const int CacheRefreshInterval = 30;
		private CurveGradient cachedGradient;
		private int cacheAge;
		private CoreFx.System.Drawing.PointF center;
		private bool flipped;
		private float labelHalfWidth;
		private float labelHalfHeight;
		private float labelAngle;
		private float lastHighlight;
		private Relation lastRelation;
		private float opacity = 1f;

		public float Scale
		{
			get
			{
				if (!this.IsCompact)
				{
					return 1f;
				}
				return 0.5f;
			}
		}

		public bool IsCompact { get; set; }
		public CharacterInfo Info { get; private set; }

		private GameContext Context
		{
			get
			{
				if (this.CurrentGame != null)
				{
					return this.CurrentGame.Context;
				}
				return null;
			}
		}

		public Hand LeftHand { get; protected set; }
		public Hand RightHand { get; protected set; }

		public void UpdatePlacements(ArmPose pose, Hand target)
		{
			CurrentGame.ResolvePlacements(LeftHand, target, pose, out LeftPlacement, out RightPlacement);
		}

		public CoreFx.System.Drawing.PointF Center
		{
			get
			{
				return this.center;
			}
		}

		public ActorColors Colors = new ActorColors();

		private float fontSize = 1f;
		/// <summary>
		/// With a null info, Id stays Guid.Empty and Info stays null, so HasName and HasMarker are
		/// false. Both hands must be non-null, because their Body.Id is read at once.
		/// </summary>
		public IxlerioActor(CharacterInfo info, ActorColors colors, HandPlacement leftPlacement, HandPlacement rightPlacement, ArmPose pose, Hand leftHand, Hand rightHand, Game game)
		{
			if (info != null)
			{
				Id = info.Id;
				Info = info.Copy();
			}
			Colors = colors;
			LeftHand = leftHand;
			RightHand = rightHand;
			LeftHandId = leftHand.Body.Id;
			RightHandId = rightHand.Body.Id;
			LeftPlacement = leftPlacement;
			RightPlacement = rightPlacement;
			Pose = pose;
			CurrentGame = game;
		}

		/// <summary>
		/// Keeps LeftHandId in step with the hand object, so the id always names the current hand's
		/// body.
		/// </summary>
		public void SetLeftHand(Hand hand)
		{
			LeftHand = hand;
			LeftHandId = hand.Body.Id;
		}

		public void SetRightHand(Hand hand)
		{
			RightHand = hand;
			RightHandId = hand.Body.Id;
		}

		/// <summary>
		/// Sends the same change to each hand that is set. Context is read without a null check, so
		/// a game must be attached.
		/// </summary>
		public void ApplyChange(Hand.Change change)
		{
			if (LeftHand != null)
			{
				Context.Controller.ApplyHandChange(LeftHand, change);
			}
			if (RightHand != null)
			{
				Context.Controller.ApplyHandChange(RightHand, change);
			}
		}

		/// <summary>
		/// Leaves every field at its default. The hands stay null until SetLeftHand and
		/// SetRightHand are called, and Draw reads both hands.
		/// </summary>
		public IxlerioActor()
		{
		}

		/// <summary>
		/// Returns the square of the distance. Callers only compare two results, so the square root
		/// is not needed.
		/// </summary>
		static double DistanceSquared(CoreFx.System.Drawing.PointF first, CoreFx.System.Drawing.PointF second)
		{
			float xDif = first.X - second.X;
			float yDif = first.Y - second.Y;
			return xDif * xDif + yDif * yDif;
		}
		/// <summary>
		/// Returns the point that lies distance away from `from`, on the line through direction, on
		/// whichever side is nearer to reference. Example: from (0,0), direction (10,0), reference
		/// (-5,0), distance 3 gives the candidates (3,0) and (-3,0), and it returns (-3,0). If
		/// direction is within one unit of from, the line is undefined and from is returned.
		/// </summary>
		static CoreFx.System.Drawing.PointF StepTowards(CoreFx.System.Drawing.PointF from, CoreFx.System.Drawing.PointF direction, CoreFx.System.Drawing.PointF reference, float distance)
		{
			var xDif = direction.X - from.X;
			var yDif = direction.Y - from.Y;
			if (xDif * xDif + yDif * yDif < 1)
				return from;
			var dis = (float)Math.Sqrt(xDif * xDif + yDif * yDif);
			var ret = new CoreFx.System.Drawing.PointF(from.X + xDif * distance / dis,
				from.Y + yDif * distance / dis);
			var ret2 = new CoreFx.System.Drawing.PointF(from.X - xDif * distance / dis,
				from.Y - yDif * distance / dis);
			if (DistanceSquared(ret2, reference) < DistanceSquared(ret, reference))
				return ret2;
			return ret;
		}

		bool HasName => this.Info != null && !string.IsNullOrEmpty(this.Info.Name);

		/// <summary>
		/// True when the controller reports Friend for this actor, or when the actor is local. With
		/// no context, only the local check can make it true.
		/// </summary>
		bool IsFriendly => this.Context != null && this.Context.Controller.GetRelation(this) == Relation.Friend || this.IsLocal;

		/// <summary>
		/// Draws the name in a rotated rounded box at center. It uses labelAngle and fontSize from
		/// UpdateLabelLayout and leaves labelHalfWidth set for DrawMarker. It returns early when
		/// the two arm ends are no farther apart than MinSpan.
		/// </summary>
		private void DrawName(CoreFx.System.Drawing.PointF[] points, Canvas canvas, bool dimmed, Rgba textColour, Rgba backColour, int layer)
		{
			if (!this.HasName)
			{
				return;
			}
			if (Geometry.Distance(points[0], points[3]) <= LeftHand.Display.MinSpan)
			{
				return;
			}
			// At opacity 1 this is 255, and dimming halves it to 127. The box uses 75% of that for
			// friendly actors (191 at full opacity) and 30% otherwise. The text uses all of it for
			// friendly actors and half otherwise.
			var alpha = (int)(255 * opacity);
			if (dimmed)
			{
				alpha /= 2;
			}
			bool friendly = false;
			if (this.Context.Controller.GetRelation(this) == Relation.Friend || this.IsLocal)
				friendly = true;
			Rgba col = Rgba.FromArgb(
		(int)Math.Round(friendly ? alpha * .75f : alpha * .3f), backColour),
		col2 = Rgba.FromArgb((int)(alpha * (this.IsFriendly ? 1.0d : .5d)), textColour);

			// Compact actors that are not friendly get a circle of radius Info.Radius times
			// LineWidth instead of text. labelHalfWidth is set to twice that radius so the marker
			// is drawn clear of the circle.
			if (this.IsCompact && !this.IsFriendly)
			{
				float penLength = this.Info.Radius * IxlerioActor.LineWidth;

				canvas.StrokeWidth = IxlerioActor.LineWidth;
				canvas.FillColor = col;
				canvas.StrokeColor = col2;
				canvas.Circle(center, penLength).Draw(layer);

				this.labelHalfWidth = penLength * 2f;
				return;
			}
			canvas.StrokeWidth = IxlerioActor.LineWidth;
			canvas.FillColor = Rgba.Transparent;
			canvas.StrokeColor = col;
			var name = this.Info.Name;
			var size = canvas.TextMeasurer.Measure(name, canvas.Font, this.fontSize);
			// The factor .52 makes the box 4% larger than the measured text in each direction.
			this.labelHalfWidth = size.Width * .52f;
			this.labelHalfHeight = size.Height * .52f;
			double ang = this.labelAngle;
			// The top-left corner is the offset (-halfWidth, -halfHeight) rotated by the label
			// angle around center. The rectangle itself keeps its unrotated size, and the rotation
			// is passed separately.
			var rect = new CoreFx.System.Drawing.RectangleF((float)(center.X - this.labelHalfWidth * Math.Cos(ang) + this.labelHalfHeight * Math.Sin(ang)), (float)(center.Y - this.labelHalfWidth * Math.Sin(ang) - this.labelHalfHeight * Math.Cos(ang)), 2 * this.labelHalfWidth, 2 * this.labelHalfHeight);
			canvas.RoundRect(rect, canvas.Zoom * .17f, -(float)ang).Draw(layer);
			canvas.StrokeColor = col2;
			// The text origin uses the same rotated-corner formula with the unpadded half size, so
			// the text sits centred inside the box.
			canvas.Text(new CoreFx.System.Drawing.PointF((float)(center.X
				- size.Width * .5f * Math.Cos(ang) + size.Height * .5f * Math.Sin(ang)),
				(float)(center.Y - size.Width * .5f * Math.Sin(ang)
				- size.Height * .5f * Math.Cos(ang))),
				canvas.Font, fontSize, name, -(float)ang).Draw(layer);
		}

		/// <summary>
		/// Same result as first != second.
		/// </summary>
		static bool Xor(bool first, bool second)
		{
			return first && !second || second && !first;
		}

		bool HasMarker
		{
			get
			{
				if (!(this.Info == null))
				{
					return CharacterInfo.HasMarker(this.Info.MarkerId);
				}
				return false;
			}
		}

		bool IsMarkerReversed
		{
			get
			{
				if (!(this.Info == null))
				{
					int ch = this.Info.MarkerId;
					if (!CharacterInfo.HasMarker(ch))
						return false;
					return CharacterInfo.IsMarkerReversed(ch);
				}
				return false;
			}
		}

		/// <summary>
		/// Draws a triangle just past the end of the label along its axis. Its base is at
		/// labelHalfWidth plus add, and its tip lies 1.9 label half-heights further out. invert is
		/// +1 when exactly one of "not reversed" and "flipped" holds, so a flipped label mirrors
		/// the triangle and it keeps the same direction along the arm.
		/// </summary>
		private void DrawMarker(CoreFx.System.Drawing.PointF[] points, Canvas canvas, bool dimmed, int layer, Rgba fillColour, Rgba strokeColour)
		{
			if (this.Info == null)
				return;
			int ch = this.Info.MarkerId;
			if (!CharacterInfo.HasMarker(ch) || Geometry.Distance(points[0], points[3]) <= LeftHand.Display.MinSpan)
				return;
			float invert = Xor(!CharacterInfo.IsMarkerReversed(ch), this.flipped) ? 1 : -1;
			var light = CharacterInfo.IsMarkerExtended(ch);
			canvas.FillColor = Rgba.FromArgb(dimmed ? 127 : 255, fillColour);
			canvas.StrokeColor = Rgba.FromArgb(dimmed ? 127 : 255, strokeColour);
			canvas.StrokeWidth = 1f;
			// Extended markers are pushed out by 0.7 half-heights. A band between the label edge
			// and the triangle then fills that gap.
			float add = light ? (this.labelHalfHeight * .7f) : 0;
			// With no name, the half width becomes -1.5 half-heights. The triangle then spans from
			// -1.5 to +0.4 half-heights (without add) and sits roughly over center instead of past
			// the text.
			if (!this.HasName)
			{
				this.labelHalfWidth = -this.labelHalfHeight * 1.5f;
			}
			canvas.Path(Geometry.RotatedLineTo(
				Geometry.RotatedLineTo(
				Geometry.RotatedLineTo(
				Geometry.RotatedMoveTo(
				PathFactory.Shared.Create(), labelAngle,
				this.center, invert * (this.labelHalfWidth + add), -this.labelHalfHeight * .65f),
				labelAngle, this.center, invert * (this.labelHalfWidth + add + this.labelHalfHeight * 1.9f), 0),
				labelAngle, this.center, invert * (this.labelHalfWidth + add), this.labelHalfHeight * .65f),
				labelAngle, this.center, invert * (this.labelHalfWidth + add), -this.labelHalfHeight * .65f).Close()).Draw(layer);
			if (light)
			{
				canvas.Path(Geometry.RotatedLineTo(
					Geometry.RotatedLineTo(
					Geometry.RotatedLineTo(
					Geometry.RotatedLineTo(
					Geometry.RotatedMoveTo(
					PathFactory.Shared.Create(), labelAngle,
				this.center, invert * (this.labelHalfWidth), -this.labelHalfHeight * .65f),
					labelAngle, this.center, invert *
					(this.labelHalfWidth + add * .75f), -this.labelHalfHeight * .65f),
					labelAngle, this.center, invert *
					(this.labelHalfWidth + add * .75f), this.labelHalfHeight * .65f),
					labelAngle, this.center, invert * this.labelHalfWidth, this.labelHalfHeight * .65f),
					labelAngle, this.center, invert * this.labelHalfWidth, -this.labelHalfHeight * .65f).Close()).Draw(layer);

			}

		}

		/// <summary>
		/// Must run before DrawName and DrawMarker each frame: it sets center, fontSize and
		/// labelAngle, and resets the half sizes they build on.
		/// </summary>
		void UpdateLabelLayout(Canvas canvas, CoreFx.System.Drawing.PointF[] points)
		{
			this.center = Geometry.PointAt(points, .5);
			// Example: zoom 20 at opacity 1 gives 15, and 16.5 for a friendly actor. The result is
			// never below 1.
			this.fontSize = Math.Max(1, (canvas.Zoom * opacity) * .75f);
			if (this.IsFriendly)
			{
				this.fontSize *= 1.1f;
			}
			this.labelAngle = 0;
			int arrID = 0;
			if (this.Info != null)
				arrID = this.Info.MarkerId;
			if (this.HasName || CharacterInfo.HasMarker(arrID))
			{
				this.flipped = false;
				CoreFx.System.Drawing.PointF left = Geometry.DirectionAt(points, .5);
				// The arm direction at its midpoint becomes an angle in [0, 2π). Angles strictly
				// between π/2 and 3π/2 would render the text upside down, so they are turned by π
				// and flipped is set. An arm pointing straight left (π) becomes 2π, which draws
				// level.
				double radian = Math.Atan2(left.Y, left.X) + MathF.PI * 2;
				while (radian >= MathF.PI * 2)
				{
					radian -= MathF.PI * 2;
				}
				if (!(radian <= MathF.PI / 2) && !(radian >= MathF.PI * 1.5f))
				{
					this.flipped = true;
					radian += MathF.PI;
					if (radian > MathF.PI * 2)
					{
						radian -= MathF.PI * 2;
					}
				}
				this.labelAngle = (float)radian;
			}
			this.labelHalfHeight = this.fontSize * (this.IsCompact && !this.IsFriendly ? .26f : .52f);
			this.labelHalfWidth = 0;
		}

		public bool IsLocal => this.CurrentGame != null && this.CurrentGame.IsLocalActor(this.Id);

		/// <summary>
		/// Example: hand opacities 0.5 and 0.5 give 0.25, which becomes 0.5 after clamping and the
		/// square root. Once progress reaches 1, opacity is forced to 1.
		/// </summary>
		public void UpdateOpacity(float progress)
		{
			float maxMoveSpeed = this.LeftHand.Opacity * this.RightHand.Opacity;
			if (progress >= 1f)
			{
				maxMoveSpeed = 1;
			}
			maxMoveSpeed = Math.Min(Math.Max(maxMoveSpeed, 0), 1);
			maxMoveSpeed = (float)Math.Sqrt(maxMoveSpeed);
			this.opacity = maxMoveSpeed;
		}
		public bool IsHidden { get; set; }


		/// <summary>
		/// Tether actors take the first branch and return after drawing one line or curve. All
		/// other actors draw an arm polyline, an optional hit area, the name and the marker, in
		/// that order.
		/// </summary>
		public virtual void Draw(CoreFx.System.Drawing.PointF origin, GameContext context, Canvas canvas, float progress, int layer = 1)
		{
			if (this.IsHidden) return;
			var drawColour = Rgba.FromArgb(128, Colors.Background);
			var outline = this.Colors.Outline;
			Rgba outline2 = Colors.Primary, bodyColour = Colors.Accent;
			_ = Colors.Detail;
			// Default thickness when there is no Info. Info.Radius replaces it, and both are
			// scaled down in compact mode.
			var baseRadius = 1.5f * this.Scale;
			if (this.Info != null)
			{
				if (this.Info.OutlineColor != null)
					outline2 = this.Info.OutlineColor.Value;
				baseRadius = this.Scale * this.Info.Radius;
			}
			if (progress > 1)
			{
				progress = 1;
			}

			this.UpdateOpacity(progress);
			bool samePlayer = context.Controller.IsOwnActor(this);
			var tribe = context.Controller.GetRelation(this);
			if (this is TetherActor tether)
			{
				canvas.StrokeColor = Rgba.Black;
				Rgba lineColour;
				// The start anchor's colour is used only when that anchor is linked to this
				// tether's end anchor.
				if (ReferenceEquals(StartAnchor.Linked, EndAnchor))
				{
					lineColour = StartAnchor.Color;
				}
				else
				{
					lineColour = EndAnchor.Color;
				}
				canvas.FillColor = Rgba.FromArgb((int)(255 * opacity), lineColour);
				canvas.StrokeWidth = baseRadius;
				if (this.IsStrained)
				{
					// Strain thins the line. With Strain 1 the width is divided by 2, then halved
					// again, giving a quarter of baseRadius before the glow scaling. That scaling
					// is applied twice while strained.
					canvas.StrokeWidth /= this.Strain + 1f;
					int strainAlpha = 200;
					if (this.Strain > 0.95f)
					{
						strainAlpha = 140;
					}
					canvas.FillColor = Rgba.FromArgb((int)(strainAlpha * opacity), lineColour);
				}
				if (this.IsStrained)
				{
					canvas.StrokeWidth /= 2f;
				}
				// glow blends the line colour toward the accent colour and widens the line. At
				// glow 0.5 the colour is halfway between them and the width factor is 2.2.
				float glow = this.Highlight.Amount;
				float widthScale = 2.4f * glow + 1f;
				float red = lineColour.R * (1f - glow) + bodyColour.R * glow;
				float green = lineColour.G * (1f - glow) + bodyColour.G * glow;
				float blue = lineColour.B * (1f - glow) + bodyColour.B * glow;
				canvas.StrokeWidth *= widthScale;
				if (this.IsStrained)
				{
					canvas.StrokeWidth *= widthScale;
				}
				canvas.FillColor = Rgba.FromArgb(255, (int)red, (int)green, (int)blue);
				// These Highlight calls come after glow was read, so they only affect the next
				// frame. Local tethers keep their highlight unchanged.
				if (tribe != Relation.Enemy && !this.IsLocal)
				{
					this.Highlight.Raise(0.5f);
				}
				if (!this.IsLocal)
				{
					this.Highlight.Lower(1f);
				}
				var start = StartAnchor.Map(origin);
				var end = EndAnchor.Map(origin);
				// Tethers that are unstrained or strained below 0.5 are drawn as a straight
				// gradient segment between the mapped anchors and registered for hit testing.
				if (!this.IsStrained || this.Strain < 0.5f)
				{
					var gradientStart = StartAnchor.Map(origin);
					var gradientEnd = EndAnchor.Map(origin);
					var gradient = new LinearGradient(gradientStart, gradientEnd, 4.5f, GradientMode.Clamp);
					canvas.Path(PathFactory.Shared.Create().MoveTo(start.X, start.Y).LineTo(end.X, end.Y).Close())
						.WithShader((Shader)gradient)
						.WithTag(this.CurrentGame.GetComponent<HitRegistry>().Register(this, this.Id))
						.Emit(layer);
					return;
				}
				// Otherwise the curve bends toward each anchor's linked anchor. The control points
				// lie 1.2 times the tether length from each end, on the side facing the opposite
				// end.
				var startPull = StartAnchor.Linked.Map(origin);
				var endPull = EndAnchor.Linked.Map(origin);
				var startControl = StepTowards(start, startPull, end, tether.Length * 1.2f);
				var endControl = StepTowards(end, endPull, start, tether.Length * 1.2f);
				CoreFx.System.Drawing.PointF[] curve = new[] { start, startControl, endControl, end };
				var line = canvas.Polyline(curve);
				// The curve gradient is rebuilt on the first call and then whenever cacheAge
				// reaches a multiple of 30. Between rebuilds it keeps the earlier curve shape.
				if (this.cachedGradient == null || this.cacheAge % CacheRefreshInterval == 0)
				{
					this.cachedGradient = new CurveGradient(curve);
					this.cacheAge = 0;
				}
				this.cacheAge++;
				line.WithShader((Shader)this.cachedGradient)
					.WithTag(this.CurrentGame.GetComponent<HitRegistry>().Register(this, this.Id))
					.Emit(layer);
				return;
			}
			// The arm's two end points come from the hand positions for the stored placements.
			var leftPos = this.LeftHand.GetPosition(this.LeftPlacement);
			var rightPos = this.RightHand.GetPosition(this.RightPlacement);
			var pose = this.Pose;
			bool holdsLeft = pose == ArmPose.Spread && (this.CurrentGame.ActiveEntityId == this.LeftHand.Body.Id || this.CurrentGame.ActiveEntityId == this.RightHand.Body.Id);
			bool holdsRight = pose == ArmPose.Raised && this.CurrentGame.ActiveEntityId == this.RightHand.Body.Id;
			// A hand that carries or grabs, with neither hand anchored, forces the neutral pose.
			// The exception is a practice game where the active entity holds a Spread or Raised
			// pose.
			if (this.LeftHand.IsCarrying || this.LeftHand.IsGrabbing || this.RightHand.IsCarrying || this.RightHand.IsGrabbing)
			{
				if (!this.LeftHand.IsAnchored && !this.RightHand.IsAnchored)
				{
					if (!(this.CurrentGame is PracticeGame) || !(holdsLeft | holdsRight))
					{
						pose = ArmPose.Neutral;
					}
				}
			}
			// An actor with an empty Id in a practice game is drawn with separated arms, as
			// compact actors are.
			bool practiceDefault = this.CurrentGame is PracticeGame && this.Id == Guid.Empty;
			// Without bent arms, the ends are doubled so the array still has four points. DrawName
			// and DrawMarker read indices 0 and 3.
			CoreFx.System.Drawing.PointF[] arm = context.BendArms
				? BuildArm(pose, this.LeftHand, leftPos, this.RightHand, rightPos, this.IsCompact | practiceDefault)
				: new[] { leftPos, leftPos, rightPos, rightPos };
			float highlight = this.Highlight.Amount;
			if (this.IsLocal)
			{
				// Local actors get a wide translucent underlay. For baseRadius 1.5 its width is
				// sqrt(72), about 8.5.
				canvas.StrokeWidth = (float)Math.Sqrt(24f * baseRadius * 2f);
				canvas.FillColor = Rgba.FromArgb(160, outline2);
				canvas.Polyline(arm).Draw(layer);
			}
			// At full opacity, a compact non-friendly non-local actor drops to 127.5. Its own
			// player's actor halves that again, to about 63.
			float alpha = (int)(255 * this.opacity);
			if (this.IsCompact && tribe != Relation.Friend && !this.IsLocal)
			{
				alpha *= .5f;
			}
			if (samePlayer)
				alpha *= .5f;
			canvas.FillColor = Rgba.FromArgb((byte)alpha, (int)outline2.R, (int)outline2.G, (int)outline2.B);
			canvas.StrokeWidth = 1f * baseRadius;
			var body = canvas.Polyline(arm);
			// The highlight level was captured above, so this change shows on the next frame. The
			// comparison below then requests a redraw so the animation continues.
			if (tribe == Relation.Friend || this.IsLocal)
			{
				this.Highlight.Raise(.5f);
			}
			else
			{
				this.Highlight.Lower(1f);
			}
			// 0 means no marker, -1 a reversed marker and 1 a normal one. This side is passed to
			// the glow.
			int markerSide = !this.HasMarker ? 0 : this.IsMarkerReversed ? -1 : 1;
			if (this.IsLocal && markerSide != 0)
			{
				context.RequestRedraw();
			}
			// The glow alpha is the accent alpha scaled by the highlight amount, so no glow is
			// added at highlight 0.
			var glowColour = Rgba.FromArgb((byte)(bodyColour.A * highlight), bodyColour);
			if (glowColour.A > 0)
			{
				body.AddGlow(markerSide, glowColour, Colors.Primary);
			}
			if (this.lastHighlight != highlight || this.lastRelation != tribe)
			{
				this.lastHighlight = highlight;
				this.lastRelation = tribe;
				context.RequestRedraw();
			}
			// Hit areas are registered only once the actor is fully shown, has Info and simplified
			// mode is off. Otherwise the body is drawn without a tag.
			if (progress >= 1f && !(this is TetherActor) && this.Info != null)
			{
				HitTarget target = context.Options.Simplified ? null : this.CurrentGame.GetComponent<HitRegistry>().Register(this, this.Id);
				body.WithHitArea(arm).WithTag(target).Emit(layer);
			}
			else
			{
				body.Draw(layer);
			}
			// Layout must follow the arm build. DrawName must run before DrawMarker, because
			// DrawMarker reads the labelHalfWidth that DrawName leaves.
			this.UpdateLabelLayout(canvas, arm);
			var markerColour = tribe == Relation.Friend || this.IsLocal ? bodyColour : outline2;
			int labelLayer = this.IsFriendly ? 3 : 2;
			this.DrawName(arm, canvas, samePlayer, outline, drawColour, labelLayer);
			this.DrawMarker(arm, canvas, samePlayer, labelLayer, drawColour, markerColour);
		}
		/// <summary>
		/// Returns [left end, left elbow, right elbow, right end]. The elbows start at the ends and
		/// are moved by the pose.
		/// </summary>
		static CoreFx.System.Drawing.PointF[] BuildArm(ArmPose pose, Hand leftHand, CoreFx.System.Drawing.PointF leftPos, Hand rightHand, CoreFx.System.Drawing.PointF rightPos, bool separate)
		{
			var xDif1 = leftPos.X;
			var yDif1 = leftPos.Y;
			var xDif2 = rightPos.X;
			var yDif2 = rightPos.Y;
			var xDif3 = leftPos.X;
			var yDif3 = leftPos.Y;
			var xDif4 = rightPos.X;
			var yDif4 = rightPos.Y;
			var disPad = .7f;
			var bendLen = leftHand.Arm.Bend;
			var allWeirdClip = 0f;
			switch (pose)
			{
				case ArmPose.Neutral:
					{
						// Example with ElbowWeight 0.6: ends at x 0 and x 10 put the elbows at x 6
						// and x 4, so the elbows cross toward the opposite ends.
						var porpotion = 1f - ElbowWeight;
						var am = ElbowWeight;
						xDif1 = porpotion * xDif3 + am * xDif4;
						yDif1 = yDif3;
						xDif2 = porpotion * xDif4 + am * xDif3;
						yDif2 = yDif4;
						if (Math.Abs(xDif3 - xDif4) <= bendLen * 2 & separate)
						{
							// Example: ends 4 apart with bend 3 give max(round(2.8), 3) = 3, so
							// each elbow moves 6 away from the left shoulder's side. (int)(v +
							// 0.5) rounds because v is never negative.
							allWeirdClip = Math.Max((int)(Math.Abs(xDif3 - xDif4) * disPad + 0.5), bendLen); //the 2 arms are close, so move them apart
							if (xDif3 < leftHand.Shoulder.X)
							{
								xDif1 -= allWeirdClip * 2f;
							}
							else
							{
								xDif1 += allWeirdClip * 2f;
							}
							if (xDif4 < leftHand.Shoulder.X)
							{
								xDif2 -= allWeirdClip * 2f;
							}
							else
							{
								xDif2 += allWeirdClip * 2f;
							}
						}
						break;
					}
				case ArmPose.Raised:
					{
						// The offset uses the vertical gap between the ends, but never less than
						// the bend length. Raised moves the left elbow down and the right elbow up
						// in y, and Lowered does the reverse.
						allWeirdClip = Math.Max((int)(Math.Abs(yDif3 - yDif4) * disPad + 0.5), bendLen);
						yDif1 += allWeirdClip;
						yDif2 -= allWeirdClip;
						if (separate && Math.Abs(xDif3 - xDif4) < bendLen * 2)
						{
							xDif1 += bendLen * 2;
							xDif2 += bendLen * 2;
						}
						break;
					}
				case ArmPose.Lowered:
					{
						allWeirdClip = Math.Max((int)(Math.Abs(yDif3 - yDif4) * disPad + 0.5), bendLen);
						yDif1 -= allWeirdClip;
						yDif2 += allWeirdClip;
						if (separate && Math.Abs(xDif3 - xDif4) < bendLen * 2)
						{
							xDif1 -= bendLen * 2;
							xDif2 -= bendLen * 2;
						}
						break;
					}
				case ArmPose.Spread:
					{
						// Each elbow is pushed horizontally away from its own hand's shoulder by
						// the larger of 70% of the horizontal gap and the bend length.
						allWeirdClip = Math.Max((int)(Math.Abs(xDif3 - xDif4) * disPad + 0.5), bendLen);
						if (xDif3 > leftHand.Shoulder.X)
						{
							xDif1 += allWeirdClip;
						}
						else
						{
							xDif1 -= allWeirdClip;
						}
						if (xDif4 > rightHand.Shoulder.X)
						{
							xDif2 += allWeirdClip;
						}
						else
						{
							xDif2 -= allWeirdClip;
						}
						if (separate && Math.Abs(yDif3 - yDif4) < bendLen * 2)
						{
							yDif1 -= bendLen;
							yDif2 -= bendLen;
						}
						break;
					}
			}
			CoreFx.System.Drawing.PointF[] rect;
			rect = new[] { new CoreFx.System.Drawing.PointF(xDif3, yDif3), new CoreFx.System.Drawing.PointF(xDif1, yDif1), new CoreFx.System.Drawing.PointF(xDif2, yDif2), new CoreFx.System.Drawing.PointF(xDif4, yDif4) };
			return rect;
		}

		/// <summary>
		/// Only Friend changes how an actor is drawn. Enemy is checked only to decide whether to
		/// raise a tether's highlight.
		/// </summary>
		public enum Relation { Enemy = 0, Friend = 1 }
		public enum HandPlacement { Rest = 0, Front = 1, Up = 2, Down = 3, Back = 4 }
	}
}
