/*
 * Deletes a range of document text under a lock, renders the lines of one block kind as labelled
 * text, maps between block list indexes and 1-based sequence numbers counted over that kind, and
 * counts characters between two positions. A deletion takes one fixed path: a guard check, a
 * snapshot of marker lines, a record of the removed text, the rewrite of the lines, and a recount
 * of the marker lines. It then compares the old marker lines with the new ones and raises line
 * events where a line's inside state flipped. Change notifications are then raised, or queued
 * while a flag on another object is set, until the flush method releases them in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using _xx_xxx__x_x____x__xx_xx;
using _xxx_xxxxxxxxxx_xxxxxx_x;
using WelreLio._x___xx____xxx_____x_x__x;
using WelreLio._x___xx____xxx_____x_x__x.___x___xx_______x_xx_x_;
using WelreLio._xxxx_x_xxx__x___xx__xx;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx {
        public partial class _xxxxx_x_x_x_xxx_____xx_ {
                /// <summary>
                /// Returns the specified blocks formatted as text by converting the block DataContent from a
                /// data format specific string to a Basic text format.
                /// </summary>
                public string _xx__x__x____xxxx__xx_xx(Guid blockId, int startLine ) {
                        // Entries are joined by a separator value, and each entry carries a label
                        // built from its block's sequence number.
                        StringBuilder text = new StringBuilder();

                        // Get correct start and end coordinates for the coordinates specified.
                        ShowSystemMenu( blockId, false, out IxlerioDocPosition start, out IxlerioDocPosition end );
                        // If the block's start and end lie on the same line, the method returns a
                        // fixed constant instead of rendered text. The empty-line check below
                        // tests against that same constant.
                        if ( start.__xxx_x___x____x_xxxx == end.__xxx_x___x____x_xxxx ) {
                                return _x_x__xxxxx_x__x_x_xxxxx;
                        }

                        int firstLine = startLine;
                        if ( firstLine < start.__xxx_x___x____x_xxxx ) {
                                firstLine = start.__xxx_x___x____x_xxxx;
                        }

                        // These track the smallest level among matching lines from firstLine to
                        // the end. minIndent is the indent of the line holding that level, and it
                        // need not be the smallest indent. Because the test is a strict "<", ties
                        // keep the first line. If no line matches, both stay int.MaxValue, so the
                        // padding loop appends nothing.
                        int minLevel = int.MaxValue;
                        int minIndent = int.MaxValue;
                        // if exist, discover actual start index
                        List<_xxxxx_x_x_x_xxx_____xx_._x_x_xxxx__xx_xx____> blocks = _xxx_____xx_xx_x_x_x__xx;
                        for ( int line = firstLine; line <= end.__xxx_x___x____x_xxxx; line++ ) {
                                _xxxxx_x_x_x_xxx_____xx_._x_x_xxxx__xx_xx____ block = blocks[line];
                                if ( block._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x__xxxxx_____x__x___x_
                                    && block.__xx__xx_x_____x___xx__ < minLevel ) {
                                        minLevel = block.__xx__xx_x_____x___xx__;
                                        minIndent = _____x_x__xx_x__xxx_xx__._x__x___x__x_xxxx__xx_x_( _xxx_xxxxxxxxxx_xxxxxx_x( line ) );
                                }
                        }

                        // Sequence numbers count matching blocks from index 0, not from firstLine.
                        // This keeps the labels equal to the numbers used by the two index and
                        // sequence mapping methods below.
                        int sequence = 1;
                        for ( int index = 0; index <= end.__xxx_x___x____x_xxxx; index++ ) {
                                if ( blocks[index]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x__xxxxx_____x__x___x_ ) {
                                        // Matching lines before firstLine are only counted, never
                                        // rendered.
                                        if ( index >= firstLine ) {
                                                // A separator comes before every entry except the
                                                // first, so the output has no leading separator.
                                                if ( text.Length > 0 ) {
                                                        text.Append( _____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx );
                                                }

                                                String lineText = _xxx_xxxxxxxxxx_xxxxxx_x( index );
                                                int indent = _____x_x__xx_x__xxx_xx__._x__x___x__x_xxxx__xx_x_( lineText );
                                                // The line is parsed into its content, and the
                                                // format and extra outputs are not used here.
                                                String content = _____x_x__xx_x__xxx_xx__.___xx_x____x_x_xx___( lineText, out _xx_____xxxx____xxxxx___ format, out String extra );
                                                // Empty pieces are dropped, so a line holding only
                                                // delimiters adds nothing but still advances the
                                                // sequence. Each remaining piece becomes its own
                                                // entry, and all pieces share the line's label.
                                                string[] parts = content.Split( new string[] { _xx_xxx__xxx__xxx_xx___x( "_\u0008\u0003F", ":\u008A^@±ç\u0082%xð\u00051ü" ) }, StringSplitOptions.RemoveEmptyEntries );

                                                for ( int partIndex = 0; partIndex < parts.Length; partIndex++ ) {
                                                        content = parts[ partIndex ];

                                                        if ( partIndex > 0 ) {
                                                                text.Append( _____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx );
                                                        }

                                                        // One pad unit is added for each indent step above
                                                        // minIndent. For example, minIndent 2 and indent 5
                                                        // give 3 pads. A line indented less than minIndent
                                                        // gets none.
                                                        for ( int pad = minIndent; pad < indent; pad++ ) {
                                                                text.Append( _xx_xxx__xxx__xxx_xx___x( "®·", "\u0097K£\n" ) );
                                                        }

                                                        // Only pieces at exactly minIndent are passed
                                                        // through the MediaHelper call, trimmed, and wrapped
                                                        // in a constant prefix and suffix.
                                                        if ( indent == minIndent ) {
                                                                content = MediaHelper._____x_xx___xxx____x( content );
                                                                content = _xx_xxx__xxx__xxx_xx___x( "=4", "ÆSC¹\u0087\u0014+" ) + content.Trim() + _xx_xxx__xxx__xxx_xx___x( "tO", "¦øýÀûSë7Z;ç\u001B" );
                                                        }

                                                        // Each pass replaces every occurrence of the first
                                                        // match's full text with a value taken from element
                                                        // 1 of that match's collection. The loop stops only
                                                        // when the finder returns no matches, so it relies
                                                        // on each replacement removing the matched text.
                                                        while ( true ) {
                                                                List<_x_____xxx_xx___x_x__xxx._x___x_xx_x___xx_x__x_x_> matches = _x__x_x_xxxxxx____x_xxxx.___xx___x_xxx_xxxx_xx__( content );
                                                                if ( matches.Count == 0 ) {
                                                                        break;
                                                                }

                                                                content = content.Replace( matches[ 0 ].__xxxx____xx___x__xx_, matches[ 0 ]._x_xxxx__x_x__xxxx___xx_[ 1 ].__xx_xx____xx___x_x_x__ );
                                                        }

                                                        // The label ends with the sequence number, so the
                                                        // third matching block counted from index 0 gets 3.
                                                        string label = _xx_xxx__xxx__xxx_xx___x( "ÅÑÚ¦\u00A0¾°ó", "\n¼û«&jû³@r" ) + sequence.ToString();
                                                        text.Append( _xx_xxx__xxx__xxx_xx___x( "ç", "Eö\u0019ù3î" ) + content + _xx_xxx__xxx__xxx_xx___x( "\u000ErB", "6¢\t*MÁ¼" ) + label + _xx_xxx__xxx__xxx_xx___x( "v", "\u009F¢HÔ0" ) + "\uF401" );
                                                }
                                        }

                                        // The sequence advances for every matching block,
                                        // including skipped ones and ones whose pieces were all
                                        // empty.
                                        sequence++;
                                }
                        }

                        return text.ToString();
                }

                /// <summary>
                /// By specifing the sequence number returns the actual index of CodeFileBlock List.
                /// </summary>
                internal int _xxx_xx__xx_____xxx_xxx_( int sequenceNumber ) {
                        // This is the 1-based inverse of the rendering's numbering. For kinds
                        // [match, other, match], sequence 2 returns index 2. Zero, a negative
                        // value, or a number past the last matching block returns -1.
                        int sequence = 1;
                        for ( int index = 0; index < _xxx_____xx_xx_x_x_x__xx.Count; index++ ) {
                                if ( _xxx_____xx_xx_x_x_x__xx[ index ]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x__xxxxx_____x__x___x_ ) {
                                        if ( sequence == sequenceNumber ) {
                                                return index;
                                        }

                                        sequence++;
                                }
                        }

                        return -1;
                }

                /// <summary>
                /// Return the sequence number of code file block.
                /// </summary>
                internal int ___xx_x_x__xxxxxx_x( int blockIndex ) {
                        // The method counts matching blocks up to and including blockIndex, and
                        // returns the count only when that block itself matches. With [match,
                        // other, match], index 2 gives 2 and index 1 gives -1.
                        int sequence = 0;
                        for ( int index = 0; index <= blockIndex; index++ ) {
                                if ( _xxx_____xx_xx_x_x_x__xx[ index ]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x__xxxxx_____x__x___x_ ) {
                                        sequence++;
                                        if ( index == blockIndex ) {
                                                return sequence;
                                        }
                                }
                        }

                        return -1;
                }

                private static bool _x______xxxx_x___xx_xx__( string text )
                {
                        // This compares against the same constant the rendering method returns for
                        // a single-line block.
                        if ( text == _x_x__xxxxx_x__x_x_xxxxx ) {
                                return true;
                        }

                        return false;
                }

                /// <summary>
                /// Return true if this is an empty CodeFileBlock
                /// </summary>
                public bool _xx_x_x__x_x_x_xxxxxxx_x( int line )
                {
                        // A line counts as an empty block only when its whole text equals that
                        // constant.
                        return _x______xxxx_x___xx_xx__( _xxx_xxxxxxxxxx_xxxxxx_x( line ) );
                }

                /// <summary>
                /// Get a count between 2 CodeFileButeCoordinates inclusive
                /// </summary>
                public int _xxx_xxx_x_x_x__xxx__x_x( IxlerioDocPosition start, IxlerioDocPosition end ) {
                        // On a single line, the offset difference is returned before the swap
                        // below, so the sign follows the order of the arguments.
                        if ( start.__xxx_x___x____x_xxxx == end.__xxx_x___x____x_xxxx ) {
                                return end._____x_x_xx____x____x___ - start._____x_x_xx____x____x___;
                        }

                        // Swap the parms to always go forward
                        if ( start > end ) {
                                IxlerioDocPosition swap = start;
                                start = end;
                                end = swap;
                        }

                        int count = 0;

                        // Add the EOL's created between the start and end
                        count += _xxx_xxxxxxxxxx_xxxxxx_x( start.__xxx_x___x____x_xxxx ).Length - start._____x_x_xx____x____x___ + 1;

                        // Each full line between start and end adds its length plus one. For
                        // example, start (0,4) on a 10-character line, a middle line of length 5,
                        // and end (2,3) give 7 + 6 + 3 = 16.
                        for ( int line = start.__xxx_x___x____x_xxxx + 1 ; line < end.__xxx_x___x____x_xxxx; line++ ) {
                                count += _xxx_xxxxxxxxxx_xxxxxx_x( line ).Length + 1;
                        }

                        // Add the remaining part of the end
                        count += end._____x_x_xx____x____x___;

                        return count;
                }

                /// <summary>
                /// For a given set of coordinates, return what they would be with no sub CodeFileBlocks.
                /// </summary>
                public IxlerioDocPosition _x_xxxx_xxx_x_xxxxx_xx( IxlerioDocPosition start, IxlerioDocPosition end,
                        __xx_x___x____xx__x__xx origin, out bool changed, bool force = false )
                {
                        // This passes the default mode constant to the locked deletion.
                        return __x___xx_____xx_xxx_xxxx( start, end, __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__,
                            origin, out changed, force );
                }

                public IxlerioDocPosition _x_xxxx_xxx_x_xxxxx_xx( IxlerioDocPosition position,
                        int length, __xx_x___x____xx__x__xx origin, out bool changed )
                {
                        // This forwards the position and length with the same default mode.
                        return _x_xxxx_xxx_x_xxxxx_xx( position, length,
                            __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__, origin, out changed );
                }

                internal IxlerioDocPosition _x_xxxx_xxx_x_xxxxx_xx( IxlerioDocPosition position,
                        int length, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx origin, out bool changed )
                {
                        // Whichever direction the length moves from position, the earlier of the
                        // two positions is passed as start.
                        IxlerioDocPosition other = _xxxxxx_x_xxxxxx__xxxxxx( position, length, true );
                        if ( other < position ) {
                                return __x___xx_____xx_xxx_xxxx( other, position, mode, origin, out changed );
                        }

                        return __x___xx_____xx_xxx_xxxx( position, other, mode, origin, out changed );
                }

                /// <summary>
                /// Note: all calls re. this should go thru the ChangeBlock to get the lock.
                /// </summary>
                private IxlerioDocPosition __x___xx_____xx_xxx_xxxx( IxlerioDocPosition start,
                        IxlerioDocPosition end, __xx_xx_xx__xx_x_xxxx_x mode, __xx_x___x____xx__x__xx origin,
                            out bool changed, bool force = false )
                {
                        // All reading and rewriting of lines and marker lists happens under this
                        // lock.
                        lock ( __xx________x_xxx_xx_x__ ) {
                                // Unless the mode is that one value or force is set, a true result
                                // from the range check aborts the deletion. In that case nothing
                                // is removed and changed is false.
                                if ( mode != __xx_xx_xx__xx_x_xxxx_x._xxxxx__x_x_x_x____x_x && _xx_xxx_x_______xxx_____( start, end, true, false ) && ! force) {
                                        changed = false;
                                        return start;
                                }

                                // An empty range changes nothing.
                                if ( start == end ) {
                                        changed = false;
                                        return start;
                                }

                                if ( mode == __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__ ) {
                                        // In the default mode, this call is paired with the call
                                        // after the edit in the same mode, and both receive the
                                        // same origin.
                                        _x__x__xxx_xx_xxx___x_xx( origin, _xx_xxx__xxx__xxx_xx___x( "", "?ö,n\u009C\u009E×Ã¨Ø" ), false );
                                }

                                // The marker lines must be snapshotted before the text changes,
                                // because the recount after the edit is compared against this
                                // snapshot.
                                ___x___x__xxx___xxx();

                                // The removed text is read before the lines are rewritten, since
                                // it is gone afterwards. It is sent together with start and origin
                                // in a record for the given mode.
                                String removed = _x__x__x___x_xxx__xx_( start, end, false );
                                __x___xxx_xxx_x___xxx.__xx_x__x____x_xxxx___( _x_____xx__xx__xxxxx___._x_x_xx_xx__x___x_xxx_x_( start, removed, origin ), mode );

                                if ( start.__xxx_x___x____x_xxxx == end.__xxx_x___x____x_xxxx ) {
                                        String head = _xxx_xxxxxxxxxx_xxxxxx_x( start.__xxx_x___x____x_xxxx );
                                        // For example, "abcdef" with start offset 1 and end offset
                                        // 4 becomes "aef".
                                        head = head.Substring( 0, start._____x_x_xx____x____x___ ) + head.Substring( end._____x_x_xx____x____x___ );
                                        ___xx_x__xxx_____xxxx__( start.__xxx_x___x____x_xxxx, head );
                                        _x_x__xx__x_x__xx_x__x__( start.__xxx_x___x____x_xxxx, mode, origin );
                                } else {
                                        String head = _xxx_xxxxxxxxxx_xxxxxx_x( start.__xxx_x___x____x_xxxx );
                                        // The start line keeps its text before the start offset
                                        // and gains the end line's text after the end offset. The
                                        // lines after start, up to and including end, are then
                                        // removed.
                                        head = head.Substring( 0, start._____x_x_xx____x____x___ );
                                        String tail = _xxx_xxxxxxxxxx_xxxxxx_x( end.__xxx_x___x____x_xxxx );
                                        tail = tail.Substring( end._____x_x_xx____x____x___ );
                                        ___xx_x__xxx_____xxxx__( start.__xxx_x___x____x_xxxx, head + tail );

                                        int removedLines = end.__xxx_x___x____x_xxxx - start.__xxx_x___x____x_xxxx;
                                        if ( removedLines > 0 ) {
                                                _____xxx_xx____xxx_xx_xx( start.__xxx_x___x____x_xxxx + 1, removedLines, mode, origin );
                                        }

                                        _x_x__xx__x_x__xx_x__x__( start.__xxx_x___x____x_xxxx, mode, origin );
                                }

                                // This must follow the line removal so the new marker lines are
                                // compared with the pre-edit snapshot.
                                ___x_x__xx____xxx_x__x__( mode, origin );

                                if ( mode == __xx_xx_xx__xx_x_xxxx_x.___x_x_x_x__x_x_x_xx_x__ ) {
                                        __xxx__xxxxxxx__xxx_xxxx( origin, _xx_xxx__xxx__xxx_xx___x( "¾geuc{wM]]$", "Ñ£µÏÕØMÖ" ) );
                                }

                                // Subscribers to this event are called directly, and then the same
                                // kind of change goes through the queue-aware path.
                                if ( this.________xxx_x___xxx____ != null ) {
                                        this.________xxx_x___xxx____( this, __xx_x________xxx__x____.__x_xxx_x_x_____xx_x___x( start, end ) );
                                }

                                ___x__xxxxx_x__xxxx_x___( __xx_x________xxx__x____.__x_xxx_x_x_____xx_x___x( start, end ) );
                                changed = true;

                                return start;
                        }
                }

                /// <summary>
                /// Called when a DataContent event is raised.
                /// </summary>
                private void ___x__xxxxx_x__xxxx_x___( __xx_x________xxx__x____ change )
                {
                        // While the flag is set, changes wait in the queue, and the flush method
                        // delivers them later in arrival order.
                        if ( __x___xxx_xxx_x___xxx._xxx__x_xxx_x__x_xx_xxx_ )
                        {
                                _______x__x_____x__x___x.Enqueue( change );
                        }
                        else
                        {
                                if ( _x_x__x_xx_xx__xxxx_xx_ != null ) {
                                        _x_x__x_xx_xx__xxxx_xx_( this, change );
                                }
                        }
                }

                /// <summary>
                /// Kick out any lingering events in the queue.
                /// </summary>
                internal void _x_xxx_xx_x_xxxx_xx_____()
                {
                        // Every pending change is dequeued even when no handler is attached, so
                        // the queue always ends empty.
                        while ( _______x__x_____x__x___x.Count > 0 )
                        {
                                __xx_x________xxx__x____ pending = _______x__x_____x__x___x.Dequeue();
                                if ( _x_x__x_xx_xx__xxxx_xx_ != null ) {
                                        _x_x__x_xx_xx__xxxx_xx_( this, pending );
                                }
                        }
                }

                private void ___x___x__xxx___xxx()
                {
                        // This refills the shared field, which later serves as the pre-edit
                        // snapshot.
                        __x_x_xxxx_____x_xxx_( __x__x__xxxx___xx_xxx_xx );
                }

                private void __x_x_xxxx_____x_xxx_( List<int> lines )
                {
                        // The list is cleared first, so it holds only the current markers. The
                        // comparison below reads each entry as the line where the inside state
                        // toggles.
                        lines.Clear();
                        foreach ( _xxxxx_x_x_x_xxx_____xx_.____x___xxxx___xx__xxx__ marker in _x_____x_xx_x__x______x_ ) {
                                if ( marker.____xx___x________x_xx_ == _xxxxx_x_x_x_xxx_____xx_.______x_x_x_xx_x_x_x_x_x.__xx___xxx___x__x_xx_x ) {
                                        if ( marker._x___x_____xx____x__x_x == _xxxxx_x_x_x_xxx_____xx_._x_xx___x_x_x__x____x._x___xxx______xx_xxx ) {
                                                // Only markers of one kind are used. Depending on a
                                                // second property, the entry is either the line
                                                // after the marker or the marker's own line, and
                                                // other values add nothing.
                                                lines.Add( marker._xx_xxxxx__x_x_xxxx_xx__ + 1 );
                                        } else if ( marker._x___x_____xx____x__x_x == _xxxxx_x_x_x_xxx_____xx_._x_xx___x_x_x__x____x.____xx_x____xxx_x_x__x__ ) {
                                                lines.Add( marker._xx_xxxxx__x_x_xxxx_xx__ );
                                        }
                                }
                        }
                }

                private void ___x_x__xx____xxx_x__x__( __xx_xx_xx__xx_x_xxxx_x mode,
                        __xx_x___x____xx__x__xx origin )
                {
                        // Both the snapshot and the fresh list are walked with their own index,
                        // and each list toggles its inside flag at the lines it names.
                        List<int> current = new List<int>();
                        __x_x_xxxx_____x_xxx_( current );

                        bool wasInside = false;
                        bool isInside = false;
                        int oldIndex = 0;
                        int newIndex = 0;
                        int firstChanged = -1;
                        int lastChanged = -1;

                        // Every line up to the line count is checked, and at each line only one
                        // entry per list is consumed.
                        for ( int line = 0; line < _xxxx____xxxxxxx___xx; line++ ) {
                                if ( oldIndex < __x__x__xxxx___xx_xxx_xx.Count && __x__x__xxxx___xx_xxx_xx[ oldIndex ] == line ) {
                                        wasInside = ! wasInside;
                                        oldIndex++;
                                }

                                if ( newIndex < current.Count && current[ newIndex ] == line ) {
                                        isInside = ! isInside;
                                        newIndex++;
                                }

                                if ( wasInside != isInside ) {
                                        if ( _xxxx__x_xxx____xxx__x__ != null ) {
                                                _xxxx__x_xxx____xxx__x__( this, new _x_xxx_x__x___x___x_( __xxxx_x_x__xx______xx__._x__x__x__xxx_xx_xxxx___, line, 1, false, false, mode, origin ) );
                                        }

                                        if ( firstChanged == -1 ) {
                                                firstChanged = line;
                                        }

                                        lastChanged = line;
                                }
                        }

                        // From the first to the last changed line, each call returns how many
                        // lines to advance.
                        if ( firstChanged != -1 ) {
                                for ( int next = firstChanged; next < lastChanged; ) {
                                        next += this._x____xxx_x_xx_xxx_x__xx( next );
                                }
                        }
                }
        }
}
