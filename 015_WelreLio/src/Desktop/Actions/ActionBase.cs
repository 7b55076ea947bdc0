// Gap: the base of the desktop's actions ([ActionId("Edit.Copy")] class CopyAction : ActionBase ...), used by ~30
// action classes and declared nowhere. Members are the ones its subclasses override; an action runs through Run,
// which asks its rules (IsEnabled, CanExecute) first.
// The action base is the command base under another name: the project writes these actions as commands too
// ([Command("Navigate.Down")] class NavigateDownCommand : AppCommand in Desktop/Commands/Navigate.cs, the same rules and moves;
// [KeyboardCommand("Edit.SearchThis")] class SearchThisCommand : AppCommand in Desktop/CurrentPlatform; Edit.CenterSelectionInVisibleArea
// on its folder's command base, whose app controller makes and names every subclass), and its Navigate.Enter looks an action up
// as ActionRegistry.Get<T>() where the command's twin writes CommandManager.Get<T>(). So an action is an AppCommand, held by the
// command manager under its id, and run by it with its command context: from the keyboard as the key press, else as the menu's item.
using System;
using WelreLio.ViewModels.Menu;

namespace WelreLio.Desktop.Actions
{
    public abstract partial class ActionBase : WelreLio.Desktop.Commands.AppCommand
    {
        /// <summary>The id the class is marked with ([ActionId], [Action], [ActionExport], [ActionType], [WelreLioActionAttribute] or [ActionInfo]).</summary>
        public string Id => Name;

        public override string Title => Id;

        public override string Tooltip => Title;

        public virtual string ImageName => null;

        public virtual bool WorksInTextFields => false;

        public override bool ShowInToolbar => true;

        public override bool ShowInMenu => true;

        public override bool IsRepeatable => false;

        public virtual bool CanExecute(ActionContext context) => true;

        public virtual bool IsEnabled(ActionContext context) => context switch
        {
            BrainMenuHierarchyItem item => IsEnabled(item),
            KeyboardHandlingResult keyboardResult => IsEnabled(keyboardResult),
            ActionParameters parameters => IsEnabled(parameters),
            _ => CanExecute(context)
        };

        /// <summary>Whether the action can run from the brain menu's item.</summary>
        public virtual bool IsEnabled(BrainMenuHierarchyItem item) => CanExecute(item);

        public virtual bool IsVisible(ActionContext context) => true;

        public virtual bool IsAvailable(ActionContext context) => context is not ActionParameters parameters || IsAvailable(parameters);

        public virtual string GetTitle(ActionContext context) => context is KeyboardHandlingResult keyboardResult ? GetTitle(keyboardResult) : Title;

        public virtual string GetText(ActionContext context) => context is ActionParameters parameters ? GetText(parameters) : GetTitle(context);

        public virtual string GetTooltip(ActionContext context) => Tooltip;

        /// <summary>Runs the action when its rules allow it; answers whether it ran.</summary>
        public bool Run(ActionContext context)
        {
            if (!IsAvailable(context) || !IsEnabled(context) || !CanExecute(context))
                return false;
            Execute(context);
            return true;
        }

        protected virtual void Execute(ActionContext context)
        {
            if (context is BrainMenuHierarchyItem item)
                Execute(item);
            else if (context is KeyboardHandlingResult keyboardResult)
                Execute(keyboardResult);
            else if (context is ActionParameters parameters)
                DoIt(parameters);
            else
                OnExecute(context);
        }

        /// <summary>Runs the action from the brain menu's item.</summary>
        protected virtual void Execute(BrainMenuHierarchyItem item)
        {
            OnExecute(item);
        }

        protected virtual void OnExecute(ActionContext context)
        {
        }

        private static ActionContext AsAction(CommandContext context) =>
            context?.Source is CommandSource.Keyboard or CommandSource.Shortcut ? new KeyboardHandlingResult() : new BrainMenuHierarchyItem();

        public override bool IsVisible(CommandContext context) => IsVisible(AsAction(context));

        public override bool CanExecute(CommandContext context) => IsAvailable(AsAction(context)) && IsEnabled(AsAction(context)) && CanExecute(AsAction(context));

        protected override void Execute(CommandContext context) => Execute(AsAction(context));
    }
}
