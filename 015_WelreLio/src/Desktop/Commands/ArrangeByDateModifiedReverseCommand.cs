/*
 * Arrange command for descending date-modified order; ArrangeCommand handles the saving,
 * rearranging and check state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.DateModifiedReverse")]
    public class ArrangeByDateModifiedReverseCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.DateModifiedDescending; }
        }
    }
}
