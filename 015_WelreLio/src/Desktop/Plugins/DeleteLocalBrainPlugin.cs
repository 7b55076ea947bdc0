/*
 * Deletes a locally stored or detached brain chosen in the brain list, after the user confirms.
 * Deletion is refused with a message while any context for that brain is open. The work runs on a
 * background task: it removes the brain file, then removes the catalog entry inside a sync batch,
 * and the whole step is bracketed as an app activity.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Plugins
{
    [PluginDescription("Brain.DeleteLocalBrain")]
    public class DeleteLocalBrainPlugin : BrainListPlugin
    {
        protected override void Execute(DesktopPluginContext context)
        {
            BrainInfo brain = SelectedBrain;
            // Any open context for the brain blocks deletion; the user only gets a message.
            if (BrainApp.OpenBrains.GetContexts(brain.Id).Count() > 0)
            {
                BrainApp.Messages.Show(Localizer.GetText(DecodeString("ÕñþÊÂÓ\u0095\u0086¬¼²ª\u0080®\u0081\u009Bkg>CwQ@V", ""), 0, false), Localizer.GetText(DecodeString("'\u0003\u0010\u0014\u0010á£ÐþÎÌÄÒü·\u00ADº´Ïª\u009D\u0097\u0094kE}ORM", ""), 0, false));
            }
            else
            {
                ConfirmDeleteDialog dialog = new ConfirmDeleteDialog(brain.Name, false);
                // The dialog returns a string, and deletion proceeds only when it equals the
                // localized confirm text exactly.
                if (dialog.Run(DesktopPlugin.OwnerWindow) == Localizer.GetText(DecodeString("ËåãêÊÂ\u009Dþ¤¤ª¢¸", "\u0002r\u0017ýG\t"), 0, false))
                {
                    TaskLoggingExtensions.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                    {
                        Guid activityId = BrainApp.Activity.Begin(Localizer.GetText(DecodeString("", "åÛ!y4"), 0, false));
                        string filePath = BrainApp.Paths.GetBrainFilePath(brain.FileName);
                        // A missing file is not an error, so the catalog entry can still be
                        // removed for a brain whose file is already gone.
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }

                        BrainSyncContext syncContext = BrainApp.Services.Resolve<BrainSyncContext>();
                        // The batch is closed when the using block disposes it, right after
                        // DeleteBrain.
                        using (syncContext.BeginBatch((Tuple<Guid, Guid>)null))
                        {
                            BrainApp.Catalog.DeleteBrain(brain.Id, brain.Name, syncContext, true);
                        }

                        BrainApp.Activity.End(activityId);
                    }));
                }
            }
        }

        public override bool CanExecute(DesktopPluginContext context)
        {
            // Available only with a selection whose storage kind is Local or Detached.
            if (!HasSelection || (SelectedBrain.StorageKind != BrainStorageKind.Local && SelectedBrain.StorageKind != BrainStorageKind.Detached))
                return false;
            return true;
        }

        /// <summary>
        /// Together with ShowInMenu, this keeps the plugin out of the toolbar and the menu.
        /// </summary>
        public override bool ShowInToolbar
        {
            get
            {
                return false;
            }
        }

        public override bool ShowInMenu
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Same routine as in the other plugins: a seed from four key characters, XORed per index
        /// with (seed + 7·i) % 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)((uint)chars[i] ^ ((uint)seed + (uint)(i * 7)) % 255U);
            return new string(chars);
        }
    }
}
