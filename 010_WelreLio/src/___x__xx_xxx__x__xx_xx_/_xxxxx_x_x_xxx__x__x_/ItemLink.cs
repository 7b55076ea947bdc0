/*
 * Models a link as a kind plus string arguments, built from a kind and objects or parsed from a
 * string that must start with Prefix. ToString writes the prefix, the kind name and the arguments,
 * with separators produced by Decode. AttachmentId and CalendarEventId read the first argument as
 * a Guid only when Kind matches, otherwise null.
 */
using System;

using System.Linq;
using WelreLio.___x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_;


using static WelreLio._____xxx__x_xxxx_xx___x_.___x_x_xxx_xx__x___x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_ {
	public class ItemLink {

		public readonly __xxx_xx_x__xxxxx_x___x_ Kind;
		public readonly string[] Arguments;
		public static readonly string Prefix ="\x902\x92Ds\xB3\x6\x1c%";
		public bool IsAttachment => Kind == __xxx_xx_x__xxxxx_x___x_.Attachment;
		public Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx Context { get; set; }
		
		
		/// <summary>
		/// XORs each char with (key + 7*i) % 255, since % binds tighter than ^; key is the sum of
		/// the first four seed chars, so a shorter seed throws.
		/// </summary>
		private static string Decode(string value, string seed) {
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = value.ToCharArray();

			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 0xFF);
			}

			return new string(chars);
		}
		public bool IsCalendarEvent => Kind == __xxx_xx_x__xxxxx_x___x_.CalendarEvent;
		public Guid? AttachmentId {
			get {
				if (!IsAttachment)
					return null;
				// Throws when Arguments is empty or its first entry is not a Guid.
				return Guid.Parse(Arguments[0]);
			}
		}


		public Guid? CalendarEventId {
			get {
				if (!IsCalendarEvent)
					return null;
				return Guid.Parse(Arguments[0]);
			}
		}


		/// <summary>
		/// Arguments are stored via ToString, so a null argument throws; any argument containing
		/// the decoded text is rejected.
		/// </summary>
		public ItemLink(__xxx_xx_x__xxxxx_x___x_ kind, params object[] args) {
			Kind = kind;
			Arguments = new String[args.Length];
			for (int i = 0; i < args.Length; i++) {
				Arguments[i] = args[i].ToString();
				if (Arguments[i].Contains(Decode("a", "t\u00DA\u00B7Gt\u00DA?")))
					throw new Exception(Decode("5s\u0003J\u0018\u0016_\u00E7\u00AD\u00E4\u00FA\u00D0\u00C8\u00DD\u00D2\u00CA\u00A0\u00BE\u00F3\u00B3\u0092\u00C8\u0081\u0099\u0089%\u007FfjQG]BX k0 @)\u0001\u0001\u0019\u00F0\u00DF\u00F8\u00D4\u00F6\u00C8\u00C6", "?\u00AF\u00F6o\u00DF\u00C9\u0097S\u00C9<N\u00D8"));
			}
		}
		public ItemLink(string link)
		{
			if (!link.StartsWith(Prefix))
				throw new Exception(Decode("\u00AA\u0084\u0087\u0099lnj5lQEEW\\)!", "lv\u00A0`3\u00F7\u00D6\u001D"));
			link = link.Substring(5);
			string[] parts = link.Split('/');
			// An unparsable kind name leaves Kind at its default instead of throwing.
			Enum.TryParse(parts[0], out Kind);
			// A link without any separator yields an empty Arguments array.
			Arguments = new string[parts.Length-1];

			for (int i = 0; i < Arguments.Length; i++) {
				Arguments[i] = parts[i + 1];
			}
		}

		public override string ToString() {
			return Prefix + Kind.ToString() + Decode("\u008E", "\u0010\u00830\u00DDOZ") + string.Join(Decode("\u009D", "\u00CB\u00AFY\u00DDq:\u00DA\u00D8\u00B8\u00ADm\u00F6\u0016"), Arguments);
		}
	}
}
