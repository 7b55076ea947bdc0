/*
 * Command that opens the stock icon selector dialog for the model thought from the main window,
 * limited to ordinary, type and tag thoughts, and refused while keyboard navigation is busy. When
 * a training window exists, the dialog is registered on it before opening, and hiding the dialog
 * clears that reference and disposes the training window.
 */
namespace WelreLio.Icon
{
    using System;
    using Xwt;
    using WelreLio.Data;

    [UiCommandType("Icon.SelectStockIcon")]
    public class SelectStockIcon : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            if (!this.IsVisible(context) || !IsEnabled)
            {
                return false;
            }

            if (KeyboardNavigationView.IsBusy)
            {
                return false;
            }

            return true;
        }

        public override bool IsVisible(CommandContext context)
        {
            return IsMainWindowCommand && ((Thought)Model).Kind is ThoughtKind.Normal or ThoughtKind.Type or ThoughtKind.Tag;
        }

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            var thought = (Thought)Model;
            var dialog = new StockIconSelectorDialog(UIContext.MainForm, UIContext.CurrentBrain, thought);
            if (TrainingSession.TrainingWindow != null)
            {
                TrainingSession.TrainingWindow.Dialog = dialog;
            }

            // Attached before Open so the handler is in place however soon the dialog hides; it
            // tests the training window again at hide time instead of reusing the earlier check.
            dialog.Hidden += (_, _) =>
            {
                if (TrainingSession.TrainingWindow != null)
                {
                    TrainingSession.TrainingWindow.Dialog = null;
                    TrainingSession.TrainingWindow.Dispose();
                }
            };

            dialog.Open();
        }
    }
}
