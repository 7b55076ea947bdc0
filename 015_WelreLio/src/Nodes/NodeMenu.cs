/*
 * Builds the Tags and Type submenus of a thought's context menu, reading selection, permissions
 * and tag/type trees from the shared `Workspace.ActiveBrain` state. The Tags menu works out which
 * tags every selected thought has in common, then hands them with the tag tree to `AddTagItems`.
 * The Type menu appears only for an active thought that is not a tag. It offers a none entry, an
 * edit entry and a flattened type tree, which `AddTypeItems` builds by recursion.
 * `CreateSeparator` gives both menus a separator with an automation name.
 */
using System;
using Xwt;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Client;
using WelreLio.Collections;
using WelreLio.Core.Model;
using Xwt.Drawing;

namespace WelreLio.Nodes
{
	public partial class NodeMenu
	{
		#region methods
			/// <summary>
			/// If the active thought cannot seed the tag set, `SelectedIds` must hold at least one
			/// id, otherwise indexing element 0 throws.
			/// </summary>
			static MenuItem CreateTagsMenu( ThoughtNode node )
			{
				var tagsItem = new MenuItem( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "9\u001Eìü¾ÄûÉÉÐÎ¨§¡\u0082¼\u0083\u0098", "\u00A0Ëà'K)}ÂÀ" ), 0 ) );
				tagsItem.SubMenu = new PopupMenu();
				var brain = Workspace.ActiveBrain;
				
				List<Guid> tagIds = new List<Guid>();
				Guid firstId;
				
				// The active thought seeds the common tag set only when it is part of the
				// selection and its info is loaded. Otherwise the first selected thought seeds it,
				// and `firstId` lets the loop below skip the seed.
				if ( brain.State.ActiveThought == null || !brain.State.SelectedIds.Contains( brain.State.ActiveThought.Id ) || brain.State.ActiveThoughtInfo == null )
				{
					ThoughtCache.Entry firstEntry;
					// If the seed's tags fail to load, `tagIds` stays empty and the intersection
					// loop is skipped.
					if ( brain.State.TryGetThought( brain.State.SelectedIds[ 0 ], out firstEntry, ThoughtCache.LoadOptions.Tags ) )
					{
						tagIds = firstEntry.Tags.Select( tag => tag.Id ).ToList();
					}
					firstId = brain.State.SelectedIds[ 0 ];
				}
				else
				{
					tagIds = brain.State.ActiveThoughtInfo.Tags.Select( tag => tag.Id ).ToList();
					firstId = brain.State.ActiveThought.Id;
				}
				// Example: seed tags {A,B} and a second thought with {B,C} give {B}. A third
				// thought with {C} gives an empty set and stops the loop, since an intersection
				// can only shrink.
				if ( tagIds.Count > 0 )
				{
					foreach ( var selectedId in brain.State.SelectedIds )
					{
						if ( selectedId != firstId )
						{
							ThoughtCache.Entry entry;
							if ( brain.State.TryGetThought( selectedId, out entry, ThoughtCache.LoadOptions.Tags ) )
							{
								// A selected thought whose tags fail to load leaves the set
								// unchanged rather than emptying it.
								tagIds = entry.Tags.Select( tag => tag.Id ).Intersect( tagIds ).ToList();
							}
							if ( tagIds == null )
							{
								break;
							}
							if ( tagIds.Count == 0 )
							{
								break;
							}
						}
					}
				}
				
				var editTagsItem = new MenuItem( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "Ëèúî\u008CçÕÀê¤«", "W]æêØ" ), 0 ) );
				// Permission is checked once, when the menu is built. A disabled item still has
				// its click handler attached.
				if ( !brain.CanEditSelectedThoughts( true ) )
				{
					editTagsItem.Sensitive = false;
				}
				editTagsItem.Clicked += delegate {
					var dialog = new ThoughtKindDialog( Workspace.MainWindow, brain.State.SelectedIds.ToList(), EditorMode.Assign, ThoughtKind.Tag );
					dialog.Open();
				};
				ApplyAutomationId( editTagsItem );
				tagsItem.SubMenu.Items.Add( editTagsItem );
				
				var tagTree = brain.GetTagTree();
				if ( tagTree.Count > 0 )
				{
					tagsItem.SubMenu.Items.Add( CreateSeparator() );
					// Past this count a disabled label is added, formatted with the field's value
					// and the tree's total count. The full list of root children is still passed
					// on below.
					if ( tagTree.Count > _xxx___x_xxx_x_xx_xxx_x )
					{
						MenuItem limitItem = new MenuItem();
						limitItem.Sensitive = false;
						limitItem.Label = string.Format( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "jKFO\"-4v\u001B\u000F\u001E\u0004\u0017ãðùùùèÍËû¬§º¸©«\u008D¦\u0098f{", "\u0095¶mm¤¸:" ), 0 ), _xxx___x_xxx_x_xx_xxx_x, tagTree.Count );
						tagsItem.SubMenu.Items.Add( limitItem );
					}
					// The tree's root is not listed itself. Its children start at depth 0.
					AddTagItems( tagsItem, tagTree.Root.Children, 0, tagIds, null, null, true );
				}
				return tagsItem;
			}
			public static MenuItem CreateSeparator()
			{
				MenuItem separator = new SeparatorMenuItem();
				if ( App.UseAutomationIds )
				{
					App.Automation.SetName( separator, DecodeString( "%\t\u001D\u001D0ëï÷ÔÅÉÛæÙ³«£¹«\u0089\u009F", "tõÏ'ãÖ+yo" ) );
				}
				return separator;
			}
			/// <summary>
			/// Returns null when there is no active brain or no active thought, or when the active
			/// entity is a thought of kind Tag. Callers must handle null.
			/// </summary>
			static MenuItem CreateTypeMenu( ThoughtNode node )
			{
				var brain = Workspace.ActiveBrain;
				if ( brain == null )
				{
					return null;
				}
				var typeMenu = new MenuItem( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "3rÓV\u0091?Ãèî\u0007Ü" ), 0 ) );
				if ( brain.State.ActiveThought != null && ( brain.State.ActiveEntity.Kind != EntityRef.EntityKind.Thought || brain.State.ActiveThought.Kind != ThoughtKind.Tag ) )
				{
					typeMenu.SubMenu = new PopupMenu();
					// An untyped thought maps to `Guid.Empty`, which picks the checked none branch
					// below and marks no tree item as current.
					Guid typeId = brain.State.ActiveThought.TypeId ?? Guid.Empty;
					MenuItem noneItem = null;
					var noneLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "" ), 0 );
					var canEdit = brain.CanEdit( EntityType.Thought, brain.State.ActiveThought.Id );
					if ( typeId == Guid.Empty )
					{
						noneItem = MenuHelper.CreateCheckItem( noneLabel, true );
						if ( canEdit )
						{
							noneItem.Clicked += delegate { };
						}
						else
						{
							noneItem.Sensitive = false;
						}
					}
					else
					{
						noneItem = new MenuItem( noneLabel );
						if ( canEdit )
						{
							// Clears the type of `ActiveEntity.Id`, while the permission above was
							// checked against `ActiveThought.Id`.
							noneItem.Clicked += delegate { brain.ClearType( brain.State.ActiveEntity.Id ); };
						}
						else
						{
							noneItem.Sensitive = false;
						}
					}
					ApplyAutomationId( noneItem );
					typeMenu.SubMenu.Items.Add( noneItem );
					
					var editTypesLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "\n+;)M$\u0014\u000F+ÿýñ", "pS\u0004\u007FT²Ê.â" ), 0 );
					var editTypesItem = new MenuItem( editTypesLabel );
					if ( canEdit )
					{
						editTypesItem.Clicked += delegate
						{
							// The full-version check runs at click time, so the item stays enabled
							// either way.
							if ( !App.HasFullVersion )
							{
								App.Dialogs.ShowMessage( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "" ), 0 ), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "wú^~à´Ë" ), 0 ) );
								return;
							}
							var dialog = new ThoughtKindDialog( Workspace.MainWindow, brain.State.ActiveThought.Id, EditorMode.Assign, ThoughtKind.Type );
							dialog.Open();
						};
					}
					else
					{
						editTypesItem.Sensitive = false;
					}
					ApplyAutomationId( editTypesItem );
					typeMenu.SubMenu.Items.Add( editTypesItem );
					
					var typeTree = brain.GetTypeTree();
					if ( typeTree.Count > 0 )
					{
						typeMenu.SubMenu.Items.Add( CreateSeparator() );
						// `multiSelect` false makes every type item act on the active thought
						// alone.
						AddTypeItems( typeMenu, typeTree.Root.Children, 0, typeId, false );
					}
					return typeMenu;
				}
				return null;
			}
			/// <summary>
			/// Walks the tree depth-first and adds each node before its children, all into one flat
			/// submenu. Nesting shows only through the icon offset `depth * 16`, so depth 2 is
			/// indented 32.
			/// </summary>
			static void AddTypeItems( MenuItem parentItem, List<TreeNode<Thought>> nodes, int depth, Guid typeId, bool multiSelect )
			{
				var brain = Workspace.ActiveBrain;
				// Each recursive call works out the edit permission again with the same arguments.
				var canEdit = multiSelect ? brain.CanEditSelectedThoughts( true ) : brain.CanEdit( brain.State.ActiveEntity.Kind, brain.State.ActiveEntity.Id );
				foreach ( KeyedTreeNode<Thought, Guid> node in nodes )
				{
					var thought = node.Value;
					Image icon = new ThoughtMenuIcon( thought, typeId == thought.Id, depth * 16, 16, brain );
					// With check marks enabled, the current type becomes a checked item whose
					// click clears the type. Otherwise a plain item toggles: clicking the current
					// type clears it, and clicking any other type sets it.
					if ( WelreLio.Core.Settings.UseCheckMarks && typeId == thought.Id )
					{
						var checkItem = MenuHelper.CreateCheckItem( "", true );
						checkItem.Image = icon;
						if ( canEdit )
						{
							checkItem.Clicked += delegate
							{
								if ( multiSelect )
								{
									if ( brain.CanEditSelectedThoughts( false ) )
									{
										brain.ClearTypes( brain.State.SelectedIds.ToList() );
									}
								}
								else
								{ brain.ClearType( brain.State.ActiveThought.Id ); }
							};
						}
						else
						{
							checkItem.Sensitive = false;
						}
						parentItem.SubMenu.Items.Add( checkItem );
					}
					else
					{
						var typeItem = new MenuItem();
						typeItem.Image = icon;
						if ( canEdit )
						{
							typeItem.Clicked += delegate
							{
								// `typeId` is captured when the menu is built, so the comparison
								// uses the type as it was at that moment.
								if ( typeId == thought.Id )
								{
									if ( multiSelect )
									{
										if ( brain.CanEditSelectedThoughts( false ) )
										{
											brain.ClearTypes( brain.State.SelectedIds.ToList() );
										}
										// Returning here stops the multi-select case from falling
										// through to the single-thought `ClearType`.
										return;
									}
									brain.ClearType( brain.State.ActiveThought.Id );
								}
								else if ( multiSelect )
								{
									if ( brain.CanEditSelectedThoughts( false ) )
									{
										brain.SetTypes( brain.State.SelectedIds.ToList(), thought.Id );
									}
								}
								else
								{ brain.SetType( brain.State.ActiveThought.Id, thought.Id ); }
							};
						}
						else
						{
							typeItem.Sensitive = false;
						}
						ApplyItemImage( icon, typeItem );
						parentItem.SubMenu.Items.Add( typeItem );
					}
					AddTypeItems( parentItem, node.Children, depth + 1, typeId, multiSelect );
				}
			}
		#endregion methods
	}
}
