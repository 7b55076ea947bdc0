/*
 * Copies the last detected notable item to the clipboard as a serialized source item and records a
 * create change for it. The command needs no selection and is not shown on the toolbar. Both
 * MatchesArguments and OverrideDefaultEvaluator return the same flag, so availability follows
 * HasLastDetectedNotable alone. ExecuteCommand builds a source item from the notable's id,
 * versionizes it if needed, stores its JSON under the source-item transfer type and then adds a
 * change. Any failure is logged and shown to the user.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Common;
using WelreLio.Common.Items;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Edit.ContextCopyThought")]
    public class ContextCopyThoughtCommand : NavigationGenericCommand
    {
        private static readonly ILogger logger = LogManager.CreateLogger(Decrypt("¨lnPkAN@\u001Bx&9:,0\u0016C7\u0014ïäñùúÖ\u0082ðÕ¯¼ª®©§\u0084\u0082\u0080U``czL_qV-*/;8", "¿ien\u000E|"));

        public override bool MatchesArguments(CommandArgumentZoneArray sourceArguments)
        {
            return HasLastDetectedNotable;
        }

        public override string GetShortcutDescription(CommandArgumentZoneArray sourceArguments)
        {
            // An empty name is used when no notable is detected, so the shortcut text can still be
            // formatted.
            string s = LastDetectedNotable == null ? "" : LastDetectedNotable.DisplayName;
            return Localization.GetText(Decrypt("h]T-& 1r", "\u000B8Ý\nÛQ©Æµ") + KeySuffix, new string[] { s });
        }

        public override bool OverrideDefaultEvaluator(CommandArgumentZoneArray se)
        {
            return HasLastDetectedNotable;
        }

        public override bool RequireSelection { get { return false; } }
        public override bool ShowOnToolbar { get { return false; } }

        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            // Nothing happens when no brain is open. The try block covers every later step, so a
            // failure in any of them ends in the catch without the remaining steps running.
            if (CurrentBrain != null)
                try
                {
                    SourceItem.FileIdentifier fileIdentifier;
                    // A one-element list holding only the notable's id is passed, and only the
                    // Item of the result is kept.
                    fileIdentifier = ((Brain)CurrentBrain).CreateSourceItems(
                        new List<Guid> { LastDetectedNotable.Id }, false).Item;
                    FsTriggerHelper.VersionizeIfNeeded(fileIdentifier);
                    Clipboard.SetData(BrainGlobal.SourceItemTransferType, fileIdentifier.SerializeToJson(), true);
                    // The cast through object is checked at run time. If the notable is not a
                    // ClipboardItemSources, an InvalidCastException is thrown and handled by the
                    // catch below, after the clipboard has already been set.
                    var change = ChangeTransaction.CreateChange(Localization.GetText("{0}",
                                    new string[] { ((ClipboardItemSources)(object)LastDetectedNotable).Name }),
                        ((Brain)CurrentBrain).BrainId, ((Brain)CurrentBrain).Info.ServerId,
                        ChangeTransaction.OperationType.CREATE, ChangeScope.Default);
                    BrainGlobal.Services.AddChange(change);
                }
                catch (Exception ex)
                {
                    // The exception is first written to the class logger, then shown to the user
                    // in an error dialog that includes ex.Message.
                    logger.LogError(LogFormat.Format(
                        Decrypt("QcAL@CW*\"s-\t\u0001\u0003\u0013]çäâàÉÉÉ\u008F\u009C¸ú¬", "E\u00A0PÝsÈ¯óÀ\u0006*\u0007ô"), new object[] { ex }), 43
                    );
                    BrainGlobal.Services.ShowError(Localization.GetText("PR.MRd[11PnZ" + "G_:s-' !8 bc", 0, false), ex.Message);
                }
        }

        /// <summary>
        /// Symmetric XOR on each character: the mask is the sum of the first four key characters
        /// plus 7 times the index, taken modulo 255.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
