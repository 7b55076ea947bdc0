/*
 * Arrange command for ascending date-created order; ArrangeCommand does the saving, rearranging
 * and check state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.DateCreated")]
    public class ArrangeByDateCreatedCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.DateCreatedAscending; }
        }
    }
}
