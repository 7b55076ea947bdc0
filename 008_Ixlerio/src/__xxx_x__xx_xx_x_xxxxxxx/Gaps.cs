// The fields of DrawingView.Operation that its constructor sets and no part of the class declares.
namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public partial class DrawingView
    {
        private partial class Operation
        {
            private readonly OperationKind _x_x_x___x____xx_xx__;
            private readonly int _xx____xxx_xx_xxxx_x_x;
            private readonly int __xxx_x_x_x_x_x_xx___x_;
        }
    }
}
