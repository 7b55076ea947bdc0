/*
 * Builds a dialog for picking one user who is not yet linked to the group given by groupId. The
 * constructor collects the user ids of that group's members, leaving out members whose user id
 * equals one fixed value. It lists those linked users in a label and fills a combo box with every
 * flagged user who is not linked. When there are candidates, confirming stores the chosen user in
 * the public property and closes the dialog. Otherwise the combo shows one disabled entry, and the
 * only action closes the dialog without assigning the property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._______xx____xx___x____x______xxx__;
using WelreLio.____xx_x_xxxxx_xxxxx___._______xx____xx___x____x______xxx__._xx__x___xxx____x_xxxx_x_;
using WelreLio.____xx_x_xxxxx_xxxxx___._____xxx_x___xx___x_x__xx_;
using Xwt;

using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using ______xx___x____x______xxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;

#nullable enable

namespace WelreLio.____x_xxx__xxx___x_x_
{
	////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	_x____x____xxxx__xx_x_
	//
	////////////////////////////////////////////////////////////////////////////////////////////////

	public class _x____x____xxxx__xx_x_ : _x___x___xx__xx__x_x__xx
	{
		//------------------------------------------------------------------------------------------------------------------------------------
		public WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_ ___x_x_x___xx_x__xx { get; set; }
		//------------------------------------------------------------------------------------------------------------------------------------
		public _x____x____xxxx__xx_x_(Guid groupId)
		{
			Title = __x____x____x___xxx__x_x.GetText(DecodeText("", ""), 0, false);
			
			Width = 400;

			VBox mainBox = new VBox();
			mainBox.Margin = 10;
			// Content is set before anything is packed; the later PackStart calls add to the same
			// box.
			Content = mainBox;

			Label promptLabel = new _x____xxx__x_x__x__x_xx(__x____x____x___xxx__x_x.GetText(DecodeText("", ""), 0, false));
			mainBox.PackStart(promptLabel);
			
			ComboBox userCombo = new ______xxxxxxx__xxxxxx_();
			mainBox.PackStart(userCombo);
			//------------------------------------------------------------------------------------------------------------------------------------

			List<Guid> linkedUserIds = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x__x__x___x___x___x.Where(member => 
				member.__x_____xxxxx___xxxxx_xx == groupId &&
					member._xxx___x__x___xx__xxx__x != __x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____).Select(member => member._xxx___x__x___xx__xxx__x).ToList();

			// The accounts are fetched once and then looked up for each user with Single, which
			// throws if a user's account key matches no account or more than one.
			List<_x___xx__xx___x_xx_x_xxx> accounts = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x_x_x____xxx__x_xx_x_xx();

			// The label listing linked users is added only when at least one user is linked.
			if (linkedUserIds.Count > 0)
			{
				var linkedText = __x____x____x___xxx__x_x.GetText(DecodeText("", "ê¹P:Ü?Ù\u009A\u0084"), 0, false) + Environment.NewLine;

				foreach (Guid userId in linkedUserIds)
				{
					// Single requires exactly one user per linked id, so a member whose user id is
					// absent from the user list throws here.
					var user = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx.Single(someUser => someUser.__x_x_x_xx_xxx_x__xxxxx == userId);

					var account = accounts.Single(someAccount => someAccount.__x__xxxx_x_xx__x_x__x == user.___x__x_x_x_x__xxx_xx_);

					// Each linked user adds one line, built from one user field and one account
					// field joined by decoded separators and ending in a newline.
					linkedText +=
						DecodeText("ËÒÙ!(\u202D6", "ä\u0093øz#W-ôÒ") + user._xx__x_x_____xx__xx___x_ +
						DecodeText("]¬", "") + account._____x_xx______xxx_xxx_ +
						DecodeText("1", "å;ß\u0017CÇ\r1>ð") + Environment.NewLine;
				}
				
				mainBox.PackStart(new _x____xxx__x_x__x__x_xx() { Text = linkedText, MarginTop = 10 });
			}

			// Candidates are users whose flag is set and who are not already linked; Contains
			// scans the list, so the filter's cost grows with users times linked ids.
			var candidates = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx.Where(someUser =>
				someUser._x____xx_x_x__x_xx___x_ &&
					!linkedUserIds.Contains(someUser.__x_x_x_xx_xxx_x__xxxxx)).ToList();

			foreach (var candidate in candidates)
			{
				var account = accounts.Single(someAccount => someAccount.__x__xxxx_x_xx__x_x__x == candidate.___x__x_x_x_x__xxx_xx_);

				// Items are added in candidate order, so a combo index equals that candidate's
				// index in candidates, which the confirm callback relies on.
				userCombo.Items.Add(candidate._xx__x_x_____xx__xx___x_ + DecodeText("*9", "j¾Ç\u0019·uw®\u0012Éå") +
					account._____x_xx______xxx_xxx_ + DecodeText("\u0008", "-ã~\u0091\u001AK.u"));
			}

			if (candidates.Count == 0)
			{
				// With no candidates, the combo holds one placeholder entry and is disabled, so
				// index 0 below still exists.
				userCombo.Items.Add(__x____x____x___xxx__x_x.GetText(DecodeText("ÅáîúòÃ\u0085ñÑ¯¨½°\u009D\u0080\u0089\u009E\u008Dns [sbNUQK/\"::\u000E(\u0013\u0014\u0011ðâçé", ""), 0, false));

				userCombo.Sensitive = false;
			}

			// Preselects the first entry, so confirming without touching the combo picks the first
			// candidate.
			userCombo.SelectedIndex = 0;
			//------------------------------------------------------------------------------------------------------------------------------------
			if (candidates.Count > 0)
			{
				__x_xx_xxxx__x_x___xx__();

				_xxx__xxx_x__x_x_(delegate
				{
					// ElementAt uses the combo index directly, which is valid only because the
					// combo holds exactly the candidates in the same order.
					___x_x_x___xx_x__xx = candidates.ElementAt(userCombo.SelectedIndex);

					Close();
				});
			}

			else
			{
				// Without candidates, a single action with its own label is offered, and it closes
				// the dialog without setting the property.
				_xxx__xxx_x__x_x_(__x____x____x___xxx__x_x.GetText(DecodeText("\u0083½»¢²\u008AÅ±\u0098okjz", "t`\rßVÆ.æÅ\u0094#\u0005Ú+ó"), 0, false),
						delegate
						{
							Close();
						});
			}
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		private static string DecodeText(string text, string key)
		{
			// XORs each character with (seed + 7·i) mod 255, where the seed is the sum of the
			// key's first four characters; for example, a seed of 50 masks index 1 with 57.
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			Char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
				chars[i] = (Char)(chars[i] ^ ((seed + i * (int)7) % 255));

			return new string(chars);
		}
	}
}
