/*
 * Applies and strips inline markup on one line of the document, and converts between editor
 * positions and stable saved or encoded forms. The line rewrite parses the line's format, runs the
 * parser's markup pass, cuts out five markup kinds, runs the pass again and, only if the text
 * changed, replaces the whole line inside one open/close group. Saving and restoring a rich
 * position both go through GetLaidOutCharacters, which turns raw text into the characters left
 * visible once markup is hidden. Table lines are first narrowed to one cell and to one line within
 * that cell.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio;
using System.Linq;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
	public partial class _xx_xx_x_x__x__xx_xx_xx
	{
		public void _xx_x_xxx__xxx__xx_x___x ( int lineIndex , SelectionStateSnapshot context )
		{
			// When the ____x_____x__x____x___ flag is set, the line is left untouched.
			if (____x_____x__x____x___) {
				return ;
			}

			string text = GetLineText ( lineIndex ) ;
			string original = text ;
			
			bool isCode = IsCodeLine ( lineIndex ) || 
				MarkdownLineParser.IsCodeLine ( text ) ;
			
			int start = 0 ;
			int end = 0 ;
			
			// Code lines skip markdown parsing, so start and end stay 0 for them.
			LineType format = isCode ? 
					LineType . Code : 
					MarkdownLineParser.ParseLineType ( 
						text , IsTableLine ( lineIndex ) , 
						out _xx_xxxx__x___x_xx_x_x_x state , 
						out start , out end , out int extra , 
						GetDefaultAlignment ) ;
			
			text = MarkdownLineParser.__x____x_xxxxxx_xxxxx___ ( 
						text , "" , "" , 
						format , 
						start , end , 
						ActiveMarkups ,
						_xx_x_xx_xxxxx_x_x__xxx_ ) ;
			
			// Each removal shortens the text, so end is reduced by the total cut length and the
			// next removal sees bounds that match the shortened text.
			end -= RemoveMarkupRanges ( 
				MarkupType._x_x__x_xx_x_x_x_xx_xxxx , 
				ref text , 
				start , end , 
				format ) . Sum ( range => range . Item2 );
			end -= RemoveMarkupRanges ( 
				MarkupType._x__xxx___xxx_x____x_x_x , ref text , 
				start , end , 
				format 
			) . Sum ( range => range . Item2 );
			end -= RemoveMarkupRanges ( 
				MarkupType.__xx_xxx_______xxx____x_ , ref text , 
				start , end , 
				format 
			) . Sum ( range => range . Item2 );
			
			end -= RemoveMarkupRanges ( 
				MarkupType.__x_xxx___xx_x________ , 
				ref text , start , 
				end , format 
			) . Sum ( range => range . Item2 );
			end -= RemoveMarkupRanges ( 
				MarkupType._x__x_____________xx_x , ref text , 
				start , end , 
				format 
			) . Sum ( range => range . Item2 );
			// The same parser pass as above runs again, with ActiveMarkups and
			// _xx_x_xx_xxxxx_x_x__xxx_ passed in swapped order.
			text =  
				MarkdownLineParser.__x____x_xxxxxx_xxxxx___ ( 
					text , 
					"" , "" , format , 
					start , end , 
					_xx_x_xx_xxxxx_x_x__xxx_ , 
					ActiveMarkups ) ;

			
			// The document is edited only when the rewritten text differs, so an unchanged line
			// produces no group.
			if ( original != text ) {
				
				____xxx_xx__x_x__xxx____ lineStart = new ____xxx_xx__x_x__xxx____ ( lineIndex , 0 ) ;
				
				OpenGroup ( 
					context , __xx_xx_x__xxx_x_xxx___ ( "" , "ßX\u000C\u0087L\u0006?ÅlTÑ" ) , false ) ;
				
				// The whole original line is deleted from column 0 and the new text is written in
				// its place, all between OpenGroup and CloseGroup; the changed flag from this
				// delete is overwritten by ReplaceText.
				DeleteText ( lineStart , original . Length , context , out bool changed ) ;
				
				ReplaceText ( lineStart , text , context , out changed , out bool inserted , false ) ;
				
				CloseGroup ( 
					context , 
					__xx_xx_x__xxx_x_xxx___ ( 
						"²\u0082\u0083\u009A\u008AaYw}UIJTR7\u000C>*2\u0007\u0019\0\u0012ìîÄöùÖ" , 
						">\u0001ßÁ±m\u00824»Ó" ) ) ;
			}
		}

		/// <summary>
		/// Cuts every range of one markup type out of text and returns the ranges as (start,
		/// length) pairs so the caller can sum the removed length. For example, "a**b**c" with
		/// ranges (1,2) and (4,2) keeps "a", "b" and the tail "c", giving "abc" and a total of 4.
		/// The ranges must be ascending and must not overlap, or Substring gets a negative length
		/// and throws.
		/// </summary>
		private List< Tuple< int , int > > RemoveMarkupRanges ( 
					MarkupType markerType , 
					ref string text , 
					int start , 
					int end , 
					LineType format )
		{
			List<Tuple<int, int>> ranges =
				MarkdownLineParser.FindTagRanges (
						markerType , 
						text , 
						format , start , 
						end , _xx_x_xx_xxxxx_x_x__xxx_ ) ;

			if ( ranges . Count > 0 ) {
				
				StringBuilder builder = new StringBuilder ( ) ;
				
				int position = 0 ;
				foreach ( Tuple< int , int > range in ranges ) {

					string segment = 
							text . Substring ( 
									position , 
									range . Item1 - position ) ;

					position = 
							range . Item1 + range . Item2 ;

					builder . Append ( segment ) ;
				}
				builder . Append ( 
							text . Substring ( 
									position ) ) ;
				text = builder . ToString ( ) ;
				
			}
			
			return ranges ;
		}
		
		/// <summary>
		/// Packs a line and column into one number; PositionFromEncoded reverses this.
		/// </summary>
		public long EncodePosition ( ____xxx_xx__x_x__xxx____ position ) {
			return position.Line * LineMultiplier + position.Column;
		}

		public int GetCharIndex ( ____xxx_xx__x_x__xxx____ position ) {
			return CharIndex ( 
				_xxx__x__xxx__xxxxxx_xxx , 
				0 , position ) ;
		}

		/// <summary>
		/// When the remainder exceeds __x___x_xx__x_xx_____x__, it is read as a negative offset
		/// from the start of the next line. OffsetPosition then walks back from that line start.
		/// </summary>
		public ____xxx_xx__x_x__xxx____ PositionFromEncoded ( long encoded ) {
			int line = ( int ) ( encoded / LineMultiplier ) ;
			int offset = ( int ) ( encoded % LineMultiplier ) ;
			if(offset > __x___x_xx__x_xx_____x__){
				offset -= LineMultiplier ;
				line++;
			}

			return OffsetPosition ( 
					new ____xxx_xx__x_x__xxx____ ( 
						line , 0 
						) , 
					offset , true ) ;
		}
		
		/// <summary>
		/// Code lines get no markup tags, so every character counts as visible.
		/// </summary>
		public List<LaidOutCharacter> GetLaidOutCharacters ( 
				string text , 
				bool isCode , bool includeBreaks ) {
			
			LineType format = 
					isCode ? 
							LineType.Code : 
							MarkdownLineParser.ParseLineType ( 
									text , false , 
									out _xx_xxxx__x___x_xx_x_x_x state , 
									out int start , out int end , 
									out int extra , GetDefaultAlignment ) ;
			
			List< MarkupTag > markers = null ;
			if(isCode) {
				markers = new List< MarkupTag > ( ) ;
			}else{
				markers = 
						GetMarkupTags ( text , 
								isCode , false ) ;
			}
			
			return GetLaidOutCharacters ( 
					text , 
					format , 
					markers , 
					includeBreaks ) ;
		}
		
		/// <summary>
		/// Emits only the characters at marker depth 0, each with its raw index. A closing
		/// _x__xxx_x__xx__x_xx_xx_ tag gets an extra one-character hidden span at its position. A
		/// sentinel open tag at text.Length + 1 flushes the tail, including a '\0' entry at index
		/// text.Length. For example, "ab" with no tags yields 'a'(0), 'b'(1) and '\0'(2).
		/// </summary>
		private List<LaidOutCharacter> GetLaidOutCharacters ( 
				string text , 
				LineType format , 
				List< MarkupTag > markers , 
				bool includeBreaks ) {

			List<LaidOutCharacter> result = 
						new List<LaidOutCharacter> ( ) ;
			
			markers = markers . Where ( 
					marker => 
						____xxx_x___x_x_xx_x_x_x . Contains ( marker . Type ) 
			).ToList ( ) ;

			List< MarkupTag > extraMarkers = new List< MarkupTag > ( ) ;
			foreach ( MarkupTag marker in markers ) {
				if ( marker . Type == MarkupType . _x__xxx_x__xx__x_xx_xx_ && ! marker . IsOpen ) {
					extraMarkers . Add ( new MarkupTag ( MarkupType . __x_x__xx_xxxx____x_x___ , marker . Position , true , null , null ) ) ;
					extraMarkers . Add ( new MarkupTag ( MarkupType . __x_x__xx_xxxx____x_x___ , marker . Position + 1 , false , null , null ) ) ;
				}
			}
			extraMarkers . Add ( new MarkupTag ( MarkupType . __x_x__xx_xxxx____x_x___ , text . Length + 1 , true , null , null ) ) ;

			markers . AddRange ( extraMarkers ) ;
			// The depth walk depends on the markers being in position order, which comes from
			// MarkupTag's own comparison.
			markers . Sort ( ) ;

			int depth = 0 ;
			int previousPosition = 0 ;
			
			for ( int i = 0 ; i < markers . Count ; i ++ ) {
				MarkupTag marker = markers [ i ] ;
				
				int newDepth = depth + ( marker . IsOpen ? 1 : -1 ) ;
				
				// Visible text is flushed only when depth rises from zero. The span runs from the
				// marker that last changed depth up to this one.
				if ( newDepth > 0 && depth == 0 ) {
					for ( int j = previousPosition ; j < marker . Position ; j ++ ) {
						if ( j == text . Length ) {
							result . Add ( new _xx_xx_x_x__x__xx_xx_xx.LaidOutCharacter ( '\0' , j ) ) ;
						}else {
							result . Add (
								new _xx_xx_x_x__x__xx_xx_xx.LaidOutCharacter (
									text [ j ] , j ) ) ;
						}
					}
					// A '\n' entry marks where a _x_xx_x_x_x________xx__x tag opens; it is checked
					// only on that rise from depth zero.
					if ( includeBreaks && marker . Type == MarkupType . _x_xx_x_x_x________xx__x && marker . IsOpen ) {
						result . Add ( new _xx_xx_x_x__x__xx_xx_xx.LaidOutCharacter ( '\n' , marker . Position ) ) ;
					}
				}
				previousPosition = marker . Position ;
				depth = newDepth ;
			}
			return result ;
		}
		
		/// <summary>
		/// Reverses SavePosition, turning a saved visible-character column back into a raw column.
		/// It returns None for a null location, a line beyond LineCount, a negative column, or a
		/// cell or cell line that no longer exists.
		/// </summary>
		public ____xxx_xx__x_x__xxx____ RestorePosition ( SavedPosition location ) {
			if ( location == null || location . Line >= LineCount ) {
				return ____xxx_xx__x_x__xxx____ . None ;
			}
			int line = location . Line ;
			int column = location . Column ;
			if ( column < 0 ) {
				return ____xxx_xx__x_x__xxx____ . None ;
			}
			if ( ! location . IsRich ) {
				return new ____xxx_xx__x_x__xxx____ ( line , column ) ;
			}
			
			int offset = 0 ;
			string text = GetLineText ( line ) ;
			
			// Without a CellLine, the whole line is laid out and the offset stays 0.
			if ( location . CellIndex . HasValue ) {
				if ( location . CellLine . HasValue ) {
					int[] cellStarts = MarkdownLineParser . GetCellOffsets ( text , false ) ;
					if ( cellStarts . Length <= location . CellIndex . Value ) {
						return ____xxx_xx__x_x__xxx____ . None ;
					}
					offset += cellStarts [ location . CellIndex . Value ] ;
					string cell = MarkdownLineParser . SplitCells ( text , false ) [ location . CellIndex . Value ] ;
					
					if ( location . CellLine . Value > 1 ) {
						MatchCollection matches = MarkdownLineParser . _xx________xx_x_xx___x . Matches ( cell ) ;
						if ( matches . Count <= location . CellLine . Value - 2 ) {
							return ____xxx_xx__x_x__xxx____ . None ;
						}
						// Cell line n starts after match n-2 of the line-split pattern, past the
						// separator. For example, CellLine 3 skips past the second match.
						int skip = matches [ location . CellLine . Value - 2 ] . Groups [ 1 ] . Index + MarkdownLineParser . __x__x_x___xxxx__x___x_ . Length ;
						offset += skip ;
						text = cell . Substring ( skip ) ;
					}else {
						text = cell ;
					}
				}
			}
			
			List<LaidOutCharacter> characters = GetLaidOutCharacters ( text , IsCodeLine ( line ) , true ) ;
			
			// A column past the end is kept only on table lines, where it falls back to the
			// second-to-last cell offset.
			if ( column >= characters . Count ) {
				if ( ! IsTableLine ( line ) ) {
					return ____xxx_xx__x_x__xxx____ . None ;
				}
				int[] bounds = MarkdownLineParser . GetCellOffsets ( text , false ) ;
				return new ____xxx_xx__x_x__xxx____ ( line , bounds [ bounds . Length - 2 ] ) ;
			}
			// The caret goes just after the previous visible character, unless that entry is a
			// break.
			if ( column > 0 && characters [ column - 1 ] . Character != '\n' ) {
				return new ____xxx_xx__x_x__xxx____ ( line , characters [ column - 1 ] . Index + 1 + offset ) ;
			}
			return new ____xxx_xx__x_x__xxx____ ( line , characters [ column ] . Index + offset ) ;
		}
		
		/// <summary>
		/// Stores a position as a line plus a count of visible characters before it, optionally
		/// narrowed to a table cell and a line within that cell. This lets it survive markup
		/// changes; plain positions keep the raw column.
		/// </summary>
		public SavedPosition SavePosition ( ____xxx_xx__x_x__xxx____ position , bool rich ) {
			if ( position == ____xxx_xx__x_x__xxx____ . None ) {
				return null ;
			}
			int line = position . Line ;
			int column = position . Column ;
			
			SavedPosition location = new SavedPosition ( ) {
				IsRich = rich , 
				Line = line 
			} ;
			if ( ! rich ) {
				location . Column = column ;
				return location ;
			}
			
			string text = GetLineText ( line ) ;
			
			if ( IsTableLine ( line ) ) {
				int[] cellStarts = MarkdownLineParser . GetCellOffsets ( text , false ) ;
				string[] cells = MarkdownLineParser . SplitCells ( text , false ) ;
				// The column is made relative to the cell start, then to the start of the cell
				// line holding it; CellLine is 1-based.
				location . CellIndex = MarkdownLineParser . FindSegmentIndex ( cellStarts , column ) ;
				column -= cellStarts [ location . CellIndex . Value ] ;
				string cell = cells [ location . CellIndex . Value ] ;
				string[] parts = MarkdownRegexHelper . Split ( MarkdownLineParser . _xx________xx_x_xx___x , cell , 1 , -1 ) ;
				for ( int i = 0 ; i < parts . Length ; i ++ ) {
					string part = parts [ i ] ;
					if ( column <= part . Length ) {
						location . CellLine = i + 1 ;
						text = parts [ i ] ;
						break ;
					}
					column -= part . Length + MarkdownLineParser . __x__x_x___xxxx__x___x_ . Length ;
				}
			}
			
			List<LaidOutCharacter> characters = GetLaidOutCharacters ( text , IsCodeLine ( line ) , true ) ;
			// The saved column is the number of laid-out characters whose raw index is below the
			// column; if none reach it, the count of all of them is stored.
			for ( int i = 0 ; i < characters . Count ; i ++ ) {
				if ( characters [ i ] . Index >= column ) {
					location . Column = i ;
					return location ;
				}
			}
			location . Column = characters . Count ;
			return location ;
		}
		
		public ____xxx_xx__x_x__xxx____ PositionAtOffset ( int delta ) {
			return OffsetPosition ( DocumentStart , delta , true ) ;
		}
		
		/// <summary>
		/// Adds the column to the length of each earlier line plus one separator character each;
		/// lines must start at firstLine. For example, lines "ab" and "cde" with position (1,2)
		/// give 2 + 1 + 2 = 5.
		/// </summary>
		private int CharIndex ( List<string> lines , int firstLine , ____xxx_xx__x_x__xxx____ position ) {
			int lineCount = position . Line - firstLine ;
			int offset = position . Column ;
			for ( int i = 0 ; i < lineCount ; i ++ ) {
				offset += lines [ i ] . Length + 1 ;
			}
			return offset ;
		}
		
		public ____xxx_xx__x_x__xxx____ SnapPosition ( 
				____xxx_xx__x_x__xxx____ position , 
				PositionSnapMode direction , 
				bool extend , 
				bool firstOption = false , 
				bool secondOption = false , 
				bool thirdOption = false ) {
			// Snap gets two new empty sets on each call, so nothing in them carries over between
			// calls.
			return Snap ( 
					position , direction , extend , 
					firstOption , secondOption , thirdOption , 
					new HashSet<____xxx_xx__x_x__xxx____> ( ) , 
					new HashSet<____xxx_xx__x_x__xxx____> ( ) ) ;
		}
	}
}
