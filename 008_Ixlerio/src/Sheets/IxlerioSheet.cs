/*
 * Applies edits to the current cell or, when the selection spans several cells, to every cell in
 * it: clearing the back color, formula or comment, resetting cells, and setting a value type. Each
 * edit calls PrepareEdit first, then either calls SetCell on CurrentCell directly or goes through
 * FillRange. FillRange re-evaluates each non-empty cell through FormulaEvaluator, hands the
 * evaluator's organizer to a filler callback, and writes the formatted result back. The class can
 * also flatten the selection into text and move name cells on a sheet.
 */
using System;
using System.Text;
using SkiaSharp;
using Ixlerio.Model;

namespace Ixlerio.Sheets {
	public partial class IxlerioSheet: IIxlerioSheet, IDisposable {

		public void ClearBackColor() {
			// The single-cell path passes SKColor.Empty as the tenth SetCell argument and null for
			// every other argument.
			PrepareEdit(false);
			if (IsRange(CurrentCell)) {
				// 对区域的清空
				FillRange(null, (organizer, _) => {
					organizer.Cells.SetCell(organizer.ActiveCell, null, null, null, null, null, null, null, null, SKColor.Empty, null);
				});
				return;
			}
			Organizer.Cells.SetCell(CurrentCell, null, null, null, null, null, null, null, null, SKColor.Empty, null);
		}

		/// <summary>
		/// This method passes an empty string as the seventh SetCell argument. ClearComment passes
		/// it as the eighth.
		/// </summary>
		public void ClearFormula() {
			PrepareEdit(false);
			if (IsRange(CurrentCell)) {
				// 对区域的清空
				FillRange(null, (organizer, _) => {
					organizer.Cells.SetCell(organizer.ActiveCell, null, null, null, null, null, "", null, null, null, null);
				});
				return;
			}
			Organizer.Cells.SetCell(CurrentCell, null, null, null, null, null, "", null, null, null, null);
		}

		public void ClearComment() {
			PrepareEdit(false);
			if (IsRange(CurrentCell)) {
				// 对区域的清空
				FillRange(null, (organizer, _) => {
					organizer.Cells.SetCell(organizer.ActiveCell, null, null, null, null, null, null, "", null, null, null);
				});
				return;
			}
			Organizer.Cells.SetCell(CurrentCell, null, null, null, null, null, null, "", null, null, null);
		}

		/// <summary>
		/// 按标志填充以下连续的单元格。
		/// </summary>
		/// <param name="valueType"></param>
		void FillValueType(CellValueType valueType) {
			// PrepareEdit receives true only for the Formula and Expression value types.
			PrepareEdit(valueType == CellValueType.Formula || valueType == CellValueType.Expression);
			if (IsRange(CurrentCell)) {
				// For a range the value type goes through FillRange, which also computes the flag
				// passed to SetCell's last argument.
				FillRange(valueType, (organizer, flag) => {
					organizer.Cells.SetCell(organizer.ActiveCell, valueType, null, null, null, null, null, null, null, null, flag);
				});
				return;
			}

			BeginUndo(DecodeString("\u000C$+\u000E\u00106\u0018\u000CèíçîÈÆÈ", "*BGnJZwi|"), false);
			// When the cell is unlocked and AutoSelect is on, the selection first extends downward
			// to FindFillEnd. After SetCell it collapses to the old RangeEnd, so the user is left
			// with a single cell.
			if (!CurrentCell.IsLocked && Organizer.AutoSelect) {
				var start = CurrentCell.Position;
				var end = FindFillEnd(FillDirection.Down, out _, out _, false);
				Organizer.Select(start, end, false);
				Organizer.Cells.SetCell(CurrentCell, valueType, null, null, null, null, null, null, null, null, null);
				Organizer.Select(CurrentCell.RangeEnd, CurrentCell.RangeEnd, false);
			}
			else {

				Organizer.Cells.SetCell(CurrentCell, valueType, null, null, null, null, null, null, null, null, null);
			}
			EndUndo(DecodeString("ÉÿæñÝíÝË\u00AD¦º¡µ\u008D\u008D", "X²\u000Br\u00187_\u008E1¿×"));
			// Only the single-cell path reaches this line, because the range path returns before
			// the undo block.
			_editState.IsDirty = true;
		}

		void FillRange(CellValueType? valueType, Action<IIxlerioOrganizer, bool?> filler) {
			// Columns are read from minCol - 1 up to maxCol - 1, while rows keep their bounds. For
			// example, bounds with columns 2..4 read data columns 1, 2 and 3.
			Organizer.GetBounds(CurrentCell.Position, CurrentCell.RangeEnd, out var minCol, out var minRow, out var maxCol, out var maxRow);
			var sheetIndex = CurrentCell.Position.SheetIndex;
			SheetData.Use(Organizer, _sheetSource, sheetIndex, (data) => {
				// The flag stays null when no value type is given or no cell qualifies. Otherwise
				// it holds the last evaluated answer, or the first false.
				bool? flag = null;
				if (valueType != null) {
					for (int col = minCol - 1; col < maxCol; col++) {
						for (int row = minRow; row <= maxRow; row++) {
							var content = FormulaText.Normalize(data.GetContent(col, row), null);
							if (!string.IsNullOrEmpty(content) && content != FormulaSymbols.EqualSign && content != FormulaSymbols.Bracket) {
								content = content.Replace(FormulaSymbols.EqualSign, "");
								content = content.Replace(FormulaSymbols.Bracket, "");
								FormulaEvaluator.Evaluate(content, false, (organizer) => {
									var references = organizer.Cells.GetReferences(organizer.Cells.ParseFormula(organizer.ActiveCell, false, false, false), !organizer.ActiveCell.IsLocked);
									var valueTypes = organizer.Cells.GetValueTypes(references, organizer.ActiveCell, null);
									// A value type that is missing from the returned map counts as
									// false.
									flag = valueTypes.ContainsKey(valueType.Value) ? valueTypes[valueType.Value] : false;
								});
								// This break only leaves the row loop, so the same check is
								// repeated after it to leave the column loop as well.
								if (flag.HasValue && !flag.Value) {
									break;
								}
							}
						}
						if (flag.HasValue && !flag.Value) {
							break;
						}
					}
				}

				for (int col = minCol - 1; col < maxCol; col++) {
					for (int row = minRow; row <= maxRow; row++) {
						//获取公式
						var tu = data.GetContent(col, row);
						// Cells that are empty or hold only a bare equal sign or bracket symbol
						// are skipped in both passes.
						if (!string.IsNullOrEmpty(tu) && tu != FormulaSymbols.EqualSign && tu != FormulaSymbols.Bracket) {
							var hasEqualSign = tu.Contains(FormulaSymbols.EqualSign);
							// Every equal sign in the text is removed and a single one is put at
							// the front. Brackets are treated the same way at the end. For
							// example, text with the equal sign at its end comes out with it at
							// the start.
							if (hasEqualSign) {
								//移除等号
								tu = tu.Replace(FormulaSymbols.EqualSign, "");
								//在开头添加等号
								tu = tu.Insert(0, FormulaSymbols.EqualSign);
							}
							var hasBracket = tu.Contains(FormulaSymbols.Bracket);
							if (hasBracket) {
								//移除括号
								tu = tu.Replace(FormulaSymbols.Bracket, "");
								//在结尾添加括号
								tu = tu.Insert(tu.Length, FormulaSymbols.Bracket);
							}
							//转换公式
							tu = FormulaText.Normalize(tu, null);
							//计算
							FormulaEvaluator.Evaluate(tu, hasEqualSign | hasBracket, (organizer) => {
								// The filler runs once per qualifying cell, and every cell
								// receives the same flag from the first pass.
								filler(organizer, flag);

								//若已去掉运算符，则尝试恢复
								var result = organizer.Calculator.Format(organizer.Calculator.Result).Replace(DecodeString("á", ""), FormulaText.OperatorSign);
								// The symbols moved before evaluation are put back around the
								// formatted result before it is stored.
								if (hasEqualSign) {
									result = result.Insert(0, FormulaSymbols.EqualSign);
								}
								if (hasBracket) {
									result = result.Insert(result.Length, FormulaSymbols.Bracket);
								}

								data.SetContent(col, row, result);
							});
						}
					}
				}
			});
		}

		public void SetValueType(CellValueType valueType) {
			FillValueType(valueType);
		}

		public void ResetCells() {
			PrepareEdit(false);
			if (IsRange(CurrentCell)) {
				// 对区域的清除（初始化）
				FillRange(null, (organizer, _) => {
					organizer.Cells.SetCell(organizer.ActiveCell, CellValueType.General, CellFontWeight.Normal, CellAlignment.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty, null);
				});
				return;
			}
			Organizer.Cells.SetCell(CurrentCell, CellValueType.General, CellFontWeight.Normal, CellAlignment.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty, null);
		}

		public bool IsRange(SheetCell cell) {
			// A cell counts as a range when the selection from its position to its RangeEnd covers
			// more than one cell.
			return _selection.IsMultiCell(cell.Position, cell.RangeEnd);
		}

		internal string GetRangeText() {
			var builder = new StringBuilder();
			builder.Append(DecodeString("¦", ""));
			// A SheetData is built directly here instead of through SheetData.Use.
			var data = new SheetData(CurrentCell.Position.SheetIndex, Organizer, GetSheetSource(CurrentCell.Position.SheetIndex), false);
			Organizer.GetBounds(CurrentCell.Position, CurrentCell.RangeEnd, out var minCol, out var minRow, out var maxCol, out var maxRow);
			for (var row = minRow; row <= maxRow; row++) {
				// The row separator is written between rows, not before the first one. Each cell's
				// content is followed by its own separator string.
				if (row != minRow) {
					builder.Append(DecodeString("Ý¢", ""));
				}
				for (var col = minCol - 1; col < maxCol; col++) {
					builder.Append(data.GetContent(col, row) + DecodeString("\u0015", "z÷(Î®\u0006¥oèãà\u0094Yl"));
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// 移动当前名称单元格
		/// </summary>
		internal void MoveNameCell(CellPosition position, int x, int y) {
			// Only the position's SheetIndex is used, to pick the sheet. The x and y offsets go
			// unchanged to SheetData.MoveNameCell.
			SheetData.Use(Organizer, _sheetSource, position.SheetIndex, (data) => {
				data.MoveNameCell(x, y);
			});
		}

		/// <summary>
		/// 移动当前名称单元格
		/// </summary>
		internal void ShiftNameCell(CellPosition position, int x, int y) {
			// This mirrors MoveNameCell but calls SheetData.ShiftNameCell.
			SheetData.Use(Organizer, _sheetSource, position.SheetIndex, (data) => {
				data.ShiftNameCell(x, y);
			});
		}
	}
}
