namespace Ixlerio
{
    /// <summary>
    /// The view that hosts an editor (implemented by the platform views and the headless wrapper).
    /// The implementers share no member under one name; the members are those the built callers use.
    /// </summary>
    public interface IIxlerioWrapperView
    {
        /// <summary>Gets the view ready for the page that is being set up in it (KzPerSesListPage).</summary>
        void PrepareView();

        /// <summary>Sets the view up for the main page, in the platform mode that page recorded (PrismDesktopMain).</summary>
        void Initialize();

        /// <summary>Refreshes the view for the screen set up in it, in the mode that screen recorded (MainScreen).</summary>
        void RequestRefresh();

        /// <summary>Lays the view out again for the theme set up in it, in the mode that theme recorded (StandardTheme).</summary>
        void InvalidateLayout();

        /// <summary>Redraws the view for the button set up in it, in the mode that button recorded (IxlerioWrapperReactiveButton).</summary>
        void RequestRedraw();

        /// <summary>Sets the view up for the viewport control, in the style that control recorded (ViewportControl).</summary>
        void __xxxxxxx_x_x____xx_xx_();

        /// <summary>Lets the view take mouse input for the terminal view set up in it, in the mode that view recorded (TextEditorView).</summary>
        void EnableMouseInput();
    }
}
