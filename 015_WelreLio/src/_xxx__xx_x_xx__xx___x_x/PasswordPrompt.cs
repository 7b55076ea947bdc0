/*
 * Lays out a centred column holding a file-kind frame, a password field, an open button and a
 * message label, and tries to open the chosen file with the entered password. SetSourceFile should
 * come first: it stores the path, shows the file's kind and sets the field's hint. Return,
 * NumPadEnter or the button runs TryOpen, which extracts the source to a target path derived from
 * it and reports the outcome in the field's placeholder text. Only the first result it checks
 * raises PasswordAccepted. The layout is recomputed when the bounds or the kind view's size
 * change.
 */
using System;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	/// <summary>
	/// PasswordPrompt provides the user interface how the password can be entered.
	/// </summary>
	public class PasswordPrompt : Canvas
	{
		// The view showing the kind of the file.
		WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_ fileKindView;

		// The password field.
		__x_xxx_x_xx_x___xxxx__x passwordEntry;
		Button openButton;
		Label messageLabel;

		// The frame containing the kind of the file.
		FrameBox fileKindFrame;

		// The source file for the resource.
		string sourcePath;
		/// <summary>
		/// Width of the centred column: 40 less than the canvas width, capped at maximumWidth. It
		/// stays 0 until the first bounds change, so the layout in the constructor uses zero width.
		/// </summary>
		double contentWidth;

		/// <summary>
		/// PasswordAccepted signals if the password was successful entered.
		/// </summary>
		public EventHandler PasswordAccepted;
		/// <summary>
		/// Starting value only; the constructor replaces it with the kind view's height, and size
		/// changes update it.
		/// </summary>
		double frameHeight = 100;

		/// <summary>
		/// maximumWidth defines the maximum width.
		/// </summary>
		double maximumWidth = 600;
		/// <summary>
		/// buttonWidth defines the width of the button.
		/// </summary>
		double buttonWidth = 100;

		public PasswordPrompt()
		{
			fileKindView = new WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.______x_x__x_xx___x_, false, true, false);
			fileKindView._x_x_xx___xxx_x___x_._xx_xx___x___xxx_____x_x(20, 20, 20, 20);
			// Subscribing before reading the height lets later size changes resize the frame
			// through OnFileKindSizeChanged.
			fileKindView.__xxx_______x_xxxxxxx_xx.__xx_xx_xxxx____xx_xx___ += OnFileKindSizeChanged;
			frameHeight = fileKindView.__xxx_______x_xxxxxxx_xx.Height;

			fileKindFrame = new FrameBox(fileKindView) { BorderWidth = 1, BorderColor = __x_____x_x_xxx__x_x_x_._x_xxxxx___xxx_____xx_xx };
			base.AddChild(fileKindFrame);

			passwordEntry = new __x_xxx_x_xx_x___xxxx__x();

			passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÊüýÏÅÖ\u0096ú¨®¦¢\u0092\u009DÞ§\u009Fu~ctPM", "\u000C\u009D\u0005ßU"), 0, false);

            // Keys are handled on release: Enter submits, and Escape clears what was typed.
            passwordEntry.KeyReleased += OnKeyReleased;
			base.AddChild(passwordEntry);

			openButton = new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¸ઠ\u0095º\u0089ߧéââæû¢¾©s|x¡~CtMLtM", "\u001b¬\"\"dk"), 0, false));
            openButton.Clicked += OnOpenClicked;
	        base.AddChild(openButton);

			messageLabel = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("<\u0016çáûü\u008CìÞÔÌ¼¼§ô¥\u008D\u008C\u0084\u0084uxD{SFFXZ", "È FInV¨E³"), 0, false));
			messageLabel.TextAlignment = Alignment.Center;
			messageLabel.TextColor = __x_____x_x_xxx__x_x_x_._x_x_xx___x_x__x_xxx;
			base.AddChild(messageLabel);

			UpdateLayout();
    }

        void OnOpenClicked(object sender, EventArgs args)
        {
			TryOpen();
        }

        void OnKeyReleased(object sender, KeyEventArgs args)
		{
			if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
                TryOpen();
			else if (args.Key == Key.Escape)
				passwordEntry.Password = "";
		}

        /// <summary>
        /// Same scheme as in the image preview: each character is XORed with (seed + i * 7) % 255,
        /// where seed is the char-wrapped sum of the key's first four characters.
        /// </summary>
        static string DecodeString(String text, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        ///
        /// Performs the conversion.
        ///
        void TryOpen()
        	{
                // The target path is derived from sourcePath alone, so SetSourceFile must have
                // run. Its parent directory is created before extracting so the output can be
                // written.
                String targetPath = ____xxxx_xxxxxx_x____xx_._x_x_xx_____xxxxxx______(sourcePath);
        
                // Ensue the directory is available.
                System.IO.Directory.CreateDirectory(System.IO.Directory.GetParent(targetPath).FullName);
                
        		// Extract the contents of the attachment.
        		WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x________x__xxxxxx_._x____xx_x___x_x_____x__ result = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x________x__xxxxxx_._xx___x_xxx_xx_xx__x__x_(sourcePath, targetPath, 
        		    passwordEntry.Password);
        
        		// The entered password is cleared right after the extraction call, whatever the
        		// result, and the outcome is shown as the field's placeholder text.
        		passwordEntry.Password = "";
        
        		// Check the result of the extraction.
        		if (result == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x________x__xxxxxx_._x____xx_x___x_x_____x__.____xxxx___x____x___)
        		{
                    passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\t=:\u000E\u0006\u0017Y;ëïáãÑÜ\u0081åÈ§¨·ª\u0093", "Y®°\u0094eN®ü"), 0, false);
                    // Only this branch notifies listeners; every other result just changes the
                    // hint so the user can try again.
                    PasswordAccepted?.Invoke(this, EventArgs.Empty);
                }
                else if (result == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x________x__xxxxxx_._x____xx_x___x_x_____x__.__x__x_xx_xxx_x__x_)
                    {
                    passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ö¤Ò´Ü÷÷¼¼¤ŠзÇÇÊÑÓÑĿʫ", "YqN>z£¿\u008CnÂ\u008D"), 0, false);
                }
                else if (result == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x________x__xxxxxx_._x____xx_x___x_x_____x__.__x_xxx_xxx_xxxx_____)
                {
                    passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¼ifbz{\ro_[M?= u+\u0007\u0013\u0018\u000C÷éðîñÉÜÅÊ«¹¶", "ð:^o>"), 0, false);
                }
                else
                {
                    // Covers any result not matched above.
                    passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ëëº¨Ŧ¼´Ä¼ġѯħиΉ˛·¸ªÃÁÑʛñµ»°\\_girg[rZmY{kqdHCLJ", "¯Ô¶\u0018¼j"), 0, false);
                }
                
		}

		// Lets the user enter the password directly.
		public void FocusPasswordEntry()
		{
			passwordEntry.SetFocus();
		}

		void OnFileKindSizeChanged(object sender, Ixlerio._x______xx__xxxxxxx_xxx._xx_x__x__xx__x_____x_x_ args)
        {
			// Adds 2 to the reported height, matching the frame's 1-unit border at top and bottom.
			frameHeight = args._xxx_x_xxx_x__x__x___x_ + 2;
			UpdateLayout();
        }

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
            // Example: a width of 800 gives min(760, 600) = 600; a width of 300 gives 260.
            contentWidth = Math.Min(Bounds.Width - 40, maximumWidth);
			UpdateLayout();
        }

		void UpdateLayout()
        {
			double centerY = Bounds.Height/2;
			double centerX = Bounds.Width/2;
			double spacing = 40;
			// Example with bounds 800x600, contentWidth 600 and frameHeight 100: the frame sits at
			// x 100, y 210 to 310, and the entry at y 330 to 350. The button spans x 350 to 450 at
			// y 370 to 390, and the label starts at y 410.
			Rectangle childBounds = new Rectangle(centerX - contentWidth / 2, centerY -
				frameHeight / 2 - spacing,  contentWidth, frameHeight);
			
			SetChildBounds(fileKindFrame, childBounds);
			// Each child is placed 20 below the previous one's bottom, because the step is spacing
			// minus 20 and spacing is 40. The entry and button are 20 high.
			childBounds.Top = childBounds.Bottom + spacing - 20;
			childBounds.Height = 20;
			SetChildBounds(passwordEntry, childBounds);
			childBounds.Top = childBounds.Bottom + spacing - 20;
			// Centres the button under the column by taking the column's middle and moving left by
			// half the button width.
			childBounds.Left = (childBounds.Left + childBounds.Width / 2) - buttonWidth / 2;
			childBounds.Width = buttonWidth;
			SetChildBounds(openButton, childBounds);
			childBounds.Top = childBounds.Bottom + spacing - 20;
            childBounds.Left = centerX - contentWidth / 2;
			childBounds.Width = contentWidth;
			// The label keeps its current height; only its position and width come from the
			// layout.
			childBounds.Height = messageLabel.WindowBounds.Height;
			SetChildBounds(messageLabel, childBounds);
		}

    public void SetSourceFile(String path)
    {
        sourcePath = path;
        var fileKind = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x________x__xxxxxx_._xxx_____x_x_____xx_xxx_(path);
        fileKindView._x_xxxxx__xxxxx_____xxxx = fileKind;

        // Hide the box containing the kind of file if the kind is unknow.
		if (String.IsNullOrWhiteSpace(fileKind))
        	fileKindFrame.Visible = false;

        // Replaces any result hint from an earlier attempt with the starting hint.
        passwordEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("zdlppӑnketowԑ̄", "fp\u0008~\u0082Ú9"), 0, false);
    }

    public void ReleaseResources()
    {
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        ReleaseResources();
    }
	}
}
