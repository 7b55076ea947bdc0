using Xwt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Boxes;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;
using WelreLio.Client;
using WelreLio.Client.Brains;
using Ixlerio.Text;

namespace WelreLio.Boxes.Menus
{
    /// <summary>
    /// Default handler for clipboard paste
    /// </summary>
    [ApplicableTo("Edit.Paste")]
    public class DefaultClipboardHandler : CommandHandler
    {
        #region Private static fields
        private static readonly ILogger clLogger = LogManager.GetLogger(DecodeString("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¯\u009C\u0097oh~sm\u000B|RI5-\u000C90\t\n\u001C\u001D", "˦frO\x14\x16\x1FW"));
        #endregion

        #region IsEnabled members

        /// <summary>
        /// Gets whether the current command target is enabled
        /// </summary>
        private bool CanPasteThoughts
        {
            get { return CommandHandler.ActiveView != null && CommandHandler.ActiveView.AcceptsThoughts; }
        }

        /// <summary>
        /// Gets whether the current command target is enabled
        /// </summary>
        private bool CanPasteText
        {
            get { return CommandHandler.ActiveView != null && CommandHandler.ActiveView.AcceptsText; }
        }
        #endregion	//	IsEnabled members

        #region IsEnabled


        /// <summary>
        /// Returns whether the command target is enabled or not
        /// </summary>
        /// <param name="args">Information about the platform command as an argument to the command of interest</param>
        /// <returns>true if the command target is enabled</returns>
        public override bool IsEnabled(CommandArgs args)
        {
            if ((FloatingWindows.ActiveWindow != null && FloatingWindows.ActiveWindow.HasFocus)
                || (CommandHandler.ActiveView != null && CommandHandler.ActiveView.NotesPanel != null && CommandHandler.ActiveView.NotesPanel.Editor.HasFocus))
            {
                return CommandHandler.IsEditingText;
            }

            return (CommandHandler.ActiveView == null || !CommandHandler.ActiveView.AcceptsText || CommandHandler.IsEditingText)
                && (CommandHandler.SearchBox == null || !CommandHandler.SearchBox.IsFocused);
        }
        #endregion	//	IsEnabled

        #region IsCheckable

        /// <summary>
        /// Gets whether the command can be checked
        /// </summary>
        public override bool IsCheckable
        {
            get { return false; }
        }
        #endregion

        #region Protected member methods
        /// <summary>
        /// Determines whether a thought or thoughts is/are on the clipboard
        /// </summary>
        /// <value>True if clipboard contains thoughts, false otherwise</value>
        protected bool ClipboardHasThoughts()
        {
            //check for clipboard data
            if (!Xwt.Clipboard.ContainsData(App.ThoughtClipboardType))
            {
                //we don't have clipboard information nothing to do here
                return false;
            }

            //check for thought or thoughts
            byte[] bytes = (byte[])ClipboardHelper.GetData(App.ThoughtClipboardType);

            if (bytes == null)
            {
                //we have no bytes so we won't be able to deserialize a thought
                return false;
            }

            return ThoughtClipboard.Data.Deserialize(bytes).Thoughts.Count() > 0;
        }

        /// <summary>
        /// Determines whether files are on the clipboard that can be used for import
        /// </summary>
        /// <value>True if clipboard contains files, false otherwise</value>
        protected bool ClipboardHasFiles()
        {
            return App.Platform.ClipboardHasFiles;
        }

        #endregion

        #region GetMenuText
        /// <summary>
        /// Gets the menu label for the clipboard content
        /// </summary>
        /// <returns>Menu item text</returns>
        public override string GetMenuText(CommandArgs args)
        {
            if (CommandHandler.HasSelection)
            {
                if (ClipboardHasThoughts())
                {
                    return GetThoughtsMenuText();
                }
                else if (ClipboardHasFiles())
                {
                    return GetFilesMenuText();
                }
            }

            return base.GetMenuText(args);
        }
        #endregion

        #region GetCommandInfo

        /// <summary>
        ///  Gets the command information
        /// </summary>
        /// <param name="args">The target command</param>
        public override string GetCommandInfo(CommandArgs args)
        {
            if (CommandHandler.HasSelection)
            {
                if (ClipboardHasThoughts())
                {
                    //get the bytes
                    byte[] bytes = (byte[])ClipboardHelper.GetData(App.ThoughtClipboardType);
                    ThoughtClipboard.Data data = ThoughtClipboard.Data.Deserialize(bytes);

                    int count = data.Thoughts.Count();

                    if (count == 1)
                    {
                        //single thought
                        return Localization.GetText(Pluralize(1, DecodeString("˥˚ʾ˹̊̄̎̈́̂̃̐X\x1C\x07\x06+\x043", "¾d^Ý¨Î\u001AÀ<\u0003Ã(³")), 1) + DecodeString("Ã", "ôq\u0080üÔ1µ\u0081%:k") + data.Thoughts.First().Name;
                    }

                    if (count > 1)
                    {
                        return Localization.GetText(Pluralize(count, DecodeString("Gd\u007FtAIJ\u001By'#%v\u000F\u0007\u001E\0\u001EÖáÿâùÍØ", "ûS*\u008A")), 1, count.ToString());
                    }

                    //fall back
                    clLogger.Warn(LogMessage.Create(DecodeString("é¬¤§¾\u0088\u0093\u00AD\u0099\u0095ti}xRCl@R'&4x<\t\u0003\0\u001Aëçã·®\u0085ØÛÕ´¯§¢®Ê", "ýÈí¶")), 74);
                }
                else if (ClipboardHasFiles())
                {
                    if (App.Platform.GetClipboardFiles().Files.Count == 1)
                    {
                        return Localization.GetText(DecodeString("¸ùÈ£ûȵ¹«¶³", "àsÂ\u008B\u001EînÎ2Â"), 1);
                    }

                    return Localization.GetText(DecodeString("líδ÷¤ÚµÀ¡", "%µË7"), 1);
                }
            }
            return base.GetCommandInfo(args);
        }
        #endregion

        #region Private method PasteIntoNotes

        /// <summary>
        /// Pastes the clipboard content into the notes
        /// </summary>
        /// <returns>Whether or not the paste was handled</returns>
        private bool PasteIntoNotes()
        {
            Guid thtId = default;

            BrainView idx = CommandHandler.ActiveView;
            bool unevaluatedRequiredFields;

            if (ClipboardHasThoughts())
            {
                //get the bytes
                byte[] bytes = (byte[])ClipboardHelper.GetData(App.ThoughtClipboardType);
                var data = ThoughtClipboard.Data.Deserialize(bytes);

                //first just try links
                if (idx.Notes.Editor.Options.PasteThoughtsAsLinks)
                {
                    var paragraphBuilder = new StringBuilder();

                    foreach (Guid thtId2 in data.ThoughtIds)
                    {
                        var thtId1 = thtId2;
                        Thought tht = data.Thoughts
                            .FirstOrDefault(thought => thought.Id == thtId1);

                        if (tht != null)
                        {
                            paragraphBuilder.Append(idx.Notes.CreateLink(tht) +
                                DecodeString("\u0086", "n¨Þ\u0096û"));
                        }
                    }
                    idx.Notes.Editor.InsertText(paragraphBuilder.ToString(), out unevaluatedRequiredFields, false);
                    return true;
                }

                var sb = new StringBuilder();

                foreach (Guid thtId3 in data.ThoughtIds)
                {
                    var thtId4 = thtId3;
                    Thought tht = data.Thoughts.FirstOrDefault(thought => thought.Id == thtId4);

                    if (tht != null)
                    {
                        sb.Append(tht.Name + DecodeString("D", "÷\u0089äçYOÐ¶ÔK"));
                    }
                }
                idx.Notes.Editor.InsertText(sb.ToString(), out unevaluatedRequiredFields, false);

                return true;
            }
            else
            {
                string content = null;

                try
                {
                    content = Xwt.Clipboard.GetText();
                }
                catch (Exception ex)
                {
                    clLogger.Error(LogMessage.Create(DecodeString("fFGYY'j%7\u007F\u0014\u0008\0\tëìæò¾ÆÀÚÊ£§®¤¹Ä\u009F\u0097\u0081u&/SeGNBM)( o|", "Ѣƈ\a\x06ؔ\b\x02\x04$,+'+#¦ȤЬҮɸدϪԮѺʩܻˤưɰܷº'&8") + ex.ToString()), 126);
                }

                if (!string.IsNullOrWhiteSpace(content))
                {
                    if (content.StartsWith(LinkParser.Prefix))
                    {
                        Guid brainId = default;
                        LinkType gtsResult = LinkParser.Parse(content, ref brainId, ref thtId);
                        if (gtsResult == LinkType.BrainThought)
                        {
                            if (CommandHandler.Repository != null && ((IBrainRepository)CommandHandler.Repository).BrainId == brainId)
                            {
                                ThoughtResult gxo = ((IBrainRepository)CommandHandler.Repository).GetThought(thtId);

                                if (((IResult<ThoughtResult>)gxo).Succeeded())
                                {
                                    string thtName = gxo.Thought.Name;
                                    idx.Notes.Editor.InsertText(DecodeString("j", "JÖÑ>\u0087") + Markdown.Escape(thtName, true) + DecodeString("\u0098ä", "9º¢/Ö\u008E¡>¼Q") + content + DecodeString("bX", ""), out unevaluatedRequiredFields, false);
                                    return true;
                                }
                            }
                            else
                            {
                                var brainIds = new List<Guid> { App.CurrentBrainId };
                                brainIds.AddRange(App.Brains.All
                                    .Where(brain => brain.Id != App.CurrentBrainId && brain.IsOpen)
                                    .Select(brain => brain.Id));

                                foreach (Guid candidateId in brainIds)
                                {
                                    BrainEntry entry = App.Brains.GetEntries(candidateId, true, true, false)
                                        .SingleOrDefault(brainEntry => brainEntry.BrainId == brainId);

                                    if (entry != null)
                                    {
                                        ThoughtResult gxo = entry.Service.FindThought(brainId, thtId);

                                        if (((IResult<ThoughtResult>)gxo).Succeeded())
                                        {
                                            string thtName = gxo.Thought.Name;
                                            idx.Notes.Editor.InsertText(DecodeString("@", "") + Markdown.Escape(thtName, true) + DecodeString("Ëµ", "lù\u001B\u0015Ýi") + content + DecodeString("F|", ""), out unevaluatedRequiredFields, false);
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        else if (gtsResult == LinkType.Thought)
                        {
                            ThoughtResult gxo = ((IBrainRepository)CommandHandler.Repository).GetThought(thtId);

                            if (((IResult<ThoughtResult>)gxo).Succeeded())
                            {
                                string thtName = gxo.Thought.Name;
                                idx.Notes.Editor.InsertText(DecodeString("û", "uøÃn¸Ï<") + Markdown.Escape(thtName, true) + DecodeString("äè", "R\u0097úÔy¾") + content + DecodeString("\u0017O", "MËKÙ\u008DÌñù¡"), out unevaluatedRequiredFields, false);
                                return true;
                            }
                        }
                        string[] bits = content.Split('/');
                        if (bits.Length > 0)
                        {
                            string destThtText = bits[bits.Length - 1];
                            string linkPath = DecodeString("é", "ª\t$Ú\n<JÁoÁ") + Markdown.Escape(destThtText, true) + DecodeString("À\u008C", "7Ë\u0084\u0016ß") + content + DecodeString("G\u007F", "\u001Bm|i\nE\u000BÉ\u008D_\rè");

                            //try to link
                            idx.Notes.Editor.InsertText(linkPath, out unevaluatedRequiredFields, false);
                            return true;
                        }
                    }
                    else if (idx.Notes.PasteFromClipboard())
                    {
                        return true;
                    }
                }
                else if (idx.Notes.PasteFromClipboard())
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Private static method DecodeString

        /// <summary>
        /// Decodes an encoded string
        /// </summary>
        /// <param name="text">The encoded text</param>
        /// <param name="key">The key for the text</param>
        /// <returns>The decoded text</returns>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        #endregion

        #region Paste members

        /// <summary>
        /// Handles clipboard paste "command"
        /// </summary>
        /// <param name="args">Platform specific paste arguments</param>
        protected override void Execute(CommandArgs args)
        {
            if (CanPasteThoughts)
            {
                //add any thought or thoughts found on the clipboard
                if (ClipboardHasThoughts())
                {
                    ImportClipboard(CommandHandler.ActiveThought);
                    //we are done
                    return;
                }
                else if (ClipboardHasFiles())
                {
                    foreach (ClipboardFile gieidFound in App.Platform.GetClipboardFiles().Files)
                    {
                        //add the file
                        App.Attachments.AddFile(CommandHandler.ActiveThought, gieidFound);
                    }
                    //now save the attachments
                    App.Attachments.Save();
                    //done we don't want them any other things to be done
                    return;
                }
            }

            if (CanPasteText && PasteIntoNotes())
            {
                return;
            }

            //if we get here we pass it on to the app
            App.Platform.DefaultPaste();
        }


        #endregion

        #region Public static GetThoughtsMenuText
        /// <summary>
        /// Returns the menu text for the thoughts on the clipboard
        /// </summary>
        /// <value>The thoughts menu item text</value>
        public static string GetThoughtsMenuText()
        {
            //check for thought or thoughts
            byte[] bytes = (byte[])ClipboardHelper.GetData(App.ThoughtClipboardType);

            if (bytes == null)
            {
                //we have no bytes so we won't be able to deserialize a thought
                clLogger.Warn(LogMessage.Create(DecodeString("ûÞÒ±¬º\u00AD£\u008B\u0087\u0085\u009Ekj`}bR@QP&j271\u0012\u000C\u001D\u0015ñ©\u00A0·êÍÃÆÝ©¼¼ø", "¶Øµjt¬%¯ã6")), 214);
                return "";
            }

            var data = ThoughtClipboard.Data.Deserialize(bytes);

            if (data == null)
            {
                //we have a problem with the paste
                clLogger.Warn(LogMessage.Create(DecodeString("í¦èÇãäÞßëÝÎÂÞÅØۀϏ`eeQ,,", "°s\u000EªGNó")), 219);
                return "";
            }

            int count = data.Thoughts.Count();

            if (count == 1)
            {
                //single thought
                return Localization.GetText(DecodeString("¨§¦ËêæêíúÚÄÇÝÐϸӸ׶٨", "ȧíüÖÞ"), 0) + DecodeString("\t", "Ç\u000FtÝÑ\nD¥|\u001E") + data.Thoughts.First().Name;
            }

            if (count > 1)
            {
                //there are multiple thoughts on the clipboard
                return Localization.GetText(DecodeString("1\u0016íêïûø\u008DïÕÑËè\u009Dµ¨\u0096\u008C¤\u009F\u0091sj|o}y\\BL$ ", "îãËÓ?\u0084°\u0089ç"), count.ToString());
            }

            //fall back
            clLogger.Warn(LogMessage.Create(DecodeString("o*&%06\u0011/\u001F\u0013ñêà÷ïÀéÇ×¤««õ¿\u008C\u0084\u0085\u0099ii}5,\u0003^YWJ!% (L", "[\u0096è`A")), 228);
            return "";
        }
        #endregion

        #region GetFilesMenuText
        /// <summary>
        /// Returns clipboard handler menu text
        /// </summary>
        /// <value>The attachment menu item text</value>
        public static string GetFilesMenuText()
        {
            int tabCount = App.Platform.GetClipboardFiles().Files.Count;
            if (tabCount == 1)
            {
                return Localization.GetText(DecodeString("ʟͻ̽ʰƎъ́˜͓", "^C\u000BÛ0\u008C"), 0);
            }

            return Localization.GetText(DecodeString("\u001B8\n\u001E\\)áôúðÑÖÆÅÑÏª¨\u0095¯\u0096\u0088\u0093\u009F\u0093cc`h", "¬YÍ\u0082r\u0080wcK"), tabCount.ToString());
        }
        #endregion

        #region GetClipboardThought
        /// <summary>
        /// Retrieves the first thought on the clipboard
        /// </summary>
        /// <param name="content">text stored with the clipboard thoughts</param>
        /// <returns>the first thought on the clipboard or null</returns>
        public static Thought GetClipboardThought(out string content)
        {
            content = null;

            //check for thought or thoughts
            byte[] bytes = (byte[])ClipboardHelper.GetData(App.ThoughtClipboardType);

            if (bytes == null)
            {
                //we have no bytes so we won't be able to deserialize a thought
                clLogger.Warn(LogMessage.Create(DecodeString("ÕààãúÌßñÕ©·¬º½\u0091\u008E³\u008Dncbp<@E_L^/#'{RI\u0004\u001F\u0011ðëûîÒ\u0086", "\u008A\u00067¹s6Z%\\Ó")), 247);
                return null;
            }

            var data = ThoughtClipboard.Data.Deserialize(bytes);
            if (data == null)
            {
                //we have a problem with the paste
                clLogger.Warn(LogMessage.Create(DecodeString("pC]L'/:\u00160\n\u001A\u0013\u0017\u001EôéÖîÌÍÜÒ\u009E¦£½®\u0080\u0081\u0081\u0085Ý5,grN]H^I7e", "±âp\u001F")), 252);
                return null;
            }

            if (data.Thoughts.Count() >= 1)
            {
                //single thought
                content = data.PlainText;
                return data.Thoughts.First();
            }

            //fall back
            clLogger.Warn(LogMessage.Create(DecodeString("ÍϺ̋ù»", "h6\u0012\u0013Z")), 260);
            return null;
        }
        #endregion

        #region Static ImportClipboard methods
        /// <summary>
        /// Adds the content that is resident in the clipboard
        /// </summary>
        /// <param name="target">The target for the add</param>
        public static void ImportClipboard(IAttachmentSource target)
        {
            //get the clipboard buffer
            byte[] bytes = (byte[])ClipboardHelper.GetData(App.ThoughtClipboardType);

            //if we have anything at all, there is a paste available
            if (bytes == null)
            {
                //no bytes no paste
                return;
            }

            //add with bytes
            ImportClipboard(target, bytes);
        }

        /// <summary>
        /// Adds the content that is resident in the clipboard
        /// </summary>
        /// <param name="target">The target for the add</param>
        /// <param name="bytes">The bytes describing the clipboard content</param>
        /// <param name="withoutUndo">Flags if should be added without undo</param>
		public static void ImportClipboard(IAttachmentSource target,
            byte[] bytes, bool withoutUndo = false)
        {
            if (!App.CanEditBrain)
            {
                //editing is not allowed
                App.Messages.ShowError(Localization.GetText(DecodeString("ù̚Ï˰ʯù", "#³$½\u0091(+"), 0), Localization.GetText(DecodeString("\\SMJsY-?;6\u000EI-\u001A\u000CúËÿüÏÇÞÀÞ\u0096¡¿¢¹\u008D\u0098\u0080³lYbx", "~\\ùE>¨\u008A^"), 0));
                return;
            }

            var data = ThoughtClipboard.Data.Deserialize(bytes);

            if (data == null)
            {
                return;
            }

            //the source brain must be open
            if (data.Source.BrainId != Brain.AnyBrainId && !App.Brains.All.Any(brain => brain.Id == data.Source.BrainId && brain.IsOpen))
            {
                return;
            }

            Result<ImportResult> idImportResult =
                ((IBrainRepository)CommandHandler.Repository).ImportClipboard
                (target.Id, data, false, withoutUndo);

            if (((IResult<Result<ImportResult>>)idImportResult).Failed())
            {
                //return the error
                App.Messages.ShowError(Localization.GetText(DecodeString("̕ɯ́ɗʼýμà«âõǻ˚ęĞ¢¦°²”/.,*¿Ý=\"", "Ô͒Ŋͨؖ˃̠"), 0), ((IResult<Result<ImportResult>>)idImportResult).Errors[0]);
            }
            else
            {
                if (idImportResult.Item.RequiresPassword)
                {
                    PasswordPrompt ctpIdImport = new PasswordPrompt(idImportResult.Item);

                    //explicitly prompt for password
                    ctpIdImport.ShowDialog(CommandHandler.MainWindow);

                    //do we have a key?
                    if (ctpIdImport.Key != null)
                    {
                        //we do, so try to unlock the content
                        Result<ThoughtClipboard.Data> id =
                            ((IBrainRepository)CommandHandler.Repository).
                        ImportProtected(data.ProtectedContent, ctpIdImport.Key, false);

                        if (((IResult<Result<ThoughtClipboard.Data>>)id).Failed())
                        {
                            //return the error
                            App.Messages.ShowError(Localization.GetText(DecodeString("ïÌÃÄß¢©ý\u009F\u0085\u0081\u009BØ\u00ADd\u007Fg\u007Fu@@CZ,?", "͎냚ʍ"), 0), ((IResult<Result<ThoughtClipboard.Data>>)id).Errors[0]);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
