/*
 * Links each collected thought to the shared target held by the base class, then may pass the last
 * attachment created on to a follow-up call. Parent and secondary-parent thoughts become
 * MainParent links and jumps become Normal links. Any other kind of thought stops the run with an
 * exception. Both texts are localized from a key chosen by the thought count.
 */
using System;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._x_____x_xxxxxx__xx___x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Attachment.MoveFromInboxToActionItem")]
	public class MoveFromInboxToActionItem : _____x_xx______xx_xx_x__
	{
		public override string __xxxxxx_xx____xx__xxx_(____x____xx____x_x_xxx_x context)
		{
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x___xx_x_x____xxx_x(__xxx_x_x__x__x__x____xx.Count), _____x_xx______xx_xx_x__.__xxxx_x_xxx__x____xxxx_.___x_xxx_x_xx__x__x_x);
		}

		public override string _x_x_xx_x_xx_xxx_x_xx_x(____x____xx____x_x_xxx_x context)
		{
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x___xx_x_x____xxx_x(__xxx_x_x__x__x__x____xx.Count), 1, false);
		}

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
		{
			return _____x_xx______xx_xx_x__.____x_xx__xx_x__xx_x_xx;
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
		{
			return _____x_xx______xx_xx_x__.___x_xxx_xxxx__xx__x_x;
		}

		// overiding to change the default naming
		public override string ___x_x__xxxx__x_xxx__
		{
			get
			{
				return base.___x_x__xxxx__x_xxx__ + Decode("__x__x_x_xx_x__xx__x", "\u0087®ëË\u0008/\u00A0ù");
			}
		}

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			// lastAttachment stays null when there are no thoughts, and then the follow-up call
			// after the loop is skipped.
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx lastAttachment = null;
			foreach (_x_xx_x___x__x___xxxxx thought in __xxx_x_x__x__x__x____xx)
			{
				string linkName;
				_xxx__x_xxxx_x___xxxx_x_ relation;
				_x_xxx_xx____x_xxx_x____(thought, true, out linkName, out relation);

				// A SecondaryParent is still linked with the MainParent relation, and it takes its
				// link name from the same property as a Parent.
				if (thought._x__xx_xx___xx_x_x_xxx_x == _____xxx_xx_xxx_x__x_x_x.Parent || thought._x__xx_xx___xx_x_x_xxx_x == _____xxx_xx_xxx_x__x_x_x.SecondaryParent)
				{
					linkName = thought._xx_xx_x__x___xxx_xx_x_x;
					relation = _xxx__x_xxxx_x___xxxx_x_.MainParent;
				}
				else if (thought._x__xx_xx___xx_x_x_xxx_x == _____xxx_xx_xxx_x__x_x_x.Jump)
				{
					linkName = thought.____x_xxx__x__x_x_xxxxxx;
					relation = _xxx__x_xxxx_x___xxxx_x_.Normal;
				}
				else
				{
					// Attachments already made for earlier thoughts are left in place when this
					// throws, because nothing in this method undoes them.
					throw new System.Exception(string.Format("Invalid ThoughtType:{0}", thought._x__xx_xx___xx_x_x_xxx_x));
				}
				// Every attachment goes on the same shared target with link type Link, and only
				// the relation and name change per thought. Each result overwrites lastAttachment.
				lastAttachment = _______xxxx____x_xxx____._xx__x___xxxx_xx___x._xxx____x_x___x_x__xx(thought._xxxx_x__x_xxx_x_xx_xxx_, _____x_xx______xx_xx_x__.__xxxx_x_xxx__x____xxxx_, relation, ___xx__xx_x_xx___x_xxx_.Link, false, linkName);
			}

			// Only the attachment from the final iteration is passed on, and only when the setting
			// flag is on.
			if (lastAttachment != null && ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._______xx__xxx_xx__xxx__)
				_______xxxx____x_xxx____._x_x__x_xxx___x____x__x_._x_x_xxxx_x__xx_x____x__(lastAttachment);
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, wrapped to a char. Later key
		/// characters are ignored, and a shorter key throws IndexOutOfRangeException. Because %
		/// binds tighter than ^, each character is XORed with (seed + i*7) % 255; for example, seed
		/// 300 at position 2 gives (300+14)%255 = 59.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
