/*
 * Removes the icon attachment from a thought typed as Folder. The thought comes from the active
 * __x_xx_xx_x____x___x__x object when there is one, otherwise from the current selection, and
 * CanExecute and OnExecute choose it the same way. Removal finds the Attachments entry of type
 * Icon and passes its value to the _x__x__x__xx_____xx removal call. After that, the active
 * object, if any, gets a follow-up call.
 */
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Icon.DeleteIcon")]
    public class DeleteIconCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// With the active object present, the check needs a Folder thought plus Write permission
        /// on that thought's Id. Without it, the check needs the first context flag, a selected
        /// Folder thought and the second context flag, and it does no permission check.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x parameter)
        {
            if (__x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null)
            {
                return __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x__xx______xx___x_x_xx.___x__x__x_x_xxxxxxx__x.__x____xxxxxx_x_xx_x_xx ==
                       __xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.Folder &&
                       ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xxxx_x_xxxxxx___x___x_(
                           __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Write,
                           ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)__x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x__xx______xx___x_x_xx).Id);
            }

            return ____xx___x__x__xxxxxxx__.__x_xxx____xxxx_xx_xxx &&
                   ((__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__).___x__x__x_x_xxxxxxx__x.__x____xxxxxx_x_xx_x_xx ==
                   __xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.Folder &&
                   ____xx___x__x__xxxxxxx__.__x__x_xx_x_x_xx__x__xx;
        }

        protected override void OnExecute(___________x_xxxxx_xx_x parameter)
        {
            var thought = __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null
                              ? __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x__xx______xx___x_x_xx
                              : (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__;

            // Tested again here, so a direct execute on a thought that is not a Folder does
            // nothing.
            if (thought.___x__x__x_x_xxxxxxx__x.__x____xxxxxx_x_xx_x_xx != __xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.Folder)
            {
                return;
            }

            // Loads the thought's Attachments list, with the flags true and false, and List.Find
            // returns the first item whose type is Icon.
            var iconItem =
                ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._x_xxxxx_xx_x_xx__xx_xx_(
                    ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id,
                    __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Attachments, true, false).
                                                              Item.Find(
                                                                  item =>
                                                                  item._x_xxxxxx_xxx_xxxx_xxxxx ==
                                                                  __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.Icon);

            ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.__xx___x__xx___xx__x_xx_(iconItem.__x__x_xxxxx__xx_xxxx___, true);

            // Only the active object receives this follow-up call. On the selection path, the
            // removal call above is the whole effect.
            if (__x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null)
            {
                __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x_xxx__xxxx__xxx();
            }
        }
    }
}
