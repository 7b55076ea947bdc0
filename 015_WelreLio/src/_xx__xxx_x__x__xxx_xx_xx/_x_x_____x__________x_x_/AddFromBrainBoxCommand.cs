namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Attachment.AddFromBrainBox")]
    public class AddFromBrainBoxCommand : ________x__x_x_x_xx__x_
    {
        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x parameter)
        {
            _xxx__x___xxx__x__x_x___ dialog =
                new _xxx__x___xxx__x__x_x___(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____,
                                             ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_, ________x__x_x_x_xx__x_._x_x_xx_xxxxx____, true);
            Xwt.Point mouseLocation = Xwt.Desktop.MouseLocation;
            // Subtracting half the dialog's size from the pointer position centres the dialog on
            // the pointer, so Width and Height must already hold their final values here.
            dialog.X = mouseLocation.X - dialog.Width / 2d;
            dialog.Y = mouseLocation.Y - dialog.Height / 2d;
            dialog._x__xx_xx_xx__xxxxx_x_xx(_x__x__x___x_x__xxxx_x.MainWindow.Screen);
            dialog.Show();
        }
    }
}
