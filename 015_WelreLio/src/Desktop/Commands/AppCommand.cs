// Gap: the base of the desktop's commands ([Command("Edit.Undo")] class UndoCommand : AppCommand ...); used by
// ~45 command classes, the command manager and the shortcut editor, and declared nowhere; its twin copies
// (UpgradeCommand.cs / Application.Upgrade.cs ...) name it CommandBase. Members are the ones its subclasses
// override and its callers call.
using System;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        private string _name;

        public static object ActiveSession { get; set; }

        /// <summary>The name the class is marked with ([Command], [CommandId], [CommandName], [CommandDescription] ..., or an action's [Action] or [RegisterControl]).</summary>
        public string Name => _name ??= GetName(GetType());

        public virtual string Key => Name;

        public virtual string Title => _x_xxx__x__xxx___xx_x__;

        public virtual string DisplayName => ___xxx_x_x_xx_xx_x__x___;

        public virtual string ___xxx_x_x_xx_xx_x__x___ => Title;

        public virtual string ModeText => null;

        public virtual bool IsCustomizable => true;

        public virtual bool RestoresFocus => _x__x_x_x__x__xxxxxx__xx;

        public virtual bool CreatesUndo => _x_xx_xxxx_xxx__x_xxxxxx;

        public virtual bool RecordsUndo => true;

        public virtual bool IsRecordable => true;

        public virtual bool IsCheckable => false;

        public virtual bool ShowInToolbar => true;

        public virtual string ToolTip => _x____xx___x___xxxx_xxx;

        public virtual string Description => DisplayName;

        public virtual string Label => Title;

        public virtual string LabelKey => Key;

        public virtual string IconName => null;

        public virtual bool ShowInMenu => ___x__xx_xxxx_x________x;

        public virtual bool ___x__xx_xxxx_x________x => true;

        /// <summary>Whether the command search lists the command.</summary>
        public virtual bool __x__xxx_xx__xxx_x__x_x => true;

        public virtual bool IsUndoable => CreatesUndo;

        public virtual bool IsToggle => IsCheckable;

        public virtual bool IsDestructive => false;

        public virtual bool IsRepeatable => false;

        public virtual bool ShowInContextMenu => true;

        public virtual bool IsShownInToolbar => ShowInToolbar;

        public virtual string Tooltip => ToolTip;

        public virtual bool CanExecute(CommandContext context) => __x__x_xxxxx_x_x__x____x(context);

        public virtual bool __x__x_xxxxx_x_x__x____x(CommandContext context) => __xxxx_xxx__x__xxx____x_(context);

        public virtual bool IsEnabled(CommandContext context) => CanExecute(context);

        public virtual bool IsVisible(CommandContext context) => _x_xx___xx_xxxx_x_xx(context);

        public virtual bool IsChecked(CommandContext context) => false;

        public virtual bool IsAvailable(CommandContext context) => _x_xx__x_______xx_xxxx(context);

        public virtual bool _x_xx__x_______xx_xxxx(CommandContext context) => true;

        public virtual bool IsActive(CommandContext context) => IsChecked(context);

        public virtual string GetTitle(CommandContext context) => Title;

        public virtual string GetText(CommandContext context) => GetTitle(context);

        public virtual string GetLabel(CommandContext context) => Label;

        public virtual string GetLocationText(CommandContext context) => null;

        public virtual string GetDescription(CommandContext context) => DisplayName;

        public virtual string GetTooltip(CommandContext context) => GetDescription(context);

        public virtual string GetToolTip(CommandContext context) => GetTooltip(context);

        /// <summary>Runs the command when its rules allow it; answers whether it ran.</summary>
        public bool Run(CommandContext context)
        {
            if (!IsEnabled(context) || !CanExecute(context))
                return false;
            Execute(context);
            return true;
        }

        protected virtual void Execute(CommandContext context)
        {
            _____xx__x_xx_x_xx_xx___(context);
        }

        protected virtual void _____xx__x_xx_x_xx_xx___(CommandContext context) => ___x_xx___x__xx_x__x_xx_(context);

        protected virtual void OnExecute(CommandContext context)
        {
            ExecuteCore(context);
        }

        protected virtual void ExecuteCore(CommandContext context)
        {
            RunInternal(MenuCommand.ActiveBrainScreen);
        }

        public static string GetName(Type type)
        {
            foreach (object attribute in type.GetCustomAttributes(false))
            {
                switch (attribute)
                {
                    case CommandAttribute command: return command.Name;
                    case ActionAttribute action: return action.Id;
                    case WelreLio.Desktop.Notes.RegisterControlAttribute control: return control.Name;
                    case global::WelreLio._x_x_x_________xx_____x.__xx__x_xx__xx_xxxx_xxx_Attribute marked: return marked._x____xx_x_xx__x_xx_x_;
                }
            }
            return null;
        }
    }
}
