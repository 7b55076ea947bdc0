/*
 * Full-screen dialog that lays out and draws a description text in one of two modes, chosen by
 * whether the warning renderer's ScaleMode is 0 (mobile). UpdateLayout sets the positions and text
 * scale that Draw then uses, so it has to run before Draw. In non-mobile mode, the dialog draws an
 * extra layer-0 copy of the text offset from the main text.
 */
using CoreFx.System.Drawing;
using WelreLio.Logic;
using WelreLio.Logic.Playfield;

namespace WelreLio.Client
{
    public class UploadDialogView : FullScreenDialogView
    {
        string sDescription;
        string sComment;
        TextViewRenderer tvrAfterwords;
        TextViewRenderer tvrWarningAndAsk;
        PointF ptImageStart;
        SizeF szImage;
        /// <summary>
        /// Mobile mode is derived on each read from the renderer passed in, not stored.
        /// </summary>
        bool bMobile => tvrWarningAndAsk.ScaleMode == 0;
        /// <summary>
        /// Non-mobile mode shows the comment passed to the constructor; mobile mode shows the
        /// result of the XOR helper instead.
        /// </summary>
        string sDisplayText
        {
            get
            {
                if (!bMobile)
                {
                    return this.sComment;
                }
                else return DeObfuscateString("", "");
            }
        }
        float fTextScale = 12.0f;

        PointF ptDescription = new PointF(0.0f, 0.0f);
        public UploadDialogView( string txt, TextViewRenderer afterwords, TextViewRenderer warningAndAsk, string postTxt, PlayfieldPathname pathname ) : base( pathname )
        {
            this.tvrAfterwords = afterwords;
            this.tvrWarningAndAsk = warningAndAsk;
            this.sDescription = txt;
            this.sComment = postTxt;
        }

        public override void UpdateLayout()
        {
            MainAppData.tvrHeadline = TextViewRenderer.Default;
            MainAppData.tvrSubline = TextViewRenderer.Default;
            if ( bMobile )
            {
                ptDescription.X = 0.0f;
                ptDescription.Y = 40.0f;
                szImage.Width = 256.0f;
                szImage.Height = 256.0f;
                // Mobile uses scale 240 (15 * 16) and a fixed origin. It does not measure the
                // text, and ptImageStart is left unset because Draw skips it in this mode.
                fTextScale = 15 * 16;
            }
            else
            {
                fTextScale = 190;
                SizeF sizText = MainAppData.TextMeasurer.Measure( sDescription, sDisplayText, fTextScale );
                // Centers the text horizontally: with a playfield 1000 wide and measured text 400
                // wide, X = 500 - 200 = 300.
                ptDescription.X = MainAppData.fPlayfieldWidth * 0.5f - sizText.Width * 0.5f;
                ptDescription.Y = 50.0f;
                szImage.Width = 256.0f;
                szImage.Height = 256.0f;
                // Offsets the second copy by 3% of the playfield, for example 30 units on a
                // 1000-wide playfield.
                ptImageStart.X = ptDescription.X + MainAppData.fPlayfieldWidth * 0.03f;
                ptImageStart.Y = ptDescription.Y + MainAppData.fPlayfieldHeight * 0.03f;
            }
        }
        /// <summary>
        /// Sets tvrActive before each DrawText, so each copy uses its own renderer. The scaled
        /// warning copy goes on layer 0, and the copy drawn with the afterwords renderer goes on
        /// layer 1 above it.
        /// </summary>
        public override void Draw()
        {
            MainAppData.PrepareCanvas();
            if ( !bMobile )
            {
                MainAppData.tvrActive = TextViewRenderer.CreateScaled( 140, tvrWarningAndAsk );
                MainAppData.DrawText( ptImageStart, sDisplayText, fTextScale, sDescription, 0.0f ).SetLayer( 0 );
            }
            MainAppData.tvrActive = tvrAfterwords;
            MainAppData.DrawText( ptDescription, sDisplayText, fTextScale, sDescription, 0.0f ).SetLayer( 1 );
        }
        /// <summary>
        /// XOR helper identical to the exporter's: each character is XORed with (sum of the salt's
        /// first four characters + 7 * i) % 255.
        /// </summary>
        static string DeObfuscateString( string input, string salt )
        {
            char key = (char)(salt[ 0 ] + salt[ 1 ] + salt[ 2 ] + salt[ 3 ]);
            char[] text = input.ToCharArray();

            for ( int i = 0; i < text.Length; ++i )
            {
                text[ i ] = (char)(text[ i ] ^ (((key + (i * 7))) % 255));
            }

            return new string( text );
        }

    }
}
