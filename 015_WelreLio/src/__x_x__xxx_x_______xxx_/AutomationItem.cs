/*
 * A tree node made of an item type, an action or a trigger, and child items, which turns its
 * action, code or first parameter into short display texts. The type decides where the display
 * text comes from, and the text is then capped at 40 characters.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_ {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using WelreLio._x__x__xx_______xxxxx__x;

	public class AutomationItem {
		public __xxx_xx_x__x_x_x__xxx_x ItemType { get; set; }
		public ____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ Action { get; set; }
		public _x_x___x_x______x___ Trigger { get; set; }
		public List<AutomationItem> Children { get; set; }

		public string GetDisplayText(_x____x____xx_x_xx_x_x_ context) {
			var text = string.Empty;
			// Type value 0 asks the action for its text with the given context, so Action must be
			// set for such items.
			if (ItemType == 0) {
				text = Action.__x__xx__xxxxx___xx__xx_(context);
			} else if (ItemType == __xxx_xx_x__x_x_x__xxx_x.__xxxxxxxxx____x_xx_x__) {
				// The lookup key is Code with "0" put in front, so a Code of "12" looks up "012".
				text = _x__x__xx_______xxxxx__x.Translator.GetText("0" + Code, 0, false);
			} else {
				text = "";
			}
			// Longer texts are cut to 40 characters and trimmed. If Text contains "<", three dots
			// are added; otherwise one ellipsis character is added.
			if (text.Length > 40) {
				if (Text != null && Text.Contains("<")) {
					return text.Substring(0, 40).Trim() + "...";
				}
				return text.Substring(0, 40).Trim() + "…";
			}
			return text;
		}

		public string FirstParameterText {
			get {
				if (Action == null || Action.________x__xxxxx_x_xx__x == null) {
					return "";
				}
				// Only parameters of this one type count. The first match is formatted, and no
				// match gives an empty string.
				var first = Action.________x__xxxxx_x_xx__x.OfType<_x___xxx___xx_x__x_x_x__>().FirstOrDefault();
				if (first == null) {
					return "";
				}
				return _x__xxx_xx_x_xx__xx__xxx.__x_xx_x_xx__x_xxxx__(first);
			}
		}

		public string Text { get; set; }
		public string Code { get; set; }
		public string Description { get; set; }
		public string Tag { get; set; }
	}
}
