/*
 * A dialog for choosing a user account for a given owner id. It first shows the users already
 * linked to that owner as read-only text. It then fills a combo box with users whose boolean flag
 * is set and who are not already linked. Confirming stores the chosen user in SelectedAccount and
 * closes. When no user is available, the combo shows a disabled placeholder and the only button
 * just closes, leaving SelectedAccount unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class SelectAccountDialog : _xxxx_x____x_xx_x____x_x
	{
		public ____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x SelectedAccount
		{
			get;
			set;
		}

		public SelectAccountDialog(Guid ownerId)
		{
			base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("i]Z.&7y\u001D\r\u0003\u001C\täÉìõòÑÅÆ\u0097\u0094®º¹¹", ""), 0, false);
			base.Width = 400.0;
			VBox layout = new VBox();
			layout.Margin = 10.0;
			base.Content = layout;
			layout.PackStart(new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "¶èw¸ô"), 0, false)));
			ComboBox userCombo = new ___xxxx__x___xx__x__x___();
			layout.PackStart(userCombo);
			// Collects the user ids linked to ownerId, leaving out links whose user id equals the
			// constant on the account type.
			List<Guid> linkedUserIds = (from link in ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.____xxx_xx_xx_x__x
				where link._xxx_x__xx__xxx____x_ == ownerId && link.__x__x______x_xxx_______ != ____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx
				select link.__x__x______x_xxx_______).ToList<Guid>();
			List<____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___> profiles = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._xxx__x__x___x_x_x_x__xx();
			if (linkedUserIds.Count > 0)
			{
				string linkedText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "NWO3JG'±"), 0, false) + Environment.NewLine;
				foreach (Guid userId in linkedUserIds)
				{
					// Single throws unless exactly one user matches the id. The profile lookup
					// below has the same rule.
					____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x user = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x.Single((____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x u) => u._x_x__x_xxxxxx_x__xxx_xx == userId);
					____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___ profile = profiles.Single((____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___ p) => p.__xxx_xxx__x_x____x_x___ == user._x_xxx__xxx___x___xx___);
					linkedText = linkedText + DecodeText("cjqx\u007F⁄M", "j×\u0003ýà÷E4\u0080H") + user.____x_x_xxx_x_____x__ + DecodeText("KZ", "") + profile._xxx_xxxxxx__x__x_x_x_x_ + DecodeText("\0", "&âÐOÃl\u0003?<\u0001vn") + Environment.NewLine;
				}
				layout.PackStart(new _x_xx__xx_x__xxx_xx_x_x
				{
					Text = linkedText,
					MarginTop = 10.0
				});
			}
			// Linked users are excluded, and combo items are added in the same order as this list.
			// So combo index n maps to availableUsers[n]; for example, SelectedIndex 2 gives the
			// third user.
			List<____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x> availableUsers = (from u in ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x
				where u._xx_x__x_xxx_xxxxxxx__x && !linkedUserIds.Contains(u._x_x__x_xxxxxx_x__xxx_xx)
				select u).ToList<____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x>();
			foreach (____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x user in availableUsers)
			{
				____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___ profile = profiles.Single((____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___ p) => p.__xxx_xxx__x_x____x_x___ == user._x_xxx__xxx___x___xx___);
				userCombo.Items.Add(user.____x_x_xxx_x_____x__ + DecodeText("a`", "ë§\u0012\u009B·³L:") + profile._xxx_xxxxxx__x__x_x_x_x_ + DecodeText("\u008D", ""));
			}
			// The placeholder makes SelectedIndex = 0 valid even when the list is empty.
			if (availableUsers.Count == 0)
			{
				userCombo.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "¦Ò¥ËÄ\u0087\u0097¿"), 0, false));
				userCombo.Sensitive = false;
			}
			userCombo.SelectedIndex = 0;
			if (availableUsers.Count > 0)
			{
				// The confirm action is set up only when there is a real user to pick. Otherwise
				// ElementAt would have nothing to return.
				this._xx___x__x_xx_xxxxx___x();
				this._x_xx__x___x_x__x__x__x_(delegate
				{
					this.SelectedAccount = availableUsers.ElementAt(userCombo.SelectedIndex);
					base.Close();
				});
				return;
			}
			// With no candidates, a single localized button closes the dialog without setting
			// SelectedAccount.
			this._x_xx__x___x_x__x__x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("_Q_FV.i\r42\0\u000F\u001D", ""), 0, false), delegate
			{
				base.Close();
			});
		}

		/// <summary>
		/// Uses the same XOR transform as LinkChatUserDialog.DecodeText. The key needs at least
		/// four characters.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)(c + i * 7) % 255u);
			}
			return new string(array);
		}
	}
}
