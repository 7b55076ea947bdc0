using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class MainMenu
    {
	    public static void _xxx____x__xxxx_x_x_x__()
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ___xxx_x___x___xxxx__xxx , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    menu.Closed += (sender, e) =>
		    {
			    _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ ( 50 , () =>
			    {
				    if ( ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx != null && ____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx == null )
				    {
					    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( null );
				    }
				    
				    return false;
			    } );
		    };
		    
		    menu.Popup ( ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.Content );
	    }
	    public static void _xx_x_xx_x_x__x__xxxxxx ()
	    {
		    _xxxx___x__x_xx_xxxxx__x view = ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_;
		    
		    WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x layout = view.____x__x_________x__xx;
		    
		    WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xxx__x_xxxxx_____x_x__ primaryEntry = null;
		    WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.___x__xxx__x__xxx___xxx_ secondaryEntry = null;
		    List< _xx_xxxx_x___xxx__xxx_x_ > items = null;
		    Xwt.Menu menu = null;
		    float x = 0f;
		    float y = 0f;
		    Xwt.Widget anchor = null;
		    
		    if ( !view._x_x__xx_____x_x__x_x_xx && !view.__x_x__xxxxx__xx___xxxx )
		    {
			    return;
		    }
		    
		    if ( view.__x_x__xxxxx__xx___xxxx )
		    {
			    var bounds = view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx._xx_xxx_x__xxxx__xxxx_ ( view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_ );
			    
			    x = bounds.MidX;
			    y = bounds.Bottom;
			    
			    var target = view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.__xxxxx__xx_____xx__xxx ( view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_ );
			    
			    Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ firstPart, secondPart;
			    
			    string text = view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.__xxx_x_____xx__xx___x_._x_xxxx_x_x__x_xxx____ ( view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx._x____x_xxxxx__xx_x__x_ , out firstPart , out secondPart );
			    
			    if ( target == null && view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.___xxxxxxxxxxxx__xxx_x_x ( text ) )
			    {
				    view.___xxx______x_xx_x_xx_.____x__xx__x_xxxxxx.____xxxx__xxxx__xxxxx__x ( x, y, view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx._x____x_xxxxx__xx_x__x_, target, null );
				    return;
			    }
			    
			    view.___xxx______x_xx_x_xx_.___xxx_x_xx__xxxx__x_x ( x, y, view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_ );
			    
			    return;
		    }
		    
		    if ( layout.__x_x_xxx___xx___x_xxxx_.__xxxxxx_xxx__x_x__xx_x_ != null )
		    {
			    layout.__x_x_xxx___xx___x_xxxx_._xx__x_x_xx__xxxx_xxx ( ( ( WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x ) layout.__x_x_xxx___xx___x_xxxx_.__xxxxxx_xxx__x_x__xx_x_ ).Id , out primaryEntry , WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx._____x_xx____x_x__xxx );
			    
			    items = ___xxx_x___x___xxxx__xxx;
			    x = primaryEntry.__xx_x__xx_x__x___x_x___.X;
			    y = primaryEntry.__xx_x__xx_x__x___x_x___.Y;
			    anchor = view.__x___x____xx___xx_xx;
		    }
		    else if ( layout.__x_x_xxx___xx___x_xxxx_.____x_xxxxx__xxx__xx__xx != null )
		    {
			    layout.__x_x_xxx___xx___x_xxxx_.___x__xx____x_x_x_xx____ ( ( ( WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x ) layout.__x_x_xxx___xx___x_xxxx_.____x_xxxxx__xxx__xx__xx ).Id , out secondaryEntry );
			    
			    items = ___xx___xxx__xxx____x_x;
			    x = secondaryEntry._xxx_xxxxxxx__xxxx__xx_.X;
			    y = secondaryEntry._xxx_xxxxxxx__xxxx__xx_.Y;
			    anchor = view.__x___x____xx___xx_xx;
		    }
		    else
		    {
			    return;
		    }

		    
		    menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , items , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    menu.Closed += (sender, e) =>
		    {
			    _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ ( 50 , () =>
			    {
				    if ( ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx != null )
				    {
					    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( null );
				    }
				    
				    return false;
			    } );
		    };
		    
		    
		    menu.Popup ( anchor , x , y );
	    }
		
		
		private static Xwt.Widget __x_____x_x__x_x____x___
		{
			get
			{
				return
					(
						(
							____xxxxxxxxxxx__xxx___x.__x_xx__________x == null
						)
						? 
						___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.Content
						: 
						____xxxxxxxxxxx__xxx___x.__x_xx__________x.Content
					);
			}
		}
		public static void _x_xxx___x___x__x___xxxx ( System.Guid id )
	    {
		    WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ target = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ ( id , WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.___x_xx__x_x__xx_x___x_x_x__ , ~default ( WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx ) ) ;

		    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( target );

		    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._xx_x_xxxxxx_x__xxxx__x = ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx.____xx__xx_xxxxx_x___;
		    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x__x_x__x__xx__xxx = ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._____xxx_xx________x;
		    
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xx_x___x_xxx_xxx_x__xx_ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    menu.Closed += (sender, e) =>
		    {
			    _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ ( 50 , () =>
			    {
				    if ( ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx != null )
				    {
					    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( null );
					    
					    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._xx_x_xxxxxx_x__xxxx__x = null;
					    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x__x_x__x__xx__xxx = null;
				    }
				    
				    return false;
			    } );
		    };
		    
		    menu.Popup ( __x_____x_x__x_x____x___ );
	    }
		
		private static void ____x__xx_x_____xx____x_ ( Xwt.Menu menu , Xwt.Widget anchor )
		{
			if ( anchor == null )
			{
				menu.Popup ( __x_____x_x__x_x____x___ );
				
				return;
			}

			____xx__xx_x__xx_x_xxxx_.__x___x__xx_xxx_x_xx__xx ( menu , anchor );
		}
		
		public static Xwt.Menu __x__x________x___xxxx_x ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xxxx_x___x_x____xxxx__x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    public static Xwt.Menu __x_x_xxx_x_x____ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ___x______x_____xx_x_xx , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    
	    
	    public static Xwt.Menu ___x__xxxxx_______xxxx_x ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , __x___x___x____x____x___ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    
	    public static Xwt.Menu _x_xx__x_x__xxx____xxxxx ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , __x__xx_xxx__x_x_xxxx_x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    
	    public static Xwt.Menu ___x__xxxxxxxx__xx___x__ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , __xxxx__xxxx___xxx___xx_ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    
	    public static Xwt.Menu _x_x_x________xxxxxx__xx ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xxxxx_xxx_xxx_xxx______ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    
	    public static void _x_xxxx_xx_xx_xx_xx_xx_x ( System.Guid id )
	    {
		    WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ target = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ ( id , WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.___xxx_____x_____x_x__x_x , ~default ( WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx ) ) ;
		    
		    ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( target );

		    _x_xxxx_xx_xx_xx_xx_xx_x ();
	    }
	    
	    public static Xwt.Menu _x_xxxx_xx_xx_xx_xx_xx_x ()
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ___xx___xxx__xxx____x_x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
			menu.Closed += (sender, e) =>
			{
				_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ ( 50 , () =>
				{
					if ( ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx != null )
					{
						___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( null );
					}
					
					return false;
				} );
			};
			
			menu.Popup ( __x_____x_x__x_x____x___ );

		    return menu;
	    }
	    
	    
	    public static Xwt.Menu __xxxxxx__x_x__x___xxx ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _x_xxx__x_xxx_xxxxx_xx , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
			menu.Closed += (sender, e) =>
			{
				_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ ( 50 , () =>
				{
					if ( ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx != null )
					{
						___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._x_x_xx__xxx__x_xx__x ( null );
					}
					
					return false;
				} );
			};
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    
	    public static Xwt.Menu ___x_x_xx___x____xxxxxxx ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _x___x__xxx_x_xx__x_x_xx , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
		
	    public static void _x_x__x_x_xxx_xxxx_xx_x ()
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();

		    _xx__x__x_x_xxx__xx_ ( null , menu , _x_xx_xxx_xx__xxxxxx_x_ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    menu.Popup ( __x_____x_x__x_x____x___ );
	    }
		
	    public static Xwt.Menu _x_xxx____x_xx__xxx__x ( Xwt.Widget anchor , bool filterItems )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    var items = filterItems
		    	? ___x____xxx___x_xxxxxxxx.Where(
		    		  item
					  => item.____xx_xxxxx__x__x__x_x_ != ____xxxxxxxx_xx_xxxx__("", ""))
						.ToList()
					: ___x____xxx___x_xxxxxxxx;
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , items , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    public static void _xx_xxxx_x_x_____xx_ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , __x_x___xx_xx_x___x__x__ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    if ( anchor != null )
		    {
			    ____x__xx_x_____xx____x_ ( menu , anchor );
		    }
		    else
		    {
			    menu.Popup ( __x_____x_x__x_x____x___ );
		    }
	    }
	    
	    
	    public static void _xx__________x_x_x_x_xx_ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xx_xx__xxx____x_x_x_x_x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    if ( anchor != null )
		    {
			    ____x__xx_x_____xx____x_ ( menu , anchor );
		    }
		    else
		    {
			    menu.Popup ( __x_____x_x__x_x____x___ );
		    }
	    }

		public static Xwt.Menu _xx_x_xxx____x_xxxx_x___ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _x__x_xxxxxxx_x_x__x___x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    public static Xwt.Menu _xxx___xxxxx_x_xxxx____ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ___x______x___x_x_x__x_ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
		
	    public static Xwt.Menu _x__xx___x_xxxx__xxx_xx_ ( Xwt.Widget anchor , double x , double y , System.Collections.Generic.List< Xwt.MenuItem > extraItems )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    bool useDefaultItems = true;
			
			if (
				extraItems != null
				&&
				extraItems.Count > 0
			)
			{
				menu.Items.Clear();

				foreach ( var item in extraItems)
				{
					menu.Items.Add ( item );
				}
				
				menu.Items.Add(_x_x__xx_xx__xx__x______ ());

				useDefaultItems = false;
			}
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ___x______x___x_x_x__x_ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , useDefaultItems );
		    
		    menu.Popup ( anchor , x , y );

		    return menu;
	    }
	    
	    public static Xwt.Menu _xx_x_xxx__x_xxxxxxxx__x ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xxxx__xxx_xx_xxx___x_ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
		public static Xwt.Menu ____xx_xx_x___x__xxx___x ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xxx_xxx_xx_xx_xxxx_xx_x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    public static Xwt.Menu _xxxxx____x_xx___xx_x_xx ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xxxx_x_x_x____x_xx___x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
		
	    public static Xwt.Menu ___xxx__x_____x__x___xx ( Xwt.Widget anchor , double x , double y )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _x__x____xxx___x___xxxxx , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    menu.Popup ( anchor , x , y );

		    return menu;
	    }
		
	    public static Xwt.Menu _x__x___xxxxx__xx_xx_xx_ ( Xwt.Widget anchor , double x , double y )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , _xxx__xx_x_x_x__x__x____ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    menu.Popup ( anchor , x , y );

		    return menu;
	    }
		
	    public static Xwt.Menu __x__x_x_x___x_x_x__ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ___xxxxx_x__xx_x_xxx__ , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
	    
	    public static Xwt.Menu _x_x____xx_xxx_x_x_____ ( Xwt.Widget anchor )
	    {
		    Xwt.Menu menu = ___x__xxx__xx__x_x_xxx_x ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , ____x_xx___x____x_xx_x_x , ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx , true , true );
		    
		    ____x__xx_x_____xx____x_ ( menu , anchor );

		    return menu;
	    }
		

		public static Xwt.Menu _xx__xxxxx_x_x_x_xx__ ( ___x__xx_x____x___x_xxx_ window )
	    {
		    if ( window != null && window.___xx_xx_xxx__x_x_xxx_x && global::WelreLio.Common.PlatformInfo.IsWindows )
		    {
			    window.MainMenu = null;
				return null;
		    }
		    
		    Xwt.Menu menu = new __x_xx_xx_xx_x___xxxxx ();
		    
		    _xx__x__x_x_xxx__xx_ ( null , menu , __xxx__x__xxx_x , window , false , true );
		    
		    if ( window != null )
		    {
			    window.MainMenu = menu;
			    
			    if ( _x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx )
			    {
				    _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___x_x__x__x_xx_x_x____ ( window.MainMenu , ____xxxxxxxx_xx_xxxx__("?ãûûÚñÁÉþß¯½", "S)¸F\u0008|\u009Aó") );
			    }
			    
			    _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x__xxxxxxx________x____ ( window );
		    }

		    return menu;
	    }
    }
}
