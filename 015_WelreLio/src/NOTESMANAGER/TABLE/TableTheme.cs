/*
 * Menu behavior registered as "NotesTable.TableTheme" that applies a table style picked in a
 * dialog to the table at the selection's start line. DoMenu first selects that table and shows
 * TableStyleDialog, which returns a style and a replace-only flag. It then asks TableMarkup to
 * locate an existing style span in the table's line text. If a style was chosen, its serialized
 * text either replaces that span or is appended at the line's end, and the notes manager then
 * refreshes fully.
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
	[WelreLio.Behavior.Attribute("NotesTable.TableTheme")]
	public class TableTheme : SubFormBehavior
	{
		
		public override bool IsEnabled (MenuContext context)
		{
			// Always enabled, without consulting the base checks the move behaviors use.
			return true;
		}
		
		public TableTheme ()
		{
		}
		
		
		
		
		public override string Text
		{
			get
			{
				return base.Text + L("×õÍÎØÖØ", "");
			}
		}
		
		
		/// <summary>
		/// XORs each character of s with (seed + i * 7) % 255, where seed sums key's first four
		/// characters.
		/// </summary>
		static string L(string s, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] q = s.ToCharArray();
            for (int i = 0; i < q.Length; i++)
                q[i] = (char)(q[i] ^ ((seed + i * 7) % 255));
            return new string(q);
        }

		
		public override void DoMenu (ITextEditorView view, bool asContext)
		{
			WorkTable table = QCNotesEditor.qcNotesManager.GetTableAtLine(QCNotesEditor.qcNotesManager.Selection.Start.Line);
			// The table is selected before the dialog opens.
			table.Select();
			
			bool replaceOnly;
			TableStyle style = TableStyleDialog.Show(out replaceOnly);
			
			int start;
			int length;
			// FindStyle reports the existing style span in the table's line as start and length;
			// kp and kp2 bound it, so start 3 and length 12 give columns 3 to 15.
			FlexLine existing = TableMarkup.FindStyle(QCNotesEditor.qcNotesManager.textFlexDoc.GetLineText(table.Line), out start, out length);
			KeyPair kp = new KeyPair (table.Line, start);
			KeyPair kp2 = new KeyPair (table.Line, start + length);
			
			// A null style from the dialog leaves the document untouched.
			if (style != null)
			{
				bool added;
				// In replace-only mode a line without an existing style gets no change and no
				// FullUpdate.
				if (replaceOnly)
				{
					if (existing != null)
					{
						FlexLine f = new FlexLine();
						style.WriteTo(f, true);
						QCNotesEditor.qcNotesManager.DoTextReplacingByRowCol(f.ToString(), kp, kp2, out added, false);
						QCNotesEditor.qcNotesManager.FullUpdate ();
					}
					return;
				}
				
				FlexLine fl = new FlexLine();
				style.WriteTo(fl, true);
				// Outside replace-only mode an existing span is overwritten; otherwise the style
				// text goes at the end of the line through InsertText with the current selection.
				if (existing != null)
				{
					QCNotesEditor.qcNotesManager.DoTextReplacingByRowCol(fl.ToString(), kp, kp2, out added, false);
				}
				else
				{
					KeyPair lineEnd = new KeyPair (table.Line, QCNotesEditor.qcNotesManager.textFlexDoc.GetLineText(table.Line).Length);
					bool replaced;
					QCNotesEditor.qcNotesManager.textFlexDoc.InsertText(lineEnd, fl.ToString(), QCNotesEditor.qcNotesManager.Selection, out added, out replaced, false);
				}
				QCNotesEditor.qcNotesManager.FullUpdate ();
			}
		}
	}
}
