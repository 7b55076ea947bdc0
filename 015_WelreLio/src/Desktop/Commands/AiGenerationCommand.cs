/*
 * Opens an AI generation window centered on the main window. The window gets fresh settings on
 * first use; later it gets the last used settings pointed at the active thought. CanExecute
 * returns false while any AiWindow is open, and otherwise needs a focused brain window, a
 * signed-in user and AI enabled.
 */
using Xwt;
using WelreLio.Core.Settings;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandId("Brain.AiGeneration")]
    public class AiGenerationCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // Any open AiWindow disables the command, so it cannot start a second one alongside
            // it.
            foreach (AppWindow current in WindowManager.GetOpenWindows())
            {
                if (current is AiWindow)
                {
                    return false;
                }
            }
            return AppCommand.IsBrainWindowFocused && App.IsSignedIn && App.IsAiEnabled;
        }

        protected override void Execute(CommandContext context)
        {
            AiGenerationSettings settings;
            if (App.LastAiGenerationSettings == null)
            {
                settings = new AiGenerationSettings
                {
                    SourceThoughtId = ((BrainSession)AppCommand.ActiveSession).ActiveThought.Id,
                    SourceThought = ((BrainSession)AppCommand.ActiveSession).ActiveThought
                };
            }
            else
            {
                // The stored settings object itself is reused and changed here, keeping earlier
                // options but taking the current thought, with the prompt cleared and the applied
                // flag reset.
                settings = App.LastAiGenerationSettings;
                settings.SourceThoughtId = ((BrainSession)AppCommand.ActiveSession).ActiveThought.Id;
                settings.SourceThought = ((BrainSession)AppCommand.ActiveSession).ActiveThought;
                settings.Prompt = null;
                settings.IsApplied = false;
            }
            AiGenerationWindow window = new AiGenerationWindow(AppCommand.MainWindow.Screen, AppCommand.Services.AiClient, AppCommand.Preferences, AppCommand.ActiveSession, settings);
            Point center = DesktopApplication.Instance.MainWindow.ScreenBounds.Center;
            // The top-left corner is the main window's center minus half the window size; a center
            // of (800,450) and a 400x300 window give (600,300).
            Point location = new Point(center.X - window.Width / 2d, center.Y - window.Height / 2d);
            window.SetLocation(location);
            // This call comes after SetLocation, so the centered position is the one checked
            // against the main window's screen.
            window.KeepOnScreen(AppCommand.MainWindow.Screen);
            window.Show();
        }
    }
}
