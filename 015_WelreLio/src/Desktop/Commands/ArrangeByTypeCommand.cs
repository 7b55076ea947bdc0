/*
 * Arrange command for ascending type order; the shared ArrangeCommand base does the saving,
 * rearranging and check state.
 */
using Model = WelreLio.Core.Model;

// ReSharper disable once CheckNamespace
namespace WelreLio.Desktop.Commands
{
    [Command("View.Arrange.Type")]
    public class ArrangeByTypeCommand : ArrangeCommand
    {
        protected override Model.ArrangeMode ArrangeMode
        {
            get { return Model.ArrangeMode.TypeAscending; }
        }
    }
}
