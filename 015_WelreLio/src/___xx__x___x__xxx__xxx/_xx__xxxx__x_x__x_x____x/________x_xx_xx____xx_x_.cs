/*
 * Command tagged with the "Notes.CreateDocument" key. Running it calls a panel method with false,
 * then builds a _xx__xxx_x__xx_x_x__x_x from two static values and a one-element Guid list, and
 * invokes that object with a third static value.
 */
using System.Collections.Generic;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.CreateDocument")] 

    public class ________x_xx_xx____xx_x_ : __x____xxxxx_xxx__xx__xx
    {        
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x notesPanel)
        {
            notesPanel.__xxxxx_x_xxx__x_x_x_x_(false);

            List<System.Guid> relatedBrains = new List<System.Guid>();
            // The list holds only the panel's current Guid.
            relatedBrains.Add(notesPanel._x_xxxxx___x____x__x___x);
            _xx__xxx_x__xx_x_x__x_x customNoteFunctionality = new _xx__xxx_x__xx_x_x__x_x(_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x, relatedBrains, _x___xx_x_xx__xxx___xx_x._x_xx_x_xxx_x__xx_xx____.___xx___x_xx_x__x_x_xxx_());
            customNoteFunctionality.____xx_______xxx_xxx_xx_(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx);
        }
    }
}
