/*
 * Routes user-facing messages, prompts and busy-state changes to whatever handlers are subscribed,
 * without displaying anything itself. Notification methods raise one of two request events
 * carrying a title, message and option list, and the prompt variant reads its answer back from the
 * same request object after handlers return. Busy state is tracked as a set of ids, so the boolean
 * event fires only when the set goes from empty to non-empty or back.
 */
using System;
using System.Collections.Generic;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public class UserMessageService
    {
        public event EventHandler<__x___xx___xx_xxx_xx___> ___xx_____x__xxx_____xxx;
        public event EventHandler<_x_x__xx___x_xx_xxxxx> __xx__x_x____x___x__x_x;
        public event EventHandler<_x_x__xx___x_xx_xxxxx> __x___xxxx_xx_xx__x__x;
        public event EventHandler<bool> __xx_x___x_______xx_x___;
        private readonly HashSet<Guid> _busyIds = new HashSet<Guid>();
		/// <summary>
		/// Shorthand that sends a single option whose label comes from the localization lookup.
		/// </summary>
		public void _xx__xxxxxxxxx_x_xxx_x__(string title, string message)
		{
			__xx__x_x____x___x__x_x?.Invoke(this, new _x_x__xx___x_xx_xxxxx(title, message, new string[] { _x__x_xxx_x_xxx_xx_x__._xxx____x_x_x_xxxx__(Decode("ÿ±¿¦¶\u008EÉ¡¾", ""), 0, false) }));
		}

		
        public void _xx__xxxxxxxxx_x_xxx_x__(string title, string message, params string[] options)
        {
            __xx__x_x____x___x__x_x?.Invoke(this, new _x_x__xx___x_xx_xxxxx(title, message, options));
        }

        /// <summary>
        /// The answer comes back through the request object: handlers set it during Invoke, and
        /// with no subscriber the request is returned as constructed.
        /// </summary>
        public string _x__x___x_xx_xxx__x__x_(string title, string message, params string[] options)
        {
			_x_x__xx___x_xx_xxxxx request = new _x_x__xx___x_xx_xxxxx(title, message, options);
			__x___xxxx_xx_xx__x__x?.Invoke(this, request);
			return request._x__xx_xxxxxxx_xxxxx_x_;
        }

		/// <summary>
		/// Works like a reference count keyed by id: adding A then B raises true once, removing A
		/// raises nothing, and removing B raises false; repeated adds or removals of an unknown id
		/// change nothing and raise nothing.
		/// </summary>
		public void _xxx__xxxx__x_x_x___x_x(Guid id, bool isBusy)
		{
			if (isBusy)
			{
				int count = _busyIds.Count;
				_busyIds.Add(id);
				int count2 = _busyIds.Count;
				if (count == 0 && count2 > 0)
				{
					__xx_x___x_______xx_x___?.Invoke(this, true);
				}
			}
			else if (!isBusy)
			{
				int count3 = _busyIds.Count;
				if (_busyIds.Contains(id))
				{
					_busyIds.Remove(id);
				}
				int count4 = _busyIds.Count;
				if (count4 != count3 && count4 == 0)
				{
					__xx_x___x_______xx_x___?.Invoke(this, false);
				}
			}
		}

		public void ___xxxx__x_xxxxxx_x_x___(__x___xx___xx_xxx_xx___ eventArgs)
		{
			___xx_____x__xxx_____xxx?.Invoke(this, eventArgs);
		}

		public void _xxx___x__x__x__xxxx_x__(_xxx___xx_xxx__xxxx_._x_xxx__xxxxxx___x____x_ platform)
		{
			string text = null;
			// For any platform other than Web the text stays null and is passed to the lookup as
			// is.
			if (platform == _xxx___xx_xxx__xxxx_._x_xxx__xxxxxx___x____x_.Web)
			{
				text = Decode("C~v\u007FdLFBT+%|\r\u0019\u0017\u000B\u0006=íîÅùøÕäÚë°¦", "\u00A0`¾EV");
			}
			_xx__xxxxxxxxx_x_xxx_x__(_x__x_xxx_x_xxx_xx_x__._xxx____x_x_x_xxxx__(Decode("Lc}zcI]O+&>y\u000B\u0015\u000B\u0001\u001BåíÛùÍÖÄ", "^\u0013&r\u001F"), 0, false), _x__x_xxx_x_xxx_xx_x__._xxx____x_x_x_xxxx__(text, 0, false));
		}

		/// <summary>
		/// Each character is XORed with (c + i*7) % 255, where c is the sum of the first four key
		/// characters cast to char, so index 0 uses c % 255 and index 1 uses (c + 7) % 255;
		/// applying it twice restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
