/*
 * Builds context-menu entries for tag styles. One submenu picks a style value, either for a tag or
 * for an item being dragged. Another offers jumps to the current target, followed by a tree of
 * styles taken from the brain's history. Click handlers are closures over locals captured when the
 * menu is built. The tree builder recurses over nodes and indents each level by 16 pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxx_xx_xx___xxxx_xx.__x___xxx_x__x___xxx;
using WelreLio.__xxxxx___x_xxx___xx_x_____;
using WelreLio;
using WelreLio.__xxxxxx_x___x__xxxxx___;

using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._xxxxxx_x_xxx___x_x__x;
using WelreLio._x___x_x_x______x_x_x.___xx_xx___x___x______;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._xxxxxx_x_x_____x______ {
	public partial class ___xxxxx_xx___x_x____x_x {
		/// <summary>
		/// The two modes share one list of values but write to different targets. With forDrag, the
		/// choice goes into the dragged object's nullable value and only that object is redrawn.
		/// Otherwise it is stored on the tag's style, saved under the tag's two keys and pushed to
		/// every open tab.
		/// </summary>
		static Xwt.MenuItem __xxxxxx_x__xx_x_x__xxx( ___x_x_xx_xx_x____xx__x context, _xxxx____x_xx__xx____x tag, bool forDrag ) {
			var drag = new Xwt.MenuItem(
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( forDrag ? _x__x___xx_xx_x_x_xxxx("\u0081¶´\u0094Æ¬\u0083\u008Eqc~N@JlYQ+9!", "Move") : _x__x___xx_xx_x_x_xxxx("³cca5a\\CCQ(\u000E!;\u0008\u0006,\u0019\u0011ëùá", "\"G/f¿\u009B\u008F"), 0, false )
			);

			drag.SubMenu = new _xxxxx__xxx____x_x_xxxx();

			// The lookup uses both keys of the tag. When nothing is stored yet, a fresh style is
			// built from the first key alone, and a later click saves it as a new entry.
			var tagStyle = ___xxxx_x_x_xx__x_____x._xx_xxx_xx_xx__xxx__xx._x_xxx_x_x___xx__x_x__x_(tag.___xxx____xxx___xx__x___, tag.__xx_xx____x_xxxx__xx__) ?? new WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._x_xxx______xx__x__xx___(tag.___xxx____xxx___xx__x___);

			__xx__xxxx__x___xx____x_ dragged = null;

			// Stays false when not dragging; when dragging, it is true only if the dragged object
			// has no value of its own.
			bool useDefault = false;

			if ( forDrag ) {
				dragged = _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx._xxxx__x__xx_x_xx__x__xx.___xx_xx_x_xx_x_xx_x_x__;
				var resetItem = new Xwt.CheckBoxMenuItem(
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("", "Put the tag back where it was"), 0, false ) );

				useDefault = !dragged.__xxx_xx__x__xx_xx_xx_x.HasValue;
				resetItem.Checked = useDefault;
				drag.SubMenu.Items.Add( resetItem );
				// Clearing the value to null makes the dragged object fall back to its default,
				// which the checkbox then shows as checked the next time the menu is built.
				resetItem.Clicked += delegate( object sender, EventArgs e ) {
					dragged.__xxx_xx__x__xx_xx_xx_x = null;
				};
				drag.SubMenu.Items.Add( new Xwt.SeparatorMenuItem());
			}

			// The dragging menu offers one value fewer: with a count of 5, indices 0 to 3 are
			// listed and index 4 is left out.
			var total = WelreLio.____xxxxx_x_x__x_x___._x_x__xx_xx___x_x_x___.__xx__xx_x_x_xx_xx_x__x_;
			if ( forDrag ) {
				total--;
			}

			for ( var i = 0; i < total; i++ ) {
				var item = new Xwt.MenuItem();
				var x = WelreLio.____xxxxx_x_x__x_x___._x_x__xx_xx___x_x_x___.____xx__xx__x_____xx_x_( i );

				var ico = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("", "&*¢ö\u0091{Kâ") + WelreLio.____xxxxx_x_x__x_x___._x_x__xx_xx___x_x_x___.__x_xxx_____xx_xx_x_xx_( i ), 0, false );

				// When the style holds no value, the entry equal to the default constant is the
				// one flagged as current.
				var current = tagStyle._x_x_________x_xx_x_xxx_ ?? WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_._xx_____xx__x__x__x_x_xx;

				// The selected flag depends on the mode. When dragging, only an entry equal to the
				// dragged value counts, and never while the default is in use; otherwise an entry
				// equal to the current style value counts.
				var image = new ___x__x___x_x_x_xx_____(
					ico,
					DistribHelpers._xxx_xxxx__xxxx__x_x_x_( x ),
					( forDrag && useDefault == false && x == dragged.__xxx_xx__x__xx_xx_xx_x ) || ( !forDrag && current == x ),
					0,
					16 );
				
				item.Image = image;
				__x_xxxx_x__xx_xx_xx_x( image, item );

				// x is declared inside the loop, so each handler captures its own value rather
				// than the last one.
				item.Clicked += delegate( object sender, EventArgs e ) {
					if ( forDrag == false)
					{
						tagStyle._x_x_________x_xx_x_xxx_ = x;
						
						// The style is saved before the tab walk, so it is written even when no
						// tab is open.
						___xxxx_x_x_xx__x_____x._xx_xxx_xx_xx__xxx__xx._xx______xxxxxxx_x__xxxx(tag.___xxx____xxx___xx__x___, tag.__xx_xx____x_xxxx__xx__, tagStyle);

						foreach ( var tab in _x_xxx_xxx___xx___xxxxx_.____xx___xxxxxx__x_xxxxx )
						{
							foreach ( var dep in tab._xxxx__x__xx_x_xx__x__xx.__xx__x__x_xxx__x_xx___.__x___xx_xx___xx_____xx )
							{
								// Entries match the tag on both keys. Matching entries receive the
								// style object itself, while every other entry whose view is set
								// is told about the style and the second key.
								if ( dep.___x___x______xx__x_x__x != null
									&& dep.___x___x______xx__x_x__x.___xxx____xxx___xx__x___ == tag.___xxx____xxx___xx__x___
									&& dep.___x___x______xx__x_x__x.__xx_xx____x_xxxx__xx__ == tag.__xx_xx____x_xxxx__xx__ )
								{
									dep.__x_xx___xxx_x__xxxx__ = tagStyle;
								}
								else
								{
									if ( dep.____xx_x____x____x_xxx_x is _xxx____xx_____x_xxxxxx_ view && view._x__xx___x_xxx___x___x_x != null )
									{
										view._x__xx___x_xxx___x___x_x._xx_x___xxx__xx__x___(
											tagStyle,
											tag.__xx_xx____x_xxxx__xx__ );
									}
								}
							}
							
							// Each tab gets one redraw, after all of its entries are updated.
							tab._xxxx__x__xx_x_xx__x__xx.__xx__x__x_xxx__x_xx___.QueueDraw();
						}
					}
					else
					{
						dragged.__xxx_xx__x__xx_xx_xx_x = x;


						// Only the dragged object's own drawing area is redrawn; tabs are not
						// touched in this mode.
						dragged.___xx_xxx_xxxx__x__xx_xx.QueueDraw();

					}
				};


				drag.SubMenu.Items.Add( item );
			}

			return drag;
		}

		/// <summary>
		/// Returns null, so no menu is shown, when there is no brain, when the target is missing,
		/// or when the source kind is file while the target kind is THOUGHT. Because &amp;&amp;
		/// binds tighter than ||, those last two conditions are tested together.
		/// </summary>
		static Xwt.MenuItem _x_____x__x______xxx_xx_( ___x_x_xx_xx_x____xx__x context ) {
			var brain = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;

			if ( brain == null ) return null;

			var jumpTo = new Xwt.MenuItem( _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("aVT4f\u001B/-\u0001", "Jump to"), 0, false ) );
			if ( brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_ == null
			|| brain.___xx_x_xx____xxxx__x__x._____x_x__x__x____x_x___._____xx___xxxxx_x_x_xxxx == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.file
			&& brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.THOUGHT ) {
				return null;
			}
			jumpTo.SubMenu = new _xxxxx__xxx____x_x_xxxx();
			// A missing type id becomes Guid.Empty. That value decides the first entry below and
			// is also passed to the tree as the selected id, so no node is then marked unless a
			// style has that id.
			var typeId = brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.TypeId.HasValue ? brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.TypeId.Value : System.Guid.Empty;

			var jumpText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("\u008F»¸\u008C\u0088\u0089Û¨ldg~HS~GS3/#,6\u0003\u001EZ.ìýéçûÁ", "Jump"), 0, false );
			var canEdit = brain._x_x__xxxx_____x____xx_( WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.file, brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Id );

			Xwt.MenuItem jump;
			// With no type there is nothing to jump to, so the entry comes from the helper and
			// gets no click handler. It is only greyed out when editing is not allowed.
			if ( typeId == System.Guid.Empty ) {
				jump = __xx___xx__x_xxx_xx_x_.____xx_x___xx__xxx_x_xx_( jumpText, true );
				if ( !canEdit ) {
					jump.Sensitive = false;
				}
			} else {
				jump = new Xwt.MenuItem( jumpText );
				if ( canEdit ) {
					// The handler reads the Id when clicked, not when the menu is built.
					jump.Clicked += delegate( object sender, EventArgs e ) {
						brain._xx__xx_x____x______x__(
							brain.___xx_x_xx____xxxx__x__x._____x_x__x__x____x_x___.Id );
					};
				} else {
					jump.Sensitive = false;
				}
			}
			_x_____x_x__x_x_x____x_( jump );
			jumpTo.SubMenu.Items.Add( jump );



			var jumpNewWindow = new Xwt.MenuItem( _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("", "Jump in new window"), 0, false ) );
			if ( canEdit ) {
				jumpNewWindow.Clicked += delegate( object sender, EventArgs e ) {
					// When the static flag is false, the handler shows a message made of two
					// localized texts and opens nothing.
					if ( ___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_ == false ) {
						___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_( WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("Ja\u007FDmK_I-$<w5\u0017\t\u0007\u001DçïÅ÷ÏÔÂ", "\u0085,Q\t/"), 0, false ), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText( _x__x___xx_xx_x_x_xxxx("x", "Å£\u009CÃ¸Æ\u009C"), 0, false ) );
						return;
					}

					var page = new _xxxx_x__xxx_______x__( _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___, brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Id, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx.thought, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.first );
					page._____x_xx_xxx_xx__xxxx();
				};
			} else {
				jumpNewWindow.Sensitive = false;
			}
			_x_____x_x__x_x_x____x_( jumpNewWindow );
			jumpTo.SubMenu.Items.Add( jumpNewWindow );


			// The tree is added only when the history holds at least one entry. Its root's
			// children start at depth 0 and are marked against typeId.
			var history = brain._x_xx_xx_____x_xxx_xx_x();


			if ( history.__xx_x_x_x___xx__x__x > 0)
			{
				jumpTo.SubMenu.Items.Add( _xxx_xxxx_xx__x__xx__x_ () );

				___xx_x_x_xx_xxx_x ( jumpTo, history._____x_xxxx_____x_x_x_.____xxxx_x__x_xx_x_x, 0, typeId, false);
			}

			return jumpTo;
		}

		/// <summary>
		/// Adds one entry per node to the parent's submenu, then recurses into that node's children
		/// at depth plus one, so children follow right after their parent. selectedId marks the
		/// node whose style matches it. forSelection switches the click actions between the whole
		/// selection and the single target.
		/// </summary>
		static void ___xx_x_x_xx_xxx_x( Xwt.MenuItem parent, List<WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x____x____x_xxxxxxx_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>> nodes, int	depth, System.Guid selectedId, bool forSelection ) {
			var brain = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
			// The permission is read once per call, so every recursion level asks the brain again.
			bool canEdit    = forSelection ? brain.______xxxxx__xx__x__xxxx( true) : brain._x_x__xxxx_____x____xx_( brain.___xx_x_xx____xxxx__x__x._____x_x__x__x____x_x___._____xx___xxxxx_x_x_xxxx, brain.___xx_x_xx____xxxx__x__x._____x_x__x__x____x_x___.Id );

			foreach ( var pair in nodes ) {
				var tagStyle = pair.__xxx__xxxx_xx_x_____x__;
				// Indentation grows with depth: a node at depth 2 is drawn with a 32-pixel offset
				// and a height of 16.
				Xwt.Drawing.Image image = new __x__x____xx_____xx_xx_(
					tagStyle, 
					selectedId == tagStyle.Id,
					depth * 16,
					16,
					brain );

				// On the Mac, the selected style appears as a check item with its own text instead
				// of a plain image item. It is never passed to the helper that links image and
				// item.
				if ( WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac && tagStyle.Id == selectedId )
				{
					var check = __xx___xx__x_xxx_xx_x_.____xx_x___xx__xxx_x_xx_( "Check to move tags to this style ", true );
					check.Image = image;

					if ( canEdit ) {
						check.Clicked += delegate( object sender, EventArgs e ) {
							if ( forSelection ) {
								// The check runs again at click time with false, and the action
								// runs only if it passes.
								if ( brain.______xxxxx__xx__x__xxxx(false) ) {
									brain.___xxx_x_x__x__xxx____( brain.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.ToList() );
								}
							} else {
								brain._xx__xx_x____x______x__(
									brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Id );

							}
						};
					} else {
						check.Sensitive = false;
					}

					parent.SubMenu.Items.Add( check );
				}
				else
				{
					var item = new Xwt.MenuItem();

					item.Image = image;

					if ( canEdit ) {
						item.Clicked += delegate( object sender, EventArgs e ) {
							// Clicking the selected style reapplies it through the selection call
							// or the jump call. Clicking another style assigns that style id,
							// either to the whole selection once the brain check passes or to the
							// single target.
							if ( selectedId == tagStyle.Id ) {
								if ( forSelection ) {
									if ( brain.______xxxxx__xx__x__xxxx(false) ) {
										brain.___xxx_x_x__x__xxx____( brain.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.ToList() );
									}
								} else {
									brain._xx__xx_x____x______x__(
										brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Id );
								}
							} else if ( forSelection ) {
								if ( brain.______xxxxx__xx__x__xxxx(false) ) {
									brain._xx__x_xxxxx_x_x___x_xx(
										brain.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.ToList(), tagStyle.Id );
								}
							} else {
								brain.__x_____x_x___xx__x__xxx(
									brain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Id,
									tagStyle.Id );
							}
						};
					} else {
						item.Sensitive = false;
					}

					__x_xxxx_x__xx_xx_xx_x( image, item );
					parent.SubMenu.Items.Add( item );
				}
				// A node with an empty child list adds nothing further, which ends that branch of
				// the recursion.
				___xx_x_x_xx_xxx_x( parent, pair.____xxxx_x__x_xx_x_x, depth + 1, selectedId, forSelection );
			}
		}
	}
}
