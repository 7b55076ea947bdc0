/*
 * Lets the user edit an attachment's name or arguments in an inline editor placed near the
 * attachment's own controller, its toolbar item or the mouse. Execute chooses where the editor
 * goes. The controller overload of ShowEditor turns a controller into a screen point and passes it
 * to the widget overload. That overload builds the editor, whose callback applies the change
 * through AttachmentAction.AttachmentEditor when one is set and through the brain otherwise.
 * RenameAttachmentToolbar reuses all of this, but it is always visible and shows neither icon nor
 * text.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Attachment.RenameAttachmentToolbar")]
    public class RenameAttachmentToolbar : RenameAttachment
    {
        public override bool IsVisible(BrainActionContext context)
        {
            return true;
        }

        public override bool ShowToolbarItemIcon => false;

        public override bool ShowToolbarItemText => false;
    }

    [BrainActionInfo("Attachment.RenameAttachment")]
    public class RenameAttachment : AttachmentAction
    {
        /// <summary>
        /// Enabled only when editing is allowed and exactly one attachment is selected, which is
        /// why Execute can safely read the first element.
        /// </summary>
        public override bool IsEnabled(BrainActionContext context)
        {
            return CanEditAttachments && SelectedAttachments.Count == 1;
        }

        protected override void Execute(BrainActionContext context)
        {
            Attachment attachment = SelectedAttachments[0];
            // The attachment's own controller is tried first. Without one, the toolbar item's
            // location is used, and then the mouse position with the editor centred on it. If the
            // toolbar window or the toolbar is missing, nothing is shown.
            UIController activeUIController = GetUIController(attachment);
            if (activeUIController != null)
            {
                ShowEditor(activeUIController, attachment, EditField.Name);
            }
            else
            {
                if (AppWindows.ToolbarWindow != null && BrainAction.Toolbar != null)
                {
                    Point? fittingRect = BrainAction.Toolbar.FindItemLocation(attachment.Id);
                    if (fittingRect.HasValue)
                    {
                        // The editor is placed at a fixed offset from the toolbar item and is not
                        // centred: an item at (200, 50) puts it at (210, 38).
                        Point point = new Point(fittingRect.Value.X + 10, fittingRect.Value.Y - 12);
                        ShowEditor(BrainAction.Toolbar.View, attachment, EditField.Name, point, false);
                    }
                    else
                    {
                        ShowEditor((Widget)BrainAction.MainView, attachment, EditField.Name, Desktop.MouseLocation, true);
                    }
                }
            }
        }

        /// <summary>
        /// Example: a controller at screen (100, 200) gives (134, 190) for Name and (134, 210) for
        /// Arguments. With no controller, the mouse position is used and the editor is centred on
        /// it.
        /// </summary>
        public static void ShowEditor(UIController uiController, Attachment attachment, EditField p)
        {
            Point point;
            if (uiController != null)
            {
                point = DesktopApp.Platform.GetScreenLocation(uiController);
                point.X += 34;
                point.Y -= 10;
                if (p == EditField.Arguments)
                {
                    point.Y += 20;
                }
            }
            else
            {
                point = Desktop.MouseLocation;
            }

            bool center = uiController == null;
            ShowEditor((Widget)uiController, attachment, p, point, center);
        }

        public static void ShowEditor(Widget owner, Attachment attachment, EditField p, Point wl, bool center)
        {
            List<CommandPart> alls = null;
            List<CommandParameter> lastCmd = null;
            InlineTextEditor _brainActionEditor;
            int caretPosition = -1;
            if (p == EditField.Name)
            {
                _brainActionEditor = new InlineTextEditor(owner, delegate(string text)
                {
                    if (text != attachment.Name)
                    {
                        Operations.RenameResult result;
                        // For every type except web links, a name that variable expansion would
                        // change is refused with a message, and no rename takes place.
                        if (attachment.Type != AttachmentDefinitions.AttachmentType.WebLink)
                        {
                            string text2 = PathUtils.ExpandVariables(text, false, true);
                            if (text != text2)
                            {
                                DesktopApp.Dialogs.ShowMessage(Localizer.Localize(Decode("æÈÄÖ÷«¸¶½\u0093\u0081\u009B\u008FÓPb`{GMl^\\6*1-\u0005\u0015\u001D\"\u001Dñäøöø", "\u0000\u00D8\u00AA\u00BD"), 0, false),
                                    Localizer.Localize(Decode("\u0000", "\u0083\u00A3\u0083\u00D7"), 1, false));
                                return;
                            }
                        }

                        // The location is parsed before the rename so that, if the rename reports
                        // errors, each parsed part and parameter can highlight itself against that
                        // location.
                        alls = CommandPart.Parse(attachment.Location);
                        lastCmd = CommandParameter.ParseAll(attachment.Location);
                        if (AttachmentAction.AttachmentEditor != null)
                        {
                            result = AttachmentAction.AttachmentEditor.Rename(attachment.Id, text);
                        }
                        else
                        {
                            result = BrainAction.Brain.RenameAttachment(text, attachment.Id);
                        }

                        // Only the first reported error is shown in the message.
                        if (result.HasErrors())
                        {
                            DesktopApp.Dialogs.ShowMessage(Localizer.Localize(Decode("}M4\"&u'\u001B\u0002\u0018\u000CÑåçöÄ", "¸xú\u000CRZ_LtÔ"), 0, false),
                                result.Errors[0]);
                            foreach (CommandPart part in alls)
                            {
                                part.Highlight(attachment.Location);
                            }

                            foreach (CommandParameter parameter in lastCmd)
                            {
                                parameter.Highlight(attachment.Location);
                            }
                        }
                    }
                }, attachment.Name, null, 150);
                // For file and folder attachments, the selection ends at the last occurrence of a
                // decoded marker in the name. If the marker is absent, or the attachment is
                // another type, the selection covers the whole name.
                if (attachment.Type == AttachmentDefinitions.AttachmentType.InternalFile || attachment.Type == AttachmentDefinitions.AttachmentType.ExternalFile || attachment.Type == AttachmentDefinitions.AttachmentType.InternalFolder || attachment.Type == AttachmentDefinitions.AttachmentType.ExternalFolder)
                {
                    caretPosition = attachment.Name.LastIndexOf(Decode("å", "mA\u0012\u000BÝØ#\t*"));
                }

                if (caretPosition == -1)
                {
                    caretPosition = attachment.Name.Length;
                }
            }
            else
            {
                // The arguments callback writes only when the text has changed, through the
                // attachment editor if one is present and through the brain otherwise.
                _brainActionEditor = new InlineTextEditor(owner, delegate(string text)
                {
                    if (text != attachment.Arguments)
                    {
                        if (AttachmentAction.AttachmentEditor != null)
                        {
                            AttachmentAction.AttachmentEditor.SetArguments(attachment.Id, attachment.Type, text);
                        }
                        else
                        {
                            BrainAction.Brain.SetAttachmentArguments(text, attachment.Type, attachment.Id);
                        }
                    }
                }, attachment.Arguments, null, 1024);
                caretPosition = attachment.Arguments.Length;
            }

            // Centring shifts the point by half the editor's size: at (500, 300), a 200 by 40
            // editor is placed at (400, 280).
            if (center)
            {
                wl.X -= _brainActionEditor.Width / 2;
                wl.Y -= _brainActionEditor.Height / 2;
            }
            _brainActionEditor.Location = wl;
            // The main window's screen is passed as the preferred screen. After showing, the text
            // from index 0 up to caretPosition is selected.
            _brainActionEditor.PreferScreen(AppWindows.MainWindow.Screen);
            _brainActionEditor.Show();
            _brainActionEditor.SelectRange(0, caretPosition);
        }

        /// <summary>
        /// Sums the first four key characters into one value c, then XORs the character at position
        /// i with (c + 7i) mod 255. For example, a sum of 300 gives masks 45, 52 and 59 for
        /// positions 0 to 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Selects which attachment field ShowEditor edits and which callback it installs.
        /// </summary>
        public enum EditField : int
        {
            Name = 0,
            Arguments = 1
        }
    }
}
