/*
 * Shows a dialog that lets the user switch an item to one of three kinds, chosen through a group
 * of three radio buttons. The constructor builds the widgets first. SetItem then fills the header
 * from the item, hides the button for the item's current kind and preselects another one. The
 * confirm callback ApplyConversion passes the selected kind and the item's Id to the main
 * application object, then disposes the dialog. SelectedKind maps the active button back to a
 * kind, and UpdateDescription rewrites the description label whenever the active button changes.
 */
using System;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._______xx____xx___x____x______xxx__;
using WelreLio.____xx_x_xxxxx_xxxxx___._______xx____xx___x____x______xxx__._xx__x___xxx____x_xxxx_x_;

using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	______x__x__x_xxx____xxx
	//
	////////////////////////////////////////////////////////////////////////////////////////////////

	public class ______x__x__x_xxx____xxx : _x___x___xx__xx__x_x__xx
	{
		//------------------------------------------------------------------------------------------------------------------------------------
		_xxx__xxx__x____x____x__ mainApp;
		/// <summary>
		/// Also sets the description label's requested width, which is this value minus 100 (300 at
		/// the default of 400).
		/// </summary>
		int dialogWidth = 400;
		//------------------------------------------------------------------------------------------------------------------------------------
		_xxxx_____xx____xxx item;
		/// <summary>
		/// DecodeText is static, so it can run in a field initializer; the title is resolved when
		/// the instance is created, before BuildLayout assigns it to Title.
		/// </summary>
		string dialogTitle = __x____x____x___xxx__x_x.GetText(DecodeText("", ""), 0, false);
		//------------------------------------------------------------------------------------------------------------------------------------
		Label headerLabel;
		Label descriptionLabel;
		/// <summary>
		/// All three buttons share this group, so only one can be active at a time; SelectedKind
		/// reads its ActiveRadioButton.
		/// </summary>
		RadioButtonGroup kindGroup;
		RadioButton firstKindButton;
		RadioButton secondKindButton;
		RadioButton thirdKindButton;
		//------------------------------------------------------------------------------------------------------------------------------------
		private __x_xx__x_xx__xx___x_xx_ SelectedKind
		{
			get
			{
				// The second and third buttons map to their own kinds; any other state, including
				// the first button or no active button at all, falls through to the first button's
				// kind.
				if (kindGroup.ActiveRadioButton == secondKindButton)
					return __x_xx__x_xx__xx___x_xx_.__x_x_xx_x__x_x__x_x__x_x_xx_x_x_x_x_x;

				else if (kindGroup.ActiveRadioButton == thirdKindButton)
					return __x_xx__x_xx__xx___x_xx_._x_x_x___x__x__x_x__x_x_xx_x_x__x_x__;

				else
					return __x_xx__x_xx__xx___x_xx_._x____x_xxx_______xx___x;
			}
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		private static string DecodeText(string text, string key)
		{
			// The seed is the sum of the key's first four characters, so the key needs at least
			// four characters, and characters after the fourth do not affect the result.
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			Char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
				chars[i] = (Char)(chars[i] ^ ((seed + i * (int)7) % 255));

			return new string(chars);
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		public ______x__x__x_xxx____xxx(_xxx__xxx__x____x____x__ app, _xxxx_____xx____xxx sourceItem)
		{
			mainApp = app;
			item = sourceItem;
			
			// The widgets must exist before SetItem writes their Text, Visible and Active
			// properties, so BuildLayout has to run first.
			BuildLayout();
			SetItem(sourceItem);
			__x_xx_xxxx__x_x___xx__();
			// ApplyConversion is only handed to the inherited member as a callback here; it does
			// not run yet.
			_xxx__xxx_x__x_x_(ApplyConversion);
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		private void ApplyConversion()
		{
			// SelectedKind is read at confirm time, so it reflects the button the user left
			// active, not necessarily the one SetItem preselected.
			mainApp.______xx_xx_xx__xxx___xx(
				SelectedKind, item.Id);
			
			Dispose();
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		void SetItem(_xxxx_____xx____xxx newItem)
		{
			item = newItem;

			headerLabel.Text = __x____x____x___xxx__x_x.GetText(
				DecodeText("", "P,ÎÄü\u0001\u0014@"),
				new string[] { item.___x__xx____xxxxx_xxxx });

			// The button for the item's current kind is hidden and a different button is made
			// active, so the dialog starts on a kind other than the current one; any unhandled
			// kind throws with its name appended to the message.
			if (item.Kind == __x_xx__x_xx__xx___x_xx_._x____x_xxx_______xx___x)
			{
				firstKindButton.Visible = false;
				secondKindButton.Active = true;
			}
			else if (item.Kind == __x_xx__x_xx__xx___x_xx_._x_x_x___x__x__x_x__x_x_xx_x_x__x_x__)
			{
				firstKindButton.Active = true;
				thirdKindButton.Visible = false;
			}
			else if (item.Kind == __x_xx__x_xx__xx___x_xx_.__x_x_xx_x__x_x__x_x__x_x_xx_x_x_x_x_x)
			{
				firstKindButton.Active = true;
				secondKindButton.Visible = false;
			}
			else
				throw new Exception((DecodeText("", "NOÍa\u001BÍ»\u00170")) + item.Kind.ToString());

			// Refreshes the description to match the button just preselected.
			UpdateDescription();
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		void BuildLayout()
		{
			Title = dialogTitle;

			Width = dialogWidth;

			headerLabel = new _x____xxx__x_x__x__x_xx();
			kindGroup = new RadioButtonGroup();
			// The first two buttons get a left margin of 20; the third has none.
			firstKindButton = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeText("", ""), 0, false)) { Group = kindGroup, MarginLeft = 20 };
			secondKindButton = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeText("", "/z¨Xçy¡ÀM\r\u0092À"), 0, false)) { Group = kindGroup, MarginLeft = 20 };
			thirdKindButton = new __xx_x_xxx_xxxxx______x_(__x____x____x___xxx__x_x.GetText(DecodeText("\u000E893\t\nZ8êèþðûîÅÝÞ\u0085¡®º²\u0083Å¦\u0098f", ""), 0, false)) { Group = kindGroup};
			// Word wrapping plus a fixed WidthRequest make long descriptions wrap inside the
			// dialog instead of widening it.
			descriptionLabel = new _x____xxx__x_x__x__x_xx() { Wrap = WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = (dialogWidth - 100) };

			VBox mainBox = new VBox();
			HBox buttonBox = new HBox() { MarginBottom = 20 };
			mainBox.PackStart(headerLabel);
			buttonBox.PackStart(firstKindButton);
			buttonBox.PackStart(secondKindButton);
			buttonBox.PackStart(thirdKindButton);
			mainBox.PackStart(buttonBox);
			mainBox.PackStart(descriptionLabel);
			// Keeps the description in step with every later change of the active button.
			kindGroup.ActiveRadioButtonChanged += delegate (Object sender, EventArgs e)
			{
				UpdateDescription();
			};

			// Gives the label text right away; SetItem refreshes it again after it preselects a
			// button.
			UpdateDescription();
			Content = mainBox;
		}
		//------------------------------------------------------------------------------------------------------------------------------------
		void UpdateDescription()
		{
			// Each kind selects its own description text; the final else branch covers the first
			// button's kind.
			if (SelectedKind == __x_xx__x_xx__xx___x_xx_.__x_x_xx_x__x_x__x_x__x_x_xx_x_x_x_x_x)
				descriptionLabel.Text = __x____x____x___xxx__x_x.GetText(
					DecodeText("ãÇÔÐ¬\u00ADÿ\u009B·\u0087\u0083\u0093\u009EHc\u007F|[OLXT%g\u0004..\0(\u0016\tâúææéÍÄÜ", ""),
					0, false);

			else if (SelectedKind == __x_xx__x_xx__xx___x_xx_._x_x_x___x__x__x_x__x_x_xx_x_x__x_x__)
				descriptionLabel.Text = __x____x____x___xxx__x_x.GetText(
					DecodeText("\u0095±¾\u008A\u0082\u0093Õ@bpvxCf]U&\r962\n\u000B].àïËóîÇÙÛÉ´®¡»", "\u00A0G\u008E[)`â8\\ð#4Ø{"),
					0, false);

			else
				descriptionLabel.Text = __x____x____x___xxx__x_x.GetText(
					DecodeText("çÃÐÔÐ¡ã\u0097³\u0083\u0087\u0097\u0092µocp_KH\\XYk\u0002<(\u000C\t\u00032\u0018÷èàðÐÓÇÚÒ", "#à:eÈº"),
					0, false);
		}

	}

}
