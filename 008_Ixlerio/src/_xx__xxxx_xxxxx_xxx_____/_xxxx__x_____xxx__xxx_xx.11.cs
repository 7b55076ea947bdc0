/*
 * Computes where a caret goes for each direction value, and applies that move to the selection.
 * GetMoveTarget turns a direction and a position into a target, and every path through it ends in
 * the same snapping call. GetMoveBounds calls GetMoveTarget with the paired backward and forward
 * directions to get an ordered range. MoveSelection drives MoveSelectionOnce, which pushes a
 * snapshot with PushState, asks GetMoveTarget for a target from Start or End, and then rewrites
 * Caret, Start and End. When the target falls inside a block, Start and End are widened to that
 * block, and CurrentStateFlag reads and writes the top of the stack that PushState fills.
 */
using System;
using System.Linq;
using SkiaSharp;
using WelreLio;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using Ixlerio._xx__x____x__xxx__xx__xx.__x_x__x___x_x_x___x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
	public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Maps each of five direction pairs to the first member of its pair, so both members of a
		/// pair give the same value; any direction outside these pairs comes back unchanged through
		/// the default.
		/// </summary>
		private _xx_x_________xx__x_ GetBackwardDirection(_xx_x_________xx__x_ direction)
		{
			switch (direction)
			{
				case _xx_x_________xx__x_.____x__xx_x__xxxxx__x__: return _xx_x_________xx__x_.____x__xx_x__xxxxx__x__;
				case _xx_x_________xx__x_.__x___xxxxxx_x_________x: return _xx_x_________xx__x_.____x__xx_x__xxxxx__x__;

				case _xx_x_________xx__x_._xx_______xx___x_xxxx_x: return _xx_x_________xx__x_._xx_______xx___x_xxxx_x;
				case _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx: return _xx_x_________xx__x_._xx_______xx___x_xxxx_x;

				case _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_: return _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_;
				case _xx_x_________xx__x_._x__x_xxx__x_x_x____x___: return _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_;

				case _xx_x_________xx__x_._x_x____xxx_xxx___xxxx__: return _xx_x_________xx__x_._x_x____xxx_xxx___xxxx__;
				case _xx_x_________xx__x_.__x_xx_xxxx__xx__xxxxxx_: return _xx_x_________xx__x_._x_x____xxx_xxx___xxxx__;

				case _xx_x_________xx__x_._xx_xx_xxxx_______: return _xx_x_________xx__x_._xx_xx_xxxx_______;
				case _xx_x_________xx__x_._xx___xxxx_xxxx___xxx: return _xx_x_________xx__x_._xx_xx_xxxx_______;

				default: return direction;
			}
		}
		/// <summary>
		/// The mirror of GetBackwardDirection: each of the same five pairs maps to its second
		/// member, and unlisted directions return as given.
		/// </summary>
		private _xx_x_________xx__x_ GetForwardDirection(_xx_x_________xx__x_ direction)
		{
			switch (direction)
			{
				case _xx_x_________xx__x_.____x__xx_x__xxxxx__x__: return _xx_x_________xx__x_.__x___xxxxxx_x_________x;
				case _xx_x_________xx__x_.__x___xxxxxx_x_________x: return _xx_x_________xx__x_.__x___xxxxxx_x_________x;

				case _xx_x_________xx__x_._xx_______xx___x_xxxx_x: return _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx;
				case _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx: return _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx;

				case _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_: return _xx_x_________xx__x_._x__x_xxx__x_x_x____x___;
				case _xx_x_________xx__x_._x__x_xxx__x_x_x____x___: return _xx_x_________xx__x_._x__x_xxx__x_x_x____x___;

				case _xx_x_________xx__x_._x_x____xxx_xxx___xxxx__: return _xx_x_________xx__x_.__x_xx_xxxx__xx__xxxxxx_;
				case _xx_x_________xx__x_.__x_xx_xxxx__xx__xxxxxx_: return _xx_x_________xx__x_.__x_xx_xxxx__xx__xxxxxx_;

				case _xx_x_________xx__x_._xx_xx_xxxx_______: return _xx_x_________xx__x_._xx___xxxx_xxxx___xxx;
				case _xx_x_________xx__x_._xx___xxxx_xxxx___xxx: return _xx_x_________xx__x_._xx___xxxx_xxxx___xxx;

				default: return direction;
			}
		}

		/// <summary>
		/// Returns in lower and upper the targets of one backward and one forward step from coord.
		/// Both start as coord, so every early exit leaves an empty range at coord.
		/// </summary>
		public void GetMoveBounds(____xxx_xx__x_x__xxx____ coord, _xx_x_________xx__x_ direction, out ____xxx_xx__x_x__xxx____ lower, out ____xxx_xx__x_x__xxx____ upper)
		{
			lower = coord;
			upper = coord;
			// When this check rejects coord and direction, lower and upper both stay equal to
			// coord.
			if (!____xx_xx__xxxx___x__x_(coord, direction))
				return;

			// start and end bound the block holding coord's line; at either bound the step on that
			// side is not taken, so the target there is coord itself.
			___x_xxx___xxx_x_x___x__.GetBlockRange(___x_xxx___xxx_x_x___x__.GetLineBlock(coord.Line), false, out ____xxx_xx__x_x__xxx____ start, out ____xxx_xx__x_x__xxx____ end);

			// work out which order to consider alternatives in
			_xx_x_________xx__x_ backwardDirection = GetBackwardDirection(direction);
			_xx_x_________xx__x_ forwardDirection = GetForwardDirection(direction);

			____xxx_xx__x_x__xxx____ backwardTarget = coord == start ? coord :
				GetMoveTarget(backwardDirection, coord);
			____xxx_xx__x_x__xxx____ forwardTarget = coord == end ? coord :
				GetMoveTarget(forwardDirection, coord);

			// The two targets are compared and swapped when needed, so lower is never after upper
			// whichever way the mapped directions actually move.
			if (backwardTarget <= forwardTarget)
			{
				lower = backwardTarget;
				upper = forwardTarget;
			}
			else
			{
				lower = forwardTarget;
				upper = backwardTarget;
			}
		}

		/// <summary>
		/// Finds the position one move in direction reaches from coord. Most cases set the same
		/// flag to true before moving, and every case's result goes through one final snap whose
		/// mode depends on direction. An unlisted direction leaves target equal to coord, which is
		/// still snapped.
		/// </summary>
		public ____xxx_xx__x_x__xxx____ GetMoveTarget(_xx_x_________xx__x_ direction, ____xxx_xx__x_x__xxx____ coord)
		{
			// Set membership picks the x used for vertical probing, the probe's sign and the final
			// snap mode.
			var inFirstSet = __x____xx____x___xx___x_.Contains(direction);
			var inSecondSet = _x_xxxxxxx___xx_xxx___.Contains(direction);
			var inThirdSet = _x___x__xxxx____xx__xxx_.Contains(direction);
			var moveDown = __x_x___x_x_x__x_x_xx___.Contains(direction);

			var target = coord;
			// center is the midpoint of coord's rectangle; the vertical cases probe up or down
			// from its Y.
			var rect = __x_xx_xx_x____x_xx____x.___xx_xxx_x_xxx_x_xxxxx_(coord);
			var center = new SKPoint(rect.MidX, rect.MidY);

			// Vertical probes use one of two stored x values, chosen by whether direction is in
			// the first or third set, rather than coord's own x.
			float x = inFirstSet || inThirdSet ? ___xx__x_xx_xx__x__xx__._x_xxxxxxxx_x_____xx___x : ___xx__x_xx_xx__x__xx__._xxxxx__x_x__x____xxx__x;
			float offset;

			// maxOffset is that height minus twice the field, truncated to int; two vertical
			// directions jump by it, and the other two by a quarter of that field.
			var maxOffset = (int) __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx().Height - _x____xxxx___x_xxxxxx___ * 2;

			PositionSnapMode alignment;
			switch (direction)
			{
				case _xx_x_________xx__x_.____x__xx_x__xxxxx__x__:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(target, -1);
					break;
				case _xx_x_________xx__x_._xx_______xx___x_xxxx_x:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = ___xxxxxxxxxx__xxxx__xxx(target, -1, false);
					break;
				case _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = _xx_xxxx_xxxxxx_x_x__(target, -1);
					break;
				case _xx_x_________xx__x_._xx____x_______xx_x__x__:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = ___x___x_____x_x_x_x_(target);
					// A target at column 0 is moved past the line's leading prefix. If the prefix
					// length is positive and the move left coord unchanged or coord lies beyond
					// the prefix, the target lands at the prefix end: prefix 2 and coord at column
					// 5 give column 2.
					if (target.Column == 0)
					{
						string lineText = ___x_xxx___xxx_x_x___x__.GetLineText(target.Line);
						// The prefix length is forced to 0 when this flag is set, which sends
						// control to the tab branch below.
						int indent = ___x_xxx___xxx_x_x___x__._x_x_xxx_x_____xx____xx ? 0 : MarkdownLineParser.GetPrefixLength(lineText);
						if (indent > 0)
						{
							if (coord == target)
							{
								target = new ____xxx_xx__x_x__xxx____(target.Line, indent);
							}
							else if (coord.Column > indent)
							{
								target = new ____xxx_xx__x_x__xxx____(target.Line, indent);
							}
						}
						else if (!MarkdownParserSettings._x_xxxx___xxxxx_x_x___x_)
						{
							// With no prefix, and unless the setting is set, the target skips
							// leading tabs: two leading tabs turn column 0 into column 2.
							int lineEnd = MarkdownLineParser.CountLeadingTabs(lineText);
							if (lineEnd > target.Column)
							{
								target = new ____xxx_xx__x_x__xxx____(target.Line, lineEnd);
							}
						}
					}
					break;
				case _xx_x_________xx__x_.__x___xxxxxx_x_________x:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(target, 1);
					break;
				case _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = ___xxxxxxxxxx__xxxx__xxx(target, 1, false);
					break;
				case _xx_x_________xx__x_._x__x_xxx__x_x_x____x___:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = _xx_xxxx_xxxxxx_x_x__(target, 1);
					break;
				case _xx_x_________xx__x_._xx__xx_x_xx_x__xxxx__xx:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = _x__xx___x_x_x_x_xxxx_(target);
					break;
				case _xx_x_________xx__x_._xx_xx_xxxx_______:
				case _xx_x_________xx__x_._xx___xxxx_xxxx___xxx:
				case _xx_x_________xx__x_.__x_xx_xx_x_x_xx___x__x_:
				case _xx_x_________xx__x_._xx_____xx__xxxxx_xxx_xx:
				{
					// Directions in the moveDown set probe below center and all others probe above
					// it.
					var sign = moveDown ? 1 : -1;
					if (direction == _xx_x_________xx__x_._xx___xxxx_xxxx___xxx ||
						direction == _xx_x_________xx__x_._xx_xx_xxxx_______)
					{
						offset = _x____xxxx___x_xxxxxx___ * 0.25f;
					}
					else
					{
						offset = maxOffset;
					}

					// First guess: the point at x and the offset Y, snapped with the same mode and
					// arguments the loop uses.
					target = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(x, center.Y + offset * sign, false);

					target = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(target, PositionSnapMode._xxxxx____xx_xx_x___x_x,
						__xx____x__x__xx_xxxx__,
						false,
						false,
						true);
					float targetMidY = __x_xx_xx_x____x_xx____x.___xx_xxx_x_xxx_x_xxxxx_(target).MidY;
					int attempts = 0;
					bool gaveUp = false;
					// Repeats until the snapped target's mid-Y is strictly past center in the move
					// direction; a target on coord's own row would give no vertical progress.
					while (moveDown && targetMidY <= center.Y || !moveDown && targetMidY >= center.Y)
					{
						bool skipped = false;
						float lineOffset;
						// The line index is looked up at the probe Y less the field. Lines the
						// check rejects are stepped over 10 units at a time until one passes.
						int lineIndex = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(center.Y + offset * sign - _xx_xx_x___xxxx_xxxx_xx, out lineOffset, false);

						if (__xx_xx___xx_x__xx__x_x_._xxx_x_xxxxxx___xxxx_xx(lineIndex, false))
						{
							skipped = true;
							do
							{
								offset += 10;
								lineIndex = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(center.Y + offset * sign - _xx_xx_x___xxxx_xxxx_xx, out lineOffset, false);
							}
							while (__xx_xx___xx_x__xx__x_x_._xxx_x_xxxxxx___xxxx_xx(lineIndex, false));
						}

						// If no line was skipped, offset still grows by 10, so each pass probes
						// further out than the last.
						if (!skipped)
						{
							offset += 10;
						}

						target = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(x, center.Y + offset * sign, false);

						target = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(target, PositionSnapMode._xxxxx____xx_xx_x___x_x,
							__xx____x__x__xx_xxxx__,
							false,
							false,
							true);
						targetMidY = __x_xx_xx_x____x_xx____x.___xx_xxx_x_xxx_x_xxxxx_(target).MidY;
						attempts++;
						// The search stops after 100 passes, by which point the offset has grown
						// by at least 1000 units.
						if (attempts == 100)
						{
							gaveUp = true;
							break;
						}
					}
					// After giving up, moving down from at or past the block's last line gives
					// that last position, and moving up from at or before its first line gives the
					// first position. Otherwise the last probed target is kept.
					if (gaveUp)
					{
						if (moveDown)
						{
							var last = ___x_xxx___xxx_x_x___x__._xx___xx__x_xx__x____x(___x_xxx___xxx_x_x___x__.GetLineBlock(coord));
							if (coord.Line >= last.Line)
							{
								___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
								target = last;
							}
						}
						else
						{
							var first = ___x_xxx___xxx_x_x___x__._x_x__xxxx_xx_xx__xx_x_x(___x_xxx___xxx_x_x___x__.GetLineBlock(coord));
							if (coord.Line <= first.Line)
							{
								___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
								target = first;
							}
						}
					}
				}
				break;
				// These two cases move without setting the flag that the other cases set.
				case _xx_x_________xx__x_._x_x____xxx_xxx___xxxx__:
					target = _x_____x__xxxxx__x___(target, -1);
					break;
				case _xx_x_________xx__x_.__x_xx_xxxx__xx__xxxxxx_:
					target = _x_____x__xxxxx__x___(target, 1);
					break;
				case _xx_x_________xx__x_.__x_x_x____xxx__x__x_xx:
				{
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;

					var blocks = ___x_xxx___xxx_x_x___x__.__xxxx___xxx_xx___x_x_x();
					// When no block index is found, the first block is used; with no blocks at
					// all, target stays coord.
					var index = _x_x_xxx_xx_____xxx_x_x_.____xx___x_x__xx__xxx_x_(coord, blocks);
					if (index == -1) index = 0;
					target = blocks.Count > 0 ? blocks[index].__xxx_xx___x_xxxx_xx_xx : target;
				}
				break;
				case _xx_x_________xx__x_._xxx_xx___x___x_x____x:
				{
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;

					var blocks = ___x_xxx___xxx_x_x___x__.__xxxx___xxx_xx___x_x_x();
					var index = _x_x_xxx_xx_____xxx_x_x_.____xx___x_x__xx__xxx_x_(coord, blocks);
					// Here a missing index falls back to the last block instead of the first.
					if (index == -1) index = blocks.Count - 1;
					target = blocks.Count > 0 ? blocks[index].__xx__xx__xx_xxx__xx_x__ : target;
				}
				break;
				case _xx_x_________xx__x_._____xxx___x_xx__xx____:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = _x_xx_xx_xxx_x_x_xxx_x(target, 1);
					break;
				case _xx_x_________xx__x_._x____xxx_x___x_x_xx____:
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
					target = _x_xx_xx_xxx_x_x_xxx_x(target, -1);
					break;
			}

			// The two block cases use fixed snap modes. Other directions choose a mode by set
			// membership, checking the first set before the second, and all remaining directions
			// use the mode from vertical probing.
			if (direction == _xx_x_________xx__x_._xxx_xx___x___x_x____x)
			{
				alignment = PositionSnapMode.____x______x___x_____xx;
			}
			else if (direction == _xx_x_________xx__x_.__x_x_x____xxx__x__x_xx)
			{
				alignment = PositionSnapMode.__xxx_x_x_x_xx__xx__xx_;
			}
			else if (inFirstSet)
			{
				alignment = PositionSnapMode.____x______x___x_____xx;
			}
			else if (inSecondSet)
			{
				alignment = PositionSnapMode.__xxx_x_x_x_xx__xx__xx_;
			}
			else
			{
				alignment = PositionSnapMode._xxxxx____xx_xx_x___x_x;
			}

			target = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(target, alignment,
				__xx____x__x__xx_xxxx__,
				false,
				false,
				true);
			return target;
		}

		/// <summary>
		/// Directions outside these four move once. For the four, the move is repeated up to 10
		/// more times while neither the Start nor the End rectangle has changed its Left or Bottom,
		/// so a move that stays on the same spot on screen is retried.
		/// </summary>
		public void MoveSelection(_xx_x_________xx__x_ direction, bool extend, bool ensureVisible)
		{
			if (direction != _xx_x_________xx__x_.____x__xx_x__xxxxx__x__
				&& direction != _xx_x_________xx__x_.__x___xxxxxx_x_________x
				&& direction != _xx_x_________xx__x_._xx_______xx___x_xxxx_x
				&& direction != _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx)
			{
				MoveSelectionOnce(direction, extend, ensureVisible);
				return;
			}
			// Rectangles are captured before the first move so that each later comparison is
			// against the starting spot.
			var startRect = __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx);
			var endRect = __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(__x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_);
			MoveSelectionOnce(direction, extend, ensureVisible);
			for (int attempt = 0; attempt < 10; attempt++)
			{
				var newStartRect = __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx);
				var newEndRect = __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(__x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_);
				if (startRect.Left != newStartRect.Left || endRect.Left != newEndRect.Left
					|| startRect.Bottom != newStartRect.Bottom || endRect.Bottom != newEndRect.Bottom)
					break;
				MoveSelectionOnce(direction, extend, ensureVisible);
			}

		}

		private void MoveSelectionOnce(_xx_x_________xx__x_ direction, bool extend, bool ensureVisible)
		{
			// When extending and this check on the selection returns true, the method returns
			// before pushing any state or changing anything.
			if (extend && ___x_xxx___xxx_x_x___x__.__xx__x_xxxx_xx_xxxxx_x_(__x__xxx_________x__x_xx, out string text)) return;
			// The snapshot is pushed before any change, so it holds the selection as it was before
			// the move.
			PushState();
			var inFirstSet = __x____xx____x___xx___x_.Contains(direction);
			var inThirdSet = _x___x__xxxx____xx__xxx_.Contains(direction);

			// Moves in the first and third sets start from Start, and all others start from End.
			var target = GetMoveTarget(
				direction,
				inFirstSet || inThirdSet ?
				___xx_xxx_xx_x_xx_x_x__x.Start :
				___xx_xxx_xx_x_xx_x_x__x.End
				);

			var insideBlock = ___x_xxx___xxx_x_x___x__.__xx__xx_xx__xxxxx___x_(target, out _x_x_xxx_xx_____xxx_x_x_ block, out text, PositionSnapMode._xxxxx____xx_xx_x___x_x, true);
			// Extending into a block leaves Caret, Start and End untouched and only makes the
			// closing call, with extend true.
			if (insideBlock && extend)
			{
				_x__x_x_x_____x___x___x(false, true);
				return;
			}

			// Without extend, Caret jumps to the target. With extend and a non-empty selection,
			// the first and third sets keep the later of Caret and End, and the others keep the
			// earlier of Caret and Start.
			if (!extend)
			{
				___xx_xxx_xx_x_xx_x_x__x.Caret = target;
			}
			else if (___xx_xxx_xx_x_xx_x_x__x.Start != ___xx_xxx_xx_x_xx_x_x__x.End)
			{
				if (inFirstSet || inThirdSet)
				{
					___xx_xxx_xx_x_xx_x_x__x.Caret = ___xx_xxx_xx_x_xx_x_x__x.Caret > ___xx_xxx_xx_x_xx_x_x__x.End
						? ___xx_xxx_xx_x_xx_x_x__x.Caret
						: ___xx_xxx_xx_x_xx_x_x__x.End;
				}
				else
				{
					___xx_xxx_xx_x_xx_x_x__x.Caret = ___xx_xxx_xx_x_xx_x_x__x.Caret < ___xx_xxx_xx_x_xx_x_x__x.Start
						? ___xx_xxx_xx_x_xx_x_x__x.Caret
						: ___xx_xxx_xx_x_xx_x_x__x.Start;
				}
			}

			// Start and End collapse onto the target. If the target is inside a block, they then
			// span the whole block, with Caret on the block edge that matches the move's set.
			___xx_xxx_xx_x_xx_x_x__x.Start = ___xx_xxx_xx_x_xx_x_x__x.End = target;
			if (insideBlock)
			{
				___xx_xxx_xx_x_xx_x_x__x.Start = block.__xxx_xx___x_xxxx_xx_xx;
				___xx_xxx_xx_x_xx_x_x__x.End = block.__xx__xx__xx_xxx__xx_x__;
				if (inFirstSet || inThirdSet)
				{
					___xx_xxx_xx_x_xx_x_x__x.Caret = block.__xxx_xx___x_xxxx_xx_xx;
				}
				else
				{
					___xx_xxx_xx_x_xx_x_x__x.Caret = block.__xx__xx__xx_xxx__xx_x__;
				}
			}

			_x__x_x_x_____x___x___x(false, extend);
			if (ensureVisible)
			{
				__x_x_x___x__xxx___xxxx_();
			}
		}

		private int MoveCount { get; set; }

		/// <summary>
		/// Reads and writes a flag on the top snapshot of the state stack. Reading with an empty
		/// stack throws, while writing to an empty stack is silently ignored.
		/// </summary>
		private bool CurrentStateFlag
		{
			get
			{
				if (_xxxxxx___xxxx__xx__x.Count == 0)
				{
					throw new Exception(_________xx_x_x__x__x__x("ñÃÊ\u00A0¡£®Á\u009C\u0080Ö\u009A`x3M@[{SE0\u0006==\t\u0001\u0007\u0010\u0018ÇÿãññÁîÁÉ±¦¢\u0084ª\u0084\u0098\u0096¹jh~p{\u0005[ZN)':\"}\u0005\u0005\u000BYóæøðø\u0083ÉÄÊÌ©¿ô¨\u0096\u0088\u0084\u0092", "ÀªqÓ÷\u0088\u0017\tñ"));
				}
				return _xxxxxx___xxxx__xx__x.Peek()._xxx__x___xxxx_xx__xxx;
			}
			set
			{
				if (_xxxxxx___xxxx__xx__x.Count == 0)
				{
					return;
				}
				_xxxxxx___xxxx__xx__x.Peek()._xxx__x___xxxx_xx__xxx = value;
			}
		}

		/// <summary>
		/// Pushes a snapshot built from the current selection. When the check over Start and End
		/// returns true, a message is also sent: the helper's string joined with the selection's
		/// text, passed on together with 5604.
		/// </summary>
		private void PushState()
		{
			_xxxxxx___xxxx__xx__x.Push(new __x_xxx_x_x____xxxxxxx(__x__xxx_________x__x_xx));
			if (___x_xxx___xxx_x_x___x__._x__xx_xxxxxx_x___x_xxx(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, false, false))
			{
				__x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(
					__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
						string.Concat(_________xx_x_x__x__x__x("$\tíëüòó\u0085\u0081\u0093ù´º¼¹¯·\u009F\u0093\u008Dd(fe=K^F\u0019/!n73\u0016\u0004\u0015\u000B_çù´ÙÇÎÙÙîª¿\u00A0³\u0083\u0084\u008Aµ\u0088w\u007F|hb@NXZ!er", ""), $"{__x__xxx_________x__x_xx}"),
						Array.Empty<object>()),
					5604);
			}
		}
	}
}
