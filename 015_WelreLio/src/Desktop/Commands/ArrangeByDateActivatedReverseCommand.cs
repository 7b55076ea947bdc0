/*
 * Arrange command for descending date-activated order; ArrangeCommand handles the saving,
 * rearranging and check state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.DateActivatedReverse")]
    public class ArrangeByDateActivatedReverseCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.DateActivatedDescending; }
        }
    }
}
