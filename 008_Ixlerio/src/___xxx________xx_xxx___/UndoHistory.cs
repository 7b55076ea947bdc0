/*
 * Keeps a text document's undo and redo history as two linked lists whose newest entry is at the
 * tail. Named groups are bracketed by opening and closing marker entries. Undo and Redo pop
 * entries one at a time until the marker depth returns to zero, so a group is reversed as one
 * step. Each reversed edit is replayed through the document with the undo or redo origin, and each
 * marker is re-added to the opposite list with its kind swapped. Add routes each new entry by
 * origin, and VerifyBalance checks both lists before and after every Undo and Redo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;

namespace Ixlerio.___xxx________xx_xxx___
{
	public class UndoHistory
	{
		/// <summary>
		/// Written only by VerifyBalance, which logs the marker trace before it throws.
		/// </summary>
		private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("\u009E¹\u0099\u008Bßµocky2vDUWr'#5<\u0007\u001B", "7p!\r3e2q"));

		/// <summary>
		/// Receives the replayed edits from Apply, and is notified by EndGroup when the outermost
		/// group closes.
		/// </summary>
		private _xxx_xx__x_x_xx__x_ _document;

		/// <summary>
		/// Counts BeginGroup calls minus EndGroup calls; it is separate from the markers stored in
		/// the lists, and Clear does not reset it.
		/// </summary>
		private int _groupDepth;

		/// <summary>
		/// Walked from Last toward First, a completed group reads closing marker (depth −1), then
		/// its contents, then the opening marker (back to 0).
		/// </summary>
		private LinkedList<TextEditAction> _undoEntries = new LinkedList<TextEditAction>();

		/// <summary>
		/// Filled only with the undo origin, in reverse pop order, so the tail is the entry Redo
		/// must reverse first.
		/// </summary>
		private LinkedList<TextEditAction> _redoEntries = new LinkedList<TextEditAction>();

		public UndoHistory(_xxx_xx__x_x_xx__x_ document)
		{
			_document = document;
		}

		/// <summary>
		/// A non-null Last means the list is non-empty.
		/// </summary>
		public bool CanUndo => _undoEntries.Last != null;

		public bool CanRedo => _redoEntries.Last != null;

		/// <summary>
		/// Markers of a group that is still open are dropped too, while _groupDepth keeps its
		/// count.
		/// </summary>
		public void Clear()
		{
			_undoEntries.Clear();
			_redoEntries.Clear();
		}

		public void ClearRedo()
		{
			_redoEntries.Clear();
		}

		/// <summary>
		/// Pops from the undo tail and stops once the marker depth returns to 0, so one call
		/// reverses either a single edit or a whole group. For the list [A, open, B, C, close], one
		/// call pops close (−1), C, B, then open (0), and leaves A.
		/// </summary>
		public void Undo(SavedSelectionState context, Action<SavedSelectionState> restoreState)
		{
			if (!CanUndo)
			{
				throw new Exception(Decode("\u000E(:=5\r\rQ\f\u0010¦øúÿÍ", "âå¹½A\"cbD×"));
			}
			// Uses expectedUndoDepth 0, so calling Undo while a group is still open fails this
			// check and throws.
			VerifyBalance(checkUndo:
				true, checkRedo:
				true);
			int depth = 0;
			do
			{
				TextEditAction entry = _undoEntries.Last.Value;
				_undoEntries.RemoveLast();
				// An opening marker goes to the redo list as a closing marker. This keeps the redo
				// list balanced when it is read from its tail.
				if (entry.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
				{
					depth++;
					Add(TextEditAction.CreateReplace(context, entry.Content), ___xx_____x_x_xx___x_xx_.___xxxxx_x_x__xx_x__xxx_);
					restoreState(entry.State);
					continue;
				}
				// A closing marker becomes an opening marker on the redo list. Because the closing
				// marker is popped first, the depth goes negative until its opening partner is
				// reached.
				if (entry.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
				{
					depth--;
					Add(TextEditAction.CreateSnapshot(context, entry.Content), ___xx_____x_x_xx___x_xx_.___xxxxx_x_x__xx_x__xxx_);
					restoreState(entry.State);
					continue;
				}
				// For the kind that Apply handles by Position and Length, the selection is
				// restored before the document change; for every other kind it is restored after.
				if (entry.Kind == TextEditActionKind.__xxxxxx______x_x_x_xxx_)
				{
					restoreState(entry.State);
					Apply(entry, ___xx_____x_x_xx___x_xx_.___xxxxx_x_x__xx_x__xxx_, context);
				}
				else
				{
					Apply(entry, ___xx_____x_x_xx___x_xx_.___xxxxx_x_x__xx_x__xxx_, context);
					restoreState(entry.State);
				}
			}
			while (depth != 0);
			VerifyBalance(checkUndo:
				true, checkRedo:
				true);
		}

		/// <summary>
		/// Does the same as Undo but pops from the redo list and replays with the redo origin. Add
		/// files the redo origin onto the undo list without clearing the redo entries that remain.
		/// </summary>
		public void Redo(SavedSelectionState context, Action<SavedSelectionState> restoreState)
		{
			if (!CanRedo)
			{
				throw new Exception(Decode("", "Óñ^ªÃð²\b\u0094"));
			}
			VerifyBalance(checkUndo:
				true, checkRedo:
				true);
			int depth = 0;
			do
			{
				TextEditAction entry = _redoEntries.Last.Value;
				_redoEntries.RemoveLast();
				if (entry.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
				{
					depth++;
					Add(TextEditAction.CreateReplace(context, entry.Content), ___xx_____x_x_xx___x_xx_.__xx_x__xx__xxx_x_);
					restoreState(entry.State);
					continue;
				}
				if (entry.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
				{
					depth--;
					Add(TextEditAction.CreateSnapshot(context, entry.Content), ___xx_____x_x_xx___x_xx_.__xx_x__xx__xxx_x_);
					restoreState(entry.State);
					continue;
				}
				if (entry.Kind == TextEditActionKind.__xxxxxx______x_x_x_xxx_)
				{
					restoreState(entry.State);
					Apply(entry, ___xx_____x_x_xx___x_xx_.__xx_x__xx__xxx_x_, context);
				}
				else
				{
					Apply(entry, ___xx_____x_x_xx___x_xx_.__xx_x__xx__xxx_x_, context);
					restoreState(entry.State);
				}
			}
			while (depth != 0);
			VerifyBalance(checkUndo:
				true, checkRedo:
				true);
		}

		/// <summary>
		/// Walks each list from its tail and adds 1 for each opening marker and subtracts 1 for
		/// each closing one. It builds a trace in which each marker name is prefixed by '&gt;' or
		/// '&lt;' repeated to the current depth. The undo total must equal expectedUndoDepth, which
		/// is the number of groups still open. The redo total must be 0.
		/// </summary>
		internal void VerifyBalance(bool checkUndo, bool checkRedo, int expectedUndoDepth = 0)
		{
			int depth = 0;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			if (checkUndo)
			{
				LinkedListNode<TextEditAction> node = _undoEntries.Last;
				while (node != null)
				{
					if (node.Value.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
					{
						depth++;
						stringBuilder.Append(new string('>', Math.Abs(depth)));
						stringBuilder.Append(string.Concat(node.Value.Content, Decode("Þ", "S`:æ5«Õ3+\b")));
					}
					else if (node.Value.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
					{
						depth--;
						stringBuilder.Append(new string('<', Math.Abs(depth)));
						stringBuilder.Append(string.Concat(node.Value.Content, Decode("\u009A", "Ø>æ\u0092GÍ")));
					}
					node = node.Previous;
				}
				// An undo list [open "x", A] totals +1, so it passes only when one group is
				// expected to be open.
				if (depth != expectedUndoDepth)
				{
					Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(Decode("2\0\u0011\u0013£æøëë\u0086ÊÆÔ·¹ð³»\u0095\u0098\u009BÚkz0`lJBT\u0014a/=9(\u0014/\u0017\tôï´µ", "D\u0016\u0094xpáR|"), depth.ToString(), Decode("", " \u0010Z%@Ø#}k6Ñ¹S"), expectedUndoDepth.ToString(), Decode("", "ÙËr®±t"), stringBuilder.ToString()), Array.Empty<object>()), 144);
					throw new Exception(depth + Decode("íÑ¢¢ô·\u008B\u009A\u0084×\u0099tbak\u0002MUGJ-l:)A\u001F\u001D\u0019\u0013ã¥²þÒÈÛÅø¦º¥°åÆ", ".\u009EÈ#\u0087Ý") + expectedUndoDepth + Decode("", "\u001EiÉ\u0011Ý!_~p") + Decode("", "ßb$ÆÉ¤\"q") + stringBuilder.ToString());
				}
			}
			if (!checkRedo)
			{
				return;
			}
			// The trace is not reset, so a redo failure message also contains the undo list's
			// markers.
			depth = 0;
			LinkedListNode<TextEditAction> redoNode = _redoEntries.Last;
			while (redoNode != null)
			{
				if (redoNode.Value.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
				{
					depth++;
					stringBuilder.Append(new string('>', Math.Abs(depth)));
					stringBuilder.Append(string.Concat(redoNode.Value.Content, Decode("^", "")));
				}
				else if (redoNode.Value.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
				{
					depth--;
					stringBuilder.Append(new string('<', Math.Abs(depth)));
					stringBuilder.Append(string.Concat(redoNode.Value.Content, Decode("=", "")));
				}
				redoNode = redoNode.Previous;
			}
			if (depth != 0)
			{
				Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(Decode("¡\u009Fff0{wVX\u0013]3':&}\0\u000E\u0002\rè§çæ¼ÔØÞÖØèí³©\u008D\u009C\u0080³\u009Bvy|!\u0002", "\u0082ù\\\u001BC\u0010`Ø"), depth.ToString(), Decode("", ""), 0.ToString(), Decode("", ""), stringBuilder.ToString()), Array.Empty<object>()), 168);
				throw new Exception(depth + Decode("Qouw?JDGOb.\"8+\u0015L\u0017\u001Fñüç¶ô×\u008BÅË¯©©ûü\u0084\u0098\u009E\u008DpCkehK\u0010\u0011", "") + 0 + Decode("NX\\æòáýüÒÈÐ\u009B", "Å;@-\u0092\u0007") + Decode("", "¼0[\u0086") + $"{stringBuilder}");
			}
		}

		/// <summary>
		/// Sends the entry to one of two document methods, chosen by kind. The kind that carries
		/// Text passes Position and Text, and the document's result is returned. The kind that
		/// carries Length passes Position and Length and returns the entry's own Position.
		/// </summary>
		private _xx_x_____xxxx_x_____xx_ Apply(TextEditAction entry, ___xx_____x_x_xx___x_xx_ origin, SavedSelectionState context)
		{
			bool firstResult;
			bool secondResult;
			if (entry.Kind == TextEditActionKind._x_x__x_xx____xx_x__x___)
			{
				return _document._x_x_xxxxxxx____xxx____(entry.Position, entry.Text, origin, context, out firstResult, out secondResult, false, false);
			}
			if (entry.Kind == TextEditActionKind.__xxxxxx______x_x_x_xxx_)
			{
				_document._xxx_xx_x_x_x_xx__xxxx_x(entry.Position, entry.Length, origin, context, out secondResult);
				return entry.Position;
			}
			// Markers never reach this point, because Undo and Redo handle them before calling
			// Apply.
			throw new Exception(Decode("\f\"%;\r\u0001\vV\bêïý¹ÁÄÚÜÓ\u00ADê¥¡¯\u0083Í", "&þÃ\\q\u000FÔ¶M\f") + entry.Kind);
		}

		/// <summary>
		/// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
		/// four characters. Applying it twice with the same key returns the input. For example,
		/// with seed 300, index 0 uses the mask 45 and index 1 uses 52.
		/// </summary>
		private static string Decode(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		public void Add(TextEditAction entry, ___xx_____x_x_xx___x_xx_ origin)
		{
			Add(entry, origin, insertIntoOpenGroup: false);
		}

		/// <summary>
		/// Decides where an entry goes from its origin. Four origins record on the undo list, the
		/// undo origin records on the redo list, one origin is ignored, and any other origin
		/// throws.
		/// </summary>
		private void Add(TextEditAction entry, ___xx_____x_x_xx___x_xx_ origin, bool insertIntoOpenGroup)
		{
			// Only an opening marker added through BeginGroup's origin may be inserted into a
			// group.
			if (insertIntoOpenGroup && (entry.Kind != TextEditActionKind.__x____x__x_x_x__xx___xx || origin != ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx))
			{
				throw new InvalidOperationException(Decode("Knx:P\v_\\2 +u2\f\u0004\\\u001F\réøä»ÕÀÄß\u009Eµ¾¶¬\u0088\u0087\u009A\u0085ÝdogsNF", "\u0017}ï\u00836ØöfBO"));
			}
			// Outside undo replay, a closing marker needs an opening marker of the same name on
			// the undo list. Because of this, Last is non-null in the empty-group branch below.
			if (entry.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_ && origin != ___xx_____x_x_xx___x_xx_.___xxxxx_x_x__xx_x__xxx_ && _undoEntries.Count((TextEditAction other) => other.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx && other.Content == entry.Content) == 0)
			{
				throw new Exception(Decode("f@\u0016P%?11\t\t\tU/÷ëãìØÔÂÁËâ¯¿¢°\u0081Ì\u0084\u0093va0~z\u0005", "=ö)Ê\u0094Ü\u0095ßX") + entry.Content);
			}
			switch (origin)
			{
			case ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx:
			case ___xx_____x_x_xx___x_xx_.__________x__x__xxx_x__:
			case ___xx_____x_x_xx___x_xx_._xxxxxx__xxx_xxx_xxxx___:
			case ___xx_____x_x_xx___x_xx_.__xx_x__xx__xxx_x_:
				{
					// Finds where the newest unit begins: either the tail entry itself, or the
					// opening marker of a completed group at the tail.
					LinkedListNode<TextEditAction> groupStart = FindGroupStart(_undoEntries);
					// Puts the new opening marker in front of that unit and gives it the unit's
					// saved state, so the new group encloses the last edit or group.
					if (insertIntoOpenGroup && groupStart != null)
					{
						entry.State = groupStart.Value.State;
						_undoEntries.AddBefore(groupStart, entry);
					}
					else if (entry.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_ && _undoEntries.Last.Value.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
					{
						// A group closed with nothing inside leaves no trace: its opening marker
						// is removed and the closing marker is not stored.
						_undoEntries.RemoveLast();
					}
					else
					{
						_undoEntries.AddLast(entry);
					}
					// Only BeginGroup's origin and one other origin clear the redo list. Redo
					// replay and the remaining origin leave it as it is.
					if (origin != ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx && origin != ___xx_____x_x_xx___x_xx_.__________x__x__xxx_x__)
					{
						break;
					}
					_redoEntries.Clear();
					break;
				}
			case ___xx_____x_x_xx___x_xx_.___xxxxx_x_x__xx_x__xxx_:
				_redoEntries.AddLast(entry);
				break;
			default:
				{
					// Entries with this origin are accepted but not stored.
					if (origin != ___xx_____x_x_xx___x_xx_._xx_xx__x__x_xx______xxx)
					{
						throw new Exception(Decode("ãßÎÞª¤°û\u0083\u008A\u0084\u009E\u0091h-gtW[SR", "¹5\u0093(G£"));
					}
					break;
				}
			}
		}

		/// <summary>
		/// Returns null if the depth never comes back to 0 before the list runs out. An example is
		/// a lone opening marker with nothing before it.
		/// </summary>
		private static LinkedListNode<TextEditAction> FindGroupStart(LinkedList<TextEditAction> entries)
		{
			int depth = 0;
			LinkedListNode<TextEditAction> node = entries.Last;
			while (node != null)
			{
				if (node.Value.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
				{
					depth++;
				}
				else if (node.Value.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
				{
					depth--;
				}
				if (depth == 0)
				{
					break;
				}
				node = node.Previous;
			}
			return node;
		}

		/// <summary>
		/// The opening marker's Content is the name that EndGroup must later match.
		/// </summary>
		internal void BeginGroup(SavedSelectionState context, string name, bool insertIntoOpenGroup = false)
		{
			Add(TextEditAction.CreateSnapshot(context, name), ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx, insertIntoOpenGroup);
			_groupDepth++;
		}

		/// <summary>
		/// The closing marker is added before the depth is checked, so an unmatched EndGroup throws
		/// inside Add or here.
		/// </summary>
		internal void EndGroup(SavedSelectionState context, string name)
		{
			Add(TextEditAction.CreateReplace(context, name), ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx);
			_groupDepth--;
			if (_groupDepth < 0)
			{
				throw new Exception(Decode("mOVYK/;1{\u0017\u0007\u0014\u0018^âþüïÑ\u0088ËÓÍ°£üù³\u0093\u0081\u0085»vdgiIIIt_7#>6,F\u000E\u0015\u0017îìô·éÌØÛÕ´¼ï»¼\u0090\u0088\u009A\u0090oo/EiEYF~2(;%5\r\r0\u001B\u000Bïâúè", "ÂGÜ<§~ ¬\u0084"));
			}
			// The document is notified only when the outermost group closes.
			if (_groupDepth == 0)
			{
				_document._____xx__x_xxxxx__xxx_xx();
			}
		}

		internal bool IsInGroup => _groupDepth > 0;

		/// <summary>
		/// Returns the name of the innermost open group, or null if no group is open.
		/// </summary>
		internal string CurrentGroupName
		{
			get
			{
				int depth = 0;
				LinkedListNode<TextEditAction> node = _undoEntries.Last;
				while (node != null)
				{
					if (node.Value.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
					{
						depth--;
					}
					else if (node.Value.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
					{
						depth++;
						// Completed groups balance back to 0 or below, so only an opening marker
						// that has no closing partner makes the depth positive.
						if (depth > 0)
						{
							return node.Value.Content;
						}
					}
					node = node.Previous;
				}
				return null;
			}
		}

		/// <summary>
		/// Checks both lists, undo first, and stops at the first hit.
		/// </summary>
		internal bool HasEntryMatching(_xx_x_____xxxx_x_____xx_ first, _xx_x_____xxxx_x_____xx_ second)
		{
			foreach (TextEditAction entry in _undoEntries)
			{
				if (entry.IsWithin(first, second))
				{
					return true;
				}
			}
			foreach (TextEditAction entry in _redoEntries)
			{
				if (entry.IsWithin(first, second))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each entry in both lists is adjusted in place by ShiftFrom.
		/// </summary>
		internal void ShiftEntries(_xx_x_____xxxx_x_____xx_ position, int offset)
		{
			foreach (TextEditAction entry in _undoEntries)
			{
				entry.ShiftFrom(position, offset);
			}
			foreach (TextEditAction entry in _redoEntries)
			{
				entry.ShiftFrom(position, offset);
			}
		}

		/// <summary>
		/// Each list is trimmed independently.
		/// </summary>
		internal void DiscardThrough(_xx_x_____xxxx_x_____xx_ first, _xx_x_____xxxx_x_____xx_ second)
		{
			DiscardThrough(_undoEntries, first, second);
			DiscardThrough(_redoEntries, first, second);
		}

		/// <summary>
		/// Scans from the newest entry to find the first one that IsWithin matches, then removes it
		/// and everything older. If the match is inside a completed group, the cut starts at that
		/// group's newest node so the whole group goes. For [A, open, B, close, D] with B matching,
		/// A through close are removed and D remains.
		/// </summary>
		private void DiscardThrough(LinkedList<TextEditAction> entries, _xx_x_____xxxx_x_____xx_ first, _xx_x_____xxxx_x_____xx_ second)
		{
			int depth = 0;
			LinkedListNode<TextEditAction> groupNode = null;
			LinkedListNode<TextEditAction> cutNode = null;
			LinkedListNode<TextEditAction> node = entries.Last;
			while (node != null)
			{
				TextEditAction entry = node.Value;
				int previousDepth = depth;
				if (entry.Kind == TextEditActionKind.__x____x__x_x_x__xx___xx)
				{
					depth++;
				}
				else if (entry.Kind == TextEditActionKind._x__x_x_x___x__x_x_x_xx_)
				{
					depth--;
				}
				// Marks the node where the depth first leaves 0 while scanning backward; for a
				// completed group this is its closing marker.
				if (previousDepth != depth && previousDepth == 0)
				{
					groupNode = node;
				}
				// Once the group's opening marker brings the depth back to 0, that group no longer
				// encloses what follows in the scan.
				if (depth == 0)
				{
					groupNode = null;
				}
				if (entry.IsWithin(first, second))
				{
					if (groupNode != null)
					{
						cutNode = groupNode;
					}
					else
					{
						cutNode = node;
					}
					break;
				}
				node = node.Previous;
			}
			if (cutNode != null)
			{
				RemoveThrough(entries, cutNode);
			}
		}

		/// <summary>
		/// Removes the given node and every node before it, and keeps the ones after it.
		/// </summary>
		private void RemoveThrough(LinkedList<TextEditAction> entries, LinkedListNode<TextEditAction> node)
		{
			LinkedListNode<TextEditAction> next = node.Next;
			if (next == null)
			{
				entries.Clear();
				return;
			}
			// Each removal exposes the next older node as next.Previous, until next becomes First.
			while (next.Previous != null)
			{
				entries.Remove(next.Previous);
			}
		}
	}
}
