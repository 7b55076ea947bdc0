/*
 * Holds shared state for abstract steps and a preparable base class that runs its preparation hook
 * at most once. The context keeps a source, settings, options, a growing list of records and a
 * string set. While a connection is set, it also exposes a scope built from that connection. The
 * run method sets the connection, invokes the action, then clears both connection and scope. The
 * base class records the first call. Later calls report through the handler instead of running the
 * hook again.
 */
using System;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xxxxxxx__x__xx_xxx_
{
    /// <summary>
    /// Each step receives the shared context and does its work through it.
    /// </summary>
    internal abstract class _x_xx_x_x_x_xxx_xx_x_x__
    {
        public abstract void __xxx_xx_x_xxx__x__x____(___x_xxx_______xxxx__xx context);
    }

    /// <summary>
    /// A plain holder of two strings, one value and two preparable items, with no behaviour of its
    /// own.
    /// </summary>
    public sealed class __x_xxx_xx__xx_x_xxx_xxx
    {
        public string __x_x_x_x_xx_xxxxxx__ { get; set; }
        public string __x__xxx__x_____x__xx_ { get; set; }
        public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____ _x____xxx_xxxx___xx_xxxx { get; set; }
        public _xxxx_x___xx__x_xx_xx__ _x___x__xxxxx_x_xxx_____ { get; set; }
        public _xxxx_x___xx__x_xx_xx__ _xxxx______xxxx_xx_xxx__ { get; set; }
    }

    internal sealed class ___x_xxx_______xxxx__xx
    {
        public WelreLio._xxx_____xx_x_x_xx__x.__x__x_xxxxxx_x__xx____ _x__xx___xxx__x__xxx_x_x
        {
            // Reads through the source on every get instead of storing a copy.
            get => _x_x_x_xxx_x_x__x_xxxx_._x_xx___x_xx_x_xxx___xx;
        }
        /// <summary>
        /// The list reference never changes; callers add to and read from the same instance.
        /// </summary>
        public System.Collections.Generic.List<__x_xxx_xx__xx_x_xxx_xxx> _xx_x_x__x_xxxx_x_x__x { get; } = new System.Collections.Generic.List<__x_xxx_xx__xx_x_xxx_xxx>();
        /// <summary>
        /// Adding a string that is already present has no effect.
        /// </summary>
        public System.Collections.Generic.HashSet<string> _x__xx__xxx_x_xx_xx_xx_ { get; } = new System.Collections.Generic.HashSet<string>();
        public ___xx_xxxxx__x____xx_xx _x_x_x_xxx_x_x__x_xxxx_ { get; }
        private WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x _settings;
        public WelreLio._xxx_____xx_x_x_xx__x._xx_xxx_xxx___x_xx_x___x _xx_xxxx_xx_x_xx___x_x { get; }
        /// <summary>
        /// Null whenever no connection is assigned; SetConnection rebuilds it each time.
        /// </summary>
        public WelreLio._xxx_____xx_x_x_xx__x.__xx_____x_xxx_xxxx_x___ _x_x___xxx_xxxxx___xx_ { get; private set; }
        public WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.____x_xx___xxxx_____x_ __x_xx_____xxxx___xxx_x { get; private set; }
        private WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx _options;

        public ___x_xxx_______xxxx__xx(
            ___xx_xxxxx__x____xx_xx source
            , WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x settings
            , WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx options
        )
        {
            _x_x_x_xxx_x_x__x_xxxx_ = source;
            _settings = settings;
            _options = options;
            // Computed once from the source when the context is created.
            _xx_xxxx_xx_x_xx___x_x = WelreLio._xxx_____xx_x_x_xx__x._xx_xxx_xxx___x_xx_x___x.__xx_xx__x_x___x_x_____x(source._xxx_xx__xxxxxx_xx_xx_xx);
        }

        /// <summary>
        /// A null connection clears both the connection and the scope; a non-null one builds a new
        /// scope from settings, source, options and the connection.
        /// </summary>
        private void SetConnection(WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.____x_xx___xxxx_____x_ connection)
        {
            // Assign connection.
            __x_xx_____xxxx___xxx_x = connection;

            // Create scope.
            _x_x___xxx_xxxxx___xx_ = connection == null ? null : new WelreLio._xxx_____xx_x_x_xx__x.__xx_____x_xxx_xxxx_x___(_settings._x_xx__xxxx__x__xxx_____, _x_x_x_xxx_x_x__x_xxxx_._x_xx___x_xx_x_xxx___xx, _options, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_xx_xx_xxxx___x_____x_.___x_x______xxx_x_xxx, connection);
        }

        /// <summary>
        /// The connection and scope are available only while the action runs and are cleared once
        /// it returns.
        /// </summary>
        internal void __x_x_x__xxxxx_xx__x_xx(WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.____x_xx___xxxx_____x_ connection, System.Action action)
        {
            SetConnection(connection);
            action.Invoke();
            SetConnection(null);
        }
    }

    public abstract class _xxxx_x___xx__x_xx_xx__
    {
        /// <summary>
        /// False until the first call to the prepare method.
        /// </summary>
        private bool _prepared;

        public abstract string _x_xxx_xx___xx__xx_x___x { get; }

        private readonly WelreLio._xxx_____xx_x_x_xx__x.__xxx____x___xxx_xxxx_xx _handler;

        public _xxxx_x___xx__x_xx_xx__(WelreLio._xxx_____xx_x_x_xx__x.__xxx____x___xxx_xxxx_xx handler)
        {
            _handler = handler;
        }

        protected abstract void ____x_x____x__xxx__xxxxx();

        /// <summary>
        /// The first call runs the hook; each later call goes to the handler instead.
        /// </summary>
        public void __xxxx____xx_xxx__xx()
        {
            if (_prepared)
            {
                // Already done.
                _handler.___xx__x____xx_xx__x__(
                    WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("æÈÄÖ÷«¸¶½\u0093\u0081\u009B\u008FÓDogsNFnZO!*6 0\u0002\u001C\u0013\u0013ñçôüËÏÙØÞ", ""), 0, false),
                    WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("", "ûê;\u0016\u008Ed"), 0, false));
                // The hook is not run again; the handler gets two texts fetched by GetText.
                return;
            }

            // Set before the hook runs, so a call made from inside the hook takes the already-done
            // branch. If the hook throws, the item still counts as prepared.
            _prepared = true;
            ____x_x____x__xxx__xxxxx();
        }

        /// <summary>
        /// Uses the same seed-and-XOR scheme as the connection manager's Unscramble.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i += 1)
            {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
