/*
 * Raises UI events for the code that calls it: popup messages, prompts whose answer handlers write
 * back into the event args, forwarded notifications and changes in whether anything is selected.
 * The only state is a set of selected ids. The selection event fires true only when that set goes
 * from empty to non-empty, and false only when a removal empties it. Handlers run synchronously on
 * the caller's thread.
 */
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using System;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public class _xxx_x_xxxxx_xx_xx__x__
    {

        public event EventHandler<_x__xx_x_xx_x__xx_x__xx> __xx__xx_x_xx_xx__xxxx;
        public event EventHandler<_xx_x_xxx_xx_xxxxxxx_x_> _x__xx_x__x_x______x_xxx;
        public event EventHandler<_xx_x_xxx_xx_xxxxxxx_x_> __x_xxxx_x__xxx_xx__x_x_;
        public event EventHandler<bool> _xx_xxx_____xx__x__xx__x;

        /// <summary>
        /// Sends a Popup Message Event.
        /// </summary>
        public void _xx_xx_x_xxx_x__x_xx__x(string title, string message)
        {

            // This overload supplies a single localized button label as the only argument.
            _x__xx_x__x_x______x_xxx?.Invoke(this, new _xx_x_xxx_xx_xxxxxxx_x_(title, message, new string[] { _x_xxxx____xxx_x__x_x__x.GetText(Decode("+\u0005\u0003\nêâ½Õê", "\\b±ø²HòS="), 0, false) }));
        }

        /// <summary>
        /// Sends a Popup Message Event.
        /// </summary>
        public void _xx_xx_x_xxx_x__x_xx__x(string title, string message, params string[] arguments)
        {

            _x__xx_x__x_x______x_xxx?.Invoke(this, new _xx_x_xxx_xx_xxxxxxx_x_(title, message, arguments));
        }

        public string __xxxx_x___x__x___xx_xxx(string title, string message, params string[] arguments)
        {
            // The handler must store its answer in these args before returning, because the value
            // is read right after Invoke.
            var eventArgs = new _xx_x_xxx_xx_xxxxxxx_x_(title, message, arguments);
            __x_xxxx_x__xxx_xx__x_x_?.Invoke(this, eventArgs);
            // With no handler attached, this returns whatever the args held when they were
            // created.
            return eventArgs._x_x__xx_xx_xx_x__x__x_;
        }

        /// <summary>
        /// A HashSet, so selecting the same id twice counts once.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<System.Guid> _selectedIds = new System.Collections.Generic.HashSet<System.Guid>();

        public void _xx__xx_x_x______x_xxx__(System.Guid id, bool isSelected)
        {


            if (isSelected)
            {
                // Example: with an empty set, adding A moves the count from 0 to 1 and fires true;
                // adding B then (1 to 2) or A again (no change) fires nothing.
                var countBefore = _selectedIds.Count;
                _selectedIds.Add(id);
                var countAfter = _selectedIds.Count;
                if(countBefore == 0 && countAfter > 0)
                {
                    _xx_xxx_____xx__x__xx__x?.Invoke(this, true);
                    return;
                }
            }
            else
            if (!isSelected)
            {
                // Example: with {A, B}, removing A (2 to 1) fires nothing and removing B (1 to 0)
                // fires false; removing an id that isn't in the set leaves the count unchanged and
                // fires nothing.
                var countBefore = _selectedIds.Count;
                if (_selectedIds.Contains(id))
                {
                    _selectedIds.Remove(id);
                }
                var countAfter = _selectedIds.Count;
                if (countAfter != countBefore && countAfter == 0)
                {
                    _xx_xxx_____xx__x__xx__x?.Invoke(this, false);
                }
            }
        }

        public void _xx_xx_xx_____xxxxx_x___(_x__xx_x_xx_x__xx_x__xx eventArgs)
        {
            // Forwards args built by the caller unchanged.
            __xx__xx_x_xx_xx__xxxx?.Invoke(this, eventArgs);
        }

        public void _____x_x___xxxxx____x_x(__x_xxxx__xx____x__xx_xx kind)
        {

            // The message key stays null unless kind matches the one handled value.
            string text = null;
            if (kind == __x_xxxx__xx____x__xx_xx._x_xx__xxxx____x___xxxx)
            {
                text = Decode("", "8\u008B²A°H\u001FoG¦0©");
            }
            // Uses the single-argument popup overload, so the popup shows one localized button.
            _xx_xx_x_xxx_x__x_xx__x(_x_xxxx____xxx_x__x_x__x.GetText(Decode("", "i\u0002,ºW"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(text, 0, false));

        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255; seed 10 at index 3 gives mask 31, and
        /// the key needs at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));

            return new string(chars);
        }
    }
}
