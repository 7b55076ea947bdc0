/*
 * Arrange command for ascending date-activated order; ArrangeCommand does the saving, rearranging
 * and check state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.DateActivated")]
    public class ArrangeByDateActivatedCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.DateActivatedAscending; }
        }
    }
}
