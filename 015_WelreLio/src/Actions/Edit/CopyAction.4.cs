/*
 * Carries out the copy command by trying the most specific target first: the notes editor, then a
 * focused text entry, then the plex thought selection, and finally the window's generic copy.
 * Thought copying exports the thoughts, stamps their origin, serializes them to bytes for the
 * clipboard under the brain data type, and reports the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Data.Model.DataExchange;
using WelreLio.Sys.Logging;

#nullable disable

namespace WelreLio.Actions.Edit
{
	public partial class CopyAction
	{
        public override bool IsToggle => false;

		protected override void Execute(IActionContext context)
		{
			BrainView view = ActiveView;
			if (view is not null)
			{
				if (view.IsNotesEditorFocused)
				{
					// When the notes editor copies nothing, control continues to the thought and
					// generic copy paths.
					if (view.NotesEditor.Copy())
					{
						return;
					}
				}
				else if (view.IsTextEntryFocused)
				{
                    Xwt.Clipboard.SetData(Xwt.TransferDataType.Text, view.TextEntryHost.Entry.Selection.Text, true);
                    return;
				}
			}
			if (HasThoughtSelection && IsBrainOpen && FocusState.PlexFocused && ActiveView.IsPlexActive && (context.Source == ActionSource.None || context.Source == ActionSource.MainMenu))
			{
				try
                {
                    List<Guid> lid;
                    // With no explicit selection only the active thought is copied, so the
                    // notification count is 1.
                    if (Selection.SelectedThoughtIds.Count() > 0)
                    {
                        lid = new (Selection.SelectedThoughtIds);
                    }
                    else
                    {
                        lid = new();
                        lid.Add(((IThought)Selection.ActiveThought).Id);
                    }
					ISerialization ser = ((LocalBrain)Brain).GetThoughtsForExport(lid, false).Item;
					// Must run before Serialize so the origin ends up in the clipboard bytes.
					SetOrigin(ser);
					byte[] data = ser.Serialize();
					Xwt.Clipboard.SetData(MainWindow.BrainDataType, data, true);
					InformationNotification info = InformationNotification.Create(lid.Count.ToString() + Decode("Æ", "5²C»Õ4\u0085") + Localizer.Translate(Decode("ê.°íõ/\u00846êlÀ", "Vº\u000Ee¬\u00814"), 0, false), ((LocalBrain)Brain).Name, ((LocalBrain)Brain).Identity.Id, InformationNotification.InformationNotificationSeverity.Success, ButtonFlags.None);
					MainWindow.Notifications.Show(info);
				}
				catch (Exception ex)
				{
					// Failures are logged and shown as an error, and the method still returns
					// without trying the generic copy.
					_logger.Error(LogText.Format(Decode("x<(7)\u0014\u000E\u0001\u001B\\ôâøôú\u0086ÎÛË»\u00A0¾°äÅ\u0097Ã\u0087", "Ý\u009B\u0017¬Ò"), new object[] { ex }), 154);
					MainWindow.Notifications.ShowError(Localizer.Translate(Decode("¿\u009Cr{nqx\nnVP4i\r:,\u001A>\u0019\u0017\náåàÞÐÛßÅ", "\u0099£\u0099\u00AE¥°Ö"), 0, false), ex.Message);
				}
				return;
			}
			MainWindow.Editing.Copy();
		}
    }
}
