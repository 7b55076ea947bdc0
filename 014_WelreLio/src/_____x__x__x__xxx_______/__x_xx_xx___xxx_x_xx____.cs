/*
 * Declares four exception types that carry the identity of what failed. EntityException and
 * NamedValueException build their messages from text decoded by a private DecodeText, the same XOR
 * routine repeated in each class. EntityException stores the Guid it is given, and
 * NamedValueException stores the name and value and also puts both into the message.
 * EntityAccessException and EntityStateException declare only an EntityId property, whose private
 * setter limits assignment to the class itself.
 */
using System;

namespace WelreLio._____x__x__x__xxx_______ {
	public class EntityException : Exception {
		public Guid EntityId { get; private set; }
		public EntityException(Guid entityId) : base(DecodeText("³\u0089bzy8mC\\A^1=53~\u0003\u0003\u0001Zà¨ÿäôÒÊÆÜà³¦º©\u0084\u0082\u0085Øwogyy\u0003LXTK#?=5\u0005I\0\u0005\u0017óíçÿ\u0081ÜÇÙÈ££¦ªÎ", "")) {
			EntityId = entityId;
		}

		/// <summary>
		/// Same routine as SignedPayload's DecodeText: each character is XORed with (key + 7·i) %
		/// 255, where the key is the sum of the seed's first four characters.
		/// </summary>
		private static string DecodeText(string text, string seed) {
			char key = (char) (seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
			}
			return new string(chars);
		}
	}
	public class EntityAccessException : Exception {
		public Guid EntityId { get; private set; }

		private static string DecodeText(string text, string seed) {
			char key = (char) (seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
			}
			return new string(chars);
		}
	}
	public class EntityStateException : Exception {
		public Guid EntityId { get; private set; }

		private static string DecodeText(string text, string seed) {
			char key = (char) (seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
			}
			return new string(chars);
		}
	}
	public class NamedValueException : Exception {
		public readonly string Name;
		public readonly long Value;
		/// <summary>
		/// The message is a decoded prefix, the name, a decoded separator, the value formatted with
		/// the current culture, and a decoded suffix. A null name adds nothing to the
		/// concatenation.
		/// </summary>
		public NamedValueException(string name, long value) : base(DecodeText("Ãûï\u0082ÌÞØË¢¤ó©\u0091\u0089\u008C\u0093ÝdzrsMIMZXd*&c@", "")
				+ name + DecodeText("\u009C\u0099", "\u0087\r0í<)\u0099°")
				+ string.Format("{0}", value)
				+ DecodeText("G\u000C\u000C\u0008æù±öúÃÉÑßì", "¦Hm\u000Båj|äWÑ£¥ëù\u0015®¯")
				) {
			Name = name;
			Value = value;
		}

		private static string DecodeText(string text, string seed) {
			char key = (char) (seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
			}
			return new string(chars);
		}
	}
}
