// Gap: the base of the desktop's actions ([ActionId("Edit.Copy")] class CopyAction : ActionBase ...), used by ~30
// action classes and declared nowhere. Members are the ones its subclasses override; an action runs through Run,
// which asks its rules (IsEnabled, CanExecute) first.
using System;
using WelreLio.ViewModels.Menu;

namespace WelreLio.Desktop.Actions
{
    public abstract partial class ActionBase
    {
        private string _id;

        /// <summary>The id the class is marked with ([ActionId], [Action], [ActionExport], [ActionType] or [WelreLioActionAttribute]).</summary>
        public string Id => _id ??= GetId(GetType());

        public virtual string Title => Id;

        public virtual string Tooltip => Title;

        public virtual string ImageName => null;

        public virtual bool WorksInTextFields => false;

        public virtual bool ShowInToolbar => true;

        public virtual bool ShowInMenu => true;

        public virtual bool IsRepeatable => false;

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

        public static string GetId(Type type)
        {
            foreach (object attribute in type.GetCustomAttributes(false))
            {
                switch (attribute)
                {
                    case ActionAttribute action: return action.Id;
                }
            }
            return null;
        }
    }
}
