/*
 * Menu behavior registered as "NotesTable.MoveRowDown" that moves a whole table row down. When the
 * inherited currCell is set, that cell decides the outcome. It drives enabling through the next
 * line's cell validity, hides the entry on the last row, adds a tooltip suffix and supplies the
 * position that DoMenu moves. Without currCell, enabling falls back to the click-position flag and
 * the editor selection. Text and KeysTextTT append suffixes built by L.
 */
using System;
using Ixlerio.IxlerioHtml;
using Ixlerio;
using CalsaVia;

using WelreLio.Core;
using WelreLio.Core.Behavior;
using WelreLio.Client;
using WelreLio.Core.Messages;
using WelreLio.Core.Shared;
using WelreLio.Core.Shared.CanvasRendering;
using WelreLio.Core.Mindmaps.ICollaboration;
using WelreLio.Core.Mindmaps;
using WelreLio.Core.Mindmaps.Graphical;
using WelreLio.Core.StaticMindmaps;
using Ixlerio.IxlerioXwt;
using WelreLio.Client.Editor;
using WelreLio.Client.Shared;

namespace WelreLio.NOTESMANAGER.TABLE
{
	[WelreLio.Behavior.Attribute("NotesTable.MoveRowDown")]
	public class MoveItemTableDown : SubFormBehavior
	{	
		public override bool IsEnabled (MenuContext context)
		{
			if (!base.IsEnabled(context))
				return false;
			
			if (currCell != null)
			{
				// With a current cell, enabling depends only on whether the line after the cell's
				// position is a valid cell index.
				return QCNotesEditor.qcNotesManager.textFlexDoc.IsValidCellIndex(currCell.position.Line + 1);
			}
			else
			{
				int i = QCNotesEditor.qcNotesManager.Selection.Start.Line;
				// oldline marks a start line that is a valid cell index followed by one that is
				// not, which keeps the command disabled there.
				bool oldline = QCNotesEditor.qcNotesManager.textFlexDoc.IsValidCellIndex(i) && !QCNotesEditor.qcNotesManager.textFlexDoc.IsValidCellIndex(i + 1);
				
				return  validClickPos && !oldline;
			}	
		}
		
		public override bool IsVisible (MenuContext context)
		{
			// A cell flagged isLastRow hides the entry; without a current cell the base visibility
			// rule applies.
			if (currCell != null)
			{
				return !currCell.isLastRow;
			}
			return base.IsVisible(context);
		}
		
		public override string KeysTextTT
		{
			get 
			{
				// The tooltip gets its suffix only when a current cell is set.
				if (currCell == null)
				{
					return base.KeysTextTT;
				}
				return base.KeysTextTT + L("Éû÷ÄÎÀÒ", "");
			}
		}
		
		/// <summary>
		/// XORs each character of s with (seed + i * 7) % 255, using the sum of key's first four
		/// characters as seed.
		/// </summary>
		static string L(string s, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] q = s.ToCharArray();
            for (int i = 0; i < q.Length; i++)
                q[i] = (char)(q[i] ^ ((seed + i * 7) % 255));
            return new string(q);
        }

		
		public override string Text
		{
			get
			{
				return base.Text + L("ëÙÙÚ¬¢´", ",Y<çÓ$Gm");
			}
		}
		
		
		public override void DoMenu (ITextEditorView view, bool asContext)
		{
			KeyPair pos = view.Editor.Selection.Start;
			// Only a context-menu call with a current cell moves that cell's row; other calls move
			// the row at the editor's selection start.
			if (asContext && currCell != null)
			{
				pos = currCell.position;
			}
			view.Editor.MoveRowDown (pos);
		}

		
	}
}
