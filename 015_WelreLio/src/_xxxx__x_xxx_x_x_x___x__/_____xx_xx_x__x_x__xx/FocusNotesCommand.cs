/*
 * Brings the tool window forward, activates notes on a component reached through the base class,
 * and calls a method on its notes editor. It then sets focus on another member of that component.
 * It runs only while the base class flag allows it.
 */
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.FocusNotes")]
    public class FocusNotesCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ToolWindow.BringToFront();
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.ActivateNotes();
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.NotesEditor.____xx_xxx____xxxxx_x_x_();
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_._xxx__xxxxx_xxx___x_x__x.SetFocus();
        }
    }
}
