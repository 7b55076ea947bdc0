using Xwt;
using System;
using System.Collections.Generic;

using WelreLio;
using WelreLio.Core;
using WelreLio.Data;
using __xxxxxx____x_x__xx_xxx;
using __x____x__x_x__x_x_xxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public partial class RelatedThoughtsPanel : VBox
	{

		private partial class __x_xxx__x__x___x___x_xx : ____xxx___x_xx_xxx_x_xx
		{

			public delegate void SelectTag(__x_x____xxxxx_x_x____x_ row, List<__x_x____xxxxx_x_x____x_> rows, bool selected);

			public __x_xxx__x__x___x___x_xx(Widget parent, List<Guid> selectedIds, List<Guid> excludedIds)
			: base(parent, true)
			{
				WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x_x__xxxxx_xxx__xx_x
					tagTree =
				(
				(WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)
				_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__)
				.__x___x_x_xx______xx__();

				if (tagTree._______xxx_x_x_xxxx_xx__ > 0)
				{
					if (tagTree._______xxx_x_x_xxxx_xx__ > RelatedThoughtsPanel.__x__x___xxx____x_xx___x)
					{
						string
							overflowText
						=
						string.Format
						(
						WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_____x__xxxxx_xx_x__xxx_("+\u0008\u0007\u0008ãîõ¹ÚÌßÃÖ\u00A0±¦¸º©\u008A\u008A¸lgzxikMfX'4", "=-\u001BàÄ&Ê\u0090(ÇÎ"), 0, false),
						RelatedThoughtsPanel.__x__x___xxx____x_xx___x,
						tagTree._______xxx_x_x_xxxx_xx__);

						__x_x____xxxxx_x_x____x_
							overflowRow
						=
						new __x_x____xxxxx_x_x____x_
						(
							new WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___(),
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____,
							0,
							overflowText
						);

						overflowRow
							.Sensitive = false;
						overflowRow
							.BackgroundColor =
								___xxxxxx____x_x__xx_xxx
								.__x___x____xxx_xx_____x_;
						_____xx__x____x__x___xx.PackStart(overflowRow);
					}

					List<__x_x____xxxxx_x_x____x_>
						tagRows =
							new List<__x_x____xxxxx_x_x____x_>();
					__x_x____xxxxx_x_x____x_
						allTagsRow;
					if
						(
					selectedIds
						.Contains
						(WelreLio.__xx__x__x_x__xxxxxx_x_x.___xxxx_xxxxxxx_x_xxxx_._xx__xx_x_xxx_xx___x_xx))
					{
						allTagsRow =
							new __x_x____xxxxx_x_x____x_
							(
							null,
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_._xxx_x__xx_x___xx_x___,
							0,
							null
							);
					}
					else
					if
						(
					excludedIds
						.Contains
						(WelreLio.__xx__x__x_x__xxxxxx_x_x.___xxxx_xxxxxxx_x_xxxx_._xx__xx_x_xxx_xx___x_xx))
					{
						allTagsRow =
							new __x_x____xxxxx_x_x____x_
							(
							null,
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_._xx__x__x_xx_x___xxx__xx,
							0,
							null
							);
					}
					else
					{
						allTagsRow =
							new __x_x____xxxxx_x_x____x_
							(
							null,
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____,
							0,
							null
							);
					}
					_____xx__x____x__x___xx.PackStart(allTagsRow);

					allTagsRow
						._x_xxxxx_xxxxxxx_x_ +=
					(selected =>
					{

						if (allTagsRow
							.__x__xxx_x_x__x_xx_ == __x_x____xxxxx_x_x____x_.
							__xx_x_x__x_xx_x___x_xx_.
							_xxx_x__xx_x___xx_x___)
						{
							foreach (__x_x____xxxxx_x_x____x_ row in tagRows)
							{
								row.
									_xxx_x_x_x_xxx____xx____();
							}
						}
						_x_xxxxxx____xx___x_x__(allTagsRow, tagRows, selected);
					});

					_x___xx__xx_xxx___x__xxx(
					(
					(WelreLio.__xxx_xxxxx_xxxx__xxx_._x_xx__x__x____x_xx__x<
						WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>)
						tagTree.____x____x_x___xx_____x_)
						.___x__xxxxx_xxxxx_x_x,
						0,
						selectedIds,
						excludedIds,
						tagRows,
						allTagsRow);
				}
				else
				{
					_____xx__x____x__x___xx.PackStart
					(new __xx____x_x_xxx____x_xxx(
				WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_____x__xxxxx_xx_x__xxx_("", ""), 0, false))
					{ TextColor = ___xxxxxx____x_x__xx_xxx.__x___xxxx_xx_xxx_xx_x__ });
				}
			}

			private void _x___xx__xx_xxx___x__xxx(
				List<WelreLio.__xxx_xxxxx_xxxx__xxx_._x_xx__x__x____x_xx__x<
				WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>> nodes,
				int depth,
				List<Guid> selectedIds,
				List<Guid> excludedIds,
				List<__x_x____xxxxx_x_x____x_> tagRows,
				__x_x____xxxxx_x_x____x_ allTagsRow
			)
			{
				foreach
				(
					WelreLio.
						__xxx_xxxxx_xxxx__xxx_._x_xx__x__x____x_xx__x<
					WelreLio.
					__xx__x__x_x__xxxxxx_x_x.
						__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___
					> node in nodes
				)
				{
					if
									(tagRows.Count >=
								RelatedThoughtsPanel.
					__x__x___xxx____x_xx___x)
					{
						return;
					}
					WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
						_____xxxxx______xx_x___ tag = node.
					_xx__x__x__x____x_x_xx_x;

					__x_x____xxxxx_x_x____x_ tagRow;
					if
						(selectedIds.Contains(
						((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)
						tag).Id))
					{
						tagRow =
							new __x_x____xxxxx_x_x____x_
							(
							tag,
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_._xxx_x__xx_x___xx_x___,
							depth,
							null
							);
					}
					else
						if
					(excludedIds.Contains(
						((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)
						tag).Id))
					{
						tagRow =
							new __x_x____xxxxx_x_x____x_
							(
							tag,
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_._xx__x__x_xx_x___xxx__xx,
							depth,
							null
							);
					}
					else
					{
						tagRow =
							new __x_x____xxxxx_x_x____x_
							(
							tag,
							__x_x____xxxxx_x_x____x_.__xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____,
							depth,
							null
							);
					}
					_____xx__x____x__x___xx.PackStart(tagRow);

					tagRows.Add(tagRow);
					tagRow
						._x_xxxxx_xxxxxxx_x_ +=
					(selected =>
					{

						if
							(tagRow
						.__x__xxx_x_x__x_xx_
							==
					__x_x____xxxxx_x_x____x_.
					__xx_x_x__x_xx_x___x_xx_.
						_xxx_x__xx_x___xx_x___
					)
						{
							allTagsRow.
							_xxx_x_x_x_xxx____xx____();
						}

						_x_xxxxxx____xx___x_x__(tagRow, tagRows, selected);
					}
					);

					_x___xx__xx_xxx___x__xxx(node.___x__xxxxx_xxxxx_x_x, depth + 1, selectedIds,
						excludedIds, tagRows, allTagsRow);
				}
			}

			private static
			string
			_____x__xxxxx_xx_x__xxx_(
				string
					text,
				string
					key)
			{
				char
					seed =
					(char)
					(key[0]
					+
					key[1]
					+
					key[2]
					+
					key[3]);

				char[]
				chars =
				text.ToCharArray();

				for (int
				i = 0;
				i <
				chars.Length;
				i++)
				{
					chars[i] =
					(char)(
					chars[i] ^
					(
					seed
					+
					i
					*
					7
					)
					%
					255);
				}

				return new string(chars);
			}
		}

		private class __x_x____xxxxx_x_x____x_ : HBox
		{

			public enum __xx_x_x__x_xx_x___x_xx_
			{
				__x_x_xxxxxx_x_xx_____,
				_xxx_x__xx_x___xx_x___,
				_xx__x__x_xx_x___xxx__xx
			}

			public delegate void StateChange(bool selected);

			public
				StateChange _x_xxxxx_xxxxxxx_x_;

			public __xx_x_x__x_xx_x___x_xx_
				__x__xxx_x_x__x_xx_
			{

				get;
				private set;
			}

			public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___
			___xx_xxx_x_xxxx_xxx_x__
			{
				get;
				set;
			}

			Label
				markLabel = new __xx____x_x_xxx____x_xxx { WidthRequest = 8 },
				nameLabel = new __xx____x_x_xxx____x_xxx();

			public __x_x____xxxxx_x_x____x_
			(
				WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___
				tag,
				__xx_x_x__x_xx_x___x_xx_
				state,
				int
				depth,
				string
				caption = null
			)
			{
				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;

				if (state == __xx_x_x__x_xx_x___x_xx_._xxx_x__xx_x___xx_x___)
				{
					markLabel.Text = DecodeText("ª", "\u00AD#Ãìø²þ\u0017");
				}
				else
				if (state == __xx_x_x__x_xx_x___x_xx_._xx__x__x_xx_x___xxx__xx)
				{
					markLabel.Text = DecodeText("⊮", "\u008F¯ú\u0082");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
				}

				PackStart(markLabel);

				if (
					tag == null
					&&
					caption == null
				)
				{
					nameLabel.Text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("\u000C\0\u001C\u001C\u0008õ¦ÚøéÅÌÕÜ¤", "\u0086¿Ý:\\trÆ"), 0, false);
				}
				else
				if (
					caption != null
				)
				{
					nameLabel.Text = caption;
				}
				else
				{
					nameLabel.Text = tag.__xxxx_xx_xxxx__xx__x_;
				}
				nameLabel.MarginLeft = 16
				*
				depth;

				if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
				{
					nameLabel.ButtonPressed += OnButtonPressed;
				}

				PackStart(nameLabel);

				__x__xxx_x_x__x_xx_ = state;
				___xx_xxx_x_xxxx_xxx_x__ = tag;

				ButtonPressed += OnButtonPressed;
			}

			private static
			string
			DecodeText(
				string
					text,
				string
					key)
			{
				char
					seed =
					(char)
					(key[0]
					+
					key[1]
					+
					key[2]
					+
					key[3]);

				char[]
				chars =
				text.ToCharArray();

				for (int
				i = 0;
				i <
				chars.Length;
				i++)
				{
					chars[i] =
					(char)(
					chars[i] ^
					(
					seed
					+
					i
					*
					7
					)
					%
					255);
				}

				return new string(chars);
			}

			void
			OnButtonPressed(

				object
				sender,
				ButtonEventArgs
				e)
			{

				e.Handled = true;

				if (__x__xxx_x_x__x_xx_ ==
					__xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____
					)
				{
					_xx_xx____x_x_xx__xxxxxx(__xx_x_x__x_xx_x___x_xx_._xxx_x__xx_x___xx_x___);
				}
				else
				if
				(
					__x__xxx_x_x__x_xx_ ==
					__xx_x_x__x_xx_x___x_xx_._xxx_x__xx_x___xx_x___
					&&
					___xx_xxx_x_xxxx_xxx_x__ != null
				)
				{
					_xx_xx____x_x_xx__xxxxxx(__xx_x_x__x_xx_x___x_xx_._xx__x__x_xx_x___xxx__xx);
				}
				else
				{
					_xx_xx____x_x_xx__xxxxxx(__xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____);
				}

				_x_xxxxx_xxxxxxx_x_.Invoke(true);
			}

			public void
			_xx_xx____x_x_xx__xxxxxx(
				__xx_x_x__x_xx_x___x_xx_
					value)
			{

				__x__xxx_x_x__x_xx_ = value;

				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;

				if (
					__x__xxx_x_x__x_xx_ ==
					__xx_x_x__x_xx_x___x_xx_._xxx_x__xx_x___xx_x___
					)
				{
					markLabel.Text = DecodeText("&", "eÙ\u0008Åë¹)");
				}
				else
				if
				(
					__x__xxx_x_x__x_xx_ ==
					__xx_x_x__x_xx_x___x_xx_._xx__x__x_xx_x___xxx__xx
				)
				{
					markLabel.Text = DecodeText("∸", "å\u008EØÜîh");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
				}
				else
				{
					markLabel.Text = "";
				}
			}

			public void
			_xxx_x_x_x_xxx____xx____()
			{

				if (
					__x__xxx_x_x__x_xx_ ==
					__xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____)
				{
					return;
				}

				__x__xxx_x_x__x_xx_ = __xx_x_x__x_xx_x___x_xx_.__x_x_xxxxxx_x_xx_____;

				markLabel.Text = "";

				_x_xxxxx_xxxxxxx_x_.Invoke(false);
			}
		}

		private partial class __xx_______x_x_xxxx_xxxx : ____xxx___x_xx_xxx_x_xx
		{

			public SelectTime __x_xx____x__x___xxxx_x;

			Button ___x__xxxx_x___xx___x;

			internal __x__xx_xxxx_xx_x_x_xx__ _x___xxxx_x__x_x_xxxx__x;

			internal __x__xx_xxxx_xx_x_x_xx__ _x___x_______x__xxxx_x_x;

			internal WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx
				___xxx_x__x_x___xx;
		}
	}
}
