/*
 * Part of a stage controller that checks whether an entry is marked, sets a span from a position,
 * and rescales around an anchor point. The two public-facing setters each update shared fields and
 * then call the same refresh method.
 */
using System;
using System.Linq;
using WelreLio.__xx____x____xxxx_____xx;

namespace WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____;

public partial class _xxxx__xxx_x__xx_x__xx_ : IStageController
{

    bool IsEntryMarked(Guid entryId)
    {
    	// SingleOrDefault throws if several entries share the id; when none matches, the method
    	// returns false.
    	var match = _xx_xxxxxx__x_x__x_xxxx_.SingleOrDefault(
			entry => entry._xxxx_x_____x_xxxx____xx._xx_x___xxx__x__xxxxx__x == entryId);
		return match != null && match._xxxx_x_____x_xxxx____xx.___x_xx_____xx__x_xxxx_;
    }

    public void _x_x__x___x_________x()
    {
        ___xxx_x__x_x_x__x___x__ = _xx_____xxx__xxx___x__xx.__x_x___xxx_xxx_x_______ * 0.25f;
        _xx_x_xx_x___x__xx_xx_x();
    }
    void UpdateSpanFromPosition(float position)
    {
        DateTime endTime;
        if(IsEntryMarked(_xxx_xxxx_x__x__xx_.Value) == true)
        {
            // Marked entries pass an extra 1440 argument when the position is converted to an end
            // time.
            endTime = ___xxx__xx_xx_xxx___x__x(_xxxx______xxx___xx_x(position), 1440);
        }
        else
        {
            endTime = ___xxx__xx_xx_xxx___x__x(_xxxx______xxx___xx_x(position));
        }
        _x__x_x____x____xx_ = endTime - ___xxxx_x___x_x__xx_xx;

        __xxxxxx__xxxxxxx_xx_xx = _xxx_xxxx_x__x__xx_.Value;
        _xx_x_xx_x___x__xx_xx_x();
    }
    void ApplyScale(double newScale, float anchor)
    {
        var previousScale = ___xxxx_____xx___x____x;
        ___xxxx_____xx___x____x = newScale;
        var ratio = ___xxxx_____xx___x____x/previousScale - 1.0;
        var distance = anchor-___xxx_x__x_x_x__x___x__;
        _x__x_xxxx_xxxxx_x_x__x -= ratio * distance/___xxxx_____xx___x____x;
        _xx_x_xx_x___x__xx_xx_x();
    }
}
