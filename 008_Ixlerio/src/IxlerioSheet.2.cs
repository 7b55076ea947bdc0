/*
 * Inserts a query string at the sheet's cursor as one undoable edit and returns the position the
 * edit leaves behind. Read-only and locked cases return the current declaration without editing,
 * and two specific queries can move to a matching source's model instead of inserting. Otherwise
 * any selection is removed or merged, the text is inserted, and the undo group is committed before
 * the flow is refreshed. Afterwards the edit may be undone and retried one character shorter when
 * tables nest too deeply, then auto-indented and possibly replaced by a keyword from
 * FindDeclarationReplacement.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio
{
	public partial class IxlerioSheet : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// The out flags report whether the query text was altered and whether a requery is wanted.
		/// </summary>
		public IxlerioSheetLoadDeclaration LoadFromQuery(string query, out bool modifiedQuery, out bool requeryIfCurrent)
		{
			// Both flags start false, so every early return reports no change.
			modifiedQuery = false;
			requeryIfCurrent = false;
			if (_declaration.IsReadOnly)
			{
				if (StandardSelecting)
				{
					return _pageParseResult.CurrentDeclaration;
				}

				// countAll is true when the query equals either of two specific strings, and those
				// skip the RestoreSelect check below.
				var countAll = query == DecodeString("v", "\u008FÕÀUr\u0018ïã") || query == DecodeString("\u0002", "{AË\u007F9$ÐY*U\u0005¿");
				if (RestoreSelect && !countAll)
				{
					// All three checks read the text of the current declaration's category, and
					// any match keeps the read-only sheet where it is.
					var containsFrom = IxlerioSheetText.IsShowLabelsLine(_declaration.GetText(_pageParseResult.CurrentDeclaration.Category));
					var containsLeftJoin = IxlerioSheetText.IsLeftJoinLine(_declaration.GetText(_pageParseResult.CurrentDeclaration.Category));
					var containsIndex = IxlerioSheetText.IsIndexingLine(_declaration.GetText(_pageParseResult.CurrentDeclaration.Category));
					if (containsFrom || containsLeftJoin || containsIndex)
					{
						return _pageParseResult.CurrentDeclaration;
					}
				}
			}

			// CreatorFlow is captured before any edit so the nesting rollback can restore it.
			ResetStateBeforeIndexListing();
			var savedFlow = CreatorFlow;
			RaiseLoadFromQueryBegin();
			var decl = _pageParseResult.CursorDeclaration;
			var category = decl.Category;

			// For two specific queries inside a source whose model name matches the cursor, the
			// title moves to that model reference and the Return modifier runs in place of any
			// insert.
			if (query == DecodeString("\u0013", ",\u0003J¤A¬\u0007D") || query == DecodeString("å", "kkñ'\u0008\u0001"))
			{
				if (_declaration.ContainsSource(decl))
				{
					foreach (DataSource item in _declaration.GetValidSources(decl.Category))
					{
						if (item.HasModelName(decl))
						{
							var modelRef = item.ModelReference;
							ChangeTitle(modelRef);
							InvokeModifier(ModifierKey.Return, false, true);
							return _pageParseResult.CurrentDeclaration;
						}
					}
				}
			}

			// len is the select clause length minus the length of any common table expression
			// text; a 40-character clause with a 15-character expression gives 25.
			if (!_pageParseResult.HasAnchor && query != DecodeString("ø", "\u009DK\u008E~]MÉ1øÈb¼³") && query != DecodeString("^", "\r\u008AhT7W°Aæ\u0005") && _declaration.IsLoadable(category))
			{
				var selectClause = Organizer.Document.GetText(CreatorFlow.Declaration.Category);
				var len = selectClause.Length;
				var expression = IxlerioSheetText.ParseCommonTableExpressions(selectClause, out _, out _);
				if (expression != null)
				{
					len = selectClause.Length - expression.ToString().Length;
				}

				// At index 0 or index len, keyword emphasis over decl is cleared when the query
				// fails the start or end test, and at index 0 decl is also lengthened by one.
				if (decl.Index == 0)
				{
					if (!query.StartsWith(DecodeString("\u0086", "ñåÌVæ]¾Ú\u009A\u009FÙ·`÷\u0010Ö"), StringComparison.OrdinalIgnoreCase) || query.StartsWith(DecodeString("a8", "§?F\u0010VÔ"), StringComparison.OrdinalIgnoreCase))
					{
						ReplaceRangeSqlEmphasis(decl, SqlEmphasisKind.Keyword, null);
						decl = IxlerioSheetLoadDeclaration.AdjustLengthBy(decl, 1);
						modifiedQuery = true;
					}
				}
				else if (decl.Index == len)
				{
					if (!query.EndsWith(DecodeString("ß", ""), StringComparison.OrdinalIgnoreCase) || query.EndsWith(DecodeString("\u0096\u00AD", "Ó¿6\u0001$Ù\u0088îbÏEÌ\u0007"), StringComparison.OrdinalIgnoreCase))
					{
						ReplaceRangeSqlEmphasis(decl, SqlEmphasisKind.Keyword, null);
						modifiedQuery = true;
					}
				}
			}

			// A locked range stops the edit before any undo group is opened.
			if (_declaration.IsRangeLocked(_pageParseResult.CursorDeclaration, _pageParseResult.AnchorDeclaration, true, false))
			{
				return _pageParseResult.CurrentDeclaration;
			}

			BeginUndoGroup(DecodeString("s/;*$)0\u000E\n\rÒâþùýÀÃßßì£¡±¸\u0096\u0080\u009F\u0099", "¶\u0013\u0086éYèKí"), false);

			IxlerioSheetLoadDeclaration rangeStart;
			IxlerioSheetLoadDeclaration rangeEnd;
			// An explicit range wins, then cursor to anchor, else there is no selection.
			if (_pageParseResult.HasRange)
			{
				rangeStart = _pageParseResult.RangeStart;
				rangeEnd = _pageParseResult.RangeEnd;
			}
			else if (_pageParseResult.HasAnchor)
			{
				rangeStart = _pageParseResult.CursorDeclaration;
				rangeEnd = _pageParseResult.AnchorDeclaration;
			}
			else
			{
				rangeStart = null;
				rangeEnd = null;
			}

			IxlerioSheetLoadDeclaration activeDeclaration = null;
			var inserted = false;
			if (!_pageParseResult.HasRange && Organizer.HasFlow && _declaration.IsValid(Organizer.Flow.Declaration) && !_declaration.TryGetSharedSource(Organizer.Flow.Declaration, Organizer.Flow.EndDeclaration, out _))
			{
				if (rangeStart != null)
				{
					// A cursor-to-anchor selection is extracted first so the insert replaces it.
					var extracted = Organizer.Editor.ExtractText(Organizer.Flow, out var remainder, false, false, false);
					Organizer.Editor.Apply(Organizer, extracted, remainder, null, null, false);
				}

				if (query == DecodeString("\u0096", "MüuÜ\u001E³êôQçGx") || query == DecodeString("Ì", "[®\u000E©YÔÆ\u0099") || query == IxlerioSheetText.XOpenMarker || query == IxlerioSheetText.XCloseMarker)
				{
					if (_declaration.IsLoadable(Organizer.Flow.Declaration.Category) && !_declaration.SpansSources(Organizer.Flow.Declaration, Organizer.Flow.EndDeclaration))
					{
						activeDeclaration = _declaration.InsertText(decl, query, CreatorFlow, out _, out inserted, false);
					}
					else
					{
						// When the flow's category is not loadable or the flow spans sources, the
						// marker query is merged through the editor and the merged flow supplies
						// the position.
						var merged = Organizer.Editor.MergeText(query, Organizer.Flow, out var mergedFlow);
						Organizer.Editor.Apply(Organizer, merged, null, null, null, false);
						activeDeclaration = mergedFlow.ResultDeclaration;
					}
				}
				else
				{
					activeDeclaration = _declaration.InsertText(decl, query, CreatorFlow, out _, out inserted, false);
				}
			}
			else
			{
				if (rangeStart != null)
				{
					var flow = CreatorFlow;
					ChangeTitle(rangeStart);
					// decl is shifted by the deleted range so the insert lands at the same logical
					// spot.
					_declaration.DeleteRange(rangeStart, rangeEnd, flow, out _, false);
					decl = decl.AdjustForRange(rangeStart, rangeEnd);
				}

				activeDeclaration = _declaration.InsertText(decl, query, CreatorFlow, out _, out inserted, false);
			}

			// OR keeps an earlier emphasis change reported even when nothing was inserted.
			modifiedQuery |= inserted;
			activeDeclaration = Organizer.ApplyListMode(activeDeclaration, ListModeKind.Insert, RestoreSelect, false, false, false);
			ChangeTitle(activeDeclaration);
			_pageParseResult.IsModified = true;
			CommitUndoGroup(DecodeString("", "¹A)³ã\u0096\túsb\u007FæÉ"));
			_flowModifier.RequiresReload = true;
			UpdateFlow();

			if (Organizer.CheckNesting)
			{
				foreach (var group in GetNestedTables(0, false, -1))
				{
					// Any table nested deeper than one rolls back the changes, flow and
					// declaration, then retries without the last character, so "abc" becomes "ab",
					// then "a"; a one-character query returns decl.
					if (group.Depth > 1)
					{
						modifiedQuery = true;
						_declaration.ForEachChange(CreatorFlow, RevertFlow);
						_pageParseResult.RestoreFlow(savedFlow);
						_declaration.Undo();
						if (query.Length > 1)
						{
							return LoadFromQuery(query.Substring(0, query.Length - 1), out _, out _);
						}

						return decl;
					}
				}
			}

			if (IxlerioOptions.AutoIndent)
			{
				IndentFlow(CreatorFlow, false, true);
			}

			var declReplacementKeyword = FindDeclarationReplacement(query, CreatorFlow, out _, out requeryIfCurrent);
			if (declReplacementKeyword != null)
			{
				modifiedQuery = true;
				// requeryIfCurrent from FindDeclarationReplacement is overridden to true once a
				// replacement exists.
				requeryIfCurrent = true;
				var undoGroups = new Stack<string>();
				// Open undo groups are committed so the replacement becomes its own step, and the
				// stack reopens them in their original order afterwards.
				while (_declaration.HasUndoGroup)
				{
					var groupName = _declaration.PopUndoGroup;
					CommitUndoGroup(groupName);
					undoGroups.Push(groupName);
				}

				// Here replacement starts marker.Length characters before the cursor, and the
				// selection runs from two past that start to two short of the keyword's end.
				if (declReplacementKeyword == DecodeString("ïö", "") + IxlerioSheetSymbols.Separator + DecodeString("âé", "ÙÌ²m7\u00ADµJs¸uÓ\u0098\u0084e;h"))
				{
					var marker = DecodeString("Ê¹ø\u008F", "Åp¨·ê}\u000FÍáQ\u0012@8cÑ");
					var replaceStart = new IxlerioSheetLoadDeclaration(_pageParseResult.CursorDeclaration.Category, _pageParseResult.CursorDeclaration.Index - marker.Length);
					var selectStart = new IxlerioSheetLoadDeclaration(_pageParseResult.CursorDeclaration.Category, replaceStart.Index + 2);
					var selectEnd = new IxlerioSheetLoadDeclaration(_pageParseResult.CursorDeclaration.Category, replaceStart.Index + declReplacementKeyword.Length - 2);
					ReplaceRangeText(declReplacementKeyword, replaceStart, _pageParseResult.CursorDeclaration, out _, false);
					Organizer.SelectRange(selectStart, selectEnd, true);
				}
				else
				{
					// Any other keyword replaces everything from the start of the cursor's
					// category up to the cursor.
					ReplaceRangeText(declReplacementKeyword, new IxlerioSheetLoadDeclaration(_pageParseResult.CursorDeclaration.Category, 0), _pageParseResult.CursorDeclaration, out _, false);
				}

				while (undoGroups.Count > 0)
				{
					BeginUndoGroup(undoGroups.Pop(), false);
				}
			}

			// Closes the undo group opened before the insert.
			EndUndoGroup(false, true);
			return activeDeclaration;
		}
	}
}
