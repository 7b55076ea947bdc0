/*
 * Lays out and paints the visible rows of a sheet inside a canvas rectangle, optionally paginated,
 * and reports which rows it covered and where drawing stopped. The main method walks rows from the
 * one at the canvas top, measures each row's edges and stacks them downward. It places their
 * entries through the renderer and grid painter, and flushes bands and row groups as their keys
 * change. Bound rows also get styled header cells and connector handles. Everything runs under the
 * CellText lock, and a layout that ends on an open kind can be redone with an earlier row limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SkiaSharp;

using Ixlerio.Caching;

using WelreLio.Abstractions.Loggers;

namespace Ixlerio.Sheets {
	public partial class SheetRenderer : IIxlerioSheet, IDisposable {
		/// <summary>
		/// Returns the Y where layout stopped; _startRowIndex and _end give the first and last rows
		/// covered. _segmentEnd caps the loop at that row, and -1 means no cap. A retry calls this
		/// method again with a smaller cap.
		/// </summary>
		private float LayoutLines(SKRect _canvasRect, bool _paginate, bool _keepSegmentsTogether, bool _allowRetry, out int _startRowIndex, out int _end, out bool? _hasNextRow, int _segmentEnd) {
			// The lock stays held across the recursive retry; C# Monitor locks are reentrant, so
			// that call does not deadlock.
			lock (CellText.SyncRoot) {
				// Before the sheet is ready nothing is drawn: the range is empty, the top is
				// returned and another row is reported as pending.
				if (!IsReady) {
					_startRowIndex = 0;
					_end = 0;
					_hasNextRow = true;

					return _canvasRect.Top;
				}

				// Only unpaginated layout reserves a page margin above the first row. The lookup
				// is shifted up by that margin, then the margin is taken off the returned height,
				// so rows start that far below the canvas top.
				float _extraHeightAtStart = !_paginate ? Dimensions.PageMargin : 0f;

				float _sheetHeight;
				_startRowIndex = Metrics.FindRow(_canvasRect.Top - LineHeight - _extraHeightAtStart, out _sheetHeight, true);
				int _rowIndex = _startRowIndex;

				_sheetHeight -= _extraHeightAtStart;

				float _rowY = _canvasRect.Top + _sheetHeight;

				// Renderer and header painter state is cleared on every pass, so placements from
				// an earlier layout do not carry over.
				renderer.Reset();
				HeaderPaint.Reset();

				// A band is a vertical run of lines sharing kind and level. It is only painted
				// when the run ends: when a line changes kind or level, and once more after the
				// loop.
				ColumnSpec _bandKind = ColumnSpec.Normal;
				int _bandLevel = 0;
				float _bandTop = _rowY;

				Guid _lastRowGroupKey = CellText.GetRowGroupKey(_rowIndex);
				float _rowGroupInitialY = _canvasRect.Top;

				// Paginated pages stop FooterRowCount short of the bottom; unpaginated ones may
				// run one margin past it. Example: Bottom 800 and FooterRowCount 2 give a limit of
				// 798, while Bottom 800 and a margin of 10 give 810.
				float _bottomOffset = _paginate ? -FooterRowCount : _extraHeightAtStart;
				float _maximumY = _canvasRect.Bottom + _bottomOffset;

				bool _wasOverflow = false;
				ColumnSpec _lastKind = ColumnSpec.Unknown;
				// Last row that drew a non-continuation edge of a closing kind; -1 until one is
				// seen. The retry uses it as a restart point.
				int _lastBreakRowIndex = -1;

				GridPaint.Clear();
				GridPaint.SetHorizontalBounds(_canvasRect);
				GridPaint.SetVerticalBounds(_canvasRect);

				bool _reachedFooter = false;
				float _rowBottom;

				// Stops at the Y limit, at the last row, at the segment cap, on overflow or on a
				// footer edge. Each iteration moves _rowY to the bottom of the row just laid out.
				for (; _rowY < _maximumY && _rowIndex < CellText.RowCount && _rowIndex != _segmentEnd && !_wasOverflow && !_reachedFooter; _rowY = _rowBottom, _rowIndex++) {
					GridPaint.BeginRow(_rowIndex);

					int _stopColumnIndex = -1;

					// Counts how many leading segments of a multi-segment line fit above the
					// limit. If only one fits, the row is left for the next page. If all but one
					// fit, rows with under four segments are also deferred. With four or more, the
					// row is drawn up to the last segment. Example: 3 segments with 2 fitting
					// stops the loop, while 5 with 4 fitting sets _stopColumnIndex to 4. Any other
					// shortfall, even none fitting, is drawn normally.
					if (_keepSegmentsTogether) {
						LineBox _line = Metrics.GetLine(_rowIndex);
						int _segmentCount = _line.SegmentCount;

						if (_segmentCount > 1) {
							float _segmentsBottom = _rowY;
							int _fittingSegments = 0;

							for (int _segmentIndex = 0; _segmentIndex < _segmentCount; _segmentIndex++) {
								_segmentsBottom += _line.GetSegmentHeight(_segmentIndex);

								if (_segmentsBottom > _maximumY) {
									break;
								}

								_fittingSegments = _segmentIndex + 1;
							}

							if (_fittingSegments < _segmentCount) {
								if (_fittingSegments == 1) {
									break;
								}

								if (_fittingSegments == _segmentCount - 1) {
									if (_segmentCount < 4) {
										break;
									}

									_stopColumnIndex = _segmentCount - 1;
								}
							}
						}
					}

					// Copies each tracker row into a plain list so the lines can be indexed and
					// flattened below.
					List<CellRow<ColumnEdge>> _trackerRows = Metrics.GetColumns(_rowIndex, false);

					var _orderedRows = new List<List<ColumnEdge>>();

					foreach (CellRow<ColumnEdge> _trackerRow in _trackerRows) {
						var _orderedRow = new List<ColumnEdge>();

						foreach (ColumnEdge _edge in _trackerRow) {
							_orderedRow.Add(_edge);
						}

						_orderedRows.Add(_orderedRow);
					}

					_rowBottom = _rowY;

					// In locked mode every edge of the row, across all its lines, goes to
					// PrepareEdges in one call before any measuring.
					if (IsLocked) {
						var _joinedEdges = new List<ColumnEdge>();

						foreach (List<ColumnEdge> _orderedRow in _orderedRows) {
							foreach (ColumnEdge _edge in _orderedRow) {
								_joinedEdges.Add(_edge);
							}
						}

						PrepareEdges(_joinedEdges, _rowIndex);
					}

					Guid _rowGroupKey = CellText.GetRowGroupKey(_rowIndex);

					// A change of group key paints the previous group from where it started to
					// this row's top. Rows without lines never close a group.
					if (_rowGroupKey != _lastRowGroupKey && _orderedRows.Count > 0) {
						DrawRowGroup(_lastRowGroupKey, _rowGroupInitialY, _rowY);
						_lastRowGroupKey = _rowGroupKey;
						_rowGroupInitialY = _rowY;
					}

					bool _encounteredSegmentEdge = false;

					for (int _lineIndex = 0; _lineIndex < _orderedRows.Count; _lineIndex++) {
						List<ColumnEdge> _edges = _orderedRows[_lineIndex];

						// Each line starts again at the row top, and its edges stack downward
						// within it.
						float _newRowY = _rowY;

						// Only edges whose range contains the cursor position are attached to the
						// layout context or bound to actions, and only on the cursor's row.
						if (pageCursor.Active.Row == _rowIndex) {
							if (IsJustified && layoutContext != null) {
								foreach (ColumnEdge _edge in _edges) {
									if (_edge.Start <= pageCursor.Active && _edge.End >= pageCursor.Active) {
										_edge.Attach(layoutContext, pageCursor);
									}
								}
							}

							if (Actions != null && CellText.IsEditable(_rowIndex)) {
								foreach (ColumnEdge _edge in _edges) {
									if (_edge.Start <= pageCursor.Active && _edge.End >= pageCursor.Active) {
										_edge.BindActions(Actions, pageCursor, true);
									}
								}
							}
						}

						// The line's first edge decides its band.
						ColumnSpec _kind = _edges[0].Kind;
						int _level = _edges[0].Level;

						if (_kind != _bandKind || _bandLevel != _level) {
							DrawBand(_bandKind, _bandLevel, _bandTop, _newRowY);
							_bandKind = _kind;
							_bandLevel = _level;
							_bandTop = _newRowY;
						}

						for (int _colIndex = 0; _colIndex < _edges.Count; _colIndex++) {
							if (_colIndex == _stopColumnIndex) {
								_encounteredSegmentEdge = true;

								break;
							}

							ColumnEdge _edge = _edges[_colIndex];

							// Paginated layout sets the cached height to the canvas height before
							// measuring.
							if (_paginate) {
								_edge.CachedHeight = (int)_canvasRect.Height;
							}

							float _edgeHeight = _edge.Measure(CellText);

							_newRowY += _edgeHeight;

							bool _skipDrawing = false;

							if (_paginate) {
								// An edge that would cross the limit is not counted. Its height is
								// removed and the whole layout ends, with the overflow flag also
								// shaping the binding cells below.
								if (_newRowY > _maximumY) {
									_newRowY -= _edgeHeight;

									_wasOverflow = true;
									break;
								}

								// Edges that start above the canvas top still add their height but
								// are not drawn. A footer edge ends layout and pushes _rowY down
								// by its height.
								if (_newRowY - _edgeHeight < _canvasRect.Top) {
									_skipDrawing = true;
								} else if (_edge.IsFooter) {
									_reachedFooter = true;
									_skipDrawing = true;
									_rowY += _edgeHeight;
								}
							}

							if (!_skipDrawing) {
								// Continuation edges leave the last kind and break row as they
								// are, so only an edge's first piece decides whether layout ended
								// inside an open kind.
								if (!_edge.IsContinuation) {
									_lastKind = _edge.Kind;

									if (!IsOpenKind(_edge.Kind)) {
										_lastBreakRowIndex = _rowIndex;
									}
								}

								// Entries run left to right: each one starts where the previous
								// placement's width ended and receives that placement. Y is the
								// edge's bottom, minus its content height, plus its indent.
								float _entryX = measurer.GetLeft(_edge, true);
								float _indent = _edge.GetIndent(Organizer.Settings);

								GridState.Placement _previousPlacement = null;

								foreach (SheetEntry _entry in _edge.GetEntries().ToList()) {
									float _entryY = _newRowY - _edge.ContentHeight + _indent;
									GridState.Placement _placement = renderer.Place(_entry, _entryX, _entryY, _edge, _previousPlacement);
									GridPaint.AddEntry(_entry, _placement.IsVisible, Geometry);

									_entryX += _placement.Width;

									_previousPlacement = _placement;
								}

								bool _isSelected = Organizer.IsRowSelected(_edge.Start.Row);

								// The marker is shown for selected rows, or for marked rows while
								// the sheet is overflowing.
								if (_edge.HasMarker) {
									if (_isSelected || (IsOverflowing && CellText.IsMarked(_edge.Start.Row))) {
										SKRect _markerRect = GetMarkerRect(_edge.Start.Row);
										GridPaint.DrawMarker(_edge.Start.Row, _markerRect, _isSelected);
									}
								}
							}
						}

						if (_reachedFooter) {
							break;
						}

						// The row's bottom is its tallest line. Example: one line with edges of 10
						// and 12 and another of 30 give a row bottom of _rowY + 30.
						_rowBottom = Math.Max(_newRowY, _rowBottom);
					}

					if (_reachedFooter) {
						break;
					}

					// Bound rows paint header cells for the inner column indexes only. The first
					// and last are skipped, but their widths still advance X. Cells start MaxLines
					// to the left of the first edge.
					if (CellText.HasBinding(_rowIndex) && _orderedRows.Count > 0) {
						CellBinding _binding = Metrics.GetBinding(_rowIndex);

						if (_binding != null) {
							BindingStyle _style = _binding.GetStyle();

							float _bindingLeft = measurer.GetLeft(_orderedRows[0][0], false) - MaxLines;
							float _columnX = _bindingLeft;

							for (int _columnIndex = 0; _columnIndex < _orderedRows.Count; _columnIndex++) {
								float _columnWidth = _binding.GetColumnWidth(_columnIndex);

								if (_columnIndex != 0 && _columnIndex != _orderedRows.Count - 1) {
									SKRect _cellRect = new SKRect(_columnX, _rowY, _columnX + _columnWidth, _rowBottom);

									// Later checks override earlier ones: the header row beats
									// first-column styling, which beats alternate fill. Example:
									// at FirstRow + 2, column 1 takes FirstColumnFill even when
									// AlternateFill is set, because the offset is even and column
									// 1 is checked later.
									SKColor? _fill = _style.Fill;
									SKColor? _textColor = _style.TextColor;

									if ((_rowIndex - _binding.FirstRow) % 2 == 0 && _style.AlternateFill.HasValue) {
										_fill = _style.AlternateFill;
									}

									if (_columnIndex == 1 && _style.FirstColumnFill.HasValue) {
										_fill = _style.FirstColumnFill;
									}

									if (_columnIndex == 1 && _style.FirstColumnTextColor.HasValue) {
										_textColor = _style.FirstColumnTextColor;
									}

									if (_rowIndex == _binding.FirstRow && _style.HeaderFill.HasValue) {
										_fill = _style.HeaderFill;
									}

									if (_rowIndex == _binding.FirstRow && _style.HeaderTextColor.HasValue) {
										_textColor = _style.HeaderTextColor;
									}

									// The last flag is true when layout overflowed or stopped at a
									// segment edge.
									HeaderPaint.DrawCell(_cellRect, _binding.GetLabel(_rowIndex), _columnIndex, CellText.IsRowVisible(_rowIndex, true), _wasOverflow || _encounteredSegmentEdge, _fill, _textColor);
								}

								_columnX += _columnWidth;
							}

							// Connectors are only drawn while not scrolling and when the binding's
							// first row is expanded. Their targets are break positions in the row
							// text.
							if (!scroller.IsScrolling && Organizer.IsExpanded(_binding.FirstRow)) {
								_columnX = _bindingLeft;

								List<int> _breaks = FormulaText.GetBreaks(CellText.GetText(_rowIndex), false).ToList();

								for (int _columnIndex = 0; _columnIndex < _binding.ColumnCount; _columnIndex++) {
									float _columnWidth = _binding.GetColumnWidth(_columnIndex);

									// The key names the column, the row offset within the binding
									// and the binding's first row. A connector shows as hovered
									// when currentLine matches key and kind, or always under
									// ShowAllConnectors.
									var _connectorKey = new ConnectorKey(_columnIndex, _rowIndex - _binding.FirstRow, _binding.FirstRow);

									bool _isLastRow = _rowIndex == _binding.LastRow;
									bool _isLastColumn = _columnIndex == _binding.ColumnCount - 1;

									float _connectorGap = 5f;
									float _lineHeight = CreateLine(_rowIndex).Height;

									CellAddress _target;

									// The top connector sits above column 0 of the binding's first
									// row only.
									if (_columnIndex == 0 && _rowIndex == _binding.FirstRow) {
										_target = new CellAddress(_rowIndex, 0);

										bool _isHovered = currentLine != null && currentLine.Key == _connectorKey && currentLine.Kind == ConnectorKind.Top;

										float _connectorX = _columnX - _connectorGap / 2f;
										float _connectorY = _rowY - _connectorGap * 2f;

										GridPaint.DrawConnector(_connectorX, _connectorY, _connectorKey, _target, true, _isHovered || DebugOptions.ShowAllConnectors, ConnectorKind.Top);
									}

									// Inner columns get a between connector at their right edge.
									if (_columnIndex > 0 && _columnIndex < _binding.ColumnCount - 1) {
										_target = new CellAddress(_rowIndex, 0);

										bool _isHovered = currentLine != null && currentLine.Key == _connectorKey && currentLine.Kind == ConnectorKind.Between;

										GridPaint.DrawConnector(_columnX + _columnWidth, _rowY, _connectorKey, _target, true, _isHovered || DebugOptions.ShowAllConnectors, ConnectorKind.Between);
									}

									// Column 0 on every row gets an outgoing side connector to the
									// break after its column, which needs at least two breaks.
									// Non-last columns of the first row get an incoming one from
									// FindConnectorTarget. Empty targets are not drawn.
									if (_columnIndex == 0 || (_rowIndex == _binding.FirstRow && !_isLastColumn)) {
										bool _isIncoming = _columnIndex != 0;

										float _connectorX;
										float _connectorY;

										if (_isIncoming) {
											_connectorX = _columnX + _columnWidth / 2f;
											_connectorY = _rowY - _connectorGap * 2f;
											_target = FindConnectorTarget(_connectorKey.Column, _rowIndex, _binding, false);
										} else {
											_connectorX = _columnX - _connectorGap / 2f;
											_connectorY = _rowY + _lineHeight / 2f;
											_target = new CellAddress(_rowIndex, _breaks[_connectorKey.Column + 1]);
										}

										if (_target != CellAddress.Empty) {
											bool _isHovered = currentLine != null && currentLine.Key == _connectorKey && currentLine.Kind == ConnectorKind.Side;

											GridPaint.DrawConnector(_connectorX, _connectorY, _connectorKey, _target, _isIncoming, _isHovered || DebugOptions.ShowAllConnectors, ConnectorKind.Side);
										}
									} else {
										// The remaining cases are non-zero columns below the first
										// row, plus the last column of the first row. These get
										// bottom connectors.
										bool _isHovered = currentLine != null && currentLine.Key == _connectorKey && currentLine.Kind == ConnectorKind.Bottom;

										if (_isLastColumn) {
											float _connectorX = _columnX + _connectorGap * 2f;

											// The last column targets the second-to-last break.
											_target = new CellAddress(_rowIndex, _breaks[_breaks.Count - 2]);

											GridPaint.DrawConnector(_connectorX, _rowY, _connectorKey, _target, false, _isHovered || DebugOptions.ShowAllConnectors, ConnectorKind.Bottom);

											if (_isLastRow) {
												_connectorKey = new ConnectorKey(_connectorKey.Column, _connectorKey.Row + 1, _binding.FirstRow);

												_isHovered = currentLine != null && currentLine.Key == _connectorKey;

												float _connectorY = _rowY + _lineHeight;
												int _nextRowIndex = _rowIndex + 1;

												// After the binding's last row, if the next row is
												// hidden, one connector goes to that row's start. A
												// second goes from the previous column to the last
												// non-zero break of the first row whose column count
												// matches.
												if (!CellText.IsRowVisible(_nextRowIndex, false)) {
													_target = new CellAddress(_nextRowIndex, 0);

													GridPaint.DrawConnector(_connectorX, _connectorY, _connectorKey, _target, false, _isHovered, ConnectorKind.Bottom);

													_connectorKey = new ConnectorKey(_connectorKey.Column - 1, _connectorKey.Row, _binding.FirstRow);

													_isHovered = currentLine != null && currentLine.Key == _connectorKey;

													_connectorY = _rowY + _lineHeight + _connectorGap * 2f;

													int _fittingRowIndex = FindFittingLine(_binding);

													if (_fittingRowIndex != -1) {
														int _lastBreak = FormulaText.GetBreaks(CellText.GetText(_fittingRowIndex), false).ToList().Last(_break => _break != 0);

														_target = new CellAddress(_fittingRowIndex, _lastBreak);

														GridPaint.DrawConnector(_columnX, _connectorY, _connectorKey, _target, true, _isHovered, ConnectorKind.Bottom);
													}
												}
											}
										} else if (_isLastRow) {
											// Non-last columns on the last row connect downward
											// only when FindConnectorTarget finds a target.
											float _connectorY = _rowY + _lineHeight + _connectorGap * 2f;

											_target = FindConnectorTarget(_connectorKey.Column, _rowIndex, _binding, true);

											if (_target != CellAddress.Empty) {
												GridPaint.DrawConnector(_columnX, _connectorY, _connectorKey, _target, true, _isHovered || DebugOptions.ShowAllConnectors, ConnectorKind.Bottom);
											}
										}
									}

									_columnX += _columnWidth;
								}
							}
						} else {
							// Logs a warning with the row index when a row reports a binding but
							// Metrics returns none.
							ILogger.Warn(LogMessage.Format(DecodeText("0íøáðÎÀ\u008EÁÝ¡¦´ø¶\u0088\u008B\u009BÛb~1tvHH\u0014", "7%¤|H") + $"{_rowIndex}"), 2353);
						}
					}
				}

				// Closes the open row group at the canvas bottom and the open band at where layout
				// stopped.
				DrawRowGroup(_lastRowGroupKey, _rowGroupInitialY, _canvasRect.Bottom);
				DrawBand(_bandKind, _bandLevel, _bandTop, _rowY);

				// _end is clamped to the last row and to the row before the cap. Example: the loop
				// ends at 40 with RowCount 40, giving 39; a cap of 35 makes it 34.
				_end = _rowIndex;
				_end = Math.Min(_end, CellText.RowCount - 1);

				if (_segmentEnd != -1) {
					_end = Math.Min(_end, _segmentEnd - 1);
				}

				// _hasNextRow is null when the last row has no line box. Otherwise it is true when
				// one more line of that height fits under the stop Y.
				LineBox _lastLine = Metrics.GetLine(_end);

				if (_lastLine == null) {
					_hasNextRow = null;
				} else {
					float _rowAfterY = _rowY + _lastLine.Height;

					_hasNextRow = _maximumY >= _rowAfterY;
				}

				// If the last drawn edge left an open kind, layout is redone with a cap one past
				// the last closing row. Example: last break at 12 gives a cap of 13, so rows end
				// at 12. With no break row it only logs and keeps this result.
				if (IsOpenKind(_lastKind) && _allowRetry) {
					if (_lastBreakRowIndex == -1) {
						ILogger.Info(LogMessage.Format(DecodeText("ZAI\tA\u001C384.:\u0008\u0019T\u0014ðùøöð\u0085ÄÖÛ¥\u00AD½ö¿\u0081\u0088\u0093\u008Crm/buAYW\u0019)4n;3C\u0004\u001E\n\u0012çá´øÍÇÄÒÐ±ì¼´Á\u009C\u0087\u009F\u008E%|r}D", "®\u0082Û\u000CÅ\u0099")), 2391);
					} else {
						int _retrySegmentEnd = _lastBreakRowIndex + 1;

						ILogger.Info(LogMessage.Format(DecodeText("}F^4,>#7\u000B\u000BS\u0015óøç÷ó\u0084Ã×Ø¤¢¼õ¾\u009AÊ\u0094\u0096dn`r<SKV]\u001F'9t7\r\u000E\u0019\u0014\u001Fé¬ÿóÏÍ\u008FØÈ©©·«À", "") + $"{_retrySegmentEnd}"), 2395);

						return LayoutLines(_canvasRect, _paginate, _keepSegmentsTogether, _allowRetry, out _startRowIndex, out _end, out _hasNextRow, _retrySegmentEnd);
					}
				}

				return _rowY;
			}
		}

		/// <summary>
		/// Returns the first row of the binding whose break count, minus one, equals ColumnCount,
		/// or -1 if none does. Example: ColumnCount 3 matches breaks [0, 4, 9, 15].
		/// </summary>
		private int FindFittingLine(CellBinding _binding) {
			for (int _rowIndex = _binding.FirstRow; _rowIndex <= _binding.LastRow; _rowIndex++) {
				if (FormulaText.GetBreaks(CellText.GetText(_rowIndex), false).Count() - 1 == _binding.ColumnCount) {
					return _rowIndex;
				}
			}

			return -1;
		}
	}
}
