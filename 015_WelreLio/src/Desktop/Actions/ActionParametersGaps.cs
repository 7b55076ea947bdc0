// Gap: the parameters the thought actions of WelreLio.Desktop.Actions run with ([Action("Thought.SetDynamicWallpaper")]
// class SetDynamicWallpaperAction : DynamicWallpaperActionBase; IsAvailable / IsEnabled / GetText / DoIt(ActionParameters))
// and what they reach through BrainAction (Brain, ActiveThought, HasActiveThought); declared nowhere. An action run with
// parameters asks IsAvailable and IsEnabled first, then does its work in DoIt. BrainAction.Brain is the brain open in the
// front window (App.Brain, the core's runtime brain, whose GetThoughts / SetWallpaper / GetThoughtInfo the actions call);
// its active thought is the one the actions act on. BrainThoughts.FindById is the look-up the core writes as Find.
// DialogHelper.PrepareDialog is called before a file dialog is shown, as FileDialogHelper.Prepare is by the commands.
using System;

namespace WelreLio.Desktop.Actions
{
    /// <summary>What an action is run with (from a menu, a key or a toolbar).</summary>
    public class ActionParameters : ActionContext
    {
    }

    public abstract partial class ActionBase
    {
        public virtual bool IsAvailable(ActionParameters parameters) => true;

        public virtual bool IsEnabled(ActionParameters parameters) => CanExecute(parameters);

        public virtual string GetText(ActionParameters parameters) => Title;

        protected virtual void DoIt(ActionParameters parameters)
        {
            OnExecute(parameters);
        }
    }

    public abstract partial class BrainAction
    {
        /// <summary>The brain open in the front window; null while none is.</summary>
        protected static new WelreLio.Core.Brain Brain => App.Brain;

        protected static WelreLio.Core.Model.Thought ActiveThought => Brain?.ActiveThought;

        protected static bool HasActiveThought => ActiveThought != null;
    }

    public static class BrainThoughtsExtensions
    {
        public static WelreLio.Core.Model.Thought FindById(this WelreLio.Core.BrainThoughts thoughts, Guid thoughtId) => thoughts.Find(thoughtId);
    }

    public static class DialogHelper
    {
        public static void PrepareDialog() => WelreLio.Desktop.Commands.FileDialogHelper.Prepare();
    }
}
