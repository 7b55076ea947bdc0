/*
 * Partial class members that read and edit stored thoughts and links for a connection or session.
 * The first method loads every thought and builds a tree from it breadth-first. It uses thoughts
 * whose _x__________xx_x________x is null as roots and a queue to attach children level by level.
 * The other three each change one field of a stored record: a thought's TypeId, a link's Direction
 * or a link's Meaning. They share one sequence: check a session flag, load the record, call the
 * session's Update hooks around the change, save, record the old and new value, and return the
 * record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x;
using static WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx;
using static WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxxxxxxxx_x__x__x;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
	public partial class __xx_x__x_xxx__x________
	{
		/// <summary>
		/// Returns one wrapper node with no thought of its own, whose child list holds the root
		/// nodes.
		/// </summary>
		public _____xx_xxx__x__x_xx_x<__xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>> __xxxx___x_xxx_x_____x__(___x_xx_xx__x__x_x_xxx_ connectionInfo)
		{
			// Nothing is opened when this flag is false; an error response is returned at once.
			if (!connectionInfo.__x__xx_______xxx_x_xxxx)
			{ return ResponseBase<_____xx_xxx__x__x_xx_x<__xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>>>._x__________x_x__xxx_x(); }

			// The using block disposes BrainData on every path, including the return inside it.
			using (var BrainData = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(connectionInfo))
			{
				var Thoughts = BrainData.__x___xx___x_x_xxxx_xxx();

				// Roots are sorted by Name, so the top level is in name order, while children keep
				// the order of Thoughts.
				var MainClasses = Thoughts.Where(Thought => Thought._x__________xx_x________x == null).OrderBy(Thought => Thought.Name).ToList();
				var Queued = new Queue<__xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>>();
				var StartingItems = new __xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>();
				foreach (var RoutineItem in MainClasses)
				{
					var QueueItem = new __xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>(RoutineItem);
					Queued.Enqueue(QueueItem);
					StartingItems.__xxx_xxx_xxxx_________x.Add(QueueItem);
				}
				// Breadth-first walk in which each dequeued node scans the whole Thoughts list, so
				// cost grows with the square of the count. For example, with A (root), B under A
				// and C under B: dequeue A and attach B, dequeue B and attach C, dequeue C and
				// find nothing. Thoughts whose link value matches no reached node are never added.
				while (Queued.Count > 0)
				{
					var CurItem = Queued.Dequeue();
					foreach (var CItem in Thoughts.Where(Thought => Thought._x__________xx_x________x == CurItem.__x___xx_xx_xxx__x).ToList())
					{
						var nItem = new __xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>(CItem);
						// Gives each child node a back link to its parent node.
						nItem.__x_____x__xxxxxx__x__x = CurItem;
						CurItem.__xxx_xxx_xxxx_________x.Add(nItem);
						Queued.Enqueue(nItem);
					}
				}
				return _____xx_xxx__x__x_xx_x<__xx_xx_xxx___x_xx___xxx<___xx_xxxx_xxxx___x_, Guid>>._xx__x__x_____xx_xx__xx_(StartingItems);
			}
		}
		public _x_xx___x____xx___xxxx_x __xx_x_x_xxx__xxx___x(__xxxxxxx_x_x__x___x__xx session, Guid thoughtId, Guid typeId)
		{
			if (!session._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
			{ return ResponseBase<_x_xx___x____xx___xxxx_x>._x__________x_x__xxx_x(); }
			// A typeId of Guid.Empty passes without the second flag, so clearing a type needs only
			// the first flag.
			if (!session._xxx__x__x_xxx_x_xxxx__x.___xx__x__x___xx_x_xxxx && typeId != Guid.Empty)
			{
				// Other type changes without that flag call this with TypesAndTags and return
				// before anything is loaded.
				_xx_xxx__x_____xxx_xx_x._xx___xx___xx_xxxxxxx_xx(__xxxxxx_xx__x_x_x____x.TypesAndTags);
				return ResponseBase<_x_xx___x____xx___xxxx_x>.___xxxx__xxx_xx__xxx___x();
			}
			try
			{
				var Item = session._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(thoughtId);
				session.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("2\0\u0011\u0013\u00ADÙôìÓÏÃßï»¹µ", ""));
				session._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.______x_x____x_x_x_xxx_x(new _x____xx__xx__xxxxx___x_(Item.Id));

				// Paired with the call after the save, so the Update hooks bracket the change.
				session._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(Item, __xxx_xxxx__x__x_x_xxxx.Update);


				// The old type is loaded before TypeId is overwritten, since its name is needed
				// for the record at the call below.
				___xx_xxxx_xxxx___x_ OldTypeId = null;
				if (Item.TypeId.HasValue)
				{
					OldTypeId = session._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(Item.TypeId.Value);
				}
				___xx_xxxx_xxxx___x_ NewType = session._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(typeId);
				Item.TypeId = typeId;

				session._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx(Item, true, false);

				// A type that was not found is passed as a null name rather than failing.
				_x___x__xx_x___xxxx_x_x_(session, Item, __x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.SetType, OldTypeId == null ? null : OldTypeId.Name, NewType == null ? null : NewType.Name);


				session._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(Item, __xxx_xxxx__x__x_x_xxxx.Update);

				session._x_x__x_____xxxx__x_xxx._xxxxx_x___xxx__x_xxx__x(new[] { thoughtId });
				return _x_xx___x____xx___xxxx_x._xx_xx__x_x_x_xx__x__xx(Item);
			}
			catch (Exception exception)
			{
				_xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("\u0019Y\r", "wQ4e÷"), exception), 6871);
				// With a debugger attached, the exception is rethrown with its stack. Otherwise it
				// is logged with code 6871 and only its message is returned.
				if (Debugger.IsAttached) { throw; }

				return ResponseBase<_x_xx___x____xx___xxxx_x>.CreateError(exception.Message);
			}
		}
		public _x_xx___x____xx___xxxx_x _x_x__x__xx_____xx___xxx(__xxxxxxx_x_x__x___x__xx session, Guid linkId, int direction)
		{
			if (!session._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
			{ return ResponseBase<_x_xx___x____xx___xxxx_x>._x__________x_x__xxx_x(); }
			try
			{
				var Link = session._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(linkId);
				session.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("\u007F_\\Ph\u001E1/.\0\u001E\u001C:ìþöùÕÁÀØ", ""));
				session._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.______x_x____x_x_x_xxx_x(new _x____xx__xx__xxxxx___x_(Link.Id));
				// Unlike the type change, this id-based call comes before the field is changed.
				session._x_x__x_____xxxx__x_xxx._xxxxx_x___xxx__x_xxx__x(new[] { linkId });
				session._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(Link, __xxx_xxxx__x__x_x_xxxx.Update);

				// The old value is captured before the overwrite. For example, a change from 1 to
				// 2 records "1" and "2".
				string OldDirection = Link.Direction.ToString();
				Link.Direction = direction;
				session._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx(Link, true, false);
				_x___x__xx_x___xxxx_x_x_(session, Link, __x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedDirection, OldDirection, Link.Direction.ToString());

				session._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(Link, __xxx_xxxx__x__x_x_xxxx.Update);
				return _x_xx___x____xx___xxxx_x._xx_xx__x_x_x_xx__x__xx(Link);
			}
			catch (Exception exception)
			{
				_xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("ì®Ø", ""), exception), 6791);
				if (Debugger.IsAttached) { throw; }

				return ResponseBase<_x_xx___x____xx___xxxx_x>.CreateError(exception.Message);
			}
		}
		/// <summary>
		/// Same sequence as the direction change, but it also involves the two thoughts the link
		/// joins.
		/// </summary>
		private _x_xx___x____xx___xxxx_x _xx_xxxxxx____x__x___(__xxxxxxx_x_x__x___x__xx session, Guid linkId, _xxx__xxx____x_x___x____ meaning)
		{
			if (!session._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
			{ return ResponseBase<_x_xx___x____xx___xxxx_x>._x__________x_x__xxx_x(); }
			try
			{
				var Link = session._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(linkId);
				session.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("", "shËyÆ"));
				session._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.______x_x____x_x_x_xxx_x(new _x____xx__xx__xxxxx___x_(Link.Id));
				// Both endpoint thoughts, A and B, are passed to the session as well as the link
				// itself.
				session._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.__xx__xx__xx__xx___xxx__(_x_xx__x__x__x_xxx_x_xxx._xx__x__x___xx_xxx_xxx_(Link.ThoughtIdA));
				session._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.__xx__xx__xx__xx___xxx__(_x_xx__x__x__x_xxx_x_xxx._xx__x__x___xx_xxx_xxx_(Link.ThoughtIdB));
				session._x_x__x_____xxxx__x_xxx._xxxxx_x___xxx__x_xxx__x(new[] { linkId });
				// Both endpoint ids are passed together after the link id is handled on the line
				// above.
				session._x_x__x_____xxxx__x_xxx.__________x__________xx(new[] { Link.ThoughtIdA, Link.ThoughtIdB });
				session._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(Link, __xxx_xxxx__x__x_x_xxxx.Update);

				string OldMeaning = Link.Meaning.ToString();
				Link.Meaning = meaning;
				session._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx(Link, true, false);
				_x___x__xx_x___xxxx_x_x_(session, Link, __x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedMeaning, OldMeaning, Link.Meaning.ToString());

				session._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(Link, __xxx_xxxx__x__x_x_xxxx.Update);
				return _x_xx___x____xx___xxxx_x._xx_xx__x_x_x_xx__x__xx(Link);
			}
			catch (Exception exception)
			{
				// Same handling as the other methods, logged with code 6756.
				_xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("\u000CNø", "§d\u009AÐ\u0002Tôà"), exception), 6756);
				if (Debugger.IsAttached) { throw; }

				return ResponseBase<_x_xx___x____xx___xxxx_x>.CreateError(exception.Message);
			}
		}
	}
}
