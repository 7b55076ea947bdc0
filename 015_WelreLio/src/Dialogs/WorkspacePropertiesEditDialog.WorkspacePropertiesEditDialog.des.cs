/*
 * Turns the encoded text literals used by the dialog into plain strings, using a character mask
 * derived from a short key.
 */
using Xwt;
namespace WelreLio.Dialogs
{
	public partial class WorkspacePropertiesEditDialog
	{
		/// <summary>
		/// The seed is the sum of the first four key characters; each character is XORed with (seed
		/// + 7 × index) mod 255, so a seed of 400 gives masks 145, 152, 159. Applying it twice
		/// restores the input.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var characters = text.ToCharArray();
			for (int index = 0; index < characters.Length; index++)
			{
				characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
			}
			return new string(characters);
		}

		/// <summary>
		/// Works exactly like DecodeText and is used for the labels built in the constructor.
		/// </summary>
		private static string DecodeCaption(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var characters = text.ToCharArray();
			for (int index = 0; index < characters.Length; index++)
			{
				characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
			}
			return new string(characters);
		}
	}
}
