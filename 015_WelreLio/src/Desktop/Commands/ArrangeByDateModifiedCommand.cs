/*
 * Arrange command for ascending date-modified order; ArrangeCommand does the saving, rearranging
 * and check state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.DateModified")]
    public class ArrangeByDateModifiedCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.DateModifiedAscending; }
        }
    }
}
