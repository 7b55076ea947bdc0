/*
 * Models a text selection as three positions (start, end and caret) plus an optional marked range,
 * all of type ____xxx_xx__x_x__xxx____. A write to Start, End or Caret through its property fails
 * on a read-only instance, clears IsNormalized and clears the mark, while Restore writes the
 * fields directly and does none of this. First and Last give the outer bounds across the range and
 * the caret, and ExtendToCaret and SwapCaret reshape the range through the property setters.
 * Equality and hashing cover the five positions but not IsReadOnly or IsNormalized.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.TextEditing
{
    public class TextSelection
    {
        public readonly bool IsReadOnly;

        /// <summary>
        /// Every write to Start, End or Caret clears this flag, Restore leaves it as it was, and
        /// the copy constructor carries it over.
        /// </summary>
        public bool IsNormalized;

        public TextSelection()
        {
            this.IsReadOnly = false;
        }

        /// <summary>
        /// All five positions and IsNormalized are copied from source, and readOnly decides whether
        /// the copy rejects later changes, so a frozen snapshot can be taken of a live selection.
        /// </summary>
        public TextSelection(
            TextSelection source,
            bool readOnly)
        {
            this.start = source.start;
            this.end = source.end;
            this.caret = source.caret;
            this.markStart = source.markStart;
            this.markEnd = source.markEnd;
            this.IsNormalized = source.IsNormalized;
            this.IsReadOnly = readOnly;
        }

        /// <summary>
        /// A new selection starts collapsed, with start, end and caret at (0, 0) and both mark ends
        /// at None.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ start = new ____xxx_xx__x_x__xxx____(0, 0);

        private ____xxx_xx__x_x__xxx____ end = new ____xxx_xx__x_x__xxx____(0, 0);

        private ____xxx_xx__x_x__xxx____ caret = new ____xxx_xx__x_x__xxx____(0, 0);

        private ____xxx_xx__x_x__xxx____ markStart = ____xxx_xx__x_x__xxx____.None;

        private ____xxx_xx__x_x__xxx____ markEnd = ____xxx_xx__x_x__xxx____.None;

        public ____xxx_xx__x_x__xxx____ Start
        {
            get => this.start;
            set
            {
                if (this.IsReadOnly)
                {
                    throw new Exception(Unscramble("\0<\u0001\u0003\u0001\u001B\u0010úªçñðÊÌÀÒ\u00AD§", ""));
                }

                this.start = value;
                this.IsNormalized = false;
                // Moving any of the three positions throws the mark away, so code that needs both
                // must set the mark after the position.
                this.ClearMark();
            }
        }

        public ____xxx_xx__x_x__xxx____ End
        {
            get => this.end;
            set
            {
                if (this.IsReadOnly)
                {
                    throw new Exception(Unscramble("(äéëùóÈÒ\u0092Ï©¨¢´¨\u008A\u0085\u009F", ")¶1ijZá¥e"));
                }

                this.end = value;
                this.IsNormalized = false;
                this.ClearMark();
            }
        }

        public ____xxx_xx__x_x__xxx____ Caret
        {
            get => this.caret;
            set
            {
                if (this.IsReadOnly)
                {
                    throw new Exception(Unscramble("1\u000F\u0010\u001C\u0010èáí»ÔÀßÛß±¥¼´", ""));
                }

                this.caret = value;
                this.IsNormalized = false;
                this.ClearMark();
            }
        }

        /// <summary>
        /// Unlike the three position setters, the mark setters leave IsNormalized and the other
        /// mark end untouched.
        /// </summary>
        public ____xxx_xx__x_x__xxx____ MarkStart
        {
            get => this.markStart;
            set
            {
                if (this.IsReadOnly)
                {
                    throw new Exception("You may not modify property values on this object!");
                }

                this.markStart = value;
            }
        }

        public ____xxx_xx__x_x__xxx____ MarkEnd
        {
            get => this.markEnd;
            set
            {
                if (this.IsReadOnly)
                {
                    throw new Exception(Unscramble("§\u0099eo}wL^\u000ECU,&0,6\t\u0003", "\u009Ba*Î³îüü"));
                }

                this.markEnd = value;
            }
        }

        public bool HasMark
        {
            // This is true when the two mark ends differ, and false right after ClearMark because
            // both ends are then None.
            get => this.markStart !=
                   this.markEnd;
        }

        public bool HasSelection
        {
            // This is true when end or caret differs from start, so a range collapsed to one point
            // still counts if the caret sits elsewhere.
            get => this.start !=
                   this.end ||
                   this.start != this.caret;
        }

        public void ClearMark()
        {
            // Each position setter checks IsReadOnly before calling this method, so this check
            // matters only when ClearMark is called directly.
            if (this.IsReadOnly)
            {
                throw new Exception(Unscramble("\u0008\u0004\t\u000B\u0019\u0013èò²ïÉÈÂÔÈª¥¿", "7(f\u0094}DI·(\u0015"));
            }

            this.markStart =
                this.markEnd = ____xxx_xx__x_x__xxx____.None;
        }

        /// <summary>
        /// The lower of start and caret is returned, and on a tie the caret is returned.
        /// </summary>
        public ____xxx_xx__x_x__xxx____ First
        {
            get
            {
                if ( this.start.CompareTo( this.caret ) < 0 )
                {
                    return this.start;
                }

                return this.caret;
            }
        }

        /// <summary>
        /// The higher of end and caret is returned, and on a tie the end is returned.
        /// </summary>
        public ____xxx_xx__x_x__xxx____ Last
        {
            get
            {
                if ( this.end.CompareTo( this.caret ) < 0 )
                {
                    return this.caret;
                }

                return this.end;
            }
        }

        /// <summary>
        /// The range widens just enough to hold the caret, and the method returns true if Start or
        /// End moved. Since it goes through the setters, any move also clears the mark and
        /// IsNormalized; with the caret before Start, only Start moves to it.
        /// </summary>
        public bool ExtendToCaret()
        {
            bool value = false;
            if ( this.Caret < this.Start )
            {
                this.Start = this.Caret;
                value = true;
            }
            if ( this.Caret > this.End )
            {
                this.End = this.Caret;
                value = true;
            }

            return value;
        }

        /// <summary>
        /// Start and End collapse onto the old caret, and the caret moves to the old Start if it
        /// was after Start, otherwise to the old End. With start A, end B and caret B after A, the
        /// result is start and end at B with the caret at A, so First to Last still spans A to B.
        /// </summary>
        internal void SwapCaret()
        {
            ____xxx_xx__x_x__xxx____ other;
            if ( this.Caret > this.Start )
            {
                other = this.Start;
            }
            else
            {
                other = this.End;
            }

            // The assignment runs right to left, setting End before Start, and each setter clears
            // the mark again.
            this.Start = this.End = this.Caret;
            this.Caret  = other;
        }

        /// <summary>
        /// The five fields are written directly from the snapshot, so the restored mark survives
        /// and IsNormalized is left unchanged.
        /// </summary>
        public void Restore( SelectionStateSnapshot state )
        {
            if ( this.IsReadOnly )
            {
                throw new Exception( Unscramble( "", "õ:\u0001G«á¥YÎ." ) );
            }

            this.start = state.Start;
            this.end = state.End;
            this.caret = state.Caret;
            this.markStart = state.MarkedStart;
            this.markEnd = state.MarkedEnd;
        }

        public override bool Equals( object obj )
        {
            if ( obj is TextSelection )
            {
                return this == obj as TextSelection;
            }

            return false;
        }

        /// <summary>
        /// The five positions are combined in the same order the equality operator compares them,
        /// so selections that compare equal produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return
                ( ( ( ( unchecked( 1419504170 * -1521134295 ) +
                          EqualityComparer<____xxx_xx__x_x__xxx____>.Default.GetHashCode( this.start ) )
                        *
                        -1521134295 +
                        EqualityComparer<____xxx_xx__x_x__xxx____>.Default.GetHashCode( this.end ) )
                      * -1521134295 +
                      EqualityComparer<____xxx_xx__x_x__xxx____>.Default.GetHashCode( this.caret ) ) *
                    -1521134295 +
                    EqualityComparer<____xxx_xx__x_x__xxx____>.Default.GetHashCode( this.markStart ) ) *
                  -1521134295 +
                  EqualityComparer<____xxx_xx__x_x__xxx____>.Default.GetHashCode( this.markEnd );
        }

        /// <summary>
        /// Identical references, two nulls among them, are equal, and a single null is unequal.
        /// Otherwise all five positions must match, and IsReadOnly and IsNormalized are ignored.
        /// </summary>
        public static bool operator ==( TextSelection left,
            TextSelection right )
        {
            if ( (object) left == (object) right )
            {
                return true;
            }

            if ( (object) left == null )
            {
                return false;
            }

            if ( (object) right == null )
            {
                return false;
            }

            return left.start ==
                   right.start &&
                   left.end ==
                   right.end &&
                   left.caret == right.caret &&
                   left.markStart ==
                   right.markStart &&
                   left.markEnd == right.markEnd;
        }

        public static bool operator !=( TextSelection left,
            TextSelection right )
        {
            return !( left == right );
        }

        /// <summary>
        /// Each label comes from Unscramble and is followed by the ToString of the matching
        /// position.
        /// </summary>
        public override string ToString()
        {
            return Unscramble( "ý\u0082", "ÈºÒ[¶z\u0004\u009DõÅ" ) + this.Start +
                   Unscramble( "\u0083ø\u008B", " àm5\u0015ÚVµGH«ï\u0017v" ) + this.End +
                   Unscramble( "û±Ó", "J'\u0082ç5\u0080PÈP%Éêß" ) + this.Caret +
                   Unscramble( "\u0019\r4t", "" ) + this.MarkStart +
                   Unscramble( "K?\u001Cº", "ôÈ\u009A\u0013Åõßz<U-" ) + this.MarkEnd;
        }

        /// <summary>
        /// The value key[0] + key[1] + key[2] + key[3] is truncated to a char, and each char of
        /// text is XORed with (that value + 7 × index) modulo 255, giving a result as long as text.
        /// </summary>
        private static string Unscramble
        (
            string text,
            string key
        )
        {
            char num = (char) ( key[ 0 ] + key[ 1 ] +
                                key[ 2 ] + key[ 3 ] );
            char[] chArray = text.ToCharArray();
            for ( int index = 0; index < chArray.Length; ++index )
            {
                chArray[ index ] = (char) ( chArray[ index ] ^ ( num + index * 7 ) % byte.MaxValue );
            }

            return new string( chArray );
        }
    }
}
