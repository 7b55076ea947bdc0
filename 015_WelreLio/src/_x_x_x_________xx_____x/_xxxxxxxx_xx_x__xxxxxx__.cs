/*
 * Shows a small popup of three buttons that act on a list of item ids. The constructor stores its
 * collaborators and the session, gives the view a copy of the ids, builds the buttons and hooks
 * disposal. Cancel calls the view and closes; the dialog and apply buttons first check CanProceed,
 * then pass the ids to the manager, and the dialog button also opens a second window built from
 * the same collaborators. Disposal clears what the constructor set on the view.
 */
using System;

using System.Collections.Concurrent;

using System.Collections.Generic;



using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;

using WelreLio._xx__xx__x_x_x___x__xxx_;

using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxxx______xxxxx__x___;

using WelreLio.__x__x_xx____x______x_x_;

using Xwt;



namespace WelreLio._x_x_x_________xx_____x

{
	public class _xxxxxxxx_xx_x__xxxxxx__ : _xx_x___xxx_xx_x_x_xx__x

	{

		#region CONSTRUCTEURS

        #region PUBLIC

		public _xxxxxxxx_xx_x__xxxxxx__(Xwt.Screen screen, __x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxx___x_xxxx_x_xxx___ controller,

				Widget parent, _xxx_x_xx_xxxx_x_xxxxxx manager,

				List< Guid > itemIds, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.____x_xx__x__x_xx_xx_x_ session

				)

		:

			base( parent )

		{

			_screen = screen;

			_controller = controller;

			// The as cast yields null when parent is not that view type, and the call on _view
			// below would then throw a NullReferenceException.
			_view = parent as

					_x____xxx_x____xx___xxx;

			_manager = manager;

			_itemIds = itemIds;

			__x_xxx_xx_x_xxxxxxxx_.____x_xxxxx____xx_x__x__ = session;



			// The view receives its own HashSet copy, so duplicate ids collapse and later changes
			// to itemIds do not reach it; OnDisposed resets this to null.
			_view.__xxxx___xxx_xxxxx_x__(

				new

				HashSet< Guid

						>(

								itemIds

								)

				);



			InitializeComponent();

			SubscribeEvents();

		}

		#endregion

		#endregion



		#region PRIVÉ

		private void OnCancelClicked(object sender, System.EventArgs e)

		{

			// cancel

			_answered = true;



			// Cancel skips the CanProceed check and never passes the ids to the manager.
			_view._xxx___x__x_xx______x_xx();



			Dispose();

		}



		private void OnDialogClicked(object sender, System.EventArgs e)

		{

			// _answered is set before the check, so the override that reports it becomes true even
			// when CanProceed refuses and the popup stays open.
			_answered = true;



			if (

					!CanProceed)

			{

				return;

			}



			__x_xx_x_x__x_xxxx_x___ dialog = new __x_xx_x_x__x_xxxx_x___(

					_screen,

					_controller,

					_view,

					_manager,

					__x_xxx_xx_x_xxxxxxxx_.____x_xxxxx____xx_x__x__

					);

			dialog._xx__x__xx_x_xxxxxxx_x_x(_view, _controller);

			dialog._x_____xxx_xx___xx_xxxxx(_screen);

			dialog.Show();



			// The ids go to the manager only after the second window is shown; Dispose then runs
			// OnDisposed.
			_manager._xx___________xx_x_xxxx(_itemIds);



			Dispose();

		}



		private void OnApplyClicked(object sender, System.EventArgs e)

		{

			// Same guard as the dialog path; on success only the manager receives the ids.
			_answered = true;



			if (

					!CanProceed)

			{

				return;

			}



			_manager._xx___________xx_x_xxxx(_itemIds);



			Dispose();

		}



		private void SubscribeEvents()

		{

			Disposed += OnDisposed;

		}



		static string

				DecodeLogName(

						string text,

						string key

						)

		{

			// The seed is the sum of the first four key characters, wrapped to 16 bits by the char
			// cast; a key shorter than four characters throws IndexOutOfRangeException.
			char seed =

					(

							char

									)(key[ 0 ] +

												key[ 1 ] +

												key[ 2 ] +

												key[ 3 ]

											);



			char[] chars =

					text

							.

							ToCharArray();



			for (int index = 0;

					index < chars.Length;

					index++)

			{

				// Each character is XORed with (seed + index * 7) % 255, a value from 0 to 254, so
				// only its low byte changes; for seed 100 at index 2 the mask is 114. Applying the
				// same key twice restores the input.
				chars[ index ] =

						(

								char)( chars[ index ] ^

													(

															seed + index * 7

															) %

													255

								);

			}



			return new string(

					chars

					);

		}



		private void OnDisposed(object sender, System.EventArgs e)

		{

			// The static member is cleared only when it is set, and the view is then reset so it
			// no longer holds the id set from the constructor.
			if (__x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_ != null)

			{

				__x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_._xxxx_x_x_xx_xxx__xx_x(

						null

						);

			}



			_view.__xxxx___xxx_xxxxx_x__(null);

		}

		#region INITIALIZE COMPONENT

		/// <summary>
		/// On Windows the popup is 30 high, with buttons 80 wide and spaced 40 apart; elsewhere it
		/// is 40 high, with buttons 100 wide and spaced 20 apart. The box is placed at Height / 2 -
		/// y, which gives 15 - 10 = 5 on Windows and 20 - 19 = 1 elsewhere.
		/// </summary>
		private void InitializeComponent()

		{

			Width = 350;

			Height = _xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 30 : 40;

			_mainBox = new VBox();



			_buttonBox = new HBox()

			{

				Spacing = _xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 40 : 20,

				HorizontalPlacement = WidgetPlacement.Center,

				VerticalPlacement = WidgetPlacement.Center,

				HeightRequest = _xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 30 : 40

			};



			double buttonWidth = _xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows

					?

					80

					:

					100;

			_cancelButton = new _xxxx__xx_xx_x__x_x____x(

					            _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(

					                    DecodeText(

							                    "Ó÷ÄÀÜÝï\u0089¦\u0082µ\u008B\u009E\u0095\u0091uOjxxVJFP/)\r:2\u0005\u0003\u0003\u0015;ïìøôÅ\u0087ñÔÝ\u00A0¼§",

							                    "\u0086èVÑå\u0081"

					                    ),

					                    0,

					                    false

					            )

			            )

			{ WidthRequest = buttonWidth };

			_cancelButton.TooltipText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(

			                                       DecodeText(

					                                       "Û§¨\u008c³\u008f¦",

					                                       "\u009A¬iÖ©{"

			                                       ),

			                                       0,

			                                       false

			                                       );

			_cancelButton.Clicked += OnCancelClicked;



			_cancelButton.VerticalPlacement = WidgetPlacement.Center;

			_buttonBox.PackStart(_cancelButton);



			_dialogButton = new _xxxx__xx_xx_x__x_x____x(

					            _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(

					                    DecodeText(

							                    "/\u001B\u0018ìèé»ÝÊþÙ×Ê¡¥\u00A0\u009C\u0087\u0087\u0095\u0085\u009Frd{uaF^QW7!\u00173\0\u0004\0\u0011SÖîöö",

							                    "\u000E7ÏV|7"

					                    ),

					                    0,

					                    false

					            )

			            )

			{ WidthRequest = buttonWidth };

			_dialogButton.TooltipText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(

			                                  DecodeText(

					                                  "ë¦¨£©§  ÂÀÃú¸·œô¼¯œšäÉÌñ¯¡¸íæç",

					                                  "¨ß¡°±"

			                                  ),

			                                  0,

			                                  false

			                                  );

			_dialogButton.Clicked += OnDialogClicked;

			_dialogButton.VerticalPlacement = WidgetPlacement.Center;

			_buttonBox.PackStart(_dialogButton);



			_applyButton = new _xxxx__xx_xx_x__x_x____x(

					            _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(

					                    DecodeText(

							                    "°\u0092bf~\u007F1gD`S-<7?*\"\t\u001D\u001FóéûÿòÊèÝ×¦®¼¸\u0098\u008A\u008B\u009D\u0097g)J|o@KC\\",

							                    "\u00902¡\u0090³ìTÛ"

					                    ),

					                    0,

					                    false

					            )

			            )

			{ WidthRequest = buttonWidth };

			_applyButton.TooltipText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(

			                                     DecodeText(

					                                     "#\u0007\u0014\u0010ìí¿ÙöòÅÛÎ¥¡¤\u0090»\u008B\u0089\u0081\u009Bv`\u007Fy]JBUS3%\u000B?<\u0008\u0004\u0015WÄîýöýÑÎå×Ðª¹½«",

					                                     "÷Ó\u00ADíR\u0006ÎÜ\u000B"

			                                     ),

			                                     0,

			                                     false

			                                     );

			_applyButton.Clicked += OnApplyClicked;

			_applyButton.VerticalPlacement = WidgetPlacement.Center;

			_buttonBox.PackStart(_applyButton);



			_mainBox.PackStart(_buttonBox);



			_canvas = new Canvas();
			double y =
			     WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ?
			        10 : 19;

			_canvas.AddChild( _mainBox, new Rectangle(0,
			                    base.Height / 2.0 - y,
			                    base.Width, base.Height)); Content = _canvas;
}
		#endregion

		#endregion



		#region FONCTIONS

        #region PUBLIC

		public void _xxxx___x__x__x_xx___(_x____xxx_x____xx___xxx target)

		{

			Xwt.Point anchor = __x_xxx_xx_x_xxxxxxxx_

					.

					NativeUtilities

					.

					___xxx___xx_xx____x___x(target._xxx_xx_____xx_x___x_x_x);



			// The popup sits 5 units right of and below the anchor, so an anchor at (100, 200)
			// gives (105, 205).
			double x = anchor.X + 5;

			double top = anchor.Y + 5;



			Location = new Point(x, top);

		}

		#endregion



		#region STRING CRYPTER

		/// <summary>
		/// Same transform as DecodeLogName; every button label and tooltip passes through it before
		/// the lookup call.
		/// </summary>
		static string

				DecodeText(

						string text,

						string key

						)

		{

			char seed =

					(

							char

									)(key[ 0 ] +

												key[ 1 ] +

												key[ 2 ] +

												key[ 3 ]

											);



			char[] chars =

					text

							.

							ToCharArray();



			for (int index = 0;

					index < chars.Length;

					index++)

			{

				chars[ index ] =

						(

								char)( chars[ index ] ^

													(

															seed + index * 7

															) %

													255

								);

			}



			return new string(chars);

		}

		#endregion

		#endregion



		#region PROPERTIES

		/// <summary>
		/// True only when the manager allows Edit for the Id of the session member; the explicit
		/// cast throws if that member is not of the cast type.
		/// </summary>
		private bool CanProceed =>

				_manager

						._xx_x__xxx__xx____xx__xx(

								__xxxx_x______x_x__xx_xx._xxxx_xxx_____xxx___x_.Edit,

								(

										(

												_xx__xx__x_x_x___x__xxx_.
												__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)


										__x_xxx_xx_x_xxxxxxxx_.____x_xxxxx____xx_x__x__._xxxxxx_x_x__x__x_x_x__x

								).Id

						);



		#region OVERRIDES

		public override bool ____x__x____x___x___x_x_

		{

			get { return false; }

		}



		public override bool

				_xx_xxxx_xx__xx__x_

		{

			get { return false; }

		}



		public override bool __xxxx__xx________xxxx__

		{

			get => _answered;

		}

		#endregion

		#endregion



		#region FIELDS

		/// <summary>
		/// Built once when the type initializes, using the name returned by DecodeLogName.
		/// </summary>
		static readonly

				__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__

						.ILogger

				_logger =

						__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__

								.

								_x__xx_xx_x_xx___x_x_x_

								.

								GetLogger(

										DecodeLogName(

												"ë®¨\u0096©\u0083\u0080\u009EÙºc~\u007FoMY\u001EvW\u0011$</\u0006\0\u001B1\u0018êîàøÔÎÁÛøª«½·¸",

												"á×ég¨z"

										)

								);



		Xwt.Screen

				_screen;



		_xxx_x_xx_xxxx_x_xxxxxx

				_manager;



		_x____xxx_x____xx___xxx

				_view;



		List< Guid > _itemIds;



		__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxx___x_xxxx_x_xxx___

				_controller;



		bool

				_flag;



		bool

				_answered;

		#region WIDGETS

		VBox

				_mainBox;

		HBox

				_buttonBox;



		_xxxx__xx_xx_x__x_x____x



				_cancelButton,



				_dialogButton,



				_applyButton;



		Canvas

				_canvas;

		#endregion

		#endregion

	}

}
