/*
 * Creates a brain and fills it from a help package stored as an embedded resource. Execute uses
 * the selected test-brain entry's schema to supply a description and asks for a name. A background
 * task then shows progress, creates and populates the brain, opens it, and closes the progress
 * window, marshalling UI work through Application.Invoke. PopulateHelpBrain imports the package
 * into a session and imports its note items separately. DecodeText produces the log texts, labels,
 * resource name and setting value used here.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Engine;
using WelreLio.Engine.TestBrains;
using WelreLio.Foundation;
using WelreLio.Foundation.Exchange;
using WelreLio.Foundation.Files;
using Xwt;

namespace WelreLio.Desktop.Commands {
    [CommandId("Brain.CreateBrainWithHelp")]
    public class CommandCreateNewBrainWithHelp : CommandBase {
        private static readonly ILogger Log = LogManager.GetLogger(typeof(CommandCreateNewBrainWithHelp).Name);

        /// <summary>
        /// Returns null both for NoId and for an unknown Id, but logs an error only in the unknown
        /// case. Duplicate Ids make SingleOrDefault throw.
        /// </summary>
        private TestBrainSchema FindTestBrainSchema(Guid testBrainId) {
            if (testBrainId == TestBrainSchema.NoId) {
                return null;
            }

            var schema = Globals.BrainManager
                .TestBrainSchemas
                .SingleOrDefault(
                    candidate => candidate.Id ==
                        testBrainId
                );

            if (schema == null) {
                Log.Error(TextFormat.Format(
                        DecodeText("ÅìúõÍÝ\u0090ÛÑ¦\u00AD§¿Á\u0089\u008C\u0095\u0092pbg:GG]\u0016Ft6|", "\u0081cÔÌ2"),
                        new object[] { testBrainId }
                    ),
                    29);
            }

            return schema;
        }

        protected override void Execute(ICommandData data) {
            TestBrainEntry selectedEntry = Workspace.ActiveWindow.Explorer.Selection.Current as TestBrainEntry;
            TestBrainSchema schema = FindTestBrainSchema(selectedEntry.TestBrainId);
            // Stays null without a schema, so the dialog then receives no description.
            string description = null;
            if (schema != null) {
                description = schema.Description;
            }

            string brainName = null;

            new BrainNameDialog(
                Localizer.GetText("Самоосвіта + відкриття", 0, false),
                Localizer.GetText(DecodeText("°\u0092bf~\u007F1e_QZ6,\u0012%?\u000C\u0002]8óéæøÓÅÆ×", "ª8+æS_\u0098\u0003'"), 0, false),
                description,
                140,
                (name) => brainName = name,
                false) {
                Hint = Localizer.GetText(DecodeText("ëßÜ¨¤µ÷£\u0095\u008B\u0094\u0088aI`xIIy\\H+\u000244/H$\u001A\u001DíûýöêÌÃÝ", "ÁØÛ9ý^\u0018ßÉqEÖ"), 0, false)
            }.Run(CommandBase.MainWindow);

            if (!string.IsNullOrWhiteSpace(brainName)) {
                var progressWindow = new ProgressWindow(Localizer.GetText(DecodeText("\\vGA[\\l\n\"2?\u0011\t1\u0008àááÁôÐÃúÜ¬·à\u0096®\u0086\u008B\u0085\u0091n`_`u@AbL^49\u0016)\u0003\0\u001E", "\u0093rÑ@ò67"), 0, false));

                // The task is not awaited, so Execute returns at once while creation continues on
                // a worker thread.
                TaskLogging.EnableExceptionLogging(Task.Run(() => {
                    Application.Invoke(() => progressWindow.Run(Workspace.ActiveWindow), true);

                    Brain brain = Globals.BrainManager.CreateBrain(Globals.BrainsFolder, brainName);
                    if (brain != null) {
                        // Population runs on the worker thread, before the brain is opened on the
                        // UI thread.
                        PopulateHelpBrain(brain);
                        Application.Invoke(() => {
                            if (Workspace.ExternalOpener != null) {
                                Workspace.ExternalOpener.Open.Invoke(brain);
                                return;
                            }

                            Workspace.OpenBrainWindow(brain, null, null);
                        }, true);
                    }

                    // Reached whether or not CreateBrain returned a brain, so the progress window
                    // is closed in both cases.
                    Application.Invoke(() => progressWindow.Close(), true);
                }));
            }
        }

        private static void PopulateHelpBrain(Brain brain) {
            string helpFolder = Globals.Paths.GetHelpBrainFolder();
            // Without the help folder the method logs and returns before any session opens,
            // leaving the new brain empty.
            if (!Directory.Exists(helpFolder)) {
                Log.Error(TextFormat.Format(
                        DecodeText(":ïòâñ¼ÍÅÅ\u0098Ü´¨µ¯\u0087É\u0084\u0082\u008Ai\u007F}zN\tD_Q0+;.\u0012H\r\u0013\u001Eåþáü\u0080ÓÆÐ\u009C±¯\u00A0\u00AD¶\u0094\u0088\u0090Ûec}}l\u0006I[\u001B,&$w;\u001D\u0005\0\u000E¡éû¶", "") +
                        helpFolder +
                        DecodeText("´", ""),
                        Array.Empty<object>()),
                    79);
                return;
            }

            BrainSession session = Globals.Container.Resolve<BrainSession>();
            session.Open(brain, null, false);
            // The session is pointed at the new brain's folder before the package is imported into
            // it.
            session.SetBrainFolder(brain.FolderPath);

            byte[] packageBytes;
            // The resource is copied fully into memory because BrainPackage.Load takes a byte
            // array.
            using (Stream resourceStream = typeof(CommandCreateNewBrainWithHelp).Assembly.GetManifestResourceStream(
                       DecodeText("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ¿\u008A\u009A\u009EjavHD[@CO'.!w7\u0002\u0002\u0016\u0013îïÓêþÏÃ\u009AÑ±¦¾", "ä>óZ\u008FìÅtf7Þ¸QM"))) {
                using (MemoryStream buffer = new MemoryStream()) {
                    resourceStream.CopyTo(buffer);
                    packageBytes = buffer.ToArray();
                }
            }

            PackageFormat.BrainPackage package = PackageFormat.BrainPackage.Load(packageBytes);
            // The package's own manifest brain Id is mapped to the help folder, ahead of the
            // import.
            Globals.Container.Resolve<IBrainFilePathResolverFactory>().RegisterLocation(package.Manifest.BrainId, helpFolder);

            session.ImportPackage(brain.FolderPath, package, false, false);

            session.SetSetting(BrainSettingKey.DefaultBrainDimensions, DecodeText("ºcaF~[", "\u009A3XØhA\u0005"));

            // Only items of kind Notes are passed to NoteImporter after the package import.
            foreach (PackageItem item in session.GetPackageItems().GetItems()
                         .Where(packageItem => packageItem.Kind == PackageItemKind.Notes)) {
                NoteImporter.Import(session, item);
            }

            // The session is closed without argument true, as elsewhere in these commands.
            session.Close(false);
        }

        /// <summary>
        /// Same guard as plain brain creation, but this command also requires a main window.
        /// </summary>
        public override bool CanExecute(ICommandData data) {
            if (NoteGeneration.IsNoteGenerationInProgress ||
                NoteGeneration.IsNoteGenerationPendingConfirmation) {
                return false;
            }
            return Globals.CanCreateBrain &&
                   CommandBase.MainWindow != null;
        }

        /// <summary>
        /// Each character is XORed with (seed + index*7) % 255, where seed is the sum of the key's
        /// first four characters. With seed 100, index 0 uses 100, index 1 uses 107, and index 23
        /// uses 261 % 255 = 6. Applying it twice with the same key restores the input.
        /// </summary>
        private static string DecodeText(string encoded,
                                         string key) {
            var seed = (char) (key[0] + key[1] +
                               key[2] +
                               key[3]);
            var chars = encoded.ToCharArray();
            for (var index = 0;
                index < chars.Length;
                index++) {
                chars[index] =
                    (char) (chars[index] ^
                            ((seed + index * 7) % 255));
            }

            return new string(chars);
        }
    }
}
