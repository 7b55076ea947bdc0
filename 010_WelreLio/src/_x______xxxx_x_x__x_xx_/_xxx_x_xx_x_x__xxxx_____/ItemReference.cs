/*
 * Describes a link to an item as a link type plus string parameters, and converts between this
 * object and a text form. That text form is Prefix, the type name, a separator and the parameters
 * joined by another separator. The params constructor converts each argument with ToString and
 * throws if any contains a decoded marker string. The text constructor requires Prefix and
 * rebuilds the type and parameters by splitting on '/'.
 */
using _________x_xx_x___xx__x_ = WelreLio.Client.Linking.ItemLinkType; // the link kind under this copy's name
using System;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____
{
	public class ItemReference
	{
		public readonly _________x_xx_x___xx__x_ Type;

		public readonly string[] Parameters;

		public bool IsAttachment => Type == _________x_xx_x___xx__x_.Attachment;

		public Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx Context { get; set; }

		public bool IsCalendarEvent => Type == _________x_xx_x___xx__x_.CalendarEvent;

		public Guid? AttachmentId
		{
			get
			{
				if (!IsAttachment) return null;
				// Throws if there are no parameters or if the first one is not a GUID.
				return Guid.Parse(Parameters[0]);
			}
		}

		private static string Decode(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}

		public Guid? CalendarEventId
		{
			get
			{
				if (!IsCalendarEvent) return null;
				return Guid.Parse(Parameters[0]);
			}
		}

		public ItemReference(_________x_xx_x___xx__x_ type, params object[] parameters)
		{
			Type = type;

			Parameters = new string[parameters.Length];

			for (var index = 0; index < parameters.Length; index++)
			{
				Parameters[index] = parameters[index].ToString();

				if (Parameters[index].Contains(Decode("z", "Ã7ú_GC")))
					throw new Exception(Decode("©ÿ·þ\u008C\u0082Ó\u009B\"yqe\u007FHIG_3h&%}\n\u0004\u0006YóòþåóÑÞÔÜ\u009F¤´ô\u0095\u008D\u009D\u0095\u0084«oA}uI", "\u0089oT|vÑ\"Î(K"));
			}
		}

		public ItemReference(string text)
		{
			// Throws when the text does not start with Prefix.
			if (!text.StartsWith(Prefix))
				throw new Exception(Decode("!\u0001\0\u001Cèâö¹ÐÕÁÁÓ\u00A0¥½", "Mkó»\u009A"));

			// Drops five characters. For example, a remaining "Attachment/abc" splits into the
			// type Attachment and the parameters ["abc"].
			text = text.Substring(5);
			var parts = text.Split('/');
			// An unknown type name leaves Type at the enum's default value instead of throwing.
			Enum.TryParse(parts[0], out Type);

			Parameters = new string[parts.Length - 1];
			for (var index = 0; index < Parameters.Length; index++)
				Parameters[index] = parts[index + 1];
		}

		public override string ToString()
		{
			return Prefix + Type.ToString() + Decode("%", "") + string.Join(Decode("Û", "S(\u0096âj"), Parameters);
		}

		public static readonly string Prefix = Decode("", "Ü ü\u0018ûWÍ");
	}
}
