using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
namespace WelreLio.Storage {
	using System;
	using System.Text;
	using System.Security.Cryptography;
	/// <summary>
	/// Validation du SHA256 de 2 chaînes de caractères.
	/// </summary>
	public sealed class SignatureValidator {
		private readonly string _salt;
		private readonly string _password;
		/// <summary>
		/// Constructeur par défaut du validateur.
		/// </summary>
		/// <param name="password">Mot de passe que le cerveau doit utiliser pour lire les fichiers de données</param>
		public SignatureValidator(string password) {
			_password = password;
			StringBuilder builder = new StringBuilder(SaltPrefix);
			int index = 0;
			string encode = Decode("\".\u0012\u001E\u0001\u000Bwq{aoUSCMK", "¦}Â/");
			for (int i = 5425; i > 4000; i -= 329) {
				builder.Append(i.ToString());
				builder.Append(encode[index]);
				index++;
			}
			_salt = builder.ToString();
		}
		/// <summary>
		/// Permet de tester la validité d'une signature.
		/// </summary>
		/// <param name="date">Date à convertir en binaire.</param>
		/// <param name="brainId">Identifiant du cerveau.</param>
		/// <param name="origin">Type de provenance (local, store, sauvegarde).</param>
		/// <param name="signature">Signature du fichier à tester.</param>
		/// <returns><b>true</b> si la signature correspond à celle dans le fichier.</returns>
		public bool IsValid(DateTime date,int brainId,WelreLio.Storage.Model.SourceOrigin origin,string signature) {
			if(Encode(date,brainId,origin) == signature) {
				return true;
			}
			if(Encode(date.ToBinary().ToString()) == signature) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Transforme une date en chaîne de caractère encodée avec un code spécifique.
		/// </summary>
		/// <param name="date">Date à encoder.</param>
		/// <param name="id">ID spécifique à utiliser (Local ou stockage).</param>
		/// <param name="origin">Type de provenance de l'espace de données (Local ou stockage).</param>
		/// <returns>Chaîne de caractère encodée.</returns>
		public string Encode(DateTime date,int id ,WelreLio.Storage.Model.SourceOrigin origin) {
			return Encode($"{date.ToBinary()}{id}{(int)origin}");
		}
		private string Encode (string value) {
			return ComputeSha256(_password+value+_salt);
		}
		private static string ComputeSha256(string text) {
			SHA256Managed hashManager = new SHA256Managed();
			StringBuilder builder = new StringBuilder();
			foreach(byte b in hashManager.ComputeHash(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text))) {
				builder.Append(b.ToString(Decode("^\u001F", "m\u00173nt9\nÊÚc")));
			}
			return builder.ToString();
		}
		private static string Decode(string value,string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		private static readonly string SaltPrefix = Decode("\u008F¨¤¨´\u00ADÅÕÙAF2\"Jl\u0019\u0005Q\u0017\u0013fkQ", "");
	}
}
