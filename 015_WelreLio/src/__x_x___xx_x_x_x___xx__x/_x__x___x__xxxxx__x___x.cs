/*
 * Defines four dialogs built on Xwt widgets. Three of them hold two check boxes and enable the
 * inherited widget __xxx___xxx_xx_xxx_xx___ only while both are on. Their constructors call
 * BuildContent first, which creates the boxes, packs them into a VBox and sets the starting state,
 * and only then attach the Toggled handlers. Every visible text is produced by running a literal
 * through the class's private Decode and then through GetText. ActionPromptDialog has no check
 * boxes; it hands its texts to its base constructor and registers one extra text with a callback.
 */
using System;
using CalsaVia._x_x___x_xxx___xx____x_x___x__x;
using SkiaSharp;
using WelreLio._xxxxx_xxxx__x_xx____x._x_x_xxx_x_x_xx_____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_x___x__xx__x___x__x___._x_xx_x____x___x____xx_x;
using WelreLio._xxxxx_xxxx__x_xx____x._xxxxxx_x___xxx_xxxx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x._xxxxxxx_x__x_xx_;
using WelreLio._xxxxx_xxxx__x_xx____x._xxxxxxxxx_xxxxx;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_x___x_____x_x__x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xx__x__x_x___x__x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_x_xx_x___x_xx_x___;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx__xxx_x_x__xxx____;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx___xxxx___x_x______;
using WelreLio.__x_x___xx_x_x_x___xx__x._x____x___x__x______x;
using WelreLio.__x_x___xx_x_x_x___xx__x._xxx_x__xx____x___x___;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx_x_xx__x_x_x_x_x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx_x__x__x____x__xxx;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xxxxx_x_x_xxx_x_x;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_x_xx__x_x_x_x_x__x;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx_x___xx___xxx_xx_;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx__x_xx_x_x___x__xx;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xx_xx__xxx___xxxx;
using WelreLio.__x_x___xx_x_x_x___xx__x._____x__xxx_x___x_x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xxx_xx__xxx___xx;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx__x___xx____x_x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xxx__xxxxxx______;
using WelreLio.__x_x___xx_x_x_x___xx__x._xxx_x_x_xx_x_x_xx_;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx__xxxx___x____x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._______xxx_x_x_x_xx;
using WelreLio.__x_x___xx_x_x_x___xx__x._x____x__xx_xx_xx_x_;
using WelreLio.__x_x___xx_x_x_x___xx__x._x__x___x_x_x__xx___;
using WelreLio.__x_x___xx_x_x_x___xx__x._x____xx_x_xxx___x__;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_x_xxxx_x___xxx___;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx_x___xxxx___x_x_x;
using WelreLio.__x_x___xx_x_x_x___xx__x._x__xxxxxxx_xxx_x____;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xx_x__x_x_x_x_xx_;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_xxx__xxx_x_xxx____;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx_x_x_x_xx__x_xx___;
using WelreLio.__x_x___xx_x_x_x___xx__x._xx__xxxx__x___xxx__x;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_x_xxx_x_x_x_x__x_xx;
using WelreLio.__x_x___xx_x_x_x___xx__x._x_x_x__xx__x_xxx_x__;
using Xwt;
using Xwt.Drawing;
using static WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
	/// <summary>
	/// Dialog whose title comes from the caller and whose extra note label is shown only when
	/// showNote is true.
	/// </summary>
	public class DualConfirmationDialog : _x_x_xx__x__x_x___x__x
	{
		/// <summary>
		/// Set only inside BuildContent, so it is null until that call returns.
		/// </summary>
		private CheckBox _firstConfirm;
		private CheckBox _secondConfirm;
		private string _title;
		private bool _showNote;
		public DualConfirmationDialog(
			string title,
			bool showNote
		)
		{
			// The fields must be stored before BuildContent runs, because BuildContent reads
			// _title and _showNote.
			_title=title; _showNote=showNote;
			BuildContent();
			// Handlers are attached after BuildContent because the check boxes do not exist before
			// it; attaching them earlier would dereference null.
			_firstConfirm.Toggled+=delegate(object sender,EventArgs e)
			{
				UpdateOkButton();
			};
			_secondConfirm.Toggled+=delegate(object sender,EventArgs e)
			{
				UpdateOkButton();
			};
		}
		/// <summary>
		/// Recomputes the enabled state from both boxes on every toggle, so clearing either box
		/// disables the widget again.
		/// </summary>
		void UpdateOkButton()
		{
			__xxx___xxx_xx_xxx_xx___.Sensitive=_firstConfirm.State==CheckBoxState.On && _secondConfirm.State==CheckBoxState.On;
		}
		/// <summary>
		/// Builds the whole content. It must run before UpdateOkButton can be called, since it
		/// creates both check boxes.
		/// </summary>
		void BuildContent()
		{
			Title=_title;Width=350;
			_x_x_xx_xxxx__xx_xxx___(GetText(Decode("XJK]WXh\u000C'(\u000B\u000E\u001E5\u000CäåýÝÔÁË\u0098ü·¸»¾\u008E",""),0,false),new string[]{GetText(Decode("9÷ýäøð\u008BïÒÔ¢\u00AD£",""),0,false)});
			var vb=new VBox();Content=vb;
			// The wrap width of 330 leaves 10 units of the dialog's 350 width on each side.
			var l=new ___x_____xx_x_x_x_xx_x__(GetText(Decode("","},¿ò\u00AD\u0083¤="),0,false)){MarginBottom=10,WidthRequest=330,Wrap=WrapMode.Word};
			Label l2=null;
			// l2 stays null when the note is off, and the null check below then skips packing it.
			if(_showNote)
				l2=new ___x_____xx_x_x_x_xx_x__(GetText(Decode("âÄÕ×\u00AD®þ\u0096\u00AD\u0096\u0085\u0094\u0094@{q~pbYZ^o\u001A*;2\u0010\u000E%\u0010ìëÜðñÂÃß",""),0,false)){MarginBottom=10,WidthRequest=330,Wrap=WrapMode.Word};
			_firstConfirm=new _x_xxxxx_x____x_x_xx_x_x(GetText(Decode("¤\u008E\u008F\u0099\u0093c%SjSNI[~1+86\u0018\u0013\u0004\u0010UËÁñáûäîÒÙª½¿","\u0090¥/{%º´¥"),0,false)){MarginLeft=20};
			_secondConfirm=new _x_xxxxx_x____x_x_xx_x_x(GetText(Decode("","§fúMä,X®eæÎ7Õ×¨²"),0,false)){MarginLeft=20};
			vb.PackStart(l);
			if(l2!=null) vb.PackStart(l2);
			vb.PackStart(_firstConfirm);
			vb.PackStart(_secondConfirm);
			// Sets the initial state: both boxes start off, so the widget starts disabled.
			UpdateOkButton();
		}
		/// <summary>
		/// XORs each character of data with a value taken from the key and returns the result as a
		/// new string. The same loop applied to the output restores the input.
		/// </summary>
		static string Decode(string data, string key)
		{
			// The first four key characters are added as integers, and the sum is cast to char,
			// wrapping above 65535.
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[]chars=data.ToCharArray();
			for(int i=0;i < chars.Length;i++)
				chars[i]=(char)(chars[i] ^ (seed+i*7)%255);
			return new string(chars);
		}
	}
	/// <summary>
	/// Dialog about a caller-supplied subject; the alternate flag picks one of two texts for the
	/// title and for both labels.
	/// </summary>
	public class WarningConfirmationDialog : _x_x_xx__x__x_x___x__x
	{
		private CheckBox _firstConfirm;
		private CheckBox _secondConfirm;
		private string _subject;
		private bool _alternate;
		public WarningConfirmationDialog(
			string subject,
			bool alternate
		)
		{
			_subject=subject; _alternate=alternate;
			BuildContent();
			_firstConfirm.Toggled+=delegate(object sender,EventArgs e)
			{
				UpdateOkButton();
			};
			_secondConfirm.Toggled+=delegate(object sender,EventArgs e)
			{
				UpdateOkButton();
			};
		}
		void UpdateOkButton()
		{
			__xxx___xxx_xx_xxx_xx___.Sensitive=_firstConfirm.State==CheckBoxState.On && _secondConfirm.State==CheckBoxState.On;
		}
		void BuildContent()
		{
			// The subject is passed in an array to the GetText overload for both the title and the
			// main label, so either choice of alternate includes it.
			Title=_alternate ? GetText(Decode("ÑõÂÆÞß\u0091\u0082¨¸¾\u0096\u008C²\u0085\u009Foc:OK]\\Rl !<.\u0004",""),new string[]{_subject}) : GetText(Decode("SwD@\\]o\u000C*:8\u0010\u000E0\u000Báîà»ÈÊÞÝÝ","U§ã6"),new string[]{_subject});Width=350;
			_x_x_xx_xxxx__xx_xxx___(GetText(Decode("6\u000Eöýÿù°áÉßßµ\u00AD","lk?]Èz\u008Cªq\u0011½N>"),0,false),new string[]{GetText(Decode("\u0088¤¬«\u0089\u0083Ú¸bdr}s",""),0,false)});
			var vb=new VBox();Content=vb;
			// Unlike the other dialogs, this label uses a uniform margin of 10 and centered text.
			var l=new ___x_____xx_x_x_x_xx_x__(_alternate ? GetText(Decode("\u008C¦·±\u008B\u008CÜ½ddjbxfYSP.i\u00194.\r\u0003\u001F\u001F-ãàûïÇ",""),new string[]{_subject}) : GetText(Decode("ôÞß©£´ô¥\u008D\u0083\u0093\u0089`Na{HF\u0001a\\6%;7\u0007","ÜÎg\u009D\u0002\u0093¿\u0011Ëoôúì÷ 6³c"),new string[]{_subject})){Margin=10,WidthRequest=330,Wrap=WrapMode.Word,TextAlignment=Alignment.Center};
			// WithSize and WithWeight return adjusted fonts that are assigned back, making the
			// heading 14-point bold.
			l.Font=l.Font.WithSize(14).WithWeight(FontWeight.Bold);
			l.TextColor=___xxxxxxxxxxxx____x____._x__x___xxxxx_xx_xx___;
			// This second label is always packed, whatever the alternate flag.
			var l2=new ___x_____xx_x_x_x_xx_x__(_alternate ? GetText(Decode("VpAKAR\u0012\u0007/==+\u0003/\u0006\u001Aëç¾ÔñËÊÚÈ¬©»¿²\u008A»\u0080\u0096lx{DxIDF\\",""),0,false) : GetText(Decode("","\u0001y\u009E|}Gcô"),0,false)){MarginBottom=10,WidthRequest=330,Wrap=WrapMode.Word};
			_firstConfirm=new _x_xxxxx_x____x_x_xx_x_x(GetText(Decode("","). Þ'ê¿"),0,false)){MarginLeft=20};
			_secondConfirm=new _x_xxxxx_x____x_x_xx_x_x(GetText(Decode("ÉýúÎÆ×\u0099ú\u00A0\u00A0¶®\u0084ª\u009D\u0097\u0094k\"GrH[lWS*$&\u001B\u00052\0\u0011\u0013íï",",\u009BÔðZ"),0,false)){MarginLeft=20};
			vb.PackStart(l);
			vb.PackStart(l2);
			vb.PackStart(_firstConfirm);
			vb.PackStart(_secondConfirm);
			// Both check boxes start off, so the widget stays disabled until the user ticks each
			// one.
			UpdateOkButton();
		}
		/// <summary>
		/// Same XOR scheme as in the other dialogs: the first four key characters are summed into a
		/// seed, and the mask is (seed + 7·i) % 255.
		/// </summary>
		static string Decode(string data, string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[]chars=data.ToCharArray();
			for(int i=0;i < chars.Length;i++)
				chars[i]=(char)(chars[i] ^ (seed+i*7)%255);
			return new string(chars);
		}
	}
	/// <summary>
	/// Takes no arguments; all of its texts are fixed.
	/// </summary>
	public class AcknowledgementDialog : _x_x_xx__x__x_x___x__x
	{
		private CheckBox _firstConfirm;
		private CheckBox _secondConfirm;
		public AcknowledgementDialog()
		{
			BuildContent();
			_firstConfirm.Toggled+=delegate(object sender,EventArgs e)
			{
				UpdateOkButton();
			};
			_secondConfirm.Toggled+=delegate(object sender,EventArgs e)
			{
				UpdateOkButton();
			};
		}
		void UpdateOkButton()
		{
			__xxx___xxx_xx_xxx_xx___.Sensitive=_firstConfirm.State==CheckBoxState.On && _secondConfirm.State==CheckBoxState.On;
		}
		void BuildContent()
		{
			// Uses the GetText overload with an index and a flag, with no caller data.
			Title=GetText(Decode("_KH\\XYk\u000F;;\u000F\u000F\n4\u000FåâüêäÎÜÐß·¥£¡\u0090\u0090\u0088\u0086\u0089jntJzEBYV''46*\u000C\u0003\u001DTÕáûúø","É\u008F)\u0098ÆÔ"),0,false);Width=350;
			_x_x_xx_xxxx__xx_xxx___(GetText(Decode("tH0?=7N(\u0018\u0010\u000Eñãõý","¬Ê§\u0017\nÌ"),0,false),new string[]{GetText(Decode("","×6Ð½Næ\u001CK"),0,false)});
			var vb=new VBox();Content=vb;
			var l=new ___x_____xx_x_x_x_xx_x__(GetText(Decode("","Ì\u00029Í/Ñ\u0017 "),0,false)){MarginBottom=10,WidthRequest=330,Wrap=WrapMode.Word};
			_firstConfirm=new _x_xxxxx_x____x_x_xx_x_x(GetText(Decode("NxysIJ\u001Ax*(>0;'\u001E\u0012\u0013ïûËÿïÁÈÆÖ²¾\u0081£¹\u0091\u0098\u0098\u009CeUkvsNGTV['9=4\u000CG \u0018\u0011÷ÜöèÇÇÝÛÜª¨·","íê\u0087©¦.ó×"),0,false)){MarginLeft=20};
			_secondConfirm=new _x_xxxxx_x____x_x_xx_x_x(GetText(Decode("","·9\rÌ\u0018F\u001C"),0,false)){MarginLeft=20};
			vb.PackStart(l);
			// The second box is packed above the first. The enabled check needs both boxes, so
			// this order changes only the layout, not the behaviour.
			vb.PackStart(_secondConfirm);
			vb.PackStart(_firstConfirm);
			// Called once the boxes exist, so the widget begins disabled.
			UpdateOkButton();
		}
		static string Decode(string data, string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[]chars=data.ToCharArray();
			for(int i=0;i < chars.Length;i++)
				chars[i]=(char)(chars[i] ^ (seed+i*7)%255);
			return new string(chars);
		}
	}
	/// <summary>
	/// Prompt dialog with no check boxes; its behaviour comes from the base class and the callback
	/// registered in the constructor.
	/// </summary>
	public class ActionPromptDialog : _x_xx_______xx___x___x__
	{
		/// <summary>
		/// Passes two decoded texts, null, 140, the caller's onResult and false to the base
		/// constructor. onResult may be null.
		/// </summary>
		public ActionPromptDialog(
			Action<string>? onResult
		) : base(GetText(Decode("\u0002$57\r\u000E^4\u000CàíçÿãÚÎßÓê\u009F»\u00AD\u008C\u0082",""),0,false),GetText(Decode("","¬ðd/\u008A{\u0098®æ"),0,false),null,140,onResult,false)
		{
			// Registers a decoded text together with a lambda that runs later, not during
			// construction.
			_x___xx___x__xx_x____x_x(
				GetText(Decode("XJK]WXh\u000E&>\u0003\u001D\u00155\u000Cäåý´èÅßÙÏ°","\u00197ÑùÛo:\u00A0i>Tì\u0001Ö"),0,false),
				() =>
				{
					// The dialog closes before the next call runs, so that call happens after the
					// dialog is gone.
					Close();
					// Looks up an instance through the generic call and passes it a newly built
					// object that wraps a fixed member value.
					_xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._____xx___xx__xxx_xx_xx>().__xx__x_xx_xxx__xx_xx___(new
						_x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.___xx_x_x_x__x___xxx_x))
					;
				}
			);
		}
		static string Decode(string data, string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[]chars=data.ToCharArray();
			for(int i=0;i < chars.Length;i++)
				chars[i]=(char)(chars[i] ^ (seed+i*7)%255);
			return new string(chars);
		}
	}
}
