/*
 * Draws an icon button on an Xwt canvas and keeps pressed, hover, pushed and frame flags that
 * OnDraw reads on each repaint; every change to a flag calls QueueDraw. A left press captures the
 * mouse through the desktop and sets the down flag. The release clears that flag, releases capture
 * and raises Clicked only when the pointer is still inside Bounds. SetIconCycle loads a list of
 * frames, AnimateIcons hooks the desktop animation tick to redraw, and OnDraw picks a frame from
 * elapsed time. The button disposes its images when it is disposed or when Icon is replaced.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Utils;

namespace WelreLio.Ui.Components
{
	public class GameButton : Canvas, ITitleBarWidget
	{
		bool	m_down;
		bool	m_hover;
		bool	m_focus;
		/// <summary>
		/// Backs Pushed: a sticky pressed look, with a light fill and border, that does not depend
		/// on the mouse.
		/// </summary>
		bool	m_simpleButton;
		Image	m_icon;
		List<Image>	m_icons;
		/// <summary>
		/// Length of one full pass through m_icons, in seconds; OnDraw multiplies it by 1000 to
		/// compare with elapsed milliseconds.
		/// </summary>
		double	m_iconCycleLength;
		DateTime m_iconCycleStart;
		bool m_animateIcons;
		
		public event EventHandler<EventArgs> Clicked;
		
		/// <summary>
		/// When false, hovering never produces the highlighted fill or frame, because the local
		/// focus in OnDraw requires this flag.
		/// </summary>
		protected bool m_drawFrame = true;
		
        public GameButton(Image icon)
        {
			if(icon == null)
				throw new Exception(Decrypt("Icon cannot be null", "tbrain"));
		
            m_icon = icon;
			MinWidth = icon.Width;
			MinHeight = icon.Height;
        }
		
        /// <summary>
        /// Throws with the resource identifier appended when AppImages finds no image. The minimum
        /// size follows the icon. The tooltip is translated only when a key is given.
        /// </summary>
        public GameButton(string resourceIdentifier, string tooltipKey = null)
        {
            m_icon = AppImages.GetAppImage(resourceIdentifier, true);
            if(m_icon == null)
				throw new Exception(Decrypt("çÕ®¤\u00AD·¯\u00AD\u0086\u0093\u009EdJzbiKE\u0012_!.\"08C\u001E\u001EX\u0013éìð»ËÄÑÐÛåª¡µ\u008CÈ", "n/\u001BúU¬'Û") + resourceIdentifier);
			
			MinWidth = m_icon.Width;
			MinHeight = m_icon.Height;
			
			if(tooltipKey != null)
				TooltipText = Translator.GetText(tooltipKey, 0, false);
        }
		
		public override bool Sensitive {
			get {
				return base.Sensitive;
			}
			set {
				// Returning early on an unchanged value avoids a redundant redraw.
				if(value == base.Sensitive)
					return;
				base.Sensitive = value;
				QueueDraw();
			}
		}
		
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			DisposeIcons();
		}
		
		/// <summary>
		/// Frames are kept in the order given, and OnDraw splits each cycle evenly among them. This
		/// does not start animation; AnimateIcons must also be set.
		/// </summary>
		public void SetIconCycle(string[] resources, double cycleLength){
			
			m_iconCycleLength = cycleLength;
			
			m_icons = new List<Image>();
			foreach(string s in resources)
			{
				Image icon = AppImages.GetAppImage(s, true);
				m_icons.Add(icon);
			}
		}
		
		/// <summary>
		/// XORs each character with (sum of the first four key characters + 7 * index) mod 255. The
		/// key needs at least four characters. For example, a sum of 400 masks character 0 with 145
		/// and character 1 with 152. Running it twice with the same key returns the input.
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
		
		public bool AnimateIcons {
			get {
				// Reports true only when the flag is set and a cycle list exists. The setter can
				// still subscribe to the tick without a list, and then the static icon is drawn.
				return m_animateIcons && m_icons != null;
			}
			set {
				if(m_animateIcons == value)
					return;
				m_animateIcons = value;
                if (m_animateIcons)
				{
					WelreLioApplication.Desktop.AddOnAnimationCycle(tichTick);
				}
				else
				{
					// Unsubscribing stops redraws, so one final redraw is queued to show the
					// static icon again.
					WelreLioApplication.Desktop.RemoveOnAnimationCycle(tichTick);
					QueueDraw();
				}
			}
		}
		
		/// <summary>
		/// Only requests a repaint; the frame is chosen in OnDraw from the clock.
		/// </summary>
		public void tichTick(object sender, EventArgs args)
		{
			QueueDraw();
		}

		public bool IconPingPongInvert
		{
			get;
			set;
		}
 
		
		/// <summary>
		/// Nulls each field after disposing it, so a second call does nothing.
		/// </summary>
		void DisposeIcons()
		{
			if(m_icon != null)
			{
				m_icon.Dispose();
				m_icon =null;
			}
			
			
			if(m_icons != null)
			{
				foreach(Image icon in m_icons)
				{
					icon.Dispose();
				}
				m_icons =null;	
			}
		}
		
		public Image Icon {
			get{
				return m_icon;
			}
			set{
                // Replacing the icon also disposes the whole cycle list. The new value must be
                // non-null because its Width is read next.
                DisposeIcons();
				m_icon = value;
			
				MinWidth = m_icon.Width;
				MinHeight = m_icon.Height;
				QueueDraw();
			}
		}
		
		public bool IconFlipH
		{
			get;
			set;
		}
		
		public bool Pushed {
			get {
				return m_simpleButton;
			}
			set {
				if(m_simpleButton == value)
					return;
				m_simpleButton = value;
				QueueDraw();
			}
		}
		
		/// <summary>
		/// Adds an extra border stroke in OnDraw. It is separate from keyboard focus, which OnDraw
		/// reads from HasFocus.
		/// </summary>
		public bool DrawFocus {
			get {
				return m_focus;
			}
			set {
				if(m_focus == value)
					return;
				m_focus = value;
				QueueDraw();
			}
		}
		
		public Widget Widget {
			get {
				return this;
			}
		}
		
		/// <summary>
		/// These forwarders let another canvas drive this button's press and release handling.
		/// </summary>
		public void onIconCanvasPress (object sender, ButtonEventArgs e)
		{
			OnButtonPressed(e);
		}
		
		public void onIconCanvasRelease(object sender, ButtonEventArgs e)
		{
			OnButtonReleased(e);
		}
		
		public void onIconCaptureMove(object sender, MouseMovedEventArgs e)
		{
			
		}
 
		protected override void OnButtonPressed (ButtonEventArgs args)
		{
			// Presses on an insensitive button are ignored and not marked handled. Non-left
			// presses are marked handled but do nothing.
			if(!Sensitive)
				return;
			
			args.Handled = true;
			
			if(args.Button == PointerButton.Left)
			{
				m_down = true;
				WelreLioApplication.Desktop.CaptureMouse(this);
				QueueDraw();
			}	
		}
		
		protected override void OnButtonReleased (ButtonEventArgs args)
		{
			// A release counts only when the press started on this button. Clicked fires before
			// capture is released.
			if(m_down)
			{
				args.Handled = true;
				m_down = false;
				
				if(Bounds.Contains(args.Position) && Clicked != null)
				{
					Clicked(this, args);
				}
				
				WelreLioApplication.Desktop.ReleaseMouse(this);
				QueueDraw();
			}
		}

        /// <summary>
        /// Raises Clicked with empty arguments whatever the Sensitive state.
        /// </summary>
        public void FireClick()
        {
            if (Clicked != null)
            {
				Clicked(this, EventArgs.Empty);
			}
        }
		
		protected override void OnMouseEntered (EventArgs args)
		{
			m_hover = true;
			QueueDraw();
		}
		
		protected override void OnMouseExited (EventArgs args)
		{
			m_hover = false;
			QueueDraw();
		}
		
		protected override void OnGotFocus (EventArgs args)
		{
			QueueDraw();	
		}
		
		protected override void OnLostFocus (EventArgs args)
		{
			QueueDraw();
		}
		
		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			if(m_icon == null)
				return;
			Rectangle bounds = Bounds;
			// Insets the frame by 1.5 on each side, so a 24x24 bounds becomes 21x21.
			bounds.X += 1.5;
			bounds.Y += 1.5;
			bounds.Width -= 3;
			bounds.Height -= 3;
			
			bool hover = m_hover && Sensitive;
			bool focus = hover && m_drawFrame;
			// The radius is halved when it reaches half the width. For example, width 3 gives 2 >=
			// 1.5, so the radius becomes 1.
			double radius = ApplicationBase.HasClientPreferences ? 2 : 0;
			if(radius >= bounds.Width / 2)
				radius /= 2;
			
			// Only one fill is drawn, in this order of precedence: pressed while hovered, then
			// Pushed, then plain hover.
			if(m_down && focus)
			{
				// Down
				ctx.RoundRectangle(bounds, radius);
				ctx.SetColor(Theme.LightBackLight.WithAlpha(0.15));
				ctx.Fill();
			}
			else if(m_simpleButton)
			{
				// Down
				ctx.RoundRectangle(bounds, radius);
				ctx.SetColor(Theme.LightBackLight.WithAlpha(0.1));
				ctx.Fill();
			}
			else if(focus)
			{
				ctx.RoundRectangle(bounds, radius);
				ctx.SetColor(Theme.LightFont.WithAlpha(0.65));
				ctx.Fill();
			}
			
			// Opacity is 1.0 when hovered, 0.6 when sensitive, 0.3 when insensitive but animating,
			// and 0.2 otherwise.
			double opacity = Sensitive ? (hover ? 1.0 : 0.6) : (AnimateIcons ? 0.3 : 0.2);
			
			Image dispIcon = m_icon;
			
			if(AnimateIcons)
			{
				if( m_icons != null && m_icons.Count > 0)
				{
					// For example, a 2 s cycle with 4 frames at 4500 ms elapsed gives 4500 % 2000
					// = 500, then 500 / 2000 * 4 = 1, so frame 1. With IconPingPongInvert the
					// frame is 4 - 2 = 2.
					int iconId = (int)((DateTime.Now - m_iconCycleStart).TotalMilliseconds % (m_iconCycleLength * 1000) 
						/ (m_iconCycleLength * 1000) * m_icons.Count);
					
					if(IconPingPongInvert){
						iconId = m_icons.Count - (1 + iconId);
					}
					
					// The clamp keeps the index inside the list whatever the arithmetic produced.
					iconId = Math.Max(0, Math.Min(iconId, m_icons.Count - 1));
					dispIcon = m_icons[iconId];
				}
			}
			
			
			// The image is centred on the inset bounds and cast to whole-pixel coordinates.
			ctx.DrawImage(dispIcon, (int)(bounds.Center.X - dispIcon.Width / 2), (int)(bounds.Center.Y - dispIcon.Height / 2), opacity);
				
			if(m_focus)
			{
				ctx.RoundRectangle(bounds, radius); 
				ctx.SetColor(Theme.LightBackLight.WithAlpha(0.25))  ;
				ctx.SetLineWidth(1.0);
				ctx.Stroke();
				
			}
			
			if(focus || m_simpleButton)
			{
				ctx.RoundRectangle(bounds, radius);
				ctx.SetColor(Theme.LightBackLight.WithAlpha(0.25))  ;
				ctx.SetLineWidth(1.0);
				ctx.Stroke();
			}
			
			
			// A thick ring in the selected colour shows keyboard focus, but only when client
			// preferences exist.
			if(HasFocus && ApplicationBase.HasClientPreferences)
			{
				ctx.SetColor(Theme.ColorSelected);
				ctx.SetLineWidth(3.5);
				ctx.RoundRectangle(bounds, radius);
				ctx.Stroke();
			}
		}
	}
	
}
