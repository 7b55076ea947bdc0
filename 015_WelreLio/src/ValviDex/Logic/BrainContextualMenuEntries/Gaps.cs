// Gap: the brain list's context menu of ValviDex.Logic ([BrainContextualMenuEntryMetadata("Brain.HideBrain")] class ... :
// BrainContextualMenuEntry, overriding IsVisible / IsEnabled / IsChecked / Execute (MenuEntryContext)) with the brain chosen
// in the list and the desktop app that opens it (Brain.BrainId / AccessorId / IsNewBrainPlaceholder, HasBrain,
// ContextualMenuEntry.IsBrainOpen, DesktopApp.Current / Tabs / EnsureBrainAvailable / OpenBrainInNewWindow, Services.Preferences,
// Services.BrainServices); declared nowhere. The chosen brain, the desktop and the brain-view flag are the ones of the
// brain-list commands (WelreLio.Commands: IListedBrain, IBrainDesktop, BrainCommand.SelectedBrain / ActiveDesktop,
// Command.IsBrainViewActive): the brain list hands its chosen brain in once, the desktop app hands itself in; the marks
// (hidden, favourite) and the brains' kept state are the app's (App.BrainPreferences, App.Brains).
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.Commands;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    /// <summary>Where the menu was opened; the entries read nothing of it.</summary>
    public class MenuEntryContext
    {
    }

    public abstract class ContextualMenuEntry
    {
        /// <summary>The front window shows an open brain (the brain-list entries are off there).</summary>
        public static bool IsBrainOpen { get => WelreLio.Commands.Command.IsBrainViewActive; set => WelreLio.Commands.Command.IsBrainViewActive = value; }

        public virtual bool SupportsMultiSelection => true;

        public virtual bool ShowsInToolbar => true;

        public virtual bool IsVisible(MenuEntryContext context) => true;

        public virtual bool IsEnabled(MenuEntryContext context) => true;

        public virtual bool IsChecked(MenuEntryContext context) => false;

        /// <summary>Runs the entry when it is enabled; answers whether it ran.</summary>
        public bool Run(MenuEntryContext context)
        {
            if (!IsEnabled(context))
                return false;
            Execute(context);
            return true;
        }

        protected abstract void Execute(MenuEntryContext context);
    }

    public abstract class BrainContextualMenuEntry : ContextualMenuEntry
    {
        /// <summary>The brain chosen in the brain list, null when none is.</summary>
        public static IListedBrain SelectedBrain { get => WelreLio.Commands.BrainCommand.SelectedBrain; set => WelreLio.Commands.BrainCommand.SelectedBrain = value; }

        protected IListedBrain Brain => SelectedBrain;

        protected bool HasBrain => Brain != null;
    }
}

namespace ValviDex.Logic
{
    using ValviDex.Logic.BrainContextualMenuEntries;

    /// <summary>The desktop app that shows the brain list and opens its brains.</summary>
    public static class DesktopApp
    {
        public static IBrainDesktop Current { get => WelreLio.Commands.BrainCommand.ActiveDesktop; set => WelreLio.Commands.BrainCommand.ActiveDesktop = value; }

        public static IBrainDesktopTabs Tabs => Current.Tabs;

        /// <summary>Gets the brain ready to open (downloads or upgrades it); answers whether it can be opened.</summary>
        public static bool EnsureBrainAvailable(Guid accessorId, Guid brainId, bool silent) => Current.EnsureBrainAvailable(accessorId, brainId, silent);

        public static void OpenBrainInNewWindow(IListedBrain brain) => Current.OpenBrainInNewWindow(brain);
    }

    /// <summary>The app's services as the brain menu names them.</summary>
    public static class Services
    {
        public static BrainListPreferences Preferences => App.BrainPreferences;

        public static AppBrains BrainServices => App.Brains;

        public static void ToggleHiddenBrain(this BrainListPreferences preferences, Guid brainId, Guid accessorId) => preferences.ToggleHidden(brainId, accessorId);

        public static void ToggleFavoriteBrain(this BrainListPreferences preferences, Guid brainId, Guid accessorId) => preferences.ToggleFavorite(brainId, accessorId);

        /// <summary>Forgets the thoughts the brain had open, so that it opens at its home thought (none given).</summary>
        public static void ResetActiveThoughts(this AppBrains brains, Guid brainId, Guid accessorId, List<Guid> thoughtIds) => brains.SetHistory(brainId, accessorId, thoughtIds);
    }
}
