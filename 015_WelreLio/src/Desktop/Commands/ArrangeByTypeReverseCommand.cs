/*
 * Arrange command for descending type order; ArrangeCommand does the saving, rearranging and check
 * state.
 */
using Model = WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.TypeReverse")]
    public class ArrangeByTypeReverseCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.TypeDescending; }
        }
    }
}
