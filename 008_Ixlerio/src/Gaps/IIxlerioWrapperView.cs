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
    }
}
