/*
 * Implements search and replace over sheet rows. SetSearch builds a Regex from the pattern and
 * options and rebuilds, for every row, a list of (start, inclusive end) column spans in
 * lineSegments. FindMatch walks those spans from the cursor to select the next or previous hit,
 * wrapping around the sheet, while ReplaceCurrent and ReplaceAll rewrite the selected span and
 * rebuild that row. RebuildMatches flattens a row's cells through BuildText, which in non-raw mode
 * skips markup, hidden and control entries and keeps a map back to real columns. The file also
 * covers pointer hit-testing into a selection, header highlight tracking and a timed image
 * overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.Caching;
using SkiaSharp;

namespace Ixlerio.Sheets
{
		public partial class SheetRenderer : IIxlerioSheet, IDisposable
		{
		    /// <summary>
		    /// All three helpers forward to the same table decode with identical arguments and
		    /// differ only in name.
		    /// </summary>
		    private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		    private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

				/// <summary>
				/// Steps one row at a time, up or down, until a row has at least column + 3
				/// offsets, then returns the offset at index column. For column 3 a row needs six
				/// offsets. Returns CellAddress.Empty as soon as a row that is too short sits at or
				/// beyond either bound of binding, including the starting row.
				/// </summary>
				private CellAddress FindColumnAddress(int column, int row, CellBinding binding, bool upward)
				{
						var _offsets_ = FormulaText.ColumnOffsets(CellText.TextOf(row), false).ToList();

						while (_offsets_.Count - 2 <= column)
						{
								if (row <= binding.FirstRow || row >= binding.LastRow)
								{
										return CellAddress.Empty;
								}

								row = upward ? row - 1 : row + 1;

								_offsets_ = FormulaText.ColumnOffsets(CellText.TextOf(row), false).ToList();
						}

						return new CellAddress(row, _offsets_[column]);
				}

				private bool IsValueColumn(ColumnSpec spec)
				{
						// Relies on ColumnSpec's numeric values: underlying values 2 through 7
						// inclusive count as value columns.
						return (int)spec >= 2 && (int)spec <= 7;
				}

				public void SetSearch(string pattern, bool rawText, bool matchCase, bool wholeWord)
				{
						SetSearch(pattern, rawText, false, matchCase, wholeWord);
				}

				public void SetRegexSearch(string pattern, bool rawText, bool matchCase)
				{
						// Regex searches never get the whole-word wrapping, whatever the caller
						// wants.
						SetSearch(pattern, rawText, true, matchCase, false);
				}

				public void FindMatch(SearchDirection direction)
				{
						// Returns without touching the selection when no search regex exists or no
						// row holds a match.
						if (!IsLocked ||
								MatchCount == 0)
						{
								return;
						}

						ClearSelection();

						var forward =
								direction == SearchDirection.Forward;

						// A forward search starts at the selection end and a backward search at
						// its start, so the match already selected is not found again.
						var Limit =
								forward ? pageCursor.End :
											pageCursor.Start;

						var __loop = false;

						var increment = forward ? 1 : -1;

						while (!__loop)
						{
								int i = Limit.Row;
								while (forward ? i < CellText.RowCount : i >= 0)
								{

										if (lineSegments.ContainsKey(i))
										{
												var collection = lineSegments[i];
												
												if (!forward)
												{
														// Reverses a copy so the stored span order, which
														// other code reads forward, stays as it is.
														collection = new List<Tuple<int, int>>(collection);
														collection.Reverse();
												}
												
												foreach (var __range in collection)
												{
														// On the row where the search starts, spans on the
														// wrong side of the limit column are skipped. With
														// limit column 5, a forward search accepts a span
														// starting at 5, and a backward search needs one
														// starting at 4 or less.
														if (Limit.Row == i)
														{
																if (forward && __range.Item1 < Limit.Column ||
																		!forward && __range.Item1 >= Limit.Column)
																{
																		continue;
																}
														}
														// Spans store an inclusive end, so Head is placed
														// one column past it to select the whole match.
														pageCursor.Anchor = pageCursor.Origin = new CellAddress(i, __range.Item1);

														pageCursor.Head = new CellAddress(i, __range.Item2 + 1);

														__loop = true;
														break;
												}
												if (__loop) {
														break;
												}
										}
										i += increment;
								}

								// Nothing was found up to the sheet edge, so the search wraps:
								// forward restarts at the start of the first row and backward at
								// the end of the last row.
								if (!__loop)
								{
										if (forward)
										{ 
												Limit = CellText.StartOf(CellText.FirstRowId);
										}
										else
										{
												Limit = CellText.EndOf(CellText.LastRowId);
										}
								}
						}

						UpdateSelection();

						ScrollToCursor(false, true);

						RaiseSelectionChanged();
				}

				/// <summary>
				/// Keeps the raw-text, case and whole-word flags in fields that RebuildMatches
				/// reads later. Plain text is escaped so regex metacharacters match literally.
				/// </summary>
				private void SetSearch(string pattern, bool rawText, bool isRegex, bool matchCase, bool wholeWord)
				{

						_x_x__xxx_x____xxx_____ = rawText;
						autoRefreshEnabled = matchCase;
						_xxxxx_xxx_xxx_xx___x__x = wholeWord;

						if (isRegex)
						{
								_x____xx_x_____xx_xxx__ = pattern;
						}
						else if (_xxxxx_xxx_xxx_xx___x__x)
						{
								// RebuildMatches reads Groups[2] in whole-word mode, so the text
								// around the escaped pattern must make the searched word capture
								// group 2.
								_x____xx_x_____xx_xxx__ = DecodeString("v9;\u000F$¨\u00A0", "") + System.Text.RegularExpressions.Regex.Escape(pattern) + DecodeString("ÚÒ^^l37", "");
						}
						else
						{
								_x____xx_x_____xx_xxx__ = System.Text.RegularExpressions.Regex.Escape(pattern);
						}

						// A null or empty pattern leaves no regex. IsLocked then turns false and
						// each row's rebuild only drops its spans, which is how searches are
						// cleared.
						if (string.IsNullOrEmpty(pattern)) {
								____x__x___x__x__x_xxxx_ = null;
						}
						else {
								// matchCase is held in autoRefreshEnabled, and only a false value
								// adds IgnoreCase.
								____x__x___x__x__x_xxxx_ = new Regex(_x____xx_x_____xx_xxx__, (autoRefreshEnabled) ? RegexOptions.None : RegexOptions.IgnoreCase);
						}

						Flag = rawText;

						// Every row is rescanned under the new regex before one full redraw.
						for (var byte_i = 0; byte_i < CellText.RowCount; byte_i++)
						{
								RebuildMatches(byte_i);
						}

						Invalidate(0, true, 0f);
				}

				private void RebuildMatches(int row)
				{
						// Flattens the nested cell groups of the row into one list in order, so
						// BuildText sees the row's text in sequence.
						var _rows_ = Metrics.CellsOf(row, false);

						var _cells_ = new List<Cell>();

						foreach (var _row_ in _rows_)
						{
								foreach (var _cell_ in _row_)
								{
										_cells_.Add(_cell_);
								}
						}
						RebuildMatches(_cells_, row);
				}

				/// <summary>
				/// Re-keys lineSegments after rows are inserted or removed. A negative delta first
				/// drops the entries of the removed rows: start = 10 and delta = -2 removes rows 10
				/// and 11.
				/// </summary>
				private void ShiftMatches(int start, int delta)
				{
						if (delta < 0)
						{
								for (var i = 0; i < -delta; i++)
								{
										var __current_byte_index = start + i;

										if (lineSegments.ContainsKey(__current_byte_index))
										{
												lineSegments.Remove(__current_byte_index);
										}
								}
						}

						if (delta > 0)
						{
								// With rows inserted, keys are moved from the last row downward,
								// so an entry is moved before a lower one can be written over it.
								for (var i = CellText.RowCount - 1; i > start; i--)
								{
										if (lineSegments.ContainsKey(i))
										{
												var collection = lineSegments[i];

												lineSegments[i + delta] = collection;

												lineSegments.Remove(i);
										}
								}
						}
						else
						{
								for (var i = start; i < CellText.RowCount - delta; i++)
								{
										if (lineSegments.ContainsKey(i))
										{
												var collection = lineSegments[i];

												lineSegments[i + delta] = collection;

												lineSegments.Remove(i);
										}
								}
						}
				}

				public bool ReplaceCurrent(string replacement)
				{
						if (!HasCurrentMatch)
						{
								return false;
						}

						// Captured before the edit, so the rebuild targets the row where the match
						// began.
						var index = pageCursor.Start.Row;

						// Markup is kept unless the search ran on raw text.
						if (ReplaceRange(pageCursor.Start, pageCursor.End, replacement, !Flag))
						{
								RebuildMatches(index);
								return true;
						}
						return false;
				}

				public int ReplaceAll(string replacement)
				{
						if (!IsLocked)
						{
								return 0;
						}

						// The whole batch is wrapped in one undo group opened here and closed
						// after the loop.
						CellText.BeginUndo(Geometry, DecodeString("", "#UE\u00A0¥ä"), false);

						MoveCursor(CursorTarget.DocumentStart, false, false);

						var __count__ = 0;

						var limit = CellText.StartOf(CellText.IdOf(Geometry.Start));

						while (true)
						{
								if (!HasCurrentMatch)
								{
										FindMatch(SearchDirection.Forward);
								}

								// FindMatch wraps around, so a match found before limit means the
								// sheet has been passed through and the loop must stop.
								if (!HasCurrentMatch || pageCursor.Start < limit)
								{
										break;
								}

								ReplaceCurrent(replacement);
								__count__++;

								// The next search starts after the inserted text, so a replacement
								// that itself contains the pattern is not matched again.
								limit = Geometry.End;

								MoveCursor(limit, false, false);
						}

						CellText.EndUndo(Geometry, DecodeString("\u0098´¨³\u0087\u008E\u0091ºofB}~TN\\i':%;*\u0016", "éÅ1é&§"));

						return __count__;
				}
				
				/// <summary>
				/// Without keepMarkup the range is replaced as is. Otherwise the text of markup
				/// start and end entries inside [start, end) is appended after the replacement so
				/// formatting tags in the span are kept. Always returns true.
				/// </summary>
				private bool ReplaceRange(CellAddress start, CellAddress end, string text, bool keepMarkup)
				{
						bool b;
						if (!keepMarkup)
						{
								ReplaceText(text, start, end, out b, false);
						}
						else
						{
								// The rows scanned for entries come from the page cursor, not from
								// the start and end arguments.
								var _sel_start_ = pageCursor.Start.Row;
								var _sel_end_ = pageCursor.End.Row;

								var _all_items_ = new List<SheetEntry>();

								for (int i = _sel_start_; i <= _sel_end_; i++)
								{
										foreach (var _row_ in Metrics.CellsOf(i, false))
										{
												foreach (var _cell_ in _row_)
												{
														_all_items_.AddRange(_cell_.Entries());
												}
										}
								}

								var _text_ = new StringBuilder();

								foreach (var _item_ in _all_items_)
								{
										if (_item_.Address < start)
										{
												continue;
										}

										// Entries are taken to be in address order, since the
										// first one at or past end stops the scan.
										if (_item_.Address >= end)
										{
												break;
										}

										if (_item_.IsMarkupStart || _item_.IsMarkupEnd)
										{
												_text_.Append(_item_.Text);
										}
								}

								BeginEdit(DecodeString("\u0093\u00AD¿º¼\u0087\u008E\u00A0\u0098oojAtPCf\\83", "±¶û]îì\u008E-;H"), false);

								ReplaceText(text + _text_.ToString(),
										start, end, out b, false);

								if (_text_.Length > 0)
								{
										// One row is refreshed per line of the replacement: "a\nb"
										// refreshes start.Row and start.Row + 1.
										for (int i = 0; i < text.Split(new char[]{'\n'}, StringSplitOptions.None).Length; i++)
										{
												CellText.RefreshRow(start.Row + i, Geometry);
										}
								}

								EndEdit(DecodeString("", "\u000F\u0005zb®ð¯"));
						}
						return true;
				}

				public void ClearSearch()
				{
						// The null pattern is what clears the search; the other flags are still
						// stored.
						SetSearch(null, false, true, true, false);
				}

				public int MatchCount => lineSegments.Values.Sum(item => item.Count);

				public bool IsLocked => ____x__x___x__x__x_xxxx_ != null;

				/// <summary>
				/// True only when the selection covers a stored span exactly: the span (4, 7) needs
				/// a selection from column 4 to column 8.
				/// </summary>
				public bool HasCurrentMatch
				{
						get
						{
								if (!IsLocked)
								{
										return false;
								}

								if (!lineSegments.ContainsKey(pageCursor.Start.Row))
								{
										return false;
								}

								foreach (var item in lineSegments[pageCursor.Start.Row])
								{
										if (item.Item1 == pageCursor.Start.Column && item.Item2 + 1 == pageCursor.End.Column)
										{
												return true;
										}
								}

								return false;
						}
				}

				private void RebuildMatches(List<Cell> cells, int row)
				{
						// Runs under syncRoot. Old spans are removed first, so a row never keeps
						// stale results when the search is off or the row is hidden.
						lock (syncRoot)
						{
								if (lineSegments.ContainsKey(row))
								{
										lineSegments.Remove(row);
								}

								if (!IsLocked)
								{
										return;
								}

								if (!CellText.IsVisible(CellText.IdOf(row)))
								{
										return;
								}

								var _text_ = BuildText(_x_x__xxx_x____xxx_____, cells, out var _absolute_index_map_);

								MatchCollection _matches_ = ____x__x___x__x__x_xxxx_.Matches(_text_);

								if (_matches_.Count > 0)
								{
										var _all_matches_this_byte_ = new List<Tuple<int, int>>();

										foreach (Match _match_ in _matches_)
										{
												// In whole-word mode only group 2, the word itself,
												// counts as the match.
												var _start_ = _xxxxx_xxx_xxx_xx___x__x ? _match_.Groups[2].Index : _match_.Index;
												var _match_length_ = _xxxxx_xxx_xxx_xx___x__x ? _match_.Groups[2].Length : _match_.Length;

												// Zero-length matches, which a regex like "a*"
												// produces, would select nothing and are skipped.
												if (_match_length_ == 0)
												{
														continue;
												}

												// In non-raw mode, string positions are turned into
												// real columns through the index map. The end is the
												// column of the last matched character, so in raw
												// mode a match at 3 of length 4 gives (3, 6).
												var _real_start_point_ = !_x_x__xxx_x____xxx_____ ? _absolute_index_map_[_start_] : _start_;
												var _real_end_point_ = !_x_x__xxx_x____xxx_____ ? _absolute_index_map_[_start_ + _match_length_ - 1] : _start_ + _match_length_ - 1;

												var _all_items_ = CellText.MergesOf(row).ToList();

												// A span is recorded once for each merge of the row
												// that fully contains it. Spans that fit in no merge
												// are dropped.
												foreach (var xthis in _all_items_)
												{
														if (_real_start_point_ >= xthis.From.Column &&
																_real_end_point_ <= xthis.To.Column)
														{
																_all_matches_this_byte_.Add(new Tuple<int, int>(_real_start_point_, _real_end_point_));
														}
												}
										}
										// Rows with regex matches get an entry even if the merge
										// filter left the list empty.
										lineSegments[row] = _all_matches_this_byte_;
								}
						}
				}

				/// <summary>
				/// Raw mode joins all entry text and sets indexMap to null. Otherwise only visible
				/// text is joined, and indexMap[k] holds the column of the k-th character: an entry
				/// at column 10 with text "ab" adds 10 and 11.
				/// </summary>
				private string BuildText(bool raw, List<Cell> cells, out List<int> indexMap)
				{
						var _all_ = new StringBuilder();

						indexMap = null;

						if (!raw)
						{
								indexMap = new List<int>();

								int _current_position = 0;

								foreach (var _v_ in cells)
								{
										foreach (var _b_ in _v_.Entries().ToList())
										{
												_current_position = _b_.Address.Column;

												if (_b_.IsMarkupStart || _b_.IsMarkupEnd || _b_.IsHidden || _b_.IsControl)
												{
														continue;
												}

												_all_.Append(_b_.Text);

												for (int x = 0; x < _b_.Text.Length; x++)
												{
														indexMap.Add(_current_position + x);
												}
										}
								}
								return _all_.ToString();
						}
						else
						{
								foreach (var _v_ in cells)
								{
										foreach (var _b_ in _v_.Entries().ToList())
										{
												_all_.Append(_b_.Text);
										}
								}
								return _all_.ToString();
						}
				}

				private void ShowRowHighlight(Guid rowId, float top, float bottom)
				{
						// Only areas with positive height are tracked.
						if (top < bottom)
						{
								var _visible_rect_ = new SKRect(LeftEdge, top, LeftEdge + _xx_x_______xx___x_xxx, bottom);

								HeaderPaint.Track(_visible_rect_, rowId);
						}
				}

				private void ShowColumnHighlight(ColumnSpec spec, int scale, float top, float bottom)
				{
						if (top < bottom)
						{
								// The horizontal padding grows with scale, and the rectangle is
								// shrunk by it on both sides before the inset is applied.
								var padding = ScaledWidth * Dimensions.ColumnPadding * scale;

								var _visible_rect_ =
										new SKRect(cachedIndex + LeftEdge + padding,
														top, cachedIndex + LeftEdge + _x_xx_xxx_xxx_x___x_xx - padding, bottom);

								_visible_rect_.Inflate(Dimensions.HighlightInsetX, Dimensions.HighlightInsetY);

								HeaderPaint.Track(_visible_rect_, spec);
						}
				}

				/// <summary>
				/// Hit-tests the point and stores the result. In one mode the result becomes a
				/// selection object, or for a folded active row the cell under the point. Otherwise
				/// the selection is cleared, the cursor collapses at the hit and dragging is turned
				/// on.
				/// </summary>
				public void PointerDown(float x, float y)
				{
						__x_x___x_x___xx_x_xx_ = measurer.HitTest(x, y, false, out var _entry_, out var _inside_, out var _trailing_);

						if (_____xx_xx_x_x_xx_x_)
						{
								if (CellText.IsFolded(Geometry.Active.Row, true))
								{
										var _id_ = CellText.IdOf(Geometry.Active);
										SetSelection(CellAt(_id_, x, y), null);
										return;
								}

								SetSelection(Organizer.Locate(__x_x___x_x___xx_x_xx_, Alignment.Nearest, IsActive, false, false, false), null);
								return;
						}

						SetSelection(null, null);
						ClearSelection();
						var _cursor_ = pageCursor;
						CellAddress point;
						pageCursor.Head = point = pageCursor.Anchor = Organizer.Locate(__x_x___x_x___xx_x_xx_, Alignment.Nearest, IsActive, false, false, false);
						_cursor_.Origin = point;
						ScrollToCursor(false, true);
						renderStyle.IsDragging = true;
				}

				/// <summary>
				/// When presenting, returns whenEditing while editing and whenIdle otherwise.
				/// Outside presentation the result is inverted: idle with whenIdle true gives
				/// false.
				/// </summary>
				private bool ShouldShow(bool whenIdle, bool whenEditing)
				{
						if (DisplaySettings.IsPresenting || (View.IsEditing ? whenEditing : whenIdle))
						{
								if (DisplaySettings.IsPresenting)
								{
										if (!View.IsEditing)
										{
												return whenIdle;
										}
										return whenEditing;
								}
								return false;
						}
						return true;
				}

				public void ShowOverlay(SKImage image, SKRect target, SKRect source, float duration)
				{
						// The old image is disposed unless the same instance is passed in again,
						// and the new image is then held by this object.
						if (__x_xx_x___xx__x__xxx != null && __x_xx_x___xx__x__xxx != image)
						{
								__x_xx_x___xx__x__xxx.Dispose();
						}

						__x_xx_x___xx__x__xxx = image;
						_x__xxx___x_x_x__xxx__x = DateTime.UtcNow;
						// SheetBounds stores the time the overlay should end, duration seconds
						// after the start time recorded above.
						SheetBounds = DateTime.UtcNow + TimeSpan.FromSeconds(duration);
						HighlightRect = target;
						___xx_xxx_xx_xxxxxxx_x_x = target;
						_x__x__xxxxxx_x_xx___xx_ = source;
				}
		}
}
