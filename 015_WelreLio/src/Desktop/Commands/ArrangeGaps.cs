// Gap: what the View.Arrange.* commands (Commands/control_8.cs, on their base Commands/ArrangeCommand.cs) read and change,
// declared nowhere: the order a brain arranges a thought's children in (WelreLio.Common.BrainSettings.ArrangeOrder: by
// name, type, date modified, created or activated, each also reversed; the core's built WelreLio.Core.Model.ThoughtSortOrder
// under the names the desktop gives it, with its values), the brain setting that keeps it
// (BrainSettings.BrainSettingKey.ChildArrangeOrder), the brain open on the desktop as a local brain (WelreLio.Model.LocalBrain:
// its Settings.ArrangeOrder, SetSetting(key, value) with the value as ArrangeOrder.ToString() writes it, and View.Rearrange)
// and whether one is open (DesktopCommand.IsBrainOpen, DesktopCommand.CurrentBrain: the brain of the session in front, else
// the brain chosen outside a window, as AppCommand.IsBrainEditable reads it). A brain arranges by type until set
// otherwise, as the core's BrainSettings starts. The map showing the brain follows View.Rearranging and lays the children out again.
using System;
using CoreSortOrder = WelreLio.Core.Model.ThoughtSortOrder;

namespace WelreLio.Common
{
    public static class BrainSettings
    {
        public enum ArrangeOrder
        {
            Name = CoreSortOrder.Name,
            Type = CoreSortOrder.Type,
            DateModified = CoreSortOrder.Modified,
            DateCreated = CoreSortOrder.Created,
            DateActivated = CoreSortOrder.Activated,
            DateModifiedReverse = CoreSortOrder.ModifiedReverse,
            DateCreatedReverse = CoreSortOrder.CreatedReverse,
            DateActivatedReverse = CoreSortOrder.ActivatedReverse,
            NameReverse = CoreSortOrder.NameReverse,
            TypeReverse = CoreSortOrder.TypeReverse,
        }

        public enum BrainSettingKey
        {
            /// <summary>The order a thought's children are arranged in (an ArrangeOrder name).</summary>
            ChildArrangeOrder,
        }
    }
}

namespace WelreLio.Model
{
    /// <summary>A brain kept in the local data folder, with the settings the desktop's view commands change.</summary>
    public class LocalBrain : Brain
    {
        public LocalBrainSettings Settings { get; } = new LocalBrainSettings();

        /// <summary>The view showing the brain.</summary>
        public LocalBrainView View { get; } = new LocalBrainView();

        public void SetSetting(WelreLio.Common.BrainSettings.BrainSettingKey key, string value)
        {
            switch (key)
            {
                case WelreLio.Common.BrainSettings.BrainSettingKey.ChildArrangeOrder:
                    Settings.ArrangeOrder = Enum.Parse<WelreLio.Common.BrainSettings.ArrangeOrder>(value);
                    break;
            }
        }
    }

    public class LocalBrainSettings
    {
        public WelreLio.Common.BrainSettings.ArrangeOrder ArrangeOrder { get; set; } = WelreLio.Common.BrainSettings.ArrangeOrder.Type;
    }

    public class LocalBrainView
    {
        /// <summary>Raised when the brain's thoughts are to be laid out again (their order changed).</summary>
        public event Action Rearranging;

        public void Rearrange() => Rearranging?.Invoke();
    }
}

namespace WelreLio.Desktop.Commands
{
    public abstract partial class DesktopCommand
    {
        /// <summary>The brain open in front: the session's, else the one chosen outside a window; null when none is.</summary>
        public static WelreLio.Model.Brain CurrentBrain => ((WelreLio.Model.BrainSession)ActiveSession)?.Brain ?? WelreLio.Model.BrainContext.CurrentBrain;

        public static bool IsBrainOpen => CurrentBrain != null;
    }
}
