/*
 * Arrange command for descending date-created order; ArrangeCommand handles the saving,
 * rearranging and check state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.DateCreatedReverse")]
    public class ArrangeByDateCreatedReverseCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.DateCreatedDescending; }
        }
    }
}
