/*
 * Imports every external file or folder attachment on the selected thoughts into the open brain,
 * either by move or by copy. Subclasses choose the mode by setting importMode in their
 * constructor. Visibility, enabling and titles all depend on the count of external attachments.
 * Execution runs in a background task: it gathers the attachment records, calls
 * App.Brain.ImportAttachments, and reports progress through a busy indicator and a status progress
 * item. It then shows a summary that varies with how many attachments the callback reported as
 * done.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Logic.Attachments;
using System.Threading.Tasks;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    public abstract class ImportAttachmentsCommand : AttachmentCommand
    {
        #region importMode

        /// <summary>
        /// Whether to move or copy the attachments.
        /// </summary>
        protected AttachmentImportMode importMode;

        #endregion

        #region ExternalAttachments

        /// <summary>
        /// Rebuilt from App.Selection and App.Brain on every read, so each access queries the brain
        /// again for every selected thought.
        /// </summary>
        private List<Attachment> ExternalAttachments
        {
            get
            {
                var result = new List<Attachment>();
                foreach (var thoughtId in App.Selection.SelectedThoughtIds)
                {
                    var attachments = App.Brain.GetAttachments(thoughtId, AttachmentRecord.OwnerKind.Thought, false, false).Item;
                    result.AddRange(attachments.FindAll(attachment =>
                    {
                        // Only external files and folders qualify; all other attachment types on
                        // the selected thoughts are left out.
                        return attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder;
                    }));
                }
                return result;
            }
        }

        #endregion

        #region IsEnabled

        /// <summary>
        /// Enabling needs the visibility conditions and an editable app, so a read-only app shows
        /// the command but greys it out.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return IsVisible(context) && App.IsEditable;
        }

        #endregion

        #region IsVisible

        public override bool IsVisible(CommandContext context)
        {
            // Hidden unless a brain is open and at least one selected thought carries an external
            // attachment.
            return App.IsBrainOpen && ExternalAttachments.Count > 0;
        }

        #endregion

        #region ToolTipKey

        public override string ToolTipKey
        {
            get
            {
                // Built from the base class's TitleKey, not from the override below, plus a fixed
                // suffix.
                return base.TitleKey + DecodeString("ãÁÁÒÔª¬", "*¬óÖ");
            }
        }

        #endregion

        #region TitleKey

        public override string TitleKey
        {
            get
            {
                // Inserts the mode name between a fixed prefix and suffix, so the Move and Copy
                // subclasses each resolve to their own title key.
                return DecodeString("", "`}Ç)9\u0088¬#v¬") + importMode.ToString() + DecodeString("", "9 øä¬@\u0018È¥");
            }
        }

        #endregion

        #region OnExecute

        protected override void OnExecute(CommandContext context)
        {
            // Runs the whole import off the calling thread; the task is passed to
            // TaskHelper.EnableExceptionLogging rather than awaited.
            TaskHelper.EnableExceptionLogging(Task.Run(() =>
                {
                    int processed = 0;
                    // The total is fixed here and used both as the progress denominator and for
                    // the failure count after the import.
                    int total = ExternalAttachments.Count;
                    // The localized action name is filled into the busy text, the progress text
                    // and the summary, so all of them name the mode.
                    string actionName = importMode == AttachmentImportMode.Copy ? LocalizationStrings.Get(DecodeString("o[X,(){\u0011\u000C\u001C\u00147\rÅâäâäÀÜÒÍ\u008C¢§µ£\u009A\u008E\u009F\u0093+O|jHMK", "ó\u009BËÏR"), 0, false) : LocalizationStrings.Get(DecodeString("", ""), 0, false);
                    // Begin returns an id that must be passed to End at the end of this task.
                    Guid busyId = Workspace.BusyIndicator.Begin(string.Format(LocalizationStrings.Get(DecodeString("", ""), 0, false), processed, total, actionName));
                    StatusCenter status = Workspace.Status;
                    ProgressItem progress = ProgressItem.Create(string.Format(LocalizationStrings.Get(DecodeString("", "\u0099%²b("), 0, false), processed, total, actionName), App.Brain.Id, App.Brain.Info.Name, ProgressItem.ProgressState.Running, ProgressKind.Percentage);
                    status.Update(progress);
                    List<AttachmentRecord> records = new List<AttachmentRecord>();
                    foreach (Attachment attachment in ExternalAttachments)
                    {
                        records.Add(attachment.Record);
                    }
                    App.Brain.ImportAttachments(records, importMode, count =>
                        {
                            processed = count;
                            // The float casts avoid integer division; with processed 3 and total 4
                            // the result is 75, where integer math would give 0.
                            progress.Percent = (int) ((float) processed/(float) total*100f);
                            progress.Text = string.Format(LocalizationStrings.Get(DecodeString("÷Ó\u00A0¤\u00A0±ó©\u0084\u0084\u009CNzLym]m[U%4\u0007;(\u000C(\u0003\u0019\u0016è£ÄéÍÎÂÒÍ¶", "\u009Bº\rP6¢¬Û\n\u008EÙ÷"), 0, false), processed, total, actionName);
                            status.Update(progress);
                        });
                    progress.State = ProgressItem.ProgressState.Completed;
                    status.Update(progress);
                    string message = "";
                    // processed holds the last count the import callback reported. For example,
                    // with total 5 and a last report of 3, failed is 2 and the summary combines a
                    // success part and a failure part. If the callback never runs, every
                    // attachment counts as failed.
                    int failed = total - processed;
                    if (failed > 0)
                    {
                        message = string.Format(LocalizationStrings.Get(DecodeString("ÙÍÊÞÖ§é\u0083ºª\u0086¥\u0083»owwSuOOBqQ2\"\u0016)\u0003\0\u001EY6àí÷ÿÓ", "¿\u00ADàO»\u009CéXÐ"), 0, false), processed, actionName) + DecodeString("\u0080", "") + string.Format(LocalizationStrings.Get(DecodeString("ý©¦¢º»Í§\u009E\u008EeH|VsSSwQS#>\u001D5\u0016\u00062\u0005\u001Fìâ½ßÓÚÀÄ", "æ¼\u001Cù-u`\u0006î"), 0, false), failed, actionName);
                    }
                    else
                    {
                        message = string.Format(LocalizationStrings.Get(DecodeString("F`q{qB\u0002~U7-\0$\u001E\u000B\u001B\u000B?éëëæÕÍÞÞúÍ§¤ºõª\u008C\u0091\u0093\u009Bt", "ê¿ìjo=y×"), 0, false), processed, actionName);
                    }
                    // The message title key embeds the mode name, just as TitleKey does.
                    Workspace.Status.ShowMessage(LocalizationStrings.Get(DecodeString("ù\u00ADª¾¶\u0087É£\u009A\u008AaD`ZOWWsU//\"\u00111\u0012\u00026\tãàþ¹", "É\u008Eoõí") + importMode.ToString() + DecodeString("ÍÉÓÂÐ", "ùü¼å\u0086êÀ_ñ*o"), 0, false), message);
                    Workspace.BusyIndicator.End(busyId);
                }));
        }

        #endregion

        #region GetTitle

        public override string GetTitle(CommandContext context)
        {
            // With no active thought, the title comes from TitleKey, formatted with one fixed
            // localized argument instead of a count.
            if (!App.HasActiveThought)
            {
                return string.Format(LocalizationStrings.Get(TitleKey, 0, false), LocalizationStrings.Get(DecodeString("Lm|e|CN\u001Cv\"-+6(", ""), 0, false));
            }
            int count = ExternalAttachments.Count;
            // The attachment count chooses the string key through GetStringKey and is also passed
            // in as the text argument.
            return LocalizationStrings.Get(GetStringKey(count, null), new string[] { count.ToString() });
        }

        #endregion

        #region GetDescription

        public override string GetDescription(CommandContext context)
        {
            int count = ExternalAttachments.Count;
            // Uses the same count-based key as GetTitle, but passes 1 where the other lookups in
            // these commands pass 0.
            return LocalizationStrings.Get(GetStringKey(count, null), 1, new string[] { count.ToString() });
        }

        #endregion

        #region DecodeString

        /// <summary>
        /// Turns data into text using a key. Only the first four key characters count, and their
        /// sum, truncated to a char, is the seed. Because XOR undoes itself, running the same
        /// routine again on the output gives back the input.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Operator precedence applies % before ^, so each character is XORed with (seed +
                // index*7) % 255; with seed 100 and index 2, that is 114.
                chars[index] = (char) (chars[index] ^ (seed + index*7) % 255);
            }
            return new string(chars);
        }

        #endregion
    }
}
