/*
 * Holds small UI pieces. SpecialButton spends a life from its AbstractButton container on each
 * click and is enabled only when the container allows it. BlockWidget is a narrow coloured bar.
 * WigglingSquareContainer and WigglingSquare form a group in which selecting one square sets it
 * wiggling and empties the rest. Each square points back to its container, whose Squares list it
 * walks to clear the others.
 */
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Utils;
using WelreLio.UI.Controls;
namespace WelreLio.Ui.Components
{
	public class SpecialButton : GameButton
	{
		readonly AbstractButton m_container;
		public SpecialButton(AbstractButton container, string resourceIdentifier,  string tooltip = null) : base(resourceIdentifier, tooltip)
		{
			m_container = container;
			// Sensitivity is computed only here, so callers must call CheckSensitive again after
			// the life count changes.
			CheckSensitive();
			Clicked += (sender, args) => {
				// Each click passes a new CreditLessActionException carrying the extra-life
				// message to DecreaseLives.
				m_container.DecreaseLives(new CreditLessActionException(LocalText.ExtraLifeToUseMessage));
			};
		}

		public void CheckSensitive () {
			Sensitive = m_container.CanDecreaseLives( new CreditLessActionException(LocalText.ExtraLifeToUseMessage) );
		}
	}

	public partial class BlockWidget : Widget
	{
		public BlockWidget(){
			// One unit wide with a one-unit margin on each side, so it occupies three units.
			WidthRequest = 1.0;
			BackgroundColor = Theme.ColorSelected;
			TextColor = Theme.ColorSelected;
			MarginLeft = MarginRight = 1.0;
		}
	}
	public class WigglingSquareContainer
	{
		public List<WigglingSquare> Squares = new List<WigglingSquare>();
		/// <summary>
		/// Creates dimension squares, and only the square at index insquare starts wiggling. An
		/// out-of-range insquare leaves every square empty.
		/// </summary>
		public WigglingSquareContainer(int dimension, int insquare){
			
			for(int i = 0; i < dimension; i++){
				
				WigglingSquare square = new WigglingSquare(this);
				
				if( i == insquare )
					square.State = WigglingSquareState.OnAndWiggling;
				else
					square.State =  WigglingSquareState.Empty;
				
				Squares.Add(square);
			}
			
		}
	}
	
	public class WigglingSquare : IconButton
	{
		WigglingSquareState m_state;
		Image m_offImage, m_onImage, m_onWiggleImage;
		WigglingSquareContainer m_container;
		public WigglingSquareState State
		{
			get{
				return m_state;
			}
			// Icon is reassigned on every set, even when the state does not change.
			set{
				m_state = value;
				switch(value)
				{
					case WigglingSquareState.OnAndWiggling:
					{
						Icon = m_onWiggleImage;
					}
					break;
					
					case WigglingSquareState.On:
					{
						Icon = m_onImage;
					}
					break;
					
					case WigglingSquareState.Empty:
					{
						Icon = m_offImage;
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Each square loads its own three state images once, at construction.
		/// </summary>
		public WigglingSquare(WigglingSquareContainer container) : base(Decrypt("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÏÈ×ÒÍë\u008E¦®\u0095\u0087\u0081\u0085ÓQ_A{EA@\u001BR\"-|)\u000E\0", "AH³æõyõ\u009C\u0096ßy") , ButtonStyle.AlwaysBorderless)
		{
			m_onWiggleImage = AppImages.GetAppImage(Decrypt("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¥\u009E\u009Belc9\\PXGU/;a\u0002\u000E6\n\u0016\u0010ïªáû²ÓÄÖ", "\\TZ\u00191íéí½"), true);
			m_offImage = AppImages.GetAppImage(Decrypt("òÚø£ÈÛð¾ÇÑ·°§©ÅÊÈÀ³Í£\u009C¶ò©ÊÊÜÞÍùÇÙÖÄÂÛËôÀº", "©èÅÄÖ"), true);
			m_onImage = AppImages.GetAppImage(Decrypt("ÓµÕ¨þ÷ÿ°ÓÈÀßÊÀß°Øá\u009D\u00ADÆ°ÓÁßÑßÆýÕôÆãÎÈÆÙÊéÄÀÐøýö", "aGÖÑÏ"), true);
			m_container = container;
			Clicked += (sender, args) => {
				SelectSquare();
			};
		}
		
		/// <summary>
		/// Marks this square as wiggling and empties every other square in the container; the On
		/// state is never set here.
		/// </summary>
		public void SelectSquare()
		{
			State = WigglingSquareState.OnAndWiggling;
			foreach(WigglingSquare square in m_container.Squares)
			{
				if(square != this)
					square.State = WigglingSquareState.Empty;
			}
		}
		
		/// <summary>
		/// Uses the same XOR scheme as GameButton.Decrypt.
		/// </summary>
		static string Decrypt(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] characterMap = text.ToCharArray();
			for (int i = 0; i < characterMap.Length; i++)
			{
				characterMap[i] = (char)(characterMap[i] ^ ((num + (i * 7)) % 255));
			}
			return new string(characterMap);
		}
		
	}
		
}
