/*
 * Keeps two lists of tag records, one for the structure open in the output and one for structure
 * set aside, and sends inserts and injections to a StructuralWriter. Callers record tags with
 * Track. UnwindOpen pops a balanced run off the open list into the deferred list, and
 * ReplayDeferred moves a balanced run back in Restore mode. Both lists are read from their last
 * node backward, with Open counting +1 and Close -1, and VerifyBalance checks those sums before
 * and after each move. Position edits reach both lists through ShiftPositions and TruncateAt.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

using Ixlerio.Formats.Html.Tags;
using Ixlerio.Conversion.Xml;
using Ixlerio.Import.WelreLio.Hooks;

using WelreLio.Utilities.Ex;
using WelreLio.Core.Logging;
using WelreLio.Core.Logging.ExLogging;

namespace Ixlerio.Structure
{
	public class StructureTracker
	{
		/// <summary>
		/// Receives Insert, Inject and RoundOut calls; set once in the constructor.
		/// </summary>
		private readonly StructuralWriter _writer;

		/// <summary>
		/// StartFake calls not yet matched by EndFake.
		/// </summary>
		private int _fakeDepth;

		/// <summary>
		/// Output structure, newest last; a Close tracked in a print mode right after an Open
		/// removes that Open instead of being stored.
		/// </summary>
		private readonly LinkedList<TagInfo> _open = new LinkedList<TagInfo>();
		/// <summary>
		/// Filled by UnwindOpen and Defer mode; Print mode empties it, PrintKeepDeferred and
		/// Restore leave it.
		/// </summary>
		private readonly LinkedList<TagInfo> _deferred = new LinkedList<TagInfo>();

        public StructureTracker(StructuralWriter writer) 
		{
			_writer = writer;
		}

		public bool HasOpen => _open.Last != null;
		public bool HasDeferred => _deferred.Last != null;

		/// <summary>
		/// Only the two lists are emptied; the fake depth keeps its value.
		/// </summary>
		public void Reset()
		{
			_open.Clear();
			_deferred.Clear();
		}
        public void ClearDeferred() {
            _deferred.Clear();
        }

        /// <summary>
        /// Pops from the end of the open list until the Open/Close counter is back at zero, so one
        /// balanced run moves. Each popped Open defers the tag from TagInfo.ForEnd and each Close
        /// the tag from ForStart, both with the given hook; Insert and Inject records are placed
        /// again in Defer mode. If the first popped tag is neither Open nor Close, the loop stops
        /// after it. Example: popping Open b then Close a gives 1, then 0, and stops.
        /// </summary>
        public void UnwindOpen(HookInfo hook, Action<HookInfo> onHook)
		{
			if (!HasOpen)
                throw new Exception(Unscramble("Lfd\u007FwKK\u0013N.h:89\u000B", "b\u001B@Ds\u0098B2Ü\u0018"));
            VerifyBalance(true, true);
			var counter = 0;
			do
			{
				TagInfo tag; {
					tag = _open.Last.Value;
					_open.RemoveLast();
				}
                if (tag.Kind == TagKind.Open) {
					counter++;
					Track(TagInfo.ForEnd(hook, tag.Name), TrackMode.Defer);
                    onHook(tag.Hook);
				}
				else if (tag.Kind == TagKind.Close)
				{
					counter--;
					Track(TagInfo.ForStart(hook, tag.Name), TrackMode.Defer);
                    onHook(tag.Hook);
				}
				else if (tag.Kind == TagKind.Inject)
				{
                    // Inject calls onHook before Place; the Insert branch below calls it after.
                    onHook(tag.Hook);
					Place(tag, TrackMode.Defer, hook);
				}
				else
				{
					// Place throws for kinds other than Insert and Inject.
					Place(tag, TrackMode.Defer, hook);
                    onHook(tag.Hook);
				}
			} while (counter != 0);
            VerifyBalance(true, true);
		}

		/// <summary>
		/// Mirrors UnwindOpen on the deferred list, tracking counterparts in Restore mode, which
		/// adds to the open list without clearing the deferred one. A Close counterpart needs an
		/// Open of the same name already in the open list, or Track throws.
		/// </summary>
		public void ReplayDeferred(HookInfo hook, Action<HookInfo> onHook)
		{
			if (!HasDeferred)
				throw new Exception("");
            VerifyBalance(true, true);
			var counter = 0;
			do
			{
				TagInfo tag; {
					tag = _deferred.Last.Value;
					_deferred.RemoveLast();
				}
                if (tag.Kind == TagKind.Open)
                {
					counter++;
					Track(TagInfo.ForEnd(hook, tag.Name), TrackMode.Restore);
                    onHook(tag.Hook);
				}
				else if (tag.Kind == TagKind.Close)
				{
					counter--;
					Track(TagInfo.ForStart(hook, tag.Name), TrackMode.Restore);
                    onHook(tag.Hook);
				}
				else if (tag.Kind == TagKind.Inject)
				{
                    onHook(tag.Hook);
					Place(tag, TrackMode.Restore, hook);
				}
				else
				{
					Place(tag, TrackMode.Restore, hook);
                    onHook(tag.Hook);
				}
			} while (counter != 0);
            VerifyBalance(true, true);
		}

		/// <summary>
		/// Sums each list backward, Open +1 and Close -1. It builds a trace of '&gt;' or '&lt;'
		/// repeated by the absolute running count, followed by the name. The open list must reach
		/// expectedDepth and the deferred list zero; otherwise it logs and throws. Insert and
		/// Inject records leave the count unchanged. Example: [Open a, Close b] gives -1, then 0.
		/// </summary>
		internal void VerifyBalance(bool checkOpen, bool checkDeferred, int expectedDepth = 0)
		{

			var count = 0;
			LinkedListNode<TagInfo> node;
			// One builder serves both checks, so a deferred failure also carries the open list's
			// trace.
			var trace = new StringBuilder();


			if (checkOpen)
			{
				node = _open.Last;
				while (node != null)
				{
					if (node.Value.Kind == TagKind.Open)
					{
						count++;
						trace.Append(new string('>', Math.Abs(count)));
                        trace.Append(node.Value.Name + Unscramble("\u001B", "Ñ%ó&"));
					}
					else if (node.Value.Kind == TagKind.Close)
					{
						count--;
						trace.Append(new string('<', Math.Abs(count)));
                        trace.Append(node.Value.Name + Unscramble("h", "]\u0098<0Ê\u0010©"));
					}
					node = node.Previous;
				}
				if (count != expectedDepth)
				{
					Log.Error(WelreLio.Core.Logging.LogText.Format(Unscramble("^|}O\u0007B\\O7j6*0\u0013\u001DT\u001Fçùäÿ¾Ìß\u0093Í³§¡±óÄ\u008C\u0080\u0096txKsmPC\u0008\u0019", "ðw!\u0081ù:ß") + string.Format("{0}", count) + Unscramble("", "\u0007ÐB\u000BLxLsÄä") + string.Format("{0}", expectedDepth) + Unscramble("4\u0001o]YH4\u00026*Zm", "Ô\u0011ÄojvF") + string.Format("{0}", trace), new object[0]), 144);
					throw new Exception(Unscramble("", "") + string.Format("{0}", count) + Unscramble("", "") + string.Format("{0}", expectedDepth) + Unscramble("¦¯ÑïËÞÂð¤´ôß", "") + string.Format("{0}", trace));
				}
			}
			if (checkDeferred)
			{
				count = 0;
				node = _deferred.Last;
				while (node != null)
				{
					if (node.Value.Kind == TagKind.Open)
					{
						count++;
						trace.Append(new string('>', Math.Abs(count)));
						trace.Append(node.Value.Name + Unscramble("\u008D", ""));
					}
					else if (node.Value.Kind == TagKind.Close)
					{
						count--;
						trace.Append(new string('<', Math.Abs(count)));
                        trace.Append(node.Value.Name + Unscramble("C", ""));
					}
					node = node.Previous;
				}
				if (count != 0)
				{
					Log.Error(WelreLio.Core.Logging.LogText.Format(Unscramble("", "îÈcN+l") + string.Format("{0}", count) + Unscramble("ËßÙdp\u007Fs~PNV\u0019", "vÓ7j¼ì+&¹/") + string.Format("{0}", 0) + Unscramble("", "") + string.Format("{0}", trace), new object[0]), 168);
					throw new Exception(Unscramble("\u0093\u00AD«¹ý\u0088\u0082\u0081\u008D!o}yhT\u000BV\\03&u5\u0010J\u0006\n\u0010èêº»ÅÛßÂÎ\u0081©£®\u0089ÒÏ", "") + string.Format("{0}", count) + Unscramble("ÉÝ×\u009B~}qxVLT\u0017", "") + string.Format("{0}", 0) + Unscramble("", "´Ö3\u008A\u009C") + string.Format("{0}", trace));
				}
			}
		}

		/// <summary>
		/// Returns the writer's position for an Insert and the tag's own position for an Inject.
		/// The isNew and isMerged outputs are discarded, and any other kind throws.
		/// </summary>
		private Position Place(TagInfo tag, TrackMode mode, HookInfo hook)
		{
			bool isNew, isMerged;
			if (tag.Kind == TagKind.Insert)
				return _writer.Insert(tag.Position, tag.Text, mode, hook, out isNew, out isMerged, false, false);
			else if (tag.Kind == TagKind.Inject)
			{
				_writer.Inject(tag.Position, tag.Content, mode, hook, out isMerged);
				return tag.Position;
			}
            throw new Exception(Unscramble("DzmCEYS\u001E0\"75A\t\u000C\u0002\u0014ëå²íÙ×Ë\u0095", "\u0085\nð\u008C¹") + string.Format("{0}", tag.Kind));
		}

		/// <summary>
		/// Public entry that never wraps.
		/// </summary>
		public void Track(TagInfo tag, TrackMode mode)
			=> Track(tag, mode, wrap: false);

		/// <summary>
		/// Print, PrintKeepDeferred and Restore change the open list, Defer appends to the deferred
		/// list, Ignore does nothing, and other modes throw. wrap is allowed only for an Open in
		/// Print mode.
		/// </summary>
		private void Track(TagInfo tag, TrackMode mode, bool wrap)
        {
			if (wrap)
			{
				if (tag.Kind != TagKind.Open || mode != TrackMode.Print)
					throw new InvalidOperationException(Unscramble("ëÎØ\u009A°ë¿¼\u0092\u0080\u008BÕ\u0092ke?~RH[E\u001C4#%0\u007F\u0016\u001F\u0011\rëæåä¾ÄÏÇÓ®¦", "íD|ùù¬ÀW,\u0094Æ¢8"));
			}
            // This check also guarantees the open list is non-empty when its last node is read
            // below for a Close.
            if (tag.Kind == TagKind.Close && mode != TrackMode.Defer && _open.Count(
      (TagInfo open) => open.Kind == TagKind.Open && open.Name == tag.Name) == 0)
                throw new Exception(Unscramble("$\u001EX\u0012çù÷óËÇ×\u0097í±\u00AD¡®¦\u009A\u0080\u0083\u008D%j|oOL\u000FAT0#r0\u0004G", "") + tag.Name);
			switch (mode)
            {
			case TrackMode.Print:
            case TrackMode.PrintKeepDeferred:
            case TrackMode.Restore:
				LinkedListNode<TagInfo> outermost = FindOutermostOpener(_open);
                // A wrapping Open takes the hook of the node FindOutermostOpener returns and goes
                // before it, enclosing that run. With no such node it falls through to the usual
                // handling.
                if (wrap && outermost != null)
                {
                    tag.Hook = outermost.Value.Hook;
                    _open.AddBefore(outermost, tag);
                }
                else if (tag.Kind == TagKind.Close && _open.Last.Value.Kind == TagKind.Open) _open.RemoveLast();
                else _open.AddLast(tag);
                // Only Print discards deferred tags, so they survive PrintKeepDeferred and Restore
                // for ReplayDeferred.
                if (mode == TrackMode.Print) _deferred.Clear();
                break;
            case TrackMode.Defer:
                _deferred.AddLast(tag);
                break;
            case TrackMode.Ignore:
                break;
            default: throw new Exception(Unscramble("ÀþáÿÉÅ×\u009A\u00A0«»¿²\u008AË\u0081\u0096tzls", "X¥Þ¬0]\u007F¾Â"));
            }
		}
		/// <summary>
		/// Returns the first node, walking backward, at which the running count is zero, or null.
		/// Example: [Open x, Close y] gives -1 at y and 0 at x, so x is returned. A trailing Insert
		/// or Inject returns at once, and [Open x] returns null.
		/// </summary>
		private static LinkedListNode<TagInfo> FindOutermostOpener(LinkedList<TagInfo> list)
		{
			int patencelevel =0;
			for (LinkedListNode<TagInfo> node = list.Last; node != null; node = node.Previous)
			{
                if (node.Value.Kind == TagKind.Open)
                    patencelevel++;
                else if (node.Value.Kind == TagKind.Close)
                    patencelevel--;
				if (patencelevel == 0)
					return node;
			}
			return null;
		}

		#region

		/// <summary>
		/// Tracks a start tag in Print mode, optionally wrapping, and raises the fake depth.
		/// </summary>
		internal void StartFake(HookInfo hook, string name, bool wrap = false)
		{
			Track(TagInfo.ForStart(hook, name), TrackMode.Print, wrap);
			_fakeDepth++;
		}
		/// <summary>
		/// The end tag is tracked before the depth check, so the open list has already changed when
		/// it throws. At depth zero the writer rounds out.
		/// </summary>
		internal void EndFake(HookInfo hook, string name)
		{
			Track(TagInfo.ForEnd(hook, name), TrackMode.Print);
			_fakeDepth--;
			if (_fakeDepth < 0)
				throw new Exception(Unscramble("ùÛ¢\u00AD§³\u0097\u008DÏ\u0083\u0093ac3}SGZF\u001D .\"-\u0008IN&\u0008ìúÖêðÓÝÝÕ¥\u0088³£·\u008A\u0082\u0080Úah|{{A\u000CDS5  #)D\u0006\u0013\rãïçûû\u0083ùÅÙÍ²\u008A¦´\u0097\u0099\u0099\u0099\u0099Gn`rMGC", "7n6Û¼½\u0096xþ@"));
			if (_fakeDepth == 0)
                _writer.RoundOut();
		}
		#endregion


		internal bool InFakeTag => _fakeDepth > 0;
		/// <summary>
		/// Walking backward, Close -1 and Open +1, returns the first Open that lifts the count
		/// above zero. Example: [Open a, Open b, Close x] gives -1, 0, then 1 at a, so "a"; null if
		/// none qualifies.
		/// </summary>
		internal string CurrentOpenName
		{
			get
			{
                int nestinglevel = 0;
                for (LinkedListNode<TagInfo> node = _open.Last; node != null; node = node.Previous)
                {
                    if (node.Value.Kind == TagKind.Close) nestinglevel--;
                    else if (node.Value.Kind == TagKind.Open)
                    {
                        nestinglevel++;
                        if (nestinglevel > 0) return node.Value.Name;
                    }
                }
				return null;
			}
		}

        /// <summary>
        /// Scans both lists fully; any tag reporting itself in range makes the result true.
        /// </summary>
        internal bool HasTagInRange(Position from, Position to)
        {
            foreach (TagInfo tag in _open)
                if (tag.IsInRange(from, to)) return true;
            foreach (TagInfo tag in _deferred)
                if (tag.IsInRange(from, to)) return true;
            return false;
        }

        /// <summary>
        /// Which tags move is decided by TagInfo.Shift; both lists get the same delta.
        /// </summary>
        internal void ShiftPositions(Position from, int delta)
        {
            foreach (TagInfo tag in _open) tag.Shift(from, delta);
            foreach (TagInfo tag in _deferred) tag.Shift(from, delta);
        }
        internal void TruncateAt(Position from, Position to)
        {
            TruncateAt(_open, from, to);
            TruncateAt(_deferred, from, to);
        }
        /// <summary>
        /// Walking backward, the first tag in range is removed with every earlier node. If it lies
        /// inside a group begun nearer the end while the count was zero, the cut moves to that
        /// group's first node. Example: [A in range, Open y] marks y, then A cuts at y, emptying
        /// the list. For [A in range, Close x, Open y] the count returns to zero at x, so only A
        /// goes.
        /// </summary>
        private void TruncateAt(LinkedList<TagInfo> list, Position from, Position to)
        {
            var patencelevel = 0;
            LinkedListNode<TagInfo> outerOpener = null, cut = null;
            for (LinkedListNode<TagInfo> node = list.Last; node != null; node = node.Previous)
            {
                var item = node.Value;
                var old = patencelevel;
                if (item.Kind == TagKind.Open)
                    patencelevel++;
                else if (item.Kind == TagKind.Close)
                    patencelevel--;
                // Remember where the count leaves zero; the next line forgets it once the count is
                // back at zero.
                if (old != patencelevel && old == 0) outerOpener = node;
                if (patencelevel == 0) outerOpener = null;
                if (item.IsInRange(from, to))
                {
                    if (outerOpener != null) { cut = outerOpener; break; }
                    cut = node; break;
                }
            }
            if (cut != null) RemoveUpTo(list, cut);
        }
        /// <summary>
        /// Removes node and every node before it; if node is last, the list is cleared.
        /// </summary>
        private void RemoveUpTo(LinkedList<TagInfo> list, LinkedListNode<TagInfo> node)
        {
            var next = node.Next;
            if (next == null) { list.Clear(); return; }
            while (next.Previous != null) list.Remove(next.Previous);
        }

        /// <summary>
        /// Seeds a value from the sum of key's first four characters. Each character of text is
        /// then XORed with (seed + 7 × index) mod 255; % binds tighter than ^.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var index = (char)(key[0] + key[1] + key[2] + key[3]);
            var file = text.ToCharArray();
            for (var ch = 0; ch < file.Length; ch++) file[ch] = (char)(file[ch] ^ (index + (ch * 7)) % 255);
            return new string(file);
        }
        /// <summary>
        /// One logger shared by all instances, named by an Unscramble result.
        /// </summary>
        static readonly ILogger Log = LogManager.GetLogger(Unscramble("5àöò´ìÇËÓÑê\u009E¼½\u008Fª\u008F\u009B\u009Dcn`", "_*5¿G2"));

    }
}
