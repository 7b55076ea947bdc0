/*
 * Turns paragraph lists into new paragraph lists, text lines and selection ranges for editing
 * commands. Some range operations are handed to a temporary organizer built from one paragraph's
 * plain text with start and end markers inserted. The result is then spliced back into the
 * paragraph and parsed again. The other operations walk paragraph indexes directly and serialize
 * the result as lines with three selection positions. Text replacement turns paragraph indexes
 * into positions before calling the organizer. A final pass rewrites token paths that exist only
 * relative to a folder.
 */
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
	public partial class _xx_x_x__x_xxx_x_x____
	{
		/// <summary>
		/// Copies paragraphs from the first flagged one onward, keeping only what follows the first
		/// marker token and stopping at the third marker. Example: a flagged paragraph 1 has
		/// markers at tokens 2 and 5, paragraph 2 is unflagged, and a flagged paragraph 3 holds the
		/// third marker. Paragraph 1 contributes the non-marker tokens after token 2, paragraph 2
		/// is copied whole, and paragraph 3 contributes tokens up to its marker. Each copy gets a
		/// fresh style copy and keeps the source index.
		/// </summary>
		internal List<_xxxx_xxxx_xxx__x_xx_xxx> __x____xxxxx_x____x_x__
		(
			List<_xxxx_xxxx_xxx__x_xx_xxx> sourceParagraphs,
			bool includeMarkerTokens = false
		)
		{
			List<_xxxx_xxxx_xxx__x_xx_xxx> result = new List<_xxxx_xxxx_xxx__x_xx_xxx>();
			// A nonzero count means the span is open, so unflagged paragraphs are copied too. The
			// count only ever increases.
			int markerCount = 0;
			foreach ( var sourceParagraph in sourceParagraphs )
			{
				// Paragraphs before the first flagged one are skipped entirely.
				if ( sourceParagraph._x__x__xxx__x_x__xxxxx_x || markerCount != 0 )
				{
					var copy = new _xxxx_xxxx_xxx__x_xx_xxx( new _xx__x_x___x_x___x_____( sourceParagraph._xxxxxxx_xxxxx_x__x_x__x ), sourceParagraph.______xx_xxxxx_x___x_xxx );
					result.Add( copy );
					if ( !sourceParagraph._x__x__xxx__x_x__xxxxx_x )
					{
						if ( markerCount > 0 )
						{
							// An unflagged paragraph inside the span adds all its tokens at the
							// start of its empty copy.
							copy.___xx___xx___x_x___x__xx( 0, sourceParagraph._xx____xx____xxxx__ );
						}
						else
						{
							throw new Exception();
						}
					}
					else
					{
						foreach ( var token in sourceParagraph._xx____xx____xxxx__ )
						{
							if ( token._x__x_xxx_xx_x__x__xxxx )
							{
								markerCount++;
								if ( includeMarkerTokens == true )
								{
									copy.___xx__x_xxxxx_x_x_x___x( token );
								}
								// The third marker closes the span. The break leaves the token
								// loop, and the check below then leaves the paragraph loop.
								if ( markerCount == 3 )
								{
									break;
								}
								continue;
							}
							// Tokens before the first marker in the opening paragraph are dropped.
							if ( markerCount > 0 )
							{
								copy.___xx__x_xxxxx_x_x_x___x( token );
							}
						}
					}
					if ( markerCount == 3 )
					{
						break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Runs process against a temporary organizer built from the start paragraph's plain text,
		/// then writes the outcome back into that paragraph. If process returns text, that text
		/// replaces the editor's selection, which can first be widened by one paragraph on each
		/// side. The temporary content is read back as a string and spliced into the full paragraph
		/// text at offset. That text is parsed again to give resultRange and the returned string.
		/// </summary>
		private string __x___x_xxx_xx___xxx
		(
			_xxx___xxxx__xx_xx_____ range,
			out _xxx___xxxx__xx_xx_____ resultRange,
			Func<IIxlerioOrganizer, _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_> process,
			bool extendToNeighbours = false
		)
		{
			int offset = 0;
			string removedText;
			var plainText = _x___xxxx_xx_x___xx____.______________xx_xx__x
				(
					range._____xx_xxxxx__x_xxx,
					true,
					out offset,
					out removedText
				);
			// Positions become relative to the plain text. Example: a range position of 12 with an
			// offset of 4 places the marker at index 8.
			var startOffset = range._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx - offset;
			var endOffset = range._xxx_x______x_x__x_x__._xxxxx_x___x____x____xxx - offset;
			// The end marker is inserted first so that inserting the start marker at the smaller
			// index does not shift it.
			var tempOrganizer =
				__x_x___xx__x_x_x__x___._x_x__x_x_x__x_x__xxx
				(
					plainText
						.Insert( endOffset, _x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x )
						.Insert( startOffset, _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____ )
						.Replace( removedText, "" ),
					true,
					editor =>
					{
						// Copies this setting from the class's main organizer field into the
						// temporary editor before process runs.
						editor.____xxx__xxx_xx__xxxx =
							_x__x_xxx_x______x_x__x_.____xxx__xxx_xx__xxxx;
						_xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_ outcome =
							process.Invoke( editor );
						// A null text means process only gathers data, so nothing in the editor is
						// replaced.
						if ( outcome.___x__x_xxx_xx_xx_____x_ != null )
						{
							int selectionStart =
								editor._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___;
							int selectionEnd =
								editor._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___;
							// Each bound moves outward by one only when the check on the
							// neighbouring index returns false. Example: start index 5 with a
							// false check on 4 becomes 4.
							if ( extendToNeighbours == true )
							{
								selectionStart = editor.____xx___xx_x_xxx___xx__.__xx____x__xx_xxx_x__x_
									(
										editor
											._x_x__x___xx___xxx___xx_
											._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1,
										false
									)
									? selectionStart
									: editor
										._x_x__x___xx___xxx___xx_
										._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1;
								selectionEnd = editor.____xx___xx_x_xxx___xx__.__xx____x__xx_xxx_x__x_
									(
										editor
											._x_x__x___xx___xxx___xx_
											._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1,
										false
									)
									? selectionEnd
									: editor
										._x_x__x___xx___xxx___xx_
										._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1;
							}
							_x_____xx__xxxx_xx___
								(
									editor,
									outcome.___x__x_xxx_xx_xx_____x_,
									outcome._xx_xx___x__xx_x_xxx_x_x,
									selectionStart,
									selectionEnd,
									false
								);
						}
						// Runs after any replacement, and also when process returned null text.
						editor.____xx___xx_x_xxx___xx__.__xxxxx___xxxx___xx___
							(
								editor._x_x__x___xx___xxx___xx_
							);
					}
				);
			var processedText =
				tempOrganizer
					.____xx___xx_x_xxx___xx__
					._____xxxx__x_xx__x_x_x( tempOrganizer
						.____xx___xx_x_xxx___xx__.__xx____x______x___ );
			// Swaps every occurrence of the decoded token for the class constant before the text
			// is spliced back.
			processedText =
				processedText
					.Replace( __x_x________xx_xx__x( "y", "" ), _xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_ );

			// Takes the original paragraph's full text and removes only the converted plainText
			// span. Text outside that span survives unchanged around processedText.
			var paragraphText =
				_x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_
					(
						range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___
					)
					.Remove( offset, plainText.Length );
			paragraphText = paragraphText.Insert
				(
					offset,
					processedText
				);
			// Parses the spliced text again at the start paragraph's index, producing both the
			// output range and the returned text.
			resultRange = __x_x___xx__x_x_x__x___.__x_x_xxxx_x__xxxxxxxxxx
				(
					paragraphText,
					range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___,
					out string resultText
				);
			return resultText;
		}
		/// <summary>
		/// Returns the paragraphs covered by range, optionally with one extra paragraph on each
		/// side. When the static check on the range's two ends is true, the list is collected
		/// inside a temporary organizer. The callback returns null text there, so nothing is
		/// written back. Otherwise indexes are walked directly. Example: start 3, end 5, both flags
		/// set gives indexes 2 through 6, five paragraphs.
		/// </summary>
		internal List<_xxxx_xxxx_xxx__x_xx_xxx> __xxx_x__xxx_xxxx__xxxxx
		(
			_xxx___xxxx__xx_xx_____ range,
			bool includePrevious = false,
			bool includeNext = false,
			bool option = false
		)
		{
			var result = new List<_xxxx_xxxx_xxx__x_xx_xxx>();
			if ( _x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___
				(
					range._____xx_xxxxx__x_xxx,
					range._xxx_x______x_x__x_x__
				) )
			{
				__x___x_xxx_xx___xxx
					(
						range,
						out _xxx___xxxx__xx_xx_____ resultRange,
						editor =>
						{
							result =
								editor
									.__xxx__xx__xx_xxx__x_xx
									.__xxx_x__xxx_xxxx__xxxxx
									(
										editor
											._x_x__x___xx___xxx___xx_,
										includePrevious,
										includeNext,
										option
									);
							return new _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_
							{
								___x__x_xxx_xx_xx_____x_ = null,
								_xx_xx___x__xx_x_xxx_x_x = null
							};
						},
						false );

				return result;
			}
			
			// The index is decremented only when includePrevious is set; the end index below works
			// the same way with includeNext.
			int firstIndex = includePrevious
				? range
					._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1
				: range
					._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___;
			{
				var lastIndex = includeNext
					? range
						._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1
					: range
						._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___;
				for ( int i = firstIndex; i <= lastIndex; i++ )
				{
					var paragraph = _xxx__xx_x____x_x_x_x___
						(
							i,
							0,
							range,
							option
						);
					result.Add( paragraph );
				}
			}
			return result;
		}
		/// <summary>
		/// Serializes paragraphs into lines and builds a three-position selection from offsets
		/// reported per paragraph. An empty list throws at paragraphs[0]. The list and the
		/// paragraph index fields are both changed, because separator lines shift the indexes of
		/// every later paragraph.
		/// </summary>
		internal List<string> _x_xx__x__xxx__xx_x_xx__
		(
			List<_xxxx_xxxx_xxx__x_xx_xxx> paragraphs,
			out _xxx___xxxx__xx_xx_____ resultRange
		)
		{
			var lines = new List<string>();
			__x_xx_x_xx___x__x____xx firstPosition = null;
			__x_xx_x_xx___x__x____xx secondPosition = null;
			__x_xx_x_xx___x__x____xx thirdPosition = null;
			bool startsInList = _x___xxxx_xx_x___xx____
				._xxxxx_x__xx_x__xxxxx_xx
				(
					paragraphs[0]
						.______xx_xxxxx_x___x_xxx
				);

			bool endsInList = _x___xxxx_xx_x___xx____
				._xxxxx_x__xx_x__xxxxx_xx
				(
					paragraphs[paragraphs.Count - 1]
						.______xx_xxxxx_x___x_xxx
				);

			// True if any token of the last paragraph has the flag, or the static text check on
			// its text holds.
			bool endsWithBreak = paragraphs[paragraphs.Count - 1]
					._xx____xx____xxxx__
					.Any( token => token.__xx____xxxx_x_x__x____x )
				|| _xx_x__xx_x_xxxxx__x_xx._xxxx____x__x_x___x_____
					(
						_x___xxxx_xx_x___xx____
							._xx_xxx__x_xx_x_x___x_
							(
								paragraphs[
										paragraphs.Count - 1
									]
									.______xx_xxxxx_x___x_xxx
							)
					);
			bool inList = startsInList;
			bool anyListParagraph = paragraphs
				.Any( paragraph =>
					paragraph
						._xxxxxxx_xxxxx_x__x_x__x
						._x___x_x___xxx_xx___
				);

			for ( int i = 0; i < paragraphs.Count; i++ )
			{
				_xxxx_xxxx_xxx__x_xx_xxx paragraph = paragraphs[i];
				// When list membership flips, a separator line is emitted. Every remaining
				// paragraph index is raised by one, so the positions recorded below account for
				// the inserted line.
				if ( paragraph._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ != inList )
				{
					lines.Add( __x_x________xx_xx__x( "PW^", "\u00D3\u009A\u009C%" ) );

					for ( int j = i; j < paragraphs.Count; j++ )
					{
						paragraphs[j]
							.______xx_xxxxx_x___x_xxx++;
					}

					inList = paragraph._xxxxxxx_xxxxx_x__x_x__x
						._x___x_x___xxx_xx___;
				}

				// Each slot keeps the value from the last paragraph that reported it.
				int? first = null;
				int? second = null;
				int? third = null;
				
				string line = _xxxx_xxx___x_x__xx__xxx
					(
						paragraph,
						out first,
						out second,
						out third
					);
				// True only for inner paragraphs whose two neighbours have the same list property
				// value.
				bool betweenSameKind = i > 0
					&& i < paragraphs.Count - 1
					&& paragraphs[i - 1]
						._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___
					== paragraphs[i + 1]
						._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___;
				// A line equal to this decoded value is dropped when any paragraph is in a list or
				// the neighbours match. Later indexes are lowered by one to close the gap.
				if ( line == __x_x________xx_xx__x( "\u0005\u000C\u0013", "U\u00C8\u00EEX9\u00D1\u0099" )
					&& ( anyListParagraph | betweenSameKind ) )
				{
					for ( int j = i; j < paragraphs.Count; j++ )
					{
						paragraphs[j]
							.______xx_xxxxx_x___x_xxx--;
					}
				}
				else
				{
					lines.Add( line );
				}
				
				if ( first.HasValue == true )
				{
					firstPosition =
						new __x_xx_x_xx___x__x____xx(
							paragraph.______xx_xxxxx_x___x_xxx,
							first.Value );
				}
				if ( second.HasValue == true )
				{
					secondPosition =
						new __x_xx_x_xx___x__x____xx(
							paragraph.______xx_xxxxx_x___x_xxx,
							second.Value );
				}
				if ( third.HasValue == true )
				{
					thirdPosition =
						new __x_xx_x_xx___x__x____xx(
							paragraph.______xx_xxxxx_x___x_xxx,
							third.Value );
				}
			}

			// Adds a closing separator when the walk ends in a different list state and the last
			// paragraph has no break.
			if ( endsWithBreak == false && endsInList != inList )
			{
				lines.Add( __x_x________xx_xx__x( "MT[", "\u00E0\u0017\u00E5O\t" ) );
			}

			// Unreported positions fall back to the last token of the last paragraph. An empty
			// token list gives -1.
			var fallbackPosition = new __x_xx_x_xx___x__x____xx(
				paragraphs.Last()
					.______xx_xxxxx_x___x_xxx,
				paragraphs.Last()
					._xx____xx____xxxx__.Count - 1 );
			var selection = new ___xx_____x_xxx____x____
			{
				_______x_xxxxx___x_x__ = firstPosition != null
					? firstPosition
					: fallbackPosition,
				_____xxx__x____x__x__xx_ = secondPosition != null
					? secondPosition
					: fallbackPosition,
				__xxxx_x_x__________xx_x = thirdPosition != null
					? thirdPosition
					: fallbackPosition
			};
			resultRange = new _xxx___xxxx__xx_xx_____( selection );
			return lines;
		}

		/// <summary>
		/// Forwards to the overload below, using the class's main organizer field.
		/// </summary>
		private void _x_____xx__xxxx_xx___
			(
			string text,
			_xxx___xxxx__xx_xx_____ selectionRange,
			int? startIndex = null,
			int? endIndex = null,
			bool flag = false
			)
		{
			_x_____xx__xxxx_xx___( _x__x_xxx_x______x_x__x_, text, selectionRange,
				startIndex, endIndex, flag );
		}

		/// <summary>
		/// Replaces the span between two paragraph indexes with text. Missing indexes default to
		/// the organizer's current selection start and end. The start and end are turned into
		/// positions by two different lookups on the organizer's member. The changed result is
		/// ignored. The closing notification always goes to the main organizer field, even when a
		/// temporary organizer was passed in.
		/// </summary>
		internal void _x_____xx__xxxx_xx___
			(
			IIxlerioOrganizer organizer,
			string text,
			_xxx___xxxx__xx_xx_____ selectionRange,
			int? startIndex = null,
			int? endIndex = null,
			bool flag = false
			)
		{
			int start = startIndex.HasValue
				? startIndex.Value
				: organizer
					._x_x__x___xx___xxx___xx_
					._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___;
			int end = endIndex.HasValue
				? endIndex.Value
				: organizer
					._x_x__x___xx___xxx___xx_
					._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___;

			var startPosition = organizer
				.____xx___xx_x_xxx___xx__._xxx______xx__x_x___xx_x
				( start );
			var endPosition = organizer
				.____xx___xx_x_xxx___xx__.__xx_x__x_x_x_xxxxxx_
				( end );
			organizer.__xxxxxxxx___x_xxxxx_x_
				(
					text,
					startPosition,
					endPosition,
					out bool changed,
					flag
				);
			// The selection is set only when a range is supplied.
			if ( selectionRange != null )
			{
				organizer.__xxx_x___x_xx_x_x_____x
					( selectionRange, false );
			}
			_x__x_xxx_x______x_x__x_.___x_xx_x_x___x____x__x_
				( _x_x_xxx_xx_x__xxxxx_xx_.
					_xx_____xxx____x___xx_x_ );
		}
		/// <summary>
		/// Splits content at the range and returns the serialized lines joined by a separator. When
		/// the static check holds, the work is repeated inside a temporary organizer by calling the
		/// same-named method on the editor's member. Otherwise the split point comes from the
		/// helper call, and the command decides the outcome. It can insert a break token, move the
		/// tail into a new paragraph, or reset the style.
		/// </summary>
		internal string _x_xxxxxxx_xxx_x_xx_x__
			(
			string command,
			_xxx___xxxx__xx_xx_____ range,
			out _xxx___xxxx__xx_xx_____ resultRange
			)
		{
			if ( _x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___
				(
					range._____xx_xxxxx__x_xxx,
					range._xxx_x______x_x__x_x__
				) )
			{
				return __x___x_xxx_xx___xxx
					(
						range,
						out resultRange,
						editor =>
						{
							string text =
								editor
									.__xxx__xx__xx_xxx__x_xx
									._x_xxxxxxx_xxx_x_xx_x__
									(
										__x_x________xx_xx__x( "o", "\u00C6\u0097\u000E\u00F8" ),
										editor._x_x__x___xx___xxx___xx_,
										out _xxx___xxxx__xx_xx_____ innerRange
									);
							return new _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_
							{
								___x__x_xxx_xx_xx_____x_ = text,
								_xx_xx___x__xx_x_xxx_x_x = innerRange
							};

						},
						false );
			}

			var paragraphs = __xxx_x__xxx_xxxx__xxxxx( range, false, false, false );
			__x_xxx_x_x_x__xx___x__
				(
					paragraphs,
					out var splitParagraph,
					out var otherParagraph,
					out var splitIndex,
					out var otherIndex
				);

			if ( command == _xx_x__xx_x_xxxxx__x_xx.__x_xx_x___xxx_xxxxx___
				|| command == _xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_ )
			{
				// Exactly one of the two flags is set, chosen by which command matched.
				__xxxxxx___x____xx_x_ breakToken = new __xxxxxx___x____xx_x_( default( char? ), false )
				{
					_x__xxxx___xx___x__xxx_ = command ==
						_xx_x__xx_x_xxxxx__x_xx.__x_xx_x___xxx_xxxxx___,
					__xxxxx_xxxx_xxx___xx_xx = command ==
						_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_
				};

				splitParagraph.
					___xx___xx___x_x___x__xx(
						splitIndex,
						new List<__xxxxxx___x____xx_x_> { breakToken });
			}
			else if ( splitParagraph._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx == true
				|| splitParagraph._xxxxxxx_xxxxx_x__x_x__x.____x__xxxxxxxx______x == true
				|| splitParagraph._xxxxxxx_xxxxx_x__x_x__x._x___x___x_____xx___xx__ == true )
			{
				// When this property is false, the tokens from splitIndex onward move into a new
				// paragraph at the next index. When it is true, nothing is split and the style is
				// replaced by a copy with one flag cleared, one value reset and two numbers
				// zeroed.
				if ( splitParagraph._x_xxxxx_xxx_xxxx____xxx == false )
				{
					_xxxx_xxxx_xxx__x_xx_xxx newParagraph = new _xxxx_xxxx_xxx__x_xx_xxx( new _xx__x_x___x_x___x_____( splitParagraph._xxxxxxx_xxxxx_x__x_x__x ), splitParagraph.______xx_xxxxx_x___x_xxx + 1 );
					newParagraph.___xx___xx___x_x___x__xx( 0, splitParagraph._xx____xx____xxxx__.GetRange( splitIndex, splitParagraph._xx____xx____xxxx__.Count() - splitIndex ) );
					splitParagraph._xxx_xx___x_xxxxxxx_(
						splitIndex,
						splitParagraph._xx____xx____xxxx__.Count() - splitIndex );
					paragraphs.Add( newParagraph );
				}
				else
				{
					splitParagraph._xxxxxxx_xxxxx_x__x_x__x =
							new _xx__x_x___x_x___x_____( splitParagraph._xxxxxxx_xxxxx_x__x_x__x )
							{
								_x____x_x__x_xxx_x__xxx = false,
								__xxxxxx___x_xxxx__x_x_x = ___xxxx_xx_xx_xx_xxxxx_._____x_xxx_x____xxx,
								____x___xxx__xx___xx = 0,
								__xx__xxxxx__x__x_xxx_ = 0
							};
				}
			}
			else
			{
				// A tail with no non-marker tokens gets a fresh style that copies only three
				// properties. An empty tail also lands here, since Any on an empty list is false.
				// Any other tail gets a full style copy.
				_xx__x_x___x_x___x_____ newStyle =
					!splitParagraph._xx____xx____xxxx__.GetRange( splitIndex, splitParagraph._xx____xx____xxxx__.Count - splitIndex )
						.Any( token => !token._x__x_xxx_xx_x__x__xxxx )
						? new _xx__x_x___x_x___x_____
						{
							__xx_____xxx_xxxx_x_xx__ =
								splitParagraph._xxxxxxx_xxxxx_x__x_x__x.
									__xx_____xxx_xxxx_x_xx__,
							_xx_x____x_x__x_x__ =
								splitParagraph._xxxxxxx_xxxxx_x__x_x__x
									._xx_x____x_x__x_x__,
							_x___x_x___xxx_xx___ =
								splitParagraph._xxxxxxx_xxxxx_x__x_x__x.
									_x___x_x___xxx_xx___
						}
						: new _xx__x_x___x_x___x_____( splitParagraph._xxxxxxx_xxxxx_x__x_x__x );
				var newParagraph =
					new _xxxx_xxxx_xxx__x_xx_xxx( newStyle,
						splitParagraph.______xx_xxxxx_x___x_xxx + 1 );
				newParagraph.___xx___xx___x_x___x__xx( 0,
					splitParagraph._xx____xx____xxxx__.GetRange( splitIndex,
						splitParagraph._xx____xx____xxxx__.Count() - splitIndex ) );
				splitParagraph._xxx_xx___x_xxxxxxx_( splitIndex,
					splitParagraph._xx____xx____xxxx__.Count() - splitIndex );
				// Sets clearMarkers only when every leading marker token has the property true and
				// the first non-marker token has it false.
				bool clearMarkers = false;
				foreach ( var token in newParagraph._xx____xx____xxxx__ )
				{
					if ( !token._x__x_xxx_xx_x__x__xxxx )
					{
						if ( token._xxx___xx_x___x_x_x_x_ == true )
						{
							break;
						}
						clearMarkers = true;
						break;
					}
					else
					{
						if ( token._xxx___xx_x___x_x_x_x_ == false )
						{
							break;
						}
					}
				}
				if ( clearMarkers == true )
				{
					// Clears a value on the leading marker tokens only, stopping at the first
					// non-marker token.
					foreach ( var token in newParagraph._xx____xx____xxxx__ )
					{
						if ( !token._x__x_xxx_xx_x__x__xxxx )
						{
							break;
						}
						token._xxx__xx_xx_x_xx__x_x = null;
					}
				}
				paragraphs.Add( newParagraph );
			}
			return String.Join( __x_x________xx_xx__x( "b", "\u00E9a\u00A1{\u0019LD\u00FE\u00D8f" ), _x_xx__x__xxx__xx_x_xx__( paragraphs, out resultRange ) );
		}
		/// <summary>
		/// For each token with the flag, cuts the path at '#' to get the file part. The token is
		/// rewritten only if the static check fails on that part, the file does not exist as given,
		/// and it does exist under folder. The new path keeps the fragment and is prefixed with
		/// folder.
		/// </summary>
		internal void __xxx_xxx_____x_x___x___
			(
			List<_xxxx_xxxx_xxx__x_xx_xxx> paragraphs,
			string folder
			)
		{
			foreach ( _xxxx_xxxx_xxx__x_xx_xxx paragraph in paragraphs )
			{
				foreach ( __xxxxxx___x____xx_x_ token in paragraph._xx____xx____xxxx__ )
				{
					if ( token._x_____xx__x_x__x_x_x__ == true )
					{
						string path = token._x_xxxx_xxxxxx__xxxx__xx.Value._x__xx_x__x_____x____x_;
						int hashIndex = path.IndexOf( '#' );
						string filePath = hashIndex == -1 ? path : path.Remove( hashIndex );
						if ( !__x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx( filePath )
							&& !File.Exists( filePath )
							&& File.Exists( folder + __x_x________xx_xx__x( "\u00BD", "\u00EFD\u0010N\u0096" ) + filePath ) )
						{
							// The token's property is a nullable struct read through .Value, so a
							// new value is built and assigned back instead of being modified in
							// place.
							___xxx_xxxxxxx____xxxx imageInfo = default( ___xxx_xxxxxxx____xxxx );
							imageInfo._x__xx_x__x_____x____x_ = folder + __x_x________xx_xx__x( "\u00B5", "I`\u0005\u00EB\u00D9#" ) + path;
							imageInfo._xxxxxx_xx_x_x____x_x__x = token._x_xxxx_xxxxxx__xxxx__xx.Value._xxxxxx_xx_x_x____x_x__x;

							token._x_xxxx_xxxxxx__xxxx__xx = imageInfo;
						}

					}
				}
			}
		}
	}
}
