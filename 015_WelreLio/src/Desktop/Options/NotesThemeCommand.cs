/*
 * Base class for the notes theme commands. Execution is allowed only while active notes exist and
 * the parameter is null or has a nonzero Source. Execute forwards to the virtual
 * ExecuteNotesAction, which subclasses override. The class also provides the shared Notes
 * accessor, message service, logger, theme file extension and dialog file pattern.
 */
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Options
{
    public class NotesThemeCommand : AppCommand
    {
        /// <summary>
        /// For example, a null parameter with active notes gives true, while a parameter whose
        /// Source is 0 gives false even when notes exist.
        /// </summary>
        public override bool CanExecute(CommandParameter parameter) => Workspace.ActiveNotes != null && (parameter == null || parameter.Source != 0);

        protected override void Execute(CommandParameter parameter)
        {
            ExecuteNotesAction();
        }
        /// <summary>
        /// Does nothing by default, so a subclass that does not override it runs as a no-op.
        /// </summary>
        public virtual void ExecuteNotesAction()
        {

        }

        public override bool CreatesUndo => false;
        public override bool RestoresFocus => false;

        /// <summary>
        /// Evaluated on every access, so it always reflects the notes that are active at that
        /// moment.
        /// </summary>
        public NotesController Notes => Workspace.ActiveNotes;
        protected readonly IMessageService Messages = MessageService.Default;
        protected static readonly ILogger Logger = LogManager.GetLogger(Decode("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000Cj_ZS$\"7)O&\0\u0002\u0018÷ßúüÍÂíÚÑ®«¿¼\u009D\u0087\u009E\u0091", ""));

        /// <summary>
        /// Declared before NotesThemeFilePattern, which reads it during static initialization.
        /// Moving it below would leave the pattern built from null.
        /// </summary>
        public static string NotesThemeExtension = Decode("^DJ< 6", "#Ñ(\u0013%ãp\u0017¬\u0018È{Â");
        /// <summary>
        /// On Mac the pattern is the bare extension. Other platforms prepend a decoded prefix.
        /// </summary>
        public static string NotesThemeFilePattern = RuntimePlatform.IsMac ? NotesThemeExtension : Decode("äû", "\"òoJ6@Ú =") + NotesThemeExtension;

        /// <summary>
        /// XORs each character with (seed + 7 × i) mod 255, with seed as the sum of the key's first
        /// four characters. Keys shorter than four characters return the text unchanged.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
