/*
 * Command that shows a ___x___x_xxx__xx__xxxxx window for the target brain and keeps at most one
 * per brain. Each window gets a data object opened on the brain, and its Closed handler removes
 * the map entry and closes that object.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.Statistics")]
public class CT_Statistics : BrainCommandBase
{
    /// <summary>
    /// Maps the brain's _x_xx_xxx_xx_xxx__xxxxx Guid to its window; an entry lives from the
    /// window's creation until its Closed event.
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Guid, ___x___x_xxx__xx__xxxxx> openWindows = new System.Collections.Generic.Dictionary<System.Guid, ___x___x_xxx__xx__xxxxx>();

    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ brain = TargetBrain;
        // A repeated request for the same brain shows the existing window instead of building a
        // second one.
        if (openWindows.ContainsKey(brain._x_xx_xxx_xx_xxx__xxxxx))
        {
            ((Xwt.WindowFrame)openWindows[brain._x_xx_xxx_xx_xxx__xxxxx]).Show();
            return;
        }
        WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brainData = _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_>();
        brainData.__xx__x__xxx_x_x_x_xx(brain, (string)null, false);
        ___x___x_xxx__xx__xxxxx window = new ___x___x_xxx__xx__xxxxx(brainData);
        openWindows.Add(brain._x_xx_xxx_xx_xxx__xxxxx, window);
        ((Xwt.WindowFrame)window).Closed += new System.EventHandler((object sender, System.EventArgs e) => {
            // Removing the entry lets the next request build a fresh window with newly opened
            // data.
            openWindows.Remove(brain._x_xx_xxx_xx_xxx__xxxxx);
            brainData._x__xxx_xxx_xxxxxxxxx_x(false);
            return;
        });
        window.__x_x_x_x___x___x_x_xx_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);
    }

    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain && !TargetBrain._xxx_x_x____xx__xx__x_;
    }

    public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain;
    }
}
