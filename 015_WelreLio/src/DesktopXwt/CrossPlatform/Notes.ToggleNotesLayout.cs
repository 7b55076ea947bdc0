/*
 * Flips a notes layout setting between two values, then calls a method on every view returned for
 * Guid.Empty.
 */
using System;
using Ixlerio;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopXwt.CrossPlatform
{
    [_xx__xxx______x_____x_xx("Notes.ToggleNotesLayout")]
    public class NotesToggleNotesLayoutCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_ != null;
        }
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // The first named value becomes the second. Any other value, including the second,
            // becomes the first.
            _x_xx__xx__x_xxx___x_xx_.Settings.____xxx_xxxxxxx_xxx__x_x =  
                _x_xx__xx__x_xxx___x_xx_.Settings.____xxx_xxxxxxx_xxx__x_x == Ixlerio.__xx__xxxx_x_____xxxxxx.__x_xx____x_xx____x_x_x ? 
                Ixlerio.__xx__xxxx_x_____xxxxxx.__x_xxx___x__xx_x___x_x : 
                Ixlerio.__xx__xxxx_x_____xxxxxx.__x_xx____x_xx____x_x_x;
            
            // Each view is called only after the setting has been written.
            foreach (var item in DesktopMainWindow.GetBrainViews( Guid.Empty))
            {
                item.__x__xx__x_xx_____xx_xx_();
            }
        }
    }
}
