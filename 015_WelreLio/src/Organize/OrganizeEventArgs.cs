/*
 * Event data holding a point, a list of BrainItem objects and an IsCopy flag, plus a Handled flag
 * that starts false and is a public field any handler can set.
 */
namespace WelreLio.Organize
{
    public class OrganizeEventArgs : System.EventArgs
    {
        public Xwt.Point Location;
        public System.
            Collections.
            Generic.
            List<WelreLio.Model.
        BrainItem>
        Items;
        public bool Handled;
        public bool IsCopy;
        public OrganizeEventArgs(
            Xwt.Point location,
            System.Collections.Generic
            .List<WelreLio.Model.
            BrainItem>
            items,
            bool isCopy)
        {
            Location = location;
            // The caller's list reference is stored as is, so changes made through Items show in
            // the caller's list.
            Items = items;
            IsCopy = isCopy;
            Handled = false;
        }
    }
}
