/*
 * Builds a fixed-width dialog of report settings and reads those settings from public static
 * fields, so they carry over from one instance to the next. Every visible string is held encoded,
 * decoded by DecodeText and passed through GetText. The accept action copies every control's state
 * back into the static fields and then closes the dialog. One check box, the overriding one,
 * forces a dependent check box off and disables it while it is checked.
 */
using System;
using Xwt;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public class ReportOptionsDialog : ____x_______xxx_________
    {
        /// <summary>
        /// Kept as a field because the Toggled handler and UpdateDependentOption read its state
        /// after BuildContent returns.
        /// </summary>
        Xwt.CheckBox overridingOptionCheckBox;
        
        /// <summary>
        /// Kept as a field so UpdateDependentOption can clear and disable it.
        /// </summary>
        Xwt.CheckBox dependentOptionCheckBox;
        
        
        public ReportOptionsDialog(_x_x_xx__x_____xxx_xx_ context)
        {
            BuildContent();
        }
        
        private void BuildContent()
        {
            // Each encoded literal is paired with its own key, and DecodeText runs before GetText
            // is called with 0 and false.
            var titleText = DecodeText("sBBP_7\u001844>\u0012\u0008\u0010?ëèüøù\u008BøÚÎ\u00AD\u00AD", "\u008D\u009C>·RLa#");
            Title = WelreLio._xxx_____xx_x_x_xx__x
            	._xxxxx__xxxxxxx_xx____xx
            	.GetText(titleText, 0, false);
            Width = 280;
            
            var contentBox = new Xwt.VBox();
            Content = contentBox;
            
            var modeHeader = CreateHeaderLabel(DecodeText("\n\u0005\u000B\u000B\u0016\u0008ÑïýùëÃÉðÒ£¥¿°ð·\u0089\u009F\u009BvltCvJYTR5;", "£ö¼\u0002ýÑ|ðä"), true);
            contentBox.PackStart(modeHeader);
            
            var modeComboBox = new _x_x_xxxx_xx__xx_xxxx_();
            modeComboBox.Items.Add(WelreLio._xxx_____xx_x_x_xx__x
            	._xxxxx__xxxxxxx_xx____xx
            	.GetText(DecodeText("JEKKVH\u0011/=9+\u0003\t0\u0012ãåÿð°äÈ×î®\u009Bªº¸\u0087\u009F\u009B\u0096o", "Úì\u0098¸/t+é"), 0, false));
            modeComboBox.Items.Add(WelreLio._xxx_____xx_x_x_xx__x
            	._xxxxx__xxxxxxx_xx____xx
            	.GetText(DecodeText("?\u0016\u0016äëûÄøÈÊÆÜ¤\u0083§´°\u008C\u008DßªejacyeX^Ul#!18\u0016\0\u001F\u0019", "\u009CSÛ\u00A0\u0087ú¦/7\n"), 0, false));
            
            // The item order matches UseFirstMode: true selects index 0 and false selects index 1.
            // onAccept maps the index back the same way.
            modeComboBox.SelectedIndex = UseFirstMode ? 0 : 1;
            
            contentBox.PackStart(modeComboBox);
            
            var depthRow = new Xwt.HBox();
            depthRow.PackStart(new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x
            	._xxxxx__xxxxxxx_xx____xx
            	.GetText(DecodeText("×îþüÃÓüÐÐ¢¾´¼\u009B\u008F\u008C\u0098\u0094d$DhKI}F^$ (", "ûS;ù`\u009D\u0013\r¥¼"), 0, false)));
            
            var depthComboBox = new _x_x_xxxx_xx__xx_xxxx_();
            // This adds the depth choices 1 through 20, so item index = level − 1. For example,
            // Depth 3 selects index 2, and onAccept adds 1 back. Depth must stay within 1..20 for
            // the index to name an item.
            for (int level = 1; level < 21; level++)
            {
            	depthComboBox.Items.Add(level.ToString());
            }
            depthComboBox.SelectedIndex = Depth - 1;
            
            depthRow.PackStart(depthComboBox);
            depthRow.PackStart(new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x
            	._xxxxx__xxxxxxx_xx____xx
            	.GetText(DecodeText("\u001B*:8\u0007\u001F \u001CìæúðøçÃÐÔÐ¡ã\u0081«¶\u0086£\u0082\u0098`dl", "4\u001An\u008B©B(®i"), 0, false)));
            
            contentBox.PackStart(depthRow);
            contentBox.PackStart(CreateHeaderLabel(DecodeText("¡\u009CmmlbOAGSM%#\n<=\u000F\u0005\u0016V;ïÿñøÖÀßÙ", "K\u008BÞ=\u0083ìr"), false));
            
            var firstOptionCheckBox = CreateCheckBox(DecodeText("¨fft{ktHXZ6,4\u00137\u0004\0\u001C\u001D¯ËçÿñÀÿÚÖµ\u00A0¦¡¯", "â\u0008#í{Ãfá"), FirstOption);
            overridingOptionCheckBox = CreateCheckBox(DecodeText("7\u000E\u001E\u001CãóÜððÂÞÔÜû¯¬¸´\u0085Ç\u00A0\u0096\u008Ccc`OJFEPV1?", "M\x0032\x0075TC\x0012\x00D6K\x00B1"), SecondOption);
            var thirdOptionCheckBox = CreateCheckBox(DecodeText("/f@3>6?;94=4\x00F6\x00F2\x00FC\x00E4\x00E2\x00CE\x00DE\x0090\x00A2\x0087\x009C\x009A", "\x0053j!rPcT=X\x00EBA~"), ThirdOption);
            
            contentBox.PackStart(firstOptionCheckBox);
            contentBox.PackStart(overridingOptionCheckBox);
            contentBox.PackStart(thirdOptionCheckBox);
            
            // Added after the three mode options so that it sits directly below the overriding
            // check box it depends on.
            dependentOptionCheckBox = CreateCheckBox(DecodeText("m  69\u0015:\n\u001A\u001CðîöÝÉÆÂÚÛí\u008F©»³\u0093\u0089\u0091¯ked\u007FwR^cR6!\u001F#6\0\u001E#\u001Bóíáâî", ""), DependentOption);
            contentBox.PackStart(dependentOptionCheckBox);
            
            contentBox.PackStart(CreateHeaderLabel(DecodeText("M@@VY5\u001A*:<\u0010\u000E\u0016=éæâúû\u008DãßÛÓ³©±", "ñ\u009F[1£¨PFo\u0007"), false));
            
            var fifthOptionCheckBox = CreateCheckBox(DecodeText("~?\x0005W7V1Ól|¹¼ºÈÕ¿´»3kddhio¤¦¸ÀÒÉÆÎÓ¬\x00C0\x00DD\x00F9\x00EFq.7#4<MHELT#kj\x001B", "ÎZO.ûÛãî"), FifthOption);
            contentBox.PackStart(fifthOptionCheckBox);
            
            var sixthOptionCheckBox = CreateCheckBox(DecodeText("LCAQX6\u001B5;?\u0011\t\u0017>èéãùú\u008AÿËÉ¥´", "¨®L{#3MÐ\u008CK½"), SixthOption);
            contentBox.PackStart(sixthOptionCheckBox);
            
            var seventhOptionCheckBox = CreateCheckBox(DecodeText("5090%;>*\x0019\x0027.!+&9\"\x0005\x0000>75[QeqZ]hN\x00F0A\x00F3\x00F6\x00FB\x00F6A\x00DD\x00F4\x00EA\x00ED\x00F2\x00E7þØáý\x00DF\x00F2\x00F8ò÷\x00ECà´\x00E4º©¤¢¨¾", "þ@·\u0087òâ\u0003;"), SeventhOption);
            contentBox.PackStart(seventhOptionCheckBox);
            
            // Each setting is read from its control only when the dialog is accepted. Until then
            // the static fields keep their old values. The result label is set before Close is
            // called.
            Action onAccept = () => {
            	UseFirstMode = modeComboBox.SelectedIndex == 0;
            	FirstOption = firstOptionCheckBox.State == Xwt.CheckBoxState.On;
            	SecondOption = overridingOptionCheckBox.State == Xwt.CheckBoxState.On;
            	ThirdOption = thirdOptionCheckBox.State == Xwt.CheckBoxState.On;
            	Depth = depthComboBox.SelectedIndex + 1;
            	DependentOption = dependentOptionCheckBox.State == Xwt.CheckBoxState.On;
            	FifthOption = fifthOptionCheckBox.State == Xwt.CheckBoxState.On;
            	SixthOption = sixthOptionCheckBox.State == Xwt.CheckBoxState.On;
            	SeventhOption = seventhOptionCheckBox.State == Xwt.CheckBoxState.On;
            	_xxxxx___x_xxx__xxx_xx_ = __xxxx___xxx__xxx_x_x_x_.Label;
            	Close();
            };
            __xx_x_x_xxxx____xx_x_(onAccept);
            ___x_x___xx___x_xxxx_();
            // Reapplies the dependency on each toggle of the overriding check box.
            overridingOptionCheckBox.Toggled += delegate(object sender, EventArgs e) {
            	UpdateDependentOption();
            };
            // Runs once at build time so that the rule also holds when SecondOption already starts
            // true.
            UpdateDependentOption();
        }
    
    	/// <summary>
    	/// XORs each character with a mask built from the first four characters of key, so the same
    	/// function also encodes. The base is their summed code, wrapped to 16 bits by the char
    	/// cast. The mask for position i is (base + 7·i) % 255. For a base of 200, position 0 uses
    	/// 200, position 1 uses 207, and position 8 uses 256 % 255 = 1.
    	/// </summary>
    	static string DecodeText(string encoded, string key)
    	{
    		var xorValue = (char)(key[0] + key[1] + key[2] + key[3]);
    		var array = encoded.ToCharArray();
    		for (int i = 0; i < array.Length; ++i)
    		{
    			array[i] = (char)((int)array[i] ^ (xorValue + i * 7) % 255);
    		}
    		
    		return new string(array);
    	}
    	
        /// <summary>
        /// These statics are shared by every instance of the dialog. The initializers act as
        /// defaults only until the first accept overwrites them.
        /// </summary>
        public static bool FirstOption = true;
        public static bool SecondOption = false;
        public static bool ThirdOption = false;
        public static bool FifthOption = true;
        public static bool SeventhOption = false;
        public static bool SixthOption = false;
        public static bool DependentOption = false;
        public static int Depth = 1;
        public static bool UseFirstMode = true;
        
        /// <summary>
        /// When the overriding box is on, the dependent box is cleared and disabled. Turning the
        /// overriding box off re-enables the dependent box but leaves it unchecked, so its earlier
        /// state is lost.
        /// </summary>
        private void UpdateDependentOption()
        {
        	if (overridingOptionCheckBox.State == Xwt.CheckBoxState.On)
        	{
        		dependentOptionCheckBox.State = Xwt.CheckBoxState.Off;
        		dependentOptionCheckBox.Sensitive = false;
        	}
        	else
        	{
        		dependentOptionCheckBox.Sensitive = true;
        	}
        }
        
        /// <summary>
        /// Headers are bold and get a top margin of 15 to separate sections. The first header,
        /// passed true, skips that margin so it sits flush at the top.
        /// </summary>
        private Label CreateHeaderLabel(string text, bool isFirst = false)
        {
        	var label = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(text, 0, false));
        	
        	if (!isFirst)
        	{
        		label.MarginTop = 15;
        	}
        	
        	label.Font = label.Font.WithWeight(FontWeight.Bold);
        	
        	return label;
        }
        
        /// <summary>
        /// The check box state comes from isChecked, and the left margin of 20 indents each option
        /// under its header.
        /// </summary>
        private Xwt.CheckBox CreateCheckBox(string text, bool isChecked)
        {
        	return new ___xxx__xxx__xxxxxx_x_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(text, 0, false)) {
        		State = isChecked ?  Xwt.CheckBoxState.On :  Xwt.CheckBoxState.Off,
        		MarginLeft = 20,
        	};
        }
    }
}
