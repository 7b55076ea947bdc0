/*
 * Adds a command that restores a forgotten thought. IsApplicable needs a loaded brain and a
 * selected thought whose ForgottenDateTime is set. CanEvaluate also needs the brain to allow
 * editing of the selection. Evaluating restores the thought and repaints the current view.
 */
namespace WelreLio.Desktop.DesktopApplication.Expressions.Knowledge.Thought
{
    [Expression("Thought.RememberThought")]
    public class RememberThoughtExpression : RootExpression
    {
        public override bool CanEvaluate(ExpressionContext expressionContext)
        {
            return IsApplicable(expressionContext) &&
                Brain.IsEditable(SelectedItem.EntityType, SelectedItem.Id);
        }

        public override bool IsApplicable(ExpressionContext expressionContext)
        {
            if (!IsBrainLoaded)
            {
                return false;
            }

            // Only the record's Thought is null-checked, so GetThoughtRecord must return a record
            // for the selected id.
            var thought = Brain.GetThoughtRecord(SelectedItem.Id).Thought;

            return thought != null && thought.ForgottenDateTime.HasValue;
        }
        
        public override string GetTitle(ExpressionContext expressionContext)
        {
            // With no selection, an empty string fills the name placeholder.
            return Localizer.GetText(Strings.___thought_name_escaped_delimiter + TitleSuffix, new[] { SelectedItem == null ? "" : SelectedItem.Name });
        }

        protected override void EvaluateImpl(ExpressionContext childContext)
        {
            Brain.RememberThought(SelectedItem.Id);

            // With no current view there is nothing to repaint.
            if (Brain.CurrentView != null)
            {
                Brain.CurrentView.Invalidate();
            }
        }
    }
}
