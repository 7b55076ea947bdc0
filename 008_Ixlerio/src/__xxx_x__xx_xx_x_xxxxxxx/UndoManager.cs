/*
 * Keeps two linked lists of history entries, one to undo and one to redo, and moves entries
 * between them. Undo and Redo pop from the end of one list, replay or restore each entry through
 * the editor and the caller's restoreState callback, and push a counterpart onto the other list.
 * Entries of kind _xx_x__x_x_xxx_xx_x_x open a group and __x__xxxx_xxxx_x__x_xx__ close one, as
 * the depth counting shows. The walks from the newest end use these markers so a group is handled
 * as one step. BeginGroup and EndGroup add the markers and track nesting in _groupDepth, and
 * Validate checks the markers still balance around each Undo and Redo.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
	public class UndoManager
	{
		/// <summary>
		/// Editor that Apply calls to replay entries and that EndGroup notifies once the outermost
		/// group closes.
		/// </summary>
		private _x_xxx_xxx__xxx__xx__x _editor;
		/// <summary>
		/// Count of BeginGroup calls not yet matched by EndGroup; IsGrouping reads it.
		/// </summary>
		private int _groupDepth;
		/// <summary>
		/// The newest entry is Last; Undo pops from here, and Push appends here for three of its
		/// kinds.
		/// </summary>
		private LinkedList<_x_x_______xxxx__xx___> _undoList = new LinkedList<_x_x_______xxxx__xx___>();
		/// <summary>
		/// Appended to only by Push with kind _xx___xxx______x___x_x_, which Undo uses; emptied by
		/// Clear, ClearRedo, Truncate and every ___xx___xxxxx________xxx push that lands on the
		/// undo list.
		/// </summary>
		private LinkedList<_x_x_______xxxx__xx___> _redoList = new LinkedList<_x_x_______xxxx__xx___>();

		public UndoManager(_x_xxx_xxx__xxx__xx__x editor)
		{
			_editor = editor;
		}

		public bool CanUndo 
		{
			get
			{
				return _undoList.Last != null;
			}
		}

		public bool CanRedo 
		{
			get
			{
				return _redoList.Last != null;
			}
		}

		public void Clear()
		{
			_undoList.Clear();
			_redoList.Clear();
		}

		public void ClearRedo()
		{
			_redoList.Clear();
		}

		/// <summary>
		/// Pops entries until the depth returns to zero, so a plain entry is undone alone and a
		/// closed group is undone whole. Walking [open g, e, close g] backward: the closing marker
		/// drops depth to -1, e is replayed, and the opening marker brings it back to 0, which ends
		/// the loop. Each marker pushes an opposite marker, stamped with the current state, onto
		/// the redo list, so Redo can walk that list the same way.
		/// </summary>
		public void Undo(_xx__xx_x___xxx__xxxxxxx state, Action<_xx__xx_x___xxx__xxxxxxx> restoreState)
		{
			if(!(CanUndo))
			{
				throw new Exception(Decode("",  "D2aA9¨\u001EU"));
			}
			// Validate expects the undo list at depth 0 here, so an open group on the undo list
			// makes Undo throw before anything is popped.
			Validate(true, true);
			int depth = 0;
			do
			{
				_x_x_______xxxx__xx___ entry = _undoList.Last.Value;
				_undoList.RemoveLast();
				if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
				{
					depth++;
					Push(_x_x_______xxxx__xx___._x_x__xxx__xxxx__xx_xxxx(state, entry.________xx_xxxx____xx_x_), __xxxxx_xxx__xxxxx_x___._xx___xxx______x___x_x_);
					restoreState.Invoke(entry.___xxxx_xx_xxx_x_x__x_x_);
				}
				else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
				{
					depth--;
					Push(_x_x_______xxxx__xx___._xxx__x__xx__x_x__xx_xx_(state, entry.________xx_xxxx____xx_x_), __xxxxx_xxx__xxxxx_x___._xx___xxx______x___x_x_);
					restoreState.Invoke(entry.___xxxx_xx_xxx_x_x__x_x_);
				}
				else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.___x___x_xxx_x_x_____xx_)
				{
					// For this kind the saved state is restored before the editor replays the
					// entry; the fallback branch below uses the reverse order.
					restoreState.Invoke(entry.___xxxx_xx_xxx_x_x__x_x_);
					Apply(entry, __xxxxx_xxx__xxxxx_x___._xx___xxx______x___x_x_, state);
				}
				else
				{
					// Apply throws for any kind it does not handle, so only
					// _xxx_xx_xxxxxx_x_x__x_x entries get past this call.
					Apply(entry, __xxxxx_xxx__xxxxx_x___._xx___xxx______x___x_x_, state);
					restoreState.Invoke(entry.___xxxx_xx_xxx_x_x__x_x_);
				}
			}while(depth != 0);
			Validate(true, true);
		}

		/// <summary>
		/// Mirrors Undo with the lists swapped. Counterparts are pushed with kind
		/// ___x_____x_x_x____xx___, so they land on the undo list without clearing what is left of
		/// the redo list.
		/// </summary>
		public void Redo(_xx__xx_x___xxx__xxxxxxx state, Action<_xx__xx_x___xxx__xxxxxxx> restoreState)
		{
			if(!(CanRedo))
			{
				throw new Exception(Decode("!\u0019\tìâüþ\u0080ÓÁ\u0095Î¦®¾",  "\u0080?@o\u0084¬Ê´"));
			}
			Validate(true, true);
			int depth = 0;
			do
			{
				_x_x_______xxxx__xx___ entry = _redoList.Last.Value;
				_redoList.RemoveLast();
				if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
				{
					depth++;
					Push(_x_x_______xxxx__xx___._x_x__xxx__xxxx__xx_xxxx(state, entry.________xx_xxxx____xx_x_), __xxxxx_xxx__xxxxx_x___.___x_____x_x_x____xx___);
					restoreState(entry.___xxxx_xx_xxx_x_x__x_x_);
				}
				else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
				{
					depth--;
					Push(_x_x_______xxxx__xx___._xxx__x__xx__x_x__xx_xx_(state, entry.________xx_xxxx____xx_x_), __xxxxx_xxx__xxxxx_x___.___x_____x_x_x____xx___);
					restoreState(entry.___xxxx_xx_xxx_x_x__x_x_);
				}
				else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.___x___x_xxx_x_x_____xx_)
				{
					restoreState(entry.___xxxx_xx_xxx_x_x__x_x_);
					Apply(entry, __xxxxx_xxx__xxxxx_x___.___x_____x_x_x____xx___, state);
				}
				else
				{
					Apply(entry, __xxxxx_xxx__xxxxx_x___.___x_____x_x_x____xx___, state);
					restoreState(entry.___xxxx_xx_xxx_x_x__x_x_);
				}
			}while(depth != 0);
			Validate(true, true);
		}

		/// <summary>
		/// Walks a list from newest to oldest, adding 1 for each opening marker and subtracting 1
		/// for each closing one. The undo total must equal expectedDepth, which lets a caller
		/// inside open groups pass their count, while the redo total must be 0. The trace lists
		/// each marker's name prefixed with '&gt;' or '&lt;' repeated |depth| times, and a mismatch
		/// is logged and then thrown.
		/// </summary>
		internal void Validate(bool checkUndo, bool checkRedo, int expectedDepth = 0)
		{
			int depth = 0;
			LinkedListNode<_x_x_______xxxx__xx___> node;
			var trace = new System.Text.StringBuilder();
			if(checkUndo)
			{
				node = _undoList.Last;
				for(; 
				    node != null; 
				    node = node.Previous
				)
				{
					if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
					{
						depth++;
						trace.Append(new string('>', Math.Abs(depth)));
						trace.Append(node.Value.________xx_xxxx____xx_x_ + Decode("¤", ":Eñ=Ùë;ì "));
					}
					else if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
					{
						depth--;
						trace.Append(new string('<', Math.Abs(depth)));
						trace.Append(node.Value.________xx_xxxx____xx_x_ + Decode("×", ""));
					}
				}
				if(depth != expectedDepth)
				{
					Logger._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "") + depth + Decode("ÃÇÑ\u009DxwkvhFN\u0011", "\u00A0:W±í\u0095åñL\u000B") + expectedDepth + Decode("©®ÒîÌßÁñÛµ÷Þ", "WlÁ\u0002") + trace));
					throw new Exception(Decode("",  "Y=0¤d¾\u008A") + depth + Decode("",  "õÚ<8\u009EXÄ&Ì^") + expectedDepth + Decode("P¥ËáõÔØæÒÎþÁ",  "«mêz\u0006\u000CÕ") + trace);
				}
			}
			if(checkRedo)
			{
				depth = 0;
				node = _redoList.Last;
				for(; 
				    node != null; 
				    node = node.Previous
				)
				{
					if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
					{
						depth++;
						trace.Append(new string('>', Math.Abs(depth)));
						trace.Append(node.Value.________xx_xxxx____xx_x_ + Decode("©", "uÁ?-dã\u000B´"));
					}
					else if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
					{
						depth--;
						trace.Append(new string('<', Math.Abs(depth)));
						trace.Append(node.Value.________xx_xxxx____xx_x_ + Decode("\u0087", "J©\u001B~·à;¦Ì\u001BÓ»"));
					}
				}
				if(depth != 0)
				{
					Logger._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("HDL@\u0016Q-8&y\u0007\u0015\u0001\0\u000C£îôèëÎ\u008DÝÈâ¾¢¸°\u0082ÂÓ\u009DpfegZ@\\GR{h", "ô\u0001)úé") + depth + Decode("Þ+-qcRLSC[!l",  "") + 0 + Decode("",  "\u0001¥\u0096òÑZð") + trace));
					throw new Exception(Decode("´\u0088\u0090\u0094#fxkk\u0006JFT79p3;\u0015\u0018\u001BZèû¯áïËÅÕ\u0097à\u00A0¼º©\u0093®\u0094\u0088to45", "¥ô\u0089Â&ÎEÖ:~") + depth + Decode("",  "í\u0004µüd±") + 0 + Decode("8=cY]L0\u000E*&fi",  "") + trace);
				}
			}
		}

		/// <summary>
		/// Replays one entry through the editor with the given push kind and state. For
		/// _xxx_xx_xxxxxx_x_x__x_x the editor call's result is returned; for
		/// ___x___x_xxx_x_x_____xx_ the entry's own _xxx_x__x__x__xx_x___xx is returned; any other
		/// kind throws with the kind in the message. Both out flags are discarded.
		/// </summary>
		private _x__x_xxx_x_x_x_xxxxxx Apply(_x_x_______xxxx__xx___ entry, __xxxxx_xxx__xxxxx_x___ kind, _xx__xx_x___xxx__xxxxxxx state)
		{
			bool firstFlag, secondFlag;
			if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xxx_xx_xxxxxx_x_x__x_x)
			{
				return _editor.____xx__xxx__xx_x_x_x__(entry._xxx_x__x__x__xx_x___xx, entry.____xx_xx_xx__xxx__xx_x, kind, state, out firstFlag, out secondFlag, false, false);
			}
			else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.___x___x_xxx_x_x_____xx_)
			{
				_editor._xx_xxxx____x_x__xxx___(entry._xxx_x__x__x__xx_x___xx, entry._xx_xxx_xx_xxxx_x_xxxxx_, kind, state, out secondFlag);
				return entry._xxx_x__x__x__xx_x___xx;
			}
			else
			{
				throw new Exception(Decode("OcbzN@T\u0017K+(<z\0\u000B\u001B\u001F\u0012ê«æàÐÂ\u008E",  "\u000FK¹ñSó\n1Ì") + entry.___x_xxx__x_xx__x_x____x);
			}
		}

		/// <summary>
		/// The public overload never attaches to the previous group.
		/// </summary>
		public void Push(_x_x_______xxxx__xx___ entry, __xxxxx_xxx__xxxxx_x___ kind)
		{
			Push(entry, kind, false);
		}

		private void Push(_x_x_______xxxx__xx___ entry, __xxxxx_xxx__xxxxx_x___ kind, bool attachToPrevious)
		{
			// Attaching is accepted only for an opening marker pushed with
			// ___xx___xxxxx________xxx.
			if(attachToPrevious)
			{
				if(entry.___x_xxx__x_xx__x_x____x != _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x || kind != __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx)
				{
					throw new InvalidOperationException(Decode("Êñù¹Ñ\u008CÞß³¯ªö³\u008B\u0085ß\u009Esgzf=SBFQ`7<0*\n\u0005\u0004\u000B_çîàòÍÇ",  "\u0004LÏiù"));
				}
			}
			// A closing marker pushed with any kind but Undo's needs an opening marker of the same
			// name somewhere in the undo list. This also means the undo list is not empty when the
			// branch below reads _undoList.Last.
			if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__ && kind != __xxxxx_xxx__xxxxx_x___._xx___xxx______x___x_x_ && System.Linq.Enumerable.Count<_x_x_______xxxx__xx___>(_undoList, (_x_x_______xxxx__xx___ candidate) => candidate.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x && candidate.________xx_xxxx____xx_x_ == entry.________xx_xxxx____xx_x_) == 0)
			{
				throw new Exception(Decode(".\u0008N\u0018\u001D÷éùññÁ\u008DçÏ£»¤\u0090¬\u008A\u0099\u0083Údfeyz\u0005[ZN)h&2}", "HWOqQcC`Û>") + entry.________xx_xxxx____xx_x_);
			}
			// Only ___xx___xxxxx________xxx clears the redo list, so entries pushed by Redo or
			// with __x_xxxx_xxx___x_x_x_ keep it. Undo's kind goes to the redo list,
			// __xx_x_________xx_x___x_ is dropped, and any other kind throws.
			switch(kind)
			{
				case __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx:
				case __xxxxx_xxx__xxxxx_x___.__x_xxxx_xxx___x_x_x_:
				case __xxxxx_xxx__xxxxx_x___.___x_____x_x_x____xx___:
					LinkedListNode<_x_x_______xxxx__xx___> groupStart = FindGroupStart(_undoList);
					// The new opening marker is inserted before the start of the newest group or
					// entry and copies its state, so the new group wraps what is already recorded.
					// Example: [open a, e, close a] becomes [open b, open a, e, close a].
					if(attachToPrevious && groupStart != null)
					{
						entry.___xxxx_xx_xxx_x_x__x_x_ = groupStart.Value.___xxxx_xx_xxx_x_x__x_x_;
						_undoList.AddBefore(groupStart, entry);
					}
					else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__ && _undoList.Last.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
					{
						_undoList.RemoveLast();
					}
					else
					{
						_undoList.AddLast(entry);
					}
					if(kind == __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx)
					{
						_redoList.Clear();
					}
					break;
				case __xxxxx_xxx__xxxxx_x___._xx___xxx______x___x_x_:
					_redoList.AddLast(entry);
					break;
				default:
					if(kind != __xxxxx_xxx__xxxxx_x___.__xx_x_________xx_x___x_)
					{
						throw new Exception(Decode("",  "hÊr:ë³(*\u0017AÙ¤\u008C"));
					}
					break;
			}
		}

		/// <summary>
		/// Walks back until the running depth is 0 again. A trailing closing marker leads to its
		/// matching opening marker, and a trailing plain entry is returned itself. Returns null for
		/// an empty list or when depth never gets back to 0.
		/// </summary>
		private static LinkedListNode<_x_x_______xxxx__xx___> FindGroupStart(LinkedList<_x_x_______xxxx__xx___> list)
		{
			int depth = 0;
			LinkedListNode<_x_x_______xxxx__xx___> node;
			for(node = list.Last; 
			    node != null; 
			    node = node.Previous)
			{
				if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
				{
					depth++;
				}
				else if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
				{
					depth--;
				}
				if(depth == 0)
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Records an opening marker with the current state and raises _groupDepth; with
		/// attachToPrevious the group encloses the newest existing entry or group.
		/// </summary>
		internal void BeginGroup(_xx__xx_x___xxx__xxxxxxx state, string groupName, bool attachToPrevious = false)
		{
			Push(_x_x_______xxxx__xx___._xxx__x__xx__x_x__xx_xx_(state, groupName), __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx, attachToPrevious);
			_groupDepth++;
		}

		internal void EndGroup(_xx__xx_x___xxx__xxxxxxx state, string groupName)
		{
			// The marker is pushed first, so a name with no opening marker throws before
			// _groupDepth changes.
			Push(_x_x_______xxxx__xx___._x_x__xxx__xxxx__xx_xxxx(state, groupName), __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx);
			_groupDepth--;
			if(_groupDepth < 0)
			{
				throw new Exception(Decode("AszE_[O%g;;8\u000CJ\u0016\n\u0010óý´ÿÇÙÄß\u0090å\u009F§µ\u0091¯\u009D\u0099\u0088ue}}`K[_R*8r:\u0001\u000B\u0002\u0010\u0018£ýøì÷ÉØÀ\u009B¯¨¤´¶\u008C\u0082\u0094ÚQ}qejb^\\O1!!1\u001C\u0007\u001F\u001B\u0016îô",  ""));
			}
			// Only the outermost EndGroup notifies the editor.
			if(_groupDepth == 0)
			{
				_editor._x_xxxxxxxx__xx_x___();
			}
		}

		internal bool IsGrouping 
		{
			get
			{
				return _groupDepth > 0;
			}
		}

		/// <summary>
		/// Returns the name of the innermost group still open, skipping closed ones, or null.
		/// Example: [open outer, open inner, e, close inner] gives -1, then 0 at inner, then 1 at
		/// outer, so it returns "outer".
		/// </summary>
		internal string CurrentGroupName {
			get {
				int depth = 0;
				for(LinkedListNode<_x_x_______xxxx__xx___> node = _undoList.Last; 
				    node != null; 
				    node = node.Previous)
				{
					if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
					{
						depth--;
					}
					else if(node.Value.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
					{
						depth++;
						if(depth > 0)
						{
							return node.Value.________xx_xxxx____xx_x_;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// True as soon as any entry in either list answers true for the pair; false when both
		/// lists are empty.
		/// </summary>
		internal bool References(_x__x_xxx_x_x_x_xxxxxx first, _x__x_xxx_x_x_x_xxxxxx second)
		{
			foreach(_x_x_______xxxx__xx___ undoEntry in _undoList)
			{
				if(undoEntry.__x_xx_x___x____xx_x____(first, second))
				{
					return true;
				}
			}
			foreach(_x_x_______xxxx__xx___ redoEntry in _redoList)
			{
				if(redoEntry.__x_xx_x___x____xx_x____(first, second))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Passes the target and offset to every entry in both lists, group markers included.
		/// </summary>
		internal void Shift(_x__x_xxx_x_x_x_xxxxxx target, int offset)
		{
			foreach(_x_x_______xxxx__xx___ undoEntry in _undoList)
			{
				undoEntry._x___xx___xx_xx__xxxxx_x(target, offset);
			}
			foreach(_x_x_______xxxx__xx___ redoEntry in _redoList)
			{
				redoEntry._x___xx___xx_xx__xxxxx_x(target, offset);
			}
		}

		internal void Truncate(_x__x_xxx_x_x_x_xxxxxx first, _x__x_xxx_x_x_x_xxxxxx second)
		{
			Truncate(_undoList, first, second);
			Truncate(_redoList, first, second);
		}

		/// <summary>
		/// outerGroupNode holds the node where depth first left 0, and it resets when depth returns
		/// to 0. A matching entry inside a group is cut at that boundary, so the whole group goes
		/// and the markers stay balanced. Example: in [e1, open g, e2, close g], a match on e2
		/// clears the list, while a match on e1 removes only e1.
		/// </summary>
		private void Truncate(LinkedList<_x_x_______xxxx__xx___> list, _x__x_xxx_x_x_x_xxxxxx first, _x__x_xxx_x_x_x_xxxxxx second)
		{
			int depth = 0;
			LinkedListNode<_x_x_______xxxx__xx___> outerGroupNode = null, cutNode = null;
			for(LinkedListNode<_x_x_______xxxx__xx___> node = list.Last; 
			    node != null; 
			    node = node.Previous)
			{
				_x_x_______xxxx__xx___ entry = node.Value;
				int previousDepth = depth;
				if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x._xx_x__x_x_xxx_xx_x_x)
				{
					depth++;
				}
				else if(entry.___x_xxx__x_xx__x_x____x == _____x_xx_xxxxxxxxx_xx_x.__x__xxxx_xxxx_x__x_xx__)
				{
					depth--;
				}
				if(previousDepth != depth && previousDepth == 0)
				{
					outerGroupNode = node;
				}
				if(depth == 0)
				{
					outerGroupNode = null;
				}
				if(entry.__x_xx_x___x____xx_x____(first, second))
				{
					if(outerGroupNode != null)
					{
						cutNode = outerGroupNode;
					}
					else
					{
						cutNode = node;
					}
					break;
				}
			}
			if(cutNode != null)
			{
				RemoveThrough(list, cutNode);
			}
		}

		/// <summary>
		/// Removes the node and every older entry and keeps newer ones; if the node is the newest,
		/// the list is cleared.
		/// </summary>
		private void RemoveThrough(LinkedList<_x_x_______xxxx__xx___> list, LinkedListNode<_x_x_______xxxx__xx___> node)
		{
			LinkedListNode<_x_x_______xxxx__xx___> next = node.Next;
			if(next == null)
			{
				list.Clear();
				return;
			}
			while(next.Previous != null)
			{
				list.Remove(next.Previous);
			}
		}

		/// <summary>
		/// XORs each character with (seed + 7 × index) mod 255, where seed is the sum of the first
		/// four key characters cast to char. Applying it twice with the same key restores the
		/// input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0]+key[1]+key[2]+key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ ((seed + (index * 7))%255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Used only by Validate, to log a depth mismatch before throwing.
		/// </summary>
		private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(Decode("\u001E9\u0019\u000B_5\u0010âèøµ÷ÇÔØó¤¢²½\u0084\u009A", "|6ÙÈG¶Ã^Q\tm"));
	}
}
