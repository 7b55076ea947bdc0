/*
 * Arrange command for descending name order; ArrangeCommand does the saving, rearranging and check
 * state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.NameReverse")]
    public class ArrangeByNameReverseCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.NameDescending; }
        }
    }
}
